using UnityEngine;

/// <summary>
/// A popup of the menus. It scales in whenever it is shown; MenuControllerParent plays the scale animation
/// backwards to close it.
/// </summary>
public class PopupBase2 : PopupBase
{
    public TweenScale scaleAnimation;

    protected virtual void Start()
    {
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RestartAnimation();
    }

    /// <summary>
    /// Plays the scale animation from the beginning.
    /// </summary>
    public void RestartAnimation()
    {
        if (scaleAnimation != null)
        {
            scaleAnimation.PlayForward();
            scaleAnimation.ResetToBeginning();
        }
    }
}
