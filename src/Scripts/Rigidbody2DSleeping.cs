/*
 * Puts an attached 2D rigidbody to sleep at start and whenever the object's renderer leaves every
 * camera's view, and wakes it when the renderer becomes visible again.
 */
using UnityEngine;


public class Rigidbody2DSleeping : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
		if(GetComponent<Rigidbody2D>() != null)
		{
			GetComponent<Rigidbody2D>().sleepMode = RigidbodySleepMode2D.StartAsleep;
		}
	}


	void OnBecameInvisible () {
		if(GetComponent<Rigidbody2D>() != null)
		{
			GetComponent<Rigidbody2D>().Sleep();
		}
	}
	
	
	void OnBecameVisible () {
		if(GetComponent<Rigidbody2D>() != null)
		{
			GetComponent<Rigidbody2D>().WakeUp();
		}
	}
}
