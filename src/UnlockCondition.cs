/*
 * Holds one unlock requirement and converts it to a price, which stays BasePrice.None unless the
 * type is a gold, jewel or money unlock.
 */
using UnityEngine;

[System.Serializable]
public class UnlockCondition {
	public UnlockType type;
	public int value;
	
	public UnlockCondition(UnlockType type, int val){
		this.type = type;
		this.value = val;
	}
	
	public BasePrice ToPrice(){
		BasePrice price = BasePrice.None;
		switch (type) {
		case UnlockType.None:
		case UnlockType.关卡解锁:
		case UnlockType.碎片解锁:
		case UnlockType.积分解锁:
		case UnlockType.无尽积分解锁:
			// These types carry no price, so value is ignored here.
			break;
		case UnlockType.金币解锁:
			price = BasePrice.Create(PriceType.Gold, value);
			break;
		case UnlockType.钻石解锁:
			price = BasePrice.Create(PriceType.Jewel, value);
			break;
		case UnlockType.人民币解锁:
			price = BasePrice.Create(PriceType.Money, value);
			break;
		}
		return price;
	}
}
