using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level scene as play/ builds it (Run.Level), played through pointer, button, clicks and frames.
public class LevelTests
{
	static GameObject Player { get { return GameObject.Find("Player"); } }

	static Rigidbody2D Body { get { return Player.GetComponent<Rigidbody2D>(); } }

	// Sets the player down at x, y, at rest (Moving gives it its speed again).
	static void Put(float x, float y)
	{
		Player.transform.position = new Vector3(x, y, 0);
		Body.velocity = Vector2.zero;
	}

	static GameObject Clone(string name)
	{
		return GameObject.Find(name + "(Clone)");
	}

	static List<GameObject> Pieces()
	{
		return Engine.Objects.FindAll(g => g.tag == "Ground" && g.transform.parent == null && g.name.EndsWith("(Clone)"));
	}

	// Children of a piece with the tag (shown: only those whose sprite is on).
	static int Count(GameObject piece, string tag, bool shown)
	{
		int n = 0;
		foreach (Transform t in piece.transform)
			if (t.tag == tag && (!shown || t.GetComponent<SpriteRenderer>().enabled))
				n++;
		return n;
	}

	// A berry or chili of the placed pieces that the generator switched on.
	static GameObject Shown(string tag)
	{
		return Engine.Objects.Find(g => g.tag == tag && g.GetComponent<Collider2D>().enabled);
	}

	// Puts the player on the newest piece each frame, so one more is placed ahead, until done;
	// returns every piece placed: name, x, width, shown berries, berries, shown chilies.
	static List<(string name, float x, float w, int shown, int berries, int chilies)> Walk(Func<GameObject, bool> done)
	{
		var placed = new List<(string, float, float, int, int, int)>();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		Run.Frames(1);
		for (int i = 0; i < 200; i++)
		{
			List<GameObject> pieces = Pieces();
			GameObject last = pieces[pieces.Count - 1];
			foreach (GameObject p in pieces)
				if (seen.Add(p))
					placed.Add((p.name, p.transform.position.x, p.GetComponent<Renderer>().size.x,
						Count(p, "Berry", true), Count(p, "Berry", false), Count(p, "Chili", true)));
			if (done(last))
				break;
			Put(last.transform.position.x, 1);
			Engine.Frame();
		}
		return placed;
	}

	// Sets the player on a shown berry and lets it be collected.
	static GameObject Collect()
	{
		GameObject berry = Shown("Berry");
		Put(berry.transform.position.x, berry.transform.position.y);
		Run.Frames(3);
		return berry;
	}

	// The pause menu's Retry, as a player reaches it.
	static void Retry()
	{
		Engine.Click(GameObject.Find("PauseButton"));
		Engine.Click(GameObject.Find("Retry"));
		Run.Frames(2);
	}

	// Presses Fire1 at x, y and drags by dx, dy a frame for the points given, then releases.
	static void Stroke(float x, float y, int points, float dx = 0.5f, float dy = 0, bool release = true)
	{
		Input.SetButton(true);
		for (int i = 0; i < points; i++)
		{
			Run.Pointer(x + i * dx, y + i * dy);
			Engine.Frame();
		}
		if (release)
		{
			Input.SetButton(false);
			Engine.Frame();
		}
	}

	// Holds the player at x on the ground while the camera comes up (50 frames), then lets it run.
	static void Hold(float x)
	{
		for (int i = 0; i < 50; i++)
		{
			Put(x, 0);
			Run.Frames(1);
		}
		Put(x, 0);
	}

	// Runs frames until done (at most n).
	static void Until(Func<bool> done, int n = 1000)
	{
		for (int i = 0; i < n && !done(); i++)
			Engine.Frame();
	}

