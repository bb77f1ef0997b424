/*
 * Checks what GameManagerScript sends to Steam, namely stats, achievements, leaderboards and the
 * cloud save, and that an unlicensed start sends none of them. Answers to requests come back only
 * when Pump sends FixedUpdate to the manager, so the tests pump after each request before reading
 * the result. Stat and Achieved read the values back through SteamUserStats.
 */
using System;
using System.IO;
using Steamworks;
using UnityEngine;
using Xunit;

public class SteamTests : Host
{
	// The engine's fixed steps: each one lets SteamManager deliver what Steam has queued.
	static void Pump(GameObject manager, int times = 3)
	{
		for (int i = 0; i < times; i++)
			manager.SendMessage("FixedUpdate");
	}

	static int Stat(string name)
	{
		int value;
		// A stat that was never set reads as 0 here, which the checks for dropped counts rely on.
		SteamUserStats.GetStat(name, out value);
		return value;
	}

	static bool Achieved(string name)
	{
		bool achieved;
		SteamUserStats.GetAchievement(name, out achieved);
		return achieved;
	}

	// Level results as the level scene reports them.
	static void Finish(string level, int time, int data)
	{
		Application.loadedLevelName = level;
		GameManagerScript.updateTimeForCurrentLevel(time);
		GameManagerScript.updateDataForCurrentLevel(data);
	}

	[Fact]
	public void StatsCountOnceReceivedAndAchievementsReachSteam()
	{
		// Starting with owned set enables Steam.
		GameObject manager = StartGame(owned: true);
		Assert.True(GameManagerScript.IsSteamEnabled());
		// Before Steam's stats arrive, counts are dropped.
		GameManagerScript.incrementTotalHardParries();
		GameManagerScript.storeStats();
		Assert.Equal(0, Stat("totalHardParries"));
		// The player's total as Steam keeps it.
		SteamUserStats.SetStat("totalAttempts", 10);
		Pump(manager);
		GameManagerScript.incrementTotalAttempts();
		GameManagerScript.incrementTotalWins();
		GameManagerScript.incrementTotalShotsFired();
		GameManagerScript.incrementTotalShotsFired();
		GameManagerScript.storeStats();
		// Once the stats have arrived, increments build on Steam's total: 10 + 1 = 11.
		Assert.Equal(11, Stat("totalAttempts"));
		Assert.Equal(1, Stat("totalWins"));
		Assert.Equal(2, Stat("totalShotsFired"));

		foreach (string level in GameManagerScript.worldLevelHashtable["city"])
			Finish(level, 1000, 7);
		// The city's progress, all 60 of its 60 stars, is reported on the new stars and again on
		// leaving its last level.
		string log = Logged(() =>
		{
			GameManagerScript.checkWorldCompletion();
			GameManagerScript.gotoNextLevel();
			Pump(manager);
		});
		// Splitting on the line and subtracting 1 counts how many times it appears.
		Assert.Equal(2, log.Split("'ACH_CITY' progress callback, (60,60)").Length - 1);
		GameManagerScript.checkAndAwardAchievements();
		Assert.True(Achieved("ACH_CITY"));
		Assert.False(Achieved("ACH_VILLAGE"));
		GameManagerScript.updateSecretsUnlocked("PEARLDAGGER");
		GameManagerScript.storeStats();
		Assert.True(Achieved("ACH_PEARLDAGGER"));
		Assert.Equal(1, Stat("secretsCount"));
		// worldStat0 carries the city's completion status of 7.
		Assert.Equal(7, Stat("worldStat0"));
		Assert.Equal(100, Stat("worldStars0"));
		// Only the game's own achievements are passed on.
		GameManagerScript.awardAchievement("ACH_UNKNOWN");
		Assert.False(Achieved("ACH_UNKNOWN"));
	}

