// Plain stand-in for the Unity engine's event system: the selection, the input module's base
// classes and the events sent to the selected object.
using System;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		public GameObject firstSelectedGameObject;
		public bool sendNavigationEvents = true;

		public GameObject currentSelectedGameObject { get; private set; }

		public GameObject lastSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (selected == currentSelectedGameObject)
				return;
			if (currentSelectedGameObject != null)
				lastSelectedGameObject = currentSelectedGameObject;
			// Only the selection changes; Unity also sends deselect to the old object and select
			// to the new.
			currentSelectedGameObject = selected;
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			SetSelectedGameObject(selected, null);
		}
	}

	public class BaseEventData
	{
		public bool used;
	}

	public enum MoveDirection
	{
		Left,
		Up,
		Right,
		Down,
		None
	}

	public class AxisEventData : BaseEventData
	{
		public Vector2 moveVector;
		public MoveDirection moveDir;
	}

	public class PointerEventData : BaseEventData
	{
	}

	public interface IEventSystemHandler
	{
	}

	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}

	public interface ICancelHandler : IEventSystemHandler
	{
		void OnCancel(BaseEventData eventData);
	}

	public interface IMoveHandler : IEventSystemHandler
	{
		void OnMove(AxisEventData eventData);
	}

	public interface IUpdateSelectedHandler : IEventSystemHandler
	{
		void OnUpdateSelected(BaseEventData eventData);
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		public static readonly EventFunction<ISubmitHandler> submitHandler = (h, e) => h.OnSubmit(e);
		public static readonly EventFunction<ICancelHandler> cancelHandler = (h, e) => h.OnCancel(e);
		public static readonly EventFunction<IMoveHandler> moveHandler = (h, e) => h.OnMove((AxisEventData)e);
		public static readonly EventFunction<IUpdateSelectedHandler> updateSelectedHandler = (h, e) => h.OnUpdateSelected(e);

		/// <summary>
		/// Calls the handler on each component of target that has it; false when none has.
		/// </summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			bool handled = false;
			if (target == null)
				return false;
			// Every component of the type is called; Unity skips disabled behaviours and inactive
			// objects.
			foreach (Component c in target.components.ToArray())
				if (c is T)
				{
					functor((T)(object)c, eventData);
					handled = true;
				}
			return handled;
		}
	}

	public abstract class BaseInputModule : MonoBehaviour
	{
		protected EventSystem eventSystem
		{
			get { return GetComponent<EventSystem>(); }
		}

		public virtual bool ShouldActivateModule()
		{
			return enabled && gameObject.activeInHierarchy;
		}

		public virtual void ActivateModule()
		{
		}

		public virtual void DeactivateModule()
		{
		}

		public virtual void UpdateModule()
		{
		}

		public virtual bool IsModuleSupported()
		{
			return true;
		}

		public abstract void Process();

		protected virtual BaseEventData GetBaseEventData()
		{
			return new BaseEventData();
		}

		/// <summary>
		/// The move direction is that of the larger axis, or none inside the dead zone.
		/// </summary>
		protected virtual AxisEventData GetAxisEventData(float x, float y, float moveDeadZone)
		{
			// A new object each call, unlike Unity, which reuses one.
			AxisEventData data = new AxisEventData();
			data.moveVector = new Vector2(x, y);
			if (x * x + y * y < moveDeadZone * moveDeadZone)
				data.moveDir = MoveDirection.None;
			else if (Math.Abs(x) > Math.Abs(y))
				data.moveDir = x > 0 ? MoveDirection.Right : MoveDirection.Left;
			else
				data.moveDir = y > 0 ? MoveDirection.Up : MoveDirection.Down;
			return data;
		}
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		protected void ClearSelection()
		{
			// Only the selection is cleared; Unity also sends pointer exits and drops its pointer
			// data.
			eventSystem.SetSelectedGameObject(null, GetBaseEventData());
		}

		protected class MouseButtonEventData
		{
		}
	}
}
