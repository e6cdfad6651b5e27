// Stand-in host side for Unity IAP: the store's answers a test plays (payment).
using UnityEngine.Purchasing;

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>Purchases started from now on are paid (true) or fail as unpaid (false, the state after Reset).</summary>
		public static bool PurchasesSucceed { get => UnityPurchasing.paid; set => UnityPurchasing.paid = value; }
	}
}
