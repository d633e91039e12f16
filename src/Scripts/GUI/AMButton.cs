/*
 * A touch button that latches onto one finger, tints while the pointer stays inside its rectangle,
 * and activates its assigned menu when released inside it. Disabling blocks hit tests and greys it
 * out; when the ESC flag is set, the escape key clicks it.
 */
using UnityEngine;

public class AMButton : AMInputElementGuiTexture1x1 {
	public AMMenu activeMenu;
	protected bool _over;
	protected bool _disabled;
    public bool ESC;

	public Color pressedColor = new Color(1f, 1f, 1f, 0.7f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

	/// <summary>
	/// -1 means no finger is latched; Press accepts a new finger only then.
	/// </summary>
	protected int _latchedFingerID = -1;
	
	public virtual void Disable() {
		if (!_disabled) {
			_disabled = true;
			SetColor(disabledColor);
		}
	}
	
	public virtual void Enable() {
		if (_disabled) {
			_disabled = false;
			SetColor(baseColor);
		}
	}

	protected override bool HitTest(Vector2 position) {
		// Bounds are centre-based: with _center (100,50) and size (40,20), x must fall strictly
		// between 80 and 120.
		return !_disabled && position.x > _center.x - size.x * 0.5f && position.x < _center.x + size.x * 0.5f && position.y > _center.y - size.y * 0.5f && position.y < _center.y + size.y * 0.5f;
	}

	public override bool Press(int fingerId, Vector2 position) {
		if (_latchedFingerID < 0) {
			_latchedFingerID = fingerId;
			_over = true;
			SetColor(pressedColor);
			return true;
		}
		return false;
	}

	public override bool Move(int fingerId, Vector2 position, Vector2 previousPosition) {
		bool overNow = HitTest(position);
		// Recolour only when the pointer crosses the edge.
		if (_over ^ overNow) {
			_over = overNow;
			SetColor(_over ? pressedColor : baseColor);
		}

		return true;
	}

	public override bool Stay(int fingerId, Vector2 position) {
		return true;
	}

	protected void Reset() {
		_latchedFingerID = -1;
		_over = false;
		SetColor(baseColor);

		if (inputManager != null) inputManager.Reset(this);
	}
	
	public override void OnDisable() {
		Reset();
		base.OnDisable();
	}

	public override void Release(int fingerId, Vector2 position, Vector2 previousPosition) {
		// Reset runs first, so latch and tint clear even if Click switches menus.
		Reset();
		if (HitTest(position)) Click();
	}

	protected virtual void Click() {
		if (activeMenu != null)
			AMInputManager.GetInstance.ActivateMenu(activeMenu);
	}
	public override bool ClickEsc ()
	{
		if (gameObject.active) {
			if(ESC){	
				Reset();			
				Click();
				return true;
			}
			return base.ClickEsc();
		}
		return false;
	}
}
