/*
 * Draws a vertical five-slice bar: the end caps and a centered middle piece keep their texture
 * heights, while the two pieces between them stretch to fill the element.
 */
using UnityEngine;

public class AMInputElementGuiTexture1x5 : AMInputElementGuiBase
{
	public Rect[] textureRect;

	public override void Init (Vector2 position, Vector2 size, int depth)
	{
		base.Init (position, size, depth);
		Create1x5Mesh (textureRect,
		               baseColor,
		               (depth - depthOffset) * 0.1f,
		               new Rect (_center.x - this.size.x * 0.5f,
			         _center.y - this.size.y * 0.5f,
			         this.size.x,
			         this.size.y));
	}
}
