// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not the engine itself: only the
// members the scripts call, with Unity's order of Awake, OnEnable, Start, FixedUpdate, Update, Invoke,
// coroutines and Destroy. Host is the host's part, which Unity lacks: the frame step, a reset, input.
// There is no physics solver, renderer or audio device: the host delivers collisions with SendMessage,
// each transform keeps its own position, rotation and scale (a parent does not carry its children),
// rotations turn about z only, and prefabs are objects the host keeps inactive, so that they are
// neither updated nor found; Instantiate makes an active clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour owner, float due, object what)> timers = new List<(MonoBehaviour, float, object)> ();
		internal static readonly HashSet<object> down = new HashSet<object> ();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		// Keys (KeyCode) and buttons (by name) that are down in the next frame.
		public static void Press (params object[] keysOrButtons)
		{
			down.UnionWith (keysOrButtons);
		}

		public static void Step (float deltaTime = 0.02f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Run ("FixedUpdate");
			Run ("Update");
			down.Clear ();
			var due = timers.FindAll (e => e.due <= Time.time);
			timers.RemoveAll (e => e.due <= Time.time);
			// Invokes and coroutines first, then Destroy takes effect.
			foreach (var t in due.OrderBy (e => e.what is Object)) {
				if (t.what is Object o)
					Kill (o);
				else if (t.owner && t.what is string method)
					t.owner.Send (method);
				else if (t.owner)
					Resume (t.owner, (IEnumerator)t.what);
			}
		}

		// Empties the scene and sets time, prefs, input and the loaded level back to the start.
		public static void Reset ()
		{
			foreach (GameObject g in scene.ToArray ())
				Kill (g);
			timers.Clear ();
			down.Clear ();
			axes.Clear ();
			PlayerPrefs.prefs.Clear ();
			Time.time = Time.deltaTime = 0;
			AudioListener.pause = false;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
		}

		static void Run (string message)
		{
			foreach (MonoBehaviour b in scene.ToArray ().SelectMany (g => g.GetComponents<MonoBehaviour> ())) {
				if (b.Live && !b.started) {
					b.started = true;
					b.Send ("Start");
				}
				if (b.Live)
					b.Send (message);
			}
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext ())
				timers.Add ((owner, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), routine));
		}

		/// <summary>
		/// Only OnDisable is sent here; Unity also calls OnDestroy on destroyed components.
		/// </summary>
		internal static void Kill (Object o)
		{
			if (!o)
				return;
			GameObject[] tree = o is GameObject g ? g.Tree.ToArray () : new GameObject[0];
			Component[] parts = o is Component c ? new[] { c } : tree.SelectMany (t => t.components).ToArray ();
			foreach (Component part in parts.Where (part => part.Live))
				part.Send ("OnDisable");
			foreach (Component part in parts) {
				part.destroyed = true;
				part.gameObject.components.Remove (part);
			}
			foreach (GameObject t in tree) {
				t.destroyed = true;
				scene.Remove (t);
			}
			if (tree.Length > 0)
				tree[0].transform.parent = null;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public override string ToString () => name;

		public static void Destroy (Object o, float t = 0f)
		{
			Host.timers.Add ((null, Time.time + t, o));
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		/// <summary>
		/// Only the object's own components are copied, not its children, unlike Unity, which
		/// clones the whole hierarchy.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				Component part = (Component)c.MemberwiseClone ();
				part.gameObject = copy;
				part.awake = part.started = false;
				copy.components.Add (part);
			}
			foreach (Component part in copy.components.ToArray ())
				part.Turn (false);
			return original is GameObject ? copy as T : copy.components[source.components.IndexOf (original as Component)] as T;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.scene.Add (this);
		}

		public GameObject gameObject => this;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal IEnumerable<GameObject> Tree => new[] { this }.Concat (transform.children.SelectMany (c => c.gameObject.Tree));

		public void SetActive (bool value)
		{
			Component[] parts = GetComponentsInChildren<Component> ();
			bool[] was = parts.Select (c => c.Live).ToArray ();
			activeSelf = value;
			for (int i = 0; i < parts.Length; i++)
				parts[i].Turn (was[i]);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T part = new T { gameObject = this };
			components.Add (part);
			part.Turn (false);
			return part;
		}

		public T GetComponent<T> () => GetComponents<T> ().FirstOrDefault ();

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public T[] GetComponentsInChildren<T> () => Tree.SelectMany (g => g.components.OfType<T> ()).ToArray ();

		/// <summary>
		/// A missing receiver is ignored here; Unity logs an error for it by default.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				c.Send (methodName, value);
		}

		public static GameObject Find (string name) => Host.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);

		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();

		/// <summary>
		/// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.scene.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		internal virtual bool Live => !destroyed && gameObject.activeInHierarchy;

		// Awake on the first time the component is live, then OnEnable or OnDisable when that changed.
		internal void Turn (bool was)
		{
			if (Live && !awake) {
				awake = true;
				Send ("Awake");
			}
			if (Live != was)
				Send (Live ? "OnEnable" : "OnDisable");
		}

		internal void Send (string method, params object[] args)
		{
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T[] GetComponents<T> () => gameObject.GetComponents<T> ();

		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();

		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get => on;
			set {
				bool was = Live;
				on = value;
				Turn (was);
			}
		}

		internal override bool Live => on && base.Live;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Host.timers.Add ((this, Time.time + time, methodName));
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Host.Resume (this, routine);
		}

		// As in Unity, a name stops only coroutines started by that name, and StartCoroutine(IEnumerator)
		// starts none so.
		public void StopCoroutine (string methodName)
		{
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform root => parent == null ? this : parent.root;

		/// <summary>
		/// Only direct children are matched by exact name; Unity also accepts a path with slashes.
		/// </summary>
		public Transform Find (string name) => children.FirstOrDefault (c => c.gameObject.name == name);

		public Transform FindChild (string name) => Find (name);

		public Transform GetChild (int index) => children[index];

		public void Rotate (Vector3 eulers)
		{
			rotation = Quaternion.Euler (0, 0, rotation.eulerAngles.z + eulers.z);
		}

		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 right => new Vector2 (1, 0);

		public Vector2 normalized {
			get {
				float m = (float)Math.Sqrt (x * x + y * y);
				return m == 0 ? default : new Vector2 (x / m, y / m);
			}
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);

		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);

		public override string ToString () => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		float angle;

		public static Quaternion identity => default;

		public static Quaternion Euler (float x, float y, float z) => new Quaternion { angle = z };

		public static Quaternion AngleAxis (float angle, Vector3 axis) => Euler (0, 0, angle * axis.z);

		public Vector3 eulerAngles => new Vector3 (0, 0, Mathf.Repeat (angle, 360));

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			double r = q.angle * Math.PI / 180;
			return new Vector3 ((float)(v.x * Math.Cos (r) - v.y * Math.Sin (r)), (float)(v.x * Math.Sin (r) + v.y * Math.Cos (r)), v.z);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Repeat (float t, float length) => t - (float)Math.Floor (t / length) * length;

		public static float Abs (float f) => Math.Abs (f);

		public static float Sign (float f) => f >= 0 ? 1 : -1;

		public static float Atan2 (float y, float x) => (float)Math.Atan2 (y, x);
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();

		public static int Range (int min, int max) => source.Next (min, max);

		public static float Range (float min, float max) => min + (float)source.NextDouble () * (max - min);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Space, A }

	public static class Input
	{
		/// <summary>
		/// This stub returns the value the host set, at once and unsmoothed, and 0 for an unset
		/// axis; Unity smooths keyboard axes and throws for an axis not set up.
		/// </summary>
		public static float GetAxis (string axisName) => Host.axes.TryGetValue (axisName, out float value) ? value : 0;

		public static bool GetKeyDown (KeyCode key) => Host.down.Contains (key);

		public static bool GetButtonDown (string buttonName) => Host.down.Contains (buttonName);
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		// There are no build settings, so a level loaded by name has no index and one loaded by index no name.
		public static void LoadLevel (int index) => Load (index, "");

		public static void LoadLevel (string name) => Load (-1, name);

		/// <summary>
		/// The current objects are destroyed at once and none are made; in Unity the load completes
		/// on the next frame and brings the scene's own objects.
		/// </summary>
		static void Load (int index, string name)
		{
			Debug.Log ("Loading level " + index + " " + name);
			loadedLevel = index;
			loadedLevelName = name;
			foreach (GameObject g in Host.scene.ToArray ())
				if (!g.transform.root.gameObject.kept)
					Host.Kill (g);
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("Opening URL " + url);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory only and are lost when the process ends, unlike Unity, which
		/// saves them to disk.
		/// </summary>
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key) => prefs.ContainsKey (key);

		public static int GetInt (string key) => prefs.TryGetValue (key, out object v) && v is int i ? i : 0;

		public static void SetInt (string key, int value) => prefs[key] = value;

		public static string GetString (string key) => prefs.TryGetValue (key, out object v) && v is string s ? s : "";

		public static void SetString (string key, string value) => prefs[key] = value;
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float startTime = float.NegativeInfinity;

		public bool isPlaying => clip != null && Time.time < startTime + clip.length;

		public void Play ()
		{
			startTime = Time.time;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			GameObject oneShot = new GameObject ("One shot audio");
			oneShot.transform.position = position;
			AudioSource source = oneShot.AddComponent<AudioSource> ();
			source.clip = clip;
			source.Play ();
			Object.Destroy (oneShot, clip.length);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Resources
	{
		// A blank placeholder clip of that name.
		public static Object Load (string path) => new AudioClip { name = path };
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Vector2 GetTextureOffset (string name) => offsets.TryGetValue (name, out Vector2 offset) ? offset : default;

		public void SetTextureOffset (string name, Vector2 offset) => offsets[name] = offset;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public string sortingLayerName = "Default";
	}

	public class Sprite : Object
	{
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		// A mass of 1, pushed for the frame's time.
		public void AddForce (Vector2 force)
		{
			velocity += force * Time.deltaTime;
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;

		public Collision2D (GameObject other)
		{
			gameObject = other;
		}
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;

		/// <summary>
		/// Parameters, triggers and states are ignored here; Unity's Animator stores them and
		/// drives its state machine.
		/// </summary>
		public void SetFloat (string name, float value)
		{
		}

		public void SetTrigger (string name)
		{
		}

		public void Play (string stateName)
		{
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}
