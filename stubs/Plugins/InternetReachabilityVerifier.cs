// Stand-in for the InternetReachabilityVerifier asset: reports the net verified unless the host set it offline (StandIn.InternetVerified).
using System.Runtime.CompilerServices;
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
	public enum Status { Offline, PendingVerification, NetVerified }
	internal static bool verified = true;
	public static InternetReachabilityVerifier Instance { get; private set; }
	public Status status => verified ? Status.NetVerified : Status.Offline;

	void Awake() => Instance = this;

	[ModuleInitializer] internal static void Init() => Engine.resets.Add(() => { verified = true; Instance = null; });
}
