// Plain stand-in for the Unity engine: settings, the frame's time and input, the application and
// the console. The host sets the time and the keys of each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs = new Dictionary<string, object>();

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	/// <summary>
	/// Set by the host for each frame.
	/// </summary>
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float unscaledTime;
	}

	public static class Application
	{
		public static string persistentDataPath = ".";
		public static string loadedLevelName = string.Empty;
		public static int targetFrameRate = -1;
		/// <summary>
		/// Set by Quit: the host ends the program when it reads it.
		/// </summary>
		public static bool quitRequested;

		/// <summary>
		/// There are no scenes: the live objects not kept by DontDestroyOnLoad leave, and the host
		/// builds the new level's objects.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in GameObject.live.ToArray())
				if (go.transform.parent == null && !go.kept)
					Object.Destroy(go);
			loadedLevelName = name;
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
		public static int antiAliasing;
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	/// <summary>
	/// A display with three fixed resolutions, running at the largest in full screen.
	/// </summary>
	public static class Screen
	{
		public static bool fullScreen = true;
		public static int width = 1920;
		public static int height = 1080;
		public static Resolution[] resolutions =
		{
			new Resolution { width = 1280, height = 720 },
			new Resolution { width = 1600, height = 900 },
			new Resolution { width = 1920, height = 1080 }
		};
		public static Resolution currentResolution = resolutions[2];

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			currentResolution = new Resolution { width = width, height = height };
		}
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null) => Console.WriteLine(message);
		public static void LogWarning(object message, Object context = null) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message, Object context = null) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
	}

	/// <summary>
	/// The keys and axes of the current frame, as the host sets them.
	/// </summary>
	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool mousePresent = true;

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	/// <summary>
	/// The keys the scripts name, the letters and the digits, with the engine's numbers, which the
	/// scripts store in PlayerPrefs.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Quote = 39,
		Plus = 43,
		Minus = 45,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Semicolon = 59,
		BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		KeypadMinus = 269,
		KeypadPlus = 270,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282,
		Mouse0 = 323,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton8 = 338,
		JoystickButton9 = 339,
		Joystick4Button19 = 429
	}
}
