using UnityEngine;

public class VertexFlag : MonoBehaviour {
	[SerializeField] float scale = 10f;

	[SerializeField] float speed = 1f;

	Vector3[] vertices;

	Vector3[] baseHeight;

	Mesh mesh;

	void Start () 
	{
		mesh = GetComponent<MeshFilter>().mesh;

		// The original vertices are kept once so each frame's offset applies to the base shape and
		// does not accumulate.
		if(baseHeight == null)
			baseHeight = mesh.vertices;

		vertices = new Vector3[baseHeight.Length];
	}

	void Update () 
	{
		for(var i = 0; i < vertices.Length; i++)
		{
			var vertex = baseHeight[i];
			// The phase is taken from the vertex coordinates so neighbouring vertices wave out of
			// step. scale sets the height, and scaled time drives it.
			vertex.y += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale;
			vertices[i] = vertex;
		}
		mesh.vertices = vertices;
		mesh.RecalculateNormals();
	}
}
