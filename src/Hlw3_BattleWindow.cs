/*
 * Shows a battle-entry window with the player's current role model, the win counts, and fixed
 * entry prices and rewards for a gold match and a jewel match. It swaps the window for a match
 * sub-view once an entry is paid. OnEnable spawns the role model, fills the labels through
 * InitData and returns to the lobby state with ExitMatch. The two match handlers charge the price
 * through ExpendMgr and, only on success, write the reward settings into AIInfo.curAIInfo before
 * EnterMatch. While no match is entered, Update polls AIInfo.lastAIInfo for a pending last-battle
 * result and shows it over the window.
 */
using UnityEngine;

public class Hlw3_BattleWindow : UIDisplayBase {
    /// <summary>
    /// Set in Awake to the instance awakened last, so other code can reach the window without a
    /// reference.
    /// </summary>
    public static Hlw3_BattleWindow Instance;

    /// <summary>
    /// Lobby objects that SetHideOrShow turns off while the match sub-view is shown and on again
    /// through ExitMatch.
    /// </summary>
    [SerializeField]
    private GameObject[] hide_gos;


    public GameObject rolePos;
    /// <summary>
    /// Spawned under rolePos on each OnEnable and destroyed in OnDisable, so it exists only while
    /// the window is enabled.
    /// </summary>
    private GameObject role;

    [SerializeField]
    private GameObject subBattleMatchPrefab;
    /// <summary>
    /// Created on the first EnterMatch and reused afterwards; SetHideOrShow always sets it to the
    /// opposite state of hide_gos.
    /// </summary>
    protected GameObject subBattleMatch;

    [SerializeField, Header("金币场胜利场数")]
    private UILabel label_gold_S_num;
    [SerializeField, Header("钻石场胜利场数")]
    private UILabel label_jewel_S_num;
    [SerializeField]
    private UILabel label_gold_price;
    [SerializeField]
    private UILabel label_gold_award_mix;
    [SerializeField]
    private UISprite sprite_gold_mix;
    [SerializeField]
    private UILabel label_gold_award_gold;
    [SerializeField]
    private UILabel label_jewel_price;
    [SerializeField]
    private UILabel label_jewel_award_gold;
    [SerializeField]
    private UILabel label_jewel_award_jewel;



    /// <summary>
    /// Entry prices, set by InitData on each enable and passed to BasePrice.Create by the matching
    /// handler.
    /// </summary>
    private int gold_price;
    private int jewel_price;

    /// <summary>
    /// Reward counts shown on the labels; the gold counts are also copied into AIInfo.curAIInfo
    /// when a match is bought.
    /// </summary>
    private int gold_award_gold_count;
    private int gold_award_mix_count;

    private int jewel_award_gold_count;
    private int jewel_award_jewel_count;


    /// <summary>
    /// True from EnterMatch until ExitMatch; while true, Update skips the check for a pending
    /// last-battle result.
    /// </summary>
    private bool isEnterMatch = false;


    /// <summary>
    /// Objects hidden while the last-battle result view is open.
    /// </summary>
    [SerializeField]
    private GameObject[] hideForResultGO;
    [SerializeField]
    private GameObject subBattleResultLastPrefab;
    protected GameObject subBattleResultLast;

    void Awake()
    {
        Instance = this;
    }

    void Start () {
	
	}
	
	void Update () {
        if (!isEnterMatch)
        {
            UpdateBattleResultLast();

        }

    }

    private void UpdateBattleResultLast()
    {
        // The state is reset to None before showing, so the result opens once even though this
        // check runs every frame.
        if (AIInfo.lastAIInfo.BattleResultStateLast == LastAIInfo.WaitResultState.WaitShow)
        {
            AIInfo.lastAIInfo.BattleResultStateLast = LastAIInfo.WaitResultState.None;
            ShowBattleResultLast();
        }
    }

    private void ShowBattleResultLast()
    {

        // The hidden objects come back only through a call to SetVisible, which is handed to the
        // result view through refresh.
        SetVisible(false);
        subBattleResultLast = Instantiate(subBattleResultLastPrefab) as GameObject;
        CommonFunctions.ResetTransform(subBattleResultLast.transform, transform);
        subBattleResultLast.GetComponent<ResultBattleLast>().refresh(SetVisible);
    }

    /// <summary>
    /// The parameter defaults to true, so a call without arguments shows the objects again.
    /// </summary>
    public void SetVisible(bool flag=true)
    {
        foreach (var item in hideForResultGO)
        {
            item.SetActive(flag);
        }
    }


    void OnEnable()
    {

        // The skin chosen for the avatar's role index, together with that index, selects the
        // ReloadingInfo whose prefabName names the model to spawn.
        int skin = ReloadingSys.Instance.getCurReload(CurPlayerData.Instance.avatar.mId.iRoleIndex);
        Debugger.Log("skin:" + skin + ", RoleIndex:" + CurPlayerData.Instance.avatar.mId.iRoleIndex);
        ReloadingInfo info = ReloadingSys.Instance.getReInfo(CurPlayerData.Instance.avatar.mId.iRoleIndex, skin);

        role = SceneGen.Instance.reloadingList.GetReloadingPrefab(info.prefabName);
        // Re-parented under rolePos with local position and rotation reset and a uniform 0.7
        // scale.
        role.transform.parent = rolePos.transform;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.Euler(Vector3.zero);
        role.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        // GetComponentsInChildren includes the root transform, so every part of the model is put
        // on the NGUI layer.
        foreach (Transform child in role.GetComponentsInChildren<Transform>()) {
            child.gameObject.layer = LayerMask.NameToLayer("NGUI");
        }

        role.layer = LayerMask.NameToLayer("NGUI");

        role.GetComponent<Animation>().Play("Idle");

        // InitData runs before ExitMatch, so each enable shows fresh labels in the lobby state,
        // even if the window was left during a match.
        InitData();

        ExitMatch();
    }

