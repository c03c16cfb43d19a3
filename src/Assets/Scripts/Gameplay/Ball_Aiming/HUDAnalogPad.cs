/*
 * Declares a component with no members, so attaching it does nothing by itself.
 */
using UnityEngine;

public class HUDAnalogPad : MonoBehaviour {
}
