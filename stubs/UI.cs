// Stand-in for the Unity UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): text,
// images, sliders and buttons that hold what the scripts set, and the events the scene wires to them.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		/// <summary>Calls each listener; an exception is printed, as the engine's console does.</summary>
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				try { call(); }
				catch (System.Exception e) { Engine.Report(e); }
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>Pointer down and up on a UI control, as wired in the scene.</summary>
	public class EventTrigger : Behaviour
	{
		public readonly Events.UnityEvent pointerDown = new Events.UnityEvent();
		public readonly Events.UnityEvent pointerUp = new Events.UnityEvent();
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1, value;
	}

	public class Button : Behaviour
	{
		public readonly Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
