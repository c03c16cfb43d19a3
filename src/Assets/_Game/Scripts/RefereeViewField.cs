/*
 * Sways the view-field sprite ±5 degrees around Z, one cycle about every 3.14 s, and pins it to
 * sorting order -1.
 */
using UnityEngine;

public class RefereeViewField : MonoBehaviour
{
    private SpriteRenderer myRenderer;

    private float timer;

    private void Start()
    {
        myRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (myRenderer.sortingOrder != -1)
        {
            myRenderer.sortingOrder = -1;
        }

        timer += Time.deltaTime * 2.0f;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 5.0f * Mathf.Sin(timer));
    }

    public void RedCardOverlay()
    {
        // Halves green and blue to tint it red. Repeated calls compound, and alpha resets to 1.
        myRenderer.color = new Color(myRenderer.color.r, myRenderer.color.g * 0.5f, myRenderer.color.b * 0.5f);
    }
}
