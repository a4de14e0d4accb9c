// Plain stand-in of the Unity engine, not the engine itself: objects, scripts, frames, coroutines,
// input, PlayerPrefs and scenes, only as far as the game's scripts, the example and the tests call
// them. Left out: rendering, asset and scene files, serialization, hierarchies (parent is kept, but
// positions are world positions only) and every member that nothing calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies a GameObject and its components, fields and all. The copy is active: a prefab here
		// is an inactive object of the scene.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components) {
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			Engine.Wake (copy);
			return copy as T;
		}

		// A component goes at once; a GameObject at the end of the frame, after OnDestroy.
		public static void Destroy (Object obj)
		{
			if (obj is Component component)
				component.gameObject.components.Remove (component);
			else
				Engine.destroyed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Runs the script's Awake at once, or, while a scene is built, once it is built.
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			Engine.Wake (this);
			return component;
		}

		// Calls the method, private ones too, on each script of the object that has it.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
				script.Call (methodName, value);
		}

		// The first object of the scene with this name, active or not.
		public static GameObject Find (string name)
		{
			return Engine.objects.Find (o => o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the routine to its first yield now; the engine resumes it in later frames.
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (this, routine);
		}

		internal void Call (string methodName, object value)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;

		public void Translate (Vector3 translation)
		{
			position += translation;
		}

		// Rotation is left out: the point is scaled, then moved to this position.
		public Vector3 TransformPoint (Vector3 point)
		{
			return position + new Vector3 (point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
	}

	public enum KeyCode { Space, LeftArrow, RightArrow, Mouse0 }

	// Down and Up hold only in the frame of the change.
	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static bool GetKey (KeyCode key) { return Engine.held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return Engine.down.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return Engine.up.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return GetKeyDown (KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp (int button) { return GetKeyUp (KeyCode.Mouse0 + button); }
	}

	// Kept in PlayerPrefs.txt beside the running program, a "key TAB value" a line, written on each change.
	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				return prefs ??= File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
			}
		}

		public static int GetInt (string key) { return int.TryParse (Prefs.GetValueOrDefault (key), out int value) ? value : 0; }
		public static float GetFloat (string key) { return float.TryParse (Prefs.GetValueOrDefault (key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0; }
		public static void SetInt (string key, int value) { Set (key, value.ToString (CultureInfo.InvariantCulture)); }
		public static void SetFloat (string key, float value) { Set (key, value.ToString (CultureInfo.InvariantCulture)); }

		public static void DeleteAll ()
		{
			Prefs.Clear ();
			Save ();
		}

		static void Set (string key, string value)
		{
			Prefs [key] = value;
			Save ();
		}

		static void Save ()
		{
			File.WriteAllLines (path, Prefs.Select (p => p.Key + "\t" + p.Value));
		}
	}

	// The engine's own part, for the example and the tests: scenes, frames and input.
	public static class Engine
	{
		public const float deltaTime = 0.02f;
		public static Vector3 mousePosition;
		internal static float time;
		internal static string scene = "", sceneToLoad;
		internal static List<GameObject> objects = new (), destroyed = new ();
		internal static HashSet<KeyCode> held = new (), down = new (), up = new ();
		static Dictionary<string, Action> builders = new ();
		static HashSet<MonoBehaviour> awake = new (), started = new ();
		static List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> routines = new ();
		static bool building;
		static int frame;

		// Builds what the scene would hold when SceneManager loads it.
		public static void AddScene (string name, Action build)
		{
			builders [name] = build;
		}

		public static void Press (KeyCode key)
		{
			held.Add (key);
			down.Add (key);
		}

		public static void Release (KeyCode key)
		{
			held.Remove (key);
			up.Add (key);
		}

		// Steps frames of deltaTime: Start, FixedUpdate, physics, Update, coroutines, end of frame.
		public static void Frames (int count = 1)
		{
			for (int i = 0; i < count; i++) {
				frame++;
				time += deltaTime;
				foreach (MonoBehaviour script in Live ())
					if (started.Add (script))
						script.Call ("Start", null);
				foreach (MonoBehaviour script in Live ().Where (started.Contains))
					script.Call ("FixedUpdate", null);
				// Plain physics: no gravity, collisions or joints.
				foreach (Rigidbody2D body in objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<Rigidbody2D> ()))
					if (!body.isKinematic)
						body.transform.position += (Vector3)(body.velocity * deltaTime);
				foreach (MonoBehaviour script in Live ().Where (started.Contains))
					script.Call ("Update", null);
				foreach (var r in routines.ToList ())
					if (r.frame < frame && time + 0.0001f >= r.until && routines.Remove (r))
						Resume (r.owner, r.routine);
				EndFrame ();
			}
		}

		public static void Reset ()
		{
			objects.Clear ();
			destroyed.Clear ();
			routines.Clear ();
			awake.Clear ();
			started.Clear ();
			builders.Clear ();
			held.Clear ();
			down.Clear ();
			up.Clear ();
			scene = "";
			sceneToLoad = null;
			time = 0;
			PlayerPrefs.DeleteAll ();
		}

		static List<MonoBehaviour> Live ()
		{
			return objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (s => s.enabled).ToList ();
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}

		internal static void Wake (GameObject obj)
		{
			if (!building)
				foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour> ().ToList ())
					if (awake.Add (script))
						script.Call ("Awake", null);
		}

		static void EndFrame ()
		{
			foreach (GameObject obj in destroyed.ToList ())
				Remove (obj);
			destroyed.Clear ();
			if (sceneToLoad != null) {
				objects.ToList ().ForEach (Remove);
				scene = sceneToLoad;
				sceneToLoad = null;
				building = true;
				if (builders.TryGetValue (scene, out Action build))
					build ();
				building = false;
				objects.ToList ().ForEach (Wake);
			}
			routines.RemoveAll (r => !objects.Contains (r.owner.gameObject));
			down.Clear ();
			up.Clear ();
		}

		static void Remove (GameObject obj)
		{
			if (objects.Remove (obj))
				obj.SendMessage ("OnDestroy");
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// The scene changes at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = Engine.scene };
		}
	}
}
