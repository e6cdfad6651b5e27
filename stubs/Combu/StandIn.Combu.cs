// Stand-in for the Combu server's administration: the host seeds the in-memory server and reads it back.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Combu;

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>Registers an account on the Combu server; returns its id.</summary>
		public static long CombuAddUser(string userName, string password, string email = "", Hashtable customData = null)
			=> CombuServer.Register(userName, password, email, customData == null ? null : new Hashtable(customData));

		/// <summary>A copy of the account's custom data as the server stores it (null when there is no such user).</summary>
		public static Hashtable CombuData(string userName)
			=> CombuServer.Find(userName) is CombuServer.Account a ? new Hashtable(a.data) : null;

		/// <summary>The names of the account's contacts of one type, in the order they were added.</summary>
		public static string[] CombuContacts(string userName, eContactType type)
			=> CombuServer.Find(userName).contacts.Where(c => c.type == type).Select(c => CombuServer.Find(c.id).name).ToArray();

		/// <summary>Sets a user's score on a leaderboard ("1" cash, "4" wins in the game).</summary>
		public static void CombuScore(string leaderboardId, string userName, long value)
			=> CombuServer.SetScore(leaderboardId, CombuServer.Find(userName).id, value);

		/// <summary>A user's score on a leaderboard, or null when none was reported.</summary>
		public static long? CombuScore(string leaderboardId, string userName)
			=> CombuServer.boards.TryGetValue(leaderboardId, out var b) && b.TryGetValue(CombuServer.Find(userName).id, out long v) ? v : (long?)null;

		/// <summary>Posts news (the message is "Type|version|text" in the game); returns its id, newer news having higher ids.</summary>
		public static long CombuPostNews(string subject, string message, string url)
		{
			long id = CombuServer.news.Count == 0 ? 1 : CombuServer.news.Max(n => n.id) + 1;
			CombuServer.news.Add(new News { id = id, subject = subject, message = message, url = url });
			return id;
		}

		/// <summary>Mail the server sent: password reset codes to users' addresses, feedback (send_email.php) to "admin".</summary>
		public static IReadOnlyList<(string to, string subject, string body)> CombuMails => CombuServer.mails;
	}
}
