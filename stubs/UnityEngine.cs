// Stand-in for the Unity engine (UnityEngine), which can't run here. It holds only the members that
// the game's scripts and the host call, and does the engine's part only as far as the scripts rely
// on it: the loaded scene's objects, frames with their messages and Invokes, scene loads. What a
// player would see is printed, one line each and only when it changes: that output is the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part: the scene's objects, the frame loop, pending Invokes and the printed screen.
	/// </summary>
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		public static string[] scenes;
		public static Action<int> layout;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static int pending = -1;
		static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
		static float time;
		static bool loading;

		public static void Reset (TextWriter output)
		{
			Out = output;
			quit = false;
			Input.acceleration = new Vector3 ();
			PlayerPrefs.prefs.Clear ();
			Time.timeScale = 1;
		}

		/// <summary>
		/// Replaces the scene's objects with the layout of that build index; their messages start
		/// with the next frame.
		/// </summary>
		public static void Load (int index)
		{
			objects.Clear ();
			invokes.Clear ();
			pending = -1;
			loading = true;
			layout (index);
			loading = false;
			Application.loadedLevel = index;
			Show ("scene " + scenes [index] + " loaded");
		}

		/// <summary>
		/// Awake and OnEnable as objects become active, Start before a behaviour's first Update,
		/// Update on enabled behaviours of active objects, then the Invokes due in scaled time and
		/// a scene load asked for during the frame.
		/// </summary>
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			var all = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in all) {
				bool active = b.gameObject.activeInHierarchy;
				if (active && !b.awoken) {
					b.awoken = true;
					Send (b, "Awake");
				}
				if (active && b.enabled && !b.live)
					Send (b, "OnEnable");
				b.live = active && b.enabled;
			}
			foreach (var b in all.Where (b => b.live && !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (var b in all.Where (b => b.started && b.enabled && b.gameObject.activeInHierarchy))
				Send (b, "Update");
			foreach (var due in invokes.Where (i => i.Item3 <= time).ToList ()) {
				invokes.Remove (due);
				Send (due.Item1, due.Item2);
			}
			if (pending >= 0)
				Load (pending);
		}

		/// <summary>
		/// Calls the message on the behaviour if it has it, private or public; an exception is
		/// printed and the frame goes on, as in Unity.
		/// </summary>
		public static void Send (Component target, string message, params object[] args)
		{
			var method = target.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Show (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Show (string line)
		{
			if (!loading)
				Out.WriteLine (line);
		}

		internal static void Later (MonoBehaviour behaviour, string method, float delay)
		{
			invokes.Add (Tuple.Create (behaviour, method, time + delay));
		}

		internal static IEnumerable<Component> FindAll (Type type, bool includeInactive = false)
		{
			return objects.Where (o => includeInactive || o.activeInHierarchy).SelectMany (o => o.components).Where (type.IsInstanceOfType);
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// The only thing instantiated is a blank placeholder, so the copy is a new blank object.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			return new GameObject (original.name + "(Clone)");
		}

		public static Object FindObjectOfType (Type type, bool includeInactive = false)
		{
			return Engine.FindAll (type, includeInactive).FirstOrDefault ();
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return (T) FindObjectOfType (typeof (T));
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.FindAll (typeof (T)).Cast<T> ().ToArray ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (value != active)
				Engine.Show (name + (value ? " shown" : " hidden"));
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// This object's component, else the first found on its active children.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component
		{
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++)
				if (transform.GetChild (i).gameObject.activeSelf)
					found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}

		/// <summary>
		/// Finds active objects only.
		/// </summary>
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public virtual bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		/// <summary>
		/// Calls the method after that many seconds of scaled time.
		/// </summary>
		public void Invoke (string methodName, float time)
		{
			Engine.Later (this, methodName, time);
		}

		public static void print (object message)
		{
			Engine.Show (message.ToString ());
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		Vector3 angles;
		Transform up;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return up; }
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Reads back in 0..360.
		/// </summary>
		public Vector3 localEulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		static float Wrap (float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}

		/// <summary>
		/// Moves along the object's own axes: the angles turn the move about z, then x, then y.
		/// </summary>
		public void Translate (Vector3 translation)
		{
			double z = angles.z * Math.PI / 180, x = angles.x * Math.PI / 180, y = angles.y * Math.PI / 180;
			double x1 = translation.x * Math.Cos (z) - translation.y * Math.Sin (z);
			double y1 = translation.x * Math.Sin (z) + translation.y * Math.Cos (z);
			double y2 = y1 * Math.Cos (x) - translation.z * Math.Sin (x);
			double z2 = y1 * Math.Sin (x) + translation.z * Math.Cos (x);
			position = new Vector3 (position.x + (float) (x1 * Math.Cos (y) + z2 * Math.Sin (y)),
			                        position.y + (float) y2,
			                        position.z + (float) (z2 * Math.Cos (y) - x1 * Math.Sin (y)));
		}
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

		public static Vector3 forward {
			get { return new Vector3 (0, 0, 1); }
		}

		public static Vector3 operator * (Vector3 vector, float factor)
		{
			return new Vector3 (vector.x * factor, vector.y * factor, vector.z * factor);
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max)
		{
			return Math.Clamp (value, min, max);
		}

		/// <summary>
		/// Eases from one value to the other as t goes from 0 to 1.
		/// </summary>
		public static float SmoothStep (float from, float to, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			t = t * t * (3f - 2f * t);
			return from + (to - from) * t;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	/// <summary>
	/// Kept in memory for the run; a key read as another type gives the default.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return prefs.TryGetValue (key, out object value) && value is int saved ? saved : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return prefs.TryGetValue (key, out object value) && value is float saved ? saved : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Set (key, value);
		}

		public static void SetFloat (string key, float value)
		{
			Set (key, value);
		}

		static void Set (string key, object value)
		{
			if (!value.Equals (prefs.GetValueOrDefault (key)))
				Engine.Show (FormattableString.Invariant ($"saved {key} = {value}"));
			prefs [key] = value;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The art isn't here: a blank placeholder object named as asked, outside the scene.
		/// </summary>
		public static Object Load (string path, Type systemTypeInstance)
		{
			var placeholder = new GameObject (path);
			Engine.objects.Remove (placeholder);
			return placeholder;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// The game's platform, so the scripts take their device branches.
		/// </summary>
		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		/// <summary>
		/// Takes effect at the end of the current frame.
		/// </summary>
		public static void LoadLevel (int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Array.IndexOf (Engine.scenes, name));
		}

		public static void OpenURL (string url)
		{
			Engine.Show ("open " + url);
		}

		public static void Quit ()
		{
			Engine.quit = true;
			Engine.Show ("quit");
		}
	}

	/// <summary>
	/// The host sets the key that is down this frame and the device's tilt.
	/// </summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static KeyCode keyDown;

		public static bool GetKeyDown (KeyCode key)
		{
			return key == keyDown;
		}

		/// <summary>
		/// No keyboard or joystick axes here.
		/// </summary>
		public static float GetAxis (string axisName)
		{
			return 0;
		}
	}

	public enum KeyCode { None, Escape }

	public enum RuntimePlatform { WindowsEditor, Android }

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class AudioSource : Behaviour
	{
		public void Play ()
		{
			Engine.Show (gameObject.name + " played");
		}
	}
}
