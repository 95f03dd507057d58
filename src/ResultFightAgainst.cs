/*
 * Shows the immediate result of a fight against an AI opponent and credits the rewards. refresh
 * stores the gold and score in AIInfo.curAIInfo and picks one of three outcomes. It is a win when
 * the score reaches AIScore and the AI's HP is 0 or less, a wait when the score reaches AIScore
 * but the AI still has HP, and a loss otherwise. On a win a pre-success panel is shown first, and
 * HandleOnS_Before then reveals the success panel with fireworks. A wait saves curAIInfo into
 * lastAIInfo, or into tmpAIInfo if lastAIInfo is occupied, for ResultBattleLast to resolve later.
 */
using UnityEngine;
using ClockStone;

public class ResultFightAgainst : MonoBehaviour
{
    public GameObject rolePos;
    GameObject role;

    [SerializeField]
    GameObject s_beforeGO;

    [SerializeField]
    GameObject sGO;

    [SerializeField]
    GameObject fGO;

    [SerializeField]
    GameObject waitGO;


    [SerializeField]
    GameObject lihuaGO;

    // S
    public UILabel label_Score_S;
    public UILabel label_Gold_S;
    public UILabel label_Mix_S;
    public UISprite sprite_mix_S;

    public UILabel label_jewel_S;
    public UISprite sprite_jewel_S;

    public UILabel label_PlayerName_S;
    public UILabel label_PlayerScore_S;
    public UILabel label_AIName_S;
    public UILabel label_AIScore_S;
    public UISprite sprite_AIIcon_S;


    // F
    public UILabel label_Score_F;
    public UILabel label_Gold_F;
    public UILabel label_PlayerName_F;
    public UILabel label_PlayerScore_F;
    public UILabel label_AIName_F;
    public UILabel label_AIScore_F;
    public UISprite sprite_AIIcon_F;

    // W
    public UILabel label_Title_W;
    public UILabel label_Gold_W;
    public UILabel label_Mix_W;
    public UISprite sprite_mix_W;

    public UILabel label_jewel_W;
    public UISprite sprite_jewel_W;

    public UILabel label_PlayerName_W;
    public UILabel label_PlayerScore_W;
    public UILabel label_AIName_W;
    public UISprite sprite_AIIcon_W;



    // Use this for initialization
    void Start()
    {
    }

