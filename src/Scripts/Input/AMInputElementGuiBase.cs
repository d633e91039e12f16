/*
 * Places a GUI element inside its parent's rectangle and builds quad meshes for it. Init converts
 * relative sizes, computes _center from the anchor, adds a mesh filter and renderer, and sets the
 * pixel-to-UV scale. It then passes _center and this element's own size to the children as their
 * parent frame. Meshes are built by CreateMesh, which allocates the arrays, then Set1x1MeshPart
 * for each quad, then AssignMesh, which uploads them. The CreateNxM helpers split a rectangle into
 * slices whose edges keep their texture size while the inner slices stretch.
 */
using UnityEngine;

public class AMInputElementGuiBase : AMInputElementBase
{
	/// <summary>
	/// Indexed by the anchor's numeric value. Each entry gives -1, 0 or 1 per axis, choosing the
	/// minimum edge, the center or the maximum edge of the parent's free space.
	/// </summary>
	static readonly Vector2 [] mul = {new Vector2 (-1, -1), new Vector2 (0, -1), new Vector2 (1, -1),
		new Vector2 (-1, 0), new Vector2 (0, 0), new Vector2 (1, 0),
		new Vector2 (-1, 1), new Vector2 (0, 1), new Vector2 (1, 1)};

	public Material material;
	/// <summary>
	/// When true, position and size are read as percentages of the parent's size.
	/// </summary>
	public bool relatively = false;
	public Vector2 position;
	public Vector2 size;
	public ANCHOR anchor;
	public Vector2 center {
		get {
			return _center;
		}
		set {
			_center = value;
		}
	}
	public Color baseColor = new Color(1f, 1f, 1f, 0.5f);

	protected Vector2 _center = Vector2.zero;
	/// <summary>
	/// Holds 1 / texture width and 1 / texture height, so pixel rectangles become UV rectangles;
	/// both are 1 when there is no texture.
	/// </summary>
	protected Vector2 _mulUV;

	protected Mesh _mesh;
	protected Vector3[] _vertices;
	protected Color[] _colors;
	protected Vector2[] _uv;
	protected int[] _triangles;
	protected MeshFilter _meshFilter;
	protected MeshRenderer _meshRenderer;

	public override void Init (Vector2 position, Vector2 size, int depth)
	{
		if (relatively) {
			// The fields are overwritten in place with pixel values; for example, a 1000-wide
			// parent with position.x 10 gives 100.
			this.position = new Vector2 (size.x * this.position.x * 0.01f,
			                             size.y * this.position.y * 0.01f);
			this.size = new Vector2 (size.x * this.size.x * 0.01f,
	                                 size.y * this.size.y * 0.01f);
		}
		// Example: a parent 800 wide, an element 200 wide and a right anchor (mul x = 1) put the
		// center 300 right of the parent's center, plus position.x.
		_center.x = position.x + 0.5f * (size.x - this.size.x) * mul [(byte)anchor].x + this.position.x;
		_center.y = position.y + 0.5f * (size.y - this.size.y) * mul [(byte)anchor].y + this.position.y;
		if (material != null) {
			AddMeshFilterAndRenderer ();
			if (material.mainTexture != null) {
				_mulUV.x = 1f / material.mainTexture.width;
				_mulUV.y = 1f / material.mainTexture.height;
			} else {
				_mulUV.x = _mulUV.y = 1;
			}
		}
		// Children use this element's center and size as their parent rectangle.
		base.Init (_center, this.size, depth);
	}

	protected void AddMeshFilterAndRenderer ()
	{
		if (_meshFilter) {
			return;
		}
		_meshFilter = GetComponent<MeshFilter> ();
		if (!_meshFilter) {
			_meshFilter = gameObject.AddComponent<MeshFilter> ();
		}
		_meshRenderer = GetComponent<MeshRenderer> ();
		if (!GetComponent<Renderer> ()) {
			_meshRenderer = gameObject.AddComponent<MeshRenderer> ();
		}
		_meshRenderer.sharedMaterial = material;
	}

