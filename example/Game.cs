using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part and no more: builds a scene, runs its scripts' Start and Update, and
/// passes on clicks, game time and the car's crossings of the finish line.
/// </summary>
public class Game {

	/// <summary>
	/// The title scene's setting: each track unlocks at or below this time on the track before.
	/// </summary>
	public const float UnlockLimit = 60;

	/// <summary>
	/// The scripts of each scene, its own script first. Track scenes are named by the key that
	/// their finish script saves.
	/// </summary>
	static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]> {
		{ "Title", new[] { typeof(MainMenu) } },
		{ "Level(2)", new[] { typeof(FinishLevel3), typeof(FinishTimeLevel3), typeof(MyTimer) } },
		{ "ForestLevel", new[] { typeof(FinishLevel4), typeof(FinishTimeLevel4), typeof(MyTimer) } },
		{ "Level(3)reverse", new[] { typeof(FinishLevel5), typeof(FinishTimeLevel5), typeof(MyTimer) } },
		{ "ForestLevelReverse", new[] { typeof(FinishLevel6), typeof(FinishTimeLevel6), typeof(MyTimer) } },
		{ "Level(10)", new[] { typeof(FinishLevel10), typeof(FinishTimeLevel10), typeof(MyTimer) } },
	};

	/// <summary>
	/// The title scene's handlers and the buttons that call them; LevelN is called by levelN.
	/// </summary>
	static readonly Dictionary<string, string> buttons = new Dictionary<string, string> {
		{ "StartLevel", "start" }, { "ExitPress", "exit" }, { "ButtonYes", "yes" }, { "ButtonNo", "no" }, { "BacktoMenu", "back" },
	};

	public List<MonoBehaviour> scripts;

	/// <summary>
	/// Builds the named scene, each public field of an engine type holding a new object named after
	/// the field; null when the scene is not in this build.
	/// </summary>
	public static List<MonoBehaviour> Build (string scene) {
		if (!scenes.ContainsKey (scene))
			return null;
		var built = new List<MonoBehaviour> ();
		foreach (var type in scenes[scene]) {
			var script = new GameObject (type.Name).AddComponent (type);
			foreach (var field in type.GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				if (field.FieldType == typeof(GameObject))
					field.SetValue (script, new GameObject (field.Name));
				else if (typeof(Component).IsAssignableFrom (field.FieldType))
					field.SetValue (script, new GameObject (field.Name).AddComponent (field.FieldType));
				else if (field.FieldType == typeof(AudioClip))
					field.SetValue (script, new AudioClip { name = field.Name });
				else if (field.Name.EndsWith ("Unlock"))
					field.SetValue (script, UnlockLimit);
			}
			built.Add ((MonoBehaviour)script);
		}
		return built;
	}

	/// <summary>
	/// Builds the scene and runs Start on its scripts; the current scene stays when it is not in
	/// this build.
	/// </summary>
	public string Load (string scene) {
		var built = Build (scene);
		if (built == null)
			return "The scene " + scene + " is not in this build.";
		scripts = built;
		foreach (var script in scripts)
			script.SendMessage ("Start");
		return "Loading " + scene;
	}

	public void Frame () {
		foreach (var script in scripts)
			script.SendMessage ("Update");
	}

	/// <summary>
	/// Runs one typed command, loads the scene that a script asked for, then runs one frame.
	/// Returns what the command has to say, or null.
	/// </summary>
	public string Command (string line) {
		var said = Run (line.Split (' '));
		if (Application.levelToLoad != null) {
			said = Load (Application.levelToLoad);
			Application.levelToLoad = null;
		}
		if (!Application.quitting)
			Frame ();
		return said;
	}

	string Run (string[] words) {
		var script = scripts[0];
		if (words[0] == "wait") {
			Time.deltaTime = 0.02f;
			for (var frames = Math.Round (float.Parse (words[1], CultureInfo.InvariantCulture) / Time.deltaTime); frames > 0; frames--)
				Frame ();
			Time.deltaTime = 0;
			return null;
		}
		if (words[0] == "cross") {
			script.SendMessage ("OnTriggerExit", new GameObject ("car").AddComponent (typeof(Collider)));
			return null;
		}
		var method = script.GetType ().GetMethod (words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (method == null)
			return script.GetType ().Name + " has no " + words[0] + ".";
		string name;
		if (!buttons.TryGetValue (words[0], out name) && words[0].StartsWith ("Level"))
			name = "level" + words[0].Substring (5);
		var button = name == null ? null : script.GetType ().GetField (name);
		if (button != null && !((Button)button.GetValue (script)).enabled)
			return "The button " + name + " is disabled.";
		method.Invoke (script, null);
		return null;
	}

	/// <summary>
	/// A line per script: each public field as the screen shows it.
	/// </summary>
	public string Screen () {
		return string.Join ("\n", scripts.Select (script => script.GetType ().Name + ": " + string.Join (", ",
			script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
			.Select (field => field.Name + "=" + Show (field.GetValue (script))))));
	}

	static object Show (object value) {
		if (value is Text)
			return "\"" + ((Text)value).text + "\"";
		if (value is Behaviour)
			return ((Behaviour)value).enabled ? "on" : "off";
		if (value is GameObject)
			return ((GameObject)value).activeSelf ? "active" : "inactive";
		if (value is UnityEngine.Object)
			return ((UnityEngine.Object)value).name;
		return value;
	}

	public static void Main () {
		var game = new Game ();
		game.Load ("Title");
		game.Frame ();
		Console.WriteLine (game.Screen ());
		string line;
		while (!Application.quitting && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "")
				continue;
			var said = game.Command (line.Trim ());
			if (said != null)
				Console.WriteLine (said);
			if (!Application.quitting)
				Console.WriteLine (game.Screen ());
		}
	}
}
