/*
 * On start, adds 100 times each object's index to the sorting order of its sprites, enemies first
 * and then player holders, skipping ignoreSprite and including inactive children; the third object
 * found gets +200.
 */
using UnityEngine;


public class PlayerSorting : MonoBehaviour
{
	[SerializeField]
	private Sprite ignoreSprite;

	void Start()
	{
		int i = 0;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemy in enemies)
		{
			SetSortingOrderInChildren(enemy,i);
			i++;
		}
		
		GameObject[] players = GameObject.FindGameObjectsWithTag("PlayerHolder");
		foreach(GameObject player in players)
		{
			SetSortingOrderInChildren(player,i);
			i++;
		}
	}

	void SetSortingOrderInChildren(GameObject obj, int i)
	{
		SpriteRenderer[] sprites = obj.GetComponentsInChildren<SpriteRenderer>(true);
		foreach(SpriteRenderer spr in sprites)
		{
			if(spr.sprite != ignoreSprite)
			{
				spr.sortingOrder += i*100;
			}
		}
	}
}
