/*
 * Keeps a static, PlayerPrefs-backed table that maps action names to KeyCodes. Per-action queries
 * combine that table with fixed arrow keys and joystick buttons, chosen by workingPlatform and
 * x360ControllerOnPC. A rebind mode, made of the rebinding name plus a 0.4 s cooldown, makes every
 * game query return false: StartRebind enters it, and Rebind checks the pressed key, stores it,
 * saves and exits. As an EventSystem input module, Process runs the cooldown down and then sends
 * update, move and submit/cancel events to the selected object. keyMap is null until Initialize
 * runs, and classAudio is used by Rebind and by the UI events.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	[AddComponentMenu("Event/My Standalone Input Module")]
	public class MyStandaloneInputModule : PointerInputModule {
		/// <summary>
		/// Holds nine entries: Up, Down, Right, Left, Jump, Fire, Restart, Back and Look. Save,
		/// Reset and the PC queries index these names directly, so each of them must stay present.
		/// </summary>
		public static Dictionary<string,KeyCode> keyMap;
		/// <summary>
		/// PC reads the custom bindings. Every other value gets arrow keys for direction, and in
		/// the other action queries any platform besides PC and X360 returns false or 0.
		/// </summary>
		public static WorkingPlatform workingPlatform;
		public static bool x360ControllerOnPC = false;
		public static AudioClip menuItemSound;
		public static AudioSource classAudio;
		protected MyStandaloneInputModule() {}
		/// <summary>
		/// Gives the repeat interval for held navigation: 1 / 10 = 0.1 s between move events.
		/// </summary>
		private static float m_InputActionsPerSecond = 10f;
		/// <summary>
		/// -1 means idle. Enter and Exit set it to 0.4, and Process subtracts deltaTime until it
		/// drops below zero; while it is not negative, both GameInputActive and OpenToRebind are
		/// false.
		/// </summary>
		private static float cooldown = -1f;
		/// <summary>
		/// An empty string means no rebind is in progress; otherwise it holds the keyMap name being
		/// rebound.
		/// </summary>
		private static string rebinding = string.Empty;
		/// <summary>
		/// A Time.unscaledTime value before which a held axis sends no further move event.
		/// </summary>
		private float m_NextAction;
		
		/// <summary>
		/// Loads the menu sound, clears rebind mode (which also starts a 0.4 s cooldown) and builds
		/// a new dictionary. Each binding is read from PlayerPrefs as an int under "customKey" plus
		/// the action name, with the listed default used when nothing is stored.
		/// </summary>
		public static void Initialize() {
			menuItemSound = Resources.Load("menuButton", typeof(AudioClip)) as AudioClip;
			ExitRebindMode();
			keyMap = new Dictionary<string, KeyCode>();
			keyMap.Add("Up", (KeyCode) PlayerPrefs.GetInt("customKeyUp",(int) KeyCode.W));
			keyMap.Add("Down", (KeyCode) PlayerPrefs.GetInt("customKeyDown",(int) KeyCode.S));
			keyMap.Add("Right", (KeyCode) PlayerPrefs.GetInt("customKeyRight",(int) KeyCode.D));
			keyMap.Add("Left", (KeyCode) PlayerPrefs.GetInt("customKeyLeft",(int) KeyCode.A));
			keyMap.Add("Jump", (KeyCode) PlayerPrefs.GetInt("customKeyJump",(int) KeyCode.Space));
			keyMap.Add("Fire", (KeyCode) PlayerPrefs.GetInt("customKeyFire",(int) KeyCode.Mouse0));
			keyMap.Add("Restart",(KeyCode) PlayerPrefs.GetInt("customKeyRestart",(int) KeyCode.R));
			keyMap.Add("Back", (KeyCode) PlayerPrefs.GetInt("customKeyBack",(int) KeyCode.Q));
			keyMap.Add("Look", (KeyCode) PlayerPrefs.GetInt("customKeyLook",(int) KeyCode.F));
		}
		
		/// <summary>
		/// Returns the KeyCode's enum name, or "!" for an unknown action. Concatenating with
		/// string.Empty turns a null name, from a stored int that is not a defined KeyCode, into an
		/// empty string.
		/// </summary>
		public static string GetCustomKeyMap(string k) {
			if (keyMap.ContainsKey(k))
				return string.Empty + Enum.GetName(typeof(KeyCode), keyMap[k]);
			return "!";
		}
		
		/// <summary>
		/// Writes the same defaults Initialize falls back to, keeping the same dictionary instance,
		/// then persists them.
		/// </summary>
		public static void ResetCustomControls() {
			keyMap["Up"] = KeyCode.W;
			keyMap["Down"] = KeyCode.S;
			keyMap["Right"] = KeyCode.D;
			keyMap["Left"] = KeyCode.A;
			keyMap["Jump"] = KeyCode.Space;
			keyMap["Fire"] = KeyCode.Mouse0;
			keyMap["Restart"] = KeyCode.R;
			keyMap["Back"] = KeyCode.Q;
			keyMap["Look"] = KeyCode.F;
			SaveCustomControls();
		}
		
		/// <summary>
		/// Stores each binding as its int KeyCode, under the same keys Initialize reads.
		/// </summary>
		public static void SaveCustomControls() {
			PlayerPrefs.SetInt("customKeyUp", (int) keyMap["Up"]);
			PlayerPrefs.SetInt("customKeyDown", (int) keyMap["Down"]);
			PlayerPrefs.SetInt("customKeyRight", (int) keyMap["Right"]);
			PlayerPrefs.SetInt("customKeyLeft", (int) keyMap["Left"]);
			PlayerPrefs.SetInt("customKeyJump", (int) keyMap["Jump"]);
			PlayerPrefs.SetInt("customKeyFire", (int) keyMap["Fire"]);
			PlayerPrefs.SetInt("customKeyRestart", (int) keyMap["Restart"]);
			PlayerPrefs.SetInt("customKeyBack", (int) keyMap["Back"]);
			PlayerPrefs.SetInt("customKeyLook", (int) keyMap["Look"]);
		}
		
		/// <summary>
		/// Accepts only existing action names. Success makes GameInputActive false until Rebind or
		/// ExitRebindMode clears the name.
		/// </summary>
		public static bool StartRebind(string key) {
			if (keyMap.ContainsKey(key)) {
				EnterRebindMode(key);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Expects rebind mode to hold an action name, since it reads and writes keyMap by
		/// Rebinding(). Checks run in order: None gives a prompt; a reserved key is refused;
		/// joystick buttons are ignored; a key bound to another action is refused; Escape restores
		/// all defaults; anything else is stored. Example: rebinding Jump with the defaults and
		/// pressing W returns "W\nalready assigned", while pressing E stores E and returns
		/// "Jump\nE".
		/// </summary>
		public static string Rebind(KeyCode keycode) {
			bool containsKeyCode = false;
			if (keycode == KeyCode.None)
				return "press key to rebind";
			// Reserves Return, Tab and BackQuote because Submit and Skip read them, and the arrow
			// keys because direction queries always accept them.
			if (keycode == KeyCode.Return) containsKeyCode = true;
			if (keycode == KeyCode.F1) containsKeyCode = true;
			if (keycode == KeyCode.UpArrow) containsKeyCode = true;
			if (keycode == KeyCode.DownArrow) containsKeyCode = true;
			if (keycode == KeyCode.RightArrow) containsKeyCode = true;
			if (keycode == KeyCode.LeftArrow) containsKeyCode = true;
			if (keycode == KeyCode.Plus) containsKeyCode = true;
			if (keycode == KeyCode.Minus) containsKeyCode = true;
			if (keycode == KeyCode.KeypadPlus) containsKeyCode = true;
			if (keycode == KeyCode.KeypadMinus) containsKeyCode = true;
			if (keycode == KeyCode.I) containsKeyCode = true;
			if (keycode == KeyCode.C) containsKeyCode = true;
			if (keycode == KeyCode.Quote) containsKeyCode = true;
			if (keycode == KeyCode.Semicolon) containsKeyCode = true;
			if (keycode == KeyCode.Tab) containsKeyCode = true;
			if (keycode == KeyCode.BackQuote) containsKeyCode = true;
			if (containsKeyCode)
				return string.Empty + keycode + "\nreserved";
			// Relies on KeyCode ordering, so every joystick button from JoystickButton0 through
			// Joystick4Button19 counts as no key.
			if (keycode >= KeyCode.JoystickButton0 && keycode <= KeyCode.Joystick4Button19)
				return "press key to rebind";
			// The second test lets the user re-press the key this action already has without being
			// refused.
			if (keyMap.ContainsValue(keycode) && keyMap[Rebinding()]!=keycode)
				return string.Empty + keycode + "\nalready assigned";
			// Escape reaches here only when no action holds it, so Rebind never stores it; instead
			// every binding returns to default.
			if (keycode == KeyCode.Escape) {
				classAudio.PlayOneShot(menuItemSound);
				ResetCustomControls();
				ExitRebindMode();
				return "select key\nto rebind";
			}
			// The name is read before ExitRebindMode clears it. Exiting restarts the cooldown, so
			// game queries stay false for 0.4 s after the confirming key.
			keyMap[Rebinding()] = keycode;
			string str = Rebinding() + "\n" + keycode;
			classAudio.PlayOneShot(menuItemSound);
			SaveCustomControls();
			ExitRebindMode();
			return str;
		}
		
		/// <summary>
		/// On PC the controller axis is read only with x360ControllerOnPC set; X360 always reads
		/// it, and any other platform gets 0.
		/// </summary>
		public static float GetAxisMoveX() {
			float val = 0;
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				if (x360ControllerOnPC)
					val = Input.GetAxis("PC360MoveX");
				break;
				case WorkingPlatform.X360:
				val = Input.GetAxis("PC360MoveX");
				break;
			}
			return val;
		}
		
		public static float GetAxisMoveY() {
			float val = 0;
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				if (x360ControllerOnPC)
					val = Input.GetAxis("PC360MoveY");
				break;
				case WorkingPlatform.X360:
				val = Input.GetAxis("PC360MoveY");
				break;
			}
			return val;
		}
		
		public static float GetAxisLookX() {
			float val = 0;
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				if (x360ControllerOnPC)
					val = Input.GetAxis("PC360LookX");
				break;
				case WorkingPlatform.X360:
				val = Input.GetAxis("PC360LookX");
				break;
			}
			return val;
		}
		
		public static float GetAxisLookY() {
			float val = 0;
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				if (x360ControllerOnPC)
					val = Input.GetAxis("PC360LookY");
				break;
				case WorkingPlatform.X360:
				val = Input.GetAxis("PC360LookY");
				break;
			}
			return val;
		}
		
		/// <summary>
		/// Trigger axes follow the same platform rule as the move and look axes.
		/// </summary>
		public static float GetAxisTriggerR() {
			float val = 0;
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				if (x360ControllerOnPC)
					val = Input.GetAxis("PC360TriggerR");
				break;
				case WorkingPlatform.X360:
				val = Input.GetAxis("PC360TriggerR");
				break;
			}
			return val;
		}
		
		public static float GetAxisTriggerL() {
			float val = 0;
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				if (x360ControllerOnPC)
					val = Input.GetAxis("PC360TriggerL");
				break;
				case WorkingPlatform.X360:
				val = Input.GetAxis("PC360TriggerL");
				break;
			}
			return val;
		}
		
		/// <summary>
		/// Only PC uses the custom binding; every other platform gets the fixed arrow key.
		/// </summary>
		public static KeyCode __getLeftKey() {
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				return keyMap["Left"];
				default:
				return KeyCode.LeftArrow;
			}
		}
		
		public static KeyCode __getRightKey() {
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				return keyMap["Right"];
				default:
				return KeyCode.RightArrow;
			}
		}
		
		public static KeyCode __getUpKey() {
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				return keyMap["Up"];
				default:
				return KeyCode.UpArrow;
			}
		}
		
		public static KeyCode __getDownKey() {
			switch (workingPlatform) {
				case WorkingPlatform.PC:
				return keyMap["Down"];
				default:
				return KeyCode.DownArrow;
			}
		}
		
		/// <summary>
		/// Arrow keys are ORed in, so they work on PC alongside the custom key; on other platforms
		/// both operands test the same arrow key.
		/// </summary>
		public static bool GetUpKeyUp() {
			if (GameInputActive())
				return Input.GetKeyUp(__getUpKey()) || Input.GetKeyUp(KeyCode.UpArrow);
			return false;
		}
		
		public static bool GetLeftKeyUp() {
			if (GameInputActive())
				return Input.GetKeyUp(__getLeftKey()) || Input.GetKeyUp(KeyCode.LeftArrow);
			return false;
		}
		
		public static bool GetUpKey() {
			if (GameInputActive())
				return Input.GetKey(__getUpKey()) || Input.GetKey(KeyCode.UpArrow);
			return false;
		}
		
		public static bool GetLeftKey() {
			if (GameInputActive())
				return Input.GetKey(__getLeftKey()) || Input.GetKey(KeyCode.LeftArrow);
			return false;
		}
		
		public static bool GetRightKeyUp() {
			if (GameInputActive())
				return Input.GetKeyUp(__getRightKey()) || Input.GetKeyUp(KeyCode.RightArrow);
			return false;
		}
		
		public static bool GetDownKeyUp() {
			if (GameInputActive())
				return Input.GetKeyUp(__getDownKey()) || Input.GetKeyUp(KeyCode.DownArrow);
			return false;
		}
		
		public static bool GetRightKey() {
			if (GameInputActive())
				return Input.GetKey(__getRightKey()) || Input.GetKey(KeyCode.RightArrow);
			return false;
		}
		
		public static bool GetDownKey() {
			if (GameInputActive())
				return Input.GetKey(__getDownKey()) || Input.GetKey(KeyCode.DownArrow);
			return false;
		}
		
		/// <summary>
		/// On PC, controller button 2 adds to the custom Restart key only with x360ControllerOnPC;
		/// on X360 only that button counts.
		/// </summary>
		public static bool GetRestartKeyUp() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKeyUp(keyMap["Restart"]);
					if (x360ControllerOnPC)
						b |= Input.GetKeyUp(KeyCode.JoystickButton2);
					break;
					case WorkingPlatform.X360:
					b = Input.GetKeyUp(KeyCode.JoystickButton2);
					break;
				}
			return b;
		}
		
		/// <summary>
		/// On PC, Escape always counts as Back besides the custom key.
		/// </summary>
		public static bool GetBackKeyUp() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKeyUp(keyMap["Back"]) || Input.GetKeyUp(KeyCode.Escape);
					if (x360ControllerOnPC)
						b |= Input.GetKeyUp(KeyCode.JoystickButton1);
					break;
					case WorkingPlatform.X360:
					b = Input.GetKeyUp(KeyCode.JoystickButton1);
					break;
				}
			return b;
		}
		
		/// <summary>
		/// Used by ShouldActivateModule and to send cancel events.
		/// </summary>
		public static bool GetBackKeyDown() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKeyDown(keyMap["Back"]) || Input.GetKeyDown(KeyCode.Escape);
					if (x360ControllerOnPC)
						b |= Input.GetKeyDown(KeyCode.JoystickButton1);
					break;
					case WorkingPlatform.X360:
					b = Input.GetKeyDown(KeyCode.JoystickButton1);
					break;
				}
			return b;
		}
		
		/// <summary>
		/// On PC only the custom key counts; on X360 either button 8 or 9 counts.
		/// </summary>
		public static bool GetJumpKey() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKey(keyMap["Jump"]);
					break;
					case WorkingPlatform.X360:
					b = Input.GetKey(KeyCode.JoystickButton9) || Input.GetKey(KeyCode.JoystickButton8);
					break;
				}
			return b;
		}
		
		/// <summary>
		/// Only PC has a Fire query; every other platform returns false.
		/// </summary>
		public static bool GetTriggerKeyDown() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKeyDown(keyMap["Fire"]);
					break;
				}
			return b;
		}
		
		/// <summary>
		/// Reads a fixed Tab, which is why Rebind reserves Tab.
		/// </summary>
		public static bool GetSkipAheadKey() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKeyDown(KeyCode.Tab);
					break;
					case WorkingPlatform.X360:
					break;
				}
			return b;
		}
		
		/// <summary>
		/// Reads a fixed BackQuote, which Rebind also reserves.
		/// </summary>
		public static bool GetSkipBackKey() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKeyDown(KeyCode.BackQuote);
					break;
					case WorkingPlatform.X360:
					break;
				}
			return b;
		}
		
		/// <summary>
		/// Snap exists only as controller button 4, so PC without the controller flag always
		/// returns false.
		/// </summary>
		public static bool GetSnapKeyDown() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					if (x360ControllerOnPC)
						b |= Input.GetKeyDown(KeyCode.JoystickButton4);
					break;
					case WorkingPlatform.X360:
					b = Input.GetKeyDown(KeyCode.JoystickButton4);
					break;
				}
			return b;
		}
		
		public static bool GetSnapKey() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					if (x360ControllerOnPC)
						b |= Input.GetKey(KeyCode.JoystickButton4);
					break;
					case WorkingPlatform.X360:
					b = Input.GetKey(KeyCode.JoystickButton4);
					break;
				}
			return b;
		}
		
		/// <summary>
		/// Submit fires on the custom Fire key or Return, plus controller button 0 where enabled.
		/// </summary>
		public static bool GetSubmitKey() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKeyDown(keyMap["Fire"])
							|| Input.GetKeyDown(KeyCode.Return);
					if (x360ControllerOnPC)
						b |= Input.GetKeyDown(KeyCode.JoystickButton0);
					break;
					case WorkingPlatform.X360:
					b = Input.GetKeyDown(KeyCode.JoystickButton0);
					break;
				}
			return b;
		}
		
		/// <summary>
		/// On PC this reads the custom Look key's release, plus button 3 when x360ControllerOnPC is
		/// set.
		/// </summary>
		public static bool GetLookKeyUp() {
			bool b = false;
			if (GameInputActive())
				switch (workingPlatform) {
					case WorkingPlatform.PC:
					b = Input.GetKeyUp(keyMap["Look"]);
					if (x360ControllerOnPC)
						b |= Input.GetKeyUp(KeyCode.JoystickButton3);
					break;
					case WorkingPlatform.X360:
					b = Input.GetKeyDown(KeyCode.JoystickButton3);
					break;
				}
			return b;
		}
		
		/// <summary>
		/// True once rebind mode is set and its cooldown has run out, so the key that opened the
		/// rebind is not taken as the new binding.
		/// </summary>
		public static bool OpenToRebind() {
			return rebinding!=string.Empty && cooldown<0;
		}
		
		/// <summary>
		/// Gates every action query above; false while rebinding and during any cooldown.
		/// </summary>
		public static bool GameInputActive() {
			return rebinding==string.Empty && cooldown<0;
		}
		
		public static string Rebinding() {
			return rebinding;
		}
		
		/// <summary>
		/// Both Enter and Exit restart the cooldown, so the press that caused the change is not
		/// read again in the new mode.
		/// </summary>
		public static void EnterRebindMode(string key) {
			cooldown = 0.4f;
			rebinding = key;
		}
		
		public static void ExitRebindMode() {
			cooldown = 0.4f;
			rebinding = string.Empty;
		}
		public override void UpdateModule() {}
		
		/// <summary>
		/// The module counts as supported only when Input.mousePresent reports a mouse.
		/// </summary>
		public override bool IsModuleSupported() {
			return Input.mousePresent;
		}
		
		/// <summary>
		/// Wakes the module on submit, back or a stick deflection. Because those queries return
		/// false during rebind mode or cooldown, such input cannot activate it then.
		/// </summary>
		public override bool ShouldActivateModule() {
			if (!base.ShouldActivateModule())
				return false;
			var shouldActivate = GetSubmitKey();
			shouldActivate |= GetBackKeyDown();
			shouldActivate |= !Mathf.Approximately(GetAxisMoveX(),0);
			shouldActivate |= !Mathf.Approximately(GetAxisMoveY(),0);
			return shouldActivate;
		}
		
		/// <summary>
		/// Falls back from current to last to first selected object. Selecting null first means the
		/// chosen object gets fresh deselect and select events even if it was already selected.
		/// </summary>
		public override void ActivateModule()
		{
			base.ActivateModule();
			var toSelect = base.eventSystem.currentSelectedGameObject;
			if (toSelect == null)
				toSelect = base.eventSystem.lastSelectedGameObject;
			if (toSelect == null)
				toSelect = base.eventSystem.firstSelectedGameObject;
			base.eventSystem.SetSelectedGameObject(null, this.GetBaseEventData());
			base.eventSystem.SetSelectedGameObject(toSelect, this.GetBaseEventData());
		}
		
		public override void DeactivateModule() {
			base.DeactivateModule();
			base.ClearSelection();
		}
		
		/// <summary>
		/// While cooldown is positive it only counts down (at 60 fps, 0.4 s is about 24 frames).
		/// After that, events go in order: update-selected, then move only if that was unused, then
		/// submit/cancel only if neither was used.
		/// </summary>
		public override void Process() {
			if (cooldown>0) {
				cooldown -= Time.deltaTime;
				return;
			}
			if (!GameInputActive())
				return;
			var usedSelectedEvent = SendUpdateEventToSelectedObject();
			if (base.eventSystem.sendNavigationEvents)
			{
				if (!usedSelectedEvent)
					usedSelectedEvent |= SendMoveEventToSelectedObject();
				if (!usedSelectedEvent)
					SendSubmitEventToSelectedObject();
			}
			ProcessMouseEvent();
		}
		
		/// <summary>
		/// Submit fires on the submit key or a left mouse press and plays the menu sound; cancel
		/// fires on Back. Both share one event data, so the result reports whether either handler
		/// used it.
		/// </summary>
		private bool SendSubmitEventToSelectedObject() {
			if (eventSystem.currentSelectedGameObject == null) {
				return false;
			}
			var data = GetBaseEventData();
			if (GetSubmitKey() || Input.GetMouseButtonDown(0)) {
				ExecuteEvents.Execute(eventSystem.currentSelectedGameObject,
				                      data, ExecuteEvents.submitHandler);
				classAudio.PlayOneShot(menuItemSound);
			}
			if (GetBackKeyDown()) {
				ExecuteEvents.Execute(eventSystem.currentSelectedGameObject,
				                      data, ExecuteEvents.cancelHandler);
			}
			return data.used;
		}
		
		/// <summary>
		/// A direction key released this frame always allows a move. Otherwise a move waits until
		/// time passes m_NextAction; for example, a move at t = 5.0 blocks held-axis moves until
		/// 5.1.
		/// </summary>
		private bool AllowMoveEventProcessing(float time) {
			var allow = GetUpKeyUp() || GetDownKeyUp();
			allow |= GetRightKeyUp() || GetLeftKeyUp();
			allow |= (time > m_NextAction );
			return allow;
		}
		
		/// <summary>
		/// Released direction keys override the axis, and later checks win. If Up and Left are both
		/// released in one frame, the result is (-1, 0).
		/// </summary>
		private Vector2 GetRawMoveVector() {
			var move = Vector2.zero;
			move.x = GetAxisMoveX();
			move.y = GetAxisMoveY();
			
			if (GetUpKeyUp()) {
				move.x = 0;
				move.y = 1;
			}
			if (GetDownKeyUp()) {
				move.x = 0;
				move.y = -1;
			}
			if (GetRightKeyUp()) {
				move.x = 1;
				move.y = 0;
			}
			if (GetLeftKeyUp()) {
				move.x = -1;
				move.y = 0;
			}
			return move;
		}
		
		/// <summary>
		/// GetAxisEventData applies a 0.6 dead zone. The sound plays only for vertical movement,
		/// and m_NextAction advances on every allowed call, even when no move event is sent.
		/// </summary>
		private bool SendMoveEventToSelectedObject() {
			float time = Time.unscaledTime;
			if (!AllowMoveEventProcessing(time))
				return false;
			var movement = GetRawMoveVector();
			var axisEventData = GetAxisEventData(movement.x, movement.y, 0.6f);
			//playmenutick
			if (!Mathf.Approximately(axisEventData.moveVector.y,0))
				classAudio.PlayOneShot(menuItemSound);
			if (!Mathf.Approximately(axisEventData.moveVector.x, 0) || !Mathf.Approximately(axisEventData.moveVector.y, 0)) {
				ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, axisEventData, ExecuteEvents.moveHandler);
			}
			m_NextAction = time + 1f / m_InputActionsPerSecond;
			return axisEventData.used;
		}
		private void ProcessMouseEvent() {}
		
		private static bool UseMouse(bool pressed, bool released, PointerEventData pointerData) {
			return false;
		}
		
		/// <summary>
		/// Sends an update-selected event to the selected object on each processed frame. Process
		/// skips move and submit handling when that event is used.
		/// </summary>
		private bool SendUpdateEventToSelectedObject() {
			if (eventSystem.currentSelectedGameObject == null) {
				return false;
			}
			var data = GetBaseEventData();
			ExecuteEvents.Execute(eventSystem.currentSelectedGameObject,
			                      data, ExecuteEvents.updateSelectedHandler);
			return data.used;
		}
		
		private void ProcessMousePress(PointerInputModule.MouseButtonEventData data) {}
	}
}
