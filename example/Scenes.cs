// The build list: for each scene that the scripts load, what the scene and the inspector would make
// of it. Art is a blank placeholder; what starts hidden is inactive.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene of the build list the way the scene file and the inspector would: every helper
/// makes its own GameObject and registers it in the player's object list, and each scene method
/// attaches the game's scripts and fills their fields. Player.Load calls an entry's build while
/// building is set, so AddComponent wakes nothing until the whole scene exists. Then Awake runs for
/// behaviours on active objects, and Start after it. Objects made inactive here stay asleep until
/// something activates them. The arrays kinds, idles and attacks are indexed by the same kind
/// number, 0 to 5.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The position in this array is the scene index: Host.Start loads index 0, MainMenu, and
	/// Application.LoadLevel(int) requests by index. Names are matched without regard to case.
	/// </summary>
	public static readonly (string name, Action build)[] buildList =
	{
		("MainMenu", MainMenu), ("Store", Store), ("SelectLevel", SelectLevel), ("Hint", Hint), ("GamePlay", GamePlay),
	};

	/// <summary>The animals in the order of "SelectAnimal", with their idle and attack clips.</summary>
	static readonly string[] kinds = { "Stag", "Bear", "Boar", "Wolf", "Fox", "Rhino" };
	/// <summary>
	/// idles and attacks must keep six entries in the order of kinds, since Animal reads
	/// idles[kind] and attacks[kind].
	/// </summary>
	static readonly string[] idles = { "idle1", "idle4Legs", "idle1", "idleLookAround", "idle1", "idleEat" };
	static readonly string[] attacks = { "hornAttack1", "4LegsBiteAttack", "attack1", "standBite", "bite", "simpleAttack" };

	/// <summary>
	/// Deactivating before any component is added means the scene load's Awaken pass skips this
	/// object's behaviours.
	/// </summary>
	static GameObject Obj(string name, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Each call makes a new object, so each named UI element is its own GameObject holding just
	/// this component and its Transform.
	/// </summary>
	static T Add<T>(string name, bool active = true) where T : Component, new() => Obj(name, active).AddComponent<T>();

	static GameObject Panel(string name, bool active = true) => Add<Image>(name, active).gameObject;

	static GameObject Button(string name) => Add<Button>(name).gameObject;

	static Text Text(string name, bool active = true) => Add<Text>(name, active);

	static AudioSource Audio(string name) => Add<AudioSource>(name);

	/// <summary>
	/// A plain Object rather than a GameObject, so the asset is named but never joins the scene's
	/// objects.
	/// </summary>
	static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	/// <summary>
	/// One sprite per kind, named kind then suffix, for example "StagMap" through "RhinoMap".
	/// </summary>
	static Sprite[] Sprites(string what) => kinds.Select(kind => Asset<Sprite>(kind + what)).ToArray();

	/// <summary>
	/// Gives the point at angle 2π·step/steps on a level circle. For example, step 1 of 4 with
	/// radius 30 around (0, 20, 0) gives cos 0 and sin 1, so (0, 20, 30).
	/// </summary>
	static Vector3 Around(Vector3 center, float radius, int step, int steps) =>
		center + new Vector3(MathF.Cos(2 * MathF.PI * step / steps), 0, MathF.Sin(2 * MathF.PI * step / steps)) * radius;

	/// <summary>Empty objects standing evenly on a circle, as waypoints.</summary>
	static GameObject[] Ring(string name, Vector3 center, float radius, int count) => Enumerable.Range(0, count).Select(i =>
	{
		GameObject point = Obj(name + i);
		point.transform.position = Around(center, radius, i, count);
		return point;
	}).ToArray();

	/// <summary>An animal of that kind with its clips: idle, walk, run and attack.</summary>
	static GameObject Animal(string name, int kind, Vector3 position, bool active)
	{
		GameObject animal = Obj(name, active);
		// The tag is the kind's name, for example "Bear".
		animal.tag = kinds[kind];
		animal.transform.position = position;
		Animation animation = animal.AddComponent<Animation>();
		// Each clip is stored under its own name, so Play or CrossFade with that name finds it.
		// For kind 1 these are idle4Legs, walk, run and 4LegsBiteAttack.
		foreach (string clip in new[] { idles[kind], "walk", "run", attacks[kind] })
			animation.AddClip(Asset<AnimationClip>(clip), clip);
		return animal;
	}

	static void MainMenu()
	{
		Panel("MainMenu");
		MainMenuUIController ui = Add<MainMenuUIController>("MainMenuUIController");
		ui.btnSound = Audio("ButtonSound");
		ui.WatchVideoBtn = Button("WatchVideoBtn");
		ui.TotalCash = Text("TotalCash");
		ui.ExitPanel = Panel("ExitPanel", false);
		ui.Loading = Panel("Loading");
		ui.CongoTxt = Text("CongoTxt");
		SoundController sound = Add<SoundController>("SoundController");
		sound.music = Add<Toggle>("Music");
		sound.sound = Add<Toggle>("Sound");
		sound.Musix = Audio("Musix");
		// The menu controller and the sound controller share one AudioSource.
		sound.btnSound = ui.btnSound;
		// The host's toggle command flips isOn and then invokes these delegates, as the
		// inspector's On Value Changed would.
		sound.music.onValueChanged = sound.ToggleMusic;
		sound.sound.onValueChanged = sound.ToggleSound;
	}

	/// <summary>The six animals stand on a ring of six waypoints, the one shown at waypoint 0.</summary>
	static void Store()
	{
		ChangeTexture store = Add<ChangeTexture>("ChangeTexture");
		// Indexed by kind, so the Stag costs 0 and the Rhino 12000.
		store.RequiredCashForAnimals = new[] { 0, 4000, 6000, 8000, 10000, 12000 };
		store.BtnVideoad = store.WatchVideoBtn = Button("WatchVideoBtn");
		store.Right = Button("Right");
		store.Left = Button("Left");
		store.Select = Button("Select");
		store.Buy = Button("Buy");
		store.Selected = Button("Selected");
		store.RequiredCashImage = Panel("RequiredCashImage");
		store.PlayBtn = Button("PlayBtn");
		store.SorryDialog = Panel("SorryDialog", false);
		store.CongoTxt = Text("CongoTxt");
		store.TotalCash = Text("TotalCash");
		store.RequiredCash = Text("RequiredCash");
		store.NoteText = Text("NoteText");
		store.ClickSound = Audio("ClickSound");
		store.BGS = Audio("BGS");
		store.ClickSounds = new[] { Asset<AudioClip>("Click") };
		// A ring of radius 5: waypoint 0 is at (5, 0, 0) and waypoint 3 at (-5, 0, 0).
		Transform[] ring = Ring("Waypoint", new Vector3(), 5, 6).Select(point => point.transform).ToArray();
		store.Animalss = Enumerable.Range(0, 6).Select(kind =>
		{
			ControlMovement move = Animal(kinds[kind], kind, ring[kind].position, true).AddComponent<ControlMovement>();
			move.Waypoints = ring;
			// The waypoint the animal starts on, ring[kind].
			move.count = kind;
			move.StopDistance = 0.2f;
			move.RotationSpeed = 1;
			move.Speed = 5;
			return move;
		}).ToArray();
		AnimalSelection selection = Add<AnimalSelection>("AnimalSelection");
		selection.btnSound = store.ClickSound;
		// Buttons named "1" to "6".
		for (int number = 1; number <= 6; number++)
			Button(number.ToString());
	}

	static void SelectLevel()
	{
		LevelSelection levels = Add<LevelSelection>("LevelSelection");
		levels.btnSound = Audio("ButtonSound");
		// Eight level buttons named "0" to "7".
		levels.btnLevel = Enumerable.Range(0, 8).Select(level => Add<Button>(level.ToString())).ToArray();
		levels.LoadingImage = Panel("Loading", false);
		levels.LoadingImage.AddComponent<Loadingbg>().bgtexture = Sprites("Loading");
		levels.LoadingScreen = Panel("LoadingScreen");
		levels.LoadingSlider = Add<Slider>("LoadingSlider");
		Panel("SelectLevel").AddComponent<Mapbg>().bgtexture = Sprites("Map");
	}

	static void Hint()
	{
		HintController hint = Add<HintController>("HintController");
		GameObject[] models = Enumerable.Range(0, 6).Select(kind => Animal(kinds[kind], kind, new Vector3(), false)).ToArray();
		(hint.Stag, hint.Bear, hint.Boar, hint.Wolf, hint.Fox, hint.Rhino) = (models[0], models[1], models[2], models[3], models[4], models[5]);
		hint.obj = Text("Objective");
		hint.cash = Text("Cash");
		// Only slot 4, the loading panel, is filled in this scene. It is the same slot that
		// GamePlay fills.
		Add<MenuManager>("MenuManager").menu = new[] { null, null, null, null, Panel("LoadingPanel", false) };
		Add<UIController>("UIController").btnSound = Audio("ButtonSound");
	}

	/// <summary>
	/// Ten hidden animals of each kind ring the player at 8 m, each patrolling three points 3 m
	/// around it, within the range at which it charges.
	/// </summary>
	static void GamePlay()
	{
		GameObject manager = Obj("GameManager");
		GameController game = manager.AddComponent<GameController>();
		GameManagerS waves = manager.AddComponent<GameManagerS>();
		manager.AddComponent<AudioSource>();
		Add<MenuManager>("MenuManager").menu = new[]
		{
			Panel("Pause_Menu", false), Panel("LevelFail_Menu", false), Panel("LevelComplete_Menu", false), Panel("HUD"), Panel("LoadingPanel", false),
		};
		game.hitText = Text("HitText", false).gameObject;
		game.hitText.GetComponent<Text>().text = "Hit!";
		game.target = Text("Target");
		game.timer = Text("Timer");
		game.hint = Text("Hint");
		game.hit = Add<Image>("Hit");
		game.hit.enabled = false;
		game.attack = kinds.Select(kind => Asset<AudioClip>(kind + "Attack")).ToArray();
		game.player = Obj("Player");
		game.ActionCam = Obj("ActionCam");
		waves.total_kill_text = Text("TotalKills");
		waves.PlayerHealth = Add<Slider>("PlayerHealth");
		// maxValue is set first because the value setter clamps to maxValue, which defaults to 1.
		// In the other order, health would be stored as 1.
		waves.PlayerHealth.maxValue = waves.health;
		waves.PlayerHealth.value = waves.health;
		waves.EnemyHealth = Add<Slider>("EnemyHealth");
		waves.menues = new[] { Panel("MainMenu", false), Panel("PauseMenu", false), Panel("GameOver", false), Panel("LevelUp", false) };
		Add<UIController>("UIController").btnSound = Audio("ButtonSound");
		Add<GameUIController>("GameUIController").btnSound = Audio("GameButtonSound");
		Add<Terrain>("Terrain");
		GameObject[][] herds = Enumerable.Range(0, 6).Select(kind => Enumerable.Range(0, 10).Select(i =>
		{
			// All six kinds share these ten spots, 36° apart; animal 0 of each kind stands at (8,
			// 0, 0).
			GameObject animal = Animal(kinds[kind] + i, kind, Around(new Vector3(), 8, i, 10), false);
			AnimControler control = animal.AddComponent<AnimControler>();
			control.myTransform = animal.transform;
			control.player = game.player;
			// Three points at 0°, 120° and 240°, 3 m from the animal, named for example
			// "Stag0Point0".
			control.Points = Ring(animal.name + "Point", animal.transform.position, 3, 3);
			control.is_Walk = true;
			// The player stays at the origin, so no patrol point is farther from it than 8 + 3 =
			// 11 m, inside this 15.
			control.range = control.range2 = 15;
			control.stop = 1.5f;
			return animal;
		}).ToArray()).ToArray();
		(game.Stag, game.Bear, game.Boar, game.Wolf, game.Fox, game.Rhino) = (herds[0], herds[1], herds[2], herds[3], herds[4], herds[5]);
		MovetoWayPoint bird = Add<MovetoWayPoint>("Bird");
		// Four bird waypoints 30 m out at height 20, 90° apart.
		bird.wayPoints = Ring("BirdWaypoint", new Vector3(0, 20, 0), 30, 4);
		bird.Stop = 3;
	}
}
