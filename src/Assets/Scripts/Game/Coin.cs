/*
 * On Ball-tagged trigger contact, calls AddCoin, then deactivates itself so it counts once.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.CompareTag("Ball"))
		{
			LevelController.instance.AddCoin();
			gameObject.SetActive(false);
		}
	}
}
