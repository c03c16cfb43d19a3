/// <summary>
/// The horizontal selection of the jerseys in the jersey shop. The jersey swiped to the middle is put on the
/// team (JerseyShopButton.OnButtonSwipeSelected).
/// </summary>
public class ScrollSelectionJersey : ScrollSelectionHorizontal
{
}
