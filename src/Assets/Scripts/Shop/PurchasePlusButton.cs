using UnityEngine;

/// <summary>
/// This button only switches to the coin collection page in the shop when clicked.
/// </summary>
public class PurchasePlusButton : ButtonBase
{
	public bool isButtonClickable { get; set; }
	
	private NormalCamera cameraScript;
	private SpriteRenderer spriteRendererGamepadButton;

    private bool inited;
	
	protected override void OnButtonStart()
	{
        // Setup runs once, whichever comes first: Start or an early SetButtonBuyingActive call.
        if(!inited) {
		    inited = true;
			
		    scaleSpeed = 0;
		    isButtonClickable = true;
		    cameraScript = Camera.main.GetComponent<NormalCamera>();
		    // Needs a child named "ButtonA" with a SpriteRenderer, which holds the gamepad hint.
		    spriteRendererGamepadButton = transform.FindChild("ButtonA").GetComponent<SpriteRenderer>();
        }
	}
	
	protected override void OnButtonUpdate()
	{
		    if(InputController.GamepadYButton)
		    {
			    OnMouseUpAsButton();
		    }
	}
	
	/// <summary>
	/// This is called to show or hide the buy button depending on:
	/// 1. if page contains enough coins to buy an item when the players enters the cpshop or chooses an item previously
	/// 2. if page contains a jersey or not
	/// </summary>
	/// <param name="state">
	/// A <see cref="System.Boolean"/>
	/// </param>
	public void SetButtonBuyingActive(bool state)
	{
        // Can be called before Start; setup is run here first so the hint renderer exists.
        if(!inited) {
            OnButtonStart();    
        }
        
        // The button and its gamepad hint are shown or hidden together.
        GetComponent<Renderer>().enabled = state;
        spriteRendererGamepadButton.GetComponent<Renderer>().enabled = state;
    }
	
    protected override void OnButtonUp()
	{
	    GameController.SetScrollToItemCoinShop((int)ShopPopupController.ShopCategory.COINS);
		
        // Only pause the game, when you are down in level, but not in the main menu
        var isInMainMenu = (Application.loadedLevelName.Equals("ShopPopupScreen"));
		MenuControllerParent.OpenCoinshop(isInMainMenu);
	}
}
