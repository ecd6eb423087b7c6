// Plays the Unity host's part on the stand-in: builds each scene in code with the values the editor
// would hold, feeds typed input and runs frames. One input line is a group of 1/60 s frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host {
	public const string Level = "Level";
	static readonly string[] axisNames = { "Horizontal", "Vertical", "Horizontal1", "Vertical1" };
	static readonly string[] flags = { "LeftRunning", "RightRunning", "LeftIdle", "RightIdle" };
	static int reported;

	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Begin();
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
		if (!Application.isPlaying) Console.WriteLine("quit");
	}

	// Starts the game afresh in the title scene.
	public static void Begin () {
		Time.time = 0;
		Time.timeScale = 1;
		Application.isPlaying = true;
		SceneManager.builder = Build;
		SceneManager.LoadScene("Title");
	}

	// [N] Axis=value, key names and click=Method: clicks first, then N frames with that input held;
	// the keys go down anew in the first.
	public static string Run (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		if (words.Length > 0 && int.TryParse(words[0], out int count)) {
			frames = count;
			words = words[1..];
		}
		Input.axes.Clear();
		Input.keys.Clear();
		Input.keysBefore.Clear();
		foreach (string word in words) {
			string[] pair = word.Split('=');
			if (pair.Length == 2 && pair[0] == "click") Click(pair[1]);
			else if (pair.Length == 2 && axisNames.Contains(pair[0]) && float.TryParse(pair[1], out float value)) Input.axes[pair[0]] = value;
			else if (Enum.GetNames<KeyCode>().Contains(word)) Input.keys.Add(Enum.Parse<KeyCode>(word));
			else Console.WriteLine("unknown word: " + word);
		}
		for (int i = 0; i < frames && Application.isPlaying; i++) {
			SceneManager.Step(1 / 60f);
			Report();
		}
		return Status();
	}

	// The visible button whose controller has that public method; the editor hands StartGame the level's name.
	static void Click (string methodName) {
		foreach (MonoBehaviour button in SceneManager.Active<MonoBehaviour>()) {
			var method = button.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method == null) continue;
			method.Invoke(button, method.GetParameters().Length == 1 ? new object[] { Level } : null);
			return;
		}
		Console.WriteLine("no visible button for " + methodName);
	}

	// Objects placed and sounds played in the last frame.
	static void Report () {
		foreach (GameObject placed in SceneManager.objects.Skip(reported))
			Console.WriteLine($"placed {placed.name} at {placed.transform.position}");
		reported = SceneManager.objects.Count;
		foreach (AudioSource source in SceneManager.Active<AudioSource>().Where(s => s.isPlaying)) {
			Console.WriteLine("sound " + source.gameObject.name);
			source.isPlaying = false;
		}
	}

	static string Status () {
		string status = $"{Application.loadedLevelName} time={Time.time:F2} timeScale={Time.timeScale}";
		if (Application.loadedLevelName != Level) return status;
		foreach (string name in new[] { "Upper", "Lower", "Camera", "Fog", "PlateTarget", "PlateParent" })
			status += $" {name}={GameObject.Find(name).transform.position}";
		foreach (Animator animator in SceneManager.Active<Animator>())
			status += $" {animator.gameObject.name}:{string.Join(",", flags.Where(animator.GetBool))}";
		return status + " buttons:" + string.Join(",", new[] { "Resume", "Quit" }.Where(b => GameObject.Find(b) != null));
	}

	static void Build (string scene) {
		Console.WriteLine("load " + scene);
		switch (scene) {
			case "Title": Place("Title").AddComponent<AnhedoniaController>(); break;
			case "StoryScene": Place("Story").AddComponent<StoryController>(); break;
			case "LoadingScreen": Place("Start").AddComponent<StartGameController>(); break;
			case "GameOverScreen":
			case "HappyEnd":
				Place("Start").AddComponent<StartGameController>();
				Place("Quit").AddComponent<QuitGameController>();
				break;
			case Level: BuildLevel(); break;
		}
		reported = SceneManager.objects.Count;
	}

	static GameObject Place (string name, float x = 0, float y = 0) {
		GameObject placed = new GameObject(name);
		placed.transform.position = new Vector3(x, y, 0);
		return placed;
	}

	// An object with a box of that height, a sound when asked, and the behaviour T.
	static T Trigger<T> (string name, float x, float y, float height = 1, bool sound = true) where T : Component, new() {
		GameObject placed = Place(name, x, y);
		placed.AddComponent<Collider>().size = new Vector3(1, height, 1);
		if (sound) placed.AddComponent<AudioSource>();
		return placed.AddComponent<T>();
	}

	// Each player has a floor of its own; it runs 5 units a second, a jump rises about 2.
	static dynamic Player<T> (string name, float floor) where T : MonoBehaviour, new() {
		GameObject placed = Place(name, 0, floor);
		placed.tag = "Player";
		CharacterController body = placed.AddComponent<CharacterController>();
		body.floor = floor;
		placed.AddComponent<AudioSource>();
		dynamic player = placed.AddComponent<T>();
		player.characterController = body;
		player.animator = placed.AddComponent<Animator>();
		player.run_speed = 5f;
		player.allowedDistance = 8f;
		player.jumpHeight = 25f;
		player.gravity = 3f;
		return player;
	}

	static void BuildLevel () {
		dynamic upper = Player<UpperPlayerController>("Upper", 2);
		dynamic lower = Player<LowerPlayerController>("Lower", -2);
		upper.otherPlayer = lower.gameObject;
		lower.otherPlayer = upper.gameObject;

		GameObject camera = Place("Camera", 0, 2);
		camera.transform.position.z = -10;
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraController>().player = upper.gameObject;

		BlackFogController fog = Trigger<BlackFogController>("Fog", -10, 0, 10, false);
		fog.gameObject.AddComponent<Rigidbody>();
		fog.blackFogSpeed = 2;

		InstanceController sections = Place("Sections").AddComponent<InstanceController>();
		sections.distanceAtInstance = 20;
		sections.level2 = Section("level2");
		sections.level3 = Section("level3");
		sections.level4 = Section("level4");
		sections.level5 = Section("level5");
		sections.level6 = Section("level6");

		PortalTeleportation teleport = Trigger<PortalTeleportation>("TeleportPortal", -3, -2);
		teleport.detectionPortal = Trigger<PortalDetectionController>("DetectionPortal", 3, 2).gameObject;
		teleport.targetPortal = Place("TargetPortal", 9, -2);

		PressBlockController plate = Trigger<PressBlockController>("Plate", -3, 2);
		plate.target = Place("PlateTarget", -3, 4);
		plate.parent = Place("PlateParent", -3, 5);
		plate.targetRaise = plate.parentRaise = 1;
		plate.targetLower = plate.parentLower = 0.5f;

		Trigger<EndGameController>("End", 20, 0, 10, false);

		MenuController menu = Place("Menu").AddComponent<MenuController>();
		ResumeGameController resume = Place("Resume").AddComponent<ResumeGameController>();
		menu.resumeGameButton = resume.resumeGameButton = resume.gameObject;
		menu.quitGameButton = resume.quitGameButton = Place("Quit").AddComponent<QuitGameController>().gameObject;
	}

	// A blank placeholder for a level section, kept out of play like a prefab.
	static GameObject Section (string name) {
		GameObject section = Place(name);
		section.SetActive(false);
		return section;
	}
}
