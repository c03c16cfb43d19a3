/*
 * Gives the renderer a random sprite, rerolling while it matches the one last picked by any
 * instance, since lastSprite is static; a single-sprite list never rerolls.
 */
using UnityEngine;

public class RandomizeSprite : MonoBehaviour {

	[SerializeField]
	private Sprite[] sprites;
	private SpriteRenderer spriteRenderer;
	
	private static Sprite lastSprite;

	// Use this for initialization
	void Start () {
		Sprite newSprite = GetRandomSprite();
		while(newSprite == lastSprite && sprites.Length > 1)
		{
			newSprite = GetRandomSprite();
		}
		GetComponent<SpriteRenderer>().sprite = newSprite;
		lastSprite = newSprite;
	}

	private Sprite GetRandomSprite()
	{
		return sprites[Random.Range(0,sprites.Length)];
	}
}
