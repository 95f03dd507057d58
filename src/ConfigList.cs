using Assets.Scripts.gamelogic.script;
using System;
using System.Reflection;

/// <summary>
/// Every config table of the game, one field each. SetupMgr fills each field whose class takes
/// rows (IConfig) from the table file named after that class.
/// </summary>
[Serializable]
public class ConfigList
{
	public SysConfig SysConfig;
	public ConfigPet configPet;
	public ConfigAcc configAcc;
	public ConfigMix mixConfig;
	public ConfigBossList configBossList;
	public ConfigScoreTask configScoreTask;
	public ConfigScoreMission configScoreMission;
	public ReloadingConfig configReloading;
	public ConfigMonsterAIObstacle configMonsterAIObstacle;
	public LotteryGoodsConfig lotteryGoodsConfig;
	public IntegraGoodsConfig integraGoodsConfig;
	public ConfigFlyingMountInfo configflyingMount;
	public ConfigGuideTip cconfigGuideTip;
	public ConfigCarData carDataList;
	public RoadClipConfig roadClipConfig;
	public ConfigSocial configSocial;

	/// <summary>
	/// The table fields, in declaration order.
	/// </summary>
	public FieldInfo[] TableFields()
	{
		return typeof(ConfigList).GetFields(BindingFlags.Public | BindingFlags.Instance);
	}
}
