/*
 * Runs the options menu. It switches between sub-panels and reads or writes settings through
 * PlayerPrefs, QualitySettings, Screen, Application, GameManagerScript and
 * MyStandaloneInputModule. Each handler changes one setting and then calls refresh(), which
 * rewrites the labels from the stored state. Start has to run before refresh, because refresh
 * indexes rebindKeysText, which Start fills from rebind-panel children whose names contain
 * "customKey". Update pulses the selected control, drops a pending exit confirmation when focus
 * moves away, and captures the next key press while a rebind is open.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;

using UnityEngine.UI;
using UnityEngine.EventSystems;

[Serializable]
public class OptionsUIScript : MonoBehaviour {


	//texts
	public UnityEngine.UI.Text windowedText, resolutionText, vsyncText, aaText, cuntconfigText, framelimitText;
	public UnityEngine.UI.Text senseiText, invertText, musicText, sfxText, exitText;
	public UnityEngine.UI.Text timerDisplayText;
	public UnityEngine.UI.Text readyPauseText;

	//sliders
	public UnityEngine.UI.Slider senseiSlider, musicSlider, resolutionSlider;
	
	//buts
	public UnityEngine.UI.Button rebindKeysButton;
	public UnityEngine.UI.Button resetKeysButton;
	
	/// <summary>
	/// Index into Screen.resolutions picked with the slider. It is only applied to the screen by
	/// setRes.
	/// </summary>
	private int selectedRes;

	public UnityEngine.UI.Image bgimage;  // background
	
	public GameObject optionsMenu; 
	public GameObject gameMenu;
	public GameObject controlsMenu;
	public GameObject videoMenu;
	public GameObject creditsMenu;
	public GameObject rebindMenu;
	
	public UnityEngine.UI.Text rebindMessageText;
	
	/// <summary>
	/// Keyed by child object name, such as "customKeyUp". refresh writes nine fixed keys and
	/// beginRebind builds "customKey" + key, so each needs a matching child.
	/// </summary>
	public Dictionary<string,UnityEngine.UI.Text> rebindKeysText;

	public OptionsUIScript()
	{
	
	}
	

	/// <summary>
	/// Hides all six panels, then shows one. Any unmatched name, including the empty string
	/// activate() passes, shows optionsMenu. "main" also leaves rebind mode and hides this whole
	/// object.
	/// </summary>
	public virtual void  switchToMenu(string name)
	{
		optionsMenu.SetActive(false);
		gameMenu.SetActive(false);
		controlsMenu.SetActive(false);
		videoMenu.SetActive(false);
		creditsMenu.SetActive(false);
		rebindMenu.SetActive(false);
		GameObject go = optionsMenu.gameObject;
		switch (name)
		{
			case "main":
				MyStandaloneInputModule.ExitRebindMode();
				this.gameObject.SetActive(false);
				break;
			case "video":
				go = videoMenu;
				break;
			case "controls":
				go = controlsMenu;
				break;
			case "credits":
				go = creditsMenu;
				break;
			case "game":
				go = gameMenu;
				break;
			case "options":
				go = optionsMenu;
				break;
			case "rebind":
				go = rebindMenu;
				rebindMessageText.text = "select key\nto rebind";
				break;
				
		}
		go.SetActive(true);
		
		// Selects the first child that has a Button, so keyboard or controller navigation starts
		// on it.
		foreach (Transform tr in go.transform)
			if (tr.GetComponent("Button") != null)
			{
				EventSystem.current.SetSelectedGameObject(tr.gameObject);
				break;
			}
	}
	
	public virtual void  attemptExit()
	{
		// Two-step exit: the first call changes the label to a confirmation, and a second call
		// while it still reads so quits. Any other refresh restores "exit" and cancels the
		// confirmation.
		if ((exitText.text == "really exit?"))
		{
			Debug.Log("LP Exit 0");
			Application.Quit();
		}
		
		else
		{
			refresh();
			exitText.text = "really exit?";
		}
	}
	

	
	public virtual void  activate()
	{
		switchToMenu(string.Empty);
		// Picks one of three tints from the whole second of play time. For example, Time.time 7.4
		// gives 7 % 3 = 1 and the first colour.
		float tint = (Mathf.Floor(Time.time)%3);
		//many background colors for the options
		if (tint == 1) bgimage.color = new Color(0.996078431372549f,0.513725490196078f, 0.576470588235294f ,0.9607843137254902f);
		else if (tint == 2) bgimage.color =new Color(0.2039215686274510f,0.611764705882353f, 0.752941176470588f ,0.9607843137254902f);
		else bgimage.color = new Color(0.760784313725490f,0.301960784313725f, 0.345098039215686f ,0.9607843137254902f);
	
		// The slider holds sensitivity divided by 5, and changeSensitivity multiplies by 5 to
		// reverse it. For example, sensitivity 10 shows as 2.
		senseiSlider.value = GameManagerScript.getMouseSensitivity() / 5f;
		musicSlider.value = GameManagerScript.gameMusic.getSlider();
		
		if (Screen.fullScreen == false)
			windowedText.text = "fullscreen";
		else
			windowedText.text = "windowed";
		
		selectedRes = 0;
		
		resolutionSlider.minValue = 0f;
		// maxValue is one past the last index; changeResolution clamps back to Length-1.
		resolutionSlider.maxValue=Screen.resolutions.Length;
		for (int i = 0; i < Screen.resolutions.Length; i++)
			if (Screen.resolutions[i].Equals(Screen.currentResolution))
			{
				resolutionSlider.value = i;
				selectedRes = i;
				break;
			}

		refresh();

	}
	
	public virtual void  resetKeysToDefault()
	{
		MyStandaloneInputModule.ResetCustomControls();
		refresh();
	}
	
	public virtual void  refresh()
	{
		rebindKeysButton.interactable = !MyStandaloneInputModule.x360ControllerOnPC;
		resetKeysButton.interactable = !MyStandaloneInputModule.x360ControllerOnPC;
		
		
		exitText.text = "exit";
		resolutionText.text = string.Empty + Screen.resolutions[selectedRes].width + "x" + Screen.resolutions[selectedRes].height;
		// A trailing "*" marks a selected resolution that differs from the current screen size,
		// meaning it has not yet been applied.
		if ((Screen.resolutions[selectedRes].width != Screen.width || (Screen.resolutions[selectedRes].height != Screen.height)))
			resolutionText.text += "*";
		
		if ((PlayerPrefs.GetInt("vsync", 0) == 0))
			vsyncText.text = "vsync off";
		else
			vsyncText.text = "vsync on";
		
		
		// Stored values other than 2, 4 or 8 leave the label as it was.
		if ((PlayerPrefs.GetInt("aa", 2) == 2))
			aaText.text = "2x AA";
		else
			if ((PlayerPrefs.GetInt("aa", 2) == 4))
			aaText.text = "4x AA";
		else
			if ((PlayerPrefs.GetInt("aa", 2) == 8))
			aaText.text = "8x AA";
		
		if ((PlayerPrefs.GetInt("timerdisplay", 0) == 0))
			timerDisplayText.text = "timer off";
		else
			timerDisplayText.text = "timer on";
		
		// These checks are independent, and a value outside -1, 30, 60 and 120 leaves the previous
		// text. -1 is the unlimited setting.
		if ((PlayerPrefs.GetInt("targetframerate", -1) == -1))
			framelimitText.text = "frames over 9k";
		if ((PlayerPrefs.GetInt("targetframerate", -1) == 30))
			framelimitText.text = "frames 30";
		if ((PlayerPrefs.GetInt("targetframerate", -1) == 60))
			framelimitText.text = "frames 60";
		if ((PlayerPrefs.GetInt("targetframerate", -1) == 120))
			framelimitText.text = "frames 120";
		
		
		if (MyStandaloneInputModule.x360ControllerOnPC)
			cuntconfigText.text = "controller on";
		else
			cuntconfigText.text = "controller off";
		
		
		senseiText.text = "sensitivity " + GameManagerScript.getMouseSensitivity().ToString("F0");
		
		// A negative potential is shown as inverted look.
		if ((GameManagerScript.getMousePotential() < 0))
			invertText.text = "look inverted";
		else
			invertText.text = "look normal";
		
		
		// Shows the slider as a whole percentage, for example 0.5 as "music 50".
		musicText.text = "music " + (GameManagerScript.gameMusic.getSlider()*100f).ToString("F0");
		
		if ((!GameManagerScript.classAudio.mute))
			sfxText.text = "sfx on";
		else
			sfxText.text = "sfx off";
		
		if ((PlayerPrefs.GetInt("readypause", 1) == 1))
			readyPauseText.text = "ready pause YES";
		else
			readyPauseText.text = "ready pause NO";

		rebindKeysText["customKeyUp"].text = "Up - " + MyStandaloneInputModule.GetCustomKeyMap("Up");
		rebindKeysText["customKeyDown"].text = "Down - " + MyStandaloneInputModule.GetCustomKeyMap("Down");
		rebindKeysText["customKeyRight"].text = "Right - " + MyStandaloneInputModule.GetCustomKeyMap("Right");
		rebindKeysText["customKeyLeft"].text = "Left - " + MyStandaloneInputModule.GetCustomKeyMap("Left");
		rebindKeysText["customKeyJump"].text = "Jump - " + MyStandaloneInputModule.GetCustomKeyMap("Jump");
		rebindKeysText["customKeyFire"].text = "Fire - " + MyStandaloneInputModule.GetCustomKeyMap("Fire");
		rebindKeysText["customKeyRestart"].text = "Restart - " + MyStandaloneInputModule.GetCustomKeyMap("Restart");
		rebindKeysText["customKeyBack"].text = "Back - " + MyStandaloneInputModule.GetCustomKeyMap("Back");
		rebindKeysText["customKeyLook"].text = "Look - " + MyStandaloneInputModule.GetCustomKeyMap("Look");

		
	}

	
	public virtual void Start()
	{
		rebindKeysText = new Dictionary<string,UnityEngine.UI.Text>();
		foreach (Transform tr in rebindMenu.transform)
			if (tr.name.Contains("customKey"))
			{
				// Adds one entry per matching child; only direct children of rebindMenu are
				// searched.
				rebindKeysText[tr.name] = tr.gameObject.GetComponent("Text") as UnityEngine.UI.Text;
			}
	
	}
	

	public virtual void  beginRebind(string key){
		// The label shows "?" only when the input module accepts starting a rebind for this key.
		if (MyStandaloneInputModule.StartRebind(key))
		{
			rebindKeysText["customKey" + key].text = key + " - ?";
			rebindMessageText.text = "press key to rebind";
		}
	}

	public virtual void Update()
	{
		
		if (EventSystem.current.currentSelectedGameObject != null)
		{

			// Scales the focused control between 0.9 and 1.1 with a sine wave.
			EventSystem.current.currentSelectedGameObject.transform.localScale = Vector3.one * (1f + Mathf.Sin(Time.time * 5f)/10f);
			// Moving focus off the exit button while its confirmation is shown calls refresh,
			// which resets the label.
			if ((EventSystem.current.currentSelectedGameObject != this.exitText.gameObject && exitText.text != "exit"))
				refresh();
		}
		
		
		if (MyStandaloneInputModule.OpenToRebind())
		{
			
			KeyCode newkey = KeyCode.None;
			// Checks KeyCode values 0 to 511 each frame. If several are pressed at once, the
			// highest one wins.
			for(int i = 0; i < 512; i++)
				if(Input.GetKeyDown((KeyCode)i))
					newkey = (KeyCode)i;
			
			switch(newkey)
			{
				case KeyCode.None:
					break;
				// Return is never bound; pressing it keeps waiting for another key.
				case KeyCode.Return:
					break;
				default:
					// The input module's reply becomes the status message.
					rebindMessageText.text = MyStandaloneInputModule.Rebind(newkey);
					refresh();
					break;

			}

		}
		
	}
	

	public virtual void  toggleReadyPause()
	{
		// Flips 1 to 0; 0 and any other stored value become 1.
		int i = PlayerPrefs.GetInt("readypause", 1);
		if (i == 1)
			i = 0;
		else i = 1;
		PlayerPrefs.SetInt("readypause", i);
		refresh();
	}
	
	public virtual void  toggleMute()
	{
		// Music above 0.1 is muted to 0; otherwise it is restored to 0.5.
		if ((GameManagerScript.gameMusic.getSlider() > 0.1f))
			musicSlider.value = 0;
		else
			musicSlider.value = 0.5f;
		
		refresh();
	}
	

	public virtual void  toggleWindowedMode()
	{
		// The label is chosen from the state before toggling, so it always names the mode the
		// button switches to next.
		if ((Screen.fullScreen == true))
			windowedText.text = "fullscreen";
		else
			windowedText.text = "windowed";
		
		Screen.fullScreen = !Screen.fullScreen;
		refresh();
	}
	

	public virtual void  toggleX360Controller()
	{
		MyStandaloneInputModule.x360ControllerOnPC = !MyStandaloneInputModule.x360ControllerOnPC;
		PlayerPrefs.SetInt("x360ControllerOnPC", (MyStandaloneInputModule.x360ControllerOnPC ? 1 : 0));
		refresh();
	}
	

	public virtual void  toggleVSYNC()
	{
		// Any value other than 0 or 1 becomes 1. The result is saved under "vsync".
		if ((QualitySettings.vSyncCount == 0))
			QualitySettings.vSyncCount = 1;
		else
			if ((QualitySettings.vSyncCount == 1))
			QualitySettings.vSyncCount = 0;
		else
			QualitySettings.vSyncCount = 1;
		
		PlayerPrefs.SetInt("vsync", QualitySettings.vSyncCount);
		refresh();
	}
	
	public virtual void  toggleTimerDisplay()
	{
		int timeron = PlayerPrefs.GetInt("timerdisplay", 0);
		// 1 - x swaps 0 and 1.
		timeron = 1 - timeron;
		PlayerPrefs.SetInt("timerdisplay", timeron);
		refresh();
	}
	
	
	
	public virtual void  toggleFrameLimiter(int dir)
	{
		// Starts from the saved preference rather than the live value.
		Application.targetFrameRate = PlayerPrefs.GetInt("targetframerate", -1);
		// Forward cycle: -1 → 30 → 60 → 120 → -1. Backward cycle: -1 → 120 → 60 → 30 → -1. An
		// unlisted value goes to -1 forward or 60 backward.
		if ((dir > 0))
		{
			if ((Application.targetFrameRate == -1))
				Application.targetFrameRate = 30;
			else
				if ((Application.targetFrameRate == 30))
				Application.targetFrameRate = 60;
			else
				if ((Application.targetFrameRate == 60))
				Application.targetFrameRate = 120;
			else
				Application.targetFrameRate = -1;
		}
		
		else
		{
			if ((Application.targetFrameRate == -1))
				Application.targetFrameRate = 120;
			else
				if ((Application.targetFrameRate == 30))
				Application.targetFrameRate = -1;
			else
				if ((Application.targetFrameRate == 60))
				Application.targetFrameRate = 30;
			else
				Application.targetFrameRate = 60;
		}
		
		PlayerPrefs.SetInt("targetframerate", Application.targetFrameRate);
		refresh();
	}
	
	public virtual void  toggleYLook()
	{
		GameManagerScript.invertMousePotential();
		refresh();
	}
	
	public virtual void  changeMusicSlider()
	{
		GameManagerScript.gameMusic.setSlider(musicSlider.value);
		refresh();
	}
	
	public virtual void  toggleSFX()
	{
		GameManagerScript.toggleSFX();
		refresh();
	}
	
	public virtual void  changeSensitivity()
	{
		GameManagerScript.setMouseSensitivity(senseiSlider.value*5f);
		refresh();
	}
	
	public virtual void  changeResolution()
	{
		// Clamps, then truncates to an index. For example, 3.7 gives 3, and the slider maximum
		// Length gives Length-1.
		selectedRes = (int)Mathf.Clamp(resolutionSlider.value, 0, Screen.resolutions.Length-1);
		refresh();
	}
	

	public virtual void  toggleAA()
	{
		int dir = 1;
		if (dir > 0)
		{
			// Cycles 2 → 4 → 8 → 2. Any other current value, such as 0, jumps to 8.
			if (QualitySettings.antiAliasing == 2)
				QualitySettings.antiAliasing = 4;
			else
				if (QualitySettings.antiAliasing == 4)
				QualitySettings.antiAliasing = 8;
			else
				if (QualitySettings.antiAliasing == 8)
				QualitySettings.antiAliasing = 2;
			else QualitySettings.antiAliasing = 8;
		}
		
		else
		{
			if (QualitySettings.antiAliasing == 8)
				QualitySettings.antiAliasing = 4;
			else
				if (QualitySettings.antiAliasing == 4)
				QualitySettings.antiAliasing = 2;
			else
				if (QualitySettings.antiAliasing == 2)
				QualitySettings.antiAliasing = 8;
			else QualitySettings.antiAliasing = 8;
		}
		
		PlayerPrefs.SetInt("aa", QualitySettings.antiAliasing);
		refresh();
	}
	
	/// <summary>
	/// Returns true only when the top options panel is showing. Otherwise it steps back one level,
	/// from rebind to controls or from any other panel to options, and returns false.
	/// </summary>
	public virtual bool  backButtonPressed(){
	
		GameManagerScript.playMenuItemBackSound();
		if (this.optionsMenu.activeSelf == true)
			return true;

		else
		{
			if (rebindMenu.activeSelf)
				this.switchToMenu("controls");
			else
				this.switchToMenu("options");
				
			return false;
			}
	
	}
	
	public virtual void  setRes()
	{
		// Applies the selected size and keeps the current fullscreen state.
		Screen.SetResolution(Screen.resolutions[selectedRes].width, Screen.resolutions[selectedRes].height, Screen.fullScreen);
		resolutionText.text = string.Empty + Screen.resolutions[selectedRes].width + "x" + Screen.resolutions[selectedRes].height;
		refresh();
	}
	
	public virtual void  Main()
	{
	}
}
