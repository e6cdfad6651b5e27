// Stand-in for Unity Analytics' DataPrivacy plugin: its web service cannot be reached here, so every request fails.
using System;

namespace UnityEngine.Analytics
{
	public static class DataPrivacy
	{
		/// <summary>Answers through the failure callback, as an unreachable service would.</summary>
		public static void FetchPrivacyUrl(Action<string> success, Action<string> failure = null)
			=> failure?.Invoke("Cannot resolve destination host");
	}
}
