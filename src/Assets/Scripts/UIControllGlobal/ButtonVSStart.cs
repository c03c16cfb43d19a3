/*
 * On release, calls SelectBall on the assigned BallSelection component.
 */
using UnityEngine;

public class ButtonVSStart : ButtonBase
{
	[SerializeField]
	private BallSelection ballSelection;

	protected override void OnButtonUp()
	{
		ballSelection.SelectBall();
	}
}
