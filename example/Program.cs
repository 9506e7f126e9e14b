// The start: does Unity's part, building each scene, running frames and turning typed lines into clicks, keys and triggers.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// The object made by the latest "enter" line; "leave" sends its collider again, and Trigger
	/// leaves it out so it never gets its own message.
	/// </summary>
	static GameObject body;

	/// <summary>
	/// The first argument names the starting scene, else MainMenu. The state is printed after each
	/// known line, and the loop ends at the end of input or once Application.quit is set.
	/// </summary>
	public static void Main(string[] args){
		Start(args.Length > 0 ? args[0] : "MainMenu");
		Print();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			if (Run(line)) Print();
			else Console.WriteLine("unknown line: " + line);
		}
		if (Application.quit) Console.WriteLine("quit");
	}

	/// <summary>
	/// The build callback must be set before LoadLevel, because LoadLevel calls it to make the
	/// scene's objects before it wakes them. The single frame after that runs each active
	/// behaviour's Start and first Update. Tests call this to reset to a fresh scene.
	/// </summary>
	public static void Start(string scene){
		Application.build = Build;
		Application.LoadLevel(scene);
		Application.RunFrame(0.02f);
	}

	// Acts out one typed line, then runs its frames; false for a line it doesn't know.
	public static bool Run(string line){
		// Splits into at most two parts, so "SelectScene level2" gives verb "SelectScene" and arg
		// "level2". An empty line gives no words and a null verb, which Click turns down.
		var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		string verb = words.FirstOrDefault(), arg = words.Length > 1 ? words[1] : null;
		// One frame by default; a "wait" line overwrites this. "wait 3.9" gives Math.Round(3.9 /
		// 0.02) = 195 frames, where the rounding absorbs float error, and "wait 0" runs no frame
		// at all.
		float seconds = 0.02f;
		if (verb == "esc") Input.Press(KeyCode.Escape);
		else if (verb == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {}
		else if (verb == "enter" && arg != null) {
			// The tag copies the name, so "enter Player" makes an object tagged Player. The
			// GameObject constructor adds it to the current scene's objects.
			body = new GameObject(arg) { tag = arg };
			Trigger("OnTriggerEnter", body.AddComponent<Collider>());
		}
		else if (verb == "leave" && body != null) Trigger("OnTriggerExit", body.GetComponent<Collider>());
		else if (verb == "load" && arg != null) Application.LoadLevel(arg);
		else if (!Click(verb, arg)) return false;
		// Stops early once a behaviour has quit, so no frame runs after Application.quit is set.
		for (int i = 0; i < Math.Round(seconds / 0.02f) && !Application.quit; i++) Application.RunFrame(0.02f);
		return true;
	}

	/// <summary>
	/// Calls a method on the first active object whose first MonoBehaviour declares it, either with
	/// no parameters (the arg is ignored) or with one string parameter when an arg was typed.
	/// DeclaredOnly keeps inherited members such as Invoke or print from matching. It returns false
	/// when no object fits, and Run then reports the line as unknown.
	/// </summary>
	static bool Click(string name, string arg){
		foreach (var o in Application.objects.Where(o => o.activeSelf)) {
			var behaviour = o.GetComponent<MonoBehaviour>();
			// A null verb becomes "" because GetMethod throws on a null name.
			var method = behaviour?.GetType().GetMethod(name ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			var takes = method?.GetParameters().Select(p => p.ParameterType).ToArray();
			if (takes == null || takes.Length > 1 || takes.Length == 1 && (takes[0] != typeof(string) || arg == null)) continue;
			method.Invoke(behaviour, takes.Length == 0 ? null : new object[] { arg });
			return true;
		}
		return false;
	}

	static void Trigger(string method, Collider other){
		// Copies the list first, because a handler may load a level, and LoadLevel clears
		// Application.objects while the loop still walks it.
		foreach (var o in Application.objects.Where(o => o.activeSelf && o != body && o.GetComponent<Collider>() != null).ToList()) o.SendMessage(method, other);
	}

	static void Print(){
		Console.WriteLine($"== {Application.loadedLevelName}, time scale {Time.timeScale}");
		foreach (var o in Application.objects.Where(o => o.activeSelf)) {
			var text = o.GetComponent<Text>();
			var sprite = o.GetComponent<Image>()?.sprite;
			// Shows the text first, else the sprite's name, else "muted" for a muted AudioSource.
			Console.WriteLine("  " + o.name + (text != null ? ": " + text.text : sprite != null ? ": " + sprite.name : o.GetComponent<AudioSource>()?.mute == true ? ": muted" : ""));
		}
	}

	/// <summary>
	/// LoadLevel calls this to make a scene's objects and wire their fields by hand. A scene name
	/// that matches no branch builds an empty scene.
	/// </summary>
	static void Build(string scene){
		if (scene == "MainMenu") {
			var menu = Make<menuManager>("menuManager");
			menu.closeDialog = MakeObject("closeDialog", false);
			menu.settingDialog = MakeObject("settingDialog", false);
			var sound = Make<audio>("audio");
			sound.soundButton = MakeButton("soundButton");
			sound.musicButton = MakeButton("musicButton");
			sound.SoundOn = new Sprite { name = "SoundOn" };
			sound.SoundOff = new Sprite { name = "SoundOff" };
			sound.MusicOn = new Sprite { name = "MusicOn" };
			sound.MusicOff = new Sprite { name = "MusicOff" };
			sound.MusicAudio = Make<AudioSource>("MusicAudio");
			sound.SoundAudio = Make<AudioSource>("SoundAudio");
		}
		else if (scene == "modes") Make<StartAppBackPlugin>("StartAppBackPlugin");
		else if (scene == "levelSelectionTimeTrial" || scene == "levelSelectionSurvival") {
			// dynamic lets one block of assignments serve both types, which share these field
			// names; the assignments are resolved at run time.
			dynamic selection = scene == "levelSelectionSurvival" ? Make<levelSelectionSurvival>(scene) : Make<levelSelection>(scene);
			selection.level1 = MakeButton("level1");
			selection.level2 = MakeButton("level2");
			selection.level3 = MakeButton("level3");
			selection.level4 = MakeButton("level4");
			selection.level5 = MakeButton("level5");
			selection.selected = new Sprite { name = "selected" };
			selection.UnSelected = new Sprite { name = "UnSelected" };
			selection.NextButton = MakeObject("NextButton");
			selection.lockedButton = MakeObject("lockedButton", false);
			selection.LoadingDialogue = Make<Image>("LoadingDialogue", false);
		}
		else if (Regex.IsMatch(scene, "^level[1-5](Survival)?$")) {
			var manager = Make<game_Manager>("game_Manager");
			manager.levelDescriptionPanel = MakeObject("levelDescriptionPanel");
			manager.mainCanvas = MakeObject("mainCanvas", false);
			manager.pauseDialog = MakeObject("pauseDialog", false);
			manager.levelCompletePanel = MakeObject("levelCompletePanel", false);
			manager.levelFailedPanel = MakeObject("levelFailedPanel", false);
			manager.totalCheckPoints = 3;
			manager.t_CheckPoints = Make<Text>("t_CheckPoints");
			manager.remainingCheckPoints = Make<Text>("remainingCheckPoints");
			// The timer starts inactive, so RunFrame gives it no Update and it counts nothing
			// until it is shown.
			var timer = Make<Timer>("timer", false);
			timer.RemainingTime = 60;
			timer.game_manager = manager.gameObject;
			var intro = Make<moveCamera>("introCamera");
			intro.speed = 5;
			intro.target = MakeObject("cameraTarget").transform;
			intro.target.position = new Vector3(0, 0, 20);
			intro.timer = manager.timer = timer.gameObject;
			intro.Gas = MakeObject("Gas", false);
			intro.brake = MakeObject("brake", false);
			intro.MainCam = MakeObject("MainCam", false);
			var finish = Make<destinationPoint>("destinationPoint");
			// Trigger only messages objects that have a Collider, so the finish needs one to get
			// OnTriggerEnter and OnTriggerExit.
			finish.gameObject.AddComponent<Collider>();
			finish.t = timer.gameObject;
			finish.game_manager = manager.gameObject;
		}
	}

	static GameObject MakeObject(string name, bool active = true){
		var o = new GameObject(name);
		// Deactivating at once, before LoadLevel wakes behaviours, keeps Awake from running on
		// objects that start hidden.
		o.SetActive(active);
		return o;
	}

	static T Make<T>(string name, bool active = true) where T : Component, new(){
		return MakeObject(name, active).AddComponent<T>();
	}

	static Button MakeButton(string name){
		var button = Make<Button>(name);
		// Button.image reads an Image on the same object, so each button gets one to hold the
		// sprite that Print shows.
		button.gameObject.AddComponent<Image>();
		return button;
	}
}
