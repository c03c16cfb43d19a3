/// <summary>
/// A button whose release does nothing, because OnButtonUp is overridden empty.
/// </summary>
public class ButtonAchievementsOpen : ButtonBase
{
	protected override void OnButtonUp()
	{ 

	}
}
