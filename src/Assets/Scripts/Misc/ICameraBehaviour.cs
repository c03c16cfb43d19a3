using UnityEngine;

/*
 * Base class for camera behaviours.
 * ICameraBehaviour provides an base interface, although it does not provide any functions.
 */
public abstract class ICameraBehaviour : MonoBehaviour {
}
