// Stand-in for UnityEngine.TextAsset (Unity engine): real holder of a Resources file's text.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() { }

		public string text { get; internal set; }
		public override string ToString() { return text; }
	}
}
