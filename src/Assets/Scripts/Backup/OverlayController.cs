using UnityEngine;

/// <summary>
/// The dark overlay shown behind popups. It covers the menu while at least one popup is open.
/// </summary>
public class OverlayController : MonoBehaviour
{
    private static OverlayController instance;

    private void Awake()
    {
        instance = this;
    }

    public static void SetOverlayEnabled(bool state)
    {
        if (instance != null)
        {
            instance.gameObject.SetActive(state);
        }
    }
}
