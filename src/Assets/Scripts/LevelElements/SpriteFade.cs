using UnityEngine;

public class SpriteFade : MonoBehaviour
{
    [SerializeField]
    private float fadeSpeed = 2f;

    private float targetAlpha;
    private Color fadeColor = Color.white;
    private SpriteRenderer spriteRenderer;
    private bool fadeOutAfterFadeIn;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogError(gameObject.name + " needs an SpriteRenderer attached. Please add one.");
        }

        // targetAlpha starts at 0, so a visible sprite fades out from the first frame unless a
        // fade-in is requested.
        fadeColor = spriteRenderer.color;
    }

    /// <summary>
    /// Fades in to full alpha, then fades out once that is reached.
    /// </summary>
    public void FadeInOut(float time)
    {
        FadeIn(1);
        fadeOutAfterFadeIn = true;
    }

    public void FadeIn()
    {
        targetAlpha = 1;
    }

    public void FadeIn(float targetAlpha)
    {
        this.targetAlpha = targetAlpha;
    }

    public void FadeOut()
    {
        targetAlpha = 0;
    }

    private void Update()       
    {
        if (fadeColor.a != targetAlpha)
        {
            // Uses unscaled time so fades keep running under StopTime. With fadeSpeed 2, going
            // from 0 to 1 takes 0.5 seconds.
            var fadeValue = SoccerUtilities.iDT * fadeSpeed;

            if (fadeColor.a > targetAlpha)
            {
                fadeColor.a -= fadeValue;
                // Snapping to the target on overshoot makes the exact equality checks end the
                // fade.
                if (fadeColor.a < targetAlpha)
                {
                    fadeColor.a = targetAlpha;
                }
            }

            if (fadeColor.a < targetAlpha)
            {
                fadeColor.a += fadeValue;
                if (fadeColor.a > targetAlpha)
                {
                    fadeColor.a = targetAlpha;
                }
            }

            // The fade-out is queued only after the fade-in has fully finished.
            if (fadeColor.a == targetAlpha && fadeOutAfterFadeIn)
            {
                FadeOut();
                fadeOutAfterFadeIn = false;
            }

            spriteRenderer.color = fadeColor;
        }
    }
}
