/*
 * Keeps one Cursor reachable through the static Instance and remembers a camera found by object
 * name. Awake registers it, keeps its object across scene loads and finds the camera; each level
 * load repeats the lookup.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
    public static Cursor Instance { get; private set; }
    private bool show = false;
    public bool Show
    {
        get { return show; }
        set
        {
        }
    }

    private static Camera usedCamera;
    SpriteRenderer cursorRenderer;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        usedCamera = FindTopCamera();
    }

    private void OnLevelWasLoaded()
    {
        usedCamera = FindTopCamera();
    }
    void OnShow()
    {
    }

    void OnHide()
    {
    }
    /// <summary>
    /// Checks the names in a fixed order and the first match wins; returns null if none exists or
    /// the match has no Camera.
    /// </summary>
    Camera FindTopCamera()
    {
        Camera topCamera = null;
        GameObject camMenu = GameObject.Find("CameraMenu");
        if (camMenu == null)
        {
            camMenu = GameObject.Find("GUI Camera");
        }
        if (camMenu == null)
        {
            camMenu = GameObject.Find("Camera");
        }
        if (camMenu != null)
        {
            topCamera = camMenu.GetComponent<Camera>();
        }
        return topCamera;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
