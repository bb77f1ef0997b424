using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InputTests : Host
{
	/// <summary>
	/// Records what the module sends to it, in order. Moves are recorded by direction name.
	/// </summary>
	private class Probe : MonoBehaviour, ICancelHandler, IMoveHandler
	{
		public List<string> got = new List<string>();

		public void OnCancel(BaseEventData e)
		{
			got.Add("cancel");
		}

		public void OnMove(AxisEventData e)
		{
			got.Add(e.moveDir.ToString());
		}
	}

	/// <summary>
	/// The options UI as the scene holds it: a Text for each text field, the two key buttons and
	/// the rebind menu with a customKey child for each action, then sent Start.
	/// </summary>
	private static OptionsUIScript Options()
	{
		OptionsUIScript o = Make("Options", typeof(OptionsUIScript)).GetComponent<OptionsUIScript>();
		// Each public Text field gets its own object named after the field, so the tests can read
		// labels such as rebindMessageText.
		foreach (FieldInfo f in typeof(OptionsUIScript).GetFields())
			if (f.FieldType == typeof(Text))
				f.SetValue(o, Make(f.Name, typeof(Text)).GetComponent<Text>());
		o.rebindKeysButton = Make("rebindKeys", typeof(Button)).GetComponent<Button>();
		o.resetKeysButton = Make("resetKeys", typeof(Button)).GetComponent<Button>();
		o.rebindMenu = new GameObject("RebindMenu");
		// One label per action, named "customKey" plus the action, which is also the PlayerPrefs
		// key the binding is stored under.
		foreach (string k in new[] { "Up", "Down", "Right", "Left", "Jump", "Fire", "Restart", "Back", "Look" })
			Make("customKey" + k, typeof(Text)).transform.parent = o.rebindMenu.transform;
		o.gameObject.SendMessage("Start");
		return o;
	}

	/// <summary>
	/// The event system object with the module on it, made current.
	/// </summary>
	private static MyStandaloneInputModule Module()
	{
		GameObject go = Make("EventSystem", typeof(EventSystem), typeof(MyStandaloneInputModule));
		// Made current so that the module and the selection both work through this event system.
		EventSystem.current = go.GetComponent<EventSystem>();
		return go.GetComponent<MyStandaloneInputModule>();
	}

	[Fact]
	public void RebindsJumpToTheKeyPressedAfterTheCooldown()
	{
		StartGame();
		MyStandaloneInputModule m = Module();
		OptionsUIScript o = Options();

		o.beginRebind("Jump");
		Assert.Equal("Jump - ?", o.rebindKeysText["customKeyJump"].text);
		Assert.Equal("press key to rebind", o.rebindMessageText.text);
		// J counts as pressed on every frame. It is still ignored after two 0.3 s frames (0.6 s)
		// and is bound on the next frame, at 0.62 s.
		Input.keysDown.Add(KeyCode.J);
		for (int i = 0; i < 2; i++)
		{
			Frame(0.3f, o.gameObject);
			m.Process();
		}
		Assert.Equal("Jump - ?", o.rebindKeysText["customKeyJump"].text);
		Frame(0.02f, o.gameObject);

		Assert.Equal("Jump\nJ", o.rebindMessageText.text);
		Assert.Equal("Jump - J", o.rebindKeysText["customKeyJump"].text);
		Assert.Equal((int)KeyCode.J, PlayerPrefs.GetInt("customKeyJump", 0));
		Assert.Equal(string.Empty, MyStandaloneInputModule.Rebinding());
	}

	[Fact]
	public void RebindRefusesReservedTakenAndJoystickKeysAndEscapeResetsAll()
	{
		// Up is stored as U before the start. Escape later resets every key, so Up reads W again.
		PlayerPrefs.SetInt("customKeyUp", (int)KeyCode.U);
		StartGame();
		OptionsUIScript o = Options();

		Assert.True(MyStandaloneInputModule.StartRebind("Jump"));
		// Tab is refused outright, and D is refused because another action already holds it.
		// Joystick buttons and None are ignored, and the rebind keeps waiting.
		Assert.Equal("Tab\nreserved", MyStandaloneInputModule.Rebind(KeyCode.Tab));
		Assert.Equal("D\nalready assigned", MyStandaloneInputModule.Rebind(KeyCode.D));
		Assert.Equal("press key to rebind", MyStandaloneInputModule.Rebind(KeyCode.JoystickButton1));
		Assert.Equal("press key to rebind", MyStandaloneInputModule.Rebind(KeyCode.None));
		Assert.Equal("Jump", MyStandaloneInputModule.Rebinding());
		Assert.Equal("select key\nto rebind", MyStandaloneInputModule.Rebind(KeyCode.Escape));
		Assert.Equal(string.Empty, MyStandaloneInputModule.Rebinding());
		Assert.Equal("W", MyStandaloneInputModule.GetCustomKeyMap("Up"));
		Assert.Equal((int)KeyCode.W, PlayerPrefs.GetInt("customKeyUp", 0));

		MyStandaloneInputModule.StartRebind("Look");
		Assert.Equal("Look\nG", MyStandaloneInputModule.Rebind(KeyCode.G));
		o.resetKeysToDefault();
		Assert.Equal("Look - F", o.rebindKeysText["customKeyLook"].text);
		Assert.Equal((int)KeyCode.F, PlayerPrefs.GetInt("customKeyLook", 0));

		// An unknown action is refused, and beginRebind then leaves both the rebind state and the
		// message empty.
		Assert.False(MyStandaloneInputModule.StartRebind("Dance"));
		o.beginRebind("Dance");
		Assert.Equal(string.Empty, MyStandaloneInputModule.Rebinding());
		Assert.Equal(string.Empty, o.rebindMessageText.text);
	}

	[Fact]
	public void ReadsBoundKeysOnPcTheControllerOnRequestAndArrowsOnX360()
	{
		StartGame();
		MyStandaloneInputModule m = Module();
		// Held and pressed input for one frame. On PC, Space is jump, W is up, Mouse0 submits and
		// Escape goes back. The axis counts only with the controller flag.
		Input.keys.UnionWith(new[] { KeyCode.Space, KeyCode.W, KeyCode.JoystickButton9 });
		Input.keysDown.UnionWith(new[] { KeyCode.Mouse0, KeyCode.Escape });
		Input.axes["PC360MoveX"] = 0.8f;
		// Input is read in Process, so before it runs nothing reads as pressed.
		Assert.False(MyStandaloneInputModule.GetJumpKey());
		Time.deltaTime = 0.5f;
		m.Process();

		Assert.Equal(WorkingPlatform.PC, MyStandaloneInputModule.workingPlatform);
		Assert.True(MyStandaloneInputModule.GetJumpKey());
		Assert.True(MyStandaloneInputModule.GetUpKey());
		Assert.True(MyStandaloneInputModule.GetSubmitKey());
		Assert.True(MyStandaloneInputModule.GetBackKeyDown());
		Assert.Equal(0f, MyStandaloneInputModule.GetAxisMoveX());
		Input.keysDown.Clear();
		Input.keysDown.Add(KeyCode.JoystickButton0);
		// On PC, JoystickButton0 submits only once the controller flag is on.
		Assert.False(MyStandaloneInputModule.GetSubmitKey());
		MyStandaloneInputModule.x360ControllerOnPC = true;
		Assert.Equal(0.8f, MyStandaloneInputModule.GetAxisMoveX());
		Assert.True(MyStandaloneInputModule.GetSubmitKey());

		MyStandaloneInputModule.workingPlatform = WorkingPlatform.X360;
		try
		{
			// On X360, jump is JoystickButton9 and up is the arrow; W no longer counts.
			Assert.True(MyStandaloneInputModule.GetJumpKey());
			Assert.False(MyStandaloneInputModule.GetUpKey());
			Input.keys.Remove(KeyCode.JoystickButton9);
			Input.keys.Add(KeyCode.UpArrow);
			Assert.False(MyStandaloneInputModule.GetJumpKey());
			Assert.True(MyStandaloneInputModule.GetUpKey());

			MyStandaloneInputModule.StartRebind("Jump");
			// While a rebind is waiting, game input is off, so a held UpArrow still reads false.
			Assert.False(MyStandaloneInputModule.GameInputActive());
			Assert.False(MyStandaloneInputModule.GetUpKey());
		}
		finally
		{
			// The platform and the controller flag are static: later tests start on PC.
			MyStandaloneInputModule.workingPlatform = WorkingPlatform.PC;
			MyStandaloneInputModule.x360ControllerOnPC = false;
		}
	}

	[Fact]
	public void SendsMoveSubmitAndCancelToTheSelectionAfterTheCooldown()
	{
		StartGame();
		OptionsUIScript o = Options();
		MyStandaloneInputModule m = Module();
		EventSystem es = EventSystem.current;
		Probe p = Make("Item", typeof(Probe)).GetComponent<Probe>();
		GameObject timer = Make("Timer", typeof(Button));
		timer.GetComponent<Button>().onClick.AddListener(o.toggleTimerDisplay);
		es.firstSelectedGameObject = p.gameObject;
		m.ActivateModule();
		Assert.Same(p.gameObject, es.currentSelectedGameObject);

		List<AudioClip> played = GameManagerScript.classAudio.played;
		Input.keysUp.Add(KeyCode.DownArrow);
		Time.deltaTime = 0.5f;
		// The first Process, 0.5 s in, sends nothing. The second one delivers the move and plays
		// the menu sound. Over the three events only that one sound is added.
		m.Process();
		Assert.Empty(p.got);
		int sounds = played.Count;
		m.Process();
		Assert.Same(MyStandaloneInputModule.menuItemSound, played[sounds]);
		Input.keysUp.Clear();
		Input.keysUp.Add(KeyCode.LeftArrow);
		m.Process();
		Input.keysUp.Clear();
		Input.keysDown.Add(KeyCode.Escape);
		m.Process();
		Assert.Equal(new[] { "Down", "Left", "cancel" }, p.got);
		Assert.Equal(sounds + 1, played.Count);

		Input.keysDown.Clear();
		// Nothing is pressed, so the module does not ask to activate; Return makes it ask.
		Assert.False(m.ShouldActivateModule());
		Input.keysDown.Add(KeyCode.Return);
		Assert.True(m.ShouldActivateModule());
		es.SetSelectedGameObject(timer);
		m.ActivateModule();
		Assert.Same(timer, es.currentSelectedGameObject);
		// Return submits to the selected timer button, whose onClick toggles the timer display.
		m.Process();
		Assert.Equal("timer on", o.timerDisplayText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("timerdisplay", 0));

		// Deactivating clears the selection, and activating again restores the last selected
		// object.
		m.DeactivateModule();
		Assert.Null(es.currentSelectedGameObject);
		m.ActivateModule();
		Assert.Same(timer, es.currentSelectedGameObject);
	}
}
