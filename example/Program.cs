// The engine's part of starting the game, with the plain engine stand-in in stubs/UnityEngine: the
// first scene's persistent object is built as the scene holds it, then the engine's messages start
// it. Nothing of the game itself is added here.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-save");
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
		GameObject manager = StartGame();
		manager.SendMessage("FixedUpdate");
		return 0;
	}

	/// <summary>
	/// The persistent manager object of the Steam build's first scene, with its "GameMusic" child,
	/// sent Awake, OnEnable and Start as the engine sends them before the first frame.
	/// </summary>
	public static GameObject StartGame()
	{
		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<SteamManager>().steaming = true;
		manager.AddComponent<GameManagerScript>();
		GameObject music = new GameObject("GameMusic");
		music.transform.parent = manager.transform;
		music.AddComponent<AudioSource>();
		GameMusicScript musicScript = music.AddComponent<GameMusicScript>();
		musicScript.musicFiles = new AudioClip[6];
		for (int i = 0; i < musicScript.musicFiles.Length; i++)
		{
			musicScript.musicFiles[i] = new AudioClip { name = "music" + i };
		}
		manager.BroadcastMessage("Awake");
		manager.BroadcastMessage("OnEnable");
		manager.BroadcastMessage("Start");
		return manager;
	}
}
