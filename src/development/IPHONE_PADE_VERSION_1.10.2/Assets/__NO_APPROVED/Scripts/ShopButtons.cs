/*
 * Provides three shop button types that each send their SHOP_BUTTON_ACTION to the ShopMenu that
 * owns them. NeedButton and ShopBigButton share the same touch handling on different texture
 * bases. Press latches one finger and tints the button, Move retints it as the finger crosses the
 * edge, and Release clicks only inside the bounds, then asks the input manager to reset. If
 * ClickButton returns true and activeMenu is set, that menu is activated. ShopButton runs
 * AMButton's click only when ClickButton accepts the action.
 */
using System;

using UnityEngine;

[Serializable]
public class NeedButton : AMInputElementGuiTexture3X1
{
	/// <summary>
	/// Used while the latched finger is inside the bounds; baseColor is restored otherwise.
	/// </summary>
	public Color pressedColor = new Color(0.49f, 0.49f, 1, 0.7f);
	
	public AMMenu activeMenu;
	
	/// <summary>
	/// -1 means free; only one finger is tracked at a time.
	/// </summary>
	protected int _latchedFingerID = -1;
	protected bool _over;
	public SHOP_BUTTON_ACTION action = SHOP_BUTTON_ACTION.NONE;
	
	protected override bool HitTest(Vector2 position)
	{
		return position.x > _center.x - size.x*0.5f
			&& position.x < _center.x + size.x*0.5f
			&& position.y > _center.y - size.y*0.5f
			&& position.y < _center.y + size.y*0.5f;
	}
	
	public override bool Press(int fingerId, Vector2 position)
	{
		if (_latchedFingerID < 0)
		{
			_latchedFingerID = fingerId;
			
			_over = true;
			SetColor(pressedColor);
			
			return true;
		}
		
		return false;
	}
	
	public override bool Move(int fingerId, Vector2 position, Vector2 previousPosition)
	{
		var over = HitTest(position);
		// Recolours only when the finger crosses the boundary.
		if (_over != over)
		{
			_over = over;
			SetColor(_over ? pressedColor : baseColor);
		}
		
		return true;
	}
	
	public override bool Stay(int fingerId, Vector2 position)
	{
		return true;
	}
	
	public override void Reset()
	{
		_latchedFingerID = -1;
		
		_over = false;
		SetColor(baseColor);
	}
	
	/// <summary>
	/// Clears the latch and tint, so a button disabled mid-press comes back unpressed.
	/// </summary>
	public override void OnDisable()
	{
		Reset();
		base.OnDisable();
	}
	
	public override void Release(int fingerId, Vector2 position, Vector2 previousPosition)
	{
		if (HitTest(position))
			Click();
		
		if (inputManager != null)
			inputManager.Reset(this);
	}
	
	protected virtual void Click()
	{
		// Assumes the input manager is a ShopMenu; the menu switch happens only when ClickButton
		// returns true.
		if ((inputManager as ShopMenu).ClickButton(action))
		if (activeMenu != null)
			AMInputManager.GetInstance.ActivateMenu(activeMenu);
	}
}

/// <summary>
/// Same touch and click logic as NeedButton, built on the 3x3 texture base.
/// </summary>
[Serializable]
public class ShopBigButton : AMInputElementGuiTexture3x3
{
	public Color pressedColor = new Color(0.49f, 0.49f, 1, 0.7f);
	
	public AMMenu activeMenu;
	
	protected int _latchedFingerID = -1;
	protected bool _over;
	public SHOP_BUTTON_ACTION action = SHOP_BUTTON_ACTION.NONE;
	
	protected override bool HitTest(Vector2 position)
	{
		return position.x > _center.x - size.x*0.5f
			&& position.x < _center.x + size.x*0.5f
			&& position.y > _center.y - size.y*0.5f
			&& position.y < _center.y + size.y*0.5f;
	}
	
	public override bool Press(int fingerId, Vector2 position)
	{
		if (_latchedFingerID < 0)
		{
			_latchedFingerID = fingerId;
			
			_over = true;
			SetColor(pressedColor);
			
			return true;
		}
		
		return false;
	}
	
	public override bool Move(int fingerId, Vector2 position, Vector2 previousPosition)
	{
		var over = HitTest(position);
		if (_over != over)
		{
			_over = over;
			SetColor(_over ? pressedColor : baseColor);
		}
		
		return true;
	}
	
	public override bool Stay(int fingerId, Vector2 position)
	{
		return true;
	}
	
	public override void Reset()
	{
		_latchedFingerID = -1;
		
		_over = false;
		SetColor(baseColor);
	}
	
	public override void OnDisable()
	{
		Reset();
		base.OnDisable();
	}
	
	public override void Release(int fingerId, Vector2 position, Vector2 previousPosition)
	{
		if (HitTest(position))
			Click();
		
		if (inputManager != null)
			inputManager.Reset(this);
	}
	
	protected virtual void Click()
	{
		if ((inputManager as ShopMenu).ClickButton(action))
		if (activeMenu != null)
			AMInputManager.GetInstance.ActivateMenu(activeMenu);
	}
}

[Serializable]
public class ShopButton : AMButton
{
	public SHOP_BUTTON_ACTION action = SHOP_BUTTON_ACTION.NONE;
	
	protected override void Click()
	{
		// Base click behaviour runs only when the shop accepts the action.
		if ((inputManager as ShopMenu).ClickButton(action))
			base.Click();
	
		// An UPGRADE button records activeMenu as the return menu whether or not ClickButton
		// succeeded.
		if (action == SHOP_BUTTON_ACTION.UPGRADE)
			(inputManager as ShopMenu).backMenuUpgrade = activeMenu;
	}
}
