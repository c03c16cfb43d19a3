// Stand-in for UnityEngine.TextMesh, Font, FontStyle, TextAnchor, TextAlignment, GUIElement, GUIText, GUITexture (Unity engine): inert text holders that keep the values set; nothing is drawn.
namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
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
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public float offsetZ { get; set; }
		public int tabSize { get; set; } = 4;
		public bool richText { get; set; } = true;
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
		Material m_Material;

		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Vector2 pixelOffset { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool richText { get; set; } = true;
		public Material material { get { if (m_Material == null) m_Material = new Material((Shader)null); return m_Material; } set { m_Material = value; } }
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset { get; set; }
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
