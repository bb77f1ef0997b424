// Plain stand-in for Steam and its Steamworks API: no Steam client runs here; state is kept in memory.
// The value types, enums and callback payloads the game's SteamManager uses.
namespace Steamworks
{
	public struct AppId_t
	{
		public uint m_AppId;

		public AppId_t(uint value)
		{
			m_AppId = value;
		}
	}

	public struct CGameID
	{
		public ulong m_GameID;

		public CGameID(AppId_t appId)
		{
			m_GameID = appId.m_AppId;
		}

		public static explicit operator ulong(CGameID id)
		{
			return id.m_GameID;
		}

		public override string ToString()
		{
			return m_GameID.ToString();
		}
	}

	public struct CSteamID
	{
		public ulong m_SteamID;

		public CSteamID(ulong value)
		{
			m_SteamID = value;
		}

		public static bool operator ==(CSteamID a, CSteamID b)
		{
			return a.m_SteamID == b.m_SteamID;
		}

		public static bool operator !=(CSteamID a, CSteamID b)
		{
			return a.m_SteamID != b.m_SteamID;
		}

		public override bool Equals(object other)
		{
			return other is CSteamID && ((CSteamID)other).m_SteamID == m_SteamID;
		}

		public override int GetHashCode()
		{
			return m_SteamID.GetHashCode();
		}
	}

	// Handles: zero means none.
	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;
	}

	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;
	}

	public struct SteamLeaderboardEntries_t
	{
		public ulong m_SteamLeaderboardEntries;
	}

	public enum EResult
	{
		k_EResultOK = 1,
		k_EResultInvalidParam = 8,
	}

	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal = 0,
		k_ELeaderboardDataRequestGlobalAroundUser = 1,
		k_ELeaderboardDataRequestFriends = 2,
	}

	public enum ELeaderboardUploadScoreMethod
	{
		/// <summary>
		/// KeepBest is 0 here; Steamworks numbers it 1, after None.
		/// </summary>
		k_ELeaderboardUploadScoreMethodKeepBest,
	}

	public enum ELeaderboardSortMethod
	{
		/// <summary>
		/// Ascending is 0 here; Steamworks numbers it 1, after None.
		/// </summary>
		k_ELeaderboardSortMethodAscending,
	}

	public enum ELeaderboardDisplayType
	{
		/// <summary>
		/// Numeric is 0 here; Steamworks numbers it 1, after None.
		/// </summary>
		k_ELeaderboardDisplayTypeNumeric,
	}

	public delegate void SteamAPIWarningMessageHook_t(int nSeverity, System.Text.StringBuilder pchDebugText);

	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserStatsStored_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	// A max progress of 0 means the achievement was unlocked.
	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public string m_rgchAchievementName;
		public uint m_nCurProgress;
		public uint m_nMaxProgress;
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	/// <summary>
	/// Empty here, unlike Steamworks, whose struct reports success and the score.
	/// </summary>
	public struct LeaderboardScoreUploaded_t
	{
	}

	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nGlobalRank;
		public int m_nScore;
	}
}
