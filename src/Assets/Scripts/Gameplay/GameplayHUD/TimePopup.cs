/*
 * A bonus-time popup whose clock icon and number drift upward and fade out over about two seconds,
 * after which the object is destroyed. SetTime must be called before the first Update, because it
 * finds the child objects and the starting colours that Update uses.
 */
using UnityEngine;

public class TimePopup : MonoBehaviour {

    private GameObject clockIcon;
    private GameObject timeText;
    private SpriteRenderer clockIconRenderer;
    private CCText timeCCText;

    private Color clockIconColor;
    private Color timeTextColor;
    private Color timeTextOutlineColor;

    private float alpha            = 1.0f;
    private float fadeSpeed        = 0.5f;
    private float moveSpeed        = 0.8f;

	
    private void GetObjectsOnInstantiating() {
        clockIcon = transform.FindChild("ClockIcon").gameObject;
        timeText = transform.FindChild("TimeText").gameObject;

        clockIconRenderer = clockIcon.GetComponent<SpriteRenderer>();
        timeCCText = timeText.GetComponent<CCText>();

        clockIconColor = clockIconRenderer.color;
        timeTextColor = timeCCText.Color;
        // The outline colour is stored in the material's _OutlineColor property, so it fades
        // separately from the text colour.
        timeTextOutlineColor = timeText.GetComponent<Renderer>().material.GetColor("_OutlineColor");
    }

    private void Update() {
        transform.localScale = Vector3.one;
        ColorFadeOut();
        MoveUp();
    }

    private void ColorFadeOut() {
        // At 0.5 per second, alpha falls from 1 to 0 in 2 seconds.
        alpha -= Time.deltaTime * fadeSpeed;

        clockIconColor.a = alpha;
        timeTextColor.a = alpha;
        timeTextOutlineColor.a = alpha;

        clockIconRenderer.color = clockIconColor;
        timeCCText.Color = timeTextColor;
        timeText.GetComponent<Renderer>().material.SetColor("_OutlineColor", timeTextOutlineColor);

        if(alpha <= 0f) {  //when colorized out
            Destroy(this.gameObject); //destroy the object
        }
    }

    private void MoveUp() {
        clockIcon.transform.localPosition += new Vector3(0f, Time.deltaTime * moveSpeed, 0f);
        timeText.transform.localPosition += new Vector3(0f, Time.deltaTime * moveSpeed, 0f);
    }

    public void SetTime(EnemyType type) {
        GetObjectsOnInstantiating();

        int time = Enemy.timeBonus[(int)type];

        string sign = string.Empty;
        // A negative value needs no added sign because ToString already writes the minus. Such
        // values turn red, and timeTextColor is updated so the fade keeps the red.
        if(time >= 0) {
            sign = "+";
        } else {
            timeCCText.Color = new Color(0.99215686f, 0.011764706f, 0.011764706f);
            timeTextColor = timeCCText.Color;
        }

        timeCCText.Text = sign + time.ToString();
    }
}
