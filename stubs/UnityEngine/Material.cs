// Stand-in for UnityEngine.Material, Shader, Texture, Texture2D, RenderTexture, Graphics, Gizmos (Unity engine): inert holders that keep the values set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		internal Renderer m_Owner;

		public Shader shader { get; set; }

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name + " (Instance)";
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always true here, while Unity reports whether the shader can run on the current graphics
		/// hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		// No pixels are kept, so the encoded image is empty.
		public byte[] EncodeToJPG() { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
	}

	public static class Gizmos
	{
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
