// A stand-in for the Unity engine, which hosts the game and is not rebuilt here: only the members
// that the game's scripts and the example call. No physics and no rendering; Engine.Play does the
// engine's frames and Engine.Clear empties its one scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero => new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class GameObject {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public bool CompareTag (string value) {
			return tag == value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Adds the component and calls its Awake, as the engine does when a scene loads.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			component.Call ("Awake");
			return component;
		}

		/// <summary>
		/// Calls the method by name on each component that has it.
		/// </summary>
		public void SendMessage (string method, object value) {
			foreach (Component component in components.ToList ()) {
				component.Call (method, value);
			}
		}

		public static GameObject[] FindGameObjectsWithTag (string value) {
			return scene.Where (g => g.activeSelf && g.tag == value).ToArray ();
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal object Call (string method, params object[] values) {
			MethodInfo info = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return info?.Invoke (this, values);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;

		public void SetParent (Transform value) {
			parent = value;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Camera : Component {
		public float farClipPlane = 1000;
	}

	public class CanvasGroup : Component {
		public float alpha;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public static class Mathf {
		public static float MoveTowards (float current, float target, float maxDelta) {
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)> ();

		public static void print (object message) {
			Console.WriteLine (message);
		}

		public void StartCoroutine (string method) {
			StartCoroutine ((IEnumerator)Call (method));
		}

		/// <summary>
		/// Runs the coroutine to its first yield at once; it resumes when its wait is over.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) {
				float wait = routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime;
				routines.Add ((routine, Time.time + wait));
			}
		}

		internal void ResumeDue () {
			foreach (var entry in routines.ToList ()) {
				if (entry.due <= Time.time + 0.0001f) {
					routines.Remove (entry);
					StartCoroutine (entry.routine);
				}
			}
		}
	}

	/// <summary>
	/// Stand-in only: what the engine does between frames.
	/// </summary>
	public static class Engine {
		static int frame;

		/// <summary>
		/// Plays frames for these seconds: Start once per component, Update, then the coroutines
		/// that are due, for active objects.
		/// </summary>
		public static void Play (float seconds) {
			for (int end = frame + (int)Math.Round (seconds / Time.deltaTime); frame < end; ) {
				Time.time = ++frame * Time.deltaTime;
				foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.started)) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
				Behaviours ().ForEach (b => b.Call ("Update"));
				Behaviours ().ForEach (b => b.ResumeDue ());
			}
		}

		/// <summary>
		/// Empties the scene and sets the clock back, so that a test starts clean.
		/// </summary>
		public static void Clear () {
			GameObject.scene.Clear ();
			frame = 0;
			Time.time = 0;
		}

		static List<MonoBehaviour> Behaviours () {
			return GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}
	}
}
