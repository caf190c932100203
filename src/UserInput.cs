/*
 * Turns NGUI input that reaches no widget into static C# events and exposes press, drag and delta
 * state through static properties. Awake makes the object UICamera.fallThrough, so NGUI's OnPress,
 * OnDrag and similar calls land here; each handler updates the fields and then raises its matching
 * event if it has listeners.
 */
using UnityEngine;

public class UserInput : MonoBehaviour 
{
	bool _isDown;
	public static bool IsDown
	{
		get { return _instance._isDown; }
	}

	bool _isDrag;
	public static bool IsDrag
	{
		get { return _instance._isDrag; }
	}

	Vector2 _deltaPosition = Vector2.zero;
	public static Vector2 DeltaPosition
	{
		get { return _instance._deltaPosition; }
	}

	public static UserInput Instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// The first UserInput to awake is kept; the static properties dereference it, so reading them
	/// before any instance has awoken throws.
	/// </summary>
	private static UserInput _instance = null;

	void Awake()
  {

    if(_instance == null)
    {
      _instance = this;
    }
    
    // Runs for every instance, so the last one to awake receives fall-through events even when
    // another instance is the one stored in _instance.
    UICamera.fallThrough = gameObject;

  }
	
	public static Vector2 GetPosition(int fingerID = 0)
	{
		if(Input.touchCount > 0)
		{
			// fingerID must be below touchCount; with no touches the result is zero.
			return Input.GetTouch(fingerID).position;
		}
		
		return Vector2.zero;
	}

	public static event System.Action<bool> OnHoverEvent;
	void OnHover(bool isOver)
	{
		if(OnHoverEvent != null)
		OnHoverEvent(isOver);
	}

	public static event System.Action OnPressEvent;
	public static event System.Action OnReleaseEvent;
	void OnPress(bool isDown)
	{
		_isDown = isDown;

		if(isDown)
		{
			if(OnPressEvent != null)
			OnPressEvent();
		}
		if(!isDown)
		{
			// Drag state is cleared before OnReleaseEvent fires, so listeners already see IsDrag
			// false and a zero delta.
			_deltaPosition = Vector2.zero;
			_isDrag = false;
			
			if(OnReleaseEvent != null)
			OnReleaseEvent();
		}
	}

	public static event System.Action<bool> OnSelectEvent;
	void OnSelect(bool selected)
	{
		if(OnSelectEvent != null)
		OnSelectEvent(selected);
	}

	public static event System.Action OnClickEvent;
	void OnClick()
	{
		if(OnClickEvent != null)
		OnClickEvent();
	}

	public static event System.Action OnDoubleClickEvent;
	void OnDoubleClick()
	{
		if(OnDoubleClickEvent != null)
		OnDoubleClickEvent();
	}

	public static event System.Action<Vector2> OnDragEvent;
	void OnDrag(Vector2 delta)
	{
		_deltaPosition = delta;
		_isDrag = true;

		if(OnDragEvent != null)
		OnDragEvent(delta);
	}

	public static event System.Action<GameObject> OnDropEvent;
	void OnDrop(GameObject obj)
	{
		_deltaPosition = Vector2.zero;
		_isDrag = false;

		if(OnDropEvent != null)
		OnDropEvent(obj);
	}

	public static event System.Action<string> OnInputEvent;
	void OnInput(string text)
	{
		if(OnInputEvent != null)
		OnInputEvent(text);
	}

	public static event System.Action<bool> OnToolTipEvent;
	void OnTooltip(bool show)
	{
		if(OnToolTipEvent != null)
		OnToolTipEvent(show);
	}

	public static event System.Action<float> OnScrollEvent;
	void OnScroll(float delta)
	{
		if(OnScrollEvent != null)
		OnScrollEvent(delta);
	}

	public static event System.Action<KeyCode> OnKeyEvent;
	void OnKey(KeyCode key)
	{
		if(OnKeyEvent != null)
		OnKeyEvent(key);
	}
}
