/*
 * Base node of the input tree. Children are reached through the Transform hierarchy, and Find,
 * ClickEsc and Init each recurse into the child components. By default an element reports no hit
 * and refuses a press, and if it does accept one it keeps the finger through Move and Stay, so
 * subclasses override only what they handle.
 */
using UnityEngine;

public class AMInputElementBase : MonoBehaviour
{
	public int depthOffset = 0;

	public static AMInputManager inputManager
	{
		get {
			return AMInputManager.GetInstance;
		}
	}

	protected virtual bool HitTest (Vector2 position)
	{
		return false;
	}

	public virtual AMInputElementBase Find (Vector2 position)
	{
		AMInputElementBase element = null;
		// An element counts as hit only when it is enabled, active and its HitTest passes. The
		// parent is tested before its children, and the first child in Transform order that
		// returns a hit wins.
		if (element == null && enabled && gameObject.active && HitTest (position)) {
			element = this;
		}
		if (element == null) {
			foreach (Transform o in transform) {
				AMInputElementBase child = o.GetComponent<AMInputElementBase> ();
				if (child != null) {
					element = child.Find (position);
					if (element != null) {
						return element;
					}
				}
			}
		}
		return element;
	}

	/// <summary>
	/// Returning false here means the manager will not hand ownership of the touch to this element.
	/// </summary>
	public virtual bool Press (int fingerId, Vector2 position)
	{
		return false;
	}

	public virtual bool Move (int fingerId, Vector2 position, Vector2 previousPosition)
	{
		return true;
	}

	public virtual bool Stay (int fingerId, Vector2 position)
	{
		return true;
	}

	public virtual void Release (int fingerId, Vector2 position, Vector2 previousPosition)
	{
	}

	public virtual void Reset ()
	{
	}

	public virtual bool ClickEsc ()
	{
		if (gameObject.active) {
			foreach (Transform o in transform) {
				AMInputElementBase child = o.GetComponent<AMInputElementBase> ();
				if (child != null && child.ClickEsc ()) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Tells the manager to drop this element if it is the one currently holding touches.
	/// </summary>
	public virtual void OnDisable ()
	{
		if (enabled && inputManager) {
			inputManager.Reset (this);
		}
	}

	public virtual void Init (Vector2 position, Vector2 size, int depth)
	{
		foreach (Transform o in transform) {
			AMInputElementBase child = o.GetComponent<AMInputElementBase> ();
			if (child != null) {
				// Each child gets one depth lower, minus this element's depthOffset; for example,
				// depth 0 with depthOffset 2 gives the child -3.
				child.Init (position, size, depth - 1 - depthOffset);
			}
		}
	}
}