	protected void Set1x1MeshPartVertices (Rect rect, float depth, int vertexOffset)
	{
		// The y values are negated because GUI y grows downward and world y grows upward, and
		// pixels are scaled to world units by pixelSize. The order is lower-left, upper-left,
		// upper-right, lower-right on screen.
		_vertices [vertexOffset] = new Vector3 (rect.xMin * AMInputManager.pixelSize, -rect.yMax * AMInputManager.pixelSize, depth);
		_vertices [vertexOffset + 1] = new Vector3 (rect.xMin * AMInputManager.pixelSize, -rect.yMin * AMInputManager.pixelSize, depth);
		_vertices [vertexOffset + 2] = new Vector3 (rect.xMax * AMInputManager.pixelSize, -rect.yMin * AMInputManager.pixelSize, depth);
		_vertices [vertexOffset + 3] = new Vector3 (rect.xMax * AMInputManager.pixelSize, -rect.yMax * AMInputManager.pixelSize, depth);
	}

	protected void Set1x1MeshPartUV (Rect textureRect, int vertexOffset)
	{
		if (_uv == null) {
			return;
		}
		Rect uv = new Rect (textureRect.x * _mulUV.x,
		                    textureRect.y * _mulUV.y,
		                    textureRect.width * _mulUV.x,
		                    textureRect.height * _mulUV.y);
		// V is flipped because texture rectangles are measured from the top of the image and UV
		// coordinates from the bottom.
		_uv [vertexOffset] = new Vector2 (uv.xMin,		1f - uv.yMax);
		_uv [vertexOffset + 1] = new Vector2 (uv.xMin,		1f - uv.yMin);
		_uv [vertexOffset + 2] = new Vector2 (uv.xMax,		1f - uv.yMin);
		_uv [vertexOffset + 3] = new Vector2 (uv.xMax,		1f - uv.yMax);
	}

	protected void Set1x1MeshPart (Rect textureRect, Color color, float depth, Rect rect, int vertexOffset, int triangleOffset)
	{
		Set1x1MeshPartVertices (rect, depth, vertexOffset);
		_colors [vertexOffset] = color;
		_colors [vertexOffset + 1] = color;
		_colors [vertexOffset + 2] = color;
		_colors [vertexOffset + 3] = color;

		Set1x1MeshPartUV (textureRect, vertexOffset);

		// The two triangles 0-1-2 and 2-3-0 together cover the quad.
		_triangles [triangleOffset] = vertexOffset;
		_triangles [triangleOffset + 1] = vertexOffset + 1;
		_triangles [triangleOffset + 2] = vertexOffset + 2;

		_triangles [triangleOffset + 3] = vertexOffset + 2;
		_triangles [triangleOffset + 4] = vertexOffset + 3;
		_triangles [triangleOffset + 5] = vertexOffset;
	}

	protected void CreateMesh (int vertexCount, int triangleCount)
	{
		// The Mesh object is reused and cleared, while the arrays are always reallocated to the
		// new counts.
		if (_mesh == null) {
			_mesh = new Mesh ();
		} else {
			_mesh.Clear ();
		}
		_vertices = new Vector3[vertexCount];
		_colors = new Color[vertexCount];
		_uv = new Vector2[vertexCount];
		_triangles = new int[triangleCount];
	}

	protected void AssignMesh ()
	{
		if (_mesh == null) {
			return;
		}
		// Vertices are assigned before triangles so that the new indices always point inside the
		// vertex array Unity already holds.
		_mesh.vertices = _vertices;
		_mesh.colors = _colors;
		_mesh.uv = _uv;
		_mesh.triangles = _triangles;
		_mesh.RecalculateBounds ();
		if (_meshFilter != null) {
			_meshFilter.mesh = _mesh;
		}
	}

	public void SetColor (Color color)
	{
		// Does nothing until a mesh has been built.
		if (_colors == null) {
			return;
		}
		for(int i = 0; i < _colors.Length; ++i) {
			_colors [i] = color;
		}
		_mesh.colors = _colors;
	}

	protected void Create1x1Mesh (Rect textureRect, Color color, float depth, Rect rect)
	{
		CreateMesh (4, 6);
		Set1x1MeshPart (textureRect, color, depth, rect, 0, 0);
		AssignMesh ();
	}

