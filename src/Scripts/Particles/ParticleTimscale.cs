using UnityEngine;

public class ParticleTimscale : MonoBehaviour
{
	private Animator animator;
	
	// Use this for initialization
	void Start ()
	{
		if(GetComponent<ParticleSystem>() == null)
		{
			Destroy(this);
			return;
		}
	}

	// Update is called once per frame
	void Update () {
		
		// Lets particles run at real-time speed during slow motion: timeScale 0.5 gives speed 2. A
		// timeScale of 0 gives infinity.
		GetComponent<ParticleSystem>().playbackSpeed = 1f/Time.timeScale;
	}
}
