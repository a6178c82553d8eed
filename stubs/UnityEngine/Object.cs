// Stand-in for the Unity engine's Object and GameObject: objects, their components and their
// active state; a destroyed object is false and equals null, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
				Player.DestroyObject(go);
			else if (obj is Component c && !(obj is Transform))
				Player.DestroyComponent(c);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// As in the engine, only a root object is kept across scene loads.
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null)
				go.kept = true;
		}

		/// <summary>
		/// Copies the object, its children and its components, fields copied as they are; the copy
		/// is a root object named as the engine names it.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject go = original is Component c ? c.gameObject : original as GameObject;
			GameObject copy = Player.Copy(go, null);
			copy.name = go.name + "(Clone)";
			if (original is Component)
				return (T)(Object)copy.GetComponent(original.GetType());
			return (T)(Object)copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, asset;
		readonly Transform _transform;

		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			_transform = new RectTransform();
			_transform.gameObject = this;
			components.Add(_transform);
			Player.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get
			{
				return !destroyed && !asset && activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value || destroyed)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Player.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return _transform;
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Player.Added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in GetComponentsInChildren(typeof(T)))
				found.Add((T)(object)c);
			return found.ToArray();
		}

		/// <summary>
		/// This object and its children, depth first; children that were deactivated themselves are
		/// left out with theirs.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(this, type, found);
			return found.ToArray();
		}

		static void Collect(GameObject go, Type type, List<Component> found)
		{
			foreach (Component c in go.components)
				if (type.IsInstanceOfType(c))
					found.Add(c);
			foreach (Transform child in go._transform.children)
				if (child.gameObject.activeSelf)
					Collect(child.gameObject, type, found);
		}

		public T[] GetComponentsInParent<T>()
		{
			List<T> found = new List<T>();
			for (Transform t = _transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components)
					if (c is T)
						found.Add((T)(object)c);
			return found.ToArray();
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every component of this object that
		/// has it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour b)
					Player.Call(b, methodName);
		}

		public static GameObject Find(string name)
		{
			return Player.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
