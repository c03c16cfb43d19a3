/*
 * Each physics step sets the material's _TintColor alpha to a tenth of the parent Rigidbody2D's
 * speed, e.g. speed 5 gives 0.5.
 */
using UnityEngine;

public class Trail : MonoBehaviour 
{
	private Material material;
	private Color tempColor;
	
	void Awake()
	{
		material = GetComponent <Renderer> ().material;
		tempColor = material.color;
	}
	
	void FixedUpdate()
	{
		tempColor.a = (transform.parent.GetComponent <Rigidbody2D>().velocity.magnitude) * 0.1f;
		GetComponent <Renderer> ().material.SetColor ("_TintColor", tempColor);
	}
}
