// Stand-in for Combu's client (CombuManager, CombuPlatform, ServerInfo, CombuForm): talks to the in-memory Combu server.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Combu
{
	public enum eContactType { FRIEND, Ignore, BLOCKED = Ignore }
	public enum eLeaderboardInterval { Total }

	/// <summary>The scene's Combu object: one lives on (DontDestroyOnLoad); a later copy removes itself.</summary>
	public class CombuManager : MonoBehaviour
	{
		static CombuManager current;
		static User local = new User();
		static readonly CombuPlatform thePlatform = new CombuPlatform();

		public static CombuManager instance => current;
		public static User localUser { get => local; internal set => local = value; }
		public static CombuPlatform platform => thePlatform;
		/// <summary>The server's settings, there once the server has answered (isInitialized).</summary>
		public ServerInfo serverInfo { get; private set; }
		public bool isInitialized => serverInfo != null;
		public bool isAuthenticated => local.authenticated;

		internal static void ResetStatics() { current = null; local = new User(); }

		void Awake() { if (!current) Take(); }
		// A copy made while the kept one was being destroyed (a scene reload) takes over once it is gone.
		void Start()
		{
			if (current == this) return;
			if (current) Destroy(gameObject); else Take();
		}
		void Take()
		{
			current = this;
			DontDestroyOnLoad(gameObject);
			CombuServer.Call(() => serverInfo = new ServerInfo(CombuServer.Settings()));
		}
		void OnDestroy()
		{
			if (current != this) return;
			current = null;
			if (local.authenticated) CombuServer.session = 0;
			local = new User();
		}

		public CombuForm CreateForm() => new CombuForm();
		public string GetUrl(string relativeUrl) => CombuServer.Url + relativeUrl;
		public void CallWebservice(string url, CombuForm form, Action<string, string> callback)
		{
			var fields = new Dictionary<string, string>(form.fields);
			CombuServer.Call(() =>
			{
				string text = CombuServer.Webservice(url, fields, out string error);
				callback?.Invoke(text, error);
			});
		}
	}

	public class CombuPlatform
	{
		/// <summary>Logs the local user in by name and password; on success localUser is that account, authenticated.</summary>
		public void Authenticate(string userName, string password, Action<bool, string> callback)
			=> CombuServer.Call(() =>
			{
				string error = CombuServer.Login(userName, password, out var account);
				if (error == null) { User u = account.ToUser(); u.authenticated = true; CombuManager.localUser = u; }
				callback?.Invoke(error == null, error ?? "");
			});

		public void Logout(Action onLogout)
		{
			long id = CombuManager.localUser.idLong;
			CombuManager.localUser = new User();
			CombuServer.Call(() =>
			{
				if (CombuServer.session == id) CombuServer.session = 0;
				onLogout?.Invoke();
			});
		}

		/// <summary>Sets the local user's score on a leaderboard (the latest report is the score).</summary>
		public void ReportScore(long score, string leaderboardId, Action<bool> callback)
		{
			long id = CombuManager.localUser.idLong;
			CombuServer.Call(() =>
			{
				bool ok = id != 0 && id == CombuServer.session;
				if (ok) CombuServer.SetScore(leaderboardId, id, score);
				callback?.Invoke(ok);
			});
		}

		/// <summary>The user's score and rank on a leaderboard (null and 0 when the user has none).</summary>
		public void LoadScoresByUser(string leaderboardId, User user, eLeaderboardInterval interval, int limit, Action<Score, int, string> callback)
		{
			long id = user.idLong;
			CombuServer.Call(() =>
			{
				Score s = CombuServer.Ranked(leaderboardId).Find(x => x.user.idLong == id);
				callback?.Invoke(s, s?.rank ?? 0, s == null ? "No score" : "");
			});
		}
	}

	public class ServerInfo
	{
		public Hashtable settings { get; }
		internal ServerInfo(Hashtable settings) { this.settings = settings; }
	}

	public class CombuForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) => fields[fieldName] = value;
	}
}
