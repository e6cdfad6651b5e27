// Stand-in for UnityEngine.SocialPlatforms and UnityEngine.Social: the profile, score and range types Combu builds on,
// and a platform local user (no Game Center or Google Play here: a plain user that is not signed in).
namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, Offline }
	public enum TimeScope { AllTime }

	public interface IUserProfile { string userName { get; } }
	public interface ILocalUser : IUserProfile { bool authenticated { get; } }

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
			public string userName => "";
			public bool authenticated => false;
		}
		public static ILocalUser localUser { get; } = new PlatformUser();
	}
}
