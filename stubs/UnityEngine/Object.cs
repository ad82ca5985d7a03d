// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Objects live in the scene that Host runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform over
	/// the scene list kept in Scene. Instantiate, Destroy and coroutine scheduling are handed to
	/// Scene, and a destroyed object compares equal to null. Transforms keep only a z angle, so
	/// rotation here is two-dimensional.
	/// </summary>
	public class Object
	{
		internal string _name = "";
		internal bool _destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool isNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (isNull(a) || isNull(b))
				return isNull(a) && isNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives the bare name, while Unity's ToString also appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			return Scene.instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Scene.instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Scene.destroyLater(obj, Time.time + t);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectOfType(typeof(T)) as T;
		}

		// The array has the asked type's element type, so "as X[]" works as in Unity.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Scene.objects)
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go._components)
					if (type.IsInstanceOfType(c) && !c._destroyed)
						found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		internal bool _inScene;
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			_name = name;
			_transform = new Transform();
			attach(_transform);
			if (inScene)
				Scene.add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes. Unity calls OnEnable or OnDisable here and, on first activation,
		/// Awake at once. This stub sends nothing, and a pending Awake waits for the next frame's
		/// start phase.
		/// </summary>
		public void SetActive(bool value) { _activeSelf = value; }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Scene.objects)
				if (go._name == name && go.activeInHierarchy && !go._destroyed)
					return go;
			return null;
		}

		internal void attach(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null)
					AddComponent(req.type);
			var c = (Component)Activator.CreateInstance(type, true);
			attach(c);
			Scene.added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
				if (type.IsInstanceOfType(c) && !c._destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			collect(this, found);
			return found.ToArray();
		}

		static void collect<T>(GameObject go, List<T> found) where T : class
		{
			if (!go._activeSelf)
				return;
			foreach (Component c in go._components)
				if (c is T && !c._destroyed)
					found.Add(c as T);
			foreach (Transform child in go._transform._children)
				collect(child.gameObject, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				if (!(c is MonoBehaviour) || c._destroyed)
					continue;
				var method = Messages.find(c.GetType(), methodName, -1);
				if (method == null)
					continue;
				received = true;
				object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
				Messages.invoke(c, method, args);
			}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + _name);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject._transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return _gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }

		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Camera camera { get { return _gameObject.camera; } }
		public ParticleSystem particleSystem { get { return _gameObject.particleSystem; } }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool _enabled = true;

		/// <summary>
		/// Setting this sends no OnEnable or OnDisable, unlike Unity, which calls them when the
		/// value changes.
		/// </summary>
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;

		// Runs the routine to its first yield at once, then once a frame as Unity does.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			Scene.step(co);
			if (!co.done)
				Scene.coroutines.Add(co);
			return co;
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Vector3 _localPosition;
		internal Vector3 _localScale = Vector3.one;
		internal float _localAngle;
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				float angle = worldAngle;
				if (_parent != null)
					_parent._children.Remove(this);
				_parent = value;
				if (value != null)
					value._children.Add(this);
				position = pos;
				_localScale = _parent == null ? scale : divide(scale, _parent.lossyScale);
				worldAngle = angle;
			}
		}

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
			set { _localPosition = _parent == null ? value : divide(value - _parent.position, _parent.lossyScale); }
		}

		float worldAngle
		{
			get { return _parent == null ? _localAngle : _parent.worldAngle + _localAngle; }
			set { _localAngle = _parent == null ? value : value - _parent.worldAngle; }
		}

		public Vector3 eulerAngles
		{
			// Only z is kept: x and y always read 0 and are dropped on set, unlike Unity's full 3D
			// rotation.
			get { return new Vector3(0, 0, ((worldAngle % 360) + 360) % 360); }
			set { worldAngle = value.z; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(0, 0, eulerAngles.z); }
			set { worldAngle = value.eulerAngles.z; }
		}

		public void Translate(Vector3 translation) { position = position + translation; }
		public void Rotate(Vector3 eulerAngles) { _localAngle += eulerAngles.z; }

		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Transform FindChild(string name)
		{
			foreach (Transform child in _children)
				if (child.name == name)
					return child;
			return null;
		}

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		static Vector3 divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}
