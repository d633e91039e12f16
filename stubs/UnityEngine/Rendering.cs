// Stand-in for UnityEngine rendering (Unity engine, not rebuilt): renderers, materials, meshes, textures and render settings only hold their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here; Unity's Shader.Find returns null when no shader of
		/// that name is found.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is ignored and not kept; Unity's RenderTexture stores it in its depth
		/// property.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		public Shader shader;

		public Material()
		{
			_values["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			_values = new Dictionary<string, object>(source._values);
			shader = source.shader;
			name = source.name;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return Get<Texture>("_MainTex"); }
			set { _values["_MainTex"] = value; }
		}

		public Vector2 mainTextureOffset
		{
			get { return Get<Vector2>("_MainTex.offset"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		T Get<T>(string key)
		{
			object v;
			return _values.TryGetValue(key, out v) ? (T)v : default(T);
		}

		public bool HasProperty(string propertyName)
		{
			return _values.ContainsKey(propertyName);
		}

		public Color GetColor(string propertyName)
		{
			return Get<Color>(propertyName);
		}

		public void SetColor(string propertyName, Color color)
		{
			_values[propertyName] = color;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			_values[propertyName + ".offset"] = offset;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			_values[propertyName + ".scale"] = scale;
		}
	}

	public struct BoneWeight
	{
		public int boneIndex0;
		public float weight0;
	}

	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public Bounds bounds;

		public Vector3[] vertices
		{
			get { return (Vector3[])_vertices.Clone(); }
			set
			{
				_vertices = (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public void Clear()
		{
			vertices = normals = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (_vertices.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = _vertices[0], max = _vertices[0];
			foreach (Vector3 v in _vertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh
		{
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] _materials = new Material[0];
		Renderer _instancedBy;

		public Material sharedMaterial
		{
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])_materials.Clone(); }
			set
			{
				_materials = (Material[])value.Clone();
				_instancedBy = null;
			}
		}

		// Reading material(s) gives this renderer its own copies, as Unity does.
		public Material material
		{
			get { return materials.Length > 0 ? _materials[0] : null; }
			set { materials = new Material[] { value }; }
		}

		public Material[] materials
		{
			get
			{
				if (_instancedBy != this)
				{
					_instancedBy = this;
					_materials = Array.ConvertAll(_materials, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
				}
				return (Material[])_materials.Clone();
			}
			set
			{
				_materials = (Material[])value.Clone();
				_instancedBy = this;
			}
		}

		internal virtual Mesh BoundsMesh
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				return f == null ? null : f.sharedMesh;
			}
		}

		public Bounds bounds
		{
			get
			{
				Mesh mesh = BoundsMesh;
				if (mesh == null)
					return new Bounds(transform.position, Vector3.zero);
				Vector3 min = Vector3.one * float.PositiveInfinity, max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 e = mesh.bounds.extents;
					Vector3 p = transform.TransformPoint(mesh.bounds.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public bool updateWhenOffscreen;

		internal override Mesh BoundsMesh
		{
			get { return sharedMesh; }
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
		public static Color ambientLight = Color.gray;
		public static float haloStrength = 0.5f;
		public static float flareStrength = 1f;
		public static Material skybox;
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		/// <summary>
		/// Draws nothing here; Unity draws these gizmos in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
