using UnityEngine;

/// <summary>
/// Works same as CustomizablePart but its sprite is read every frame.
/// Used for animated customization parts.
/// </summary>
public class AnimatedCustomizablePart : CustomizablePart
{
    bool IsValidSetup()
    {
        return customizationInfo != null;
    }

    /// <summary>
    /// Empty so that assigning info never overwrites the sprite directly.
    /// </summary>
    protected override void UpdateData()
    {
    }

    /// <summary>
    /// LateUpdate runs after animation has set this frame's sprite, which is then mapped to its
    /// replacement.
    /// </summary>
    void LateUpdate()
    {
        if (!IsValidSetup())
        {
            return;
        }
        Sprite replacementSprite = null;
        if (spriteRenderer.sprite != null)
        {
            customizationInfo.sprites.TryGetValue(spriteRenderer.sprite, out replacementSprite);
        }

        if (replacementSprite != null)
        {
            spriteRenderer.sprite = replacementSprite;
        }
    }


}