	[Fact]
	public void Generator_places_ahead_removes_behind_and_raises_difficulty()
	{
		Run.Level(1);
		Run.Frames(1);
		List<GameObject> first = Pieces();
		Assert.Equal(4, first.Count);
		Assert.Equal("Start(Clone)", first[0].name);
		var placed = Walk(last => last.transform.position.x > 1500);
		Assert.True(first[0] == null);
		Assert.True(Pieces().Count <= 5);
		int chilies = 0, without = 0;
		for (int i = 1; i < placed.Count; i++)
		{
			// edge to edge, 1 to n-1 berries shown
			Assert.Equal((placed[i - 1].w + placed[i].w) / 2, placed[i].x - placed[i - 1].x, 0.001f);
			Assert.InRange(placed[i].shown, 1, placed[i].berries - 1);
			Assert.InRange(placed[i].chilies, 0, 2);
			chilies += placed[i].chilies > 0 ? 1 : 0;
			without += placed[i].chilies == 0 ? 1 : 0;
		}
		Assert.True(chilies > 0 && without > 0);
		// past 500 the pieces are mostly Third ones
		var late = placed.FindAll(p => p.x > 700);
		Assert.True(late.FindAll(p => p.name.StartsWith("Third")).Count > 0.7f * late.Count);
		// the player's x sets the difficulty (200 to 500 holds too few pieces to show it);
		// back below 200 it stays
		foreach ((float x, int day) in new[] { (150f, 2), (250f, 1), (550f, 2) })
		{
			Put(x, 1);
			Run.Frames(1);
			Assert.Equal(day, Difficulty());
		}
	}

	static int Difficulty()
	{
		FieldInfo f = typeof(Generator).GetField("difficulty", BindingFlags.NonPublic | BindingFlags.Instance);
		return (int)f.GetValue(Run.Get<Generator>("Generator"));
	}

	[Fact]
	public void Generator_in_tutorial_keeps_to_first_pieces()
	{
		Run.Level(1);
		Run.Get<Generator>("Generator").OnlyFirstArray = true;
		var placed = Walk(last => last.transform.position.x > 900);
		Assert.All(placed, p => Assert.Matches("^(Start|First)", p.name));
		Assert.Equal(0, Difficulty());
	}

	[Fact]
	public void Background_lays_layers_edge_to_edge_and_drops_the_oldest()
	{
		Run.Level(1);
		Run.Frames(2);
		Assert.Equal(2, Engine.Objects.FindAll(g => g.name == "Layer40(Clone)").Count);
		Run.Frames(30);
		foreach (int w in new[] { 30, 40, 50 })
		{
			List<GameObject> layer = Engine.Objects.FindAll(g => g.name == "Layer" + w + "(Clone)");
			Assert.Equal(20, layer.Count);
			for (int i = 1; i < layer.Count; i++)
				Assert.Equal(w, layer[i].transform.position.x - layer[i - 1].transform.position.x, 0.001f);
		}
		GameObject oldest = Clone("Layer30");
		Put(290, 1);
		Run.Frames(1);
		Assert.False(oldest == null);
		Put(310, 1);
		Run.Frames(1);
		Assert.True(oldest == null);
		// further on, each layer drops its own oldest pieces up to 300 behind the player
		Put(590, 1);
		Run.Frames(30);
		foreach (int w in new[] { 30, 40, 50 })
			Assert.True(Clone("Layer" + w).transform.position.x >= Player.transform.position.x - 300);
	}

	[Fact]
	public void Draw_builds_a_strip_hands_it_over_and_removes_it_after_3s()
	{
		Run.Level(1);
		Run.Frames(10);
		GameObject drawing = GameObject.Find("Drawing");
		float x = Player.transform.position.x;
		// across the sky, then down onto the ground
		Stroke(x + 2, 4, 7, release: false);
		Mesh mesh = drawing.GetComponent<MeshFilter>().mesh;
		Run.Pointer(x + 6, -1);
		Run.Frames(1);
		Assert.Equal(8, CameraPoints.collectedPoints.Count);
		Assert.Same(mesh, drawing.GetComponent<MeshFilter>().mesh);	// refilled, not a new one a frame
		Assert.Equal(12 * 7, mesh.vertices.Length);
		Assert.True(drawing.GetComponent<PolygonCollider2D>().enabled);
		Assert.Equal("pDrawn", drawing.tag);
		// the trailer is on the cursor
		Vector3 trail = Camera.main.WorldToScreenPoint(GameObject.Find("MouseTrailer").transform.position);
		Assert.Equal(Input.mousePosition.x, trail.x, 1f);
		Assert.Equal(Input.mousePosition.y, trail.y, 1f);
		Input.SetButton(false);
		Run.Frames(1);
		Assert.Equal(new List<GameObject> { drawing }, CameraPoints.playerDrawnObjects);
		Assert.NotNull(Clone("Drawing").GetComponent<MeshCreate>());
		Run.Frames(140);
		Assert.False(drawing == null);
		Run.Frames(20);
		Assert.True(drawing == null);
	}

