using UnityEngine;

public class TextWithIcon : MonoBehaviour {

	private const float margin = .2f;

	[SerializeField] GameObject iconNextToText;

	[SerializeField] MeshFilter textMesh;

	public void UpdatePosition()
	{
		// Bounds are recalculated first so the widths below reflect the current text.
		textMesh.mesh.RecalculateBounds();

		// The combined width of text and icon, with margin as their overlap.
		float size = GetComponent<Renderer>().bounds.size.x + iconNextToText.GetComponent<Renderer>().bounds.size.x - margin;

		Debug.Log("Size: " + size);
		Debug.Log("Text Size: " + GetComponent<Renderer>().bounds.size.x);
		Debug.Log("Icon Size: " + iconNextToText.GetComponent<Renderer>().bounds.size.x);
		// Shifting left by half the combined width centres the pair on the parent. The icon is
		// then placed just right of the text.
		transform.localPosition = new Vector2(-size/2, transform.localPosition.y);
		iconNextToText.transform.position = new Vector2(transform.position.x + GetComponent<Renderer>().bounds.size.x + iconNextToText.GetComponent<Renderer>().bounds.size.x/2 - margin, iconNextToText.transform.position.y);
	}
}
