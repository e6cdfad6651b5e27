// Stand-in host side for Unity IAP: the store's answers a test plays (payment and product listings).
using UnityEngine.Purchasing;

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>Purchases started from now on are paid (true) or fail as unpaid (false, the state after Reset).</summary>
		public static bool PurchasesSucceed { get => UnityPurchasing.paid; set => UnityPurchasing.paid = value; }
		/// <summary>The title and price the store lists for a product; unlisted products show their id and an empty price.</summary>
		public static void StoreListing(string productId, string title, string price) => UnityPurchasing.listings[productId] = new ProductMetadata(title, price);
	}
}
