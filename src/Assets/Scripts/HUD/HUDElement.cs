/*
 * Wraps a UITweener: MoveIn plays it forward and MoveOut plays it backward, and isShown stops
 * repeated calls from replaying it. Without a tween, both calls do nothing.
 */
using UnityEngine;

public class HUDElement : MonoBehaviour {

    public bool isShown {
        get;
        private set;
    }

    private UITweener tween;

    void Start() {
        tween = GetComponent<UITweener>();
    }

    public void MoveIn() {
        if(tween != null && !isShown) {
            isShown = true;
            tween.PlayForward();
        }
    }

    public void MoveOut() {
        if(tween != null && isShown) {
            isShown = false;
            tween.PlayReverse();
        }
    }
}
