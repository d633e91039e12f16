/*
 * Draws a horizontal three-slice bar, and SetSizeX later changes its width by moving existing
 * vertices without rebuilding the mesh.
 */
using UnityEngine;

public class AMInputElementGuiTexture3X1 : AMInputElementGuiBase
{
	public Rect[] textureRect;

	public override void Init (Vector2 position, Vector2 size, int depth)
	{
		base.Init (position, size, depth);
		Create3x1Mesh (textureRect,
		               baseColor,
		               (depth - depthOffset) * 0.1f,
		               new Rect (_center.x - this.size.x * 0.5f,
			         _center.y - this.size.y * 0.5f,
			         this.size.x,
			         this.size.y));
	}

	public void SetSizeX (float value)
	{
		// The left edge (vertices 0 and 1) stays fixed, and the right edge is placed value pixels
		// to its right. The right cap keeps its width and the middle slice stretches; for example,
		// value 200 puts the right edge 2.0 world units from the left.
		float capWidth = _vertices [10].x - _vertices [9].x;
		_vertices [10] = _vertices [1] + value * Vector3.right * AMInputManager.pixelSize;
		_vertices [11] = _vertices [0] + value * Vector3.right * AMInputManager.pixelSize;
		_vertices [6] = _vertices [9] = _vertices [10] - capWidth * Vector3.right;
		_vertices [7] = _vertices [8] = _vertices [11] - capWidth * Vector3.right;
		AssignMesh ();
	}
}
