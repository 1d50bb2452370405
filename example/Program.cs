// The example: the host's part for the game's scripts. It builds the scenes in code as the editor
// would, runs the frames and takes the commands typed on stdin (listed in README.md).
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Run("load MainMenu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// Runs one command. The first word picks the command, the second usually names an object, and
	/// "send" also takes a method name as its third word. A command that needs an object, or the
	/// car, gets a NullReferenceException when none is found.
	/// </summary>
	public static void Run(string line)
	{
		var word = line.Split(' ');
		// Searches the whole scene list, inactive objects included, so "activate" can reach hidden
		// objects. It takes the first name match, or null when the command has no second word or
		// the name is not in the scene.
		var go = word.Length > 1 ? GameObject.scene.FirstOrDefault(g => g.name == word[1]) : null;
		// Find only sees active objects, so car is null in MainMenu, which builds no Car.
		var car = GameObject.Find("Car");
		switch (word[0])
		{
		case "load":
			// These statics outlive a load, so they are reset here. After a game over or a
			// finished level the time scale can be left at 0, which would make every following
			// frame's deltaTime 0.
			Engine.build = Build;
			Engine.quit = false;
			Time.timeScale = 1;
			Engine.Load(word[1]);
			break;
		case "wait":
			// Counted in frames at 60 per second. For example, "wait 2.1" runs 126 frames and
			// "wait 0.1" runs 6. Game time per frame is timeScale / 60, so at time scale 0.5 the
			// same wait covers half as much game time.
			for (var i = Math.Round(double.Parse(word[1]) * 60); i > 0 && !Engine.quit; i--)
				Engine.Frame();
			break;
		case "click":
		case "touch":
			// The press lands at the centre of the object's GUITexture inset, or at its position
			// when it has no GUITexture. For example, the play button's inset (270, 10, 100, 40)
			// gives (320, 30), and the Right arrow gives (580, 240).
			var inset = go.guiTexture != null ? go.guiTexture.pixelInset : new Rect(go.transform.position.x, go.transform.position.y, 0, 0);
			var at = new Vector2 { x = inset.x + inset.width / 2, y = inset.y + inset.height / 2 };
			// Lets code that branches on Application.platform read the press as a mouse click or
			// as a touch.
			Application.platform = word[0] == "click" ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
			if (word[0] == "touch")
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = at } };
			// The mouse fields are set for touches too. Engine.Frame clears all input at its end,
			// so the press lasts exactly one frame.
			Input.mousePosition = at;
			Input.mouseButton = true;
			Engine.Frame();
			break;
		case "key":
			// Enum.Parse throws for any name that is not a KeyCode member.
			Input.key = (KeyCode)Enum.Parse(typeof(KeyCode), word[1]);
			Engine.Frame();
			break;
		case "collide":
			// Each side gets OnCollisionEnter with a Collision that names the other object. Unlike
			// "wait", no frame runs.
			go.SendMessage("OnCollisionEnter", new Collision { gameObject = car });
			car.SendMessage("OnCollisionEnter", new Collision { gameObject = go });
			break;
		case "trigger":
			// Only the car is told, and it gets the named object's first Collider, which is null
			// if that object has none.
			car.SendMessage("OnTriggerEnter", go.GetComponent<Collider>());
			break;
		case "activate":
			// The object's components have not started, so they get Awake, Main and Start on the
			// next frame.
			go.active = true;
			break;
		case "send":
			go.SendMessage(word[2], null);
			break;
		case "show":
			Console.Write(Show());
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	// Active objects with their text or texture, what OnGUI drew, the scene, time scale and game over.
	public static string Show()
	{
		// Lists active objects in scene order. Each GUIText adds its text in quotes and each
		// GUITexture adds its texture name in brackets, which is how the tests match lines such as
		// "play [play]".
		var s = new StringBuilder();
		foreach (var g in GameObject.scene.Where(g => g.active))
			s.AppendLine(g.name + string.Concat(g.components.Select(c => c is GUIText ? " \"" + ((GUIText)c).text + "\""
				: c is GUITexture ? " [" + ((GUITexture)c).texture.name + "]" : "")));
		s.AppendLine("drawn: " + string.Join(", ", GUI.drawn));
		s.AppendLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", game over " + Crash.game_over);
		return s.ToString();
	}

	/// <summary>
	/// The GameObject constructor adds the object to the scene list. An inactive object's
	/// components do not start until it is activated.
	/// </summary>
	static GameObject Make(string name, bool active = true)
	{
		var g = new GameObject(name);
		g.active = active;
		return g;
	}

	static Texture2D Art(string name)
	{
		return new Texture2D { name = name };
	}

	// The gallery's buttons stand in a row at the bottom of the screen.
	static GUITexture Button(string name, Texture texture, float x)
	{
		var t = Make(name, false).AddComponent<GUITexture>();
		t.texture = texture;
		t.pixelInset = new Rect(x, 10, 100, 40);
		return t;
	}

	/// <summary>
	/// Builds items numbered 1 to 4, for example Body1 to Body4.
	/// </summary>
	static T[] Four<T>(Func<int, T> make)
	{
		return Enumerable.Range(1, 4).Select(make).ToArray();
	}

	/// <summary>
	/// Engine.Load calls this after clearing the scene. Any name other than MainMenu is built as a
	/// level whose number follows the first five characters. For example, "Level3" gives currLevel
	/// 3, and a name without a number there makes int.Parse throw.
	/// </summary>
	public static void Build(string scene)
	{
		if (scene == "MainMenu")
		{
			Make("Camera").AddComponent<Camera>();
			foreach (var side in new[] { "Left", "Right" })
			{
				var arrow = Make(side);
				arrow.tag = side;
				arrow.AddComponent<Collider>();
				arrow.AddComponent<Animation>();
				// The Raycast stub treats each collider as a box of localScale around its
				// position, so Right covers x 540 to 620 and y 200 to 280.
				arrow.transform.position = new Vector3(side == "Left" ? 60 : 580, 240, 0);
				arrow.transform.localScale = new Vector3(80, 80, 1);
			}
			var gallery = Make("Gallery").AddComponent<Gallery>();
			gallery.gameObject.AddComponent<AudioSource>();
			gallery.clickSound = new AudioClip { name = "click" };
			gallery.playTexture = Art("play");
			gallery.lockedTexture = Art("playLocked");
			gallery.boardTexture = Enumerable.Range(1, 8).Select(i => Art("board" + i)).ToArray();
			gallery.back = Button("back", Art("back"), 10);
			gallery.play = Button("play", gallery.playTexture, 270);
			gallery.locked = Button("locked", Art("padlock"), 400);
			gallery.board = Button("board", gallery.boardTexture[0], 530);
			gallery.bestTime = Make("bestTime", false).AddComponent<GUIText>();
			gallery.ADsManager = Make("ADsManager");
			gallery.ADsManager.AddComponent<AdColonyManager>();
			// Engine.StartCoroutine runs the routine to its first yield at once, during the build.
			gallery.StartCoroutine(gallery.ShowButtons());
			return;
		}
		var car = Make("Car");
		car.tag = "Player";
		car.AddComponent<Rigidbody>();
		var player = car.AddComponent<PlayerCar_Script>();
		var crash = car.AddComponent<Crash>();
		var properties = car.AddComponent<CarProperties>();
		// Every body starts inactive. A test activates one of them to choose the car's tuning.
		properties.body = Four(i => Make("Body" + i, false));
		properties.wheels = Four(i => Make("Wheel" + i).AddComponent<WheelCollider>());
		properties.wheelsBody = Four(i => Make("WheelMesh" + i));
		var gameOver = Make("GameOver", false).AddComponent<GameOver>();
		gameOver.titleText = gameOver.gameObject.AddComponent<GUIText>();
		crash.gameOver = gameOver.gameObject;
		crash.explossion = Make("Explosion", false);
		var barrel = Make("Barrel");
		barrel.AddComponent<Collider>();
		barrel.AddComponent<AudioSource>();
		var explodes = barrel.AddComponent<BarrelExplossion>();
		explodes.ExplosionPrefab = Make("Fire", false).transform;
		explodes.ExplosionPrefab2 = Make("Smoke", false).transform;
		explodes.sound = new AudioClip { name = "barrel" };
		explodes.car = car;
		explodes.gameOver = gameOver.gameObject;
		explodes.explossion = crash.explossion;
		// A separate collider for "trigger" to name. The tests show that triggering it ends the
		// game, while triggering Barrel does not.
		Make("_collider").AddComponent<Collider>();
		var health = Make("HUD").AddComponent<Healthbar>();
		health.greenTexture = Art("green");
		health.yellowTexture = Art("yellow");
		health.redTexture = Art("red");
		health.frameTexture = Art("frame");
		health.lowFuel = Make("LowFuel", false);
		health.lowFuel.AddComponent<GUITexture>().texture = Art("lowFuel");
		health.lowFuel.AddComponent<LowFuelBlinking>();
		// Running out of fuel and crashing both lead to the same GameOver object.
		health.fuelOut = gameOver.gameObject;
		gameOver.gui = health.gameObject;
		gameOver.ADsManager = Make("ADsManager");
		gameOver.ADsManager.AddComponent<ChartBoostManager>();
		var completed = Make("LevelCompleted", false).AddComponent<LevelCompleted>();
		completed.gui = health.gameObject;
		completed.yourTime = completed.gameObject.AddComponent<GUIText>();
		completed.bestTimeTxt = completed.gameObject.AddComponent<GUIText>();
		completed.playerScript = player;
		completed.currLevel = int.Parse(scene.Substring(5));
		completed.ADsManager = gameOver.ADsManager;
	}
}
