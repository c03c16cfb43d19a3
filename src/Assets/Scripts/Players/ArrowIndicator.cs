using UnityEngine;

public class ArrowIndicator : MonoBehaviour
{
    [SerializeField]
    private GameObject passArrowPrefab;

    private Animator arrowAnimator;

    private bool isShown;

    /// <summary>
    /// The setter needs arrowAnimator, which is created in Awake. It switches the arrow's sprite
    /// renderer directly as well as the animator's "Show" flag.
    /// </summary>
    [SerializeField]
    public bool show
    {
        get
        {
            return isShown;
        }
        set
        {
            isShown = value;
            if (value)
            {
                arrowAnimator.GetComponentInChildren<SpriteRenderer>().enabled = true;
            }
            else
            {
                arrowAnimator.GetComponentInChildren<SpriteRenderer>().enabled = false;
            }
            arrowAnimator.SetBool("Show", value);
        } 
    }

    void Awake() 
    {
        GameObject go = (GameObject)Instantiate(passArrowPrefab, transform.position, transform.rotation);
        go.transform.parent = transform;
        arrowAnimator = go.GetComponent<Animator>();
        // The holder itself is scaled, so the arrow child shows at 1.2 times size in x and y.
        transform.localScale = new Vector3(1.2f, 1.2f, 1);
    }
}
