using UnityEngine;

/*
 * This script lets an object fade out and then destroy itself or another gameObject.
 */
public class FadeOutAndDestroy : MonoBehaviour {

	private SpriteRenderer spriteRenderer;
	private Color tempColor;
	
	[SerializeField]
	private bool destroyParent;
	
	[Range(0,3)]
	[SerializeField]
	private float fadeSpeed = 1;


	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		tempColor = spriteRenderer.color;
	}
	
	// Update is called once per frame
	void Update () {
		// A fadeSpeed of 1 removes full alpha in one second, and 2 takes half a second.
		float step = Time.deltaTime * fadeSpeed;
		
		if (tempColor.a > 0.0f) {
			tempColor.a -= step;
			spriteRenderer.color = tempColor;
		}
		else {
			if(destroyParent){
				// This object must have a parent when destroyParent is set.
				Destroy(transform.parent.gameObject);
			}
			else{
				Destroy(gameObject);
			}
		}
	}
}
