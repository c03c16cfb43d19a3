using UnityEngine;

/// <summary>
/// The tutorial popup. It can be closed with back or enter only after it was shown for a moment,
/// so the key press that led to it does not close it again.
/// </summary>
public class TutorialPopup : MonoBehaviour
{
    public bool canBeClosed { get; private set; }

    [SerializeField]
    private float closeDelay = 1.0f;

    private float shownTime;

    void OnEnable()
    {
        canBeClosed = false;
        shownTime = 0f;
    }

    void Update()
    {
        if (!canBeClosed)
        {
            // the game time is stopped while the popup is open
            shownTime += Time.unscaledDeltaTime;

            if (shownTime >= closeDelay)
            {
                canBeClosed = true;
            }
        }
    }
}
