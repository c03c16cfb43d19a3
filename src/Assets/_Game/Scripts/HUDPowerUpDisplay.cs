using UnityEngine;

/*
 * HUD banner that slides in when the ball collects a power-up, shows its icon for a moment and slides out again.
 */
public class HUDPowerUpDisplay : MonoBehaviour
{
    public static HUDPowerUpDisplay instance { get; private set; }
    public bool isShowing { get; set; }

    [SerializeField]
    private float stayTime = 1.5f;
    [SerializeField]
    private float duration = 0.45f;

    //icons in the order of PowerUp.PowerUpType
    [SerializeField]
    private Sprite[] iconSprites;

    private SpriteRenderer iconRenderer;
    private TweenPosition positionTween;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void Start()
    {
        isShowing = false;

        iconRenderer = transform.FindChild("Icon").GetComponent<SpriteRenderer>();

        positionTween = GetComponent<TweenPosition>();
    }

    public void Show(PowerUp.PowerUpType powerUpType)
    {
        iconRenderer.sprite = iconSprites[(int)powerUpType];

        positionTween.RemoveOnFinished(new EventDelegate(Hide));
        positionTween.RemoveOnFinished(new EventDelegate(Reset));
        positionTween.duration = duration;
        positionTween.delay = 0f;

        positionTween.PlayForward();
        positionTween.ResetToBeginning();
        positionTween.AddOnFinished(Hide);

        isShowing = true;
    }

    public void Hide()
    {
        positionTween.delay = stayTime;
        positionTween.PlayReverse();

        positionTween.RemoveOnFinished(new EventDelegate(Hide));
        positionTween.AddOnFinished(Reset);
    }

    public void Reset()
    {
        positionTween.delay = 0f;

        isShowing = false;

        positionTween.RemoveOnFinished(new EventDelegate(Reset));
    }

    //moves the banner out at once, e.g. when an achievement is shown at the same place
    public void HideImmediately()
    {
        positionTween.RemoveOnFinished(new EventDelegate(Hide));
        positionTween.RemoveOnFinished(new EventDelegate(Reset));

        positionTween.PlayForward();
        positionTween.ResetToBeginning();
        positionTween.enabled = false;

        isShowing = false;
    }
}
