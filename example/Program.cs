// The start: a short host that does the Unity engine's part for the scripts in src/, and no more. It
// builds each scene that the scripts load, in code, wired as the scenes would wire them, runs the
// frames, and turns typed commands into button presses and collisions. Art and sounds are blank
// placeholders with names.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public static void Main(string[] args)
	{
		// Float parsing in "wait" and the "0.##" positions in "show" then use a dot, whatever the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// With no argument the run opens at level select; "Level1", "Level2" and "Shop" are the
		// other names Build makes objects for.
		Load(args.Length > 0 ? args[0] : "Levels");
		// Reads commands until standard input ends; each one goes through Run, which ends its own
		// frame.
		for (string line; (line = Console.ReadLine()) != null; )
			Run(line);
	}

	public static void Load(string scene)
	{
		// The builder is set before the load because EndFrame, not LoadScene, calls it to make the
		// scene's objects.
		SceneManager.builder = Build;
		SceneManager.LoadScene(scene);
		// Ending a frame at once builds the pending scene and runs every script's Start before the
		// first command, with no time passing.
		Engine.EndFrame();
	}

	/// <summary>
	/// "OBJECT METHOD" presses a button, "wait SECONDS" runs frames, "hit OBJECT" collides the oldest
	/// live shot with OBJECT, "show" prints the active objects.
	/// </summary>
	public static void Run(string command)
	{
		// Runs of spaces collapse, so "wait  1" reads as "wait 1"; a blank line does nothing.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string rest = string.Join(" ", words.Skip(1));
		// "wait" turns seconds into whole frames of Time.deltaTime: 1 second gives 50 steps, 0.2
		// gives 10, and anything under half a frame gives none.
		if (words[0] == "wait")
			for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--)
				Engine.Step();
		else if (words[0] == "show")
			foreach (GameObject o in Engine.objects.Where(o => o.active))
				Console.WriteLine(Describe(o));
		else if (words[0] == "hit")
		{
			// Prefabs are kept out of Engine.objects, so the first object with a
			// BulletColisionScript is the earliest clone still there; this search does not look at
			// active.
			GameObject shot = Engine.objects.FirstOrDefault(o => o.GetComponent<BulletColisionScript>() != null);
			// GameObject.Find skips inactive objects, so a hidden target reads as not in the
			// scene.
			GameObject target = GameObject.Find(rest);
			if (shot == null)
				Console.WriteLine("no shot is alive");
			else if (target == null)
				Console.WriteLine(rest + " is not in the scene");
			else
				shot.SendMessage("OnCollisionEnter2D", new Collision2D(target));
		}
		else
		{
			// Every word but the last is the object's name, so names with spaces such as "Main
			// Camera" work; the last word is the method.
			string name = string.Join(" ", words.Take(words.Length - 1));
			GameObject target = GameObject.Find(name);
			if (target == null)
				Console.WriteLine(name + " is not in the scene");
			else
				target.SendMessage(words[words.Length - 1]);
		}
		// Applies at once any scene load the command asked for and any destroy already due,
		// without advancing time.
		Engine.EndFrame();
	}

	static string Describe(GameObject o)
	{
		string line = o.name + " (" + o.transform.position.x.ToString("0.##") + ", " + o.transform.position.y.ToString("0.##") + ")";
		Text text = o.GetComponent<Text>();
		Button button = o.GetComponent<Button>();
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
		if (text != null)
			line += " \"" + text.text + "\"";
		if (button != null)
			line += button.interactable ? " on" : " off";
		if (sprite != null && sprite.sprite != null)
			line += " " + sprite.sprite.name;
		// An object is marked hidden when any of its Renderer or Text behaviours is disabled.
		if (o.components.OfType<Behaviour>().Any(c => (c is Renderer || c is Text) && !c.enabled))
			line += " hidden";
		return line;
	}

	static void Build(string scene)
	{
		// Printed for every load, even of a name Build has no branch for, which then leaves an
		// empty scene.
		Console.WriteLine("Scene " + scene);
		if (scene == "Levels")
			Levels();
		else if (scene == "Shop")
			Shop();
		else if (scene == "Level1" || scene == "Level2")
			Level(scene[5] - '0');
	}

	static void Level(int level)
	{
		// Controller already holds the ScenesManangerScript fetched below; the score script joins
		// it on the same object.
		GameObject game = Controller();
		ScoreBehaviourScript score = game.AddComponent<ScoreBehaviourScript>();
		score.level = level;
		score.coinsMultiplayer = 2;
		score.coinsTextStrings = "COINS: ";
		score.Score = Label("Score");
		score.Score2 = Label("Score2");
		score.BestScore = Label("BestScore");
		score.BestScore2 = Label("BestScore2");
		score.EarnedCoins = Label("EarnedCoins");
		score.Coins = Label("Coins");
		ScenesManangerScript manager = game.GetComponent<ScenesManangerScript>();
		// Level 1 leads to Level 2 and Level 2 back to level select; the level to unlock is always
		// the next one.
		manager.NextStage = level == 1 ? "Level2" : "Levels";
		manager.levelToUnlock = level + 1;
		manager.AdButtons = new[] { Add<Button>("WatchAd") };
		manager.AdWindow = new GameObject("AdWindow");
		manager.AdWindow.SetActive(false);
		game.AddComponent<LayerControll>();

		CameraBehaviourScript camera = Add<CameraBehaviourScript>("Main Camera", "MainCamera");
		// The chained assignment gives the camera's start point and its rest position the same
		// value.
		camera.inicial = camera.transform.position = new Vector3(0, 0, -10);
		camera.shakeAmount = 0.1f;

		PlayerScript player = Add<PlayerScript>("Player", "Player");
		player.shootedTime = 3;
		player.bulletsText = Label("Bullets");
		player.timerText = Label("Timer");
		player.aimBody = new GameObject("AimBody");
		player.firePoint = new GameObject("FirePoint");
		// A shot spawns at this point's position, which the tests compare with the clone's.
		player.firePoint.transform.position = new Vector3(1, 0, 0);
		player.fireBolt = Effect("FireBolt", 0.5f);
		player.fireSound = new AudioClip { name = "Fire" };
		player.Renderers = new Renderer[] { player.gameObject.AddComponent<SpriteRenderer>(), player.aimBody.AddComponent<SpriteRenderer>() };
		player.Boxes = new[] { player.gameObject.AddComponent<BoxCollider2D>() };
		GrausCounterBehaviour graus = Add<GrausCounterBehaviour>("Graus");
		graus.Target = player.aimBody;
		graus.counter = graus.gameObject.AddComponent<Text>();

		Add<ItensBehaviourScript>("Items");
		Target("Enemy1", 500, new Vector3(8, 3, 0));
		Target("Enemy2", 250, new Vector3(8, -3, 0));
		GameObject explosion = Effect("Explosion", 2);
		Add<WallsBehaviour>("Wall");
		WallsBehaviour breakable = Add<WallsBehaviour>("BreakableWall");
		breakable.breakeble = true;
		breakable.life = 2;
		breakable.lifeText = breakable.gameObject.AddComponent<Text>();
		breakable.ExplosionEffect = explosion;
		Add<WallsBehaviour>("KillerWall").killer = true;
		WallsBehaviour rotating = Add<WallsBehaviour>("RotatingWall");
		rotating.rotate = true;
		rotating.rotateDirection = 1;

		FinalBehaviourScript final = Add<FinalBehaviourScript>("Final");
		final.Sucess = final.gameObject.AddComponent<Text>();
		final.colors = new[] { new Color(0, 1, 0, 1), new Color(1, 0, 0, 1) };
		final.avanceButton = Add<Button>("Advance");
		final.skipButton = Add<Button>("Skip");
		// The final panel starts inactive and is reached through the player's Final field.
		final.gameObject.SetActive(false);
		player.Final = final.gameObject;

		// The shot prefab is built last so its BulletColisionScript can take the explosion, player
		// and effects already made; its clones are what "hit" collides.
		player.bullet = Prefab("Shot");
		player.bullet.AddComponent<Rigidbody2D>();
		player.bullet.AddComponent<BulletMoveFowardScript>();
		BulletColisionScript shot = player.bullet.AddComponent<BulletColisionScript>();
		shot.Explosion = explosion;
		shot.Bload = Effect("Blood", 2);
		shot.ExplosionParticles = Effect("ExplosionParticles", 2);
		shot.player = player.gameObject;
		shot.BounceSound = new AudioClip { name = "Bounce" };
		shot.ExplosionSound = new AudioClip { name = "Explosion" };
		shot.KillSound = new AudioClip { name = "Kill" };
	}

	static void Levels()
	{
		ScenesManangerScript manager = Controller().GetComponent<ScenesManangerScript>();
		manager.NextStage = "Level1";
		manager.levelsBool = true;
		manager.levelselectionMax = 1;
		manager.sectionButtons = new[] { Add<Button>("Back"), Add<Button>("Next") };
		manager.levelSectionText = Label("Section");
		LevelSelectButtonScript level = Add<LevelSelectButtonScript>("LevelButton");
		level.levelValue = new[] { 1, 2 };
		level.levelToGo = new[] { "Level1", "Level2" };
		level.levelButton = level.gameObject.AddComponent<Button>();
		level.buttonText = level.gameObject.AddComponent<Text>();
	}

	static void Shop()
	{
		ScoreBehaviourScript score = Controller().AddComponent<ScoreBehaviourScript>();
		score.shop = true;
		score.coinsTextStrings = "COINS: ";
		score.Coins = Label("Coins");
		ItensBehaviourScript shop = Add<ItensBehaviourScript>("Shop");
		shop.shopState = true;
		// Eleven prices from 0 to 100 in tens, shown on labels Price00 to Price10; the loop
		// indexes straight into skinPrice and skinButtonsTexts, so those arrays must already hold
		// eleven slots.
		for (int i = 0; i < 11; i++)
		{
			shop.skinPrice[i] = 10 * i;
			shop.skinButtonsTexts[i] = Label("Price" + i.ToString("00"), "" + 10 * i);
		}
		shop.Buttons = new[] { Add<Button>("SkinsTab"), Add<Button>("UpgradesTab"), Add<Button>("Equip"), Add<Button>("Buy") };
		shop.skinShopObjects = new[] { new GameObject("SkinPanel") };
		shop.upgradeShopObjects = new[] { new GameObject("UpgradePanel") };
		// A target named Preview, worth no points, on which the tests read the selected skin.
		Target("Preview", 0, new Vector3(0, 2, 0));
	}

	/// <summary>The "GameController" of every scene, with its sounds and scene changes.</summary>
	static GameObject Controller()
	{
		// Tagged so FindGameObjectWithTag("GameController") returns it.
		GameObject game = new GameObject("GameController") { tag = "GameController" };
		SoundControllerScript sound = game.AddComponent<SoundControllerScript>();
		sound.music = new AudioClip { name = "Music" };
		// There are two AudioSources on one object, and GetComponent<AudioSource> would return
		// only the first, so each is kept in its own field.
		sound.musicSource = game.AddComponent<AudioSource>();
		sound.musicSource.clip = sound.music;
		sound.effectSource = game.AddComponent<AudioSource>();
		ScenesManangerScript manager = game.AddComponent<ScenesManangerScript>();
		manager.Levels = "Levels";
		manager.MaxADCounter = 3;
		return game;
	}

	static void Target(string name, int points, Vector3 position)
	{
		NPCBehaviourScript target = Add<NPCBehaviourScript>(name, "Enemy");
		target.transform.position = position;
		target.pointsValue = points;
		// Eleven sprites Skin00 to Skin10, one for each shop price.
		target.NPCSkins = Enumerable.Range(0, 11).Select(i => new Sprite { name = "Skin" + i.ToString("00") }).ToArray();
		target.gameObject.AddComponent<SpriteRenderer>();
	}

	static T Add<T>(string name, string tag = "Untagged") where T : Component, new()
	{
		// The GameObject constructor adds the object to Engine.objects, so every object made here
		// is in the scene at once.
		return new GameObject(name) { tag = tag }.AddComponent<T>();
	}

	static Text Label(string name, string text = "")
	{
		Text label = Add<Text>(name);
		label.text = text;
		return label;
	}

	/// <summary>An object kept outside the scene, taking no part in frames until instantiated.</summary>
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		// The constructor has just added it to Engine.objects; removing it keeps it out of frames,
		// Find and "show", while Instantiate can still copy it.
		Engine.objects.Remove(prefab);
		return prefab;
	}

	static GameObject Effect(string name, float destroyTime)
	{
		GameObject effect = Prefab(name);
		// Clones copy the DestroyScript with its DestroyTime; the tests see effects gone once that
		// time has passed.
		effect.AddComponent<DestroyScript>().DestroyTime = destroyTime;
		return effect;
	}
}
