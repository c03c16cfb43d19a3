/*
 * Platform that plays its Triggered animation on any 2D collision and raises a static flag for its
 * colour.
 */
using UnityEngine;

public class TriggerAnimation : MonoBehaviour
{

    public enum platformColor
    {
        YELLOW,
        RED,
        BLUE
    }

    [SerializeField]
    private platformColor myPlatformColor;

    /// <summary>
    /// Static, so shared by all platforms. Each instance's Start clears all three, so a platform
    /// starting late wipes flags already set.
    /// </summary>
    public static bool yellowTriggered = false;
    public static bool redTriggered;
    public static bool blueTriggered;
    private AnimatorStateInfo currentBaseState;
    private Animator animator;

    void Start()
    {
        yellowTriggered = false;
        redTriggered = false;
        blueTriggered = false;
        animator = this.GetComponent<Animator>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any colliding object triggers this, and nothing here clears a flag once set.
        animator.SetBool("Triggered", true);

        switch (myPlatformColor)
        {
            case platformColor.YELLOW:
                yellowTriggered = true;
                break;
            case platformColor.BLUE:
                blueTriggered = true;
                break;
            case platformColor.RED:
                redTriggered = true;
                break;
        }
    }
}
