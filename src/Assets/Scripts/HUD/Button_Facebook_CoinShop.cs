/*
 * Button that opens a fixed social media page in the browser when released.
 */
using UnityEngine;

public class Button_Facebook_CoinShop : ButtonBase {

    protected override void OnButtonUp() {

        Application.OpenURL("https://www.facebook.com/ExampleGamePage");

    }

}
