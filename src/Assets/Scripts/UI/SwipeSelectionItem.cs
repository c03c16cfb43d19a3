using UnityEngine;

/// <summary>
/// An item of a scroll selection, known by its id.
/// </summary>
public class SwipeSelectionItem : MonoBehaviour
{
    /// <summary>
    /// Must parse as an int, since the coin shop calls int.Parse on it.
    /// </summary>
    [SerializeField]
    private string itemId;

    public string GetItemId()
    {
        return itemId;
    }
}
