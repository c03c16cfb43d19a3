using UnityEngine;

public class PlayerInMenu : MonoBehaviour
{
	
	private Animator animator;
	private int randomValue;
	
	
	
	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The integer max is excluded, so a fresh value from 0 to 2499 goes to the animator each
		// frame.
		randomValue = UnityEngine.Random.Range (0, 2500);
		animator.SetInteger("Random", randomValue);
	}
}
