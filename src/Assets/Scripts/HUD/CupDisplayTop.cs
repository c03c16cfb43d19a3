/*
 * Shows the player's total cup count in the top HUD. It checks every frame but rewrites only when
 * the total changes. After each change it places the left part at its original x factor plus half
 * the text length divided by 45, so longer numbers shift it further.
 */
using UnityEngine;

/// <summary>
/// Holds a GUI cup display and updates its value.
/// </summary>
public class CupDisplayTop : MonoBehaviour
{
	
	private GameObject cupDisplayLeftPart;
	
	private Positioning positionCupDisplayLeftPart;
	
	private Vector2 positionVectorCupLeftPart;
	
	private CCText cupDisplayNumber;
	private int lastPlayerCups;
	
	void Awake()
	{
		cupDisplayLeftPart = transform.FindChild("CupDisplayLeftPart").gameObject;
		
		cupDisplayNumber = cupDisplayLeftPart.transform.FindChild("CupDisplayNumber").GetComponent<CCText>();
		
		positionCupDisplayLeftPart = cupDisplayLeftPart.transform.GetComponent<Positioning>();
		
		// The base factors are captured once, so each shift is measured from the original position
		// instead of adding up.
		positionVectorCupLeftPart = positionCupDisplayLeftPart.GetPositionFactors();
	}
	
	void Start()
	{
		UpdateCupDisplay();
	}
	
	void Update()
	{
        UpdateCupDisplay();

	}

	public void UpdateCupDisplay()
	{
		
		if (lastPlayerCups != GameController.instance.allCups) 
		{
            if (cupDisplayNumber.enabled)
            {
                cupDisplayNumber.Text = GameController.instance.allCups.ToString();

            }
			
			lastPlayerCups = GameController.instance.allCups;

            positionCupDisplayLeftPart.SetPositionFactors(positionVectorCupLeftPart.x + cupDisplayNumber.Length / 2 / 45f, positionVectorCupLeftPart.y);
		}

	}
}
