// Stand-in for the Unity engine, not the engine: only the members that the game's scripts and example/ call.
// There is no screen or speaker: audio writes a line for each clip that it starts or stops.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Unlike Unity, which also accepts a component and destroys at the end of the frame, this
		/// removes only a GameObject, with its children, at once; other objects are ignored.
		/// </summary>
		public static void Destroy (Object obj) {
			(obj as GameObject)?.Remove ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
		internal readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)> ();

		public void StartCoroutine (IEnumerator routine) { Resume (routine); }

		// Runs the coroutine to its next yield; a WaitForSeconds holds it for that much scaled time.
		internal void Resume (IEnumerator routine) {
			if (routine.MoveNext ()) {
				routines.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
			}
		}

		internal void Call (string message) {
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}
	}

	public sealed class GameObject : Object {
		public static readonly List<GameObject> all = new List<GameObject> ();
		readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
			EngineLoop.Wake ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// Unity throws for a tag missing from its tag list; here any tag string just gives an
			// array, empty if nothing matches.
			return all.Where (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}

		internal void Remove () {
			destroyed = true;
			all.Remove (this);
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Remove ();
			}
			transform.SetParent (null);
		}
	}

	public class Transform : Component {
		Vector3 localPosition;
		public Transform parent { get; private set; }

		// Children move with their parent.
		public Vector3 position {
			// Unlike Unity, the parent's rotation and scale are not applied: the world position is
			// the parent's position plus the local offset.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		internal readonly List<Transform> children = new List<Transform> ();
		Quaternion rotation = Quaternion.Identity;

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children[index]; }

		public void SetParent (Transform newParent) {
			Vector3 keep = position;
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
			position = keep;
		}

		// Degrees about the object's own axes, Z then X then Y.
		public void Rotate (float x, float y, float z) {
			float toRadians = MathF.PI / 180f;
			rotation *= Quaternion.CreateFromYawPitchRoll (y * toRadians, x * toRadians, z * toRadians);
		}

		// Moves along the object's own axes.
		public void Translate (Vector3 translation) {
			System.Numerics.Vector3 move = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (translation.x, translation.y, translation.z), rotation);
			position = new Vector3 (position.x + move.X, position.y + move.Y, position.z + move.Z);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }

		public static Vector3 operator * (Vector3 v, float d) { return new Vector3 (v.x * d, v.y * d, v.z * d); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static float Distance (Vector3 a, Vector3 b) {
			return MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1f;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		/// <summary>
		/// Unity saves these to disk across runs; here they live only in this dictionary while the
		/// process runs.
		/// </summary>
		public static int GetInt (string key, int defaultValue) { return ints.TryGetValue (key, out int value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public static Camera main { get { return GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault ()?.GetComponent<Camera> (); } }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class BoxCollider2D : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Console.WriteLine ("play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop () {
			if (isPlaying) {
				Console.WriteLine ("stop " + clip.name);
			}
			isPlaying = false;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Console.WriteLine ("play " + clip.name);
		}
	}

	public static class Input {
		// Keys held down for the next frame.
		public static readonly HashSet<string> held = new HashSet<string> ();

		public static bool GetKey (string name) { return held.Contains (name); }
	}

	public static class Application {
		public static bool quitRequested;

		/// <summary>
		/// Unity ends the player here; this only sets quitRequested, which Host.Main checks before
		/// reading the next command.
		/// </summary>
		public static void Quit () { quitRequested = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// The engine's own loop, which the host drives.
	public static class EngineLoop {
		internal static bool loading;

		// The scripts of active objects that are still in the scene, checked as each one is reached.
		static IEnumerable<MonoBehaviour> Live () {
			foreach (GameObject go in GameObject.all.ToArray ()) {
				foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour> ()) {
					if (!go.destroyed && go.activeInHierarchy) {
						yield return script;
					}
				}
			}
		}

		// Awake, once, on each script whose object is active, but not while a scene is still being built.
		public static void Wake () {
			if (loading) {
				return;
			}
			foreach (MonoBehaviour script in Live ()) {
				if (!script.awake) {
					script.awake = true;
					script.Call ("Awake");
				}
			}
		}

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Live ()) {
				if (script.enabled) {
					if (!script.started) {
						script.started = true;
						script.Call ("Start");
					}
					script.Call ("Update");
				}
			}
			foreach (MonoBehaviour script in Live ()) {
				foreach (var waiting in script.routines.ToArray ()) {
					if (Time.time >= waiting.at) {
						script.routines.Remove (waiting);
						script.Resume (waiting.routine);
					}
				}
			}
			Input.held.Clear ();
		}
	}
}