	[Fact]
	public void LevelTimeGoesToItsBoardAndShowsOnEachView()
	{
		GameObject manager = StartGame(owned: true);
		Pump(manager);
		GameManagerScript.loadLevel("jumping");
		Pump(manager);
		// The level's board exists but holds no time yet.
		Assert.Equal("Oh no.", GameManagerScript.getLBText());
		Assert.Equal(-1, GameManagerScript.getLBRank());

		GameManagerScript.sendTimeToLB(1234, true);
		// Sending a time clears the text until a refresh and a pump bring the board back.
		Assert.Equal(string.Empty, GameManagerScript.getLBText());
		GameManagerScript.refreshLeaderboard();
		Pump(manager);
		// A user name longer than 14 characters is cut to 13, trimmed and ended with "/".
		string me = Environment.UserName.Length > 14 ? Environment.UserName.Substring(0, 13).TrimEnd() + "/" : Environment.UserName;
		string text = GameManagerScript.getLBText();
		// The star marks a time sent with the ace flag.
		Assert.Contains("★1.", text);
		Assert.Contains("12.34", text);
		Assert.Contains(me, text);
		Assert.Equal(1, GameManagerScript.getLBRank());
		Assert.Equal(1234, GameManagerScript.getLBWorldRecord());
		Assert.Equal("Global", GameManagerScript.getLBName());

		GameManagerScript.nextLB();
		Assert.Equal("You", GameManagerScript.getLBName());
		// nextLB moves from Global to You and clears the text until the next pump.
		Assert.Equal(string.Empty, GameManagerScript.getLBText());
		Pump(manager);
		Assert.Contains("★1.", GameManagerScript.getLBText());
		GameManagerScript.setLB(2);
		Assert.Equal("Friends", GameManagerScript.getLBName());
		Pump(manager);
		Assert.Equal(1, GameManagerScript.getLBRank());

		GameManagerScript.setMainMenuLB("jumping", false);
		Assert.Equal("Global", GameManagerScript.getLBName());
		// setMainMenuLB with false switches to Global, and the rank stays −1 until the board
		// arrives.
		Assert.Equal(-1, GameManagerScript.getLBRank());
		Pump(manager);
		Assert.Equal(1, GameManagerScript.getLBRank());
		GameManagerScript.setMainMenuLB("jumping", true);
		Assert.Equal("Friends", GameManagerScript.getLBName());
		Pump(manager);

		// A better time without the ace replaces the kept one and loses the star.
		GameManagerScript.sendTimeToLB(1000, false);
		GameManagerScript.refreshLeaderboard();
		Pump(manager);
		text = GameManagerScript.getLBText();
		// A filled square takes the star's place for the time sent without the ace.
		Assert.Contains("■1.", text);
		Assert.Contains("10.00", text);
		Assert.DoesNotContain("★", text);
		Assert.Equal(1000, GameManagerScript.getLBWorldRecord());
	}

	[Fact]
	public void SaveGoesToTheCloudAndComesBackOnTheNextStart()
	{
		GameManagerScript.initialize();
		WriteSave(new[] { "jumping" }, 5555, 1, "RITUAL");
		byte[] local = File.ReadAllBytes(SavePath());
		GameObject manager = StartGame(owned: true);
		// With Steam up the local file is not read.
		Assert.Equal(999999, GameManagerScript.getTimeForLevel("jumping"));
		Assert.False(GameManagerScript.getSecretUnlocked("RITUAL"));
		Pump(manager);
		Finish("jumping", 1234, 5);
		GameManagerScript.CheckAndSaveUpdates();
		GameManagerScript.updateSecretsUnlocked("DRINK");
		// The save goes to the cloud file while the local file stays byte for byte as it was.
		Assert.True(SteamRemoteStorage.FileExists("savefile.dat"));
		Assert.Equal(local, File.ReadAllBytes(SavePath()));

		// This resets the same state as ProgressTests' Restart, then starts again with Steam.
		UnityEngine.Object.Destroy(manager);
		SetStatic(typeof(GameManagerScript), "created", false);
		SetStatic(typeof(SteamManager), "sharedInstance", null);
		GameManagerScript.gameInitialized = false;
		StartGame(true);
		Assert.True(GameManagerScript.IsSteamEnabled());
		Assert.Equal(1234, GameManagerScript.getTimeForLevel("jumping"));
		Assert.Equal(5, GameManagerScript.getDataForLevel("jumping"));
		Assert.True(GameManagerScript.getSecretUnlocked("DRINK"));
		// The results come from the cloud save, so DRINK is present and the local RITUAL is
		// absent.
		Assert.False(GameManagerScript.getSecretUnlocked("RITUAL"));
	}

	[Fact]
	public void WithoutTheLicenceNothingReachesSteamAndTheSaveStaysLocal()
	{
		GameObject manager = StartGame();
		Assert.False(GameManagerScript.IsSteamEnabled());
		// A running client would take whatever the game sent it; the game must send nothing.
		SteamAPI.initialized = true;
		Pump(manager);
		GameManagerScript.incrementTotalAttempts();
		GameManagerScript.storeStats();
		GameManagerScript.awardAchievement("ACH_CITY");
		GameManagerScript.loadLevel("jumping");
		GameManagerScript.sendTimeToLB(1234, true);
		GameManagerScript.refreshLeaderboard();
		Finish("jumping", 1234, 7);
		GameManagerScript.updateSecretsUnlocked("PEARLDAGGER");
		Pump(manager);
		// The stats, achievements and board are all empty, and the cloud file was never written.
		Assert.Equal(0, Stat("totalAttempts"));
		Assert.Equal(0, Stat("worldStars4"));
		Assert.False(Achieved("ACH_CITY"));
		Assert.False(Achieved("ACH_PEARLDAGGER"));
		Assert.Equal(string.Empty, GameManagerScript.getLBText());
		Assert.False(SteamRemoteStorage.FileExists("savefile.dat"));
		// The results were saved to the local file instead.
		Assert.True(File.Exists(SavePath()));
	}
}
