using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string[] Sprites()
	{
		Transform napit = GameObject.Find("Napit").transform;
		string[] names = new string[4];
		for (int i = 0; i < 4; i++)
			names[i] = napit.GetChild(i).GetComponent<SpriteRenderer>().sprite.name;
		return names;
	}

	static void Tap(float x, float y)
	{
		Run.Pointer(x, y);
		Input.SetButton(true);
		Run.Frames(1);
		Input.SetButton(false);
	}

	// First launch saves 2 open levels; a restart reads the saved count back.
	[Fact]
	public void LaunchSavesAndRestartLoadsProgress()
	{
		Run.Menu();
		string file = File.ReadAllText(Run.Prefs);
		Assert.Contains("openedLevels\t2", file);
		Assert.Contains("firstLaunch\t1", file);
		Assert.Equal(new[] { "open", "open", "closed", "closed" }, Sprites());
		Assert.True(GM.instance.menuCanvas.gameObject.activeSelf);
		Assert.False(GM.instance.gameCanvas.gameObject.activeSelf);

		GM.instance.OpenNextLevelAndSave();
		Run.Menu(keepPrefs: true);
		Assert.Equal(3, GM.instance.openedLevels);
		Assert.Equal(new[] { "open", "open", "open", "closed" }, Sprites());
		GM.instance.SavePrefs();	// saves the progress as it is
		Assert.Contains("openedLevels\t3", File.ReadAllText(Run.Prefs));
	}

	// Delete wipes the prefs and skips the rest of Awake (no first-launch save).
	[Fact]
	public void DeleteWipesPrefs()
	{
		Run.Menu();
		Run.Menu(delete: true, keepPrefs: true);
		Assert.False(PlayerPrefs.HasKey("firstLaunch"));
		Assert.False(PlayerPrefs.HasKey("openedLevels"));
		Assert.Equal(2, GM.instance.openedLevels);	// the inspector's, not loaded
	}

	// The camera fits the map's width; drags scroll it, speed and height clamped.
	[Fact]
	public void CameraScrollsWithinLimits()
	{
		Run.Menu();
		Camera cam = Camera.main;
		CameraMover mover = cam.GetComponent<CameraMover>();
		Assert.Equal(20f * 1080 / 1920 * 0.5f, cam.orthographicSize, 3);

		Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, 1000) });
		Run.Frames(1);
		Assert.Equal(10 * 0.02f, cam.transform.position.y, 3);	// clamped speed, one frame
		Assert.Equal(10 * Mathf.Pow(0.1f, 0.02f), mover.velocity.y, 3);	// friction

		foreach (int dy in new[] { 1000, -1000 })
		{
			for (int i = 0; i < 80; i++)
			{
				Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, dy) });
				Run.Frames(1);
			}
			Assert.Equal(Math.Sign(dy) * 5.9f, cam.transform.position.y, 3);
			Assert.Equal(0, mover.velocity.y);
		}
	}

	// A tap on an open node clicks it, plays the sound and loads the level after the fade.
	[Fact]
	public void TapOnLevelNodeLoadsIt()
	{
		Run.Menu();
		Tap(0, -4);	// Level1
		Assert.Equal("click", Run.Get<Animator>("Level1").trigger);
		Assert.Equal("LevelSelectSound", SoundManager.instance.effects.clip.name);
		Assert.True(SoundManager.instance.effects.isPlaying);
		Run.Frames(30);
		Assert.Equal(0, Application.loadedLevel);	// still fading
		Run.Frames(15);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Player"));
	}

	// A node above openedLevels (2) only logs; nothing loads.
	[Fact]
	public void LockedLevelLoadsNothing()
	{
		Run.Menu();
		string log = Run.Log(() => { Tap(0, 2); Run.Frames(60); });	// Level3
		Assert.Contains("cant progress yet", log);
		Assert.Equal(0, Application.loadedLevel);
	}

	// The menu's music button and the pause menu's mute both toggle the music.
	[Fact]
	public void MusicButtonsToggleMusic()
	{
		Run.Menu();
		AudioSource music = SoundManager.instance.music;
		Engine.Click(GameObject.Find("MusicButton"));
		Assert.True(music.mute);
		Engine.Click(GameObject.Find("MusicButton"));
		Assert.False(music.mute);

		Engine.LoadLevel(1);	// as after a tap on a level
		Engine.Click(GameObject.Find("PauseButton"));
		Engine.Click(GameObject.Find("Mute"));
		Assert.True(music.mute);
	}

	// The older GUI of the menu.
	[Fact]
	public void OldGuiButtons()
	{
		Run.Menu();
		StringWriter errors = new StringWriter();
		TextWriter old = Console.Error;
		Console.SetError(errors);
		try { Run.Frames(10); }	// every OnGUI pass (ConsoleNamedKeyBugFix) runs clean
		finally { Console.SetError(old); }
		Assert.Equal("", errors.ToString());

		Assert.Equal(0.1f, GameObject.Find("Background").transform.position.x, 3);	// 10 frames * 0.01
		Vector3 scale = GameObject.Find("GUIScale").transform.localScale;
		Assert.Equal(0.1f, scale.x, 3);
		Assert.Equal(1920f / 1080 * 0.1f, scale.y, 3);
		Assert.Equal(45, Run.Get<GUIText>("Title").fontSize);	// 20 * 1080 / 480

		GameObject sheet = GameObject.Find("ScoreSheet");
		foreach (bool shown in new[] { true, false })
		{
			Engine.Click(GameObject.Find("HighScoresButton"));
			Assert.Equal(shown, sheet.GetComponent<GUITexture>().enabled);
			foreach (GUIText t in sheet.transform.GetComponentsInChildren<GUIText>())
				Assert.Equal(shown, t.enabled);
		}

		string log = Run.Log(() =>
		{
			Engine.Click(GameObject.Find("FacebookButton"));
			Engine.Click(GameObject.Find("TwitterButton"));
		});
		Assert.Contains("OpenURL https://www.facebook.com/examplestudio?fref=ts", log);
		Assert.Contains("OpenURL https://twitter.com/Example_Studio", log);

		Engine.Click(GameObject.Find("PlayButton"));
		Run.Frames(45);
		Assert.Equal(1, Application.loadedLevel);
	}

	// HideLevels / ShowLevels switch the level sprites.
	[Fact]
	public void HideAndShowLevels()
	{
		Run.Menu();
		foreach (bool shown in new[] { false, true })
		{
			if (shown) GM.instance.ShowLevels(); else GM.instance.HideLevels();
			foreach (Transform node in GameObject.Find("Napit").transform)
				Assert.Equal(shown, node.GetComponent<SpriteRenderer>().enabled);
		}
	}

	// Explode hides the box and pushes each child body away from the epicenter.
	[Fact]
	public void BoxExplosionPushesPiecesAway()
	{
		Run.Menu();
		GameObject box = new GameObject("Box");
		GameObject center = new GameObject("Epicenter");
		center.transform.parent = box.transform;
		Rigidbody2D[] pieces = new Rigidbody2D[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject piece = new GameObject("Piece");
			piece.transform.parent = box.transform;
			piece.transform.localPosition = new Vector3(i * 4 - 2, 0, 0);
			pieces[i] = piece.AddComponent<Rigidbody2D>();
			pieces[i].isKinematic = true;
		}
		BoxExplosion ex = box.AddComponent<BoxExplosion>();
		ex.box = box.AddComponent<SpriteRenderer>();
		ex.epicenter = center.transform;

		ex.Explode();
		Run.Frames(1);
		Assert.False(ex.box.enabled);
		Assert.True(pieces[0].velocity.x < 0);
		Assert.True(pieces[1].velocity.x > 0);
	}

	// LambdaComparer sorts by the delegate; a new segment description has its defaults.
	[Fact]
	public void FerrHelpers()
	{
		List<int> list = new List<int> { 1, 3, 2 };
		list.Sort(new Ferr.LambdaComparer<int>((a, b) => b - a));
		Assert.Equal(new[] { 3, 2, 1 }, list);

		Ferr2DT_SegmentDescription d = new Ferr2DT_SegmentDescription();
		Rect r = Assert.Single(d.body);
		Assert.Equal(new[] { 0f, 0f, 50f, 50f }, new[] { r.x, r.y, r.width, r.height });
		Assert.Equal(Ferr2DT_TerrainDirection.Top, d.applyTo);
	}

	// Loading the menu again keeps the first GM; the second destroys itself.
	[Fact]
	public void SecondGMDestroysItself()
	{
		Run.Menu();
		GM first = GM.instance;
		Engine.LoadLevel(0);
		Assert.Single(Engine.Objects.FindAll(g => g.name == "GM"));
		Assert.Same(first, GM.instance);
	}
}
