/*
 * Singleton root of the GUI. Awake sizes the orthographic camera to a virtual screen 640 units
 * tall, calls Init on the child elements and activates the start menu. Each frame it sends Escape
 * to the element that owns touches, or else to the children in turn. It then converts touches into
 * center-origin, y-down virtual coordinates and routes them through StartTouch, MoveTouch,
 * StayTouch and EndTouch. _processingElement owns every touch from when it accepts a press until
 * it is reset. _processedTouch and _previousTouchPosition hold the per-finger state, indexed by
 * fingerId.
 */
using UnityEngine;

public class AMInputManager : MonoBehaviour
{
	/// <summary>
	/// World units per virtual pixel, shared by vertex building and the camera size.
	/// </summary>
	public const float pixelSize = 0.01f;
	const int MAX_TOUCH_COUNT = 11;

	public static float multiplier = 1.0f;
	public static Vector2 dimentions = new Vector2 (0, 0);

	protected static AMInputManager _this = null;

	public Camera[] additionCameras;
	public AMMenu startMenu;
	protected AMInputElementBase _processingElement = null;
	public AMInputElementBase defaultElement;
	Vector2[] _previousTouchPosition = new Vector2[MAX_TOUCH_COUNT];
	protected bool[] _processedTouch = new bool[MAX_TOUCH_COUNT];

	void SetSize ()
	{
		if (Screen.width < 500.0f) {
			multiplier = 0.5f;
		}
		// Real pixels are divided by this to get virtual units, so the virtual height is 640 and
		// the width follows the aspect ratio; for example, 1920x1080 gives 1.6875 and a 1137.8 x
		// 640 virtual screen.
		multiplier = Screen.height / 640.0f;
		dimentions.x = Screen.width / multiplier;
		dimentions.y = Screen.height / multiplier;
		Debug.Log (dimentions);
		// Half the virtual height in world units, 0.01 * 0.5 * 640 = 3.2, so one virtual pixel
		// matches pixelSize on screen; the extra cameras copy this value.
		GetComponent<Camera> ().orthographicSize = pixelSize * 0.5f *dimentions.y;
		foreach (Camera c in additionCameras) {
			c.orthographicSize = GetComponent<Camera> ().orthographicSize;
		}
		// Runs after dimentions is known so that the children receive the whole virtual screen as
		// their parent rectangle, at depth 0.
		Init ();
	}

	void Init ()
	{
		foreach (Transform o in transform) {
			AMInputElementBase child = o.GetComponent<AMInputElementBase> ();
			if (child != null) {
				child.Init (Vector2.zero, dimentions, 0);
			}
		}
	}

	public virtual void ActivateMenu (AMMenu activeMenu)
	{
		foreach (Transform o in transform) {
			AMMenu child = o.GetComponent<AMMenu> ();
			if (child != null) {
				// Only the given menu stays active and every other menu is deactivated along with
				// its children; passing null deactivates all of them.
				child.gameObject.SetActiveRecursively (child == activeMenu);
			}
		}
	}

	public static AMInputManager GetInstance {
		get {
			return _this;
		}
	}

	public virtual void Awake ()
	{
		// A second manager destroys its own object and the first instance stays registered.
		if (_this != null) {
			Destroy (gameObject);
			return;
		}
		_this = this;

		SetSize ();
		ActivateMenu (startMenu);
	}

	public virtual void OnDestroy ()
	{
		// Only the registered instance clears the static, so a destroyed duplicate does not
		// unregister the live one.
		if (_this == this) {
			_this = null;
		}
	}

	public virtual void Update ()
	{
		InputUpdate (Time.deltaTime);
	}

