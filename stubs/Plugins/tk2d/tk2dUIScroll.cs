// Stand-in of 2D Toolkit's tk2dUIScrollbar and tk2dUIScrollableArea: the members src/ calls, written from those
// callers.
using System;
using UnityEngine;

/// <summary>
/// A scrollbar: Value runs from 0 to 1. A change of Value (from code or from the thumb) raises OnScroll and sends
/// SendMessageOnScrollMethodName to sendMessageTarget with this scrollbar.
/// </summary>
public class tk2dUIScrollbar : MonoBehaviour
{
	/// <summary>The draggable thumb; callers poll its IsPressed.</summary>
	public tk2dUIItem thumbBtn;
	public float thumbLength = 0.1f;
	[SerializeField] float value = 0.0f;

	public GameObject sendMessageTarget = null;
	public string SendMessageOnScrollMethodName = "";

	public event Action<tk2dUIScrollbar> OnScroll;

	public float Value
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (this.value == v) return;
			this.value = v;
			if (OnScroll != null) OnScroll(this);
			if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
				sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}

	/// <summary>Sets Value without raising OnScroll or sending the message.</summary>
	internal void SetScrollPercentWithoutEvent(float percent)
	{
		value = Mathf.Clamp01(percent);
	}
}

/// <summary>
/// A window over a longer content: Value (0..1) slides contentContainer along the scroll axis by
/// Value * (ContentLength - VisibleAreaLength), from where it was at Awake. A linked scrollBar follows Value and
/// drives it.
/// </summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
	public enum Axes { XAxis, YAxis }

	public GameObject contentContainer;
	public tk2dUIScrollbar scrollBar;
	public Axes scrollAxes = Axes.YAxis;
	[SerializeField] float contentLength = 1.0f;
	[SerializeField] float visibleAreaLength = 1.0f;
	[SerializeField] float value = 0.0f;
	[SerializeField] tk2dUILayoutContainer contentLayoutContainer;

	public event Action<tk2dUIScrollableArea> OnScroll;

	Vector3 contentStart;
	bool started;

	public float ContentLength
	{
		get { return contentLength; }
		set
		{
			contentLength = Mathf.Max(0.0f, value);
			Value = this.value;
			MoveContent();
		}
	}

	public float VisibleAreaLength
	{
		get { return visibleAreaLength; }
		set
		{
			visibleAreaLength = Mathf.Max(0.0f, value);
			Value = this.value;
			MoveContent();
		}
	}

	/// <summary>Where the window is, 0 at the start of the content and 1 at its end; 0 when the content fits.</summary>
	public float Value
	{
		get { return value; }
		set
		{
			float v = contentLength > visibleAreaLength ? Mathf.Clamp01(value) : 0.0f;
			if (this.value == v) return;
			this.value = v;
			MoveContent();
			if (scrollBar != null) scrollBar.SetScrollPercentWithoutEvent(v);
			if (OnScroll != null) OnScroll(this);
		}
	}

	/// <summary>The layout that arranges the content's items (AddRuntimeLogos adds to it).</summary>
	public tk2dUILayoutContainer ContentLayoutContainer
	{
		get
		{
			if (contentLayoutContainer == null && contentContainer != null)
			{
				contentLayoutContainer = contentContainer.GetComponent<tk2dUILayoutContainer>();
				if (contentLayoutContainer == null) contentLayoutContainer = contentContainer.AddComponent<tk2dUILayoutContainer>();
			}
			return contentLayoutContainer;
		}
	}

	protected virtual void Awake()
	{
		Remember();
	}

	protected virtual void OnEnable()
	{
		if (scrollBar != null)
		{
			scrollBar.SetScrollPercentWithoutEvent(value);
			scrollBar.OnScroll += ScrollBarMoved;
		}
	}

	protected virtual void OnDisable()
	{
		if (scrollBar != null) scrollBar.OnScroll -= ScrollBarMoved;
	}

	void ScrollBarMoved(tk2dUIScrollbar bar)
	{
		Value = bar.Value;
	}

	void Remember()
	{
		if (started || contentContainer == null) return;
		contentStart = contentContainer.transform.localPosition - Offset(value);
		started = true;
	}

	Vector3 Offset(float v)
	{
		float d = v * Mathf.Max(0.0f, contentLength - visibleAreaLength);
		return scrollAxes == Axes.YAxis ? new Vector3(0.0f, d, 0.0f) : new Vector3(-d, 0.0f, 0.0f);
	}

	void MoveContent()
	{
		if (contentContainer == null) return;
		Remember();
		contentContainer.transform.localPosition = contentStart + Offset(value);
	}
}
