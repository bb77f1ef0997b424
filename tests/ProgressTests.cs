/*
 * Checks how GameManagerScript maps worlds and levels, moves between levels, saves results and
 * secrets, rebuilds star counts on a new start and reads damaged saves. SetData reports a result
 * the way a level scene would, and Restart stands for a relaunch over the same save and settings.
 * Whether a save happened is judged by the file existing, so deleting the file and finding it
 * still absent shows that nothing new was written.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : Host
{
	static string[] City
	{
		// The city's level names in order; the tests slice this array by position.
		get { return GameManagerScript.worldLevelHashtable["city"]; }
	}

	// A new start of the program over the same save and settings.
	static GameObject Restart(GameObject manager)
	{
		UnityEngine.Object.Destroy(manager);
		// Clearing these statics and gameInitialized lets StartGame run the full start again.
		SetStatic(typeof(GameManagerScript), "created", false);
		SetStatic(typeof(SteamManager), "sharedInstance", null);
		GameManagerScript.gameInitialized = false;
		return StartGame();
	}

	static void SetData(string level, int data)
	{
		// The level name is set first because the data is recorded against the loaded level.
		Application.loadedLevelName = level;
		GameManagerScript.updateDataForCurrentLevel(data);
	}

	[Fact]
	public void LooksUpWorldsAndLevels()
	{
		StartGame();
		Assert.Equal(10, GameManagerScript.getLevelIndexInWorld("city", "tight"));
		Assert.Equal("torpedointro", GameManagerScript.getLevelNameAtIndex("forest", 0));
		Assert.Equal(3, GameManagerScript.getWorldIndexFromWorld("swamp"));
		Assert.Equal("mountains", GameManagerScript.getWorldFromWorldIndex(4));
		Assert.True(GameManagerScript.isValidWorldName("village"));
		Assert.Equal("swamp", GameManagerScript.getNextWorldForWorld("forest"));
		Assert.Equal("1/100", GameManagerScript.getWorldUnlockString("mountains"));
		Assert.False(GameManagerScript.getWorldProgressed("city"));
	}

	[Fact]
	public void UnknownWorldsAndLevelsFallBack()
	{
		// With no table loaded, a lookup returns −1 instead of failing.
		GameManagerScript.worldLevelHashtable = null;
		Assert.Equal(-1, GameManagerScript.getLevelIndexInWorld("city", "jumping"));
		StartGame();
		Assert.Equal(-1, GameManagerScript.getLevelIndexInWorld("city", "moon"));
		Assert.Equal(-1, GameManagerScript.getLevelIndexInWorld("moon", "jumping"));
		// An index past the end, a negative index and an unknown world each give an empty name.
		Assert.Equal("", GameManagerScript.getLevelNameAtIndex("city", 20));
		Assert.Equal("", GameManagerScript.getLevelNameAtIndex("city", -1));
		Assert.Equal("", GameManagerScript.getLevelNameAtIndex("moon", 0));
		Assert.Equal(0, GameManagerScript.getWorldIndexFromWorld("moon"));
		// An unknown world maps to index 0, and index 5, one past the five worlds, maps to city.
		Assert.Equal("city", GameManagerScript.getWorldFromWorldIndex(5));
		Assert.False(GameManagerScript.isValidWorldName("moon"));
		// The last world has no next world and gives itself; an unknown name is also returned as
		// it is.
		Assert.Equal("mountains", GameManagerScript.getNextWorldForWorld("mountains"));
		Assert.Equal("moon", GameManagerScript.getNextWorldForWorld("moon"));
		Assert.Equal("", GameManagerScript.getWorldUnlockString("moon"));
		Assert.False(GameManagerScript.getWorldProgressed("moon"));
		GameManagerScript.currentWorld = "moon";
		Application.loadedLevelName = "jumping";
		Assert.False(GameManagerScript.gotoNextLevel());
		Assert.False(GameManagerScript.gotoPrevLevel());
		// With an unknown world neither step moves, and the loaded level stays as it was.
		Assert.Equal("jumping", Application.loadedLevelName);
	}

	[Fact]
	public void LoadsAndStepsThroughLevels()
	{
		GameObject manager = StartGame();
		GameObject music = manager.transform.Find("GameMusic").gameObject;
		// A loose object outside the manager is removed by loadLevel, while the manager survives.
		GameObject crate = Make("Crate");
		GameManagerScript.gameMusic.setVolume(0);
		GameManagerScript.loadLevel("jumping");
		Assert.Equal("jumping", GameManagerScript.currentLevelName);
		Assert.Equal("jumping", Application.loadedLevelName);
		// A level load plays only the bells.
		Assert.Equal(new[] { GameManagerScript.storeBellsSound }, GameManagerScript.classAudio.played);
		Assert.DoesNotContain(crate, GameObject.live);
		Assert.Contains(manager, GameObject.live);
		Frame(0.5f, music);
		// With the volume at 0 before the load, the music fades back in: after 0.5 seconds it is
		// halfway to 0.65.
		Assert.Equal(0.325f, music.GetComponent<AudioSource>().volume, 3);
		Frame(0.6f, music);
		Assert.Equal(0.65f, music.GetComponent<AudioSource>().volume, 3);

		Assert.True(GameManagerScript.gotoNextLevel());
		Assert.Equal("shooting", GameManagerScript.currentLevelName);
		Assert.True(GameManagerScript.gotoPrevLevel());
		Assert.Equal("jumping", Application.loadedLevelName);
		// jumping is the first level, so there is no level before it.
		Assert.False(GameManagerScript.gotoPrevLevel());

		GameManagerScript.loadLevel("thewaydown");
		GameManagerScript.toWorldMenu = false;
		Assert.True(GameManagerScript.gotoNextLevel());
		Assert.Equal("village", GameManagerScript.currentWorld);
		Assert.True(GameManagerScript.toWorldMenu);
		// Going past the city's last level moves to village, sets toWorldMenu and loads mainmenu.
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.Contains(manager, GameObject.live);
	}

	[Fact]
	public void SavesLevelResultsAndReadsThemBack()
	{
		GameObject manager = StartGame();
		GameManagerScript.loadLevel("jumping");
		GameManagerScript.updateTimeForCurrentLevel(1234);
		GameManagerScript.updateDataForCurrentLevel(5);
		Assert.False(File.Exists(SavePath()));
		GameManagerScript.CheckAndSaveUpdates();
		Assert.True(File.Exists(SavePath()));
		File.Delete(SavePath());
		GameManagerScript.CheckAndSaveUpdates();
		// With nothing new since the last save, CheckAndSaveUpdates writes no file.
		Assert.False(File.Exists(SavePath()));
		GameManagerScript.updateDataForCurrentLevel(3);
		// A lower data value still counts as a change and is saved, which the read-back of 3
		// shows.
		GameManagerScript.CheckAndSaveUpdates();

		Restart(manager);
		Assert.Equal(1234, GameManagerScript.getTimeForLevel("jumping"));
		Assert.Equal(3, GameManagerScript.getDataForLevel("jumping"));
		Assert.Equal(1, GameManagerScript.getTimeForLevel("tolovelyplanet"));
		Assert.Equal(2, GameManagerScript.worldStarCountHashtable["city"]);
		// One city level played gives "1/11".
		Assert.Equal("1/11", GameManagerScript.getWorldUnlockString("city"));
	}

	[Fact]
	public void CelebratesAStarChangeOrAnUnlockOnce()
	{
		GameManagerScript.initialize();
		// Village fully played: the start records it without celebrating.
		WriteSave(City.Take(10).Concat(GameManagerScript.worldLevelHashtable["village"]).ToArray(), 100, 1);
		StartGame();
		Assert.Equal("", GameManagerScript.celebrateWorld);
		Assert.Equal("10/11", GameManagerScript.getWorldUnlockString("city"));
		Assert.False(GameManagerScript.getWorldProgressed("city"));

		// The star mask and the played count change together; the unlock wins.
		foreach (string level in City.Skip(10))
			SetData(level, 1);
		GameManagerScript.checkWorldCompletion();
		Assert.Equal("village", GameManagerScript.celebrateWorld);
		Assert.True(GameManagerScript.getWorldProgressed("city"));
		// Ten more levels unlock village; celebrateWorld names the unlocked world over the city's
		// own star change.
		Assert.Equal(1, GameManagerScript.getWorldCompletionStatus("city"));
		GameManagerScript.checkWorldCompletion();
		// A second check with nothing new clears the celebration.
		Assert.Equal("", GameManagerScript.celebrateWorld);

		foreach (string level in City)
			SetData(level, 3);
		GameManagerScript.checkWorldCompletion();
		Assert.Equal("city", GameManagerScript.celebrateWorld);
		// 40 matches 2 stars for each of the city's 20 levels at data 3.
		Assert.Equal(40, GameManagerScript.worldStarCountHashtable["city"]);
	}

	[Fact]
	public void SavesANewSecretOnce()
	{
		StartGame();
		GameManagerScript.updateSecretsUnlocked("GRAVES");
		Assert.True(GameManagerScript.getSecretUnlocked("GRAVES"));
		Assert.True(File.Exists(SavePath()));
		File.Delete(SavePath());
		GameManagerScript.updateSecretsUnlocked("GRAVES");
		// Unlocking a secret that is already held writes no save.
		Assert.False(File.Exists(SavePath()));
	}

	[Fact]
	public void KeepsWhatATruncatedSaveHoldsAndIgnoresAnotherHeader()
	{
		GameManagerScript.initialize();
		WriteSave(City.Take(3).ToArray(), 500, 3, "RITUAL");
		byte[] save = File.ReadAllBytes(SavePath());
		// Header 10 bytes, "jumping" 13, "shooting" 14, then a cut inside the third name.
		File.WriteAllBytes(SavePath(), save.Take(40).ToArray());
		GameObject manager = null;
		string log = Logged(() => manager = StartGame());
		Assert.True(GameManagerScript.gameInitialized);
		// The start logs the read error yet still finishes initializing.
		Assert.Contains("Error reading file", log);
		// shooting, which is whole before the cut, is kept; straightshooting, cut off, keeps the
		// unplayed time 999999.
		Assert.Equal(500, GameManagerScript.getTimeForLevel("shooting"));
		Assert.Equal(999999, GameManagerScript.getTimeForLevel("straightshooting"));
		// The two whole levels at data 3 give 2 stars each, 4 in all.
		Assert.Equal(4, GameManagerScript.worldStarCountHashtable["city"]);
		// The secret lies after the cut, so it is lost.
		Assert.False(GameManagerScript.getSecretUnlocked("RITUAL"));

		save[9] = (byte)'2';
		File.WriteAllBytes(SavePath(), save);
		Restart(manager);
		Assert.Equal(999999, GameManagerScript.getTimeForLevel("jumping"));
		Assert.False(GameManagerScript.getSecretUnlocked("RITUAL"));
		// With a different last header byte, the levels and the secret are not taken, yet
		// tolovelyplanet reports data 7.
		Assert.Equal(7, GameManagerScript.getDataForLevel("tolovelyplanet"));
	}
}
