// A stand-in for the Unity engine, not the engine: only the members that the game's scripts call,
// and what the host (example/) needs to build a scene and run it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public struct Vector3 {
		public float x, y, z;

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	/// <summary>
	/// Holds the components of one scene object; the first is its Transform.
	/// </summary>
	public class GameObject : Object {
		readonly List<Component> components = new List<Component> ();
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent (typeof(Transform));
		}

		public Component AddComponent (Type type) {
			var component = (Component)Activator.CreateInstance (type);
			component.name = name;
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// Calls the named method, public or private, on every component that has it, as the engine
		/// calls Start, Update and OnTriggerExit.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			var received = false;
			foreach (var component in components.ToList ()) {
				var method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
					continue;
				received = true;
				var args = method.GetParameters ().Length == 0 ? null : new[] { value };
				method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			if (!received)
				Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.GetComponent<Transform> (); }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Canvas : Behaviour {
	}

	public class Collider : Component {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// There is no audio device: says which clip plays and where.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Console.WriteLine ("Playing " + clip.name + " at " + position);
		}
	}

	/// <summary>
	/// Keeps the saved floats in a plain text file in the working directory, one "key=value" a line.
	/// </summary>
	public static class PlayerPrefs {
		public const string path = "PlayerPrefs.txt";

		public static float GetFloat (string key, float defaultValue) {
			float value;
			return Read ().TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetFloat (string key, float value) {
			var saved = Read ();
			saved[key] = value;
			File.WriteAllLines (path, saved.Select (pair => pair.Key + "=" + pair.Value.ToString ("R", CultureInfo.InvariantCulture)));
		}

		static Dictionary<string, float> Read () {
			var saved = new Dictionary<string, float> ();
			if (File.Exists (path)) {
				foreach (var line in File.ReadAllLines (path)) {
					var pair = line.Split ('=');
					saved[pair[0]] = float.Parse (pair[1], CultureInfo.InvariantCulture);
				}
			}
			return saved;
		}
	}

	/// <summary>
	/// LoadLevel and Quit only leave word for the host, which loads the scene or ends the program.
	/// </summary>
	public static class Application {
		public static string levelToLoad;
		public static bool quitting;

		public static void LoadLevel (string name) {
			levelToLoad = name;
		}

		public static void Quit () {
			quitting = true;
		}
	}

	public static class Time {
		/// <summary>
		/// The seconds of the current frame, set by the host.
		/// </summary>
		public static float deltaTime;
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
	}

	public class Button : Behaviour {
	}
}
