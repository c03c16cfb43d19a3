/*
 * A shop entry for one ball type that shows either a price or a localized free label, and forwards
 * presses and gamepad focus to the parent BallSelection. Pressing the entry that is already
 * selected confirms it through SelectBall before it is set as the selection again.
 */
using UnityEngine;

public class BallShopButton : ButtonBase
{
	[SerializeField]
	private Sprite selectedBallShopButtonSprite;
	[SerializeField]
	private Sprite normalBallShopButtonSprite;

	[SerializeField]
	public BallType myBallType;

	[SerializeField]
	public int ballPrice;

	[SerializeField]
	private CCText priceText;

	[SerializeField]
	private GameObject coinIndicatorObject;

	private BallSelection selection;

	protected override void OnButtonAwake()
	{
		selection = transform.parent.GetComponent<BallSelection>();

		// A price shows only when it is nonzero and the ball was already used. Otherwise the entry
		// reads free, the label is centered horizontally, the coin icon is hidden and the price is
		// zeroed.
		if (ballPrice != 0 && GameController.WasBallAlreadyUsed((int)myBallType))
		{
			priceText.Text = ballPrice.ToString();
		}
		else
		{
			priceText.Text = TBLocalization.Instance.Get("T_FREE", priceText);

			priceText.transform.localPosition = new Vector3(0f, priceText.transform.localPosition.y, priceText.transform.localPosition.z);

			if (coinIndicatorObject != null)
			{
				coinIndicatorObject.SetActive(false);
			}

			ballPrice = 0;
		}

		// With a real price, the locale adjuster on PriceText is removed so it no longer acts on
		// the numeric label.
		if (ballPrice != 0)
			Destroy(transform.FindChild("PriceText").GetComponent<TBLocaleAdjust>());
	}

	protected override void OnButtonUp()
	{
		if(selection.currentSelectedButton == this)
		{
			selection.SelectBall();
		}
		selection.SetSelection(this);
	}

	public void SetBallSelect(bool select)
	{
		if (select)
		{
			myRenderer.sprite = selectedBallShopButtonSprite;
		}
		else
		{
			myRenderer.sprite = normalBallShopButtonSprite;
		}
	}

	public override void OnButtonGamepadOrKeyboardSelect()
	{
		if (selection.currentSelectedButton != this)
		{
			selection.SetSelection(this);
		}
	}
}
