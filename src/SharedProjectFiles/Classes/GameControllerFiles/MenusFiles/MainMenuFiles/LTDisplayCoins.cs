/// <summary>
/// On each enable, writes the player's current coin total into the inherited text box.
/// </summary>
public sealed class LTDisplayCoins : AbstractLTDisplay
{
	protected void OnEnable ()
	{
		textBox.Text = GameController.instance.PlayerCoins.ToString();
	}
}