	void InputUpdate (float deltaTime)
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (_processingElement != null) {
				_processingElement.ClickEsc ();
			} else {
				foreach (Transform o in transform) {
					AMInputElementBase child = o.GetComponent <AMInputElementBase> ();
					if (child != null && child.ClickEsc ()) {
						break;
					}
				}
			}
		}

		int touchCount = Input.touchCount;
		for (int i = 0; i < touchCount; ++i) {
			Touch touch = Input.GetTouch (i);

			// Finger ids of 10 and above are skipped, so only slots 0 to 9 of the arrays are used.
			if (touch.fingerId >= MAX_TOUCH_COUNT - 1) {
				continue;
			}

			// Example on 1920x1080: a touch at (960, 540) divides to (568.9, 320) and becomes (0,
			// 0), the screen center, while the bottom-left corner maps to (-568.9, 320).
			Vector2 touchPosition = touch.position / multiplier;
			touchPosition.x -= dimentions.x * 0.5f;
			touchPosition.y = dimentions.y * 0.5f - touchPosition.y;
			switch (touch.phase) {
				case TouchPhase.Began:
					StartTouch (touch.fingerId, touchPosition);
					break;
				case TouchPhase.Moved:
					MoveTouch (touch.fingerId, touchPosition);
					break;
				case TouchPhase.Stationary:
					StayTouch (touch.fingerId, touchPosition);
					break;
				case TouchPhase.Ended:
					EndTouch (touch.fingerId, touchPosition);
					break;
				case TouchPhase.Canceled:
					EndTouch (touch.fingerId, touchPosition);
					break;
			}
		}

		// When no fingers remain, ownership is released so the next press searches the tree again.
		if (touchCount <= 0) {
			Reset (_processingElement);
		}
	}

	public virtual void OnApplicationPause (bool pause)
	{
	}

	/// <summary>
	/// Acts only when the given element is the current owner, so Reset(null) or a call naming
	/// another element does nothing.
	/// </summary>
	public void Reset (AMInputElementBase element)
	{
		if (_processingElement != null &&
		    _processingElement == element) {
			_processingElement.Reset ();
			_processingElement = null;
		}
	}

	protected void StartTouch (int fingerId, Vector2 position)
	{
		_previousTouchPosition [fingerId] = position;
		// With no owner, the children are searched in order and the first element Find returns
		// gets the press, keeping ownership only if Press returns true. If Find returns nothing,
		// defaultElement gets a chance. While an owner exists, every new finger goes straight to
		// it, even outside its area.
		if (_processingElement == null) {
			foreach (Transform o in transform) {
				AMInputElementBase child = o.GetComponent<AMInputElementBase> ();
				if (child != null) {
					_processingElement = child.Find (position);
					if (_processingElement != null) {
						_processedTouch [fingerId] = _processingElement.Press (fingerId, position);
						break;
					}
				}
			}
			if (_processingElement != null) {
				if (!_processedTouch [fingerId]) {
					_processingElement = null;
				}
			} else if (defaultElement != null && defaultElement.Press(fingerId, position)) {
				_processingElement = defaultElement;
				_processedTouch [fingerId] = true;
			}
		} else {
			_processedTouch [fingerId] = _processingElement.Press (fingerId, position);
		}
	}

	void MoveTouch (int fingerId, Vector2 position)
	{
		if (_processingElement != null && _processedTouch [fingerId]) {
			// Move's return value decides whether this finger stays tracked, and the previous
			// position is updated only for tracked fingers.
			_processedTouch [fingerId] = _processingElement.Move (fingerId, position, _previousTouchPosition [fingerId]);
			_previousTouchPosition [fingerId] = position;
		}
	}

	void StayTouch (int fingerId, Vector2 position)
	{
		if (_processingElement != null && _processedTouch [fingerId]) {
			_processedTouch [fingerId] = _processingElement.Stay (fingerId, position);
		}
	}

	void EndTouch (int fingerId, Vector2 position)
	{
		// Clears only this finger's flag; ownership is kept until Reset, for example when no
		// touches remain.
		if (_processingElement != null && _processedTouch [fingerId]) {
			_processingElement.Release (fingerId, position, _previousTouchPosition [fingerId]);
			_processedTouch [fingerId] = false;
		}
	}

	public static Vector3 ScreenToWorld (Vector2 position)
	{
		// Converts virtual coordinates to world coordinates, rounding to whole pixels and flipping
		// y.
		return new Vector3 (Mathf.Round (position.x) * pixelSize,
		                    -Mathf.Round (position.y) * pixelSize, 0);
	}

	public static Ray GetRay (Vector2 position)
	{
		// Reverses the touch conversion: center-origin, y-down coordinates go back to a
		// bottom-left origin, then are multiplied up to real pixels.
		Vector2 currentPoint = new Vector2  (dimentions.x * 0.5f + position.x,
		                                    dimentions.y * 0.5f - position.y);
		return Camera.main.ScreenPointToRay (currentPoint * multiplier);
	}

	public static Vector3 GetCameraPos (Vector3 position)
	{
		// Converts a world point to virtual GUI coordinates, dropping z.
		position = Camera.main.WorldToScreenPoint (position) / multiplier;
		position = new Vector3
					  (position.x - dimentions.x * 0.5f,
		              dimentions.y * 0.5f - position.y,
		              0);

		return position;
	}
}
