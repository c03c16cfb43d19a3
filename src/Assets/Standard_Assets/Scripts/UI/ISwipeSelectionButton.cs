/// <summary>
/// A button inside a scroll selection that reacts when it is swiped to the middle.
/// </summary>
public interface ISwipeSelectionButton
{
    /// <summary>
    /// Called when the item holding this button becomes the selected item of the scroll selection.
    /// </summary>
    void OnButtonSwipeSelected();

    void OnButtonClick();
}
