using UnityEngine;

/// <summary>
/// Loading spinner shown while a purchase or the offerwall is pending.
/// It hides itself again when the purchase succeeded or failed.
/// </summary>
public class SpinnerDisplayLoading : MonoBehaviour
{
	private static SpinnerDisplayLoading instance;

	public void Init()
	{
		instance = this;

		// Both outcomes hide the spinner, so one handler serves both events.
		GameController.BillingOnPurchaseSuccess += OnPurchaseFinished;
		GameController.BillingOnPurchaseFailure += OnPurchaseFinished;

		gameObject.SetActive(false);
	}

	public static void SetSpinnerEnabled(bool enabled)
	{
		// Init must run first; until then instance is null.
		instance.gameObject.SetActive(enabled);
	}

	private void OnPurchaseFinished()
	{
		SetSpinnerEnabled(false);
	}
}
