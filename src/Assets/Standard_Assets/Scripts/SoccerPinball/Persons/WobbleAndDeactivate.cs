using UnityEngine;

//hit effect: wobbles its scale for a short time when it gets enabled and deactivates itself afterwards,
//so it can be shown again on the next hit. After the last hit it is destroyed instead (see SetDestroy).
public class WobbleAndDeactivate : MonoBehaviour {

    [SerializeField]
    private float duration = 0.5f;
    [SerializeField]
    private float amplitude = 0.3f;
    [SerializeField]
    private float speed = 30f;

    private Vector3 startScale;
    private bool scaleStored;
    private float timer;
    private bool destroyAfterWobble;

    void OnEnable() {
        if(!scaleStored) {
            startScale = transform.localScale;
            scaleStored = true;
        }
        timer = 0f;
    }

    void Update() {
        timer += Time.deltaTime;

        float wobble = Mathf.Sin(timer * speed) * amplitude * (1f - Mathf.Clamp01(timer / duration));
        transform.localScale = startScale * (1f + wobble);

        if(timer >= duration) {
            transform.localScale = startScale;
            if(destroyAfterWobble) {
                Destroy(gameObject);
            } else {
                gameObject.SetActive(false);
            }
        }
    }

    //true: the effect is destroyed after its wobble instead of being deactivated (its owner is dead)
    public void SetDestroy(bool destroy) {
        destroyAfterWobble = destroy;
    }
}
