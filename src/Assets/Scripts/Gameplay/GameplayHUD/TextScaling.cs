/*
 * Scales the object once, keeping x and y equal, so its rendered width becomes sizeX times the
 * width from ScreenInfo.
 */
using UnityEngine;

public class TextScaling : MonoBehaviour {
    [SerializeField]
    private float sizeX;
    [SerializeField]
    private bool usePerspectiveCamera;

    void Start() {
        float scale;
        if(!usePerspectiveCamera) {
            // For example, a screen width of 20, sizeX 0.5, bounds of 5 and localScale 1 give a
            // scale of 2, so the width becomes 10.
            scale = (ScreenInfo.GetScreenWidth() * sizeX) / GetComponent<Renderer>().bounds.size.x * transform.localScale.x;
            transform.localScale = new Vector3(scale, scale, 1f);
        } else {
            scale = (ScreenInfo.GetScreenWidth() * sizeX) / GetComponent<Renderer>().bounds.size.x * transform.localScale.x;
            transform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}
