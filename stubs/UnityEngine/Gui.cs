// Stand-in for UnityEngine GUI elements, text meshes, text assets and immediate GUI (Unity engine, not rebuilt): values only, nothing is drawn; GUITexture hit tests against its screen rectangle.
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// The rectangle in screen pixels: transform position in viewport units, local scale as a part of the screen, plus the pixel inset.
		public bool HitTest(Vector3 screenPosition)
		{
			float w = Screen.width, h = Screen.height;
			Vector3 p = transform.position, s = transform.localScale;
			float x = p.x * w - s.x * w * 0.5f + pixelInset.x, y = p.y * h - s.y * h * 0.5f + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x <= x + s.x * w + pixelInset.width
				&& screenPosition.y >= y && screenPosition.y <= y + s.y * h + pixelInset.height;
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		Material _material;

		public Material material
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public TextAsset()
		{
		}

		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; } = "";
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}
}
