/*
 * Accepts the analytics dialog by passing true to the AnalyticsPopup on the parent, which is
 * looked up at start.
 */
using UnityEngine;

public class ButtonAnalyticsYes : ButtonBase
{
	private AnalyticsPopup analyticsPopup;

	protected override void OnButtonStart()
	{
		analyticsPopup = transform.parent.GetComponent<AnalyticsPopup>();
	}

	protected override void OnButtonUp()
	{
		analyticsPopup.OnDialogButtonPress(true);
	}
}
