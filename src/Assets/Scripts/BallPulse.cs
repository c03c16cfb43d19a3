/*
 * Plays the attached Animator at a hundredth of the pulse speed each frame, so the default 61 runs
 * at 0.61.
 */
using UnityEngine;

public class BallPulse : MonoBehaviour 
{
	private Animator animator;
	private float speed;
	
	void Start()
	{
		speed = 61f;
		animator = GetComponent<Animator>();
		animator.speed = 0f;
		this.gameObject.SetActive(false);
	}
	
	public void SetPulseSpeed (float newSpeed)
	{
		speed = newSpeed;
	}
	
	void Update()
	{
		animator.speed = speed * 0.01f;
	}
}
