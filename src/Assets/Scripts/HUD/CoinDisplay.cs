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
    private int insgCoins;
    private float faktor;


    void Awake()
    {
        coinDisplayLeftPart = transform.FindChild("CoinDisplayLeftPartHolder/CoinDisplayLeftPart").gameObject;
        coinDisplayRightPart = transform.FindChild("CoinDisplayRightPartHolder/CoinDisplayRightPart").gameObject;
       
        coinDisplayNumber = coinDisplayRightPart.GetComponentInChildren<CCText>();

        positionCoinDisplay = transform.parent.GetComponent<Positioning>();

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

        if (coinDisplayNumber.enabled)
        {

            int tempNum;
            if (LevelController.instance != null)
            {
                tempNum = GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel();
            }
            else
            {
                tempNum = GameController.instance.PlayerCoins;
            }
            coinDisplayNumber.Text = (tempNum).ToString();
        }



        if (GameController.currentGameState == GameState.INGAME)
        {
            insgCoins = GameController.instance.PlayerCoins + LevelController.instance.GetCoinsCurrentLevel();
        }
        else
        {
            insgCoins = GameController.instance.PlayerCoins;
        }
        int strLenCoinDisplayNumber = lastPlayerCoins.ToString().Length;
        int strLenInsgS = insgCoins.ToString().Length;

        if (strLenCoinDisplayNumber < strLenInsgS)
        {
            coinDisplayLeftPart.transform.Translate(new Vector3(-0.4f * (strLenInsgS - strLenCoinDisplayNumber), 0, 0));
            coinDisplayRightPart.transform.Translate(new Vector3(-0.4f * (strLenInsgS - strLenCoinDisplayNumber), 0, 0));
        }
        else if (strLenCoinDisplayNumber > strLenInsgS)
        {
            coinDisplayLeftPart.transform.Translate(new Vector3(0.4f * (strLenCoinDisplayNumber - strLenInsgS), 0, 0));
            coinDisplayRightPart.transform.Translate(new Vector3(0.4f * (strLenCoinDisplayNumber - strLenInsgS), 0, 0));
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
