/// <summary>
/// Receives the Windows 8 view state. In the snapped view the ads are turned off.
/// </summary>
public static class W8SnapView
{
    public static void SetSnapState(WindowsViewStates viewState)
    {
        bool snapped = viewState == WindowsViewStates.Snapped;

        // Ads are switched only on a change, not on repeated reports of the same state.
        if (snapped != SnapView.currentlySnapped)
        {
            SnapView.currentlySnapped = snapped;
            GameController.instance.SetDeactivateAdsOnSnapView(snapped);
        }
    }
}
