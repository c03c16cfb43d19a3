/// <summary>
/// An item of the chapter selection, showing the chapter myChapter.
/// </summary>
public class SwipeSelectionItemChapterSelection : SwipeSelectionItem
{
    /// <summary>
    /// Public field, so each chapter item gets its value in the inspector.
    /// </summary>
    public int myChapter;
}