    public void refresh(int gold, int score)
    {
        // These values are stored so that a deferred record copied from curAIInfo carries them;
        // ResultBattleLast later reads ButtleGoldCollect and PlayerScore from lastAIInfo.
        AIInfo.curAIInfo.PlayerScore = score;
        AIInfo.curAIInfo.ButtleGoldCollect = gold;

        // This is true when the score meets or exceeds the AI's score, a tie included; with a
        // score of 1000 and an AIScore of 1000 it is true.
        bool isTimeOut = AIInfo.curAIInfo.AIScore <= score;
        // This is true while the AI has positive HP; together with the flag above it selects among
        // win, wait and loss.
        bool isHp_Ai = AIInfo.curAIInfo.Hp_AI > 0;

        bool isPlace = AIInfo.curAIInfo.IsGoldPlace;

        // Win case: for example, a score of 1200 against an AIScore of 1000 with Hp_AI at 0.
        if(isTimeOut && !isHp_Ai)
        {
            int mix = AIInfo.curAIInfo.ComponentCount;
            ComponentMgr.ComponentType type = AIInfo.curAIInfo.ComponentType;


            int gold_belong_ai = AIInfo.curAIInfo.BattleGoldCount;
            int jewel_belong_ai = AIInfo.curAIInfo.BattleJewlCount;

            // Only the pre-success panel is turned on; the success panel and fireworks wait for
            // HandleOnS_Before.
            s_beforeGO.SetActive(true);
            sGO.SetActive(false);
            fGO.SetActive(false);
            waitGO.SetActive(false);

            this.label_Score_S.text = string.Empty + score;

            this.label_PlayerScore_S.text = string.Empty + score;
            this.label_AIScore_S.text = string.Empty + AIInfo.curAIInfo.AIScore.ToString();
            this.sprite_AIIcon_S.spriteName = RoleData.Create(AIInfo.curAIInfo.ButtleAIIdx).picName;
            this.label_AIName_S.text = AIInfo.curAIInfo.ButtleAIName;

            this.label_Mix_S.text = mix.ToString();
            this.sprite_mix_S.spriteName = ComponentMgr.Instance.GetSpriteNameByType(type);
            this.sprite_mix_S.MakePixelPerfect();
            // The displayed gold is the collected gold plus the gold held by the AI, matching the
            // amount credited by AddCoins below.
            this.label_Gold_S.text = (gold + gold_belong_ai).ToString();
            this.label_jewel_S.text = (jewel_belong_ai).ToString();

            this.label_Mix_S.gameObject.SetActive(isPlace);
            this.sprite_mix_S.gameObject.SetActive(isPlace);
            this.label_jewel_S.gameObject.SetActive(!isPlace);
            this.sprite_jewel_S.gameObject.SetActive(!isPlace);

            // A gold place grants a component and bumps the gold success counter; otherwise the
            // AI's jewels are granted and the jewel counter is bumped.
            if (isPlace)
            {
                StageManager.Instance.BattleGoldSuccessCount++;
                AIInfo.curAIInfo.AddComponent();
            }
            else
            {
                StageManager.Instance.BattleJewelSuccessCount++;
                JewelMgr.Instance.AddJewel(jewel_belong_ai);
            }


            GoldMgr.Instance.AddCoins(gold + gold_belong_ai);
        }
        else if (isTimeOut && isHp_Ai == true)
        {
            int mix = AIInfo.curAIInfo.ComponentCount;
            ComponentMgr.ComponentType type = AIInfo.curAIInfo.ComponentType;


            int gold_belong_ai = AIInfo.curAIInfo.BattleGoldCount;
            int jewel_belong_ai = AIInfo.curAIInfo.BattleJewlCount;

            s_beforeGO.SetActive(false);
            waitGO.SetActive(true);
            sGO.SetActive(false);
            fGO.SetActive(false);
            // role is created by OnEnable, so this branch needs the window to be enabled before
            // refresh is called.
            role.SetActive(false);


            this.label_PlayerScore_W.text = string.Empty + score;
            this.sprite_AIIcon_W.spriteName = RoleData.Create(AIInfo.curAIInfo.ButtleAIIdx).picName;
            this.label_AIName_W.text = AIInfo.curAIInfo.ButtleAIName;

            this.label_Mix_W.text = mix.ToString();
            this.sprite_mix_W.spriteName = ComponentMgr.Instance.GetSpriteNameByType(type);
            this.sprite_mix_W.MakePixelPerfect();
            this.label_Gold_W.text = (gold_belong_ai).ToString();
            this.label_jewel_W.text = (jewel_belong_ai).ToString();

            this.label_Mix_W.gameObject.SetActive(isPlace);
            this.sprite_mix_W.gameObject.SetActive(isPlace);
            this.label_jewel_W.gameObject.SetActive(!isPlace);
            this.sprite_jewel_W.gameObject.SetActive(!isPlace);



            // The title uses a different localized format for each reward kind, each filled with a
            // fixed literal argument.
            if (isPlace)
            {
                this.label_Title_W.text = string.Format(Localization.Get("Battle_Title0"), 1000);
            }
            else
            {
                this.label_Title_W.text = string.Format(Localization.Get("Battle_Title1"), 1);
            }





            // There are two pending slots. lastAIInfo takes the record if it is free; otherwise it
            // goes to tmpAIInfo, and any record already in tmpAIInfo is overwritten.
            if (AIInfo.lastAIInfo.BattleResultStateLast == LastAIInfo.WaitResultState.None)
            {
				Debug.Log ("lastAIInfo fu zhi");
				// The copy and HpToTime must run before curAIInfo.Reset, because the copy is taken
				// from curAIInfo.
				AIInfo.lastAIInfo.SetLastAIInfo(AIInfo.curAIInfo);
				AIInfo.lastAIInfo.HpToTime();
				AIInfo.lastAIInfo.BattleResultStateLast = LastAIInfo.WaitResultState.WaitTime;
				AIInfo.curAIInfo.Reset();
			} else {
				Debug.Log ("tmpAIInfo fu zhi");
				AIInfo.tmpAIInfo.SetLastAIInfo(AIInfo.curAIInfo);
				AIInfo.tmpAIInfo.HpToTime();
				AIInfo.tmpAIInfo.BattleResultStateLast = LastAIInfo.WaitResultState.WaitTime;
				AIInfo.curAIInfo.Reset();
			}



        }
        else
        {
            // Loss case: only the collected gold is shown and credited, with nothing from the AI.
            s_beforeGO.SetActive(false);
            waitGO.SetActive(false);
            sGO.SetActive(false);
            fGO.SetActive(true);

            this.label_Score_F.text = string.Empty + score;
            this.label_Gold_F.text = string.Empty + gold;

            this.label_PlayerScore_F.text = string.Empty + score;


            this.label_AIScore_F.text = string.Empty + AIInfo.curAIInfo.AIScore.ToString();
            this.label_AIName_F.text = AIInfo.curAIInfo.ButtleAIName;
            this.sprite_AIIcon_F.spriteName = RoleData.Create(AIInfo.curAIInfo.ButtleAIIdx).picName;

            GoldMgr.Instance.AddCoins(gold);
        }
    }

    void OnEnable()
    {
        int skin = ReloadingSys.Instance.getCurReload(CurPlayerData.Instance.avatar.mId.iRoleIndex);
        Debugger.Log("skin:" + skin + ", RoleIndex:" + CurPlayerData.Instance.avatar.mId.iRoleIndex);

        ReloadingInfo rInfo = ReloadingSys.Instance.getReInfo(CurPlayerData.Instance.avatar.mId.iRoleIndex, skin);

        role = SceneGen.Instance.reloadingList.GetReloadingPrefab(rInfo.prefabName);
        role.transform.parent = rolePos.transform;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.Euler(Vector3.zero);
        role.transform.localScale = Vector3.one;
        foreach (var trans in role.GetComponentsInChildren<Transform>())
        {
            trans.gameObject.layer = LayerMask.NameToLayer("NGUI");
        }
        role.layer = LayerMask.NameToLayer("NGUI");
        role.GetComponent<Animation>().Play("Idle");
    }

    void OnDisable()
    {
        if (role)
        {
            GameObject.Destroy(role);
        }
    }


    public void HandleOnS_Before()
    {
        // This moves the win display from the pre-success panel to the success panel and starts
        // the fireworks.
        s_beforeGO.SetActive(false);
        sGO.SetActive(true);
        lihuaGO.SetActive(true);
    }

    public void HandleOnButtle()
    {
        // GetComponentInParent searches this object and its ancestors. Without a ResultWindow the
        // button does nothing.
        ResultWindow result = GetComponentInParent<ResultWindow>();
        if (result == null)
        {
            return;
        }
        result.HandleOnContinue_Buttle();
    }
}
