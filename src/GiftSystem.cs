using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;
using Random = UnityEngine.Random;
#if UNITY_IPHONE
using DataModel;
using RMS;
#endif

using NSGiftSystem;
using Mono.Xml;

public class GiftSystem : ISubModule,IOneByOne,IPurge,IUpdate
{
    private static GiftSystem s_instance;

    public static readonly string filePath = "Dynamic/packs.xml";

    public static readonly string fileName = "packs.xml";

    public Action<List<PackNode.Elem>, Action> ShowUI;
    private PackConfig mPackConfig;

    private PackRecord mRecord;

    private bool mEnable = false;

    private PackChecker mChecker = new PackChecker();

    void ISubModule.Init()
    {
    }

    void ISubModule.Start()
    {
        //大数据一定不启用
        if (CompileConfig.Instance.iapSDK == PaySDK.YDMM || CompileConfig.Instance.iapSDK == PaySDK.YDJD || CompileConfig.Instance.iapSDK == PaySDK.Unicom_Blend || CompileConfig.Instance.iapSDK == PaySDK.Telcom_Blend)
        {
            return;
        }

        LoadConfig();
        Debug.Log("handleOnDynamicUpdateFinish ");
        DynamicResources.OnFinish += handleOnDynamicUpdateFinish;
    }

    void IUpdate.Update() 
    {
    }

    void IPurge.PrePurge()
    {
        DynamicResources.OnFinish -= handleOnDynamicUpdateFinish;
        // A purged instance stops listening to the game nodes, and the next one takes over the
        // screen that shows the packs (bound once, by the UI control).
        Enable = false;
        s_instance = null;
        Instance.ShowUI = ShowUI;
    }

    void IPurge.Purge()
    {
    }

