// Stand-in for the Unity engine (not Unity itself): only the members that the scripts in src/ call,
// plus Engine, the smallest loop that plays a scene for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// Destroy takes effect at once in this stub: the object and its children leave the scene
		/// straight away. Unity delays destruction until after the current frame's updates.
		/// </summary>
		public static void Destroy(Object o)
		{
			o.destroyed = true;
			GameObject go = o as GameObject;
			if(go != null)
			{
				Engine.objects.Remove(go);
				foreach(Component c in go.components)
				{
					c.destroyed = true;
				}
				foreach(Transform child in go.transform)
				{
					Destroy(child.gameObject);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName)
		{
			Engine.Run(this, (IEnumerator)Engine.Call(this, methodName, null));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach(Transform child in transform)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		/// <summary>
		/// A message that no component handles is silently dropped here. Unity's default logs an
		/// error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach(MonoBehaviour b in GetComponents<MonoBehaviour>())
			{
				Engine.Call(b, methodName, value);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		Transform _parent;
		List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			// Position here is not relative to the parent, and assigning null throws. In Unity,
			// moving a parent moves its children, and null detaches the transform.
			set { _parent = value; value.children.Add(this); }
		}

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }

		public override string ToString()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Screen
	{
		/// <summary>
		/// Width is assignable in this stub so tests can change it; Unity's Screen.width is
		/// read-only.
		/// </summary>
		public static int width = 1024;
		public static bool fullScreen;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
	}

	public class Collider : Behaviour
	{
	}

	public class Renderer : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		public string clip;

		public void Play(string animation)
		{
			clip = animation;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, whereas Unity writes PlayerPrefs to disk.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor, OSXWebPlayer, WindowsWebPlayer, Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void LoadLevel(string name)
		{
			Engine.pending = name;
		}

		/// <summary>
		/// This stub only prints the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WWW
	{
		static HttpClient client = new HttpClient();
		Task<string> request;

		public WWW(string url)
		{
			request = client.GetStringAsync(url);
		}

		internal bool isDone { get { return request.IsCompleted; } }

		public string text { get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; } }
	}

	/// <summary>
	/// The loop: a frame advances Time, starts and updates the enabled behaviours of active objects,
	/// resumes due coroutines, then loads the level that LoadLevel asked for and plays its first frame.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string level;
		internal static string pending;
		static List<Routine> routines = new List<Routine>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
		}

		// For the tests: empty prefs and Time rewound, as at launch; Load empties the scene.
		public static void Reset()
		{
			PlayerPrefs.values.Clear();
			Time.time = 0;
		}

		public static void Load(string name)
		{
			objects.Clear();
			routines.Clear();
			pending = null;
			level = name;
			Console.WriteLine("level " + name);
			scenes[name]();
		}

		public static void Frame(float step)
		{
			Routine[] due = routines.ToArray();
			Time.deltaTime = step;
			Time.time += step;
			Play(true);
			Play(false);
			foreach(Routine r in due)
			{
				WWW www = r.body.Current as WWW;
				if(r.owner && (www != null ? www.isDone : Time.time >= r.wake))
				{
					Step(r);
				}
			}
			if(pending != null)
			{
				Load(pending);
				Frame(step);
			}
		}

		static void Play(bool start)
		{
			foreach(GameObject o in objects.ToArray())
			{
				foreach(MonoBehaviour b in o.GetComponents<MonoBehaviour>())
				{
					// Start once, before the behaviour's first Update.
					if(b && b.enabled && o.active && b.started != start)
					{
						b.started = true;
						Call(b, start ? "Start" : "Update", null);
					}
				}
			}
		}

		internal static object Call(object target, string methodName, object value)
		{
			MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null)
			{
				return null;
			}
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch(Exception e)
			{
				Debug.Log(e.GetType() + ": " + e.Message);
				more = false;
			}
			WaitForSeconds wait = more ? r.body.Current as WaitForSeconds : null;
			r.wake = Time.time + (wait != null ? wait.seconds : 0);
			if(!more)
			{
				routines.Remove(r);
			}
		}
	}
}
