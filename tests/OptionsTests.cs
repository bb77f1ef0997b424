/*
 * Checks the game's sound effects, player settings, music and options menu by driving the static
 * GameManagerScript, the GameMusicScript it holds and an OptionsUIScript built in code. Each test
 * reads results back from fields, PlayerPrefs, the shared audio source's played clips and the
 * menu's label texts. Every test starts the game first, and the menu tests then build the menu
 * with Menu. Time is moved either by setting Time.time directly or by Frame over one object, so
 * throttles and fades are checked at exact instants.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : Host
{
	[Fact]
	public void EffectsPlayOnTheSharedSourceBellsAreThrottledAndSfxIsSaved()
	{
		StartGame();
		// Every effect plays through this one source, so its played list records the order of all
		// sounds.
		AudioSource a = GameManagerScript.classAudio;
		AudioClip bells = GameManagerScript.storeBellsSound;
		GameManagerScript.playPunchSound();
		// Punch is the only clip so far, so Single both finds it and proves that nothing else
		// played.
		Assert.Equal("punch", a.played.Single().name);
		Time.time = 10;
		// The bells play at 10, which starts their five-second wait.
		GameManagerScript.playStoreBellsSound();
		// Exactly 5 seconds on is still too soon, for the bells and for a drop that picks them.
		Time.time = 15;
		GameManagerScript.playStoreBellsSound();
		// The drop at 15 records 15 as its fall time even though the bells it could choose are
		// refused.
		GameManagerScript.playKilledByDropSound();
		Assert.Equal(15, GameManagerScript.lastFallTime);
		// Only the bells from 10 count, because 15 − 10 = 5 is not more than 5.
		Assert.Equal(1, a.played.Count(c => c == bells));
		// A second drop within 5 seconds always asks for the bells, which are due again.
		Time.time = 16;
		GameManagerScript.playKilledByDropSound();
		// The fall time stays 15 rather than moving to 16, so the drop window is measured from the
		// first drop.
		Assert.Equal(15, GameManagerScript.lastFallTime);
		Assert.Equal(16, GameManagerScript.lastStartTime);
		// At 16 the bells are 6 seconds past their last play at 10, so a second bells clip is
		// added.
		Assert.Equal(2, a.played.Count(c => c == bells));
		// Every clip after the punch is the bells or yay, so a drop only ever picks between those
		// two.
		Assert.All(a.played.Skip(1), c => Assert.Contains(c, new[] { bells, GameManagerScript.yaySound }));
		Assert.False(a.mute);
		GameManagerScript.toggleSFX();
		Assert.True(a.mute);
		// Each read uses the opposite default from the expected value, so a missing key would fail
		// the assertion.
		Assert.Equal(0, PlayerPrefs.GetInt("sfx", 1));
		GameManagerScript.toggleSFX();
		Assert.False(a.mute);
		Assert.Equal(1, PlayerPrefs.GetInt("sfx", 0));
	}

	[Fact]
	public void PlayerSettingsAreBoundedAndSaved()
	{
		PlayerPrefs.SetFloat("sensitivity", 42);
		StartGame();
		// The value saved before the start is read into the field.
		Assert.Equal(42, GameManagerScript.sensitivity);
		GameManagerScript.setMouseSensitivity(0.5f);
		// A value below 1 is raised to 1 before it is stored.
		Assert.Equal(1, PlayerPrefs.GetFloat("sensitivity", 0));
		GameManagerScript.setMouseSensitivity(500);
		Assert.Equal(500, GameManagerScript.getMouseSensitivity());
		GameManagerScript.setMouseSensitivity(501);
		// 500 is kept, but 501 does not stop at 500; it comes back as 300.
		Assert.Equal(300, GameManagerScript.getMouseSensitivity());
		// The stored value, not the field, is flipped.
		GameManagerScript.mousePotential = -1;
		GameManagerScript.invertMousePotential();
		// After one flip the getter reports −1, regardless of the −1 just written to the field.
		Assert.Equal(-1, GameManagerScript.getMousePotential());
		GameManagerScript.invertMousePotential();
		Assert.Equal(1, PlayerPrefs.GetInt("mousePotential", 0));
		// With nothing set, the gun colour is 0.
		Assert.Equal(0, GameManagerScript.getGunColor());
		GameManagerScript.setGunColor(3);
		Assert.Equal(3, GameManagerScript.getGunColor());
	}

	[Fact]
	public void MusicFadesOverFramesKeepsItsSliderAndChangesTrackPerWorld()
	{
		PlayerPrefs.SetFloat("musicslider", 0.5f);
		StartGame();
		GameMusicScript music = GameManagerScript.gameMusic;
		GameObject go = music.gameObject;
		AudioSource a = go.GetComponent<AudioSource>();
		// The volume is 0.65 × slider, so the saved slider of 0.5 gives 0.325.
		Assert.Equal(0.325f, a.volume, 4);
		music.setSlider(2);
		// A slider of 2 yields only 0.65.
		Assert.Equal(0.65f, a.volume, 4);
		// panVolume(0, 2) fades to silence over 2 seconds: 1 second in it is halfway, at 0.325.
		music.panVolume(0, 2);
		Frame(1, go);
		Assert.Equal(0.325f, a.volume, 4);
		Frame(1.5f, go);
		// After 2.5 seconds in all, the fade ends at 0 rather than going past it.
		Assert.Equal(0, a.volume);
		music.panVolume(1, 2);
		Frame(0.5f, go);
		// Fading up for 0.5 of 2 seconds reaches a quarter of 0.65, which is 0.1625.
		Assert.Equal(0.1625f, a.volume, 4);
		// setVolume cuts the fade short.
		music.setVolume(0.8f);
		Frame(1, go);
		// setVolume(0.8) gives 0.8 × 0.65 = 0.52, and a further second of frames leaves it there.
		Assert.Equal(0.52f, a.volume, 4);
		music.setSlider(0.5f);
		// The slider multiplies the set volume, so 0.8 × 0.65 × 0.5 = 0.26, and the new slider
		// value is saved.
		Assert.Equal(0.26f, a.volume, 4);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicslider", 1));
		music.attemptChangeTrack("forest");
		music.attemptChangeTrack("forest");
		music.attemptChangeTrack("menu");
		music.attemptChangeTrack("nowhere");
		// The repeated forest request adds no play, and the unknown world falls back to music1,
		// which stays as the clip.
		Assert.Equal(new[] { "music3", "music0", "music1" }, a.played.Select(c => c.name));
		Assert.Equal("music1", a.clip.name);
	}

	[Fact]
	public void MenuShowsOneSubMenuAtATimeGoesBackAndExitsOnTheSecondPress()
	{
		StartGame();
		OptionsUIScript ui = Menu();
		GameObject[] menus = { ui.optionsMenu, ui.gameMenu, ui.controlsMenu, ui.videoMenu, ui.creditsMenu, ui.rebindMenu };
		// Asserts that the selection is a sub-menu's "first" button, then returns the active menus
		// and the menu holding that selection.
		Func<string> shown = () =>
		{
			GameObject sel = EventSystem.current.currentSelectedGameObject;
			Assert.Equal("first", sel.name);
			return string.Join(",", menus.Where(m => m.activeSelf).Select(m => m.name)) + "/" + sel.transform.parent.name;
		};
		Assert.Equal("optionsMenu/optionsMenu", shown());
		ui.switchToMenu("video");
		Assert.Equal("videoMenu/videoMenu", shown());
		// Back from a sub-menu returns false and reopens the options menu; back from the options
		// menu returns true.
		Assert.False(ui.backButtonPressed());
		Assert.Equal("optionsMenu/optionsMenu", shown());
		Assert.True(ui.backButtonPressed());
		Assert.Equal(2, GameManagerScript.classAudio.played.Count(c => c.name == "menuButton"));
		ui.switchToMenu("rebind");
		Assert.Equal("rebindMenu/rebindMenu", shown());
		Assert.Equal("select key\nto rebind", ui.rebindMessageText.text);
		Assert.False(ui.backButtonPressed());
		// Back from the rebind menu leads to the controls menu, not the options menu.
		Assert.Equal("controlsMenu/controlsMenu", shown());
		MyStandaloneInputModule.StartRebind("Jump");
		ui.switchToMenu("main");
		Assert.False(ui.gameObject.activeSelf);
		// Switching to main hides the whole options object and ends the rebind that had been
		// started.
		Assert.False(MyStandaloneInputModule.OpenToRebind());
		// Selecting away from the exit cancels its prompt; two presses in a row quit.
		ui.gameObject.SetActive(true);
		EventSystem.current.SetSelectedGameObject(ui.exitText.gameObject);
		ui.attemptExit();
		Frame(0.1f, ui.gameObject);
		// The prompt shows only after a frame has run.
		Assert.Equal("really exit?", ui.exitText.text);
		ui.switchToMenu("credits");
		Frame(0.1f, ui.gameObject);
		// Moving the selection to credits puts the label back to "exit" on the next frame.
		Assert.Equal("exit", ui.exitText.text);
		ui.attemptExit();
		Assert.False(Application.quitRequested);
		ui.attemptExit();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void MenuTogglesApplySaveAndRelabel()
	{
		StartGame();
		OptionsUIScript ui = Menu();
		// These are the labels with nothing stored yet.
		Assert.Equal("vsync off|2x AA|frames over 9k|timer off|ready pause YES|windowed|controller off|look normal|sfx on|music 100", Labels(ui));
		ui.toggleVSYNC();
		ui.toggleAA();
		ui.toggleAA();
		ui.toggleFrameLimiter(1);
		ui.toggleTimerDisplay();
		ui.toggleReadyPause();
		ui.toggleWindowedMode();
		ui.toggleX360Controller();
		ui.toggleYLook();
		ui.toggleSFX();
		ui.toggleMute();
		// The two AA presses go from 2x to 8x, one step of the frame limiter from "over 9k" lands
		// on 30, and mute takes the music from 100 to 0.
		Assert.Equal("vsync on|8x AA|frames 30|timer on|ready pause NO|fullscreen|controller on|look inverted|sfx off|music 0", Labels(ui));
		// The default of 9 would expose any key that was never written.
		Assert.Equal(new[] { 1, 8, 30, 1, 0, 1, -1, 0 }, new[] { "vsync", "aa", "targetframerate", "timerdisplay", "readypause", "x360ControllerOnPC", "mousePotential", "sfx" }.Select(k => PlayerPrefs.GetInt(k, 9)));
		Assert.Equal(0, PlayerPrefs.GetFloat("musicslider", 9));
		// After the windowed toggle its label reads "fullscreen" while Screen.fullScreen is false.
		Assert.False(Screen.fullScreen);
		// With the controller on, the rebind keys button is disabled.
		Assert.False(ui.rebindKeysButton.interactable);
		ui.toggleAA();
		ui.toggleFrameLimiter(-1);
		ui.toggleFrameLimiter(-1);
		ui.toggleMute();
		// AA wraps from 8x back to 2x, two steps down from 30 pass "over 9k" to reach 120, and
		// unmuting restores music to 50.
		Assert.Equal("2x AA|frames 120|music 50", ui.aaText.text + "|" + ui.framelimitText.text + "|" + ui.musicText.text);
		Assert.Equal(120, Application.targetFrameRate);
		// A music level of 50 gives 0.65 × 0.5 = 0.325.
		Assert.Equal(0.325f, GameManagerScript.gameMusic.audio.volume, 4);
	}

	[Fact]
	public void MenuSlidersSetSensitivityAndPickAResolutionToApply()
	{
		StartGame();
		OptionsUIScript ui = Menu();
		Assert.Equal("1920x1080", ui.resolutionText.text);
		Assert.Equal("Jump - Space", ui.rebindMenu.transform.Find("customKeyJump").GetComponent<Text>().text);
		ui.senseiSlider.value = 0.6f;
		// The sensitivity label follows the slider at once through the listener that Menu wires
		// up.
		Assert.Equal("sensitivity 3", ui.senseiText.text);
		ui.senseiSlider.value = 0;
		// A slider value of 0 gives the floor of 1, both on the label and in the stored
		// sensitivity.
		Assert.Equal("sensitivity 1", ui.senseiText.text);
		Assert.Equal(1, GameManagerScript.getMouseSensitivity());
		ui.resolutionSlider.value = 0;
		Assert.Equal("1280x720*", ui.resolutionText.text);
		// Moving the slider only marks the choice with a star; the screen stays at 1920 wide until
		// setRes is called.
		Assert.Equal(1920, Screen.width);
		ui.setRes();
		Assert.Equal("1280x720", ui.resolutionText.text);
		Assert.Equal(new[] { 1280, 720 }, new[] { Screen.width, Screen.height });
		// setRes applies the picked size in full screen and drops the star.
		Assert.True(Screen.fullScreen);
		// The slider's top is one past the last resolution.
		ui.resolutionSlider.value = 3;
		// The top position shows 1920x1080 again, starred as not applied.
		Assert.Equal("1920x1080*", ui.resolutionText.text);
	}

	private static string Labels(OptionsUIScript ui)
	{
		// Joins the labels in the fixed order that the expected strings in
		// MenuTogglesApplySaveAndRelabel use.
		return string.Join("|", new[] { ui.vsyncText, ui.aaText, ui.framelimitText, ui.timerDisplayText, ui.readyPauseText, ui.windowedText, ui.cuntconfigText, ui.invertText, ui.sfxText, ui.musicText }.Select(t => t.text));
	}

	private static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		// Makes the object with the given components and places it under the parent.
		GameObject go = Make(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The options menu as the scene holds it: a text, slider, button or image object for each
	/// field, sub-menus led by a button, the key labels under the rebind menu, the sliders wired to
	/// their handlers and an event system; then Start and activate.
	/// </summary>
	private static OptionsUIScript Menu()
	{
		GameObject root = Make("OptionsUI");
		OptionsUIScript ui = root.AddComponent<OptionsUIScript>();
		foreach (FieldInfo f in typeof(OptionsUIScript).GetFields())
		{
			// GameObject fields are sub-menus; all other fields must be components to get an
			// object.
			bool menu = f.FieldType == typeof(GameObject);
			if (!menu && !f.FieldType.IsSubclassOf(typeof(Component)))
				continue;
			// Each object is named after its field, which is what shown's menu names and
			// sel.transform.parent.name report.
			GameObject go = Child(root, f.Name);
			f.SetValue(ui, menu ? go : go.AddComponent(f.FieldType));
			if (menu)
				Child(go, "first", typeof(Button));
		}
		foreach (string k in new[] { "Up", "Down", "Right", "Left", "Jump", "Fire", "Restart", "Back", "Look" })
			Child(ui.rebindMenu, "customKey" + k, typeof(Text));
		// The sliders are built in code, so their handlers are hooked up here by hand.
		ui.senseiSlider.onValueChanged.AddListener(v => ui.changeSensitivity());
		ui.musicSlider.onValueChanged.AddListener(v => ui.changeMusicSlider());
		ui.resolutionSlider.onValueChanged.AddListener(v => ui.changeResolution());
		// Selection checks read EventSystem.current, so it must exist before Start runs.
		EventSystem.current = Make("EventSystem", typeof(EventSystem)).GetComponent<EventSystem>();
		// Start runs before activate, so activate finds every field already filled.
		root.SendMessage("Start");
		ui.activate();
		return ui;
	}
}
