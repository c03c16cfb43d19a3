/*
 * Static entry point for showing and hiding the in-game HUD. Start collects every HUDElement in
 * the scene and moves those under the CoinDisplay into a separate array. The static methods then
 * tween each group in or out through the Instance set in Awake. SetVisible acts only when the
 * requested state differs from the stored flag, and it can take the coin group along.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDPanel : MonoBehaviour {
    private List<HUDElement> hudElements = new List<HUDElement>();
    private HUDElement[] coinDisplayHudThings;
    public static HUDPanel Instance;

    void OnDestroy() {
        Instance = null;
    }

    void Awake() {
        Instance = this;
    }

    void Start() {
        // A CoinDisplay must be in the scene. Its child elements are removed from the main list,
        // so the general show and hide never move them.
        hudElements.AddRange(GameObject.FindObjectsOfType<HUDElement>());
        coinDisplayHudThings = GameObject.FindObjectOfType<CoinDisplay>().gameObject.GetComponentsInChildren<HUDElement>();
        for(byte i = 0; i < coinDisplayHudThings.Length; i++) {
            hudElements.Remove(coinDisplayHudThings[i]);
        }
    }

    private void ShowAllElements() {
        if(hudElements.Count > 0) {
            for(int i = 0; i < hudElements.Count; i++) {
                hudElements[i].MoveIn();
            }
        }
    }

    private void HideAllElements() {
        if(hudElements.Count > 0) {
            for(int i = 0; i < hudElements.Count; i++) {
                hudElements[i].MoveOut();
            }
        }
    }

    bool isVisible = false;

    private static void Show() {
        Instance.isVisible = true;
        Instance.ShowAllElements();
    }

    private static void Hide() {
        Instance.isVisible = false;
        Instance.HideAllElements();
    }

    bool show = false;

    /// <summary>
    /// True whenever any menu popup is open; false only for None.
    /// </summary>
    private static bool plusButtonShouldBeShow {
        get{
            bool shouldShow = false;
            switch(MenuControllerParent.currentPopupOpened) {
                case MenuControllerParent.MenuPopup.None:
                    shouldShow = false;
                    break;
                default:
                    shouldShow = true;
                    break;
            }
            return shouldShow;
        }
    }

    private static void ShowCoinDisplay() {
        for(int i = 0; i < Instance.coinDisplayHudThings.Length; i++) {
            Instance.coinDisplayHudThings[i].MoveIn();
        }

        // The coin shop button's buying mode follows the popup state each time the coin group
        // moves.
        IngameMenuController.instance.coinShopButton.SetButtonBuyingActive(plusButtonShouldBeShow);
    }

    private static void HideCoinDisplay() {
        for(int i = 0; i < Instance.coinDisplayHudThings.Length; i++) {
            Instance.coinDisplayHudThings[i].MoveOut();
        }

        IngameMenuController.instance.coinShopButton.SetButtonBuyingActive(plusButtonShouldBeShow);
    }

    /// <summary>
    /// A call that matches the current state does nothing, the coin group included. For example,
    /// calling SetVisible(true) twice moves elements in only once.
    /// </summary>
    public static void SetVisible(bool state,bool includeCoinHud=true) {

        if(state && !Instance.isVisible) {
            Show();
            if(includeCoinHud)
                SetVisibleCoinShop(state);
        } else if(!state && Instance.isVisible) {
            Hide();
            if(includeCoinHud)
                SetVisibleCoinShop(state);
                
        }
    }

    public static void SetVisibleCoinShop(bool state) {
        // Unlike SetVisible, this always moves the coin group and keeps no stored flag.
        if (state) {
            ShowCoinDisplay();        
        }else{
            HideCoinDisplay();       
        }
    }



}
