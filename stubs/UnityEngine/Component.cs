// Stand-in for the Unity engine's components: Component, Behaviour, MonoBehaviour with its
// coroutines, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return gameObject.GetComponentsInChildren(type);
		}

		public T[] GetComponentsInParent<T>()
		{
			return gameObject.GetComponentsInParent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}
	}

	public class Behaviour : Component
	{
		internal bool awoken, enabledCalled, started;
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy && value != enabledCalled)
					Player.Enable(this, value);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine waitingFor;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine at once up to its first yield; the engine loop goes on with it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Player.Step(c);
			if (!c.done)
				Player.coroutines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Player.Call(this, methodName, value));
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent)
		{
			bool was = gameObject.activeInHierarchy;
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			if (was != gameObject.activeInHierarchy)
				Player.ActiveChanged(gameObject, !was);
		}

		/// <summary>
		/// A child by name, or a path of names separated by '/'.
		/// </summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Vector3 anchoredPosition3D { get; set; }
		public Vector2 sizeDelta { get; set; }

		/// <summary>
		/// Corners come from position and sizeDelta alone, as if the pivot were centered and there
		/// were no rotation or scale, whereas the engine uses the pivot and the whole transform.
		/// For example, with sizeDelta (100, 40) at position (0, 0, 0), corner 0 is (-50, -20, 0)
		/// and corner 2 is (50, 20, 0).
		/// </summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			Vector3 half = new Vector3(sizeDelta.x / 2, sizeDelta.y / 2, 0);
			corners[0] = position - half;
			corners[1] = new Vector3(position.x - half.x, position.y + half.y, position.z);
			corners[2] = position + half;
			corners[3] = new Vector3(position.x + half.x, position.y - half.y, position.z);
		}
	}
}
