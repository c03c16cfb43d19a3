using UnityEngine;

/// <summary>
/// Closes the coin shop popup.
/// </summary>
public class ButtonCShopClose : ButtonClosePopup2 {
	
	private NormalCamera cameraScript;
	
	/// <summary>
	/// All closing behaviour comes from ButtonClosePopup2.
	/// </summary>
	protected override void OnButtonStart () {
		base.OnButtonStart();
		cameraScript = Camera.main.GetComponent<NormalCamera>();
	}
	
	protected override void OnButtonUp () {
		base.OnButtonUp();
    }

}