	[Fact]
	public void Draw_skips_short_strokes_and_tagged_objects_and_keeps_three()
	{
		Run.Level(1);
		Run.Frames(10);
		// over the player: no point
		Transform player = Player.transform;
		Input.SetButton(true);
		for (int i = 0; i < 5; i++)
		{
			Run.Pointer(player.position.x + (i % 2 == 0 ? 0.2f : -0.2f), player.position.y);
			Run.Frames(1);
		}
		Assert.Empty(CameraPoints.collectedPoints);
		Input.SetButton(false);
		Run.Frames(1);
		// five points: no mesh
		GameObject shortOne = GameObject.Find("Drawing");
		float x = player.position.x;
		Stroke(x, 3, 5, release: false);
		Assert.Equal(5, CameraPoints.collectedPoints.Count);
		Assert.Null(shortOne.GetComponent<MeshFilter>().mesh);
		Assert.False(shortOne.GetComponent<PolygonCollider2D>().enabled);
		Input.SetButton(false);
		Run.Frames(1);
		// three more strokes: the fourth drawn object removes the oldest
		for (int k = 0; k < 3; k++)
			Stroke(x + 2 * k, 4 + k, 7);
		Run.Frames(1);
		Assert.Equal(3, CameraPoints.playerDrawnObjects.Count);
		Assert.True(shortOne == null);
		// a stroke that turns back under itself keeps every point: only its thin outline is hit
		Stroke(x + 6, 3, 6, 1, release: false);
		Stroke(x + 11.5f, 2, 5, -1, release: false);
		Assert.Equal(11, CameraPoints.collectedPoints.Count);
	}

	[Fact]
	public void Player_lands_grounded_with_dust_and_leaves_the_ground()
	{
		Run.Level(1);
		Run.Frames(1);
		Assert.False(Moving.isGrounded);
		Run.Frames(40);
		Assert.Equal(0, Player.transform.position.y, 0.01f);
		Assert.True(Moving.isGrounded);
		Run.Frames(1);
		Assert.True(GameObject.Find("Dust").GetComponent<ParticleSystem>().enableEmission);
		startRolling.startRoll = true;
		Put(Player.transform.position.x, 10);
		Run.Frames(2);
		Assert.False(Moving.isGrounded);
		Assert.False(startRolling.startRoll);
		Assert.False(GameObject.Find("Dust").GetComponent<ParticleSystem>().enableEmission);
	}

	[Fact]
	public void Boost_from_the_button_and_from_a_chili()
	{
		Run.Level(1);
		Run.Frames(30);
		ParticleSystem fx = GameObject.Find("BoostFx").GetComponent<ParticleSystem>();
		Moving moving = Player.GetComponent<Moving>();
		Engine.Click(GameObject.Find("BoostButton"));
		Run.Frames(1);
		Assert.True(Moving.boostiFx);
		Assert.Equal(moving.speed + moving.boostSpeed, Body.velocity.x, 0.01f);
		Run.Frames(2);
		Assert.True(fx.enableEmission);
		// half a second on, a second boost starts it again: it does not stack
		Run.Frames(23);
		Assert.True(Body.velocity.x < moving.speed + moving.boostSpeed - 2);
		Engine.Click(GameObject.Find("BoostButton"));
		Run.Frames(1);
		Assert.Equal(moving.speed + moving.boostSpeed, Body.velocity.x, 0.01f);
		Run.Frames(30);
		Assert.False(fx.enableEmission);
		Assert.False(Moving.boostiFx);
		// a chili: a stroke drawn across it does not take it; the player meeting it takes one boost, and it is gone
		Walk(last => Shown("Chili") != null);
		GameObject chili = Shown("Chili");
		Vector3 c = chili.transform.position;
		Hold(c.x - 4);
		Stroke(c.x - 3, c.y + 0.45f, 7, 1);
		Assert.False(chili == null);
		Assert.Equal(moving.speed, Body.velocity.x, 0.01f);
		Until(() => chili == null, 50);
		Run.Frames(1);
		Assert.Equal(moving.speed + moving.boostSpeed, Body.velocity.x, 0.01f);
	}