    private void InitData()
    {
        label_gold_S_num.text = StageManager.Instance.BattleGoldSuccessCount.ToString() + Localization.Get("Victory");
        label_jewel_S_num.text = StageManager.Instance.BattleJewelSuccessCount.ToString() + Localization.Get("Victory");

        // Prices and rewards are constants reset on each enable: the gold match costs 1000 gold
        // and pays 2500 gold plus 5 components; the jewel match costs 1 jewel and pays 4000 gold
        // plus 2 jewels.
        gold_price = 1000;
        jewel_price = 1;

        gold_award_gold_count = 2500;
        gold_award_mix_count = 5;

        jewel_award_gold_count = 4000;
        jewel_award_jewel_count = 2;

        // The component type is drawn on each enable, and its sprite is shown before any purchase;
        // ComponentCount is set to 5 at the same time.
        ComponentMgr.ComponentType cType = AIInfo.curAIInfo.RrandomComType(); //随机奖励一个部件
        sprite_gold_mix.spriteName = ComponentMgr.Instance.GetSpriteNameByType(cType);
        sprite_gold_mix.MakePixelPerfect();

        AIInfo.curAIInfo.ComponentCount = gold_award_mix_count;

        // The localized Battle_Enter text is used as a format string, with the price as its
        // argument.
        label_gold_price.text = string.Format(Localization.Get("Battle_Enter"), gold_price);
        label_jewel_price.text = string.Format(Localization.Get("Battle_Enter"), jewel_price);

        label_gold_award_gold.text = gold_award_gold_count.ToString();
        label_jewel_award_gold.text = jewel_award_gold_count.ToString();

        label_gold_award_mix.text = gold_award_mix_count.ToString();
        label_jewel_award_jewel.text = jewel_award_jewel_count.ToString();

    }

    void OnDisable()
    {
        // Destroying the model here lets the next OnEnable spawn a fresh one instead of leaving a
        // second copy under rolePos.
        if (role)
        {
            Destroy(role);
        }
    }


    public void HanleOnMatchGold()
    {
        // EnterMatch runs only inside the callback and only on success, so a failed purchase
        // leaves the window unchanged.
        BasePrice price = BasePrice.Create(PriceType.Gold, gold_price);
        ExpendMgr.instance.Buy("EnterMatch", price, (bool success) =>
        {
            if (success)
            {
                AIInfo.curAIInfo.IsGoldPlace = true;
                AIInfo.curAIInfo.BattleGoldCount = gold_award_gold_count;
                EnterMatch();
            }
        }, false);
    }

    public void HanleOnMatchJewel()
    {
        BasePrice price = BasePrice.Create(PriceType.Jewel, jewel_price);
        ExpendMgr.instance.Buy("EnterMatch", price, (bool success) =>
        {
            if (success)
            {
                // A jewel match sets both the gold reward (4000) and the jewel reward (2).
                AIInfo.curAIInfo.IsGoldPlace = false;
                AIInfo.curAIInfo.BattleGoldCount = jewel_award_gold_count;
                AIInfo.curAIInfo.BattleJewlCount = jewel_award_jewel_count;

                EnterMatch();
            }
        }, false);
    }

    private void EnterMatch()
    {
        isEnterMatch = true;

        // The sub-view is instantiated once, placed at the window origin with unit scale, and
        // reused on later entries.
        if (subBattleMatch == null)
        {
            subBattleMatch = Instantiate(subBattleMatchPrefab) as GameObject;
            subBattleMatch.transform.parent = transform;
            subBattleMatch.transform.localPosition = Vector3.zero;
            subBattleMatch.transform.localScale = Vector3.one;
        }

        SetHideOrShow(false);
    }


    /// <summary>
    /// True restores the lobby; false hides it and shows the sub-view. The null check covers the
    /// time before the first EnterMatch creates the sub-view.
    /// </summary>
    private void SetHideOrShow(bool flag)
    {
        foreach (var item in hide_gos)
        {
            item.SetActive(flag);
        }

        if (subBattleMatch)
        {
            subBattleMatch.SetActive(!flag);
        }
    }

    /// <summary>
    /// Also called at the end of every OnEnable.
    /// </summary>
    public void ExitMatch()
    {
        isEnterMatch = false;
        SetHideOrShow(true);
    }

    /// <summary>
    /// Back to the home window.
    /// </summary>
    public void handleOnBack()
    {
        UIWindowMount.ChangeWindow(UIWindowId.Home, null);
    }

    /// <summary>
    /// Requires role, which exists only while the window is enabled.
    /// </summary>
    public void SetRolePosAndScale(Vector3 pos, Vector3 scale)
    {
        role.transform.localPosition = pos;
        role.transform.localScale = scale;
    }

}
