/*
 * Drives the game from standard input, one command per line. It first resets the engine, registers
 * the scene builders and loads scene 0. Each command then steps frames, sets or presses the
 * simulated mouse, adds a drag touch, clicks a named object, or prints the active hierarchy
 * through List and the recursive Show. The loop ends on "quit", at the end of input, or once
 * Engine.Quit is set. Application.Quit is called afterwards only if Engine.Quit was not already
 * set.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The start: loads the menu and plays the game from typed commands, one a line.
static class Program
{
	static void Main(string[] args)
	{
		// This makes number-to-text conversions elsewhere in the game also use '.' as the decimal
		// separator, not only those in Num and N.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The flag is only stored here; Scenes.Menu copies it into GM.delete each time the menu is
		// built.
		Scenes.delete = Array.IndexOf(args, "--delete") >= 0;
		// Reset has to run before any scene is built, because it clears the object list, time,
		// input, the random seed and the prefs path.
		Engine.Reset("PlayerPrefs.txt");
		Scenes.Register();
		Engine.LoadLevel(0);
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			// Runs of spaces collapse, so an empty or blank line yields no words and is skipped.
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0)
				continue;
			// For a one-word line the count is 0 and name is "". Otherwise "click Main Camera"
			// gives the name "Main Camera".
			string name = string.Join(" ", a, 1, a.Length - 1);
			float x = 0, y = 0;
			// This is true only when exactly two numbers follow the command; y is parsed only if x
			// parsed. A line such as "mouse 1" falls through to the help text.
			bool xy = a.Length == 3 && Num(a[1], out x) && Num(a[2], out y);
			if (a[0] == "quit")
				break;
			else if (a[0] == "frames" && a.Length == 2 && int.TryParse(a[1], out int n))
				for (; n > 0 && !Engine.Quit; n--)
					Engine.Frame();
			else if (a[0] == "mouse" && xy && Camera.main != null)
				Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
			else if (a[0] == "down" || a[0] == "up")
				Input.SetButton(a[0] == "down");
			else if (a[0] == "drag" && xy)
			{
				// One frame is run at once so that scripts see the drag within this same command.
				Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(x, y) });
				Engine.Frame();
			}
			else if (a[0] == "click" && name != "")
			{
				GameObject go = GameObject.Find(name);
				if (go == null)
					Console.WriteLine("no active object named " + name);
				else
					Engine.Click(go);
			}
			else if (a[0] == "list")
				List(name == "" ? null : name);
			else
				Console.WriteLine("commands: frames N | mouse X Y | down | up | drag DX DY | click NAME | list [NAME] | quit");
		}
		// If a script already quit during a frame, Engine.Quit is set and the loop has stopped, so
		// there is no second quit.
		if (!Engine.Quit)
			Application.Quit();
	}

	static bool Num(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	static string N(float f)
	{
		// For example, 5 prints as "5.00" and 0.1 as "0.10".
		return f.ToString("0.00", CultureInfo.InvariantCulture);
	}

	static string V(Vector2 v)
	{
		return " (" + N(v.x) + ", " + N(v.y) + ")";
	}

	static string On(bool on, UnityEngine.Object art = null)
	{
		// For example, an enabled renderer whose sprite is named "closed" gives " on closed"; with
		// no art, only " on" or " off".
		return (on ? " on" : " off") + (art != null ? " " + art.name : "");
	}

	// The scene as the screen would show it; with a name, only the objects so named (and children).
	static void List(string name)
	{
		Console.WriteLine("level " + Application.loadedLevel + " timeScale " + N(Time.timeScale));
		// The list is copied because showing objects cannot change it, but it is kept consistent
		// with the other engine loops. Without a name only roots are listed; with a name, any
		// object so named is listed, child or root.
		foreach (GameObject go in Engine.Objects.ToArray())
			if (go.activeInHierarchy && (name == null ? go.transform.parent == null : go.name == name))
				Show(go.transform, "");
	}

	static void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		// Roots were already filtered by activeInHierarchy; this check prunes inactive children
		// and everything below them.
		if (!go.activeSelf)
			return;
		StringBuilder s = new StringBuilder(indent + go.name + V(t.position));
		if (go.tag != "Untagged")
			s.Append(" #" + go.tag);
		// Scale is printed only when it differs from 1 on x or y.
		if (t.localScale.x != 1 || t.localScale.y != 1)
			s.Append(" scale" + V(t.localScale));
		Text text = go.GetComponent<Text>();
		if (text != null)
			s.Append(" text \"" + text.text + "\"");
		Renderer r = go.GetComponent<Renderer>();
		// Only a SpriteRenderer contributes a sprite name; a MeshRenderer passes null and shows
		// just on or off.
		if (r != null)
			s.Append(" renderer" + On(r.enabled, (r as SpriteRenderer)?.sprite));
		Image image = go.GetComponent<Image>();
		if (image != null)
			s.Append(" image" + On(image.enabled, image.sprite));
		Button button = go.GetComponent<Button>();
		// Enabled buttons add nothing; only a disabled one is marked.
		if (button != null && !button.enabled)
			s.Append(" button off");
		GUITexture gt = go.GetComponent<GUITexture>();
		if (gt != null)
			s.Append(" guitexture" + On(gt.enabled, gt.texture));
		GUIText gtext = go.GetComponent<GUIText>();
		if (gtext != null)
			s.Append(" guitext" + On(gtext.enabled) + " \"" + gtext.text + "\" size " + gtext.fontSize);
		MeshFilter mf = go.GetComponent<MeshFilter>();
		if (mf != null && mf.mesh != null)
			s.Append(" mesh " + mf.mesh.vertices.Length + " vertices");
		// Each collider adds at most one token. A disabled collider shows "collider off", an
		// enabled polygon shows its point count, and an enabled box adds nothing.
		foreach (Collider2D c in go.GetComponents<Collider2D>())
			if (!c.enabled)
				s.Append(" collider off");
			else if (c is PolygonCollider2D pc)
				s.Append(" outline " + pc.points.Length + " points");
		ParticleSystem ps = go.GetComponent<ParticleSystem>();
		if (ps != null)
			s.Append(" emission" + On(ps.enableEmission));
		Camera cam = go.GetComponent<Camera>();
		if (cam != null)
			s.Append(" size " + N(cam.orthographicSize));
		Rigidbody2D body = go.GetComponent<Rigidbody2D>();
		if (body != null)
			s.Append(" velocity" + V(body.velocity));
		Animator anim = go.GetComponent<Animator>();
		if (anim != null && !string.IsNullOrEmpty(anim.trigger))
			s.Append(" trigger " + anim.trigger);
		foreach (AudioSource audio in go.GetComponents<AudioSource>())
		{
			// The SoundManager's music source is shown as on or off through its mute flag; every
			// other AudioSource is treated as a sound effect.
			bool music = SoundManager.instance != null && audio == SoundManager.instance.music;
			s.Append(music ? " music" + On(!audio.mute) : " sound" + (audio.mute ? " muted" : ""));
			if (audio.clip != null)
				s.Append(" (" + audio.clip.name + (audio.isPlaying ? " playing)" : ")"));
		}
		Fading fade = go.GetComponent<Fading>();
		if (fade != null)
			s.Append(" fade " + N(fade.alpha));
		Console.WriteLine(s);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ");
	}
}
