/*
 * Fills a detail panel for one selectable car. ChangeCar switches the shown car and calls Show,
 * which reads level and buff values from CarManager, sets the rank sprite, labels and bars, and
 * picks one of three buttons. Show also stores the price of the next step in worth. BuyCar and
 * UpperCar charge that price through ExpendMgr and then refresh the panel.
 */
using UnityEngine;

public class UIDisplayCarInfo : MonoBehaviour {

	public UISelectCarModels uiSelectCarModels;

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
	
	/// <summary>
	/// Price of the action offered by the last Show call; the buy and upgrade handlers charge
	/// exactly this.
	/// </summary>
	private WorthInfo worth;

	void Start () 
	{
		
	}

	//切换飞机
	public void ChangeCar(int index)
	{
		id = index;
		CarManager.Instance.Switch(index);
		Show ();
	}

	private void Show()
	{
		level = CarManager.Instance.GetOwnCarLev(id);

		int fightBuff = CarManager.Instance.GetCarInfoIgnoreOwn(id,1).fightBuff;
		int coinBuff;

		// An unowned car (level 0) shows its level-1 coin buff, so the panel previews what buying
		// gives.
		if(level > 0)
		{
			coinBuff = CarManager.Instance.GetCarInfoIgnoreOwn(id,level).ScoreBuffPercent;
		}
		else
		{
			coinBuff = CarManager.Instance.GetCarInfoIgnoreOwn(id,1).ScoreBuffPercent;
		}

		//精英
		if(id == 1)
		{
			sign.spriteName = "dengji_C";
		}
		//稀有
		else if(id == 2)
		{
			sign.spriteName = "dengji_S";
		}
		//超级
		else if(id == 3)
		{
			sign.spriteName = "dengji_A";
		}
		//无敌
		else if(id == 4)
		{
			sign.spriteName = "dengji_B";
		}
		//终极
		else if(id == 5)
		{
			sign.spriteName = "dengji_B";
		}

		lev.text = "lv." + level;
		name.text = Localization.Get("Car_Show_Name" + id);
		sign.MakePixelPerfect ();

		desc0_val.text = "+" + fightBuff + "%";
		// Buffs are percents, so a +25% buff fills a quarter of the bar.
		desc0_pro.fillAmount = fightBuff / 100f;

		desc1_val.text = "+" + coinBuff + "%";
		desc1_pro.fillAmount = coinBuff / 100f;

		desc3_info.text = string.Format (Localization.Get ("Car_Show_Info" + 1), CarManager.Instance.GetCarInfoIgnoreOwn (id, 1).fightBuff);
		desc4_info.text = string.Format (Localization.Get ("Car_Show_Info" + 2), 0);

		// button[0] goes with the pay label, [1] with the upgrade label and [2] with max level;
		// exactly one is left active.
		if(CarManager.Instance.isOwnCar(id,1))
		{
			if(CarManager.Instance.IsCarAtMaxLevel(id))
			{
				button[0].SetActive(false);
				button[1].SetActive(false);
				button[2].SetActive(true);
			}
			else
			{
				// The upgrade price comes from the next level's entry, so a car at level 2 reads
				// level 3's worth.
				worth = CarManager.Instance.GetCarInfoIgnoreOwn(id,level+1).worth;
				
				if(worth.type == WorthType.Jewel)
				{
					upperIcon.spriteName = "lianhua";
				}
				else
				{
					upperIcon.spriteName = "jinbi";
				}
				
				upperIcon.MakePixelPerfect();
				upperLabel.text = worth.count.ToString() + " " + Localization.Get("Car_Show_Upper");
				button[0].SetActive(false);
				button[1].SetActive(true);
				button[2].SetActive(false);
			}
		}
		else
		{
			worth = CarManager.Instance.GetCarInfoIgnoreOwn(id,1).worth;
			
			if(worth.type == WorthType.Jewel)
			{
				payIcon.spriteName = "lianhua";
			}
			else
			{
				payIcon.spriteName = "jinbi";
			}
			
			payIcon.MakePixelPerfect();
			payLabel.text = worth.count.ToString() + " " + Localization.Get("Car_Show_Buy");
			button[0].SetActive(true);
			button[1].SetActive(false);
			button[2].SetActive(false);
		}
	}
		
	//点击购买飞机
	public void BuyCar()
	{
		// Gold worth maps to gold and any other type to jewels. The callback acts only on a
		// successful payment: it records the purchase, refreshes the selection list, redraws this
		// panel so it offers an upgrade, and plays the unlock animation.
		BasePrice price = BasePrice.Create((worth.type == WorthType.Gold ? PriceType.Gold : PriceType.Jewel), worth.count);
		ExpendMgr.instance.Buy("Car", price, (success) => {
			if (success) {
				int carIndex = CarManager.Instance.ShowCarIndex;
				CarManager.Instance.BuyCar(carIndex);
				uiSelectCarModels.ReFreshCheck();

				Show();

				uiSelectCarModels.playUnlockAniamtion(carIndex);
			}
		}, false);
	}
	
	//点击升级飞机
	public void UpperCar()
	{
		BasePrice price = BasePrice.Create((worth.type == WorthType.Gold ? PriceType.Gold : PriceType.Jewel), worth.count);
		ExpendMgr.instance.Buy("Car", price, (success) => {
			if (success) {
				//消费
				int carIndex = CarManager.Instance.ShowCarIndex;
				CarManager.Instance.CarLevUp(carIndex);
				
				Show();
				PlayLevelUp();
			}
		}, false);
	}

	private void PlayLevelUp ()
	{
		transform.GetComponent<UILevelUpAnimaion>().playLevelUpAnimation ();
	}
}
