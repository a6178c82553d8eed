// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): Text,
// Image, Button, Toggle, UnityEvent and UnityEvent<T>.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;

		/// <summary>
		/// What the player's show command prints: a text holder's text.
		/// </summary>
		internal virtual string Shown()
		{
			System.Reflection.PropertyInfo text = GetType().GetProperty("text");
			return text == null ? null : (string)text.GetValue(this);
		}
	}

	public class Text : Graphic
	{
		public virtual string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		internal override string Shown()
		{
			return sprite == null ? null : "[" + (sprite.name == "" ? "unnamed sprite" : sprite.name) + "]";
		}
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;

		internal virtual void Click()
		{
		}
	}

	public class Button : Selectable
	{
		public UnityEvent onClick { get; } = new UnityEvent();

		/// <summary>
		/// Click fires onClick even when interactable is false; a Unity Button ignores clicks while
		/// not interactable.
		/// </summary>
		internal override void Click()
		{
			onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		bool _isOn;

		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

		/// <summary>
		/// A new value fires onValueChanged.
		/// </summary>
		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value)
					return;
				_isOn = value;
				onValueChanged.Invoke(value);
			}
		}

		internal override void Click()
		{
			isOn = !isOn;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			listeners.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in listeners.ToArray())
				call(arg0);
		}
	}
}
