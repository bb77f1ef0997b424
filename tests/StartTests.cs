/*
 * Checks two starts: an unlicensed start that loads the saved settings, custom keys, current world
 * and the local save, and a start that Steam asks to relaunch, which requests a quit and leaves
 * Steam off.
 */
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StartTests : Host
{
	[Fact]
	public void StartsOfflineWithSettingsKeysAndTheLocalSave()
	{
		// These settings are stored before the start, so the start must read each of them.
		PlayerPrefs.SetInt("sfx", 0);
		PlayerPrefs.SetInt("customKeyJump", (int)KeyCode.J);
		PlayerPrefs.SetString("currentWorld", "forest");
		GameManagerScript.initialize();
		// Every city level is saved with time 1234 and data 7, along with the secret RITUAL.
		WriteSave(GameManagerScript.worldLevelHashtable["city"], 1234, 7, "RITUAL");

		StartGame();

		Assert.False(GameManagerScript.IsSteamEnabled());
		Assert.False(Application.quitRequested);
		Assert.True(GameManagerScript.gameInitialized);
		Assert.True(GameManagerScript.classAudio.mute);
		Assert.Equal("J", MyStandaloneInputModule.GetCustomKeyMap("Jump"));
		Assert.Equal("forest", GameManagerScript.currentWorld);
		Assert.Equal(5, GameManagerScript.worldLevelHashtable.Count);
		Assert.Equal(7, GameManagerScript.getWorldCompletionStatus("city"));
		// 60 is 3 stars for each of the city's 20 levels.
		Assert.Equal(60, GameManagerScript.worldStarCountHashtable["city"]);
		Assert.Equal(20, GameManagerScript.getWorldCompletionCount("city"));
		Assert.Equal(0, GameManagerScript.getWorldCompletionCount("village"));
		// village counts 0 and mountains counts 1, even though neither has saved levels.
		Assert.Equal(1, GameManagerScript.getWorldCompletionCount("mountains"));
		Assert.Equal(1234, GameManagerScript.getTimeForLevel("jumping"));
		Assert.True(GameManagerScript.getSecretUnlocked("RITUAL"));
		Assert.Equal(string.Empty, GameManagerScript.celebrateWorld);
	}

	[Fact]
	public void QuitsWhenSteamStartsTheGameAgain()
	{
		// Makes Steam ask for the game to be launched again.
		SteamAPI.relaunch = true;
		StartGame(owned: true);
		Assert.True(Application.quitRequested);
		Assert.False(GameManagerScript.IsSteamEnabled());
	}
}