	[Fact]
	public void A_berry_met_counts_once_on_the_score()
	{
		Run.Level(1);
		Run.Frames(1);
		GameObject berry = Collect();
		Assert.True(berry == null);
		Assert.Equal("1", Run.Get<Text>("Score").text);
	}

	[Fact]
	public void Camera_follows_zooms_with_speed_stays_under_the_sky_and_recovers_from_NaN()
	{
		Run.Level(1);
		Camera cam = Camera.main;
		// the player held on the start piece at its running speed 8
		for (int i = 0; i < 150; i++)
		{
			Put(0, 0);
			Run.Frames(1);
		}
		Vector3 p = Player.transform.position;
		Assert.Equal(p.x + 5, cam.transform.position.x, 0.01f);
		Assert.Equal(p.y + 1, cam.transform.position.y, 0.01f);
		Assert.Equal(8, cam.orthographicSize, 0.01f);
		// a ramp drawn ahead carries the player up past 10: the camera stops at maxSky
		Stroke(1.5f, -0.5f, 40, 0.3f, 0.3f);
		Until(() => Player.transform.position.y > 10, 100);
		Run.Frames(10);
		Assert.Equal(10, cam.transform.position.y, 0.001f);
		Body.velocity = new Vector2(30, 0);
		Run.Frames(150);
		Assert.InRange(cam.orthographicSize, 9.9f, 10);
		cam.transform.position = new Vector3(float.NaN, float.NaN, float.NaN);
		Run.Frames(1);
		Assert.Equal(Player.transform.position.x + 5, cam.transform.position.x, 0.5f);
	}

	[Fact]
	public void First_bird_after_5s_is_struck_by_the_player()
	{
		Run.Level(1);
		Run.Frames(245);
		Assert.Null(Clone("Bird"));
		Run.Frames(10);
		GameObject bird = Clone("Bird");
		Assert.Equal(new Vector2(-10, 0), bird.GetComponent<Rigidbody2D>().velocity);
		Put(bird.transform.position.x, bird.transform.position.y);
		Run.Frames(1);
		GameObject lightning = Clone("Lightning");
		Assert.Equal("struck", lightning.GetComponent<Animator>().trigger);
		Assert.InRange(ScreenShake.shake, 0.25f, 0.3f);
		Assert.False(bird.GetComponent<Collider2D>().enabled);
		Run.Frames(1);
		Assert.True(bird.GetComponent<Rigidbody2D>().velocity.x > 0);
		Run.Frames(25);
		Assert.True(lightning == null);
		Assert.Equal(0, ScreenShake.shake);
		Assert.False(bird == null);
		Run.Frames(250);
		Assert.True(bird == null);
	}

	[Fact]
	public void A_komodo_spawns_walks_ends_the_game_and_dies_from_above()
	{
		// the seed spawns one at the first spawner (x 120) as the player runs near
		Run.Level(1);
		Until(() => Clone("Komodo") != null);
		GameObject komodo = Clone("Komodo");
		float kx = komodo.transform.position.x;
		Run.Frames(10);
		Assert.Equal(kx - 1, komodo.transform.position.x, 0.01f);
		// a ramp drawn ahead: the player rolls up it and comes down on the komodo, which goes whole
		Until(() => komodo.transform.position.x - Player.transform.position.x < 27);
		float x = Player.transform.position.x;
		Stroke(x + 4, -0.5f, 9, 1, 3 / 8f);
		Until(() => komodo == null, 200);
		Assert.True(komodo == null);
		Assert.Null(GameObject.Find("KomoDie"));
		Run.Frames(1);
		Assert.False(GameManager.ended);
		Assert.True(GameObject.Find("BoostButton").GetComponent<GUITexture>().enabled);
		Assert.Equal(8, Body.velocity.x, 0.01f);
		// met on the ground it ends the game: the boost button hides
		Run.Level(1);
		Until(() => GameManager.ended, 2000);
		Assert.True(GameManager.ended);
		Run.Frames(1);
		Assert.False(GameObject.Find("BoostButton").GetComponent<GUITexture>().enabled);
		// retry starts the level running
		Retry();
		Assert.False(GameManager.ended);
	}

