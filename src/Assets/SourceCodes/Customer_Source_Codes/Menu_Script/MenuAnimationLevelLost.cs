/*
 * Chooses one of two tween lists for the level-lost menu, depending on the current level and on
 * whether the next level is unlocked.
 */
using UnityEngine;

public class MenuAnimationLevelLost : MenuAnimation
{
    [SerializeField]
    private System.Collections.Generic.List<MenuAnimation.MenuAnimationStruct> levelLostNormal;
    [SerializeField]
    private System.Collections.Generic.List<MenuAnimation.MenuAnimationStruct> levelLostWithPlay;

    public override System.Collections.Generic.List<MenuAnimation.MenuAnimationStruct> GetAnimation()
    {
        // When currentLevel is 10 or the next level is locked, the object of entry 3 in the play
        // list is hidden and the normal list is returned. Otherwise entries 1 and 2 are moved (x
        // 1.6 to 0.6 and x 1.75 to 0.75, both at y 0.14) and the play list is returned. Entries 1
        // and 2 must be TweenPositioningScript, or the cast throws.
        if (GameController.instance.currentLevel == 10 ||
            GameController.instance.CheckLevelUnlockStatus(GameController.instance.currentChapter, GameController.instance.currentLevel+1) == false)
        {
            levelLostWithPlay[3].tps.gameObject.SetActive(false);
            return levelLostNormal;
        }
        ((TweenPositioningScript)levelLostWithPlay[1].tps).SetFromToValue(new Vector2(1.6f, 0.14f));
        ((TweenPositioningScript)levelLostWithPlay[1].tps).SetToToValue(new Vector2(0.6f, 0.14f));
        ((TweenPositioningScript)levelLostWithPlay[2].tps).SetFromToValue(new Vector2(1.75f, 0.14f));
        ((TweenPositioningScript)levelLostWithPlay[2].tps).SetToToValue(new Vector2(0.75f, 0.14f));
        
        return levelLostWithPlay;
    }

}
