// Stand-in for the Unity engine's static services (Time, Input, Application, PlayerPrefs, Debug,
// Random, Resources, Physics, layers) and Host, the part the Unity player plays: it runs frames,
// loads scenes through the host's builder, feeds input and resets everything for tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class NotConverted : Attribute { }

	public sealed class NotRenamed : Attribute { }

	public static class Time
	{
		static float _time;
		static int _frameCount;

		public static float timeScale = 1;
		/// <summary>
		/// Each frame here lasts exactly 1/60 of a second times timeScale: at timeScale 0.5,
		/// deltaTime is 1/120. Unity instead measures the real time since the last frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float time { get { return _time; } }
		public static int frameCount { get { return _frameCount; } }

		internal static void beginFrame()
		{
			_frameCount++;
			_time += deltaTime;
		}

		internal static void reset()
		{
			_time = 0;
			_frameCount = 0;
			timeScale = 1;
		}
	}

	public static class Input
	{
		static HashSet<KeyCode> _held = new HashSet<KeyCode>();
		static HashSet<KeyCode> _frameHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> _down = new HashSet<KeyCode>();
		static HashSet<KeyCode> _up = new HashSet<KeyCode>();
		static Vector3 _mouse;
		static Touch[] _touches = new Touch[0];

		public static bool GetKey(KeyCode key) { return _frameHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static Vector3 mousePosition { get { return _mouse; } }
		public static Touch[] touches { get { return _touches; } }

		internal static void set(Vector3 mouse, KeyCode[] held)
		{
			_mouse = mouse;
			_held = new HashSet<KeyCode>(held);
		}

		// A held mouse button also arrives as one touch, as on the phone.
		internal static void beginFrame()
		{
			_down = new HashSet<KeyCode>(_held);
			_down.ExceptWith(_frameHeld);
			_up = new HashSet<KeyCode>(_frameHeld);
			_up.ExceptWith(_held);
			_frameHeld = new HashSet<KeyCode>(_held);
			_touches = new Touch[0];
			if (_held.Contains(KeyCode.Mouse0))
				_touches = new Touch[] { new Touch { position = _mouse, phase = _down.Contains(KeyCode.Mouse0) ? TouchPhase.Began : TouchPhase.Stationary } };
		}

		internal static void reset()
		{
			_held.Clear();
			_frameHeld.Clear();
			_down.Clear();
			_up.Clear();
			_mouse = Vector3.zero;
			_touches = new Touch[0];
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Scene.pendingLoad = name; }
		public static void Quit() { Host.quit = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory only, so they are gone when the process ends; Unity's
		/// PlayerPrefs are saved to storage and kept between runs.
		/// </summary>
		internal static Dictionary<string, int> _ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return _ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { _ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		/// <summary>
		/// The generator always starts from seed 0, so every run draws the same numbers; Unity
		/// seeds its generator differently on each start.
		/// </summary>
		static System.Random _random = new System.Random(0);

		public static int seed { set { _random = new System.Random(value); } }
		public static float value { get { return (float)_random.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}

	public struct LayerMask
	{
		internal static Dictionary<string, int> _names = new Dictionary<string, int>();
		public int value;

		/// <summary>
		/// Only names registered through Host.NameLayer are known here, so even "Default" gives -1
		/// until it is named; in Unity the built-in layers are always known, and "Default" gives 0.
		/// </summary>
		public static int NameToLayer(string name)
		{
			int layer;
			return _names.TryGetValue(name, out layer) ? layer : -1;
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		// Tests the 2D boxes of enabled colliders on the mask's layers.
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			foreach (Collider c in Scene.liveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				float near = 0, far = distance;
				if (!slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far) || !slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far))
					continue;
				return true;
			}
			return false;
		}

		static bool slab(float o, float d, float lo, float hi, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f)
				return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		internal static Dictionary<string, Object> _placeholders = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }

		// Text files come from Resources/ beside the game; prefabs the host registered; any other
		// prefab, transform or material is a blank placeholder, as missing art is.
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (_prefabs.TryGetValue(path, out prefab))
				return asType(prefab, type);
			if (type == null || type == typeof(TextAsset))
			{
				foreach (string ext in new[] { ".xml", ".txt" })
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file))
						return new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
				}
				if (type != null)
					return null;
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object placeholder;
			if (type == typeof(Material))
			{
				if (!_placeholders.TryGetValue("material:" + path, out placeholder))
					_placeholders["material:" + path] = placeholder = new Material(name);
				return placeholder;
			}
			if (!_placeholders.TryGetValue(path, out placeholder))
				_placeholders[path] = placeholder = new GameObject(name, false);
			return asType((GameObject)placeholder, type);
		}

		static Object asType(GameObject go, Type type)
		{
			if (type == null || type == typeof(GameObject) || type == typeof(Object))
				return go;
			return go.GetComponent(type);
		}
	}

	// The host's part, played by the Unity player: what example/ and tests/ drive.
	public static class Host
	{
		public static Action<string> sceneLoader;
		public static bool quit;

		public static void LoadScene(string name) { Scene.load(name); }

		public static void Frame() { Scene.frame(); }

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Scene.frame();
		}

		// What is held from the next frame on: keys (Mouse0 is the mouse button) and the pointer.
		public static void SetInput(Vector3 mousePosition, params KeyCode[] held) { Input.set(mousePosition, held); }

		public static void SetInput(params KeyCode[] held) { Input.set(Input.mousePosition, held); }

		// The prefab leaves the scene; Resources.Load(path) gives it from then on.
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			Scene.remove(prefab);
			Resources._prefabs[path] = prefab;
		}

		public static void NameLayer(string name, int layer) { LayerMask._names[name] = layer; }

		public static void Reset()
		{
			Scene.clear();
			Time.reset();
			Input.reset();
			PlayerPrefs._ints.Clear();
			Resources._prefabs.Clear();
			Resources._placeholders.Clear();
			LayerMask._names.Clear();
			Application.loadedLevelName = null;
			Application.targetFrameRate = 0;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
			AudioListener.pause = false;
			Random.seed = 0;
			sceneLoader = null;
			quit = false;
			foreach (Type t in typeof(Host).Assembly.GetTypes())
			{
				MethodInfo reset = t == typeof(Host) || t.ContainsGenericParameters ? null
					: t.GetMethod("Reset", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (reset != null)
					reset.Invoke(null, null);
			}
		}
	}
}