	[Fact]
	public void Level_end_shows_the_score_board_and_stops_time()
	{
		Run.Level(1);
		Run.Frames(1);
		// one berry in this run of the level (one more before a retry)
		Collect();
		Retry();
		Collect();
		// through the GarbageCollector (x 300) to LevelEnd (x 600)
		Put(300, 0);
		Run.Frames(1);
		Put(600, 0);
		Run.Frames(1);
		Assert.NotNull(GameObject.Find("Aura"));
		Assert.True(Run.Get<Image>("ScoreBoard").enabled);
		Assert.NotNull(GameObject.Find("PauseMenu"));
		Assert.False(Run.Get<Image>("PauseButton").enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("1", Run.Get<Text>("ScoreNumber").text);
	}

	[Fact]
	public void Pause_menu_pauses_retries_goes_home_and_exits()
	{
		Run.Level(1);
		Run.Frames(1);
		GameObject pause = GameObject.Find("PauseButton");
		Engine.Click(pause);
		Assert.NotNull(GameObject.Find("PauseMenu"));
		Assert.True(Run.Get<Image>("Mask").enabled);
		Assert.Equal(0, Time.timeScale);
		Engine.Click(pause);
		Assert.Null(GameObject.Find("PauseMenu"));
		Assert.False(Run.Get<Image>("Mask").enabled);
		Assert.Equal(1, Time.timeScale);
		// retry: the level again, time running
		GameObject player = Player;
		Retry();
		Assert.True(player == null);
		Assert.NotNull(Player);
		Assert.Equal(1, Time.timeScale);
		// exit (the stand-in runs on: the menu is still open)
		Engine.Click(pause);
		Engine.Click(GameObject.Find("Exit"));
		Assert.True(Engine.Quit);
		// main menu: time runs, scene 0 after the fade
		Engine.Click(GameObject.Find("MainMenu"));
		Assert.Equal(1, Time.timeScale);
		Run.Frames(30);
		Assert.Equal(1, Application.loadedLevel);
		Run.Frames(15);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Older_level_buttons_pause_restart_and_go_home()
	{
		Run.Level(2);
		Run.Frames(1);
		GameObject pp = GameObject.Find("PausePlayButton");
		Engine.Click(pp);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("play", pp.GetComponent<GUITexture>().texture.name);
		Engine.Click(pp);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("pause", pp.GetComponent<GUITexture>().texture.name);
		GameObject player = Player;
		Engine.Click(GameObject.Find("RestartButton"));
		Run.Frames(45);
		Assert.True(player == null);
		Assert.Equal(2, Application.loadedLevel);
		Engine.Click(GameObject.Find("MainmenuButton"));
		Run.Frames(30);
		Assert.Equal(2, Application.loadedLevel);
		Run.Frames(15);
		Assert.Equal(0, Application.loadedLevel);
	}

	// A level walked up to its first gap piece (its gap of 4 at its centre), the player held 3.5
	// before the gap's centre: no chili on the way.
	static float Gap()
	{
		Run.Level(1);
		Walk(last => last.name.Contains("Gap"));
		float x = Pieces().Find(p => p.name.Contains("Gap")).transform.position.x;
		Hold(x - 3.5f);
		return x;
	}

	[Fact]
	public void The_player_falls_into_a_gap_unless_a_stroke_bridges_it()
	{
		// boosted as it drops in, it falls at top speed and the pit still takes its Aura
		Gap();
		GameObject aura = GameObject.Find("Aura");
		Until(() => Player.transform.position.y < -0.6f);
		Engine.Click(GameObject.Find("BoostButton"));
		Run.Frames(1);
		Assert.Equal(18, Body.velocity.x, 0.01f);
		Run.Frames(100);
		Assert.True(aura == null);
		// a stroke drawn across the gap below the ground's top carries the player over
		float gap = Gap();
		Stroke(gap - 2.5f, -0.8f, 7, 1);
		Run.Frames(50);
		Assert.True(Player.transform.position.x > gap + 3);
		Assert.Equal(0, Player.transform.position.y, 0.01f);
		Assert.NotNull(GameObject.Find("Aura"));
	}
}
