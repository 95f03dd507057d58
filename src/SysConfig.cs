using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide settings, from "field name, value" rows (see SetupMgr.FillFields).
/// </summary>
public class SysConfig : ScriptableObject, IConfig
{
	public static SysConfig Instance { get { return Global.Instance.configList.SysConfig; } }

	public int TrainingStageID;
	public int IdMap_EndlessStageIndex;
	public int IdMap_FightAgainstStageIndex;
	public int IdMap_Unlick_Endless;
	public int IdMap_CoinItem;
	public int IdMap_JewelItem;
	public int IdMap_SkillConsumable;
	public int IdMap_SkillPurchase;
	public BasePrice IdMap_TensTreasure;
	public BasePrice[] IdMap_Revive;
	public int IdMap_Revive_PropIndex;
	public int[] IdMap_ReviveProp_NumList;
	public Int_Int IdMap_ReviveTime;
	public int ExtraScorePropIndex;
	public int ExtraScore_PurchaseID;
	public List<int> listExtraScoreTimes;
	public List<ExtraScore.ScoreUpgrade> listExtraScoreUpgrade;
	public float DistanceToScoreRatio = 1f;
	public int[] ChangeAvatar;
	public List<FriendAwardInfo> friendAwardList;

	public void resetData(List<List<string>> data)
	{
		SetupMgr.FillFields(this, data);
	}

	/// <summary>
	/// The runner's speed schedule.
	/// </summary>
	public SpeedTimeConfig SpeedTimeConfig = new SpeedTimeConfig();

	/// <summary>
	/// Where bosses come, and what a beaten boss drops.
	/// </summary>
	public BossDistanceConfig BossDistanceConfig = new BossDistanceConfig();
	public BossDroppingItem BossDefeatDroppingItem = new BossDroppingItem();
}
