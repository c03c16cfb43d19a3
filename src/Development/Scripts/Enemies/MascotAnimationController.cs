/*
 * Sets an idle wave trigger on the mascot's Animator at random intervals of 6 to 10 seconds, and
 * forwards celebration, fall-finished and jump calls to the linked Mascot.
 */
using UnityEngine;

public class MascotAnimationController : MonoBehaviour {
    float mascotRandomAnimationTimer;
    Animator animator;

    [SerializeField]
    Mascot attachedMascot;

    bool alreadyCelebrating;

    void Start() {
        animator = GetComponent<Animator>();
        ResetMascotAnimationTimer();
    }

    void ResetMascotAnimationTimer() {
        mascotRandomAnimationTimer = Random.Range(6.0f, 10);
    }

    void Update() {
        mascotRandomAnimationTimer -= Time.deltaTime;

        if(mascotRandomAnimationTimer <= 0) {
            animator.SetTrigger("idleWave");

            ResetMascotAnimationTimer();
        }
    }

	public void Celebrate() {
		// alreadyCelebrating turns repeat calls into no-ops, so the mascot is stopped and the
		// celebrate trigger is set only once.
		if (!alreadyCelebrating) {
			attachedMascot.StopMovingForCelebration();
			alreadyCelebrating = true;
			animator.SetTrigger("celebrate");
		}
	}

	public void ForwardFallingAnimationFinished(){
		attachedMascot.FallingAnimationFinished();
	}

	public void StartJump(){
		attachedMascot.myMovement.StartJump();
	}
}
