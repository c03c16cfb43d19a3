/*
 * Shows the level's current player count in a child text and refreshes it only when the count
 * changes. The whole display is hidden once the level reaches the goal state.
 */
using UnityEngine;

public class PlayersLeftDisplay : MonoBehaviour
{
	private CCText currentPlayersLeftDisplay;
	
	private int lastPlayerNumber;
	
	
	private void Awake()
	{
		currentPlayersLeftDisplay = transform.FindChild ("PlayerDisplayNumber").GetComponent<CCText> ();
	}

	// Use this for initialization
	private void Start ()
	{
		UpdatePlayerDisplayNumber();
		
		lastPlayerNumber = LevelController.instance.GetPlayerNumber();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if(LevelController.CurrentState == LevelState.GOAL)
		{
			gameObject.SetActive(false);
		}
		if(lastPlayerNumber != LevelController.instance.GetPlayerNumber())
		{
			UpdatePlayerDisplayNumber();
		}
	}
	
	private void UpdatePlayerDisplayNumber()
	{
		// The count is recorded even when the text component is disabled, so a skipped write is
		// not retried until the count changes again.
		lastPlayerNumber = LevelController.instance.GetPlayerNumber();
		
		if(currentPlayersLeftDisplay.enabled)
		{
			currentPlayersLeftDisplay.Text = lastPlayerNumber.ToString();
		}
	}
}
