using UnityEngine;

/*
 * This class creates a gradient background for NEXUS. The script is addidionally attached to a gameObject and than loads a gradient quad mesh (CreateQuad).
 */
public class Gradient : MonoBehaviour {

	public Color[] colors = new Color[2];

	void Awake() {

		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		mf.mesh = CreateQuad();
		// Colors map one to one onto the vertices, so the array needs exactly four entries.
		mf.mesh.colors = colors;
	}
	
	Mesh CreateQuad()
	{
		
		Mesh quad = new Mesh();
		
		Vector3[] vertices = new Vector3[]
		{
			new Vector3( 0.5f,  0.5f, 0.0f),
			new Vector3( 0.5f, -0.5f, 0.0f),
			new Vector3(-0.5f,  0.5f, 0.0f),
			new Vector3(-0.5f, -0.5f, 0.0f),
	    };
		
		Vector2[] uv = new Vector2[]
		{
			new Vector2(1, 1),
			new Vector2(1, 0),
			new Vector2(0, 1),
			new Vector2(0, 0),
		};
		 
		// Two triangles share the 1-2 diagonal, clockwise as seen from negative z.
		int[] triangles = new int[]
		{
			0, 1, 2,
			2, 1, 3,
		};
		
		quad.vertices = vertices;
		quad.uv = uv;
		quad.triangles = triangles;
		
		return quad;
	}
}
