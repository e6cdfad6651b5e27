// Stand-in for Unity Ads (UnityEngine.Advertisements): initialization is recorded; no ad is ever shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static string gameId;
		internal static bool testMode;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init() => Engine.resets.Add(() => { gameId = null; testMode = false; });

		public static void Initialize(string gameId, bool testMode) { Advertisement.gameId = gameId; Advertisement.testMode = testMode; }
	}
}
