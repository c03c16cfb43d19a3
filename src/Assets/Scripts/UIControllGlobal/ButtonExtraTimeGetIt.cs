/*
 * On release, asks the assigned ExtraTimeController to buy extra time for coins.
 */
using UnityEngine;

public class ButtonExtraTimeGetIt : ButtonBase
{
	[SerializeField]
	private ExtraTimeController extraTimeController;

	protected override void OnButtonUp()
	{
		extraTimeController.BuyExtraTime();
	}
}
