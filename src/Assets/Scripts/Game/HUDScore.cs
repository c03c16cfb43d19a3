using UnityEngine;

/*
 * The score panel of the ingame HUD: the flags of both teams and the game time that is left.
 * The time wobbles when it changes by a kill: green when time was won, red when time was lost.
 */
public class HUDScore : MonoBehaviour
{
	[HideInInspector]
	public bool greenWobble;

	//flags of all teams, index is team id - 1
	[SerializeField]
	private Sprite[] teamFlags;

	[SerializeField]
	private float wobbleTime = 0.5f;
	[SerializeField]
	private float wobbleScale = 0.4f;

	private CCText timeText;
	private Transform timeTextTransform;
	private Vector3 timeTextScale;
	private Color timeTextColor;

	private SpriteRenderer playerTeamFlag;
	private SpriteRenderer enemyTeamFlag;

	private float wobbleTimer;
	private int shownTime = -1;

	void Awake()
	{
		timeText = transform.FindChild("TimeText").GetComponent<CCText>();
		timeTextTransform = timeText.transform;
		timeTextScale = timeTextTransform.localScale;
		timeTextColor = timeText.Color;

		playerTeamFlag = transform.FindChild("PlayerTeamFlag").GetComponent<SpriteRenderer>();
		enemyTeamFlag = transform.FindChild("EnemyTeamFlag").GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		if (wobbleTimer > 0f)
		{
			wobbleTimer -= Time.deltaTime;

			float wobble = Mathf.Clamp01(wobbleTimer / wobbleTime);
			Color wobbleColor = greenWobble ? Color.green : Color.red;

			timeTextTransform.localScale = timeTextScale * (1f + wobbleScale * wobble);
			timeText.Color = Color.Lerp(timeTextColor, wobbleColor, wobble);
		}
	}

	public void RefreshTeams(int playerTeam, int enemyTeam)
	{
		playerTeamFlag.sprite = teamFlags[playerTeam - 1];
		enemyTeamFlag.sprite = teamFlags[enemyTeam - 1];
	}

	//shows the game time as mm:ss
	public void RefreshTime()
	{
		int minutes = LevelInformation.instance.GetGametimeMinutes();
		int seconds = LevelInformation.instance.GetGametimeSeconds();

		if (minutes * 60 + seconds == shownTime)
		{
			return;
		}
		shownTime = minutes * 60 + seconds;

		timeText.Text = minutes.ToString("00") + ":" + seconds.ToString("00");
	}

	public void TimeWobble()
	{
		wobbleTimer = wobbleTime;
	}
}
