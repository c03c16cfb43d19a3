/*
 * Central camera switcher. The first instance becomes the static instance, and later instances
 * remove this component. Start collects the ICameraBehaviour components on the object, enables the
 * intro one and starts its goal camera. SwitchCameraType then enables exactly one behaviour by
 * indexing that array with a CameraType value. Update forwards the gamepad zoom button to the
 * NormalCamera, except in the intro and pause menu states.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    private ICameraBehaviour[] cameraBehaviours;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
            return;
        }
    }

    private void Start()
    {
        cameraBehaviours = GetComponents<ICameraBehaviour>();
        // The enum value is the index, so the order GetComponents returns must match CameraType
        // order.
        cameraBehaviours[(int)CameraType.INTRO].enabled = true;
        FindCameraBehaviour<IntroCamera>(cameraBehaviours).StartGoalCamera();
    }

    /// <summary>
    /// Unlike GetCameraBehaviour, this logs a warning when nothing of type T is found. Both return
    /// default(T) in that case.
    /// </summary>
    T FindCameraBehaviour<T>(ICameraBehaviour[] cameraBehaviours) where T : ICameraBehaviour
    {
        foreach (ICameraBehaviour cb in cameraBehaviours)
        {
            if (cb is T)
            {
                return (T)cb;
            }
        }

        Debug.LogWarning("CameraBehaviour '" + typeof(T) + "' was not found. Please check if the desired behaviour is attached to the camera.");
        return default(T);
    }

    public T GetCameraBehaviour<T>() where T : ICameraBehaviour
    {
        foreach (ICameraBehaviour cb in cameraBehaviours)
        {
            if (cb is T)
            {
                return (T)cb;
            }
        }

        return default(T);
    }

    public void SwitchCameraType(CameraType cameraType)
    {
        for (int i = 0; i < cameraBehaviours.Length; ++i)
        {
            cameraBehaviours[i].enabled = false;
        }

        cameraBehaviours[(int)cameraType].enabled = true;
    }

    public void RequestZoom()
    {
        NormalCamera camera = FindCameraBehaviour<NormalCamera>(cameraBehaviours);
        if (camera.enabled)
        {
            camera.ToggleZoomStep();
        }
        else
        {
            Debug.Log("Normal cam is not enabled, no controller zoming allowed");
        }
    }

    private void Update()
    {
        if (IngameMenuController.instance != null && InputController.GamepadZoomButton)
        {
            switch (IngameMenuController.currentIngameMenuState)
            {
                case IngameMenuController.IngameMenuState.INTRO:
                case IngameMenuController.IngameMenuState.PAUSE:
                    break;

                default:
                    RequestZoom();
                    break;
            }
        }
    }

    /// <summary>
    /// Values double as indices into cameraBehaviours: NORMAL is 0, INTRO 4, OVERVIEW 5.
    /// </summary>
    public enum CameraType
    {
        NORMAL,
        GOAL,
        REFEREE,
        HEAVY,
        INTRO,
        OVERVIEW
    }
}
