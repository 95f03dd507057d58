/*
 * Runs a lottery wheel window in Unity. Start lays sixteen prize slots around a loop through four
 * corner transforms, adds up to five prize intro cards and parks the marquee highlight on slot 0.
 * LotteryStart pays for a draw with the cost Refresh chose, then the StartMarquee coroutine picks
 * a slot by weighted chance and steps the marquee several laps, slowing down, until it lands
 * there. GetGoods grants the landed prize, turning some duplicates into half their worth, and its
 * award popup can chain more draws. The Lotterying flag blocks a second draw while one is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILotteryWindows : MonoBehaviour {
	public AudioClip turnAudio;
	public AudioClip endAudio;
	public UITexture bg;
	public Transform[] goodsTransform;
	public GameObject goodsPrefab;
	public MarqueeAnim marquee;
	public UILabel integralLabel;
	public GameObject goodsIntroPrefab;
	
	private LotteryCost curLotteryCost;
	private List<LotteryGoods> goodsList;
	private LotteryGoodsConfig goodsConfig;
	private int curSelectIndex;
	private bool Lotterying;
	
	// Use this for initialization
	void Start () {
		goodsConfig=Global.Instance.configList.lotteryGoodsConfig;
		bg.keepAspectRatio=UIWidget.AspectRatioSource.Free;
		// Free aspect lets the background stretch to the panel's exact width and height.
		bg.SetDimensions((int)gameObject.GetComponent<UIPanel>().width,(int)gameObject.GetComponent<UIPanel>().height);
		initGoods();
		InitGoodIntro();
		marquee.transform.localPosition= goodsTransform[0].localPosition;
		marquee.SetRun(true);
		Refresh();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void handOnBack()
	{
		Destroy(gameObject);
		UIWindowMount.ChangeWindow(UIWindowId.Home,null);
	}
	
	public void LotteryStart()
	{
		// Ignores presses while a marquee coroutine is still running.
		if(Lotterying)
			return;
		
		if(CheckLottery())
		{
			StartCoroutine(StartMarquee());
			
		}
		else
			UITipMount.ShowTextTip(Localization.Get("JewLess"));
		
		// Re-chooses the payment source, because this draw may have used up the current one.
		Refresh();
	}
	
	private void initGoods()
	{
		if(goodsList==null)goodsList=new List<LotteryGoods>();
		
		goodsList.Clear();
		// Each side i splits the edge from corner i to corner (i+1)%4 into four steps, with j=0 on
		// the corner itself; for example i=1, j=2 puts slot 6 halfway between corners 1 and 2.
		for(int i=0;i<4;i++)
		{
			for(int j=0;j<4;j++)
			{
				Vector3 v=(goodsTransform[(i+1)%4].localPosition-goodsTransform[i].localPosition)/4;
				GameObject go = (GameObject)GameObject.Instantiate(goodsPrefab);
				go.transform.parent=goodsTransform[0].parent;
				go.transform.localPosition=goodsTransform[i].localPosition+v*j;
				go.transform.localScale=Vector3.one;
				go.gameObject.name="goods"+(i*4+j);
				go.GetComponent<LotteryGoods>().init(goodsConfig.GetGoodsInfo(i*4+j),i*4+j);
				goodsList.Add(go.GetComponent<LotteryGoods>());
			}
		}
		// The template is hidden once its sixteen clones exist.
		goodsPrefab.SetActive(false);
	}

	private IEnumerator StartMarquee(int Count = 1)
	{
		Lotterying=true;

		int goodsIndex=curSelectIndex;
		float curTime=0;
		float countTime=0;
		// Weighted pick: the cumulative Prob values are compared to a roll of 0–99. With probs 10
		// and 30, a roll of 25 picks slot 1. If the sum never exceeds the roll, slot 0 stays
		// chosen.
		int randomIndex=Random.Range(0, 100); 
		int probCount=0;
		int selectIndex=0;
		for(int i=0;i<goodsList.Count;i++)
		{
			probCount+=goodsList[i].goodsInfo.Prob;
			if(randomIndex<probCount)
			{
				selectIndex=i;
				break;
			}
		}
		// Turns the target slot into a step count from the current slot: 2 or 3 laps plus one
		// more, minus curSelectIndex. For cur=5, target=3 and 2 laps, 3+32+16-5=46 steps, and
		// (5+46)%16=3.
		selectIndex+=Random.Range(2,4)*16+16-curSelectIndex;
		
		// Each step takes 0.05 of countTime; the extra 0.02 keeps the final step count from
		// rounding down, so 46 steps give 2.32.
		float timeMax=selectIndex*0.05f+0.02f;
		while(countTime<timeMax&&curTime<Mathf.PI)
		{
			yield return new WaitForSeconds(0.03f);
			curTime+=Time.deltaTime;
			// Sine easing: countTime reaches timeMax as curTime nears π, so the steps bunch early
			// and slow toward the end.
			countTime=timeMax*Mathf.Sin(curTime/2);
			int curIndex=(int)(countTime/0.05f)+curSelectIndex;
			if(goodsIndex!=curIndex)
			{
				goodsIndex=curIndex;
				marquee.transform.localPosition=goodsList[goodsIndex%goodsList.Count].transform.localPosition;
				
				SoundMgr.Instance.playEffect(turnAudio, 1.0f);
			}
		}
		SoundMgr.Instance.playEffect(endAudio, 1.0f);
		marquee.SetRun(false);
		// The landing slot becomes the start point for the next draw.
		curSelectIndex=goodsIndex%goodsList.Count;
		LotteryGoodsInfo info=goodsList[curSelectIndex].goodsInfo;
		// Count is the number of draws left; the default of 1 becomes 0, so no further draw is
		// chained.
		GetGoods(info, --Count);
		
		Lotterying=false;
		
		Refresh();
	}

	private void GetGoods(LotteryGoodsInfo info, int count)
	{
		BaseItem item = null;
		switch(info.type)
		{
		case GoodsType.Role:
			item=BaseItem.Create(ItemType.RoleData, info.id, 1);
			
			RoleData data = RoleData.Create(info.id);
			if(data.roleType == Role.Type.Avatar)
			{
				uint uid = RoleManager.Instance.GetAvatarUidByIndex(info.id);
				// A uid of 0 means the avatar is not owned. An owned one instead pays out half its
				// gold unlock cost as prop 1, or else half its price as prop 402.
				if(uid == 0)
				{
					RoleManager.Instance.OnAvatarPurchased(data.id);
				}
				else
				{
					UITipMount.ShowTextTip(Localization.Get("Lottery_Integral_Tip"));
					
					if (data.UnlockGold > 0) {
						BaseItem.Create (ItemType.Prop, 1, data.UnlockGold / 2);
						PropManager.Instance.OnBuyProp (1, data.UnlockGold / 2);
					} else if (data.unLockPrice > 0) {
						BaseItem.Create (ItemType.Prop, 402, data.unLockPrice / 2);
						PropManager.Instance.OnBuyProp (402, data.unLockPrice / 2);
					}
				}
			}
			break;
			
		case GoodsType.Prop:
			item=BaseItem.Create(ItemType.Prop, info.id, info.count);
			
			PropManager.Instance.OnBuyProp(info.id, info.count);
			break;
			
		case GoodsType.Pet:
			item=BaseItem.Create(ItemType.Pet, info.id, info.count);
			// A duplicate pet is replaced by half its worth, and item is swapped so the popup
			// shows that payout.
			if(PetManager.Instance.isOwnPet(info.id, 1) == false)
			{
				PetManager.Instance.BuyPet(info.id);
			}
			else
			{
				UITipMount.ShowTextTip(Localization.Get("Lottery_Integral_Tip"));
				PetInfo pet=PetManager.Instance.getPetInfo(info.id, 1);
				item=BaseItem.Create(ItemType.Prop, (int)pet.worth.type, pet.worth.count/2);
				
				PropManager.Instance.OnBuyProp((int)pet.worth.type, pet.worth.count/2);
			}
			break;
			
		case GoodsType.Skin:
			item=BaseItem.Create(ItemType.Skin, info.id, info.count);
			// The skin group is the id divided by 1000, so id 3005 falls in group 3.
			if(ReloadingSys.Instance.isOwnReloading(info.id/1000, info.id) == false)
			{
				ReloadingSys.Instance.buyReloading(info.id/1000, info.id);
			}
			else
			{
				UITipMount.ShowTextTip(Localization.Get("Lottery_Integral_Tip"));
				ReloadingInfo re=ReloadingSys.Instance.getReInfo(info.id/1000, info.id);
				item=BaseItem.Create(ItemType.Prop, (int)re.worth.type, re.worth.count/2);
				
				PropManager.Instance.OnBuyProp((int)re.worth.type, re.worth.count/2);
			}
			break;
		}
		// The next chained draw starts only after the award popup's callback runs.
		AwardInfo.ShowAward(item, () =>
		                    {
			if(count > 0)
			{
				StartCoroutine(StartMarquee(count));
			}
		});
	}
	
	private void Refresh()
	{
		// The payment source is chosen in priority order: ticket, then 5 integral, then 5000
		// coins, then 1 jewel.
		curLotteryCost=LotteryCost.NotEnough;
		if(RaffleTicketMgr.Instance.Ticket>0)
		{
			curLotteryCost=LotteryCost.Ticket;
		}
		else if(IntegralMgr.Instance.integral>=5)
		{
			curLotteryCost=LotteryCost.Integral;
		}
		else if(GoldMgr.Instance.coin>=5000)
		{
			curLotteryCost=LotteryCost.Gold;
		}
		else if(JewelMgr.Instance.jewel>=1)
		{
			curLotteryCost=LotteryCost.Lotus;
		}
		
		integralLabel.text=IntegralMgr.Instance.integral.ToString();
	}
	
	private bool CheckLottery()
	{
		bool result=false;
		// Spends the amount Refresh chose; NotEnough or a failed spend returns false, and no draw
		// starts.
		switch(curLotteryCost)
		{
		case LotteryCost.Lotus:
			result=JewelMgr.Instance.SpendJewel(1);
			break;
		case LotteryCost.Gold:
			result=GoldMgr.Instance.SpendCoins(5000);
			break;
			
		case LotteryCost.Integral:
			result=IntegralMgr.Instance.SpendIntegral(5);
			break;
		case LotteryCost.Ticket:
			result=RaffleTicketMgr.Instance.SpendTicket(1);
			break;
		case LotteryCost.NotEnough:
			break;
		}
		
		return result;
	}

	private void InitGoodIntro()
	{
		int List_idx = 0;
		List<GoodsType> Remove_list=new List<GoodsType>();
		for(int i=0;i<goodsConfig.GetGoodsInfoCount();i++)
		{
			LotteryGoodsInfo info=goodsConfig.GetGoodsInfo(i);
			// "-1" marks a slot with no intro. At most five cards are made, placed 126 units apart
			// from the template's origin.
			if(info.goodIntro != "-1" && List_idx < 5)
			{
				GameObject goods = GameObject.Instantiate(goodsIntroPrefab) as GameObject;
				goods.transform.parent=this.goodsIntroPrefab.transform.parent;
				goods.transform.localPosition = Vector3.right * List_idx * 126;
				goods.transform.localScale=Vector3.one;
				
				GoodIntro goodIntro = goods.GetComponent<GoodIntro>();
				goodIntro.Init(info);
				List_idx++;
			}
		}
		// The template is destroyed once the cards have been cloned from it.
		Destroy(goodsIntroPrefab);
	}
	
}
