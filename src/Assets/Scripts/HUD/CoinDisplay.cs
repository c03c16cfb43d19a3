/*
 * Keeps the HUD coin counter current. It shows the saved coins plus, while a level controller
 * exists, the coins collected in the current level. Update compares that sum with the last shown
 * value and calls UpdateCoinDisplay only when it changes. That method rewrites the text and slides
 * both display parts by 0.4 units per digit gained or lost. lastPlayerCoins serves both as the
 * change detector and as the digit-count reference, so it is written last.
 */
using UnityEngine;

/// <summary>
/// Holds a GUI coin display and updates its value.
/// </summary>
public class CoinDisplay : MonoBehaviour
{

    private GameObject coinDisplayLeftPart;
    private GameObject coinDisplayRightPart;

	private Positioning positionCoinDisplay;
	private Vector2 positionVector;
	
	private Positioning positionCoinDisplayLeftPart;
    private Positioning positionCoinDisplayRightPart;

	private Vector2 positionVectorLeftPart;
	private Vector2 positionVectorRightPart;

    private CCText coinDisplayNumber;
    private int lastPlayerCoins;
    private int totalCoins;
    private float faktor;


    void Awake()
    {
        coinDisplayLeftPart = transform.FindChild("CoinDisplayLeftPartHolder/CoinDisplayLeftPart").gameObject;
        coinDisplayRightPart = transform.FindChild("CoinDisplayRightPartHolder/CoinDisplayRightPart").gameObject;
       
        coinDisplayNumber = coinDisplayRightPart.GetComponentInChildren<CCText>();

        positionCoinDisplay = transform.parent.GetComponent<Positioning>();

        // Inside a level the Positioning component sits on the parent, otherwise on this object;
        // this branch replaces the assignment above.
        if (LevelController.instance != null)
        {
            positionCoinDisplay = transform.parent.GetComponent<Positioning>();
        }
        else
        {
            positionCoinDisplay = transform.GetComponent<Positioning>();
        }
				
				positionVector = positionCoinDisplay.GetPositionFactors();
        
    }

    void OnDisable()
    {
        
    }

    void Start()
    {
        // lastPlayerCoins starts at 0, so the first call measures from one digit; for example, 250
        // coins moves both parts 0.8 to the left.
        UpdateCoinDisplay();
    }

    void Update()
    {
        if (LevelController.instance != null)
        {
            if (lastPlayerCoins != GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel())
            {
                UpdateCoinDisplay();
            }
        }
        else
        {
            if (lastPlayerCoins != GameController.instance.PlayerCoins)
            {
                UpdateCoinDisplay();
            }

        }


    }

    /// <summary>
    /// shows the current coins (total plus those gained in the current level) and shifts the display parts when the digit count changes
    /// </summary>
    void UpdateCoinDisplay()
    {

        // The text is set only while its component is enabled, but the shift and lastPlayerCoins
        // below still run.
        if (coinDisplayNumber.enabled)
        {

            int shownCoins;
            if (LevelController.instance != null)
            {
                shownCoins = GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel();
            }
            else
            {
                shownCoins = GameController.instance.PlayerCoins;
            }
            coinDisplayNumber.Text = shownCoins.ToString();
        }



        // Here the game state, not the presence of a level controller, decides whether the level
        // coins are added.
        if (GameController.currentGameState == GameState.INGAME)
        {
            totalCoins = GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel();
        }
        else
        {
            totalCoins = GameController.instance.PlayerCoins;
        }
        // Digit counts of the previously shown total and the new one; going from 999 to 1000 is 3
        // to 4 digits and moves both parts 0.4 to the left.
        int strLenCoinDisplayNumber = lastPlayerCoins.ToString().Length;
        int strLenTotalCoins = totalCoins.ToString().Length;

        if (strLenCoinDisplayNumber < strLenTotalCoins)
        {
            coinDisplayLeftPart.transform.Translate(new Vector3(-0.4f * (strLenTotalCoins - strLenCoinDisplayNumber), 0, 0));
            coinDisplayRightPart.transform.Translate(new Vector3(-0.4f * (strLenTotalCoins - strLenCoinDisplayNumber), 0, 0));
        }
        else if (strLenCoinDisplayNumber > strLenTotalCoins)
        {
            // Losing digits moves the parts right by the same step, so going from 1000 to 99 moves
            // them 0.8 to the right.
            coinDisplayLeftPart.transform.Translate(new Vector3(0.4f * (strLenCoinDisplayNumber - strLenTotalCoins), 0, 0));
            coinDisplayRightPart.transform.Translate(new Vector3(0.4f * (strLenCoinDisplayNumber - strLenTotalCoins), 0, 0));
        }


        if (GameController.currentGameState == GameState.INGAME)
        {
            lastPlayerCoins = GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel();
        }
        else
        {
            lastPlayerCoins = GameController.instance.PlayerCoins;
        }
    }
}
