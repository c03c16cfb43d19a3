/// <summary>
/// Holds whether the app is shown in the Windows 8 snapped view.
/// </summary>
public static class SnapView
{
    /// <summary>
    /// W8SnapView.SetSnapState updates this only when the state changes.
    /// </summary>
    public static bool currentlySnapped;
}
