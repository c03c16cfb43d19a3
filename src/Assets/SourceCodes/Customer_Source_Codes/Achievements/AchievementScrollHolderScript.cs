/*
 * Maps an achievement's ID string to one of the sprites assigned in the inspector, so that each
 * scroll item under this holder can show its icon. The lookup is a fixed switch from ID to array
 * index. The holder keeps no other state, and child items reach it through their parent transform.
 */
using UnityEngine;

public class AchievementScrollHolderScript : MonoBehaviour
{
	[SerializeField]
	private Sprite[] iconSprites;



	/// <summary>
	/// Returns the sprite for the given achievement's ID, or null for any ID not listed. The array
	/// needs at least 29 entries because the highest index used is 28; a shorter array throws
	/// IndexOutOfRangeException for the later IDs. The method reads _achievement.ID directly, so a
	/// null argument throws.
	/// </summary>
	public Sprite GetUpdateIcon(AchievementSaveData _achievement)
	{
		Sprite s = null;

		switch(_achievement.ID)
		{
			case "ownrules":
			{
				s = iconSprites[0];
				break;
			}
			case "fightbullies":
			{
				s = iconSprites[1];
				break;
			}
			case "mindthegap":
			{
				s = iconSprites[3];
				break;
			}
			case "newcomer":
			{
				s = iconSprites[4];
				break;
			}
			case "hobbykicker":
			{
				s = iconSprites[5];
				break;
			}
			case "amateurfootballer":
			{
				s = iconSprites[6];
				break;
			}
			case "prosoccerplayer":
			{
				s = iconSprites[7];
				break;
			}
			case "soccermaster":
			{
				s = iconSprites[8];
				break;
			}
			case "soccerchampion":
			{
				s = iconSprites[9];
				break;
			}
			case "soccercelebrity":
			{
				s = iconSprites[10];
				break;
			}
			case "socceridol":
			{
				s = iconSprites[11];
				break;
			}
			case "soccerking":
			{
				s = iconSprites[12];
				break;
			}
			case "soccergod":
			{
				s = iconSprites[13];
				break;
			}
			case "luckystrike":
			{
				s = iconSprites[14];
				break;
			}
			case "99problems":
			{
				s = iconSprites[15];
				break;
			}
			case "topscorer":
			{
				s = iconSprites[16];
				break;
			}
			case "neat":
			{
				s = iconSprites[17];
				break;
			}
			case "nice":
			{
				s = iconSprites[18];
				break;
			}
			case "great":
			{
				s = iconSprites[19];
				break;
			}
			case "awesome":
			{
				s = iconSprites[20];
				break;
			}
			case "super":
			{
				s = iconSprites[21];
				break;
			}
			case "wow":
			{
				s = iconSprites[22];
				break;
			}
			case "impressive":
			{
				s = iconSprites[23];
				break;
			}
			case "sensational":
			{
				s = iconSprites[24];
				break;
			}
			case "heroic":
			{
				s = iconSprites[25];
				break;
			}
			case "epic":
			{
				s = iconSprites[26];
				break;
			}
			case "worldchampion":
			{
				s = iconSprites[27];
				break;
			}
			case "universechampion":
			{
				s = iconSprites[28];
				break;
			}
			default:
			{
				s = null;
				break;
			}
		}

		return s;
	}

}
