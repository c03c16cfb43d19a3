using UnityEngine;

/// <summary>
/// Marks a text box whose layout is fitted to the font of the current locale when it is drawn.
/// Texts that must keep their layout (e.g. prices in digits) turn it off.
/// </summary>
public class TBLocaleAdjust : MonoBehaviour
{
}
