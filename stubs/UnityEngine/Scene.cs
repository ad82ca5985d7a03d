// Stand-in for the Unity player loop: the scene's objects, Instantiate and Destroy, messages
// found by name, coroutines, 2D triggers, and the frame in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the stub scene. Each call to frame starts new behaviours, sends trigger enter and exit,
	/// runs Update, resumes coroutines and runs LateUpdate. It then advances audio, carries out due
	/// Destroy calls and finally any pending level load. Awake is held back while a scene or clone
	/// is being built. Message methods found by name are cached per type.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int resumeFrame;
		internal float waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	internal static class Messages
	{
		static Dictionary<string, MethodInfo> _cache = new Dictionary<string, MethodInfo>();

		// Finds the method on the class or its bases, private ones too; paramCount -1 takes 0 or 1.
		internal static MethodInfo find(Type type, string name, int paramCount)
		{
			string key = type.FullName + ":" + name + ":" + paramCount;
			MethodInfo found;
			if (_cache.TryGetValue(key, out found))
				return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && (n == paramCount || (paramCount < 0 && n <= 1)))
					{
						found = m;
						break;
					}
				}
			_cache[key] = found;
			return found;
		}

		internal static void send(Component c, string name, params object[] args)
		{
			MethodInfo m = find(c.GetType(), name, args.Length);
			if (m != null)
				invoke(c, m, args.Length == 0 ? null : args);
		}

		internal static void invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				report(target.GetType().Name + "." + m.Name, e.InnerException);
			}
		}

		static string _lastReport;

		// One line an exception, and a repeat of the last one only once, like a collapsed console.
		internal static void report(string where, Exception e)
		{
			string trace = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			string line = "Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + trace;
			if (line != _lastReport)
				Console.WriteLine(line);
			_lastReport = line;
		}
	}

	internal static class Scene
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingLoad;
		static List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<Tuple<Collider, Collider>> _touching = new HashSet<Tuple<Collider, Collider>>();
		static List<Component> _pendingAwake = new List<Component>();
		static bool _building;

		internal static void add(GameObject go)
		{
			go._inScene = true;
			objects.Add(go);
		}

		internal static void remove(GameObject go)
		{
			go._inScene = false;
			objects.Remove(go);
			foreach (Transform child in go._transform._children)
				remove(child.gameObject);
		}

		internal static void added(Component c)
		{
			if (_building)
				_pendingAwake.Add(c);
			else
				awake(c);
		}

		static void awake(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || mb._awoken || mb._destroyed || !mb.gameObject._inScene || !mb.gameObject.activeInHierarchy)
				return;
			mb._awoken = true;
			Messages.send(mb, "Awake");
		}

		// Builds a whole scene or clone before any Awake, so the builder's fields are in place.
		internal static void build(Action builder)
		{
			bool wasBuilding = _building;
			_building = true;
			try
			{
				builder();
			}
			finally
			{
				_building = wasBuilding;
			}
			if (!_building)
			{
				Component[] pending = _pendingAwake.ToArray();
				_pendingAwake.Clear();
				foreach (Component c in pending)
					awake(c);
			}
		}

		internal static Object instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject;
			if (src == null && original is Component)
				src = ((Component)original).gameObject;
			// Anything that is not a GameObject or Component comes back uncloned, unlike Unity,
			// which copies such objects.
			if (src == null)
				return original;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = null;
			build(() =>
			{
				clone = cloneTree(src, null, map, pairs);
				clone._name = src._name + "(Clone)";
				clone._transform._localPosition = position ?? src._transform.position;
				clone._transform._localAngle = rotation.HasValue ? rotation.Value.eulerAngles.z : src._transform.eulerAngles.z;
				foreach (KeyValuePair<Component, Component> pair in pairs)
					copyFields(pair.Key, pair.Value, map);
				foreach (KeyValuePair<Component, Component> pair in pairs)
					_pendingAwake.Add(pair.Value);
			});
			return map[original];
		}

		static GameObject cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src._name);
			go.layer = src.layer;
			go._activeSelf = src._activeSelf;
			map[src] = go;
			map[src._transform] = go._transform;
			Transform t = go._transform, s = src._transform;
			t._parent = parent;
			if (parent != null)
				parent._children.Add(t);
			t._localPosition = s._localPosition;
			t._localScale = s._localScale;
			t._localAngle = s._localAngle;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in s._children.ToArray())
				cloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		// As in Unity, serialized fields (public or [SerializeField]) are copied and the rest start
		// fresh; references into the copied hierarchy point to the copies.
		static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(flags))
				{
					bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false);
					if (serialized && serializable(f.FieldType))
						f.SetValue(dst, remap(f.GetValue(src), map));
				}
		}

		static bool serializable(Type t)
		{
			if (t.IsArray)
				return serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return serializable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			var array = value as Array;
			if (array != null)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(remap(array.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null)
			{
				var copy = (IList)Activator.CreateInstance(list.GetType());
				foreach (object item in list)
					copy.Add(remap(item, map));
				return copy;
			}
			return value;
		}

		internal static void destroyLater(Object obj, float due)
		{
			_destroys.Add(new KeyValuePair<Object, float>(obj, due));
		}

		/// <summary>
		/// Sends no OnDisable or OnDestroy, unlike Unity.
		/// </summary>
		internal static void destroyNow(Object obj)
		{
			if (obj._destroyed)
				return;
			var go = obj as GameObject;
			var c = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go._transform._children.ToArray())
					destroyNow(child.gameObject);
				foreach (Component comp in go._components)
					comp._destroyed = true;
				go._destroyed = true;
				objects.Remove(go);
				if (go._transform._parent != null)
					go._transform._parent._children.Remove(go._transform);
			}
			else if (c is Transform)
				destroyNow(c.gameObject);
			else if (c != null)
			{
				c._destroyed = true;
				c.gameObject._components.Remove(c);
			}
			else
				obj._destroyed = true;
		}

		static List<MonoBehaviour> behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go._components.ToArray())
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		static bool ready(MonoBehaviour mb)
		{
			return !mb._destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void runMessage(string message)
		{
			foreach (MonoBehaviour mb in behaviours())
				if (ready(mb) && mb._started)
					Messages.send(mb, message);
		}

		static void startPhase()
		{
			bool startedAny = true;
			while (startedAny)
			{
				startedAny = false;
				foreach (MonoBehaviour mb in behaviours())
				{
					if (!mb._destroyed && mb.gameObject.activeInHierarchy)
						awake(mb);
					if (ready(mb) && !mb._started)
					{
						mb._started = true;
						startedAny = true;
						Messages.send(mb, "Start");
					}
				}
			}
		}

		static bool overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}

		static void sendTrigger(Collider to, string message, Collider other)
		{
			if (to._destroyed)
				return;
			foreach (Component c in to.gameObject._components.ToArray())
				if (c is MonoBehaviour && !c._destroyed)
					Messages.send(c, message, other);
		}

		internal static List<Collider> liveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go._components)
						if (c is Collider && ((Collider)c).enabled && !c._destroyed)
							list.Add((Collider)c);
			return list;
		}

		static void triggers()
		{
			List<Collider> cols = liveColliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			var entered = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Unlike Unity, no Rigidbody is needed, only the x and y of the bounds are
					// tested, and OnTriggerStay is never sent.
					if ((a.isTrigger || b.isTrigger) && overlap(a.bounds, b.bounds))
					{
						var pair = Tuple.Create(a, b);
						now.Add(pair);
						if (!_touching.Contains(pair))
							entered.Add(pair);
					}
				}
			var left = new List<Tuple<Collider, Collider>>();
			foreach (Tuple<Collider, Collider> pair in _touching)
				if (!now.Contains(pair) && !pair.Item1._destroyed && !pair.Item2._destroyed)
					left.Add(pair);
			_touching = now;
			foreach (Tuple<Collider, Collider> pair in entered)
			{
				sendTrigger(pair.Item1, "OnTriggerEnter", pair.Item2);
				sendTrigger(pair.Item2, "OnTriggerEnter", pair.Item1);
			}
			foreach (Tuple<Collider, Collider> pair in left)
			{
				sendTrigger(pair.Item1, "OnTriggerExit", pair.Item2);
				sendTrigger(pair.Item2, "OnTriggerExit", pair.Item1);
			}
		}

		internal static void step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Messages.report("a coroutine of " + co.owner.GetType().Name, e);
				co.done = true;
				return;
			}
			// Any yield other than WaitForSeconds, including another Coroutine, resumes on the
			// next frame; Unity would wait for a nested Coroutine to finish.
			var wait = co.routine.Current as WaitForSeconds;
			co.waitUntil = wait == null ? 0 : Time.time + wait.seconds;
			co.resumeFrame = Time.frameCount + 1;
		}

		static void coroutinePhase()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				// Coroutines here stop only when their owner is destroyed and keep running on an
				// inactive object, whereas Unity stops them when the object is deactivated.
				if (co.owner._destroyed)
					co.done = true;
				else if (co.resumeFrame <= Time.frameCount && Time.time + 1e-4f >= co.waitUntil)
					step(co);
				if (co.done)
					coroutines.Remove(co);
			}
		}

		static void destroyPhase()
		{
			foreach (KeyValuePair<Object, float> entry in _destroys.ToArray())
				if (Time.time + 1e-4f >= entry.Value)
				{
					_destroys.Remove(entry);
					destroyNow(entry.Key);
				}
		}

		/// <summary>
		/// FixedUpdate is never sent in this stub, unlike Unity.
		/// </summary>
		internal static void frame()
		{
			Time.beginFrame();
			Input.beginFrame();
			startPhase();
			triggers();
			runMessage("Update");
			coroutinePhase();
			runMessage("LateUpdate");
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go._components)
					if (c is AudioSource)
						((AudioSource)c).advance(1 / 60f);
			destroyPhase();
			if (pendingLoad != null)
				load(pendingLoad);
		}

		internal static void clear()
		{
			foreach (GameObject go in objects.ToArray())
				destroyNow(go);
			objects.Clear();
			coroutines.Clear();
			_destroys.Clear();
			_touching.Clear();
			_pendingAwake.Clear();
			pendingLoad = null;
		}

		internal static void load(string name)
		{
			// Every object is destroyed; this stub has no DontDestroyOnLoad exemption as Unity
			// does.
			clear();
			Application.loadedLevelName = name;
			if (Host.sceneLoader != null)
				build(() => Host.sceneLoader(name));
		}
	}
}
