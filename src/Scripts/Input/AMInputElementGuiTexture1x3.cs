/*
 * Draws a vertical three-slice bar, and SetSizeY later changes its height by moving existing
 * vertices without rebuilding the mesh.
 */
using UnityEngine;

public class AMInputElementGuiTexture1x3 : AMInputElementGuiBase
{
	public Rect[] textureRect;

	public override void Init (Vector2 position, Vector2 size, int depth)
	{
		base.Init (position, size, depth);
		Create1x3Mesh (textureRect,
		               baseColor,
		               (depth - depthOffset) * 0.1f,
		               new Rect (_center.x - this.size.x * 0.5f,
			         _center.y - this.size.y * 0.5f,
			         this.size.x,
			         this.size.y));
	}

	public void SetSizeY (float value)
	{
		// The bottom edge stays fixed (vertices 8 and 11), and the top edge is placed value pixels
		// above it. The top cap gets the bottom cap's height and the middle slice stretches
		// between the caps. For example, value 100 puts the top 1.0 world unit above the bottom.
		float capHeight = _vertices [9].y - _vertices [8].y;
		_vertices [1] = _vertices [8] + value * Vector3.up * AMInputManager.pixelSize;
		_vertices [2] = _vertices [11] + value * Vector3.up * AMInputManager.pixelSize;
		_vertices [0] = _vertices [5] = _vertices [1] - capHeight * Vector3.up;
		_vertices [3] = _vertices [6] = _vertices [2] - capHeight * Vector3.up;
		AssignMesh ();
	}
}