    public static GiftSystem Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GiftSystem();
            }
            return s_instance;
        }
    }

    public GiftSystem()
    {

    }


    public void LoadConfig()
    {
        try {
            DynamicResources.Load(fileName, (bool succ, WWW www) => {
                try {
                    if (!succ || !string.IsNullOrEmpty(www.error)) {
                        Debugger.LogError("load file error : " + filePath);
                        Enable = false;
                        return;
                    }

                    mPackConfig = ParsePackConfig(www.bytes);
                    Enable = true;
                }
                catch (Exception e) {
                    Debugger.LogError(e.Message);
                }
            });
        }
        catch (Exception e) {
            Debugger.LogError(e.Message);
        }
    }


    public static PackConfig ParsePackConfig(byte[] inBytes, bool test = false) 
    {
        SecurityParser sp = new SecurityParser();
        Debug.Log("ParsePackConfig");

        if (PlayerData.GetBool("GiftEncrypt", true))
        {
            byte[] xmlbytes = TextReadAndWrite.Decode(inBytes);
            sp.LoadXml(TextReadAndWrite.ConvertBytesToString(xmlbytes));
        }
        else
        {
            sp.LoadXml(TextReadAndWrite.ConvertBytesToString(inBytes));
        }
        return PackParse.Parse(sp.ToXml());
    }

    public PackChannel GetChannelConfig(string channel)
    {
        return mPackConfig.GetChannelConfig(channel);
    }

    public PackItem GetRealPackFromRandom(PackRandom pack)
    {
        return pack.GetRealPack(mChecker);
    }

    public bool Enable
    {
        get { return mEnable; }
        set
        {
            if (mEnable != value) 
            {
                mEnable = value;
                if (value)
                {
                    if (mRecord == null) 
                    {
                        mRecord = new PackRecord();
                        mRecord.ResetRecord(mPackConfig.GetChannelConfig(CompileConfig.Instance.customChannel).pack);
                    }
                    RegistNodeCB();
                }
                else 
                {
                    mRecord = null;
                    RemoveNodeCB();
                }
            }
        }
    }

    public override string ToString()
    {
        return PackToXml.ToXml(mPackConfig).ToString();
    }

    public void ShowPackDlg(GameNode node, string channel, Action onFinish = null)
    {
        var packNode = mPackConfig.GetPackNode(channel, node);
        List<PackNode.Elem> packList = IsValidNode(packNode);

		if (packList == null || packList.Count == 0 || ShowUI == null)
		{
			CommonFunctions.CallAction(onFinish);
			return;
		}
		CommonFunctions.CallAction<List<PackNode.Elem>, Action>(ShowUI, packList, onFinish);
    }

    public void BuyPack(PackItem pack, Action<bool, List<BaseItem>> onResult) 
    {
        string payType = AndroidUtil.Instance.getPayType(0);
        Debug.Log(payType);
		if (payType == "default" || payType == "ChangeUI" || payType=="WeChat")
		{
			Global.Instance.useWechatPay = payType;
		} else {
			Global.Instance.useWechatPay = "default";
		}

		Debug.Log(Global.Instance.useWechatPay);

        List<BaseItem> baseItems = null;
        ExpendMgr.instance.Buy(UmengItem.Pack, pack.price, (success)=>{
            if (success)
            {
                baseItems = CommonFunctions.DispatchAward(pack.items);
                if (!pack.repeat)
                {
                    mRecord.Record(pack.id);
                }
                UMengAPI.Pack_success(pack.name);
            }
            onResult(success, baseItems);
    }, false);
    }

    public bool HasRecord(IPackItem pack) 
    {
        return pack.repeat ? false : mRecord.HasRecord(pack.id);
    }

    public void RecordGift(PackItem pack) 
    {
        if (!pack.repeat)
        {
            mRecord.Record(pack.id);
        }
    }
	
	public int GetValidPackIndex(PackNode packNode, int index)
	{
		int result = -1;
		for (int i = index; i < packNode.packList.Count; i++)
		{
			PackNode.Elem elem = packNode[i];
			int record = mChecker.CheckPack(elem);
			if (record == 2) 
			{		
				return -1;
			}
			if (record == 1)
			{
				continue;
			}
			result = i;
		break;
        }
		return result;
	}
	
	
    private List<PackNode.Elem> IsValidNode(PackNode packNode)
    {
        if (packNode == null)
        {
            Debugger.Log("node has no config : " + packNode);
            return null;
        }

        int result = packNode.IsValidNode();
        //流程不再继续
        if (result != 0) 
        {
            return null;
        }

        if (!StageManager.Instance.HasStagePassedTrainingSection(SysConfig.Instance.IdMap_EndlessStageIndex))
        {
            if (packNode.node == GameNode.EnterGame || packNode.node == GameNode.StartFighting)
            {
                Debugger.Log("not finish endless");
                return null;
            }
        }

        List<PackNode.Elem> nodeList = new List<PackNode.Elem>();
        for (int i = 0; i < packNode.packList.Count; i++)
        {
            PackNode.Elem elem = packNode[i];
            int record = mChecker.CheckPack(elem);
            //流程不再继续
            if (record == 2) 
            {
                nodeList = null;
                break;
            }
            if (record == 1)
            {
                continue;
            }

            if (Random.Range(1, 100) <= elem.rate)
            {
                nodeList.Add(elem);
            }
            else 
            {
                Debugger.Log(string.Format("节点{0}，礼包{1}随机概率失败", packNode.node, elem.packId));
            }
        }

        return nodeList;
    }


    private void RegistNodeCB() 
    {
        GameNodeMessage.Instance.RegistBroadCast(GameNode.NewUser, HandleOnGameNode);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.EnterGame, HandleOnGameNode);
        GameNodeMessage.Instance.RegistOneByOne(GameNode.StartFighting, this);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.EndFighting, HandleOnGameNode);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.EnterShop, HandleOnGameNode);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.EndNewTrain, HandleOnGameNode);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.ExitGame, HandleOnGameNode);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.BackToMain, HandleOnGameNode);
    }

    private void RemoveNodeCB() 
    {
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.NewUser, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.EnterGame, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveOneByOne(GameNode.StartFighting, this);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.EndFighting, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.EnterShop, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.EndNewTrain, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.ExitGame, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.BackToMain, HandleOnGameNode);
    }

    private void HandleOnGameNode(GameNode node) 
    {
        if (!Enable)
        {
            Debugger.LogError("must sure the mEnable is true before regist GameNode");
            return;
        }

        ShowPackDlg(node, CompileConfig.Instance.customChannel, null);
    }

    void handleOnDynamicUpdateFinish(bool success)
    {
        if (success)
        {
            Clear();
            Debug.Log("LoadConfig");
            LoadConfig();
        }
    }

    private void Clear()
    {
        // Through Enable, so the node callbacks go with the old config and the reload registers
        // them once.
        Enable = false;
        mPackConfig = null;
    }

    public int priority
    {
        get
        {
            return 9;
        }
    }

    public void Execute(IteratorOneByOne it)
    {
        ShowPackDlg(GameNode.StartFighting, CompileConfig.Instance.customChannel, () =>
            {
                it.CallNext();
            });
    }
}
