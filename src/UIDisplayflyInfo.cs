/*
 * Detail panel for one flying mount. ChangeFly makes the manager switch to a mount, and Show then
 * fills in the name, level, grade sprite, buff bars and price from the manager's data for that
 * mount. Show also stores the price of the next purchase in worth, which BuyFlyingMount and
 * UpperFlyingMount read, so Show must have run before either of them. After a successful payment,
 * each of them updates the manager, redraws through Show and plays an animation.
 */
using UnityEngine;

public class UIDisplayflyInfo : MonoBehaviour
{
	[SerializeField]UISelectFlyModels uiSelectFlyModels;
	public UILabel name;
	public UILabel lev;
	public UISprite sign;
	public UILabel desc0_val;
	public UISprite desc0_pro;
	public UILabel desc1_val;
	public UISprite desc1_pro;
	public UILabel desc3_info;
	public UILabel desc4_info;
	public GameObject[] button;
	public UISprite payIcon;
	public UILabel payLabel;
	public UISprite upperIcon;
	public UILabel upperLabel;
	private int id;
	private int level;
	private WorthInfo worth;

	void Start ()
	{
	}

	/// <summary>
	/// The index is a 1-based mount id; UISelectFlyModels passes its 0-based slot plus one.
	/// </summary>
	public void ChangeFly(int index)
	{
		id = index;
		FlyingMountMgr.Instance.SwitchFlyingMount (index);
		Show ();
	}

	void Show ()
	{
		int fight = FlyingMountMgr.Instance.GetFlyingMountInfoIgnoreWon (id, 1).fightBuff;
		int score = 0;
		level = FlyingMountMgr.Instance.GetOwnFlyingMountLev (id);
		// An unowned mount reports level 0, so its score bar shows the level 1 data instead.
		if (level > 0) {
			score = FlyingMountMgr.Instance.GetFlyingMountInfoIgnoreWon (id, level).ScoreBuffPercent;
		} else {
			score = FlyingMountMgr.Instance.GetFlyingMountInfoIgnoreWon (id, 1).ScoreBuffPercent;
		}
		if (id == 1) {
			sign.spriteName = "dengji_S";
		} else if (id == 2) {
			sign.spriteName = "dengji_A";
		} else if (id == 3) {
			sign.spriteName = "dengji_C";
		} else if (id == 4) {
			sign.spriteName = "dengji_B";
		} else if (id == 5) {
			sign.spriteName = "dengji_B";
		}

		lev.text = "lv." + level;
		name.text = Localization.Get ("Fly_Show_Name" + id);
		sign.MakePixelPerfect ();
		// Both bars use a 0..100 scale, so a fightBuff of 25 shows "+25%" and a fill of 0.25.
		desc0_val.text = "+" + fight + "%";
		desc0_pro.fillAmount = fight / 100.0f;
		desc1_val.text = "+" + score + "%";
		desc1_pro.fillAmount = score / 100.0f;
		desc3_info.text = string.Format (Localization.Get ("Car_Show_Info" + 1), FlyingMountMgr.Instance.GetFlyingMountInfoIgnoreWon (id,1).fightBuff);
		desc4_info.text = string.Format (Localization.Get ("Car_Show_Info" + 2),0);
		// Only one of the three buttons stays active: index 0 when the mount is not owned, 1 when
		// it can still be upgraded, and 2 at max level.
		if (FlyingMountMgr.Instance.isOwnFlyingMount (id, 1)) {
			if (FlyingMountMgr.Instance.IsFlyingMountAtMaxLevel (id)) {
				button [0].SetActive (false);
				button [1].SetActive (false);
				button [2].SetActive (true);
			} else {
				// The upgrade price comes from the next level's entry, so a level 2 mount costs
				// what level 3 lists.
				worth = FlyingMountMgr.Instance.GetFlyingMountInfoIgnoreWon (id, level + 1).worth;
				if (worth.type == WorthType.Jewel) {
					upperIcon.spriteName = "lianhua";
				} else {
					upperIcon.spriteName = "jinbi";
				}
				upperIcon.MakePixelPerfect ();
				upperLabel.text = worth.count.ToString () + " " + Localization.Get ("Car_Show_Upper");
				button [0].SetActive (false);
				button [1].SetActive (true);
				button [2].SetActive (false);
			}
		} else {
			worth = FlyingMountMgr.Instance.GetFlyingMountInfoIgnoreWon (id, 1).worth;
			if (worth.type == WorthType.Jewel) {
				payIcon.spriteName = "lianhua";
			} else {
				payIcon.spriteName = "jinbi";
			}
			payIcon.MakePixelPerfect ();
			payLabel.text = worth.count.ToString () + " " + Localization.Get("Car_Show_Buy");
			button [0].SetActive (true);
			button [1].SetActive (false);
			button [2].SetActive (false);
		}
	}

	public void BuyFlyingMount ()
	{
		// Any worth type other than Gold is charged as Jewel.
		BasePrice pay = BasePrice.Create ((worth.type == WorthType.Gold) ? PriceType.Gold : PriceType.Jewel, worth.count);
		ExpendMgr.instance.Buy ("Fly", pay, delegate(bool success) {
			if (success) {
				// The mount is taken from ShowFlyingMountIndex rather than id. ReFreshCheck and
				// Show run before the unlock animation, so the list and the panel already reflect
				// the purchase.
				int index = FlyingMountMgr.Instance.ShowFlyingMountIndex;
				FlyingMountMgr.Instance.BuyFlyingMount (index);
				uiSelectFlyModels.ReFreshCheck ();
				Show ();
				uiSelectFlyModels.playUnlockAniamtion (index);
			}
		}, false);
	}

	public void UpperFlyingMount ()
	{
		BasePrice pay = BasePrice.Create ((worth.type == WorthType.Gold) ? PriceType.Gold : PriceType.Jewel, worth.count);
		ExpendMgr.instance.Buy ("Fly", pay, delegate(bool success) {
			if (success) {
				int index = FlyingMountMgr.Instance.ShowFlyingMountIndex;
				FlyingMountMgr.Instance.FlyingMountLeveUp (index);
				Show ();
				PlayLevelUp();
			}
		}, false);
	}

	void PlayLevelUp ()
	{
		transform.GetComponent<UILevelUpAnimaion> ().playLevelUpAnimation ();
	}
}
