/*
 * Drives the game from a text script in place of the engine and a player. Boot must run first: it
 * sets the content address and persistent data path, resets the loop, registers the scenes and the
 * scene-loaded log only once per process through a static flag, loads scene 0 and steps one frame.
 * Execute then handles one command per line. Each input command sets Input state and advances
 * frames through EngineLoop, so the game sees a press on one frame and a release on the next.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

// Plays the engine's part: registers the scene set-ups, loads scene 0, runs frames and feeds the script's input.
public static class GameHost
{
	public const string DefaultContentUrl = "http://127.0.0.1:8765/tordalor_downloadableContent2.xml";
	public const string PingAddress = "127.0.0.1";

	public static string ContentUrl = DefaultContentUrl;

	static bool scenesRegistered;

	public static void Boot(string dataDir, string contentUrl = DefaultContentUrl)
	{
		ContentUrl = contentUrl;
		Directory.CreateDirectory(dataDir);
		Application.persistentDataPath = Path.GetFullPath(dataDir);
		EngineLoop.Reset();
		if (!scenesRegistered)
		{
			scenesRegistered = true;
			Scenes.Register();
			EngineLoop.SceneLoaded += (index, name) => Console.WriteLine("[host] scene loaded: " + index + " " + name);
		}
		EngineLoop.LoadFirstScene();
		EngineLoop.Step();
	}

	/// <summary>Runs one script line; false on quit.</summary>
	public static bool Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return true;
		// This yields at most two parts: "down 120 340" gives the command "down" and the argument
		// "120 340".
		string[] parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "wait": EngineLoop.Run(Number(arg)); break;
			case "click": Click(arg); break;
			case "down": Mouse(arg, true); break;
			// The button stays as it is, so a down, move, up sequence makes a drag.
			case "move": Mouse(arg, Input.GetMouseButton(0)); break;
			case "up": Mouse(arg, false); break;
			// Case is ignored, so "key escape" gives KeyCode.Escape; an unknown name throws.
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
			case "quit": return false;
			default: Console.WriteLine("[host] unknown command: " + line); break;
		}
		return true;
	}

	public static void Wait(float seconds) { EngineLoop.Run(seconds); }

	public static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		EngineLoop.Step();
		Input.SetKey(key, false);
		EngineLoop.Step();
	}

	/// <summary>Mouse down, then up, over the active object at that path.</summary>
	public static bool Click(string path)
	{
		GameObject go = GameObject.Find(path);
		Collider2D collider = go != null ? go.GetComponent<Collider2D>() : null;
		if (collider == null)
		{
			Console.WriteLine("[host] click: no active object with a collider at " + path);
			return false;
		}
		Vector3 screen = ScreenPointOf(collider);
		Input.SetMousePosition(screen);
		Input.SetMouseButton(0, true);
		EngineLoop.Step();
		Input.SetMouseButton(0, false);
		EngineLoop.Step();
		return true;
	}

	static Vector3 ScreenPointOf(Collider2D collider)
	{
		Vector3 center = collider.bounds.center;
		foreach (Camera camera in Camera.allCameras)
		{
			// Takes the first camera whose culling mask has the object's layer bit; for example,
			// layer 5 tests bit 32.
			if ((camera.cullingMask & (1 << collider.gameObject.layer)) != 0)
			{
				Vector3 p = camera.WorldToScreenPoint(center);
				return new Vector3(p.x, p.y, 0f);
			}
		}
		// If no camera renders that layer, the click lands at the screen origin.
		return Vector3.zero;
	}

	static void Mouse(string arg, bool pressed)
	{
		string[] xy = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Needs two numbers, x then y in screen coordinates; fewer than two throws.
		Input.SetMousePosition(new Vector3(Number(xy[0]), Number(xy[1]), 0f));
		Input.SetMouseButton(0, pressed);
		EngineLoop.Step();
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
