// Stand-in for the Combu web server: an in-memory server that registers and authenticates users, keeps their
// custom data, contacts, scores, news and mail, and answers on the engine clock (the frame after a call).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Combu
{
	internal static class CombuServer
	{
		/// <summary>
		/// The address is fixed here, whereas the real Combu client takes its server URL from the
		/// CombuManager settings in the scene.
		/// </summary>
		internal const string Url = "http://127.0.0.1/combu/";

		internal sealed class Account
		{
			internal long id;
			internal string name, password, email, resetCode;
			internal Hashtable data;
			internal readonly List<(long id, eContactType type)> contacts = new List<(long, eContactType)>();
			internal User ToUser() => new User { idLong = id, userName = name, customData = new Hashtable(data) };
		}

		/// <summary>
		/// These lists hold every account, board, news item and mail only in memory, and each
		/// engine reset empties them, whereas the real Combu server keeps its data in a MySQL
		/// database that outlives the app.
		/// </summary>
		internal static readonly List<Account> accounts = new List<Account>();
		internal static readonly Dictionary<string, Dictionary<long, long>> boards = new Dictionary<string, Dictionary<long, long>>();
		internal static readonly List<News> news = new List<News>();
		internal static readonly List<(string to, string subject, string body)> mails = new List<(string, string, string)>();
		internal static long session;
		static long lastId;
		static Hashtable settings;

		[ModuleInitializer]
		internal static void Init()
		{
			Engine.resets.Add(() =>
			{
				accounts.Clear(); boards.Clear(); news.Clear(); mails.Clear();
				session = lastId = 0;
				CombuManager.ResetStatics();
			});
		}

		/// <summary>A request: its answer runs in the next frame, as a web service's reply would arrive.</summary>
		internal static void Call(Action answer) => Engine.Later(answer);

		internal static Account Find(string name) => accounts.Find(a => a.name == name);
		internal static Account Find(long id) => accounts.Find(a => a.id == id);

		/// <summary>The settings file shipped with the game (data/combu-settings.txt): one key=value a line.</summary>
		internal static Hashtable Settings()
		{
			if (settings == null)
			{
				settings = new Hashtable();
				string path = Path.Combine(AppContext.BaseDirectory, "data", "combu-settings.txt");
				if (!File.Exists(path)) Debug.LogError("Combu server: no settings file at " + path);
				else
					foreach (string line in File.ReadAllLines(path))
					{
						int eq = line.IndexOf('=');
						if (eq > 0 && !line.StartsWith("#")) settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
					}
			}
			return new Hashtable(settings);
		}

		internal static long Register(string name, string password, string email, Hashtable data)
		{
			var a = new Account { id = ++lastId, name = name, password = password, email = email ?? "", data = data ?? new Hashtable() };
			accounts.Add(a);
			return a.id;
		}

		/// <summary>Creates the account (id 0) or saves it; a saved account needs its session or its password. Null when done, else the error.</summary>
		internal static string Save(ref long id, string name, string password, string email, Hashtable data)
		{
			if (string.IsNullOrEmpty(name)) return "Missing username";
			Account same = Find(name);
			if (id == 0)
			{
				if (string.IsNullOrEmpty(password)) return "Missing password";
				if (same != null) return "Username already exists";
				id = Register(name, password, email, data);
				return null;
			}
			Account a = Find(id);
			if (a == null) return "This user does not exist";
			if (id != session && a.password != password) return "Not authorized";
			if (same != null && same != a) return "Username already exists";
			a.name = name;
			a.data = data;
			if (!string.IsNullOrEmpty(password)) a.password = password;
			if (!string.IsNullOrEmpty(email)) a.email = email;
			return null;
		}

		internal static string Login(string name, string password, out Account a)
		{
			a = Find(name);
			if (a == null) return "This user does not exist";
			if (a.password != password) { a = null; return "Wrong password"; }
			session = a.id;
			return null;
		}

		internal static string AddContact(long owner, string name, eContactType type)
		{
			if (owner == 0 || owner != session) return "Not logged in";
			Account other = Find(name);
			if (other == null) return "This user does not exist";
			var list = Find(owner).contacts;
			list.RemoveAll(c => c.id == other.id);
			list.Add((other.id, type));
			return null;
		}

		internal static string RemoveContact(long owner, string name)
		{
			if (owner == 0 || owner != session) return "Not logged in";
			Account other = Find(name);
			if (other == null) return "This user does not exist";
			return Find(owner).contacts.RemoveAll(c => c.id == other.id) > 0 ? null : "Not a contact";
		}

		/// <summary>The owner's contacts of one type, or null without the owner's session.</summary>
		internal static User[] Contacts(long owner, eContactType type)
			=> owner == 0 || owner != session ? null : Find(owner).contacts.Where(c => c.type == type).Select(c => Find(c.id).ToUser()).ToArray();

		internal static string ResetPassword(string name)
		{
			Account a = Find(name);
			if (a == null) return "This user does not exist";
			if (string.IsNullOrEmpty(a.email)) return "User has no email address";
			a.resetCode = UnityEngine.Random.Range(100000, 1000000).ToString();
			mails.Add((a.email, "Password reset", "Your verification code is " + a.resetCode));
			return null;
		}

		internal static string ChangePassword(long id, string name, string code, string newPassword)
		{
			Account a = Find(id);
			if (a == null || a.name != name) return "This user does not exist";
			if (a.resetCode == null || a.resetCode != code) return "Invalid verification code";
			if (string.IsNullOrEmpty(newPassword)) return "Missing password";
			a.password = newPassword;
			a.resetCode = null;
			return null;
		}

		/// <summary>A board's scores, best first (ties by the earlier account), ranked from 1.</summary>
		internal static List<Score> Ranked(string board)
			=> !boards.TryGetValue(board ?? "", out var b) ? new List<Score>()
				: b.OrderByDescending(p => p.Value).ThenBy(p => p.Key).Select((p, i) => new Score(Find(p.Key).ToUser(), i + 1, p.Value)).ToList();

		internal static void SetScore(string board, long user, long value)
		{
			if (!boards.TryGetValue(board, out var b)) boards[board] = b = new Dictionary<long, long>();
			b[user] = value;
		}

		/// <summary>A page of the server's scripts: send_email.php mails the form's subject and body to the game's admin.</summary>
		internal static string Webservice(string url, Dictionary<string, string> form, out string error)
		{
			error = "";
			if (url == null || !url.StartsWith(Url)) { error = "Cannot resolve destination host"; return ""; }
			if (url.Substring(Url.Length) != "send_email.php") { error = "404 Not Found"; return ""; }
			form.TryGetValue("subject", out string subject);
			form.TryGetValue("body", out string body);
			mails.Add(("admin", subject ?? "", body ?? ""));
			return "{\"success\":true,\"message\":\"\"}";
		}
	}
}
