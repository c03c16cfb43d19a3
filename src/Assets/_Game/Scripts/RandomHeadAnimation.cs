/*
 * Feeds the Animator's Random integer a new value every frame. With the defaults 1 and 8 it yields
 * 1 to 7, since the integer maximum is exclusive.
 */
using UnityEngine;

public class RandomHeadAnimation : MonoBehaviour
{

    [SerializeField]
    private int randomMin = 1;

    [SerializeField]
    private int randomMax = 8;

    private Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.SetInteger("Random", Random.Range(randomMin, randomMax));
    }

    private void Update()
    {
        anim.SetInteger("Random", Random.Range(randomMin, randomMax));
    }

    public void Randomize()
    {

    }
}
