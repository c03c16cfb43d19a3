using UnityEngine;

/// <summary>
/// Component for a customizable part of the player. The part can be the skin, eyes, hair, ect. 
/// </summary>
public class CustomizablePart : MonoBehaviour {

	public CustomizableType type;

	protected CustomizationInfo customizationInfo;
	public CustomizationInfo CustomizationInfo {
		get { return customizationInfo; }

		// Assigning applies the info at once through UpdateData.
		set {
			customizationInfo = value;
			UpdateData ();
		}
	}

	protected SpriteRenderer spriteRenderer;

	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
    }

	protected virtual void UpdateData() {
        // The setter may run before Start, so the renderer is fetched here too.
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        spriteRenderer.sprite = customizationInfo.replacementSprite;
        spriteRenderer.color = customizationInfo.spriteColor;

		// Only hair honors hairRendererEnabled; other parts keep their enabled state.
		if (type == CustomizableType.HAIR) {
			spriteRenderer.enabled = customizationInfo.hairRendererEnabled;
		}
	}
}
