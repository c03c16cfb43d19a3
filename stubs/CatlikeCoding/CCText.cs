// Stand-in for CCText (Catlike Coding Text Box): a text component that holds its text and colour; nothing is drawn.
using UnityEngine;

public sealed class CCText : MonoBehaviour
{
	[SerializeField]
	private string text = "";
	[SerializeField]
	private Color color = Color.white;

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}

	// Number of characters in the text.
	public int Length
	{
		get { return text.Length; }
	}
}
