// Stand-in for the Unity engine: the part of its API that the scripts call, with scenes built by a callback and frames run by RunFrame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class Sprite : Object {}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Application.objects.Add(this);
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new(){
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string method, object value){
			// A method that no behaviour has is skipped silently here. Unity's SendMessage by
			// default requires a receiver and logs an error when none has the method.
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(method, value);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Collider : Component {}

	public class AudioSource : Component {
		public bool mute;
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		internal void Call(string method, object value = null){
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal void Wake(){
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
		}

		public void Invoke(string methodName, float time){
			Application.invokes.Add((this, methodName, Time.time + time));
		}

		public static void print(object message){
			Console.WriteLine(message);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		static float Distance(Vector3 a, Vector3 b){
			return (float)Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			float d = Distance(current, target);
			if (d <= maxDistanceDelta || d == 0) return target;
			float f = maxDistanceDelta / d;
			return new Vector3(current.x + (target.x - current.x) * f, current.y + (target.y - current.y) * f, current.z + (target.z - current.z) * f);
		}

		public static bool operator ==(Vector3 a, Vector3 b){ return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b){ return !(a == b); }
		public override bool Equals(object other){ return other is Vector3 v && this == v; }
		public override int GetHashCode(){ return (x, y, z).GetHashCode(); }
	}

	public static class Time {
		public static float timeScale = 1f, deltaTime;
		internal static double time;
	}

	public enum KeyCode { Escape }

	public static class Input {
		static KeyCode? pressed, down;

		// The example's key press, seen during the next frame only.
		public static void Press(KeyCode key){
			pressed = key;
		}

		internal static void NextFrame(){
			down = pressed;
			pressed = null;
		}

		public static bool GetKeyDown(KeyCode key){ return down == key; }
		/// <summary>
		/// Here this is true on the same frame as GetKeyDown. In Unity, GetKeyUp is true only on
		/// the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key){ return down == key; }
	}

	public static class Application {
		public static string loadedLevelName;
		public static int loadedLevel;
		public static bool quit;
		public static Action<string> build;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<string> levels = new List<string>();
		static int loads;

		public static void LoadLevel(string name){
			// The scene is swapped at once: objects are cleared, built and woken inside this call,
			// and RunFrame stops its loops when the load count changes. Unity finishes a LoadLevel
			// only after the current frame.
			objects.Clear();
			invokes.Clear();
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			loadedLevel = levels.IndexOf(name);
			loads++;
			build?.Invoke(name);
			foreach (var behaviour in Behaviours()) behaviour.Wake();
		}

		public static void LoadLevel(int index){
			LoadLevel(levels[index]);
		}

		public static void Quit(){
			quit = true;
		}

		static List<MonoBehaviour> Behaviours(){
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		// Runs one frame of the given length: Start and Update on the active behaviours, then the invokes that are due.
		public static void RunFrame(float seconds){
			int scene = loads;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (var behaviour in Behaviours()) {
				if (loads != scene) return;
				if (!behaviour.gameObject.activeSelf) continue;
				behaviour.Wake();
				if (!behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
				behaviour.Call("Update");
			}
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToList()) {
				if (loads != scene) return;
				invokes.Remove(due);
				due.target.Call(due.method);
			}
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key){ return prefs.ContainsKey(key); }
		public static int GetInt(string key){ return prefs.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value){ prefs[key] = value; }
		public static string GetString(string key){ return prefs.TryGetValue(key, out var v) && v is string s ? s : ""; }
		public static void SetString(string key, string value){ prefs[key] = value; }
		public static void DeleteAll(){ prefs.Clear(); }
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}
}
