/*
 * Tracks the level's countdown clock and derives cups, a leaderboard key and time values from it.
 * Start reads the limits from LevelController. Update lowers the clock through
 * CalcCurrentGameTime, but only while the level is running, and when the clock reaches zero the
 * ingame menu is switched to its extra-time state. If extra time was then not bought and that menu
 * is no longer showing, the ball is hidden once. AddToGameTime and SetGameTime change the clock
 * and reset the countdown sound.
 */
using UnityEngine;

/*
 * This script stores all information about the current level. 
 * The script contains information about time, scoring, leaderboards and objectives.
 */
public class LevelInformation : MonoBehaviour {
	
	/// <summary>
	/// This is set in Awake, so other scripts can reach it only after this object has awoken. A
	/// later instance overwrites it.
	/// </summary>
	public static LevelInformation instance;
	
	public int levelID {
		get; 
		private set;
	}
	

	private string levelIDString;
	
	
	private float timer = 0;
	private int minutes = 0;
	private int seconds = 0;
	private float gameTime;
	private int pastTime;
	private int maxTime = 0;
	private int cup1Time;
	private int cup2Time;
	private int cup3Time;
	
	private bool extraTimeCreated = false;
	public bool stopedGameTime;
	private bool gameOverCreated;
	
	private HUDScore HUDScoreInst;
	private CountdownSound countdownSound;
	
	
	public int GetGametimeMinutes() {
		return minutes;
	}
	
	public int GetGametimeSeconds() {
		return seconds;
	}

	public void SetExtraTimeCreated(bool value){
		extraTimeCreated = value;
	}


	public void SetGameTime(float newTime){
		gameTime = newTime;
		// countdownSound is found in Start, so this call needs Start to have run first.
		countdownSound.Reset(gameTime);
		CalcCurrentGameTime();
		
	}

	void Awake(){
		instance = this;
	}	


	void Start(){
		gameTime = LevelController.instance.MaxPlayTime;
		maxTime = Mathf.RoundToInt(gameTime);
		
		cup1Time = LevelController.instance.Cup1Time;
		cup2Time = LevelController.instance.Cup2Time;
		cup3Time = LevelController.instance.Cup3Time;
		
		HUDScoreInst = GameObject.Find("PanelHUDScore").GetComponent<HUDScore>();
		CalcCurrentGameTime();
		countdownSound = FindObjectOfType<CountdownSound>();

	}

	bool killedBall = false;
	void Update () {

		if(gameTime > 0 && !stopedGameTime && LevelController.instance.GameStarted && LevelController.CurrentState != LevelState.START
		   && LevelController.CurrentState != LevelState.PAUSE && LevelController.CurrentState != LevelState.GOAL)
			{
			CalcCurrentGameTime();
		}
		
		if(!gameOverCreated){
			// The exact comparison with 0f holds because CalcCurrentGameTime clamps the clock to
			// exactly zero.
			if( extraTimeCreated && gameTime == 0f  && ExtraTimeController.userHasNotBoughtExtratime && IngameMenuController.currentIngameMenuState !=  IngameMenuController.IngameMenuState.EXTRATIME)
			{
				gameOverCreated = true;  
				//Show Extrasektion
				if(!killedBall){
					LevelController.instance.ball.BallFX();
					LevelController.instance.ball.DisableBallPulsing();
					LevelController.instance.ball.gameObject.SetActive(false);
					killedBall = true;	
				}
				
			}
		}
	}
	
	/// <summary>
	/// Every call subtracts one frame's delta, including calls from SetGameTime and AddToGameTime.
	/// The value is rounded before dividing, so 89.6 s becomes 90 and shows as 1 minute 30 seconds.
	/// </summary>
	private void CalcCurrentGameTime(){
		gameTime -= Time.deltaTime; 
		minutes = Mathf.RoundToInt(gameTime) / 60;
		seconds = Mathf.RoundToInt(gameTime) % 60;
		
        if(gameTime <= 0) {
            gameTime = 0;
            // Any call that ends at or below zero sets the menu state again, including one made
            // while the clock already stands at zero.
            IngameMenuController.SetMenuState(IngameMenuController.IngameMenuState.EXTRATIME);
            extraTimeCreated = true;
        }
	}
	
	
	public void AddToGameTime(int additionalTime){
		if(LevelController.gametimeIsOver)
			return;

		// Rounding up first drops the partial second, so 12.3 s plus 5 becomes 18 s, less one
		// frame once CalcCurrentGameTime runs.
		gameTime = Mathf.Ceil(gameTime);
		gameTime += additionalTime;
		
		if(gameTime < 0)
			gameTime = 0.0f;
		
		if(additionalTime > 0){
			HUDScoreInst.greenWobble = true;
			HUDScoreInst.TimeWobble();
		}
		else {
			HUDScoreInst.greenWobble = false;
			HUDScoreInst.TimeWobble();
		}
		
		//reset the counter for the beeps
		countdownSound.Reset(gameTime);
		
		CalcCurrentGameTime();
	}
	
	//get cups depending on currentGameTime
	public int GetCurrentCups() {
			
		// Cup times are minimum remaining seconds, checked from highest to lowest. With cup times
		// 30/20/10, a clock of 25.4 s rounds to 25 and earns 2 cups.
		if(Mathf.Round(gameTime) >= cup3Time) 
			return 3;
		if(Mathf.Round(gameTime) >= cup2Time)
			return 2;
		if(Mathf.Round(gameTime) >= cup1Time)
			return 1;
		
		return 0;
	}
		
	
	public int GetCurrentGametime() {
		return Mathf.RoundToInt(gameTime);
	}

	public float GetCurrentGametimeAsFloat() {
		return gameTime;
	}
	
	public string GetLeaderBoardID(){
		//get the current level
		string level = GameController.instance.currentLevel.ToString();
		string chapter = GameController.instance.currentChapter.ToString();
		
        return "tordalor_lvl_" + chapter + "_" + level;
	}
	
	/// <summary>
	/// Values are in hundredths of a second: a maximum of 90 s with 12.34 s left gives 9000 - 1234
	/// = 7766.
	/// </summary>
	public int GetPastGameTimeMilliseconds(){
		return maxTime * 100 - Mathf.RoundToInt(gameTime * 100f);
	}
	
	public int GetLeftTimeMilliseconds(){
		return Mathf.RoundToInt(gameTime * 100f);
	}  
	
	public int GetPastTime(){
		return maxTime-Mathf.RoundToInt(gameTime) ;
	}
	
	public int CalcMinutes(float time){
		return Mathf.RoundToInt(time) / 60;
	}
	
	public int CalcSeconds(float time){
		return Mathf.RoundToInt(time) % 60;
	}
	
	public int CalcMilliseconds(float time){
		// The fraction is also returned in hundredths, so 3.27 gives 27.
		return Mathf.RoundToInt((time - Mathf.Floor(time)) * 100.0f);
	}

}
