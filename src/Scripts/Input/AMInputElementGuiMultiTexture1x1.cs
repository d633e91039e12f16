/*
 * Draws one quad the size of the element, and SetIndex switches which textureRect it shows by
 * rewriting only the four UVs. Init must run first, because SetIndex writes into the mesh arrays
 * that Init allocates.
 */
using UnityEngine;

public class AMInputElementGuiMultiTexture1x1 : AMInputElementGuiBase
{
	public Rect[] textureRect;
	int _depth;

	public override void Init (Vector2 position, Vector2 size, int depth)
	{
		base.Init (position, size, depth);
		_depth = depth;
		Create1x1Mesh (textureRect [0],
		               baseColor,
		               (_depth - depthOffset) * 0.1f,
		               new Rect (_center.x - this.size.x * 0.5f,
		                         _center.y - this.size.y * 0.5f,
		                         this.size.x,
		                         this.size.y));
	}

	public void SetIndex (int value)
	{
		// An out-of-range index is ignored and the current image stays.
		if (value < 0 ||
		    value >= textureRect.Length) {
			return;
		}
		Set1x1MeshPartUV (textureRect [value], 0);
		AssignMesh ();
	}
}
