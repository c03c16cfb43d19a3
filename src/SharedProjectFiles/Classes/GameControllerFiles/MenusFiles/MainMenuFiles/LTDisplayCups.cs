/// <summary>
/// On each enable, shows all earned cups over a fixed total of 300.
/// </summary>
public sealed class LTDisplayCups : AbstractLTDisplay
{
	protected void OnEnable ()
	{
		textBox.Text = GameController.instance.GetAllCups().ToString() + "/300";
	}
}
