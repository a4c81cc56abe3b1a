// Engine stand-in: UnityEngine.EventSystems (UIBehaviour, EventSystem, event data, handler interfaces, ExecuteEvents,
// EventTrigger) and HostPointer, the host's mouse on the UI (click, drop-down pick).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	// The base of the UI components: a MonoBehaviour whose lifecycle methods the player finds by name.
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

	public abstract class AbstractEventData
	{
	}

	public class BaseEventData : AbstractEventData
	{
		/// <summary>
		/// The event system argument is ignored here; Unity's BaseEventData keeps it to reach that
		/// system's current selection.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public Vector2 screenPosition;
		public override string ToString() { return gameObject == null ? "" : "Name: " + gameObject.name; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { eligibleForClick = false; pointerId = -1; useDragThreshold = true; }

		public GameObject lastPress { get; private set; }
		GameObject m_PointerPress;
		public GameObject pointerPress
		{
			get { return m_PointerPress; }
			set { if (m_PointerPress == value) return; lastPress = m_PointerPress; m_PointerPress = value; }
		}
		public GameObject rawPointerPress { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
		public bool eligibleForClick { get; set; }
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public bool useDragThreshold { get; set; }
		public bool dragging { get; set; }
		public InputButton button { get; set; }
		public override string ToString() { return "<b>Position</b>: " + position + "\n<b>button</b>: " + button + "\n<b>clickCount</b>: " + clickCount + "\n<b>pointerPress</b>: " + pointerPress; }
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
	}

	/// <summary>
	/// No input module is run each frame as Unity's EventSystem does, so pointer events come only
	/// from HostPointer calls or direct ExecuteEvents calls.
	/// </summary>
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();
		[SerializeField] GameObject m_FirstSelected;
		GameObject m_CurrentSelected;
		bool m_SelectionGuard;
		BaseEventData m_DummyData;

		public static EventSystem current
		{
			get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
			set { int i = s_EventSystems.IndexOf(value); if (i >= 0) { s_EventSystems.RemoveAt(i); s_EventSystems.Insert(0, value); } }
		}
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
		public bool alreadySelecting { get { return m_SelectionGuard; } }

		protected override void OnEnable() { s_EventSystems.Add(this); }
		protected override void OnDisable() { s_EventSystems.Remove(this); }
		protected override void Start() { if (m_FirstSelected != null && m_CurrentSelected == null) SetSelectedGameObject(m_FirstSelected); }

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, m_DummyData ?? (m_DummyData = new BaseEventData(this))); }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard) { Debug.LogError("Attempting to select " + selected + "while already selecting an object."); return; }
			m_SelectionGuard = true;
			try
			{
				if (selected == m_CurrentSelected) return;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			}
			finally { m_SelectionGuard = false; }
		}

		public override string ToString() { return "<b>Selected:</b>" + m_CurrentSelected; }
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static T ValidateEventData<T>(BaseEventData data) where T : class
		{
			T t = data as T;
			if (t == null) throw new ArgumentException(string.Format("Invalid type: {0} passed to event expecting {1}", data == null ? "null" : data.GetType().ToString(), typeof(T)));
			return t;
		}

		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick(ValidateEventData<PointerEventData>(e));
		public static EventFunction<ISelectHandler> selectHandler { get; } = (h, e) => h.OnSelect(e);
		public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, e) => h.OnDeselect(e);

		static bool ShouldSendToComponent<T>(Component c) where T : IEventSystemHandler
		{
			if (!(c is T)) return false;
			Behaviour b = c as Behaviour;
			return b == null || b.isActiveAndEnabled;
		}

		// Every active and enabled component of the object that implements T; a handler's exception is logged.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) return false;
			List<T> handlers = new List<T>();
			foreach (Component c in target.GetComponents<Component>()) if (ShouldSendToComponent<T>(c)) handlers.Add((T)(object)c);
			foreach (T h in handlers)
			{
				try { functor(h, eventData); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return handlers.Count > 0;
		}

		// The first object from root upwards that handles T gets it; returns that object.
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			if (root == null) return null;
			for (Transform t = root.transform; t != null; t = t.parent)
				if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
			return null;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			if (go == null || !go.activeInHierarchy) return false;
			foreach (Component c in go.GetComponents<Component>()) if (ShouldSendToComponent<T>(c)) return true;
			return false;
		}

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null) return null;
			for (Transform t = root.transform; t != null; t = t.parent)
				if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
			return null;
		}
	}

	public enum EventTriggerType
	{
		PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4,
		Select = 9, Deselect = 10
	}

	// Handles every event and passes each to its entries of that type (as Unity's, it swallows them all).
	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,
		IPointerClickHandler,
		ISelectHandler, IDeselectHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates = new List<Entry>();

		public List<Entry> triggers { get { return m_Delegates ?? (m_Delegates = new List<Entry>()); } set { m_Delegates = value; } }

		// Host helper: one entry, as the Inspector's "Add New Event Type".
		public Entry Host_AddEntry(EventTriggerType id) { Entry e = new Entry { eventID = id }; triggers.Add(e); return e; }

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry e in triggers.ToArray())
				if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
		}

		public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
		public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
		public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
	}

	// The host's mouse on the UI, as the standalone input module delivers a left click: pointer down to the first object
	// upwards that handles it (the press), pointer up to the press, click when the press is also the click handler.
	// Button, Toggle, InputField and Dropdown react through their own pointer handlers; EventTrigger entries too.
	public static class HostPointer
	{
		static GameObject s_LastPress;
		static float s_LastClickTime = -1f;
		static int s_ClickCount;

		/// <summary>A left press and release on the object. False when it is inactive, blocked, or nothing handled it.</summary>
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy || !Reachable(go)) return false;
			PointerEventData ev = NewData(go);
			ev.eligibleForClick = true;
			ev.delta = Vector2.zero;
			ev.dragging = false;
			ev.pressPosition = ev.position;
			ev.pointerPressRaycast = ev.pointerCurrentRaycast;

			EventSystem es = EventSystem.current;
			if (es != null)
			{
				GameObject selectHandler = ExecuteEvents.GetEventHandler<ISelectHandler>(go);
				if (selectHandler != es.currentSelectedGameObject) es.SetSelectedGameObject(null, ev);
			}
			bool handled = false;
			// No drag events are raised for this press, unlike Unity's standalone input module,
			// which also sends initializePotentialDrag.
			GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, ev, ExecuteEvents.pointerDownHandler);
			handled |= pressed != null;
			if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);

			float now = Time.unscaledTime;
			if (pressed != null && pressed == s_LastPress && now - s_LastClickTime < 0.3f) ++s_ClickCount; else s_ClickCount = 1;
			s_LastClickTime = now;
			s_LastPress = pressed;
			ev.clickCount = s_ClickCount;
			ev.clickTime = now;
			ev.pointerPress = pressed;
			ev.rawPointerPress = go;

			if (pressed != null && pressed.activeInHierarchy)
			{
				handled |= ExecuteEvents.Execute(pressed, ev, ExecuteEvents.pointerUpHandler);
				GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
				if (pressed == clickHandler && ev.eligibleForClick) handled |= ExecuteEvents.Execute(pressed, ev, ExecuteEvents.pointerClickHandler);
			}
			ev.eligibleForClick = false;
			ev.pointerPress = null;
			ev.rawPointerPress = null;
			return handled;
		}

		/// <summary>Picks option index of the Dropdown on the object, as clicking that item of its open list does.</summary>
		public static bool Choose(GameObject dropdownGo, int index)
		{
			if (dropdownGo == null || !dropdownGo.activeInHierarchy || !Reachable(dropdownGo)) return false;
			Dropdown d = dropdownGo.GetComponent<Dropdown>();
			if (d == null || !d.IsActive() || !d.IsInteractable() || index < 0 || index >= d.options.Count) return false;
			d.Show();
			d.Internal_SelectItem(index);
			return true;
		}

		static PointerEventData NewData(GameObject over)
		{
			PointerEventData ev = new PointerEventData(EventSystem.current);
			Vector3 mp = Input.mousePosition;
			ev.pointerId = -1;
			ev.button = PointerEventData.InputButton.Left;
			ev.position = new Vector2(mp.x, mp.y);
			ev.pointerCurrentRaycast = new RaycastResult { gameObject = over, screenPosition = ev.position };
			return ev;
		}

		// Whether a pointer could reach the object: no CanvasGroup above it blocks raycasts, and the nearest
		// GraphicRaycaster of its canvases (if it has one) is enabled.
		static bool Reachable(GameObject go)
		{
			// The pointer position is never tested against any graphic's rectangle or
			// raycastTarget as Unity's GraphicRaycaster does, so only CanvasGroups and the
			// raycaster's enabled state decide.
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
				{
					if (!g.enabled) continue;
					if (!g.blocksRaycasts) return false;
					if (g.ignoreParentGroups) stop = true;
				}
				if (stop) break;
			}
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (t.GetComponent<Canvas>() == null) continue;
				BaseRaycaster r = t.GetComponent<BaseRaycaster>();
				if (r != null) return r.isActiveAndEnabled;
			}
			return true;
		}
	}
}
