/*
 * Draws a nine-slice panel, and SetSize later resizes it in world units by shifting vertex columns
 * and rows.
 */
using UnityEngine;

public class AMInputElementGuiTexture3x3 : AMInputElementGuiBase
{
	public Rect[] textureRect;

	public override void Init (Vector2 position, Vector2 size, int depth)
	{
		base.Init (position, size, depth);
		Create3x3Mesh (textureRect,
		               baseColor,
		               (depth - depthOffset) * 0.1f,
		               new Rect (_center.x - this.size.x * 0.5f,
			         _center.y - this.size.y * 0.5f,
			         this.size.x,
			         this.size.y));
	}

	public void SetSize (Vector2 size)
	{
		// Rounds up to a multiple of 0.04, so 1.01 becomes 1.04.
		size.x = 0.04f * Mathf.Ceil (size.x * 25);
		size.y = 0.04f * Mathf.Ceil (size.y * 25);

		float dX = 0.5f * (size.x - (_vertices [10].x - _vertices [1].x));
		float dY = size.y - (_vertices [1].y - _vertices [24].y);
		// Columns move out by dX on each side, keeping the width centered, while the top row stays
		// fixed and the bottom row plus the lower corners of the middle row drop by dY.
		for (byte i = 0; i < 18; ++i) {
			_vertices [i % 6 + (i / 6) * 12].x -= dX;
			_vertices [i % 6 + (i / 6) * 12 + 6].x += dX;
		}
		for (byte i = 24; i < 36; ++i) {
			_vertices [i].y -= dY;
		}
		_vertices [12].y -= dY;
		_vertices [15].y -= dY;
		_vertices [16].y -= dY;
		_vertices [19].y -= dY;
		_vertices [20].y -= dY;
		_vertices [23].y -= dY;

		AssignMesh ();
	}
}
