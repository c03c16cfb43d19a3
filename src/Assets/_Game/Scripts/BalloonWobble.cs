/*
 * Makes a transform pulse in scale and rock about X from level time. The scale and rotate flags
 * switch each effect on separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class BalloonWobble : MonoBehaviour
{

    [SerializeField]
    private float speed;

    [SerializeField]
    private float amplitude;

    [SerializeField]
    private bool scale;
    [SerializeField]
    private bool rotate;

    private void Update()
    {
        if (scale)
        {
            ScaleWobble();
        }
        if (rotate)
        {
            RotateWobble();
        }
    }

    public void ScaleWobble()
    {
        // X uses cosine and Y uses sine, so the two axes swell out of phase. Each spans 1 to 1 +
        // 2*amplitude, e.g. amplitude 0.1 gives 1.0 to 1.2.
        transform.localScale = new Vector3(1 + (1 * amplitude + Mathf.Cos(Time.timeSinceLevelLoad * speed) * amplitude), 1 + (1 * amplitude + Mathf.Sin(Time.timeSinceLevelLoad * speed) * amplitude), 1);
    }

    public void RotateWobble()
    {
        // Amplitude 0.1 swings X between 1 and 21 degrees.
        transform.rotation = Quaternion.Euler(new Vector3(1 + (1 * amplitude * 100 + Mathf.Cos(Time.timeSinceLevelLoad * speed) * amplitude * 100), 1, 1));
    }
}
