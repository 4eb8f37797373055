// The start: does the engine player's part. It builds the game's scenes in code from the
// project's own classes, runs the frame loop at 50 frames a second and takes typed commands, one a
// line, as the player's touches and keys.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Print goes to the console before Begin, since loading scene 0 already prints its LoadLevel
	/// event. The loop tests QuitAsked first, so once a script calls Application.Quit no further
	/// line is read. End of input, or a line that trims to quit, also ends it.
	/// </summary>
	public static void Main()
	{
		Engine.Print = Console.WriteLine;
		Begin();
		string line;
		while (!Engine.QuitAsked && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Run(line);
	}

	/// <summary>A fresh engine, PlayerPrefs empty, on scene 0.</summary>
	public static void Begin()
	{
		// Reset runs before the scenes are registered and loaded, so no object, invoke, key or
		// PlayerPrefs value from an earlier run reaches scene 0.
		Engine.Reset();
		Engine.Scenes[0] = Scenes.Menu;
		Engine.Scenes[1] = Scenes.Level;
		Engine.Scenes[2] = Scenes.Samples;
		Engine.Load(0);
		// Load builds scene 0 at once, but its scripts' Start only runs inside a frame, so this
		// Step leaves the menu started before the first command arrives.
		Engine.Step();
	}

	/// <summary>Runs one command, then at least one frame when the command acts, and the first frame of a scene it loads.</summary>
	public static void Run(string line)
	{
		// Split drops empty entries, so extra spaces between words do no harm. word[0] is the
		// command and word[1] is the object name or first argument.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		string name = word.Length > 1 ? word[1] : "";
		GameObject target = Engine.Find(name), player = Engine.Find("PlayerObj");
		// && binds tighter than ||, so the command is refused in two cases: press, slide, aim or
		// send has no active target, or aim finds no active PlayerObj to turn. click is left out
		// because it may name an OnGUI button instead of an object.
		if (target == null && new[] { "press", "slide", "aim", "send" }.Contains(word[0]) || word[0] == "aim" && player == null)
		{
			Engine.Print("no active object " + (target == null ? name : "PlayerObj"));
			return;
		}
		// By default a command runs one frame. key and wait replace this with their seconds, which
		// are turned into frames below.
		float seconds = Engine.FrameTime;
		switch (word[0])
		{
			case "load": Engine.Load(int.Parse(name)); break;
			case "set":
				// A value that parses as an int is stored with SetInt, and anything else as the
				// rest of the line joined by single spaces. So set LevelNumber 8 stores the int 8
				// that Level reads with GetInt, while a string under that key would read back as
				// 0.
				if (int.TryParse(word[2], out int number)) PlayerPrefs.SetInt(name, number);
				else PlayerPrefs.SetString(name, string.Join(" ", word.Skip(2)));
				break;
			case "click":
				// An active object gets NGUI's OnClick. Failing that, a button that OnGUI drew
				// last frame as [name] is clicked by setting GuiClick, which the next frame's
				// GUILayout.Button returns true for and Step then clears.
				if (target != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				else if (Engine.Gui.Contains("[" + name + "]")) Engine.GuiClick = name;
				else { Engine.Print("no active object " + name); return; }
				break;
			case "press":
				// A press is a full touch: down and then up, both sent before any frame runs, so
				// by the next Update the touch has already been released.
				target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				break;
			// The value is written straight into the slider. Scripts see it when they read value
			// in the following frames.
			case "slide": target.GetComponent<UISlider>().value = Number(word[2]); break;
			case "key":
				// The key is held from the next frame until this command's frames end, and is then
				// cleared below. With a third word it is held that many seconds, so key UpArrow
				// 0.5 holds it for 25 frames. Only the five KeyCode names parse.
				Engine.Keys.Add(Enum.Parse<KeyCode>(name));
				if (word.Length > 2) seconds = Number(word[2]);
				break;
			// The guns are children of PlayerObj at its position, so turning the player turns
			// their forward, and Gun.Shoot casts its ray along that forward.
			case "aim": player.transform.LookAt(target.transform); break;
			case "send": target.SendMessage(word[2], SendMessageOptions.DontRequireReceiver); break;
			// wait 1 runs 50 frames, as 1 / 0.02 = 50.
			case "wait": seconds = Number(name); break;
			// show prints the state and runs no frame.
			case "show": Show(); return;
			default: Engine.Print("unknown command " + word[0]); return;
		}
		// Loads is read after the switch, so a load command's own load is not counted. Only a load
		// that a script asks for during the frames below is counted.
		int loads = Engine.Loads;
		// The frame count is seconds / 0.02 rounded, and at least one; stepping stops early once a
		// script quits. For example, wait 0.5 gives 25 frames, and the default of FrameTime
		// seconds gives 1.
		for (int frame = 0; frame < Math.Max(1, Math.Round(seconds / Engine.FrameTime)) && !Engine.QuitAsked; frame++)
			Engine.Step();
		// Step loads a pending scene at its very end, after Start has been handed out, so one more
		// frame is needed to start the new scene's scripts.
		if (Engine.Loads != loads) Engine.Step();
		// Keys are cleared only here, so a key counts as held for every frame of its own command
		// and for none after.
		Engine.Keys.Clear();
	}

	static float Number(string text)
	{
		// Invariant culture, so 0.5 parses with a decimal point whatever the machine's locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>timeScale, each active object with what it shows, then what OnGUI drew.</summary>
	static void Show()
	{
		Engine.Print("timeScale " + Time.timeScale);
		// Objects come in creation order, and an object at the world origin prints no position.
		// Each component adds at most one item, from the first arm whose type and condition match.
		// So a stopped animation, a silent source, a living civilian, a resting body or an
		// inactive gun adds nothing.
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			string shows = o.transform.position.magnitude > 0 ? " " + o.transform.position : "";
			foreach (Component c in o.GetComponents<Component>())
				shows += c switch
				{
					UILabel label => " \"" + label.text + "\"",
					UISlider slider => " value " + slider.value,
					Animation animation when animation.playing != null => " anim " + animation.playing,
					AudioSource audio when audio.isPlaying => " playing " + (audio.clip ? audio.clip.name : ""),
					DamageManager health => " HP " + health.HP + (health.dead ? " dead" : ""),
					CivilianHealth civilian when civilian.dead => " dead",
					Rigidbody body when body.velocity.magnitude > 0 => " velocity " + body.velocity,
					Gun gun when gun.Active => " active" + (gun.Zooming ? " zoom " + gun.IndexZoom : ""),
					_ => "",
				};
			Engine.Print(o.name + shows);
		}
		// Gui holds what the last frame's OnGUI drew, with buttons in brackets, since Step clears
		// it before each OnGUI pass.
		foreach (string drawn in Engine.Gui) Engine.Print("GUI " + drawn);
	}
}

/// <summary>The scenes by the index that Application.LoadLevel uses.</summary>
public static class Scenes
{
	/// <summary>
	/// GameObject's constructor registers the object in the scene, so making it is enough for it to
	/// step. A child is parented first and then placed at the parent's world position plus offset;
	/// with no parent the object stays at the origin.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, Vector3 offset = default)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.position = parent.transform.position + offset;
		}
		return go;
	}

	/// <summary>Each GameObject field of the script becomes an object named after it, each UILabel field a label on one.</summary>
	static void Fill(MonoBehaviour script)
	{
		// Only public fields of exactly these two types are filled, so arrays such as Guns and
		// components such as UISlider are set by hand afterwards. Field names become object names,
		// and these are the names that commands and Hold look up.
		foreach (FieldInfo field in script.GetType().GetFields())
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, Make(field.Name));
			else if (field.FieldType == typeof(UILabel)) field.SetValue(script, Make(field.Name).AddComponent<UILabel>());
	}

	/// <summary>Puts the named objects under the panel, and hides it.</summary>
	static void Hold(GameObject panel, params string[] names)
	{
		// Find sees only active objects, so every child is moved before the panel is hidden. Once
		// the parent is hidden, each child is inactive in hierarchy, so Find, tag lookups and the
		// frame loop skip it until the panel shows again. With no names the object is only hidden.
		foreach (string name in names) Engine.Find(name).transform.parent = panel.transform;
		panel.SetActive(false);
	}

	public static void Menu()
	{
		// Filling LevelManager makes every object it names. Each lock from level 2 to 10 then goes
		// under its level's button, so it hides with that button.
		Fill(new GameObject("LevelManager").AddComponent<LevelManager>());
		for (int n = 2; n <= 10; n++)
			Engine.Find("Locklevel_" + n).transform.parent = Engine.Find("Buttonlevel_" + n).transform;
		// Each of the four mission panels holds its five buttons, Button_L1M1 to Button_L4M5, and
		// starts hidden.
		for (int n = 1; n <= 4; n++)
			Hold(Engine.Find("MissionPanel_L" + n), Enumerable.Range(1, 5).Select(m => "Button_L" + n + "M" + m).ToArray());
	}

	public static void Level()
	{
		GameObject uiObject = Make("GameplayUI");
		// DamageManager reports kills to the first active object tagged GameController, so the tag
		// must sit on the object that carries GameplayUIController.
		uiObject.tag = "GameController";
		GameplayUIController ui = uiObject.AddComponent<GameplayUIController>();
		uiObject.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		uiObject.AddComponent<unityAdd>();
		Fill(ui);
		// ScrollValue needs a UISlider, which Fill does not add, so the ZoomSlider object gets one
		// here.
		ui.ScrollValue = ui.ZoomSlider.AddComponent<UISlider>();
		Hold(ui.MissionPanel, "MissionLabel", "OkButton");
		Hold(ui.PausePanel, "Resume_pause", "replay_pause", "Home_pause");
		Hold(ui.levelUpPanel, "Next_LevelUP", "Replay_LevelUP", "Home_LevelUP");
		Hold(ui.levelFailPanel, "_levelfailAlert", "Retry_LevelFail", "Home_LevelFail");
		Hold(ui.QuitWindow, "YesButton", "NoButton");
		Hold(ui.CounterPanel, "_TotalEnemies", "_RemianingEnemies");
		// With no names, Hold only hides these two.
		Hold(ui.LoadingPanel);
		Hold(ui.Raineffect);
		ui.GameManager.AddComponent<playerPositionHoldar>();
		ui.GameManager.AddComponent<gameOverStatus>().GameplayUI = uiObject;
		GameObject player = ui.PlayerObj;
		player.transform.position = new Vector3(0, 10, 0);
		player.AddComponent<FPSController>();
		player.AddComponent<GunHanddle>();
		// Both guns are children of the player, so GunHanddle's GetComponentsInChildren finds them
		// in this order and starts with Gun1 active.
		ui.Guns = new[] { Make("Gun1", player).AddComponent<Gun>(), Make("Gun2", player).AddComponent<Gun>() };

		// Lions are made first because each civilian keeps its lion, and Lion then needs that
		// civilian as prey. Lion1 gets a DelayDuration of 3 and no other lions; Lion2 gets none
		// and Lion1 in its Lions.
		GameObject lion1 = Make("Lion1"), lion2 = Make("Lion2");
		GameObject civilian1 = Civilian("Civilian1", lion1, uiObject, true, new Vector3(0, 0, 20), new Vector3(-4, 0, 20));
		GameObject civilian2 = Civilian("Civilian2", lion2, uiObject, true, new Vector3(-10, 0, 20), new Vector3(-14, 0, 20));
		Lion(lion1, civilian1, 3, new GameObject[0], new Vector3(30, 0, 40), new Vector3(10, 0, 26), new Vector3(-4, 0, 22));
		Lion(lion2, civilian2, 0, new[] { lion1 }, new Vector3(-30, 0, 40), new Vector3(-20, 0, 26), new Vector3(-14, 0, 22));
		// The gunmen exist only in level 8. With the key unset, GetInt gives 0 and the scene ends
		// here.
		if (PlayerPrefs.GetInt("LevelNumber") != 8) return;

		// A prefab is an asset, outside the scene.
		GameObject bullet = new GameObject("Bullet");
		// Once out of the object list, the bullet never steps, and Find and tag lookups miss it,
		// while Instantiate still copies it.
		Engine.Objects.Remove(bullet);
		GameObject gunman = Make("Gunman"), gunmanL8 = Make("GunmanL8");
		CivilianAttacker attacker = gunman.AddComponent<CivilianAttacker>();
		// The hostages get no CivilianAI, so Civilian leaves their movers paused.
		attacker.Target = Civilian("Hostage", gunman, uiObject, false, new Vector3(20, 0, 60));
		attacker.BulletPrfabe = bullet;
		attacker.BulletInstantePoint = Make("Muzzle", gunman, new Vector3(0, 2, 0));
		Path(gunman, 3, new Vector3(0, 0, 60), new Vector3(4, 0, 60), new Vector3(8, 0, 62), new Vector3(12, 0, 60), new Vector3(16, 0, 60));
		CivilianAttackerL8 attackerL8 = gunmanL8.AddComponent<CivilianAttackerL8>();
		attackerL8.Target = Civilian("Hostage2", gunmanL8, uiObject, false, new Vector3(-20, 0, 60));
		attackerL8.Femail_target = Civilian("Woman", gunmanL8, uiObject, false, new Vector3(-22, 0, 62), new Vector3(-30, 0, 70));
		attackerL8.PlayerTarget = player;
		// Chained assignment sets both shoot points to 2.
		attackerL8.CivilinShootPoint = attackerL8.PlayerShoot_point = 2;
		attackerL8.shootInterval = 1.5f;
		attackerL8.BulletPrfabe = bullet;
		attackerL8.BulletInstantePoint = Make("Muzzle", gunmanL8, new Vector3(0, 2, 0));
		Path(gunmanL8, 3, new Vector3(-10, 0, 50), new Vector3(-12, 0, 54), new Vector3(-14, 0, 58));
	}

	static splineMove Path(GameObject go, float speed, params Vector3[] waypoints)
	{
		// Besides the mover, each walker gets a MoveAnimator for its speed, an Animation and an
		// AudioSource. splineMove's Start places the object on the first waypoint, so where it was
		// made does not matter.
		splineMove move = go.AddComponent<splineMove>();
		move.waypoints = waypoints;
		move.speed = speed;
		go.AddComponent<MoveAnimator>();
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		return move;
	}

	static void Lion(GameObject lion, GameObject prey, float delay, GameObject[] lions, params Vector3[] waypoints)
	{
		// Tagged Enemy, the lion counts among the enemies until DamageManager untags it at death.
		// The head is a child with a Rigidbody, and the sphere of radius 1.5 lets Gun's ray hit
		// the lion's DamageManager.
		lion.tag = "Enemy";
		Lion_AI ai = lion.AddComponent<Lion_AI>();
		ai._CivilPrey = ai.looKAtTarget = prey;
		ai.DelayDuration = delay;
		ai.Lions = lions;
		ai.WaitforotherLion = 2;
		ai._Attackclip = new AudioClip { name = "roar" };
		ai.head = Make("head", lion);
		ai.head.AddComponent<Rigidbody>();
		Path(lion, 3, waypoints);
		lion.AddComponent<DamageManager>();
		lion.AddComponent<SphereCollider>().radius = 1.5f;
	}

	/// <summary>A civilian on a short way to run; without the AI it waits until something moves it.</summary>
	static GameObject Civilian(string name, GameObject lion, GameObject ui, bool ai, params Vector3[] waypoints)
	{
		// With ai the civilian gets a CivilianAI bound to its lion; without it the mover is
		// paused. BloodTexture is a hidden child. The sphere of radius 1 lets Gun's ray find the
		// CivilianHealth, so a civilian that is shot dies as the player's doing.
		GameObject civilian = Make(name);
		if (ai) civilian.AddComponent<CivilianAI>().Lion = lion;
		CivilianHealth health = civilian.AddComponent<CivilianHealth>();
		health.Lion = lion.transform;
		health.GamePlayUI = ui;
		health.BloodTexture = Make("Blood", civilian);
		health.BloodTexture.SetActive(false);
		health._deathClip = new AudioClip { name = "death" };
		health._CrySoundClip = new AudioClip { name = "cry" };
		splineMove move = Path(civilian, 2, waypoints);
		if (!ai) move.Pause();
		civilian.AddComponent<SphereCollider>().radius = 1;
		return civilian;
	}

	public static void Samples()
	{
		Make("SampleInfo").AddComponent<SampleInfo>();
		Make("Cube").AddComponent<SimpleController>();
		GameObject ragdoll = Make("Ragdoll");
		// RagdollForce gets its starting velocity, and Arm and Leg are children that carry the
		// rigidbodies.
		ragdoll.AddComponent<RagdollForce>().startingVelocity = new Vector3(0, 5, 2);
		Make("Arm", ragdoll).AddComponent<Rigidbody>();
		Make("Leg", ragdoll).AddComponent<Rigidbody>();
	}
}
