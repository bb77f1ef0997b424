// Plain stand-in for Steam and its Steamworks API: no Steam client runs here; state is kept in memory.
// Stats, achievements and leaderboards of the running game for the signed-in user.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		sealed class Entry
		{
			public CSteamID user;
			public int score;
			public int[] details;
			public int rank;
		}

		// Every board keeps its entries sorted ascending by score: lower is better, rank = index + 1.
		sealed class Board
		{
			public string name;
			public readonly List<Entry> entries = new List<Entry>();
		}

		static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
		static readonly Dictionary<string, bool> achievements = new Dictionary<string, bool>();
		static readonly List<Board> boards = new List<Board>();
		static readonly Dictionary<ulong, List<Entry>> downloads = new Dictionary<ulong, List<Entry>>();
		static ulong lastDownload;

		static bool Ready(string name)
		{
			return SteamAPI.initialized && name != null;
		}

		static ulong GameID()
		{
			return (ulong)new CGameID(SteamAPI.appId);
		}

		public static bool RequestCurrentStats()
		{
			if (!SteamAPI.initialized)
			{
				return false;
			}
			SteamAPI.Post(new UserStatsReceived_t { m_nGameID = GameID(), m_eResult = EResult.k_EResultOK });
			return true;
		}

		// A stat never set reads 0.
		public static bool GetStat(string name, out int value)
		{
			value = 0;
			if (!Ready(name))
			{
				return false;
			}
			// Any name reads as a stat here; Steam answers false for a name the game does not
			// define.
			stats.TryGetValue(name, out value);
			return true;
		}

		public static bool SetStat(string name, int value)
		{
			if (!Ready(name))
			{
				return false;
			}
			stats[name] = value;
			return true;
		}

		public static bool StoreStats()
		{
			if (!SteamAPI.initialized)
			{
				return false;
			}
			SteamAPI.Post(new UserStatsStored_t { m_nGameID = GameID(), m_eResult = EResult.k_EResultOK });
			return true;
		}

		public static bool GetAchievement(string name, out bool achieved)
		{
			achieved = false;
			if (!Ready(name))
			{
				return false;
			}
			achievements.TryGetValue(name, out achieved);
			return true;
		}

		public static bool SetAchievement(string name)
		{
			if (!Ready(name))
			{
				return false;
			}
			achievements[name] = true;
			// Posted at once here; in Steam this callback follows StoreStats.
			PostAchievement(name, 0, 0);
			return true;
		}

		public static bool IndicateAchievementProgress(string name, uint cur, uint max)
		{
			if (!Ready(name))
			{
				return false;
			}
			PostAchievement(name, cur, max);
			return true;
		}

		static void PostAchievement(string name, uint cur, uint max)
		{
			SteamAPI.Post(new UserAchievementStored_t { m_nGameID = GameID(), m_rgchAchievementName = name, m_nCurProgress = cur, m_nMaxProgress = max });
		}

		// The game has a board for every name, empty until a score is sent, so a find always finds.
		public static SteamAPICall_t FindLeaderboard(string name)
		{
			if (!SteamAPI.initialized || string.IsNullOrEmpty(name))
			{
				return default(SteamAPICall_t);
			}
			int index = boards.FindIndex(b => b.name == name);
			if (index < 0)
			{
				// A missing board is made here, unlike Steam, whose find reports it not found.
				boards.Add(new Board { name = name });
				index = boards.Count - 1;
			}
			SteamLeaderboard_t board = new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)index + 1 };
			return SteamAPI.PostResult(new LeaderboardFindResult_t { m_hSteamLeaderboard = board, m_bLeaderboardFound = 1 });
		}

		public static SteamAPICall_t FindOrCreateLeaderboard(string name, ELeaderboardSortMethod sort, ELeaderboardDisplayType display)
		{
			// Sort and display are ignored here, so every board sorts ascending, unlike Steam,
			// which creates the board with the given ones.
			return FindLeaderboard(name);
		}

		// Keeps the user's better (lower) score together with its details.
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t board, ELeaderboardUploadScoreMethod method, int score, int[] details, int count)
		{
			Board b = Find(board);
			if (b == null)
			{
				return default(SteamAPICall_t);
			}
			CSteamID me = SteamUser.GetSteamID();
			int previous = RankOf(b, me);
			// The method is ignored: the lower score is always kept, so ForceUpdate never replaces
			// a better score as it does in Steam.
			if (previous == 0 || score < b.entries[previous - 1].score)
			{
				if (previous != 0)
				{
					b.entries.RemoveAt(previous - 1);
				}
				int n = details == null ? 0 : Math.Max(0, Math.Min(count, details.Length));
				Entry e = new Entry { user = me, score = score, details = new int[n] };
				Array.Copy(details ?? e.details, e.details, n);
				int at = 0;
				while (at < b.entries.Count && b.entries[at].score <= score)
				{
					at++;
				}
				b.entries.Insert(at, e);
			}
			return SteamAPI.PostResult(new LeaderboardScoreUploaded_t());
		}

		// Global: ranks start to end; around the user: the user's rank + start to rank + end, nothing
		// without an entry; friends: the user's own entry, as the user has no friends here.
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t board, ELeaderboardDataRequest request, int start, int end)
		{
			Board b = Find(board);
			if (b == null)
			{
				return default(SteamAPICall_t);
			}
			CSteamID me = SteamUser.GetSteamID();
			int first = start;
			int last = end;
			if (request == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
			{
				int mine = RankOf(b, me);
				first = mine == 0 ? int.MaxValue : mine + start;
				last = mine + end;
			}
			List<Entry> rows = new List<Entry>();
			for (int rank = 1; rank <= b.entries.Count; rank++)
			{
				Entry e = b.entries[rank - 1];
				bool take = request == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends ? e.user == me : rank >= first && rank <= last;
				if (take)
				{
					rows.Add(new Entry { user = e.user, score = e.score, details = e.details, rank = rank });
				}
			}
			SteamLeaderboardEntries_t entries = new SteamLeaderboardEntries_t { m_SteamLeaderboardEntries = ++lastDownload };
			downloads[lastDownload] = rows;
			return SteamAPI.PostResult(new LeaderboardScoresDownloaded_t { m_hSteamLeaderboardEntries = entries, m_cEntryCount = rows.Count });
		}

		// Copies up to count detail values; answers false past the downloaded count.
		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t entries, int index, out LeaderboardEntry_t entry, int[] details, int count)
		{
			entry = default(LeaderboardEntry_t);
			List<Entry> rows;
			if (!SteamAPI.initialized || !downloads.TryGetValue(entries.m_SteamLeaderboardEntries, out rows) || index < 0 || index >= rows.Count)
			{
				return false;
			}
			Entry e = rows[index];
			entry.m_steamIDUser = e.user;
			entry.m_nGlobalRank = e.rank;
			entry.m_nScore = e.score;
			if (details != null)
			{
				Array.Copy(e.details, details, Math.Max(0, Math.Min(count, Math.Min(details.Length, e.details.Length))));
			}
			return true;
		}

		static Board Find(SteamLeaderboard_t board)
		{
			ulong id = board.m_SteamLeaderboard;
			return SteamAPI.initialized && id > 0 && id <= (ulong)boards.Count ? boards[(int)id - 1] : null;
		}

		static int RankOf(Board b, CSteamID user)
		{
			return b.entries.FindIndex(e => e.user == user) + 1;
		}

		internal static void Clear()
		{
			stats.Clear();
			achievements.Clear();
			boards.Clear();
			downloads.Clear();
			lastDownload = 0;
		}
	}
}
