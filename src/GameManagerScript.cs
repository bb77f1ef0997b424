/*
 * Keeps the game-wide static state: the ordered level list of each world, per-world progress
 * tallies, the shared sound clips and their AudioSource, and player settings stored in
 * PlayerPrefs. Awake keeps a single persistent instance, and its Start finds steamManager and
 * gameMusic, loads the clips, reads settings, builds the world tables with initialize, and derives
 * stars and completion from stored level data with checkWorldCompletion before setting
 * gameInitialized. Most static methods either forward to steamManager or play a clip on
 * classAudio, so they need Start to have run first. Level navigation walks the level array of
 * currentWorld and switches scenes through loadLevel.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManagerScript : MonoBehaviour
{
	/// <summary>
	/// Start reads this only to choose which log line it writes.
	/// </summary>
	[NonSerialized]
	public static bool developermode;
	
	[NonSerialized]
	public static string currentLevelName;

	/// <summary>
	/// checkWorldCompletion clears this and then sets it to a world whose star mask changed, or to
	/// the next world once a world's unlock threshold is crossed. If several assignments happen in
	/// one pass, the last one is kept.
	/// </summary>
	[NonSerialized]
	public static string celebrateWorld;

	/// <summary>
	/// Stays false during the first checkWorldCompletion call in Start, so the tallies loaded at
	/// startup are not treated as newly earned.
	/// </summary>
	[NonSerialized]
	public static bool gameInitialized;

	/// <summary>
	/// Start loads this from PlayerPrefs key "currentWorld" with "city" as the default, and
	/// gotoNextLevel moves it to the next world after the last level.
	/// </summary>
	[NonSerialized]
	public static string currentWorld ;

	/// <summary>
	/// Scene names of each world in play order. This order sets the next and previous level and the
	/// index getLevelIndexInWorld returns.
	/// </summary>
	[NonSerialized]
	public static System.Collections.Generic.Dictionary<string, string[]> worldLevelHashtable ;

	/// <summary>
	/// Number of played levels a world needs before its next world counts as unlocked, for example
	/// 11 of the 20 city levels.
	/// </summary>
	[NonSerialized]
	public static System.Collections.Generic.Dictionary<string, int> worldProgressCountHashtable ;

	/// <summary>
	/// Bitwise AND of the data values of every level in the world, so a bit stays set only if every
	/// level has it; 7 means all three bits are set on all levels.
	/// </summary>
	[NonSerialized]
	public static System.Collections.Generic.Dictionary<string, int> worldCompletionHashtable ;

	/// <summary>
	/// Number of levels in the world whose stored data is nonzero.
	/// </summary>
	[NonSerialized]
	public static System.Collections.Generic.Dictionary<string, int> worldCompletionCountHashtable ;

	/// <summary>
	/// Count of set bits 1, 2 and 4 over all levels of the world, at most three per level.
	/// </summary>
	[NonSerialized]
	public static System.Collections.Generic.Dictionary<string, int> worldStarCountHashtable ;

	[NonSerialized]
	public static WorkingPlatform workingPlatform  = WorkingPlatform.Steam;

	[NonSerialized]
	public static bool toWorldMenu  = true;

	[NonSerialized]
	public static GameMusicScript gameMusic ;

	[NonSerialized]
	public static SteamManager steamManager ;

	/// <summary>
	/// AudioSource that Start adds to this object; every play method uses it, so those methods need
	/// Start to have run.
	/// </summary>
	[NonSerialized]
	public static UnityEngine.AudioSource classAudio ;

	[NonSerialized]
	public static UnityEngine.AudioClip harpSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip unfreezeSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip slutchSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip sadWhistleSound ;

	/// <summary>
	/// menuItemSound and menuItemBackSound are both loaded from the resource "menuButton" in Start.
	/// </summary>
	[NonSerialized]
	public static UnityEngine.AudioClip menuItemSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip menuItemBackSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip paperSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip enterMainMenuSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip punchSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip yaySound ;

	[NonSerialized]
	public static UnityEngine.AudioClip sizzleSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip crashSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip gongSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip endJingle ;

	[NonSerialized]
	public static UnityEngine.AudioClip resetByPlayerSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip storeBellsSound ;

	[NonSerialized]
	public static UnityEngine.AudioClip magicChimeSound ;

	/// <summary>
	/// Lets Awake tell the first instance from later copies.
	/// </summary>
	[NonSerialized]
	private static bool created;

	/// <summary>
	/// Time of the last full drop-sound choice; starting at -100 lets the first call pass the
	/// 5-second gate.
	/// </summary>
	[NonSerialized]
	public static float lastFallTime  = -100;

	/// <summary>
	/// Time the store bells last played; starting at -100 means the first call plays, since 0 -
	/// (-100) = 100 &gt; 5.
	/// </summary>
	[NonSerialized]
	public static float lastStartTime  = -100;

	[NonSerialized]
	public static int cityUnlocksAt  = 7;

	/// <summary>
	/// Cached copy of PlayerPrefs "sensitivity"; the getter reloads it on every call.
	/// </summary>
	[NonSerialized]
	public static float sensitivity  = 20;

	/// <summary>
	/// Sign applied to mouse input, 1 or -1, mirrored from PlayerPrefs "mousePotential".
	/// </summary>
	[NonSerialized]
	public static int mousePotential  = 1;

	/// <summary>
	/// Builds all five dictionaries from scratch with the same five world keys, so calling it again
	/// resets every tally to zero until checkWorldCompletion runs. Several methods check a key on
	/// one table and then index another, which relies on the keys matching.
	/// </summary>
	public static void initialize()
	{
		GameManagerScript.worldLevelHashtable = new System.Collections.Generic.Dictionary<string, string[]>();
		GameManagerScript.worldCompletionHashtable = new System.Collections.Generic.Dictionary<string, int>();
		GameManagerScript.worldCompletionHashtable.Add("city", 0);
		GameManagerScript.worldCompletionHashtable.Add("village", 0);
		GameManagerScript.worldCompletionHashtable.Add("forest", 0);
		GameManagerScript.worldCompletionHashtable.Add("swamp", 0);
		GameManagerScript.worldCompletionHashtable.Add("mountains", 0);
		GameManagerScript.worldProgressCountHashtable = new System.Collections.Generic.Dictionary<string, int>();
		GameManagerScript.worldProgressCountHashtable.Add("city", 11);
		GameManagerScript.worldProgressCountHashtable.Add("village", 11);
		GameManagerScript.worldProgressCountHashtable.Add("forest", 16);
		GameManagerScript.worldProgressCountHashtable.Add("swamp", 17);
		// The mountains threshold of 100 is above its 16 levels, so its played count cannot reach
		// it and getWorldProgressed("mountains") stays false.
		GameManagerScript.worldProgressCountHashtable.Add("mountains", 100);
		GameManagerScript.worldCompletionCountHashtable = new System.Collections.Generic.Dictionary<string, int>();
		GameManagerScript.worldCompletionCountHashtable.Add("city", 0);
		GameManagerScript.worldCompletionCountHashtable.Add("village", 0);
		GameManagerScript.worldCompletionCountHashtable.Add("forest", 0);
		GameManagerScript.worldCompletionCountHashtable.Add("swamp", 0);
		GameManagerScript.worldCompletionCountHashtable.Add("mountains", 0);
		GameManagerScript.worldStarCountHashtable = new System.Collections.Generic.Dictionary<string, int>();
		GameManagerScript.worldStarCountHashtable.Add("city", 0);
		GameManagerScript.worldStarCountHashtable.Add("village", 0);
		GameManagerScript.worldStarCountHashtable.Add("forest", 0);
		GameManagerScript.worldStarCountHashtable.Add("swamp", 0);
		GameManagerScript.worldStarCountHashtable.Add("mountains", 0);
		GameManagerScript.worldLevelHashtable.Add("city", new string[] { "jumping", "shooting", "straightshooting", "twotier", "corridors", "strafeshooting", "roomclear", "twovertical", "balcony", "newgarden", "tight", "newfishmarket", "restaurant", "crawlyway", "tootight", "citysteps", "newcatwalk", "spiraldrop1", "hotel", "thewaydown" });
		GameManagerScript.worldLevelHashtable.Add("village", new string[] { "jumpad", "choice", "elevation", "fork1", "jumptest", "bombsquad", "fork2", "trip1", "eitherside", "platformer1", "vantagepoint", "fork3", "oneeighty", "bounce", "pingpong", "smallgallery", "straighthop", "plato", "reversi1", "verticalchase" });
		GameManagerScript.worldLevelHashtable.Add("forest", new string[] { "torpedointro", "forestintro", "mountain", "uturn", "deepdrop", "thepass", "passage", "reversi", "gallery2", "dirty", "forestjump", "forestdrop", "bungee", "homingfield", "courtyard", "ninefire", "hominggame", "hominggallery", "mustparryhard", "tightrun", "heliintro", "juggling" });
		GameManagerScript.worldLevelHashtable.Add("swamp", new string[] { "portals", "stareintro", "sidedrop", "darktight", "spiraldrop2", "catwalk2", "darkbalcony", "darkpassage", "darkhotel", "eighttier", "darkmountain", "dribble", "cliffhanger", "cliffhanger2", "distract", "darkfishmarket", "straightfire", "graph", "bridged2", "bringtherain", "darkreversi", "bridged" });
		GameManagerScript.worldLevelHashtable.Add("mountains", new string[] { "hetro", "hirdles", "nofloortele", "hetro3", "newbcrossfire", "iceman", "platformsjumper2", "hetro4", "jpclimb2", "iciclehop", "darkcqc", "stepping", "tiptoeing", "jpclimb", "platformer", "tolovelyplanet" });
	}

	/// <summary>
	/// Linear search; returns -1 when the tables are not built yet, the world is unknown, or the
	/// level is absent. With duplicates the first match wins.
	/// </summary>
	public static int getLevelIndexInWorld(string w, string l)
	{
		if (GameManagerScript.worldLevelHashtable == null)
		{
			return -1;
		}
		if (GameManagerScript.worldLevelHashtable.ContainsKey(w))
		{
			for (int i = 0; i < GameManagerScript.worldLevelHashtable[w].Length; i++)
			{
				if (GameManagerScript.worldLevelHashtable[w][i] == l)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Unlike getLevelIndexInWorld this does not check for null tables, so initialize must have
	/// run. An index out of range gives an empty string.
	/// </summary>
	public static string getLevelNameAtIndex(string w, int i)
	{
		if (GameManagerScript.worldLevelHashtable.ContainsKey(w) && i >= 0 && i < GameManagerScript.worldLevelHashtable[w].Length)
		{
			return GameManagerScript.worldLevelHashtable[w][i];
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns the ANDed bitmask; an unknown world gives 0, the same as a world where no bit is set
	/// on every level.
	/// </summary>
	public static int getWorldCompletionStatus(string w)
	{
		if (GameManagerScript.worldCompletionHashtable.ContainsKey(w))
		{
			return GameManagerScript.worldCompletionHashtable[w];
		}
		return 0;
	}

	public static int getWorldCompletionCount(string w)
	{
		if (GameManagerScript.worldCompletionCountHashtable.ContainsKey(w))
		{
			return GameManagerScript.worldCompletionCountHashtable[w];
		}
		return 0;
	}

	/// <summary>
	/// True once the played count meets the threshold, for example village with 11 played: 11 &gt;=
	/// 11. It reads the progress table with the same key, which initialize guarantees.
	/// </summary>
	public static bool getWorldProgressed(string w)
	{
		return GameManagerScript.worldCompletionCountHashtable.ContainsKey(w) && GameManagerScript.worldCompletionCountHashtable[w] >= GameManagerScript.worldProgressCountHashtable[w];
	}

	/// <summary>
	/// Formats played count over threshold, for example "5/11" for city with 5 levels played; an
	/// unknown world gives an empty string.
	/// </summary>
	public static string getWorldUnlockString(string w)
	{
		if (!GameManagerScript.worldCompletionCountHashtable.ContainsKey(w))
		{
			return string.Empty;
		}
		return GameManagerScript.worldCompletionCountHashtable[w] + "/" + GameManagerScript.worldProgressCountHashtable[w];
	}

	/// <summary>
	/// Unknown names map to 0 just like "city", so use isValidWorldName when the two must be told
	/// apart. GameMusicScript adds 1 to this index to choose a track.
	/// </summary>
	public static int getWorldIndexFromWorld(string w)
	{
		int result = 0;
		if (w == "city")
		{
			result = 0;
		}
		else if (w == "village")
		{
			result = 1;
		}
		else if (w == "forest")
		{
			result = 2;
		}
		else if (w == "swamp")
		{
			result = 3;
		}
		else if (w == "mountains")
		{
			result = 4;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Case-sensitive; a null string falls to the default branch and gives false.
	/// </summary>
	public static bool isValidWorldName(string w)
	{
		bool result = false;
		switch (w)
		{
		case "city":
		case "village":
		case "forest":
		case "swamp":
		case "mountains":
			result = true;
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Reverse of getWorldIndexFromWorld; any index outside 0 to 4 gives "city".
	/// </summary>
	public static string getWorldFromWorldIndex(int w)
	{
		string result = string.Empty;
		switch (w)
		{
		case 0:
			result = "city";
			break;
		case 1:
			result = "village";
			break;
		case 2:
			result = "forest";
			break;
		case 3:
			result = "swamp";
			break;
		case 4:
			result = "mountains";
			break;
		default:
			result = "city";
			break;
		}
		return result;
	}

	/// <summary>
	/// PlayOneShot lets sounds overlap on the shared source, and all of them go silent while
	/// toggleSFX has muted it.
	/// </summary>
	public static void playSlutchSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.slutchSound);
	}

	public static void playUnfreezeSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.unfreezeSound);
	}

	public static void playHarpSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.harpSound);
	}

	public static void playSadWhistleSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.sadWhistleSound);
	}

	public static void playMenuItemBackSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.menuItemBackSound);
	}

	public static void playMenuItemSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.menuItemSound);
	}

	public static void playPaperSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.paperSound);
	}

	public static void playEnterMainMenuSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.enterMainMenuSound);
	}

	public static void playMagicChimeSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.magicChimeSound);
	}

	public static void playCrashSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.crashSound);
	}

	/// <summary>
	/// Plays at most once every 5 seconds: after a play at 10 s, a call at 14 s is skipped and a
	/// call at 15.5 s plays and resets the timer. loadLevel and playKilledByDropSound both go
	/// through this gate.
	/// </summary>
	public static void playStoreBellsSound()
	{
		if (UnityEngine.Time.time - GameManagerScript.lastStartTime > 5)
		{
			GameManagerScript.lastStartTime = UnityEngine.Time.time;
			GameManagerScript.classAudio.PlayOneShot(GameManagerScript.storeBellsSound);
		}
	}

	public static void playEndJingle()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.endJingle);
	}

	public static void playGongSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.gongSound);
	}

	public static void playSizzleSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.sizzleSound);
	}

	public static void playPunchSound()
	{
		GameManagerScript.classAudio.PlayOneShot(GameManagerScript.punchSound);
	}

	/// <summary>
	/// When more than 5 seconds have passed since the last choice, records the time and plays yay
	/// with about a 10% chance (Random.value &gt; 0.9), otherwise the bells. Within 5 seconds it
	/// goes straight to the bells, which apply their own 5-second gate, so often nothing plays.
	/// </summary>
	public static void playKilledByDropSound()
	{
		if (UnityEngine.Time.time - GameManagerScript.lastFallTime > 5)
		{
			GameManagerScript.lastFallTime = UnityEngine.Time.time;
			if (UnityEngine.Random.value > 0.9f)
			{
				GameManagerScript.classAudio.PlayOneShot(GameManagerScript.yaySound);
			}
			else
			{
				GameManagerScript.playStoreBellsSound();
			}
		}
		else
		{
			GameManagerScript.playStoreBellsSound();
		}
	}

	/// <summary>
	/// Reads the stored value before flipping it, so the saved sign toggles 1 to -1 to 1 even if
	/// the cached field has drifted.
	/// </summary>
	public static void invertMousePotential()
	{
		GameManagerScript.mousePotential = UnityEngine.PlayerPrefs.GetInt("mousePotential", 1);
		GameManagerScript.mousePotential *= -1;
		UnityEngine.PlayerPrefs.SetInt("mousePotential", GameManagerScript.mousePotential);
	}

	/// <summary>
	/// Reloads from PlayerPrefs on every call, so the field follows changes saved elsewhere.
	/// </summary>
	public static int getMousePotential()
	{
		GameManagerScript.mousePotential = UnityEngine.PlayerPrefs.GetInt("mousePotential", 1);
		return GameManagerScript.mousePotential;
	}

	public static int getGunColor()
	{
		return UnityEngine.PlayerPrefs.GetInt("guncolor", 0);
	}

	/// <summary>
	/// Stores the value as given, with no range check.
	/// </summary>
	public static void setGunColor(int c)
	{
		UnityEngine.PlayerPrefs.SetInt("guncolor", c);
	}

	/// <summary>
	/// The default is 20, the same as Start loads.
	/// </summary>
	public static float getMouseSensitivity()
	{
		GameManagerScript.sensitivity = UnityEngine.PlayerPrefs.GetFloat("sensitivity", 20);
		return GameManagerScript.sensitivity;
	}

	/// <summary>
	/// Values below 1 are saved as 1 and values above 500 are saved as 300; for example 0.5 saves
	/// 1, 600 saves 300 and 250 saves 250.
	/// </summary>
	public static void setMouseSensitivity(float s)
	{
		GameManagerScript.sensitivity = s;
		if (GameManagerScript.sensitivity < 1)
		{
			GameManagerScript.sensitivity = 1;
		}
		if (GameManagerScript.sensitivity > 500)
		{
			GameManagerScript.sensitivity = 300;
		}
		UnityEngine.PlayerPrefs.SetFloat("sensitivity", GameManagerScript.sensitivity);
	}

	/// <summary>
	/// Seconds to whole hundredths, floored: 12.345 gives 1234.
	/// </summary>
	public static int convertToNativeTime(float f)
	{
		return Mathf.FloorToInt(f * 100);
	}

	/// <summary>
	/// Selects the leaderboard named "klb-" plus s. With lb set it switches to view 2 ("Friends" in
	/// getLBName) without downloading; otherwise nextLB advances the view and downloads.
	/// </summary>
	public static void setMainMenuLB(string s, bool lb)
	{
		GameManagerScript.steamManager.SetSteamLBWithName("klb-" + s);
		if (lb)
		{
			GameManagerScript.steamManager.SetLB(2);
		}
		else
		{
			GameManagerScript.nextLB();
		}
	}

	/// <summary>
	/// Switches view and downloads new values right away.
	/// </summary>
	public static void setLB(int i)
	{
		GameManagerScript.steamManager.SetLB(i);
		GameManagerScript.refreshLeaderboard();
	}

	public static int getLBRank()
	{
		return GameManagerScript.steamManager.rank;
	}

	public static int getLBWorldRecord()
	{
		return GameManagerScript.steamManager.wr;
	}

	public static string getLBText()
	{
		return GameManagerScript.steamManager.GetLBText();
	}

	public static void nextLB()
	{
		GameManagerScript.steamManager.NextLB();
		GameManagerScript.refreshLeaderboard();
	}

	/// <summary>
	/// Maps currentLB 0, 1 and 2 to their labels; any other value gives "Error".
	/// </summary>
	public static string getLBName()
	{
		string result = "Error";
		switch (GameManagerScript.steamManager.currentLB)
		{
		case 0:
			result = "Global";
			break;
		case 1:
			result = "You";
			break;
		case 2:
			result = "Friends";
			break;
		}
		return result;
	}

	/// <summary>
	/// Keys by Application.loadedLevelName, the scene actually loaded, not by currentLevelName.
	/// </summary>
	public static int getDataForCurrentLevel()
	{
		return GameManagerScript.steamManager.GetLevelDataForLevel(Application.loadedLevelName);
	}

	public static int getTimeForCurrentLevel()
	{
		return (int)GameManagerScript.steamManager.GetLevelTimeForLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// Saves 1 while sound is audible and 0 while muted; Start reads the same key and inverts it
	/// back into mute.
	/// </summary>
	public static void toggleSFX()
	{
		GameManagerScript.classAudio.mute = !GameManagerScript.classAudio.mute;
		UnityEngine.PlayerPrefs.SetInt("sfx", GameManagerScript.classAudio.mute ? 0 : 1);
	}

	public static int getDataForLevel(string s)
	{
		return GameManagerScript.steamManager.GetLevelDataForLevel(s);
	}

	public static int getTimeForLevel(string s)
	{
		return (int)GameManagerScript.steamManager.GetLevelTimeForLevel(s);
	}

	public static bool getSecretUnlocked(string s)
	{
		return GameManagerScript.steamManager.GetSecretUnlocked(s);
	}

	/// <summary>
	/// Does nothing unless SetSecretUnlocked returns true. For a gun part it counts all four parts
	/// and reports progress out of 4. It then saves, checkAndAwardAchievements calls
	/// SetSecretsCount with a fresh tally, and only after that is GetSecretsCount read for
	/// ACH_SECRETS progress out of 23.
	/// </summary>
	public static void updateSecretsUnlocked(string s)
	{
		if (GameManagerScript.steamManager.SetSecretUnlocked(s))
		{
			if (s == "GUNPART2" || s == "GUNPART3" || s == "GUNPART4" || s == "GUNPART5")
			{
				int gunParts = 0;
				if (GameManagerScript.getSecretUnlocked("GUNPART2"))
				{
					gunParts++;
				}
				if (GameManagerScript.getSecretUnlocked("GUNPART3"))
				{
					gunParts++;
				}
				if (GameManagerScript.getSecretUnlocked("GUNPART4"))
				{
					gunParts++;
				}
				if (GameManagerScript.getSecretUnlocked("GUNPART5"))
				{
					gunParts++;
				}
				GameManagerScript.steamManager.IndicateAchievementProgress("ACH_GUNPART", (uint)gunParts, 4);
			}
			GameManagerScript.CheckAndSaveUpdates();
			GameManagerScript.checkAndAwardAchievements();
			GameManagerScript.steamManager.IndicateAchievementProgress("ACH_SECRETS", (uint)GameManagerScript.steamManager.GetSecretsCount(), 23);
		}
	}

	public static void updateTimeForCurrentLevel(int t)
	{
		GameManagerScript.steamManager.SetLevelTimeForLevel(Application.loadedLevelName, (uint)t);
	}

	public static void updateDataForCurrentLevel(int data)
	{
		GameManagerScript.steamManager.SetLevelDataForLevel(Application.loadedLevelName, data);
	}

	public static void incrementTotalShotsFired()
	{
		GameManagerScript.steamManager.IncrementTotalShotsFired();
	}

	public static void incrementTotalShotsLanded()
	{
		GameManagerScript.steamManager.IncrementTotalShotsLanded();
	}

	public static void incrementTotalAttempts()
	{
		GameManagerScript.steamManager.IncrementTotalAttempts();
	}

	public static void incrementTotalWins()
	{
		GameManagerScript.steamManager.IncrementTotalWins();
	}

	public static void incrementTotalHardParries()
	{
		GameManagerScript.steamManager.IncrementTotalHardParries();
	}

	public static void storeStats()
	{
		GameManagerScript.steamManager.StoreStats();
	}

	public static bool IsSteamEnabled()
	{
		return GameManagerScript.steamManager.steaming;
	}

	public static void CheckAndSaveUpdates()
	{
		GameManagerScript.steamManager.CheckAndSaveToFile();
	}

	/// <summary>
	/// The order matters here. steamManager must be found before checkWorldCompletion reads level
	/// data from it, classAudio must exist before it is handed to the input module, initialize must
	/// run before checkWorldCompletion, and gameInitialized is set last so the first pass
	/// celebrates nothing.
	/// </summary>
	public virtual void Start()
	{
		GameManagerScript.steamManager = (this.GetComponent("SteamManager") as SteamManager);
		UnityEngine.EventSystems.MyStandaloneInputModule.Initialize();
		GameManagerScript.currentWorld = UnityEngine.PlayerPrefs.GetString("currentWorld", "city");
		GameManagerScript.sensitivity = UnityEngine.PlayerPrefs.GetFloat("sensitivity", 20);
		GameManagerScript.slutchSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("slutch", typeof(UnityEngine.AudioClip));
		GameManagerScript.unfreezeSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("crackle", typeof(UnityEngine.AudioClip));
		GameManagerScript.harpSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("harp", typeof(UnityEngine.AudioClip));
		GameManagerScript.sadWhistleSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("sadWhistle", typeof(UnityEngine.AudioClip));
		GameManagerScript.menuItemSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("menuButton", typeof(UnityEngine.AudioClip));
		GameManagerScript.menuItemBackSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("menuButton", typeof(UnityEngine.AudioClip));
		GameManagerScript.paperSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("paper", typeof(UnityEngine.AudioClip));
		GameManagerScript.punchSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("punch", typeof(UnityEngine.AudioClip));
		GameManagerScript.sizzleSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("sizzle", typeof(UnityEngine.AudioClip));
		GameManagerScript.crashSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("fruitSplat3", typeof(UnityEngine.AudioClip));
		GameManagerScript.endJingle = (UnityEngine.AudioClip)UnityEngine.Resources.Load("endJingle", typeof(UnityEngine.AudioClip));
		GameManagerScript.gongSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("gong2", typeof(UnityEngine.AudioClip));
		GameManagerScript.storeBellsSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("storeBells", typeof(UnityEngine.AudioClip));
		GameManagerScript.magicChimeSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("magicChime1", typeof(UnityEngine.AudioClip));
		GameManagerScript.yaySound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("yay", typeof(UnityEngine.AudioClip));
		GameManagerScript.enterMainMenuSound = (UnityEngine.AudioClip)UnityEngine.Resources.Load("smallBell", typeof(UnityEngine.AudioClip));
		GameManagerScript.classAudio = (UnityEngine.AudioSource)this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		UnityEngine.EventSystems.MyStandaloneInputModule.classAudio = GameManagerScript.classAudio;
		GameManagerScript.classAudio.panLevel = 0;
		// Expects a child object named "GameMusic" that carries GameMusicScript.
		GameManagerScript.gameMusic = (this.transform.Find("GameMusic").gameObject.GetComponent("GameMusicScript") as GameMusicScript);
		// -1 is the default when nothing is saved.
		UnityEngine.Application.targetFrameRate = UnityEngine.PlayerPrefs.GetInt("targetframerate", -1);
		UnityEngine.QualitySettings.vSyncCount = UnityEngine.PlayerPrefs.GetInt("vsync", 0);
		UnityEngine.QualitySettings.antiAliasing = UnityEngine.PlayerPrefs.GetInt("aa", 2);
		// sfx defaults to 1, which leaves sound on; a stored 0 mutes it.
		GameManagerScript.classAudio.mute = (((UnityEngine.PlayerPrefs.GetInt("sfx", 1) > 0) ? true : false) == false);
		UnityEngine.EventSystems.MyStandaloneInputModule.x360ControllerOnPC = ((UnityEngine.PlayerPrefs.GetInt("x360ControllerOnPC", 0) == 0) ? false : true);
		UnityEngine.EventSystems.MyStandaloneInputModule.workingPlatform = GameManagerScript.workingPlatform;
		GameManagerScript.initialize();
		if (GameManagerScript.developermode)
		{
			UnityEngine.Debug.Log("GameManager Initialized in Developer Mode");
		}
		else
		{
			UnityEngine.Debug.Log("GameManager Initialized");
		}
		GameManagerScript.checkWorldCompletion();
		GameManagerScript.gameInitialized = true;
	}

	/// <summary>
	/// Resets the board view to 0 and selects this level's board before the scene changes. It also
	/// fades the music to full over 1 second, records currentLevelName, and plays the bells,
	/// subject to their 5-second gate.
	/// </summary>
	public static void loadLevel(string levelName)
	{
		GameManagerScript.steamManager.SetLB(0);
		GameManagerScript.steamManager.SetSteamLBWithName("klb-" + levelName);
		GameManagerScript.gameMusic.panVolume(1, 1);
		UnityEngine.Debug.Log("Loading Level " + levelName);
		GameManagerScript.currentLevelName = levelName;
		GameManagerScript.playStoreBellsSound();
		Application.LoadLevel(levelName);
	}

	public static void sendTimeToLB(int time, bool aced)
	{
		GameManagerScript.steamManager.SendTimeToLB(time, aced);
	}

	/// <summary>
	/// Unlike the other wrappers this one checks steamManager for null first.
	/// </summary>
	public static void refreshLeaderboard()
	{
		if (GameManagerScript.steamManager != null)
		{
			GameManagerScript.steamManager.DownloadLBValues();
		}
	}

	/// <summary>
	/// Checks each pair of neighbours, and if entry i-1 is the loaded scene it loads entry i; for
	/// city, "jumping" leads to "shooting". It returns false only when currentWorld is not a key in
	/// the table.
	/// </summary>
	public static bool gotoNextLevel()
	{
		if (GameManagerScript.worldLevelHashtable.ContainsKey(GameManagerScript.currentWorld))
		{
			int i;
			for (i = 1; i < GameManagerScript.worldLevelHashtable[GameManagerScript.currentWorld].Length; i++)
			{
				if (GameManagerScript.worldLevelHashtable[GameManagerScript.currentWorld][i - 1] == Application.loadedLevelName)
				{
					GameManagerScript.loadLevel(GameManagerScript.worldLevelHashtable[GameManagerScript.currentWorld][i]);
					return true;
				}
			}
			// The loop exits only with i equal to Length, so this branch runs whenever no match
			// was found. That covers the last level, such as "thewaydown", and a scene that is not
			// in this world: it reports star progress out of levels times 3, moves on to the next
			// world and loads "mainmenu".
			if (i >= GameManagerScript.worldLevelHashtable[GameManagerScript.currentWorld].Length)
			{
				GameManagerScript.toWorldMenu = true;
				GameManagerScript.steamManager.IndicateAchievementProgress("ACH_" + GameManagerScript.currentWorld.ToUpper(), (uint)GameManagerScript.worldStarCountHashtable[GameManagerScript.currentWorld], (uint)(GameManagerScript.worldLevelHashtable[GameManagerScript.currentWorld].Length * 3));
				// For mountains the world stays the same, because getNextWorldForWorld returns its
				// input.
				GameManagerScript.currentWorld = GameManagerScript.getNextWorldForWorld(GameManagerScript.currentWorld);
				Application.LoadLevel("mainmenu");
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scans from the end down to index 1 and loads the entry before the match. On the first level,
	/// or for a scene not in the world, it returns false and loads nothing.
	/// </summary>
	public static bool gotoPrevLevel()
	{
		if (GameManagerScript.worldLevelHashtable.ContainsKey(GameManagerScript.currentWorld))
		{
			for (int i = GameManagerScript.worldLevelHashtable[GameManagerScript.currentWorld].Length - 1; i > 0; i--)
			{
				if (GameManagerScript.worldLevelHashtable[GameManagerScript.currentWorld][i] == Application.loadedLevelName)
				{
					GameManagerScript.loadLevel(GameManagerScript.worldLevelHashtable[GameManagerScript.currentWorld][i - 1]);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// "mountains" and any unknown name come back unchanged.
	/// </summary>
	public static string getNextWorldForWorld(string w)
	{
		string result;
		switch (w)
		{
		case "city":
			result = "village";
			break;
		case "village":
			result = "forest";
			break;
		case "forest":
			result = "swamp";
			break;
		case "swamp":
			result = "mountains";
			break;
		default:
			result = w;
			break;
		}
		return result;
	}

	public static void awardAchievement(string s)
	{
		GameManagerScript.steamManager.UnlockAchievement(s);
	}

	/// <summary>
	/// A world achievement needs a completion mask of 7, that is, all three bits on every level of
	/// that world. The secret tally below checks 23 names, and SetSecretsCount receives it on every
	/// call whether or not anything was awarded.
	/// </summary>
	public static void checkAndAwardAchievements()
	{
		if (GameManagerScript.getWorldCompletionStatus("city") == 7)
		{
			GameManagerScript.awardAchievement("ACH_CITY");
		}
		if (GameManagerScript.getWorldCompletionStatus("village") == 7)
		{
			GameManagerScript.awardAchievement("ACH_VILLAGE");
		}
		if (GameManagerScript.getWorldCompletionStatus("forest") == 7)
		{
			GameManagerScript.awardAchievement("ACH_FOREST");
		}
		if (GameManagerScript.getWorldCompletionStatus("swamp") == 7)
		{
			GameManagerScript.awardAchievement("ACH_SWAMP");
		}
		if (GameManagerScript.getWorldCompletionStatus("mountains") == 7)
		{
			GameManagerScript.awardAchievement("ACH_MOUNTAINS");
		}
		if (GameManagerScript.getSecretUnlocked("GUNPART2") && GameManagerScript.getSecretUnlocked("GUNPART3") && GameManagerScript.getSecretUnlocked("GUNPART4") && GameManagerScript.getSecretUnlocked("GUNPART5"))
		{
			GameManagerScript.awardAchievement("ACH_GUNPART");
		}
		int secretCount = 0;
		if (GameManagerScript.getSecretUnlocked("GUNPART2"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("GUNPART3"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("GUNPART4"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("GUNPART5"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("GOLDENPURSE"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("GOLDPHONE"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("PINKCD"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("PLANETSHRINE"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("COLAGLASS"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("HUNGRYSAMURAI"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("GRAVES"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("GOLDENBOMBER"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("HIDDENGUN"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("GOLDENKATANA"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("PEARLDAGGER"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("FORESTGUY"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("DRINK"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("SWAMPBUDDY"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("HIDEOUT"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("BIRDSNEST"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("TICKET"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("RITUALDETAILS"))
		{
			secretCount++;
		}
		if (GameManagerScript.getSecretUnlocked("RITUAL"))
		{
			secretCount++;
		}
		if (secretCount == 23)
		{
			GameManagerScript.awardAchievement("ACH_SECRETS");
		}
		GameManagerScript.steamManager.SetSecretsCount(secretCount);
		if (GameManagerScript.getSecretUnlocked("PEARLDAGGER"))
		{
			GameManagerScript.awardAchievement("ACH_PEARLDAGGER");
		}
		if (GameManagerScript.getSecretUnlocked("GRAVES"))
		{
			GameManagerScript.awardAchievement("ACH_GRAVES");
		}
		if (GameManagerScript.getSecretUnlocked("DRINK"))
		{
			GameManagerScript.awardAchievement("ACH_DRINK");
		}
		if (GameManagerScript.getSecretUnlocked("HUNGRYSAMURAI"))
		{
			GameManagerScript.awardAchievement("ACH_HUNGRY");
		}
		if (GameManagerScript.getSecretUnlocked("PLANETSHRINE"))
		{
			GameManagerScript.awardAchievement("ACH_VISIT");
		}
	}

	/// <summary>
	/// For each world it reads every level's data bitmask. The mask starts at 7 and is ANDed with
	/// each level, every set bit among 1, 2 and 4 counts as a star, and any nonzero value counts as
	/// played. Example: data 7, 3 and 0 give completion 0, stars 3 + 2 = 5 and played 2; bits above
	/// 4 count as played but add no star.
	/// </summary>
	public static void checkWorldCompletion()
	{
		GameManagerScript.celebrateWorld = string.Empty;
		foreach (string world in new System.Collections.Generic.List<string>(GameManagerScript.worldLevelHashtable.Keys))
		{
			int levelData = 0;
			int completion = 7;
			int playedCount = 0;
			int starCount = 0;
			string[] levels = GameManagerScript.worldLevelHashtable[world];
			for (int i = 0; i < levels.Length; i++)
			{
				levelData = GameManagerScript.getDataForLevel(levels[i]);
				completion &= levelData;
				if ((levelData & 1) == 1)
				{
					starCount++;
				}
				if ((levelData & 2) == 2)
				{
					starCount++;
				}
				if ((levelData & 4) == 4)
				{
					starCount++;
				}
				if (levelData > 0)
				{
					playedCount++;
				}
			}
			GameManagerScript.worldStarCountHashtable[world] = starCount;
			// After startup it compares the stored values from the previous pass with the new
			// ones. A changed mask celebrates that world, and a played count that rises from below
			// the threshold to at or above it celebrates the next world.
			if (GameManagerScript.gameInitialized)
			{
				if (GameManagerScript.worldCompletionHashtable[world] != completion)
				{
					GameManagerScript.celebrateWorld = world;
					UnityEngine.Debug.Log("Star Earned : " + GameManagerScript.celebrateWorld);
					GameManagerScript.steamManager.IndicateAchievementProgress("ACH_" + GameManagerScript.celebrateWorld.ToUpper(), (uint)GameManagerScript.worldStarCountHashtable[GameManagerScript.celebrateWorld], (uint)(GameManagerScript.worldLevelHashtable[GameManagerScript.celebrateWorld].Length * 3));
				}
				if (GameManagerScript.worldCompletionCountHashtable[world] < GameManagerScript.worldProgressCountHashtable[world] && GameManagerScript.worldProgressCountHashtable[world] <= playedCount)
				{
					GameManagerScript.celebrateWorld = GameManagerScript.getNextWorldForWorld(world);
					UnityEngine.Debug.Log("World unlocked : " + GameManagerScript.celebrateWorld);
				}
			}
			// Stored only after the comparison, so the next call compares against this pass.
			GameManagerScript.worldCompletionCountHashtable[world] = playedCount;
			GameManagerScript.worldCompletionHashtable[world] = completion;
		}
		GameManagerScript.steamManager.SetWorldStats(GameManagerScript.worldCompletionHashtable["city"], GameManagerScript.worldCompletionHashtable["village"], GameManagerScript.worldCompletionHashtable["forest"], GameManagerScript.worldCompletionHashtable["swamp"], GameManagerScript.worldCompletionHashtable["mountains"]);
		// Percentage of possible stars, truncated; for example city has 20 levels and so 60
		// possible stars, and 45 stars give 100 * 45 / 60 = 75.
		GameManagerScript.steamManager.SetWorldStars((int)(100f * GameManagerScript.worldStarCountHashtable["city"] / (GameManagerScript.worldLevelHashtable["city"].Length * 3)), (int)(100f * GameManagerScript.worldStarCountHashtable["village"] / (GameManagerScript.worldLevelHashtable["village"].Length * 3)), (int)(100f * GameManagerScript.worldStarCountHashtable["forest"] / (GameManagerScript.worldLevelHashtable["forest"].Length * 3)), (int)(100f * GameManagerScript.worldStarCountHashtable["swamp"] / (GameManagerScript.worldLevelHashtable["swamp"].Length * 3)), (int)(100f * GameManagerScript.worldStarCountHashtable["mountains"] / (GameManagerScript.worldLevelHashtable["mountains"].Length * 3)));
	}

	/// <summary>
	/// The first instance survives scene loads. Any later copy, such as one from reloading a scene
	/// that contains this object, is destroyed, which keeps the static fields tied to a single
	/// object.
	/// </summary>
	public virtual void Awake()
	{
		if (!GameManagerScript.created)
		{
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
			GameManagerScript.created = true;
		}
		else
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
