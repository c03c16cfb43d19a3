/*
 * Watches its own Animator for the heavy falling-landing state. When that state appears, it clears
 * the landing flag and, after a one-second countdown, calls Enemy's FallingAnimationFinished.
 */
using UnityEngine;

public class EnemyAnimation : Enemy
{
    //Legacy stuff, please don't touch for BTBS
    public bool animationDone = false;
    /// <summary>
    /// This field hides Enemy.animator only inside this class; inherited methods such as
    /// FallingAnimationFinished still use Enemy's property.
    /// </summary>
    private Animator animator;
    private float fallTimer = 0;
    static readonly int fallingLandingState = Animator.StringToHash("Base Layer.Heavy@FallingLanding");

    private bool useTimer = false;

    void Start() {
        this.animator = this.GetComponent<Animator>();
        this.useTimer = false;
    }
    void Update()
    {
        //For BTBS, please don't touch
        if(useTimer) {
            if(fallTimer > 0) {
                fallTimer -= Time.deltaTime;
            } else {
                fallTimer = 0;
                this.useTimer = false;

                this.FallingAnimationFinished();
            }
        } else {
            // Compares the hash of the current state's full path on layer 0 against the
            // precomputed hash of the falling-landing state.
            if(this.animator.GetCurrentAnimatorStateInfo(0).nameHash == fallingLandingState) {
                this.useTimer = true;
                this.animator.SetBool("landing", false);
                this.fallTimer = 1.0f;
            }
        }
    }
}
