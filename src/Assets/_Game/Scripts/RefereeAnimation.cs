/*
 * Animation-event target for the referee visuals. The card-finished callbacks clear the matching
 * Animator bool and notify the parent Referee. PlaySound plays the whistle or grumple clip at the
 * configured volume.
 */
using UnityEngine;

public class RefereeAnimation : MonoBehaviour
{
    public enum RefereeSound
    {
        WHISTLE,
        GRUMPLE
    }

    [SerializeField]
    private AudioClip grumple;
    [SerializeField]
    private AudioClip whistle;
    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float volume = 1.0f;

    private Referee attachedReferee;
    private Animator animator;

    private void Start()
    {
        attachedReferee = transform.parent.GetComponent<Referee>();
        animator = GetComponent<Animator>();
    }

    public void RedCardAnimationFinished()
    {
        // Only the red-card callback ends the referee's hit-animation state; the yellow-card
        // callback does not.
        animator.SetBool("redCard", false);
        attachedReferee.SetLastMoveState();
        attachedReferee.DisableHitAnimationRunning();
    }

    public void YellowCardAnimationFinished()
    {
        animator.SetBool("yellowCard", false);
        attachedReferee.SetLastMoveState();
    }

    public void ForwardFallingAnimationFinished()
    {
        attachedReferee.FallingAnimationFinished();
    }

    public void PlaySound(RefereeSound enemySound)
    {
        AudioClip clip = null;
        switch (enemySound)
        {
            case RefereeSound.WHISTLE:
                clip = whistle;
                break;
            case RefereeSound.GRUMPLE:
                clip = grumple;
                break;
        }

        // An unassigned clip or an unmatched enum value leaves clip null, and nothing plays.
        if (clip != null)
        {
            Audio.PlaySound(clip, volume, true);
        }
    }
}
