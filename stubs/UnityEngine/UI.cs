// Stand-in for Unity's UI, event and event-system types: UnityEngine.UI (Text, Image, Button,
// Slider, Toggle, Dropdown), UnityEngine.Events (UnityEvent) and UnityEngine.EventSystems (the
// pointer and select handlers). Nothing is drawn; values and events behave as in Unity.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }

		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData { }

	public interface ISelectHandler { void OnSelect(BaseEventData eventData); }

	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public bool raycastTarget { get; set; } = true;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
		public TextAnchor alignment { get; set; }
	}

	public class Image : Graphic
	{
		public float fillAmount { get; set; } = 1f;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick { get; } = new UnityEvent();

		/// <summary>
		/// Runs onClick only while the button is active and interactable.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		private float current;

		public bool wholeNumbers { get; set; }

		public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

		/// <summary>
		/// Rounded when wholeNumbers is set; onValueChanged fires only on a real change.
		/// </summary>
		public float value
		{
			get { return current; }
			set
			{
				float next = wholeNumbers ? (float)Math.Round(value) : value;
				if (next == current) return;
				current = next;
				onValueChanged.Invoke(next);
			}
		}
	}

	public class Toggle : Selectable
	{
		private bool on;

		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Dropdown : Selectable
	{
		private int current;

		public class OptionData
		{
			public OptionData(string text) { this.text = text; }

			public string text { get; set; }
		}

		public List<OptionData> options { get; } = new List<OptionData>();

		public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

		/// <summary>
		/// Kept within the options, and left as it is while there are none; onValueChanged fires
		/// only on a real change.
		/// </summary>
		public int value
		{
			get { return current; }
			set
			{
				int next = Math.Max(0, Math.Min(value, options.Count - 1));
				if (options.Count == 0 || next == current) return;
				current = next;
				onValueChanged.Invoke(next);
			}
		}

		public void ClearOptions()
		{
			options.Clear();
			current = 0;
		}

		public void AddOptions(List<string> options)
		{
			foreach (string option in options)
				this.options.Add(new OptionData(option));
		}

		/// <summary>
		/// There is no caption to draw; the shown value is options[value].
		/// </summary>
		public void RefreshShownValue() { }
	}
}
