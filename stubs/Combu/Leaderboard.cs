// Stand-in for Combu's Leaderboard, Score and News: pages of the in-memory server's scores and news.
using System;
using System.Linq;
using UnityEngine.SocialPlatforms;
using Range = UnityEngine.SocialPlatforms.Range;

namespace Combu
{
	public class Score : IScore
	{
		public User user { get; }
		public int rank { get; }
		public long value { get; }
		public string userID => user.id;
		internal Score(User user, int rank, long value) { this.user = user; this.rank = rank; this.value = value; }
	}

	public class Leaderboard
	{
		public string id { get; set; }
		public TimeScope timeScope { get; set; }
		public Range range { get; set; }
		public IScore[] scores { get; private set; } = new IScore[0];
		/// <summary>How many scores the board holds (the last rank), known after LoadScores.</summary>
		public uint maxRange { get; private set; }

		/// <summary>Loads the scores ranked range.from to range.from + range.count - 1.</summary>
		public void LoadScores(Action<bool> callback)
		{
			string board = id;
			Range r = range;
			CombuServer.Call(() =>
			{
				var all = CombuServer.Ranked(board);
				maxRange = (uint)all.Count;
				scores = all.Skip(Math.Max(r.from, 1) - 1).Take(r.count).ToArray();
				callback?.Invoke(true);
			});
		}
	}

	public class News
	{
		public long id;
		public string subject, message, url;

		/// <summary>A page of news, newest first; the callback gets the page, the news count, the page count and an error.</summary>
		public static void Load(int pageNumber, int limit, Action<News[], int, int, string> callback)
			=> CombuServer.Call(() =>
			{
				var all = CombuServer.news.OrderByDescending(n => n.id).ToList();
				int size = Math.Max(limit, 1);
				News[] page = all.Skip((Math.Max(pageNumber, 1) - 1) * size).Take(size).Select(n => (News)n.MemberwiseClone()).ToArray();
				callback?.Invoke(page, all.Count, (all.Count + size - 1) / size, "");
			});
	}
}
