/*
 * Keeps one persistent object that starts the Steam API and mirrors the player's Steam stats and
 * achievements. It also drives leaderboard lookups and downloads, and saves level progress and
 * secrets either to Steam Remote Storage or to a local file. Awake decides whether Steam is used
 * and then loads the save, OnEnable registers the instance and the Steam callbacks, and
 * FixedUpdate pumps them. Stats come in through OnUserStatsReceived and go out through StoreStats.
 * Leaderboards follow a chain of find or create, then download, then format into leaderboardText
 * for GetLBText. Level and secret setters mark the data dirty, so CheckAndSaveToFile writes it and
 * LoadFromFile refuses to overwrite it.
 */
using System;
using System.Collections.Generic;

using System.Text;

using System.IO;
using UnityEngine;
using UnityEngine.UI;

using Steamworks;

//
// The SteamManager provides a base implementation of Steamworks.NET on which you can build upon.
// It handles the basics of starting up and shutting down the SteamAPI for use.
//
public class SteamManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in OnEnable to the first enabled instance; Awake compares against it to destroy any
	/// later copy, and the static Initialized property reads through it.
	/// </summary>
	private static SteamManager sharedInstance;

	// Game identifier
	CGameID gameID;					

    /// <summary>
    /// Becomes true only after a successful stats callback; until then the Increment methods and
    /// SetSecretsCount ignore calls, and UnlockAchievement cannot skip achievements already held.
    /// </summary>
    bool isStatsValid=false;

	/// <summary>
	/// Set by the level and secret setters and cleared by SaveToFile; while set, LoadFromFile
	/// returns without reading so unsaved progress is not replaced.
	/// </summary>
	bool fileSaveRequired=false;
	/// <summary>
	/// Maps each achievement name to whether Steam reported it unlocked; only names added in Awake
	/// can be unlocked through UnlockAchievement.
	/// </summary>
	Dictionary<string, bool> achievements;

    /// <summary>
    /// A separate copy of the keys is needed because OnUserStatsReceived writes into the dictionary
    /// while looping, and a dictionary cannot be modified during enumeration of itself.
    /// </summary>
    List<string> achievementsList;

	void Awake()
	{
        if (sharedInstance != null)
        {
            // A copy created by a later scene load removes itself and returns before touching
            // Steam, so its initialized stays false and its OnDestroy leaves the shared API
            // running.
            Destroy(this.gameObject);//kill itself
            return;
        }
        else
        {
            // Keeps the first instance, and with it the Steam session and cached stats, alive
            // across scene changes.
            DontDestroyOnLoad(this.gameObject);
        }
        // Each failure below clears steaming, and every later step checks it, so the game keeps
        // running offline with a local save file instead of quitting; only a relaunch through
        // Steam quits this copy.
        if (steaming)
        {
            // Check for dependencies
            try
            {
                // When this returns true the Steam client starts the game again, so this copy
                // turns Steam off and quits.
                if (SteamAPI.RestartAppIfNecessary(new AppId_t(298600u)))
                {
                    Debug.LogError("Steam client not found! Exiting.");
                    steaming = false;
                    Application.Quit();
                    Debug.Log("Could not connect to Steam. Terminating Program.");
                }
            }
            catch (System.DllNotFoundException e)
            {
                Debug.LogError("[lib]steam_api.dll/so/dylib Not Found Error.\n" + e, this);
				steaming = false;
                Debug.Log("Could not connect to Steam. Terminating Program.");
            }
        }

        // Initializes the Steamworks API.
        // If this returns false then this indicates one of the following conditions:
        // [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
        // [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a
        //     [code-inserted]steam_appid.txt[/code-inserted] in your game directory next to the executable, with your app ID in it and nothing else. Steam will look for this file in the current working directory. If you are running your executable from a different directory you may need to relocate the [code-inserted]steam_appid.txt[/code-inserted] file.
        // [*] Your application is not running under the same OS user context as the Steam client, such as a different user or administration access level.
        // [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
        // [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
        // Valve's documentation for this is located here:
        // https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown
        if (steaming)
        {
			initialized = SteamAPI.Init();

			if (!initialized)
			{
				Debug.LogError("SteamAPI Init Failed", this);
				steaming = false;
				
				Debug.Log("Could not connect to Steam. Terminating Program.");
			}
		}

        if (!steaming)
        {
            Debug.LogError("Steam DISABLED!");
        }
        // The collections are created after the Steam steps but before LoadFromFile, which clears
        // and fills them.
        achievements = new Dictionary<string, bool>();

        achievements.Add("ACH_CITY", false);
        achievements.Add("ACH_VILLAGE", false);
        achievements.Add("ACH_FOREST", false);
        achievements.Add("ACH_SWAMP", false);
        achievements.Add("ACH_MOUNTAINS", false);
        achievements.Add("ACH_GUNPART", false);
        achievements.Add("ACH_SECRETS", false);

        achievements.Add("ACH_PEARLDAGGER", false);
        achievements.Add("ACH_HUNGRY", false);
        achievements.Add("ACH_DRINK", false);
        achievements.Add("ACH_GRAVES", false);
        achievements.Add("ACH_VISIT", false);
        achievements.Add("ACH_OBTUSE", false);
        achievements.Add("ACH_HARAKIRI", false);



        worldStats = new int[5];
        worldStars = new int[5];
        // Built after every name is added, so it holds the same entries as the dictionary.
        achievementsList = new List<string>(achievements.Keys);

        worldRecords = new Dictionary<string, uint>();
        levelsTimes = new Dictionary<string, uint>();
        levelsData = new Dictionary<string, byte>();
        secretsUnlocked = new List<string>();

        
        // Defaults written before loading; a save entry with the same key overwrites them, and
        // without a save file they remain and are written by the next SaveToFile.
        levelsTimes["tolovelyplanet"] = 1;//if beaten at least once
        levelsData["tolovelyplanet"] = 7;

        // Runs with steaming already settled, so it reads from Remote Storage when Steam came up
        // and from the local file otherwise.
        LoadFromFile();

        if (steaming)
        {

            // These need to be set here or they get cleared when we switch scenes.
            SteamUserStats.RequestCurrentStats();
        }
    }


	/// <summary>
	/// Forwards Steam's warning text to the Unity console at warning level.
	/// </summary>
	private static void SteamAPIDebugTextHook(int nSeverity, System.Text.StringBuilder pchDebugText)
	{
		Debug.LogWarning(pchDebugText);
	}
	
	
	/// <summary>
	/// Reads the instance registered in OnEnable, so it can only be used after some instance has
	/// been enabled.
	/// </summary>
	public static bool Initialized {
		get {
			return sharedInstance.initialized;
		}
	}
	
	
	
	void OnEnable()
	{
		if (sharedInstance == null)
		{
			sharedInstance = this;
		}
		
		// Covers both a disabled start and a failed SteamAPI.Init, so every later steaming check
		// also reports Steam as unavailable.
		if (!initialized)
		{
			steaming = false;
			return;
		}

        if (steaming)
        {
            // The hook is installed only once even if the object is disabled and enabled again.
            if (SteamAPIWarningMessageHook == null)
            {
                // Set up our callback to recieve warning messages from Steam.
                // You must launch with "-debug_steamapi" in the launch args to recieve warnings.
                SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
                SteamClient.SetWarningMessageHook(SteamAPIWarningMessageHook);
            }

            // Cache the GameID for use in the Callbacks
            gameID = new CGameID(SteamUtils.GetAppID());

            Debug.Log("OnEnable id = " + gameID);

            // The Callback objects receive broadcast results, while the three CallResult objects
            // each wait for the result of one specific request handle passed to them with Set.
            m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
            m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
            m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
            LeaderboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
            LeaderboardScoresDownloaded = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);
            LeaderboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);
        }

    }
	
	void OnDestroy()
	{
		// Only the instance that ran SteamAPI.Init shuts it down.
		if (initialized && steaming)
		{
			SteamAPI.Shutdown();
		}
	}
	
	void FixedUpdate()
	{
		if (steaming)
		{
			// Steam results and callbacks are delivered only inside this call, so they arrive on
			// FixedUpdate ticks on the main thread.
			SteamAPI.RunCallbacks();
		}
	}

	/// <summary>
	/// Copies the cached counters into the Steam client, then asks it to upload; the outcome
	/// arrives later in OnUserStatsStored. The stat names must match those read in
	/// OnUserStatsReceived.
	/// </summary>
	public void StoreStats()
	{
        if (!steaming)
        {
            return;
        }

        SteamUserStats.SetStat("totalShotsFired", totalShotsFired);
		SteamUserStats.SetStat("totalShotsLanded", totalShotsLanded);
		SteamUserStats.SetStat("totalAttempts", totalAttempts);
		SteamUserStats.SetStat("totalWins", totalWins);
		SteamUserStats.SetStat("totalHardParries", totalHardParries);
		SteamUserStats.SetStat("secretsCount", secretsCount);

        SteamUserStats.SetStat("worldStat0", worldStats[0]);
        SteamUserStats.SetStat("worldStat1", worldStats[1]);
        SteamUserStats.SetStat("worldStat2", worldStats[2]);
        SteamUserStats.SetStat("worldStat3", worldStats[3]);
        SteamUserStats.SetStat("worldStat4", worldStats[4]);

        SteamUserStats.SetStat("worldStars0", worldStars[0]);
        SteamUserStats.SetStat("worldStars1", worldStars[1]);
        SteamUserStats.SetStat("worldStars2", worldStars[2]);
        SteamUserStats.SetStat("worldStars3", worldStars[3]);
        SteamUserStats.SetStat("worldStars4", worldStars[4]);

        SteamUserStats.StoreStats();
	}

 
	//-----------------------------------------------------------------------------
	// Purpose: Called when Steam sends us the player's stats and achievements
	//-----------------------------------------------------------------------------
	private void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		// Requires an enabled instance, since Initialized reads through sharedInstance.
		if (!Initialized)
		{
			return;
		}
		
		if (!steaming)
		{
			return;
		}
		
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)gameID == pCallback.m_nGameID)
		{
			if (pCallback.m_eResult == EResult.k_EResultOK)
			{
				Debug.Log("[Steamworks] Received stats and achievements from Steam\n");
	
				// From here on the counters hold server values, so increments are accepted and
				// known unlocks are skipped.
				isStatsValid = true;

                foreach(string a in achievementsList)
                {

                    bool achieved;
                    SteamUserStats.GetAchievement(a, out achieved);
                    achievements[a] = achieved;
                }

				// Replaces every local counter with Steam's value, which discards any changes made
				// locally since the last upload.
				SteamUserStats.GetStat("totalShotsFired", out totalShotsFired);
				SteamUserStats.GetStat("totalShotsLanded", out totalShotsLanded);
				SteamUserStats.GetStat("totalAttempts", out totalAttempts);
				SteamUserStats.GetStat("totalWins", out totalWins);
				SteamUserStats.GetStat("totalHardParries", out totalHardParries);
				SteamUserStats.GetStat("secretsCount", out secretsCount);

                SteamUserStats.GetStat("worldStat0", out worldStats[0]);
                SteamUserStats.GetStat("worldStat1", out worldStats[1]);
                SteamUserStats.GetStat("worldStat2", out worldStats[2]);
                SteamUserStats.GetStat("worldStat3", out worldStats[3]);
                SteamUserStats.GetStat("worldStat4", out worldStats[4]);

                SteamUserStats.GetStat("worldStars0", out worldStars[0]);
                SteamUserStats.GetStat("worldStars1", out worldStars[1]);
                SteamUserStats.GetStat("worldStars2", out worldStars[2]);
                SteamUserStats.GetStat("worldStars3", out worldStars[3]);
                SteamUserStats.GetStat("worldStars4", out worldStars[4]);

            }
            else
			{
				Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}
	
	//-----------------------------------------------------------------------------
	// Purpose: Called when Steam has stored the stats
	//-----------------------------------------------------------------------------
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		if (!steaming)
		{
			return;
		}
		
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)gameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("StoreStats - success");
			}
			else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
			{
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				Debug.Log("[Steamworks] StoreStats - some failed to validate");
				// Fake up a callback here so that we re-load the values.
				UserStatsReceived_t callback = new UserStatsReceived_t();
				callback.m_eResult = EResult.k_EResultOK;
				callback.m_nGameID = (ulong)gameID;
				OnUserStatsReceived(callback);
			}
			else
			{
				Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
			}
		}
	}
	
	//-----------------------------------------------------------------------------
	// Purpose: An achievement was stored
	//-----------------------------------------------------------------------------
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
		if (!steaming)
		{
			return;
		}

        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)gameID == pCallback.m_nGameID)
		{
			// Zero maximum progress is logged as a full unlock, and anything else as a progress
			// update with its current and maximum values.
			if (0 == pCallback.m_nMaxProgress)
			{
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
			}
			else
			{
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
			}
		}
	}


    public void IndicateAchievementProgress(string ach,uint x, uint y)
    {
        if (!steaming)
        {
            return;
        }

        // Unlike UnlockAchievement, this sends any name without checking the achievements
        // dictionary.
        SteamUserStats.IndicateAchievementProgress(ach, x, y);

    }

    public void UnlockAchievement(string a)
    {
        if (!steaming)
        {
            return;
        }

        // Unknown names are ignored. Before stats arrive, known names are always sent, because the
        // dictionary cannot yet tell which are already unlocked.
        if (achievements.ContainsKey(a))
        {
            if (isStatsValid && achievements[a] == true)
            {
                return;
            }
            // The local dictionary is not updated here, so it keeps Steam's state from the last
            // stats callback; the upload happens when StoreStats calls SteamUserStats.StoreStats.
            SteamUserStats.SetAchievement(a);
        }
    }


   public void IncrementTotalShotsFired()
   {
       // Counts made before stats arrive would be overwritten by OnUserStatsReceived anyway, so
       // they are dropped.
       if (!isStatsValid)
       {
           return;
       }
        totalShotsFired++;
   }

    public void SetWorldStats(int a,int b, int c,int d, int e)
    {
        // No isStatsValid check, so these values are replaced if a stats callback arrives
        // afterwards.
        worldStats[0] = a;
        worldStats[1] = b;
        worldStats[2] = c;
        worldStats[3] = d;
        worldStats[4] = e;
    }

    public void SetWorldStars(int a, int b, int c, int d, int e)
    {
        worldStars[0] = a;
        worldStars[1] = b;
        worldStars[2] = c;
        worldStars[3] = d;
        worldStars[4] = e;
    }

    public void IncrementTotalShotsLanded()
    {
        if (!isStatsValid)
        {
            return;
        }

        totalShotsLanded++;
    }

    public void IncrementTotalAttempts()
    {
        if (!isStatsValid)
        {
            return;
        }
   
        totalAttempts++;
    }

    public void IncrementTotalWins()
    {
        if (!isStatsValid)
        {
            return;
        }

        totalWins++;
    }

    public void IncrementTotalHardParries()
    {
        if (!isStatsValid)
        {
            return;
        }

        totalHardParries++;
    }

    public int GetSecretsCount()
    {
        return secretsCount;
    }

    public void SetSecretsCount(int secc)
    {
        // Gated like the increments, so a count set before stats arrive is ignored.
        if (!isStatsValid)
        {
            return;
        }

        secretsCount = secc;
    }



    /// <summary>
    /// Writes only when a setter has marked data as changed since the last save.
    /// </summary>
    public void CheckAndSaveToFile()
    {
        if (fileSaveRequired)
        {
            SaveToFile();
        }
    }
	

   
   /// <summary>
   /// Minus one means unknown; both values are reset when a leaderboard is selected and when a
   /// download result arrives.
   /// </summary>
   public int rank = -1;
   public int wr = -1;

