/*
 * Adds nothing to ButtonClosePopup2, so it closes its assigned popup on release.
 */
using UnityEngine;

public class ButtonClosePopup : ButtonClosePopup2
{
}
