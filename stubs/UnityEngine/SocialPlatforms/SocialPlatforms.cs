// Stand-in for UnityEngine.SocialPlatforms and UnityEngine.Social: the profile, score and range types Combu builds on,
// and a platform local user (no Game Center or Google Play here: it signs in to the account the host gives the device, if any).
namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, Offline }
	public enum TimeScope { AllTime }

	public interface IUserProfile { string userName { get; } }
	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(System.Action<bool> callback);
	}

	public interface IScore
	{
		int rank { get; }
		long value { get; }
		string userID { get; }
	}

	/// <summary>Ranks from <c>from</c> (1 is the top) to <c>from + count - 1</c>.</summary>
	public struct Range
	{
		internal readonly int from, count;
		public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		sealed class PlatformUser : ILocalUser
		{
			internal string account;
			public string userName => authenticated ? account : "";
			public bool authenticated { get; private set; }
			/// <summary>Signs in (answered next frame): succeeds when the device has a platform account.</summary>
			public void Authenticate(System.Action<bool> callback) => Engine.Later(() => { authenticated = account != null; callback?.Invoke(authenticated); });
		}
		static PlatformUser user = new PlatformUser();
		public static ILocalUser localUser => user;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init() => Engine.resets.Add(() => user = new PlatformUser());
		internal static string account { get => user.account; set => user.account = value; }
	}

	public static partial class StandIn
	{
		/// <summary>The Google Play / Game Center account on the device (null after Reset: none, signing in fails).</summary>
		public static string SocialAccount { get => Social.account; set => Social.account = value; }
	}
}
