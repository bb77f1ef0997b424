using System;
using System.IO;
using System.Reflection;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for the tests: puts every static state back, builds objects and sends
/// the engine's messages. Each test class derives from it, so each test starts from a clean run.
/// </summary>
public abstract class Host : IDisposable
{
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));

	protected Host()
	{
		foreach (GameObject go in GameObject.live.ToArray())
			UnityEngine.Object.Destroy(go);
		PlayerPrefs.DeleteAll();
		SteamAPI.Reset();
		SetStatic(typeof(GameManagerScript), "created", false);
		SetStatic(typeof(SteamManager), "sharedInstance", null);
		GameManagerScript.gameInitialized = false;
		GameManagerScript.lastFallTime = -100;
		GameManagerScript.lastStartTime = -100;
		GameManagerScript.currentLevelName = null;
		OneShotScript.playerHead = null;
		ObjectPlacerScript.GrassManager = null;
		EventSystem.current = null;
		MyStandaloneInputModule.ExitRebindMode();
		Input.keys.Clear();
		Input.keysDown.Clear();
		Input.keysUp.Clear();
		Input.mouseButtonsDown.Clear();
		Input.axes.Clear();
		Time.time = Time.deltaTime = Time.unscaledTime = 0;
		Application.loadedLevelName = string.Empty;
		Application.quitRequested = false;
		Screen.SetResolution(1920, 1080, true);
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
	}

	public void Dispose()
	{
		Directory.Delete(saveFolder, true);
	}

	protected static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	protected static object GetField(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	/// <summary>
	/// The persistent manager object, started as the example starts it.
	/// </summary>
	protected static GameObject StartGame(bool owned = false)
	{
		SteamAPI.owned = owned;
		return Program.StartGame();
	}

	protected static string SavePath()
	{
		return Path.Combine(Application.persistentDataPath, "savefile.dat");
	}

	/// <summary>
	/// A local save as SteamManager.SaveToFile writes it: each level's name, time and star data,
	/// then the secrets.
	/// </summary>
	protected static void WriteSave(string[] levels, uint time, byte data, params string[] secrets)
	{
		using (BinaryWriter writer = new BinaryWriter(File.Create(SavePath())))
		{
			writer.Write("$LPSAVEV1");
			foreach (string level in levels)
			{
				writer.Write(level);
				writer.Write(time);
				writer.Write(data);
			}
			writer.Write("$SECRETS");
			foreach (string secret in secrets)
				writer.Write(secret);
			writer.Write("$END");
		}
	}

	/// <summary>
	/// What the scripts log to the console while the action runs.
	/// </summary>
	protected static string Logged(Action action)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	protected static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// One frame: sets its time, then sends Update to each object.
	/// </summary>
	protected static void Frame(float deltaTime, params GameObject[] objects)
	{
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		Time.unscaledTime += deltaTime;
		foreach (GameObject go in objects)
			go.SendMessage("Update", SendMessageOptions.DontRequireReceiver);
	}
}
