/*
 * Builds a text mesh from a string and returns the size of the laid-out text. SetText splits the
 * string into lines and allocates one quad per character, 4 vertices and 6 indices each. It
 * positions every line by the anchor's vertical offset and horizontal alignment, fills each quad
 * through the base class's Set1x1MeshPart, and uploads them with AssignMesh. Init runs the base
 * placement first so that _center is known, then renders the current text.
 */
using System;
using UnityEngine;

public class AMFont : AMInputElementGuiBase
{
	public string text = "test";
	public Color color = new Color(1f, 1f, 1f, 0.5f);

	public float scale = 1f;

	public ANCHOR textAnchor = ANCHOR.MiddleCenter;

	/// <summary>
	/// Holds the depth passed to Init; SetText turns it into the quad z as (_depth - depthOffset) *
	/// 0.1.
	/// </summary>
	float _depth;

	public Vector2 SetText (string text)
	{
		const float EXTRA_SPACE_BETWEEN_SYMBOLS = 2;
		const float LINE_HEIGHT = 40;

		// Newlines only separate lines and are not counted as symbols, so the number of allocated
		// quads equals the number of characters actually drawn.
		string[] lines = text.Split ('\n');
		int symbolCount = 0;
		for (int i = 0; i < lines.Length; ++i) {
			symbolCount += lines [i].Length;
		}
		CreateMesh (symbolCount * 4, symbolCount * 6);

		int symbolIndex = 0;
		float offsetY = 0;
		float horizontalAlign = 0;

		float height = lines.Length * LINE_HEIGHT;
		float width = 0;

		// horizontalAlign is 1 for left, 0 for center and -1 for right; offsetY lifts the whole
		// block by none, half or all of its height. For example, three lines are 120 tall, so
		// MiddleCenter starts the first line at -60.
		switch (textAnchor) {
		case ANCHOR.UpperLeft:
			offsetY = 0;
			horizontalAlign = 1;
			break;
		case ANCHOR.UpperCenter:
			offsetY = 0;
			horizontalAlign = 0;
			break;
		case ANCHOR.UpperRight:
			offsetY = 0;
			horizontalAlign = -1;
			break;
		case ANCHOR.MiddleLeft:
			offsetY = -0.5f * height;
			horizontalAlign = 1;
			break;
		case ANCHOR.MiddleCenter:
			offsetY = -0.5f * height;
			horizontalAlign = 0;
			break;
		case ANCHOR.MiddleRight:
			offsetY = -0.5f * height;
			horizontalAlign = -1;
			break;
		case ANCHOR.LowerLeft:
			offsetY = -height;
			horizontalAlign = 1;
			break;
		case ANCHOR.LowerCenter:
			offsetY = -height;
			horizontalAlign = 0;
			break;
		case ANCHOR.LowerRight:
			offsetY = -height;
			horizontalAlign = -1;
			break;
		}

		for (int i = 0; i < lines.Length; ++i) {
			AMChar[] chars = new AMChar[lines [i].Length];
			float elementsWidth = 0;
			for (int l=0; l < lines[i].Length; ++l) {
				chars[l] = AMChar.GetItem (lines [i] [l]);
				elementsWidth += chars [l].xAdvance + EXTRA_SPACE_BETWEEN_SYMBOLS;
			}

			float offsetX = 0;
			width = Mathf.Max (width, elementsWidth);
			// A centered line of width 75 starts at -Floor(37.5) = -37; a right-aligned line
			// starts at -elementsWidth, so it ends at the anchor.
			if (horizontalAlign == 0) {
				offsetX -= Mathf.Floor (elementsWidth / 2f);
			} else if (horizontalAlign < 0) {
				offsetX -= elementsWidth;
			}
			for (int l=0; l < lines[i].Length; ++l) {
				Rect rect = new Rect (_center.x + (offsetX+chars[l].offset.x+EXTRA_SPACE_BETWEEN_SYMBOLS)*scale,
				                      _center.y + (chars[l].offset.y+offsetY+EXTRA_SPACE_BETWEEN_SYMBOLS)*scale,
				                      (chars[l].textureRect.width-2*EXTRA_SPACE_BETWEEN_SYMBOLS)*scale,
				                      (chars[l].textureRect.height-2*EXTRA_SPACE_BETWEEN_SYMBOLS)*scale);
				// The glyph's texture rectangle is shrunk by 2 on each side and then doubled
				// before Set1x1MeshPart turns it into UVs.
				Rect rect2 = new Rect ((chars [l].textureRect.x+2) * 2,
				                       (chars [l].textureRect.y+2) * 2,
				                       (chars [l].textureRect.width-4) * 2,
				                       (chars [l].textureRect.height-4) * 2);

				// symbolIndex runs across all lines, so each character writes its own block at
				// symbolIndex * 4 vertices and symbolIndex * 6 indices.
				Set1x1MeshPart (rect2, color, (_depth - depthOffset) * 0.1f, rect, symbolIndex * 4, symbolIndex * 6);
				offsetX += chars [l].xAdvance + EXTRA_SPACE_BETWEEN_SYMBOLS;
				symbolIndex++;
			}
			offsetY += LINE_HEIGHT;
		}

		AssignMesh ();
		// Width is the widest line and height is the line count times 40, both before scale is
		// applied.
		return new Vector2 (width, height);
	}

	public override void Init (Vector2 position, Vector2 size, int depth)
	{
		base.Init (position, size, depth);
		_depth = depth;
		SetText (text);
	}
}
