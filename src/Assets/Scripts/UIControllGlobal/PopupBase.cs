using UnityEngine;

/// <summary>
/// A popup that knows whether it is shown.
/// </summary>
public class PopupBase : MonoBehaviour
{
    protected bool isShown = false;

    protected virtual void OnEnable()
    {
        isShown = true;
    }

    protected virtual void OnDisable()
    {
        isShown = false;
    }

    public virtual void Hide()
    {
        isShown = false;
    }

    public bool GetShow()
    {
        return isShown;
    }
}