//#################
// Leaderboard
//#################
	
   public bool steaming=false;
   public  string leaderboardText;
   /// <summary>
   /// Cast directly to ELeaderboardDataRequest: 0 is Global, 1 GlobalAroundUser and 2 Friends. A
   /// negative value from SetLB leaves a negative remainder that matches no case in
   /// DownloadLBValues.
   /// </summary>
   public int currentLB = 0;
   Dictionary<string,uint> levelsTimes;
   Dictionary<string, byte> levelsData;
   List<string> secretsUnlocked;
   Dictionary<string, uint> worldRecords;
   int totalShotsFired;
   int totalShotsLanded;
   int totalAttempts;
   int totalWins;
   int totalHardParries;
   int secretsCount;
   int[] worldStats;
   int[] worldStars;

   /// <summary>
   /// Needs m_SteamLeaderboard from a successful find; the rows arrive in
   /// OnLeaderboardScoresDownloaded.
   /// </summary>
   public void DownloadLBValues()
   {
        if (steaming)
        {
            switch ((ELeaderboardDataRequest)currentLB)
            {
                case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal:
                    // Global ranks 1 to lbSize, which is the top 15.
                    SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntries(m_SteamLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, 1, lbSize);
                    LeaderboardScoresDownloaded.Set(handle);
                    break;

                case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser:
                    // With lbSize 15, 15 / 2 is 7, so this asks for offsets -7 to 7 around the
                    // user, up to 15 rows with the user in the middle.
                    SteamAPICall_t handle1 = SteamUserStats.DownloadLeaderboardEntries(m_SteamLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, -(lbSize / 2), (lbSize/2));
                    LeaderboardScoresDownloaded.Set(handle1);
                    break;
                case ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends:
                    SteamAPICall_t handle2 = SteamUserStats.DownloadLeaderboardEntries(m_SteamLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends,1, lbSize);
                    LeaderboardScoresDownloaded.Set(handle2);
                    break;

            }
        }
   }

   public void NextLB()
   {
       // Cycles 0, 1, 2, 0 and blanks the text; it does not start a download, which is left to
       // DownloadLBValues.
       currentLB = (currentLB + 1) % 3;
       leaderboardText = "";
   }
   public void SetLB(int lb)
   {
       currentLB = (lb) % 3;
       leaderboardText = "";
   }
   
   
   public string GetLBText()
   {
       return leaderboardText;
   }
   
   public void SendTimeToLB(int time,bool aced)
   {
       if (steaming)
       {
           leaderboardText = "";
           int[] scores = new int[1];
           scores[0] =(aced?1:0);
           // The time is the score, KeepBest keeps the player's best, and the single detail value
           // is 1 for an aced run. The display code divides by 100, so 1234 is shown as 12.34.
           SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(m_SteamLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, (time),scores, 1);
           LeaderboardScoreUploaded.Set(handle);
       }
   }
   
   
   public void CreateLBWithName(string name)
   {
       if (steaming)
       {
           // Ascending sort makes the lowest time rank first; the handle goes to
           // OnLeaderboardFindResult, which then downloads entries.
           SteamAPICall_t handle = SteamUserStats.FindOrCreateLeaderboard(name, ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);
           LeaderboardFindResult.Set(handle);
       }
   }


    /// <summary>
    /// Cuts long text so that the result, suffix included, fits maxLength. Example: maxLength 14
    /// with "/" leaves 13 characters, so a 20 character name becomes its first 13 characters,
    /// trimmed at the end, plus "/". Text of 14 or fewer characters, null text, a maxLength of zero
    /// or less, or a suffix as long as maxLength returns the input unchanged.
    /// </summary>
    public string Truncate(string text, int maxLength, string suffix = "/")
    {
        if (maxLength > 0)
        {
            int length = maxLength - suffix.Length;

            // no room for suffix
            if (length <= 0)
                return text;

            if (text != null && text.Length > maxLength)
            {
                return text.Substring(0, length).TrimEnd() + suffix;
            }
        }

        return text;
    }

   
   public void SetSteamLBWithName(string name)
   {
       if (steaming)
       {
           // Clears the old values before the lookup so the previous board's rank and record are
           // not shown meanwhile.
           wr = -1;
           rank = -1;
           // Only finds an existing board, unlike CreateLBWithName; on success the download
           // follows automatically.
           SteamAPICall_t handle = SteamUserStats.FindLeaderboard(name);
           LeaderboardFindResult.Set(handle);
       }
   }
   

   
   private  CallResult < LeaderboardFindResult_t > LeaderboardFindResult;
   private CallResult <LeaderboardScoresDownloaded_t> LeaderboardScoresDownloaded;
   
   private CallResult <LeaderboardScoreUploaded_t> LeaderboardScoreUploaded;
   
   /// <summary>
   /// Handle of the board chosen by the last successful find; every download and upload uses it.
   /// </summary>
   private SteamLeaderboard_t m_SteamLeaderboard;
   private SteamLeaderboardEntries_t m_SteamLeaderboardEntries;

   public static Callback<UserStatsReceived_t> m_UserStatsReceived;
   public static Callback<UserStatsStored_t> m_UserStatsStored;
   public static Callback<UserAchievementStored_t> m_UserAchievementStored;

   private SteamAPIWarningMessageHook_t SteamAPIWarningMessageHook;
   private bool initialized;

    /// <summary>
    /// Number of rows requested and the number of indexes read back when formatting.
    /// </summary>
    private int lbSize = 15;

    void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t pCallback, bool bIOFailure)
   {
   }

   void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
   {
       // Reset first, so each value stays -1 unless the downloaded rows include rank 1 or the
       // local user.
       rank = -1;
       wr = -1;
       if (!bIOFailure)
       {
           int[] score = new int[1];
           m_SteamLeaderboardEntries = pCallback.m_hSteamLeaderboardEntries;
           string toPaste = string.Empty;
           string aced = string.Empty;

           // Indexes past the downloaded count make GetDownloadedLeaderboardEntry return false, so
           // fewer rows are simply skipped.
           for (int i = 0; i < lbSize; i++)
           {
               // Cleared for each row so a row whose detail is not filled in does not inherit the
               // previous row's aced flag.
               score[0] = 0;
               LeaderboardEntry_t e;
               bool s = SteamUserStats.GetDownloadedLeaderboardEntry(m_SteamLeaderboardEntries, i, out e, score, 1);
               if (s)
               {
                   if (e.m_nGlobalRank == 1)
                   {
                       // Only set when the top rank is among the downloaded rows, so an
                       // around-user view far from the top leaves it at -1.
                       wr = e.m_nScore;
                   }
                   if (score[0] == 1)
                   {
                       aced = "★";
                   }
                   else
                   {
                       aced = "■";
                   }
                   if (SteamUser.GetSteamID() == e.m_steamIDUser)
                   {
                       rank = e.m_nGlobalRank;
                   }
                        // Builds left-aligned columns of 6, 7 and 25 characters. Example: an aced
                        // run at rank 3 with score 1234 by "Player" gives "★3." padded to 6,
                        // "12.34" padded to 7, then the name cut to 14 characters.
                        toPaste +=string.Format("{0,-6}{1,-7}{2,-25}", aced + e.m_nGlobalRank+ ".", (e.m_nScore / (double)100).ToString("F2"), Truncate(SteamFriends.GetFriendPersonaName(e.m_steamIDUser),14));

                   toPaste+="\n";
               }
           }
           leaderboardText = toPaste;
           // An empty board replaces the built text with the same message used for failures.
           if (pCallback.m_cEntryCount == 0)
           {
               leaderboardText = "Oh no.";
           }
       }
       else
       {
           leaderboardText = ("Oh no.");
           Debug.Log("LB GET FAIL!");
       }
   }
   
   void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
   {
       // Only the found flag is checked, and on success the download for the current view starts
       // at once.
       if (pCallback.m_bLeaderboardFound != 0)
       {
           m_SteamLeaderboard = pCallback.m_hSteamLeaderboard;

           DownloadLBValues();
       }
       else
       {
           leaderboardText = ("Oh no.");
		   Debug.Log("Leaderboard Error!");
	   }
   }

   public void SaveToFile()
   {
        
        using (MemoryStream m = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(m))
            {

                // The format is a marker string, then for each level a length-prefixed name, a
                // 32-bit time and a data byte, then a secrets marker, each secret name, and an end
                // marker. A level name must differ from "$SECRETS" and a secret name from "$END",
                // because LoadFromFile treats them as section ends.
                writer.Write("$LPSAVEV1");
                // Only levels that have a time are written, so data stored for a level without a
                // time is not saved.
                foreach (KeyValuePair<string, uint> kvp in levelsTimes)
                {
                   writer.Write(kvp.Key);
                   writer.Write(kvp.Value);
                   writer.Write((byte)GetLevelDataForLevel(kvp.Key));
                }
                writer.Write("$SECRETS");
                foreach (string secret in secretsUnlocked)
                {
                   writer.Write(secret);
                }
                writer.Write("$END");
                // Closing also closes the MemoryStream, but ToArray still returns its contents
                // afterwards.
                writer.Close();
            }

            // The destination follows the steaming flag: a Remote Storage file when Steam is up,
            // otherwise the same file name under persistentDataPath.
            if (steaming)
            {
                byte[] b = m.ToArray();
                Debug.Log("Saving bytes to Remote Storage : " + b.Length);
                bool success = SteamRemoteStorage.FileWrite(saveFileName, b, b.Length);
                Debug.Log("Save Success : " + success);
            }
            else
            {
                byte[] b = m.ToArray();
                Debug.Log("Saving bytes to Local File : " + b.Length);
                File.WriteAllBytes(Application.persistentDataPath + Path.DirectorySeparatorChar + saveFileName, b);
            }
            fileSaveRequired = false;
        }

   }

   string saveFileName = "savefile.dat";
   
   public void LoadFromFile()
   {
        if (fileSaveRequired == true)
        {
            Debug.Log("Cannot load data since new data needs to be saved!");
            return;
        }
        
       // Secrets are replaced entirely, while level entries from the file only overwrite matching
       // keys, so defaults such as the one set in Awake survive.
       secretsUnlocked.Clear();

        
        // Buffer used for the Remote Storage read; the local branch replaces it with the whole
        // file. Bytes after the end marker, such as unused zeros, are never read.
        byte[] data = new byte[5 * 1024];

        int length = -1;

        if (steaming)
        {
           if (SteamRemoteStorage.FileExists(saveFileName) == false)
           {
               return;
           }
           length = SteamRemoteStorage.FileRead(saveFileName, data, data.Length);
           Debug.Log("Loading bytes from Remote Storage : " + length);
           
        }
        else
        {
            if (File.Exists(Application.persistentDataPath + Path.DirectorySeparatorChar + saveFileName) == false)
            {
                return;
            }
            data = File.ReadAllBytes(Application.persistentDataPath + Path.DirectorySeparatorChar + saveFileName);
            Debug.Log("Loading bytes from Local Storage : " + data.Length);
        }
        
        using (MemoryStream m = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(m))
            {
                
                string s;
				try
				{

                    s = reader.ReadString();

                    // A file without the expected header is ignored, leaving the current data in
                    // place.
                    if (s != "$LPSAVEV1")
                    {
                        return;
                    }

                    s = reader.ReadString();

                    while (s != "$SECRETS")
                    {
                        levelsTimes[s]=reader.ReadUInt32(); // Read string using BinaryReader
                        levelsData[s]=reader.ReadByte();
                        s = reader.ReadString(); // Read string using BinaryReader
                        
                    }

                    s = reader.ReadString();

                    while (s != "$END")
                    {
                        secretsUnlocked.Add(s);
                        s = reader.ReadString(); // Read string using BinaryReader
                    }
                }
				catch(EndOfStreamException e)
				{
					Debug.Log("Error reading file : "+e);
				}
            }
          
        }
    }



    void OnApplicationQuit()//Failsafe to be sure closing shuts down the system
    {
        // Repeats the shutdown from OnDestroy so quitting always releases the Steam API while it
        // was initialized.
        if (steaming && initialized)
        {
            SteamAPI.Shutdown();
        }
    }
    public void SetLevelDataForLevel(string s,int data)
    {
        // Cast to a byte, so values outside 0 to 255 wrap; 300 becomes 44.
        levelsData[s] = (byte)data;
        fileSaveRequired = true;
    }
    public bool SetSecretUnlocked(string s)
    {
        // Returns true only when the secret is new; duplicates are neither added again nor mark
        // the data as changed.
        if(!secretsUnlocked.Exists(x => x == s))
        {
            secretsUnlocked.Add(s);
            fileSaveRequired = true;
            return true;
        }
        return false;
    }
    public void SetLevelTimeForLevel(string s, uint time)
    {
        levelsTimes[s] = time;
        fileSaveRequired = true;
    }
   public int GetLevelDataForLevel(string s)
    {
        if (levelsData.ContainsKey(s))
        {
        return levelsData[s];
        }
        else
        {
            // Levels with no stored data read as 0.
            return 0;
        }
    }
    public bool GetSecretUnlocked(string s)
    {
        return secretsUnlocked.Exists(x => x == s);
    }
    public uint GetLevelTimeForLevel(string s)
    {
        if (levelsTimes.ContainsKey(s))
        {
            return levelsTimes[s];
        }
        else
        {
            // 999999 means no time is recorded for that level.
            return 999999;
        }
    }

    public uint GetWorldRecordForLevel(string s)
    {
        if (worldRecords.ContainsKey(s))
        {
            return worldRecords[s];
        }
        else
        {
            // Same 999999 sentinel for levels with no stored record.
            return 999999;
        }
    }

}
