/// <summary>
/// Tells the menu to move forward, but only once GameController reports the analytics question was
/// asked.
/// </summary>
public class ButtonMainMenuPlay : ButtonBase
{

	protected override void OnButtonUp ()
	{
		if (GameController.instance.GetAskedForAnalytics())
		{
			MenuController.MenuForwardButtonPressed = true;
		}
	}
}
