/*
 * Deactivates its own object in Start, after Awake and OnEnable have run.
 */
using UnityEngine;

public class DeactivateOnStart : MonoBehaviour
{
	void Start ()
	{
		this.gameObject.SetActive (false);
	}
}
