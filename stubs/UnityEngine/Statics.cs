// Stand-in for the Unity engine (not the engine itself): time, screen, input, prefs, application, GUI and the 2D ray.
// The host (play/ and tests) sets the screen, the pointer, the button and touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();
		static bool held, down, up;

		// Host side: Fire1 held or not; GetButtonDown / GetButtonUp answer for the next frame.
		public static void SetButton(bool pressed)
		{
			down |= pressed && !held;
			up |= !pressed && held;
			held = pressed;
		}
		internal static void EndFrame()
		{
			down = up = false;
			touches.Clear();
		}

		public static bool GetButton(string buttonName) { return held; }
		public static bool GetButtonDown(string buttonName) { return down; }
		public static bool GetButtonUp(string buttonName) { return up; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit()
		{
			if (Engine.Quit)
				return;
			Engine.Send("OnApplicationQuit");
			Engine.Quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture)); }
	}

	// Kept in a file, one "key<TAB>value" a line, written by Save.
	public static class PlayerPrefs
	{
		internal static string path = "PlayerPrefs.txt";
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path)
						? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				return values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static int GetInt(string key) { return (int)GetFloat(key); }
		public static float GetFloat(string key)
		{
			return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value)); }
	}

	// Nothing is drawn: GUI keeps what the scripts set.
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static void SetNextControlName(string name) { }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		// The scripts only cast rays with no x/y direction: the hit is the collider under the origin.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { collider = Engine.Pick(origin) };
		}
	}
}
