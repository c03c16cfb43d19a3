/*
 * A button scaled to 0.9 that runs an inspector-set callback on release and then disables itself.
 */
using UnityEngine;

public class ButtonVSSuperSonic : ButtonBase
{
	[SerializeField]
	private EventDelegate CallOnButtonClick;

	protected override void OnButtonStart()
	{
		targetScale = 0.9f;
		maxScale = 0.9f;
	}

	protected override void OnButtonUp()
	{
		CallOnButtonClick.Execute();
		buttonIsEnabled = false;
	}
}