	protected void Create1x3Mesh (Rect[] textureRect, Color color, float depth, Rect rect)
	{
		CreateMesh (12, 18);
		// The top and bottom slices keep their texture heights and the middle slice stretches; for
		// example, height 100 with caps 10 and 20 gives slices 10, 70 and 20.
		float[] y = {rect.yMin,
			rect.yMin + textureRect [0].height,
			rect.yMax - textureRect [2].height,
			rect.yMax};
		for (byte i = 0; i < 3; ++i) {
			Set1x1MeshPart (textureRect [i],
			                color, 
			                depth,
			                new Rect (rect.x, y [i], rect.width, y [i + 1] - y [i]), 
			                i * 4,
			                i * 6);
		}
		AssignMesh ();
	}

	protected void Create3x1Mesh (Rect[] textureRect, Color color, float depth, Rect rect)
	{
		CreateMesh (12, 18);
		// The left and right slices keep their texture widths and the middle slice takes the rest
		// of the width.
		float[] x = {rect.xMin,
			rect.xMin + textureRect [0].width,
			rect.xMax - textureRect [2].width,
			rect.xMax};
		for (byte i = 0; i < 3; ++i) {
			Set1x1MeshPart (textureRect [i], 
			                color, 
			                depth,
			                new Rect (x [i], rect.y, x [i + 1] - x [i], rect.height), 
			                i * 4,
			                i * 6);
		}
		AssignMesh ();
	}

	protected void Create1x5Mesh (Rect[] textureRect, Color color, float depth, Rect rect)
	{
		CreateMesh (20, 30);
		// The end slices keep their heights and slice 2 keeps its height centered in the
		// rectangle, while slices 1 and 3 stretch. For example, heights 10, 20 and 10 over 0 to
		// 100 give y = 0, 10, 40, 60, 90, 100.
		float[] y = {rect.yMin,
			rect.yMin + textureRect [0].height,
			(rect.yMin + rect.yMax - textureRect [2].height) * 0.5f,
			(rect.yMin + rect.yMax + textureRect [2].height) * 0.5f,
			rect.yMax - textureRect [4].height,
			rect.yMax};
		for (byte i = 0; i < 5; ++i) {
			Set1x1MeshPart (textureRect [i],
			                color, 
			                depth,
			                new Rect (rect.x, y [i], rect.width, y [i + 1] - y [i]), 
			                i * 4,
			                i * 6);
		}
		AssignMesh ();
	}

	protected void Create3x3Mesh (Rect[] textureRect, Color color, float depth, Rect rect)
	{
		CreateMesh (36, 54);
		// Nine-slice layout: column widths come from textureRect[0] and [2], row heights from [0]
		// and [6], and slice i sits at column i % 3, row i / 3; for example, i = 5 lands at column
		// 2, row 1.
		float[] x = {rect.xMin,
			rect.xMin + textureRect [0].width,
			rect.xMax - textureRect [2].width,
			rect.xMax};
		float[] y = {rect.yMin,
			rect.yMin + textureRect [0].height,
			rect.yMax - textureRect [6].height,
			rect.yMax};
		for (byte i = 0; i < 9; ++i) {
			Set1x1MeshPart (textureRect [i], 
			                color, 
			                depth,
			                new Rect(x [i % 3],
			         y [i / 3],
			         x [i % 3 + 1] - x [i % 3],
			         y [i / 3 + 1] - y [i / 3]),
			                i * 4,
			                i * 6);
		}
		AssignMesh ();
	}

	protected void Create3x3HoleMesh (Rect[] textureRect, Color color, float depth, Rect rect)
	{
		CreateMesh (32, 48);
		float[] x = {rect.xMin,
			rect.xMin + textureRect [0].width,
			rect.xMax - textureRect [2].width,
			rect.xMax};
		float[] y = {rect.yMin,
			rect.yMin + textureRect [0].height,
			rect.yMax - textureRect [6].height,
			rect.yMax};
		for (byte i = 0; i < 8; ++i) {
			// The center cell 4 is skipped, so texture i fills grid cell j; i = 4 draws cell 5 and
			// i = 7 draws cell 8, for 8 quads in all.
			int j = i > 3 ? i + 1 : i;
			Set1x1MeshPart (textureRect [i],
			                color, 
			                depth,
			                new Rect(x [j % 3],
			         y [j / 3],
			         x [j % 3 + 1] - x [j % 3],
			         y [j / 3 + 1] - y [j / 3]),
			                i * 4,
			                i * 6);
		}
		AssignMesh ();
	}
}
