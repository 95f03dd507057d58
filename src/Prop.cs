using UnityEngine;

/// <summary>
/// A prop lying on the road of a run, to be picked up. Type is what a prop does when used (the
/// PropType column of the prop table); AttackPropType is the attack an AI rival fires when it eats
/// a prop.
/// </summary>
public class Prop : MonoBehaviour
{
	public enum Type
	{
		None,
		Gold,
		Score,
		Magnet,
		FlyTime,
		Energy,
		HP_Percent,
		HP_Quality,
		IgniteSkill,
		Spurt,
		GoldTwoTimes,
		GoldTimes_OneRun,
		OneshotShield,
		AddAttack_OneRun,
		AddDefense_OneRun,
		AddFulllHP_OneRun,
		AddScorePercent_OneRun,
		Random,
		BigBomb,
		ExtraScoreTimes,
		DropItemRandom,
		Trade_Jewel,
		Trade_Gold,
		Trade_Pow,
		MultiThrough,
		CollectItem_Gliding,
		CollectItem_Flying,
		Pow_Full,
		DoubleGold_Forever,
		Revive,
		EndlessPow,
		BigSize,
		DoubleScoreProp,
		SummonAttackObject,
		LockEnergy,
		Gift,
		OverFlowWithAvatar,
		SpecialCollectItem,
		BossDropGlod,
		BossDropJewel,
		CollectRoleCard,
		RaffleTickets,
		Integral,
		AttackProp,
	}

	/// <summary>
	/// The five attacks, in the order a random pick of 0..4 names them.
	/// </summary>
	public enum AttackPropType
	{
		Lightning,
		MouseTrap,
		Shield,
		Fireball,
		CowDung,
	}

	/// <summary>
	/// The prop's row in the prop table; the runner picks it up when it reaches it in its lane. A
	/// road spot with 0 gets a random prop when its road clip is laid.
	/// </summary>
	public int propIndex;

	/// <summary>
	/// Set when a skill knocked the prop down from where it floated; it can still be picked up.
	/// </summary>
	public bool IsDropProp;
}
