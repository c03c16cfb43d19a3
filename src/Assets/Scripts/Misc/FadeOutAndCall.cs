using UnityEngine;

/*
 * This script lets an object fade out and call a method as soon as the fadeout finished.
 * This may be usefull to show an animation before switching the scene or similar things.
 */
public class FadeOutAndCall : MonoBehaviour {

	private SpriteRenderer spriteRenderer;
	private Color tempColor;
	
	[SerializeField]
	private EventDelegate del;
	
	[Range(0,3)]
	[SerializeField]
	private float fadeSpeed = 1;
	
	/// <summary>
	/// Stays negative until Start stores the sprite's alpha, so the first OnEnable, which runs
	/// before Start, skips the reset.
	/// </summary>
	private float alphaStart = -2;

	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		tempColor = spriteRenderer.color;
		alphaStart = tempColor.a;
	}

	// Update is called once per frame
	void Update () {
		float step = Time.deltaTime * fadeSpeed;
		
		if (tempColor.a > 0.0f) {
			tempColor.a -= step;
			spriteRenderer.color = tempColor;
		}
		else {
			// The callback runs once, and Update stops until the next OnEnable restores the
			// starting alpha.
			del.Execute();
			enabled = false;
		}
	}
	
	void OnEnable(){
        if(alphaStart >= 0){
		  spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alphaStart);
		  tempColor = spriteRenderer.color;
        }
	}
}
