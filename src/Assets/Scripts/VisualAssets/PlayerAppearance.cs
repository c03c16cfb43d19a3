/*
 * Hands per-part customization to every CustomizablePart under this object, inactive ones
 * included. customizationData must be set before ApplyCostumization, which looks up each part's
 * type and assigns the match, running that part's UpdateData.
 */
using UnityEngine;

using UnityEngine.UI;

public class PlayerAppearance : MonoBehaviour {

    public enum PlayerType
    {
        NPC_NORMAL,
        NPC_HEAVY,
        NPC_KEEPER,
        NORMAL
    }

    public PlayerType playerType;
    public bool useHDSprites;

    public CustomizationData customizationData {
        get;
        set;
    }

 
    public void ApplyCostumization() {
        CustomizablePart[] parts = GetComponentsInChildren<CustomizablePart>(true);
        foreach(CustomizablePart part in parts) {
            CustomizationInfo info;
            if(customizationData.content.TryGetValue(part.type, out info)) {
                part.CustomizationInfo = info;
            } else {
                // Unmatched parts keep their current info.
                Debug.LogWarning("[Player Appeareance] No Data found for part " + part.type + ".");
            }
        }
        
    }
}
