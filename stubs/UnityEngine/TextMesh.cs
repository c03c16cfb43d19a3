// Stand-in for UnityEngine.TextMesh, Font, FontStyle, TextAnchor, TextAlignment, GUIElement, GUIText, GUITexture (Unity engine): inert text holders that keep the values set; nothing is drawn.
namespace UnityEngine
{
	public enum FontStyle { }

	public enum TextAnchor { UpperLeft }

	public enum TextAlignment { Left }

	public class Font : Object
	{
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
		Material m_Material;

		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Vector2 pixelOffset { get; set; }
		public Material material { get { if (m_Material == null) m_Material = new Material((Shader)null); return m_Material; } set { m_Material = value; } }
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset { get; set; }
	}
}
