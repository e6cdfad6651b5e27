// Stand-in for Combu's Profile and User: a player's account as the client sees it, saved to and loaded from the in-memory server.
using System;
using System.Collections;
using UnityEngine.SocialPlatforms;

namespace Combu
{
	public class Profile : IUserProfile
	{
		public long idLong { get; internal set; }
		public string id => idLong.ToString();
		public string userName { get; set; } = "";
		public Hashtable customData { get; internal set; } = new Hashtable();
		public bool authenticated { get; internal set; }
		public UserState state => authenticated ? UserState.Online : UserState.Offline;
	}

	public class User : Profile
	{
		public string password { get; set; } = "";
		public string email { get; set; } = "";
		public User[] friends { get; private set; } = new User[0];
		public User[] ignored { get; private set; } = new User[0];

		static void Ask(Action<bool, string> callback, Func<string> server)
			=> CombuServer.Call(() => { string error = server(); callback?.Invoke(error == null, error ?? ""); });

		/// <summary>Registers a new user (no id yet) or saves this one's name, password, email and custom data.</summary>
		public void Update(Action<bool, string> callback)
		{
			string name = userName, pass = password, mail = email;
			var data = new Hashtable(customData);
			Ask(callback, () =>
			{
				long uid = idLong;
				string error = CombuServer.Save(ref uid, name, pass, mail, data);
				if (error == null) idLong = uid;
				return error;
			});
		}

		public void AddContact(string userName, eContactType contactType, Action<bool, string> callback)
		{
			long owner = idLong;
			Ask(callback, () => CombuServer.AddContact(owner, userName, contactType));
		}

		public void RemoveContact(string userName, Action<bool, string> callback)
		{
			long owner = idLong;
			Ask(callback, () => CombuServer.RemoveContact(owner, userName));
		}

		public void LoadFriends(Action<bool> callback) => LoadFriends(eContactType.FRIEND, callback);
		/// <summary>Fills friends (FRIEND) or ignored (Ignore, BLOCKED) from the server.</summary>
		public void LoadFriends(eContactType contactType, Action<bool> callback)
		{
			long owner = idLong;
			CombuServer.Call(() =>
			{
				User[] list = CombuServer.Contacts(owner, contactType);
				if (list != null && contactType == eContactType.Ignore) ignored = list;
				else if (list != null) friends = list;
				callback?.Invoke(list != null);
			});
		}

		/// <summary>Another player's public profile (null when there is no such user).</summary>
		public static void Load(string userName, Action<User> callback)
			=> CombuServer.Call(() => callback?.Invoke(CombuServer.Find(userName)?.ToUser()));

		/// <summary>Mails a verification code to the user's email address.</summary>
		public static void ResetPassword(string userName, Action<bool, string> callback)
			=> Ask(callback, () => CombuServer.ResetPassword(userName));

		public static void ChangePassword(long id, string userName, string verificationCode, string newPassword, Action<bool, string> callback)
			=> Ask(callback, () => CombuServer.ChangePassword(id, userName, verificationCode, newPassword));
	}
}
