/*
 * Each frame moves the localScale x and y toward targetScale by 2 units per second and sets z to
 * the target at once. When disabled, it restores the scale captured at Start.
 */
using UnityEngine;

public class ScaleToTargetScale : MonoBehaviour {

    [SerializeField]
    private Vector3 targetScale;

    private Vector3 currentScale;
    private Vector3 startScale;
    private float speed = 2.0f;

	// Use this for initialization
	void Start () {
        currentScale = transform.localScale;
        startScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
        currentScale = transform.localScale;

        if(currentScale != targetScale)
        {
            float s = Time.deltaTime * speed;
            // The direction comes from x alone; if y must move the other way, Min or Max puts it
            // straight on target y. Going from 1 to 2 takes 0.5 seconds.
            if(currentScale.x < targetScale.x)
            {
                currentScale.x = Mathf.Min(currentScale.x + s, targetScale.x);
                currentScale.y = Mathf.Min(currentScale.y + s, targetScale.y);
            }
            else
            {
                currentScale.x = Mathf.Max(currentScale.x - s, targetScale.x);
                currentScale.y = Mathf.Max(currentScale.y - s, targetScale.y);
            }
            currentScale.z = targetScale.z;
            transform.localScale = currentScale;
        }
	}

    void OnDisable()
    {
        transform.localScale = startScale;
    }
}
