/// <summary>
/// The view states of a Windows 8 app.
/// </summary>
public enum WindowsViewStates
{
    /// <summary>
    /// Only Snapped counts as snapped; FullScreenLandscape and Filled do not.
    /// </summary>
    FullScreenLandscape,
    Filled,
    Snapped
}
