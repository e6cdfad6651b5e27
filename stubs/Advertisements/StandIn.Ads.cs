// Stand-in host side for the ad networks: whether an ad is there to show, and what an offer the user completes credits.
namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>IronSource has ads to show (true) or none (false, the state after Reset); set before the game initialises the SDK for the load events to say so.</summary>
		public static bool AdsAvailable { get => IronSource.available; set => IronSource.available = value; }
		/// <summary>The credits an offerwall offer the user completes gives (0 after Reset).</summary>
		public static int OfferwallCredits { get => IronSource.credits; set => IronSource.credits = value; }
	}
}
