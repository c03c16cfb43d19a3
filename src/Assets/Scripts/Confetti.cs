/*
 * Stores the Goal object's position on Start, then each frame advances a timer and moves the
 * stored x to the main camera's x.
 */
using UnityEngine;

public class Confetti : MonoBehaviour 
{	
	[Range(0f, 20.0f)][SerializeField] private float speed = 0f;
	private float timer = 0f;
	private Vector3 startPosition;

	void Start()
	{
		startPosition = GameObject.Find("Goal").transform.position;
	}	
	
	void Update()
	{
		timer += Time.deltaTime;
		startPosition.x = Camera.main.transform.position.x;
	}
}
