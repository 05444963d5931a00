// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): names, lookups, active flags, Instantiate of whole hierarchies,
// Destroy and DontDestroyOnLoad. It renders nothing; EngineHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool _destroyed;
		internal bool _asset;
		static int _lastId;
		internal readonly int _id = ++_lastId;

		static bool alive(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }

		public static implicit operator bool(Object o) { return alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(a, null)) return !alive(b);
			if (ReferenceEquals(b, null)) return !alive(a);
			return false;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original)
		{
			GameObject root = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = cloneHierarchy(root, null, map);
			clone.transform.position = root.transform.position;
			clone.transform.rotation = root.transform.rotation;
			clone.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					copyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			EngineHost.awaken(clone);
			return map[original];
		}

		static GameObject cloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy._activeSelf = source._activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.setParent(parent);
			copy.transform._localPosition = source.transform._localPosition;
			copy.transform._localRotation = source.transform._localRotation;
			copy.transform._localScale = source.transform._localScale;
			foreach (Component c in source._components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform._children)
			{
				cloneHierarchy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Unity copies what the inspector serialises: the public fields of the game's scripts, and
		// the whole state of the engine's own components. References into the copied hierarchy
		// point at their copies.
		static void copyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			bool engineType = source.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = source.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !f.IsPublic) continue;
					if (f.FieldType.IsSubclassOf(typeof(Delegate)) || f.FieldType == typeof(Delegate)) continue;
					f.SetValue(target, mapValue(f.GetValue(source), map));
				}
			}
			target.onCloned();
		}

		static object mapValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(mapValue(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float delay)
		{
			if (!obj) return;
			if (delay > 0f)
			{
				EngineHost.destroyLater(obj, delay);
				return;
			}
			// With no delay the object goes at once, unlike Unity, which destroys it only after
			// the current Update loop.
			GameObject go = obj as GameObject;
			if (go)
			{
				go.destroyHierarchy();
				return;
			}
			Component c = obj as Component;
			if (c)
			{
				c.gameObject._components.Remove(c);
			}
			obj._destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go) go.transform.root.gameObject._keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in EngineHost.sceneComponents())
			{
				if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _keepOnLoad;
		Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			attach(_transform);
			EngineHost.register(this);
		}

		internal void attach(Component c)
		{
			if (c is Transform) _transform = (Transform)c;
			c._gameObject = this;
			_components.Add(c);
		}

		public Transform transform { get { return _transform; } }

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && !_destroyed && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool value)
		{
			_activeSelf = value;
			if (value) EngineHost.awaken(this);
		}

		public void SetActiveRecursively(bool state)
		{
			setActiveTree(state);
			if (state) EngineHost.awaken(this);
		}

		void setActiveTree(bool state)
		{
			_activeSelf = state;
			foreach (Transform child in _transform._children) child.gameObject.setActiveTree(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			attach(c);
			EngineHost.awaken(this);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in _components) if (c.GetType().Name == type) return c;
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.sceneObjects())
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		internal void destroyHierarchy()
		{
			foreach (Transform child in _transform._children.ToArray()) child.gameObject.destroyHierarchy();
			_transform.setParent(null);
			foreach (Component c in _components) c._destroyed = true;
			_destroyed = true;
			EngineHost.unregister(this);
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }

		public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }

		// Called on a copy made by Instantiate once its fields are copied.
		internal virtual void onCloned() { }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			if (c.step()) EngineHost.addCoroutine(c);
			return c;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		internal void setParent(Transform parent)
		{
			if (_parent != null) _parent._children.Remove(this);
			_parent = parent;
			if (parent != null) parent._children.Add(this);
		}

		// The world position and rotation stay where they were, as in Unity.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				setParent(value);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		/// <summary>
		/// Only the name of a direct child matches here, while Unity's Transform.Find also takes a
		/// path such as "a/b".
		/// </summary>
		public Transform FindChild(string name)
		{
			foreach (Transform t in _children) if (t.gameObject.name == name) return t;
			return null;
		}

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = (_parent == null ? p : _parent.InverseTransformPoint(p)) - _localPosition;
			local = Quaternion.Inverse(_localRotation) * local;
			return new Vector3(local.x / _localScale.x, local.y / _localScale.y, local.z / _localScale.z);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Translate(float x, float y, float z, Transform relativeTo)
		{
			Vector3 t = new Vector3(x, y, z);
			position += relativeTo ? relativeTo.TransformDirection(t) : t;
		}

		public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }

		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			if (relativeTo == Space.Self) _localRotation = _localRotation * Quaternion.Euler(x, y, z);
			else rotation = Quaternion.Euler(x, y, z) * rotation;
		}
	}

	public class WaitForSeconds
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class Coroutine
	{
		readonly MonoBehaviour _owner;
		readonly IEnumerator _routine;
		float _resumeAt;
		int _resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			_routine = routine;
		}

		internal bool due { get { return EngineHost.frameCount >= _resumeFrame && Time.time >= _resumeAt - 1e-4f; } }
		internal bool ownerGone { get { return !_owner || !_owner.gameObject.activeInHierarchy; } }

		// Runs to the next yield; false once the routine has ended.
		internal bool step()
		{
			if (!_routine.MoveNext()) return false;
			WaitForSeconds wait = _routine.Current as WaitForSeconds;
			_resumeAt = wait != null ? Time.time + wait._seconds : Time.time;
			_resumeFrame = EngineHost.frameCount + 1;
			return true;
		}
	}
}
