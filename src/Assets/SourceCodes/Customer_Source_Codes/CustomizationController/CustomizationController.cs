using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dresses the players: the outfit of their team, and skin, eyes and hair of a variant.
/// The chosen outfits are kept in GameController, so they stay the same from the menu to the level.
/// </summary>
public class CustomizationController : Singleton<CustomizationController>
{
	#region Enums

	//the order is the one of the prices in GameController; the ids are saved for bought outfits
	public enum Outfit
	{
		DEFAULT = 0,
		SECOND = 1,
		HAWAII,
		SUIT,
		BUNNY,
		OKTOBERFEST,
		HELLOWEEN_JACKOLANTERN,
		HELLOWEEN_MUMMY,
		HELLOWEEN_SKELETON
	}

	//team ids run from 1 to 30 (GameController.currentTeam)
	public enum TeamID
	{
		GRE = 18
	}

	#endregion

	#region Public Member Variables

	public Outfit myTeamOutfit
	{
		get { return GameController.myTeamOutfit; }
	}

	//TrikotTable.GetValue(team - 1, otherTeam - 1) is true if the jerseys of the two teams look too much alike; no pair is marked
	public Table<bool> TrikotTable { get; private set; }

	#endregion

	#region Private and Protected Variables

	private const int teamCount = 30;
	private const int variantCount = 5;

	//VARIABLES CHANGED THROUGH GAMEPLAY
	private int currentEnemyTeam;
	private bool currentUseHDSprites;

	#endregion

	#region Unity Callbacks

	private void Awake()
	{
		TrikotTable = new Table<bool>(new bool[teamCount, teamCount]);
	}

	#endregion

	#region Public Methods

	public void SetMyTeamOutfit(Outfit outfit)
	{
		GameController.myTeamOutfit = outfit;
	}

	public void SetEnemyTeamOutfit(Outfit outfit)
	{
		GameController.enemyTeamOutfit = outfit;
	}

	public void ReapplyCurrentTeam()
	{
		ApplyAppeareanceToAllPlayers(GameController.instance.currentTeam, currentEnemyTeam, currentUseHDSprites);
	}

	public void ApplyAppeareanceToAllPlayers(int playerTeam, int enemyTeam, bool useHDSprites)
	{
		currentEnemyTeam = enemyTeam;
		currentUseHDSprites = useHDSprites;

		PlayerAppearance[] players = FindObjectsOfType<PlayerAppearance>();
		for (int i = 0; i < players.Length; i++)
		{
			if (players[i].playerType == PlayerAppearance.PlayerType.NORMAL)
			{
				ApplyOutfit(players[i], playerTeam, GetVariant(players[i]), myTeamOutfit, useHDSprites);
			}
			else
			{
				ApplyOutfit(players[i], enemyTeam, GetVariant(players[i]), GameController.enemyTeamOutfit, useHDSprites);
			}
		}
	}

	public void ApplyOutfitToFirstPlayerWithTag(string tag, int team, int variant, Outfit outfit, bool isEnemy, bool useHDSprites)
	{
		GameObject player = GameObject.FindWithTag(tag);

		ApplyOutfit(player.GetComponentInChildren<PlayerAppearance>(), team, variant, outfit, useHDSprites);
	}

	#endregion

	#region Private and Protected Methods

	//a player keeps his variant when he is dressed again
	private int GetVariant(PlayerAppearance player)
	{
		if (player.customizationData != null)
		{
			return player.customizationData.skinColor;
		}
		return Random.Range(0, variantCount);
	}

	private void ApplyOutfit(PlayerAppearance player, int team, int variant, Outfit outfit, bool useHDSprites)
	{
		bool isHD = useHDSprites || player.useHDSprites;
		string outFitSuffix = ((int)outfit == 0? string.Empty : "_" + ((int)outfit + 1).ToString());

		Dictionary<CustomizableType, CustomizationInfo> content = new Dictionary<CustomizableType, CustomizationInfo>();
		content.Add(CustomizableType.SKIN, new CustomizationInfo(LoadSpriteFromResouces("skin_" + variant, isHD), isHD));
		content.Add(CustomizableType.EYES, new CustomizationInfo(LoadSpriteFromResouces("eyes_" + variant, isHD), isHD));
		content.Add(CustomizableType.HAIR, new CustomizationInfo(LoadSpriteFromResouces("hair_" + variant, isHD), isHD));
		content.Add(CustomizableType.OUTFIT, new CustomizationInfo(LoadSpriteFromResouces("outfit_" + team + outFitSuffix, isHD), isHD));

		CustomizationData data = new CustomizationData(content);
		data.skinColor = variant;

		player.customizationData = data;
		player.ApplyCostumization();
	}

	private Sprite LoadSpriteFromResouces(string spriteName, bool useHDSprites)
	{
		return SpriteLoader.GetSprite(useHDSprites? "player_parts_hd" : "player_parts", spriteName);
	}

	#endregion
}
