/// <summary>
/// On each enable, shows unlocked achievements as a count over a fixed total of 28.
/// </summary>
public class LTDisplayAchievements : AbstractLTDisplay
{
	protected void OnEnable ()
	{
		textBox.Text = GameController.instance.GetUnlockedAchievementsCount().ToString() + "/28";
	}
}
