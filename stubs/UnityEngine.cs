// Plain stand-in for the Unity engine, which does not run here: only what the game calls.
// Its frame loop behaves as Unity's; Engine holds the few calls of the host (example/, tests/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original)
		{
			return Engine.Build(((Prefab)original).recipe);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).m_kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
				found.AddRange(go.components.Cast<Object>().Prepend(go).OfType<T>());
			return found.ToArray();
		}
	}

	class Prefab : Object
	{
		public Action recipe;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool m_awoken, m_enabled, m_started;

		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;

		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool m_active = true, m_kept;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			m_active = value;
			Engine.Sync();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Sync();
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		// Reaches private methods of every script on the object, as Unity's does.
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo method = c.GetType().GetMethod(methodName, Engine.Flags);
				if (method == null)
					continue;
				received = true;
				ParameterInfo[] p = method.GetParameters();
				Engine.Invoke(c, method, p.Length == 0 ? null : new object[] { Convert.ChangeType(value, p[0].ParameterType) });
			}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	// The host's side of the engine: recipes for scenes and prefabs, frames, keys, and a clear start.
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, Action> recipes = new Dictionary<string, Action>();
		internal static List<KeyCode> keys = new List<KeyCode>();
		static int s_building;

		public static void Register(string name, Action recipe)
		{
			recipes[name] = recipe;
		}

		public static void Press(KeyCode key)
		{
			keys.Add(key);
		}

		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Component[] all = objects.SelectMany(o => o.components).ToArray();
			foreach (Component c in all)
				if (c.m_enabled && !c.m_started)
				{
					c.m_started = true;
					Call(c, "Start");
				}
			foreach (Component c in all)
				if (c.m_enabled && c.m_started)
					Call(c, "Update");
			Application.Advance();
			keys.Clear();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Destroy(go);
			keys.Clear();
			Time.timeScale = 1;
			Screen.width = 800;
			Screen.height = 480;
			Application.Reset();
			Social.Active = null;
			PlayerPrefs.s_prefs = null;
		}

		// Objects made together get Awake and OnEnable only once all of them are made.
		internal static GameObject Build(Action recipe)
		{
			int first = objects.Count;
			s_building++;
			recipe();
			s_building--;
			Sync();
			return objects.Count > first ? objects[first] : null;
		}

		// Calls Awake, OnEnable and OnDisable where an object's state in the hierarchy changed.
		internal static void Sync()
		{
			if (s_building > 0)
				return;
			foreach (GameObject go in objects.ToArray())
			{
				bool live = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray())
				{
					if (live && !c.m_enabled)
					{
						c.m_enabled = true;
						if (!c.m_awoken)
						{
							c.m_awoken = true;
							Call(c, "Awake");
						}
						Call(c, "OnEnable");
					}
					else if (!live && c.m_enabled)
					{
						c.m_enabled = false;
						Call(c, "OnDisable");
					}
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				End((Component)obj);
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			foreach (GameObject child in objects.Where(o => o.transform.parent == go.transform).ToArray())
				Destroy(child);
			objects.Remove(go);
			foreach (Component c in go.components.ToArray())
				End(c);
		}

		static void End(Component c)
		{
			if (c.m_enabled)
			{
				c.m_enabled = false;
				Call(c, "OnDisable");
			}
			if (c.m_awoken)
			{
				c.m_awoken = false;
				Call(c, "OnDestroy");
			}
		}

		static void Call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, Flags, null, Type.EmptyTypes, null);
			if (m != null)
				Invoke(c, m, null);
		}

		// An exception thrown by a script is logged, and the frame goes on.
		internal static void Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}

	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2();

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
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

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
		internal string m_levelName;
	}

	public static class Application
	{
		static AsyncOperation s_async;
		static bool s_quit;

		public static string loadedLevelName { get; private set; }
		public static bool isPlaying { get { return !s_quit; } }
		public static bool isLoadingLevel { get { return s_async != null; } }
		public static string bundleIdentifier { get { return "com.quarorio.game"; } }

		// The scene's objects go, but for those given to DontDestroyOnLoad, and the named scene is built.
		public static void LoadLevel(string name)
		{
			s_async = null;
			if (!Engine.recipes.ContainsKey(name))
			{
				Debug.Log("Level '" + name + "' could not be loaded");
				return;
			}
			foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && !o.m_kept).ToArray())
				Object.Destroy(go);
			loadedLevelName = name;
			Debug.Log("Loaded level " + name);
			Engine.Build(Engine.recipes[name]);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			s_async = new AsyncOperation();
			s_async.m_levelName = name;
			return s_async;
		}

		// At each frame's end: progress rises up to 0.9, then the level loads once activation is allowed.
		internal static void Advance()
		{
			AsyncOperation op = s_async;
			if (op == null)
				return;
			if (op.progress < 0.9f)
				op.progress = Math.Min(0.9f, op.progress + 0.25f);
			else if (op.allowSceneActivation)
			{
				LoadLevel(op.m_levelName);
				op.progress = 1;
			}
		}

		internal static void Reset()
		{
			s_async = null;
			loadedLevelName = null;
			s_quit = false;
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			s_quit = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}

	// Kept in a file beside the program, so that they last from one run to the next.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> s_prefs;

		static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Prefs
		{
			get
			{
				if (s_prefs == null)
					s_prefs = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
				return s_prefs;
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Save()
		{
			File.WriteAllLines(FilePath, s_prefs.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			return Engine.recipes.ContainsKey(path) ? new Prefab { name = path, recipe = Engine.recipes[path] } : null;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool mute, loop, isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip clip) { }
	}

	public class BoxCollider2D : Component
	{
		public Vector2 size;
	}

	public struct RaycastHit2D
	{
		public BoxCollider2D collider;
	}

	public static class Physics2D
	{
		// A ray along Vector2.zero, as the game casts it, hits the first box that holds its origin.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			hit.collider = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(b =>
				Math.Abs(origin.x - b.transform.position.x) <= b.size.x / 2 && Math.Abs(origin.y - b.transform.position.y) <= b.size.y / 2);
			return hit;
		}
	}

	public class Camera
	{
		public static readonly Camera main = new Camera();

		// One screen pixel is one world unit.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active != null)
				Active.ReportProgress(achievementID, progress, callback);
			else
				callback(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}
}
