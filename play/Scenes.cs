/*
 * Builds each scene in code. Register maps scene 0 to Menu and scenes 1 to 4 to Level, and the
 * engine runs the mapped builder during a load. Small helpers create objects with local positions,
 * tags, box colliders and placeholder sprites or textures that carry only a name. Piece, Layer and
 * Drawing build templates, and Engine.Prefab removes their trees from the scene list so they serve
 * only as sources for copies. Script fields are set straight after AddComponent; this works
 * because the engine wakes scripts only after the builder returns, so Awake and Start already see
 * the values.
 */
using UnityEngine;
using UnityEngine.UI;

// What the engine would load from the scene files: the objects with the scripts of src/ on them,
// fields set as in the inspector. Art is blank: named placeholders, sized through Renderer.size.
public static class Scenes
{
	public static bool delete;	// ticks GM.delete, as the inspector would (start option --delete)

	public static void Register()
	{
		// All four levels share one builder and are therefore built identically.
		Engine.Scenes[0] = Menu;
		for (int i = 1; i <= 4; i++)
			Engine.Scenes[i] = Level;
	}

	/// <summary>
	/// The position is set after parenting, so x and y are relative to the parent when one is
	/// given. A null tag leaves the default tag in place.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
			go.tag = tag;
		return go;
	}

	/// <summary>
	/// The collider is solid by default; with trigger set it only reports overlaps and is never
	/// landed on.
	/// </summary>
	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The size is in world units and is multiplied by the object's lossy scale when the renderer's
	/// bounds are computed.
	/// </summary>
	static SpriteRenderer Art(GameObject go, string sprite, float w, float h)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite { name = sprite };
		r.size = new Vector2(w, h);
		return r;
	}

	static Texture2D Tex(string name)
	{
		// The 1-by-1 size is not used; only the name appears when the scene is listed.
		return new Texture2D(1, 1) { name = name };
	}

	static GameObject Gui(string name, string texture)
	{
		GameObject go = Obj(name);
		go.AddComponent<GUITexture>().texture = Tex(texture);
		return go;
	}

	/// <summary>
	/// With a null parent the button becomes a root. The Button is returned so callers can attach
	/// more components to its object.
	/// </summary>
	static Button Btn(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>().sprite = new Sprite { name = name };
		return go.AddComponent<Button>();
	}

	// Scene 0: the menu with the level map.
	static void Menu()
	{
		Sprite open = new Sprite { name = "open" }, closed = new Sprite { name = "closed" };
		GameObject gmo = Obj("GM");
		GM gm = gmo.AddComponent<GM>();
		gm.open = open;
		gm.closed = closed;
		gm.delete = delete;
		gm.openedLevels = 2;	// the starting progress that the first launch saves
		gmo.AddComponent<Fading>().fadeOutTexture = Tex("fadeOut");
		gm.menuCanvas = Obj("MenuCanvas", gmo).AddComponent<Canvas>();
		GameObject game = Obj("GameCanvas", gmo);
		gm.gameCanvas = game.AddComponent<Canvas>();
		// GM.ButtonSetup reads the game canvas by child index
		Obj("Mask", game).AddComponent<Image>().sprite = new Sprite { name = "mask" };
		// Mask is child 0, so this is child 1, followed by Energy 2, Score 3, ScoreBoard 4 and
		// PauseMenu 5. Inserting or reordering children here shifts those indexes.
		Btn("PauseButton", game).gameObject.AddComponent<ClickListenerInit>();
		Obj("Energy", game).AddComponent<Image>().sprite = new Sprite { name = "energy" };
		Obj("Score", game).AddComponent<Text>().text = "0";
		GameObject board = Obj("ScoreBoard", game);
		board.AddComponent<Image>().sprite = new Sprite { name = "scoreBoard" };
		Obj("ScoreNumber", board).AddComponent<Text>().text = "0";
		GameObject pause = Obj("PauseMenu", game);
		foreach (string n in new[] { "MainMenu", "Mute", "Retry", "Exit" })
			Btn(n, pause);

		// SoundManager.Awake keeps the first instance across loads and destroys the copy that a
		// later return to the menu builds here.
		GameObject so = Obj("SoundManager");
		SoundManager sm = so.AddComponent<SoundManager>();
		sm.music = so.AddComponent<AudioSource>();
		sm.effects = so.AddComponent<AudioSource>();
		// Clips are indexed by Enums.Sounds, so LevelSelectSound must stay at index 0.
		sm.sounds = new[] { new AudioClip { name = "LevelSelectSound" } };
		sm.music.clip = new AudioClip { name = "MenuMusic" };
		// Music is marked as playing already while the menu is being built.
		sm.music.Play();

		GameObject napit = Obj("Napit");
		for (int i = 1; i <= 4; i++)
		{
			// The y position is 3i - 7, which puts Level1 to Level4 at -4, -1, 2 and 5. Each tag
			// is the level number as text, for example "3".
			GameObject node = Obj("Level" + i, napit, 0, 3 * i - 7, i.ToString());
			// The placeholder sprite is replaced by the same closed Sprite object that GM holds.
			Art(node, "closed", 2, 2).sprite = closed;
			Box(node, 2, 2);
			node.AddComponent<Animator>();
		}
		Btn("MusicButton", null);	// not under GM: MapSetup finds it by name

		// The map is 20 by 30 units, and CameraMover receives this renderer as its map.
		SpriteRenderer map = Art(Obj("Map"), "map", 20, 30);
		GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		CameraMover mover = cam.AddComponent<CameraMover>();
		mover.map = map;
		mover.speed = 0.05f;
		mover.friction = 0.1f;

		// older GUI
		Gui("PlayButton", "play").AddComponent<PlayButton>();
		GameObject sheet = Gui("ScoreSheet", "scoreSheet");
		// The score sheet and both of its lines start disabled.
		sheet.GetComponent<GUITexture>().enabled = false;
		for (int i = 1; i <= 2; i++)
		{
			GUIText t = Obj("ScoreLine" + i, sheet).AddComponent<GUIText>();
			t.text = "player" + i + " 0";
			t.enabled = false;
		}
		Gui("HighScoresButton", "highScores").AddComponent<HighScoresButton>().scoreSheet = sheet.transform;
		Gui("FacebookButton", "facebook").AddComponent<FacebookButton>();
		Gui("TwitterButton", "twitter").AddComponent<TwitterButton>();
		GameObject bg = Obj("Background");
		Art(bg, "menuBackground", 20, 30);
		bg.AddComponent<MainMenuMove>().speed = 0.01f;
		GameObject title = Obj("Title");
		title.AddComponent<GUIText>().text = "Title";
		title.AddComponent<GuiTextFontScale>().FontSize = 20;
		Obj("GUIScale").AddComponent<GUIAspectRatioScale>();
		Obj("ConsoleFix").AddComponent<ConsoleNamedKeyBugFix>();
	}

	// A ground piece of width w (root y 0 = Generator.Location's height), with n berries and,
	// when n > 0, two chilies between them; a gap piece has two Ground children around a gap of 4.
	static Transform Piece(string name, float w, int n, bool gap)
	{
		// For a gap piece with w 20, side is 8. The two Ground boxes are centred at -6 and 6,
		// covering -10 to -2 and 2 to 10, which leaves the gap from -2 to 2.
		GameObject root = Obj(name, null, 0, 0, "Ground");
		Art(root, "ground", w, 1);
		if (gap)
		{
			float side = (w - 4) / 2;
			Box(Obj("Ground", root, -2 - side / 2, 0, "Ground"), side, 1);
			Box(Obj("Ground", root, 2 + side / 2, 0, "Ground"), side, 1);
			// 6 below, 2w from the gap on: a falling player keeps its forward speed, at the top (18) about 20 over the fall
			Box(Obj("Hole", root, w - 2, -6), 2 * w, 1, true).gameObject.AddComponent<DestroyPlayer>();
		}
		else
			Box(root, w, 1);
		for (int i = 0; i < n; i++)
		{
			// Berries sit at equal spacing 1.5 above the root. With w 20 and n 4 they are at -7.5,
			// -2.5, 2.5 and 7.5.
			GameObject berry = Obj("Berry", root, -w / 2 + (i + 0.5f) * w / n, 1.5f, "Berry");
			Art(berry, "berry", 1, 1);
			Box(berry, 1, 1, true);
		}
		for (int i = 0; i < 2 && n > 0; i++)
		{
			// Chilies sit at -w/2 + (2i+1)w/n. With w 20 and n 4 that gives -5 and 5, each between
			// two berries. With w 30 and n 5 it gives -9 and 3.
			GameObject chili = Obj("Chili", root, -w / 2 + (2 * i + 1) * w / n, 1.5f, "Chili");
			Art(chili, "chili", 1, 1);
			Box(chili, 1, 1, true);
			chili.AddComponent<CrystalBoost>();
		}
		// The template's tree is marked as a prefab and leaves the object list, so it is never
		// woken, updated or collided; only its copies take part.
		return Engine.Prefab(root).transform;
	}

	static Transform Layer(float w)
	{
		GameObject layer = Obj("Layer" + w);
		// Each layer is named after its width, such as "Layer30", and is 8 units high.
		Art(layer, "layer" + w, w, 8);
		return Engine.Prefab(layer).transform;
	}

	static GameObject Drawing()
	{
		// The renderer and outline start disabled. MeshCreate receives the outline collider. The
		// builder is called twice: once for a drawing in the scene and once for objectCreator's
		// template.
		GameObject d = Obj("Drawing", null, 0, 0, "pDrawn");
		d.AddComponent<MeshFilter>();
		d.AddComponent<MeshRenderer>().enabled = false;
		PolygonCollider2D outline = d.AddComponent<PolygonCollider2D>();
		outline.enabled = false;
		outline.isTrigger = false;
		d.AddComponent<MeshCreate>().collideri = outline;
		d.AddComponent<SelfDestruct>();
		return d;
	}

	// Scenes 1 to 4: a level.
	static void Level()
	{
		GameObject gmo = Obj("GameManager");
		gmo.AddComponent<GameManager>();
		gmo.AddComponent<Fading>().fadeOutTexture = Tex("fadeOut");

		GameObject player = Obj("Player", null, 0, 1, "Player");
		Art(player, "player", 1, 1);
		Rigidbody2D body = player.AddComponent<Rigidbody2D>();
		// A non-kinematic body gets gravity, so the contact step can stand the player on ground
		// tops.
		body.isKinematic = false;
		Box(player, 1, 1);
		player.AddComponent<Moving>();
		// The Aura has no body of its own, so it uses the player's. Its trigger hits are therefore
		// also sent to the Player object, and the player can meet one berry with two colliders.
		Box(Obj("Aura", player, 0, 0, "Aura"), 0.8f, 0.8f, true);

		GameObject checker = Obj("GroundChecker", null, 0, 0.4f);
		// The checker is a separate root, not a child of the player; it gets the player's
		// transform and an offset instead.
		GroundChecker gc = checker.AddComponent<GroundChecker>();
		gc.player = player.transform;
		gc.offSet = 0.6f;
		Box(checker, 0.8f, 0.3f, true);
		checker.AddComponent<Rigidbody2D>().isKinematic = true;	// its trigger hears the ground

		GameObject dust = Obj("Dust");
		dust.AddComponent<GroundLandingEffect>().particleSystem = dust.AddComponent<ParticleSystem>();
		GameObject fx = Obj("BoostFx");
		BoostEffectScript boostFx = fx.AddComponent<BoostEffectScript>();
		boostFx.myParticle = fx.AddComponent<ParticleSystem>();
		boostFx.timerLimit = 1;

		GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		CameraSpeedToSize follow = cam.AddComponent<CameraSpeedToSize>();
		follow.player = body;
		follow.target = player.transform;
		follow.playerPlusX = 5;
		follow.playerPlusY = 1;
		follow.minCam = 5;
		follow.maxCam = 10;
		follow.maxSky = 10;
		follow.smoothTimeCameraFollow = 0.2f;
		follow.smoothTimeCameraSize = 0.5f;
		cam.AddComponent<ScreenShake>();

		CameraPoints points = Obj("CameraPoints").AddComponent<CameraPoints>();
		points.distance = 10;
		points.drawtime = 2;
		Drawing();
		// objectCreator copies this template each time a new stroke is needed.
		Obj("ObjectCreator").AddComponent<objectCreator>().drawingObject = Engine.Prefab(Drawing());
		Obj("MouseTrailer").AddComponent<MouseTrailer>();

		Generator gen = Obj("Generator").AddComponent<Generator>();
		gen.Location = new Vector3(0, -1, 0);
		gen.Player = player.transform;
		// The starting piece is 20 wide and has no berries or chilies, because n is 0.
		gen.AlkuPala = Piece("Start", 20, 0, false);
		gen.DistanceToFirst = 60;
		gen.DistanceToLast = 40;
		// Each stage gets two pieces to choose from; the Second and Third stages each include one
		// gap piece.
		gen.First = new[] { Piece("First20", 20, 4, false), Piece("First30", 30, 5, false) };
		gen.Second = new[] { Piece("Second25", 25, 4, false), Piece("SecondGap20", 20, 4, true) };
		gen.Third = new[] { Piece("ThirdGap30", 30, 5, true), Piece("Third35", 35, 5, false) };
		gen.OnlyFirstArray = false;

		BackgroundGeneration bg = Obj("Background").AddComponent<BackgroundGeneration>();
		bg.layerOne = Layer(30);
		bg.layerTwo = Layer(40);
		bg.layerThree = Layer(50);
		// All three layers start at z 5 and are stacked higher with each layer, from y 4 to y 8.
		bg.layerOneStart = new Vector3(0, 4, 5);
		bg.layerTwoStart = new Vector3(0, 6, 5);
		bg.layerThreeStart = new Vector3(0, 8, 5);

		GameObject lightning = Obj("Lightning");
		Art(lightning, "lightning", 1, 3);
		lightning.AddComponent<Animator>();
		GameObject bird = Obj("Bird");
		Art(bird, "bird", 1, 1);
		BirdLogic logic = bird.AddComponent<BirdLogic>();
		// Lightning becomes a template, so the scene itself shows none until a copy is made.
		logic.Lightning = Engine.Prefab(lightning);
		logic.anim = bird.AddComponent<Animator>();
		logic.YposOffset = 1;
		bird.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(bird, 1, 1, true);
		BirdSpawner birds = Obj("BirdSpawner").AddComponent<BirdSpawner>();
		birds.bird = Engine.Prefab(bird);
		birds.distanceToSpawnX = 30;
		birds.min = 0;
		birds.max = 2;
		birds.birdsToSpawn = 3;

		GameObject komo = Obj("Komodo");
		komo.AddComponent<Komodo>().distance = 1;
		Art(komo, "komodo", 2, 1);
		Box(komo, 2, 1, true);
		// The KomoDie child is a thin trigger 0.7 above the komodo's centre, separate from the
		// komodo's own trigger box.
		GameObject die = Obj("KomoDie", komo, 0, 0.7f);
		die.AddComponent<KomoDie>();
		Box(die, 2, 0.4f, true);
		GameObject komodo = Engine.Prefab(komo);
		// The three spawners share one komodo template and stand at x 120, 260 and 420, ahead of
		// the level end at 600.
		foreach (float x in new[] { 120f, 260f, 420f })
			Obj("EnemySpawner", null, x, 0).AddComponent<EnemySpawner>().komodo = komodo;

		GameObject end = Obj("LevelEnd", null, 600, 0);
		end.AddComponent<LevelEnd>();
		// The level end is a trigger 20 units tall, so the player meets it at any height near the
		// ground.
		Box(end, 2, 20, true);
		GameObject garbage = Obj("GarbageCollector", null, 300, 0);
		garbage.AddComponent<GarbageCollector>();
		Box(garbage, 2, 20, true);

		// older GUI
		BoostButton bb = Gui("BoostButton", "buttonUp").AddComponent<BoostButton>();
		// This is the texture Gui just created for the button, so buttonUp and the shown texture
		// are the same object.
		bb.buttonUp = (Texture2D)bb.GetComponent<GUITexture>().texture;
		bb.buttonDown = Tex("buttonDown");
		PausePlayButton pp = Gui("PausePlayButton", "pause").AddComponent<PausePlayButton>();
		pp.pause = (Texture2D)pp.GetComponent<GUITexture>().texture;
		pp.play = Tex("play");
		Gui("MainmenuButton", "mainMenu").AddComponent<MainmenuButton>();
		Gui("RestartButton", "restart").AddComponent<RestartButton>();
	}
}
