// Plain stand-in for the Unity engine's UI: texts, images, buttons and sliders as plain state, and
// the events a scene wires to them.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private List<Action> listeners = new List<Action>();

		public void AddListener(Action call) => listeners.Add(call);

		public void Invoke() => listeners.ForEach(call => call());
	}

	public class UnityEvent<T>
	{
		private List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> call) => listeners.Add(call);

		public void Invoke(T arg) => listeners.ForEach(call => call(arg));
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>
	/// A submit event sent to an interactable button clicks it.
	/// </summary>
	public class Button : MonoBehaviour, ISubmitHandler
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();

		public void OnSubmit(BaseEventData eventData)
		{
			if (interactable)
				onClick.Invoke();
		}
	}

	/// <summary>
	/// The value stays within minValue..maxValue; a change of value fires onValueChanged.
	/// </summary>
	public class Slider : MonoBehaviour
	{
		public float minValue = 0;
		public float maxValue = 1;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		private float current;

		public float value
		{
			get { return current; }
			set
			{
				float clamped = Mathf.Clamp(value, minValue, maxValue);
				if (clamped == current)
					return;
				current = clamped;
				onValueChanged.Invoke(current);
			}
		}
	}
}
