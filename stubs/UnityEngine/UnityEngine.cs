// A plain stand-in for the Unity engine, which can't be had here: only the members that src/, the
// host in example/ and the tests call. No rendering and no real physics: triggers are box overlaps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

		// Moves at most maxDistanceDelta toward target, never past it.
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 gap = target - current;
			float length = MathF.Sqrt(gap.x * gap.x + gap.y * gap.y + gap.z * gap.z);
			return length <= maxDistanceDelta ? target : current + gap * (maxDistanceDelta / length);
		}

		public override string ToString () { return $"({x:F2}, {y:F2}, {z:F2})"; }
	}

	public struct Quaternion {
		public static readonly Quaternion identity;
	}

	public static class Mathf {
		public const float PI = MathF.PI;

		public static int FloorToInt (float f) { return (int)MathF.Floor(f); }
		public static float Atan2 (float y, float x) { return MathF.Atan2(y, x); }
		public static float Abs (float f) { return MathF.Abs(f); }
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static float Range (float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public enum KeyCode { Space, Escape }

	public enum TransparencySortMode { Default, Perspective, Orthographic }

	// The host sets what is held in the coming frames.
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		// Held in the frame before; a key held in both frames isn't pressed down anew.
		public static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();

		public static float GetAxis (string axisName) { return axes.GetValueOrDefault(axisName); }
		public static bool GetKey (KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool isPlaying = true;

		// The scene is loaded at the end of the frame.
		public static void LoadLevel (string name) { SceneManager.pending = name; }
		public static void LoadLevelAsync (string name) { LoadLevel(name); }
		public static void Quit () { isPlaying = false; }
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public static GameObject Find (string name) { return SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive (bool value) { activeSelf = value; }

		// Calls the method of that name, private or public, on each behaviour of this object.
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal void Call (string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		public void StartCoroutine (IEnumerator routine) { SceneManager.Resume(routine); }

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			return copy;
		}
	}

	// A box centred on its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class CharacterController : Collider {
		public float floor;
		public bool isGrounded;

		// Moves, but never below the floor; grounded when this move met it.
		public void Move (Vector3 motion) {
			Vector3 next = transform.position + motion;
			isGrounded = next.y <= floor;
			if (isGrounded) next.y = floor;
			transform.position = next;
		}
	}

	// Mass 1, one fixed step of 0.02 s for each force.
	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce (float x, float y, float z) { velocity += new Vector3(x, y, z) * 0.02f; }
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.GetValueOrDefault(name); }
	}

	public class AudioSource : Component {
		public bool isPlaying;

		public void Play () { isPlaying = true; }
	}

	public class Camera : Component {
		public TransparencySortMode transparencySortMode;
		public static Camera main { get { return SceneManager.Active<Camera>().FirstOrDefault(); } }
	}
}

namespace UnityEngine.SceneManagement {

	// The stand-in's scene bookkeeping: the loaded scene, its objects and the frame step.
	public static class SceneManager {
		public static List<GameObject> objects = new List<GameObject>();
		// The host builds the objects of the scene of that name.
		public static Action<string> builder;
		internal static string pending;
		static List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void LoadScene (string name) {
			objects.Clear();
			coroutines.Clear();
			touching.Clear();
			pending = null;
			Application.loadedLevelName = name;
			builder(name);
		}

		// The components of type T on active objects.
		public static List<T> Active<T> () {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		// Runs the routine to its next yield.
		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext())
				coroutines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		// One frame of the given unscaled seconds.
		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (Rigidbody body in Active<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
			Triggers();
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
				behaviour.Call("Update");
			foreach (var coroutine in coroutines.Where(c => Time.time >= c.resumeAt).ToList()) {
				coroutines.Remove(coroutine);
				Resume(coroutine.routine);
			}
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
				behaviour.Call("LateUpdate");
			Input.keysBefore = new HashSet<KeyCode>(Input.keys);
			if (pending != null) LoadScene(pending);
		}

		// Enter on the frame two boxes start to overlap, Stay on each later one, Exit when they part.
		static void Triggers () {
			List<Collider> colliders = Active<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
			foreach (var pair in now) Send(touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair);
			foreach (var pair in touching.Where(p => !now.Contains(p))) Send("OnTriggerExit", pair);
			touching = now;
		}

		static bool Overlap (Collider a, Collider b) {
			Vector3 gap = a.transform.position - b.transform.position;
			Vector3 reach = (a.size + b.size) * 0.5f;
			return MathF.Abs(gap.x) < reach.x && MathF.Abs(gap.y) < reach.y && MathF.Abs(gap.z) < reach.z;
		}

		static void Send (string message, (Collider a, Collider b) pair) {
			pair.a.gameObject.SendMessage(message, pair.b);
			pair.b.gameObject.SendMessage(message, pair.a);
		}
	}
}
