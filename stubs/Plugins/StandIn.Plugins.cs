// Stand-in for the outside world the small assets see: whether the internet is reachable.
namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>Whether InternetReachabilityVerifier reports the net verified (true after Reset); false reports it offline.</summary>
		public static bool InternetVerified { get => InternetReachabilityVerifier.verified; set => InternetReachabilityVerifier.verified = value; }
	}
}
