using galrerel;
using UnityEngine;

/// <summary>
/// Keeps the camera's view out of the banner ad at the bottom of the screen.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraAdCheck : MonoBehaviour
{
    private bool deactivateAdsOnSnapView;

    /// <summary>
    /// Shrinks the viewport from the bottom by the ad's share of screen height. For example, a 100
    /// px ad on a 1000 px screen gives a rect starting at y 0.1 with height 0.9.
    /// </summary>
    public void CheckForAdAndResize()
    {
        float adPart = 0f;

        // With snap-view deactivation on, or no visible ad, the camera gets the full screen.
        if (!deactivateAdsOnSnapView && AdManager.Instance.GetAdVisibility(null))
        {
            adPart = GameController.instance.GetAdHeight() / Screen.height;
        }

        GetComponent<Camera>().rect = new Rect(0f, adPart, 1f, 1f - adPart);
    }

    public void SetDeactivateAdsOnSnapView(bool adsDeactivate)
    {
        deactivateAdsOnSnapView = adsDeactivate;
        CheckForAdAndResize();
    }
}
