/*
 * On each touch, picks one of two idle animation triggers at random. Each time the object is
 * enabled, it dresses the tagged snap-view player in the current team's outfit.
 */
using UnityEngine;

public class PlayerInSnapView : MonoBehaviour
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
		if(InputController.TouchDown(0))
		{
			// Range(0, 3) yields 0, 1 or 2; 2 matches no case, so about one touch in three plays
			// nothing.
			switch(UnityEngine.Random.Range(0, 3))
			{
			case 0:
				animator.SetTrigger("idleBored");
				break;
			case 1:
				animator.SetTrigger("idleWarmup");
				break;
			}
		}
	}
	
	
	private void OnEnable()
	{
		// Range(0, 5) picks an integer from 0 to 4.
		Singleton<CustomizationController>.Instance.ApplyOutfitToFirstPlayerWithTag("PlayerInSnapView", GameController.instance.currentTeam, UnityEngine.Random.Range(0, 5), Singleton<CustomizationController>.Instance.myTeamOutfit, false, true);
	}
}
