// Engine stand-in: UnityEngine.EventSystems (UIBehaviour, EventSystem, event data, handler interfaces, ExecuteEvents,
// EventTrigger) and HostPointer, the host's mouse on the UI (click, hover, drop-down pick).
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
		public bool IsDestroyed() { return m_Destroyed; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
	public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

	public enum MoveDirection { Left = 0, Up = 1, Right = 2, Down = 3, None = 4 }

	public abstract class AbstractEventData
	{
		protected bool m_Used;
		public virtual bool used { get { return m_Used; } }
		public virtual void Reset() { m_Used = false; }
		public virtual void Use() { m_Used = true; }
	}

	public class BaseEventData : AbstractEventData
	{
		readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
		public GameObject selectedObject
		{
			get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
			set { if (m_EventSystem != null) m_EventSystem.SetSelectedGameObject(value, this); }
		}
	}

	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { moveVector = Vector2.zero; moveDir = MoveDirection.None; }
		public Vector2 moveVector { get; set; }
		public MoveDirection moveDir { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public BaseRaycaster module;
		public float distance;
		public float index;
		public int depth;
		public int sortingLayer;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector3 worldNormal;
		public Vector2 screenPosition;
		public bool isValid { get { return module != null && gameObject != null; } }
		public void Clear() { this = default(RaycastResult); }
		public override string ToString() { return gameObject == null ? "" : "Name: " + gameObject.name; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public enum FramePressState { Pressed = 0, Released = 1, PressedAndReleased = 2, NotChanged = 3 }

		public List<GameObject> hovered = new List<GameObject>();
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { eligibleForClick = false; pointerId = -1; useDragThreshold = true; }

		public GameObject pointerEnter { get; set; }
		public GameObject lastPress { get; private set; }
		GameObject m_PointerPress;
		public GameObject pointerPress
		{
			get { return m_PointerPress; }
			set { if (m_PointerPress == value) return; lastPress = m_PointerPress; m_PointerPress = value; }
		}
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
		public bool eligibleForClick { get; set; }
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public Vector2 scrollDelta { get; set; }
		public bool useDragThreshold { get; set; }
		public bool dragging { get; set; }
		public InputButton button { get; set; }
		public Camera enterEventCamera { get { return pointerCurrentRaycast.module != null ? pointerCurrentRaycast.module.eventCamera : null; } }
		public Camera pressEventCamera { get { return pointerPressRaycast.module != null ? pointerPressRaycast.module.eventCamera : null; } }
		public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
		public bool IsScrolling() { return scrollDelta.sqrMagnitude > 0f; }
		public override string ToString() { return "<b>Position</b>: " + position + "\n<b>button</b>: " + button + "\n<b>clickCount</b>: " + clickCount + "\n<b>pointerPress</b>: " + pointerPress; }
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract Camera eventCamera { get; }
		public virtual int sortOrderPriority { get { return int.MinValue; } }
		public virtual int renderOrderPriority { get { return int.MinValue; } }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();
		[SerializeField] GameObject m_FirstSelected;
		[SerializeField] bool m_sendNavigationEvents = true;
		[SerializeField] int m_DragThreshold = 10;
		GameObject m_CurrentSelected;
		bool m_SelectionGuard;
		BaseEventData m_DummyData;

		public static EventSystem current
		{
			get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
			set { int i = s_EventSystems.IndexOf(value); if (i >= 0) { s_EventSystems.RemoveAt(i); s_EventSystems.Insert(0, value); } }
		}
		public bool sendNavigationEvents { get { return m_sendNavigationEvents; } set { m_sendNavigationEvents = value; } }
		public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }
		public GameObject firstSelectedGameObject { get { return m_FirstSelected; } set { m_FirstSelected = value; } }
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
		public GameObject lastSelectedGameObject { get { return null; } }
		public bool alreadySelecting { get { return m_SelectionGuard; } }
		public bool isFocused { get { return true; } }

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

		// True while the host's pointer is over a UI object (HostPointer.Enter) or clicked one this frame.
		public bool IsPointerOverGameObject() { return HostPointer.Internal_IsOverUI(); }
		public bool IsPointerOverGameObject(int pointerId) { return HostPointer.Internal_IsOverUI(); }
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

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, e) => h.OnPointerEnter(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, e) => h.OnPointerExit(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } = (h, e) => h.OnInitializePotentialDrag(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, e) => h.OnBeginDrag(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IDragHandler> dragHandler { get; } = (h, e) => h.OnDrag(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, e) => h.OnEndDrag(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IDropHandler> dropHandler { get; } = (h, e) => h.OnDrop(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IScrollHandler> scrollHandler { get; } = (h, e) => h.OnScroll(ValidateEventData<PointerEventData>(e));
		public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler { get; } = (h, e) => h.OnUpdateSelected(e);
		public static EventFunction<ISelectHandler> selectHandler { get; } = (h, e) => h.OnSelect(e);
		public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, e) => h.OnDeselect(e);
		public static EventFunction<IMoveHandler> moveHandler { get; } = (h, e) => h.OnMove(ValidateEventData<AxisEventData>(e));
		public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, e) => h.OnSubmit(e);
		public static EventFunction<ICancelHandler> cancelHandler { get; } = (h, e) => h.OnCancel(e);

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
		PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6, Scroll = 7,
		UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12, BeginDrag = 13, EndDrag = 14,
		Submit = 15, Cancel = 16
	}

	// Handles every event and passes each to its entries of that type (as Unity's, it swallows them all).
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
		IPointerClickHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler,
		IScrollHandler, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler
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

		public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
		public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
		public virtual void OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
		public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
		public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
		public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
		public virtual void OnScroll(PointerEventData eventData) { Execute(EventTriggerType.Scroll, eventData); }
		public virtual void OnMove(AxisEventData eventData) { Execute(EventTriggerType.Move, eventData); }
		public virtual void OnUpdateSelected(BaseEventData eventData) { Execute(EventTriggerType.UpdateSelected, eventData); }
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { Execute(EventTriggerType.InitializePotentialDrag, eventData); }
		public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
		public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
		public virtual void OnSubmit(BaseEventData eventData) { Execute(EventTriggerType.Submit, eventData); }
		public virtual void OnCancel(BaseEventData eventData) { Execute(EventTriggerType.Cancel, eventData); }
	}

	// The host's mouse on the UI, as the standalone input module delivers a left click: pointer down to the first object
	// upwards that handles it (the press), pointer up to the press, click when the press is also the click handler.
	// Button, Toggle, InputField and Dropdown react through their own pointer handlers; EventTrigger entries too.
	public static class HostPointer
	{
		static GameObject s_LastPress;
		static float s_LastClickTime = -1f;
		static int s_ClickCount;
		static int s_ClickFrame = -1;
		static readonly List<GameObject> s_Hovered = new List<GameObject>();

		/// <summary>A left press and release on the object. False when it is inactive, blocked, or nothing handled it.</summary>
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy || !Reachable(go)) return false;
			PointerEventData ev = NewData(go);
			s_ClickFrame = Time.frameCount;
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
			s_ClickFrame = Time.frameCount;
			d.Show();
			d.Internal_SelectItem(index);
			return true;
		}

		/// <summary>The pointer moves onto the object: exit for what it leaves, enter for it and its parents.</summary>
		public static bool Enter(GameObject go)
		{
			if (go == null || !go.activeInHierarchy || !Reachable(go)) return false;
			return MoveTo(go);
		}

		/// <summary>The pointer leaves the object (and whatever it hovers below it).</summary>
		public static bool Exit(GameObject go)
		{
			if (go == null) return MoveTo(null);
			if (s_Hovered.Contains(go)) return MoveTo(null);
			PointerEventData ev = NewData(go);
			bool any = false;
			for (Transform t = go.transform; t != null; t = t.parent) any |= ExecuteEvents.Execute(t.gameObject, ev, ExecuteEvents.pointerExitHandler);
			return any;
		}

		internal static bool Internal_IsOverUI()
		{
			if (s_ClickFrame == Time.frameCount) return true;
			s_Hovered.RemoveAll(g => g == null || !g.activeInHierarchy);
			return s_Hovered.Count > 0;
		}

		static bool MoveTo(GameObject target)
		{
			s_Hovered.RemoveAll(g => g == null);
			List<GameObject> chain = new List<GameObject>();
			if (target != null) for (Transform t = target.transform; t != null; t = t.parent) chain.Add(t.gameObject);
			PointerEventData ev = NewData(target);
			bool any = false;
			foreach (GameObject old in s_Hovered.ToArray())
				if (!chain.Contains(old)) { any |= ExecuteEvents.Execute(old, ev, ExecuteEvents.pointerExitHandler); s_Hovered.Remove(old); ev.hovered.Remove(old); }
			ev.pointerEnter = target;
			for (int i = chain.Count - 1; i >= 0; i--)
			{
				if (s_Hovered.Contains(chain[i])) continue;
				any |= ExecuteEvents.Execute(chain[i], ev, ExecuteEvents.pointerEnterHandler);
				s_Hovered.Insert(0, chain[i]);
			}
			ev.hovered.Clear();
			ev.hovered.AddRange(s_Hovered);
			return any;
		}

		static PointerEventData NewData(GameObject over)
		{
			PointerEventData ev = new PointerEventData(EventSystem.current);
			Vector3 mp = Input.mousePosition;
			ev.pointerId = -1;
			ev.button = PointerEventData.InputButton.Left;
			ev.position = new Vector2(mp.x, mp.y);
			ev.pointerCurrentRaycast = new RaycastResult { gameObject = over, module = RaycasterOf(over), screenPosition = ev.position };
			ev.pointerEnter = s_Hovered.Count > 0 ? s_Hovered[0] : null;
			ev.hovered.AddRange(s_Hovered);
			return ev;
		}

		static BaseRaycaster RaycasterOf(GameObject go)
		{
			if (go == null) return null;
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				BaseRaycaster r = t.GetComponent<BaseRaycaster>();
				if (r != null) return r;
			}
			return null;
		}

		// Whether a pointer could reach the object: no CanvasGroup above it blocks raycasts, and the nearest
		// GraphicRaycaster of its canvases (if it has one) is enabled.
		static bool Reachable(GameObject go)
		{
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
