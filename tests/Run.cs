using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as play/ does (its scenes on the stand-in), each run on a prefs file of its own.
static class Run
{
	public static string Prefs;

	// keepPrefs: a restart of the program on the same saved progress.
	public static void Menu(bool delete = false, bool keepPrefs = false)
	{
		if (!keepPrefs)
		{
			if (Prefs != null)
				File.Delete(Prefs);
			Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		}
		Scenes.delete = delete;
		Engine.Reset(Prefs);
		Scenes.Register();
		Engine.LoadLevel(0);
	}

	public static void Level(int level)
	{
		Menu();
		Engine.LoadLevel(level);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	public static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static void Pointer(float x, float y)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
	}

	// What the game printed while the action ran.
	public static string Log(Action action)
	{
		StringWriter text = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(text);
		try { action(); }
		finally { Console.SetOut(old); }
		return text.ToString();
	}
}
