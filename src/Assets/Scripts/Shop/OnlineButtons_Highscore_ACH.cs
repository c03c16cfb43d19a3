/*
 * Holds four editor-assigned button references, named for local and online highscore and
 * achievement buttons, and has no behaviour of its own.
 */
using UnityEngine;

public class OnlineButtons_Highscore_ACH : MonoBehaviour
{
	#region Serializable Unity Fields
	[SerializeField] private GameObject buttonHighscore;
	[SerializeField] private GameObject buttonAchievement;
	[SerializeField] private GameObject buttonOnlineHighscore;
	[SerializeField] private GameObject buttonOnlineAchievement;
	#endregion
}
