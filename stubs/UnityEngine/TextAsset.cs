// Stand-in for UnityEngine.TextAsset (Unity engine): real holder of a Resources file's text and bytes.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }

		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
		public override string ToString() { return text; }
	}
}
