/*
 * Shows the deferred result of a battle whose outcome was left waiting, and reads all its data
 * from AIInfo.lastAIInfo. refresh decides win or loss by comparing the player's score against a
 * threshold built from the AI's HP ratio, its score and a randomly chosen multiplier. It then
 * fills either the success panel or the failure panel and credits coins, plus a component or
 * jewels on a win. OnEnable spawns the player's current skin model under rolePos and OnDisable
 * destroys it. HandleOnButtle moves any queued tmpAIInfo into lastAIInfo, invokes the callback
 * stored by refresh with true, and destroys the window.
 */
using UnityEngine;
using System;
using ClockStone;

public class ResultBattleLast : MonoBehaviour
{
    public GameObject rolePos;
    GameObject role;

    [SerializeField]
    GameObject sGO;

    [SerializeField]
    GameObject fGO;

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

    [SerializeField]
    UILabel label_time;
    /// <summary>
    /// Set by refresh and invoked only by HandleOnButtle; it stays null if refresh was never
    /// called, and HandleOnButtle checks for that.
    /// </summary>
    Action<bool> callback = null;

    // Use this for initialization
    void Start()
    {
    }

    public void refresh(Action<bool> _callback)
    {
        callback = _callback;

        Debug.LogError("ResultBattleLast refresh() gold = " + AIInfo.lastAIInfo.ButtleGoldCollect);

        int gold = AIInfo.lastAIInfo.ButtleGoldCollect;
        int score = AIInfo.lastAIInfo.PlayerScore;

        // 掉落
        bool isSuccess = false;
        // The int overload of Range excludes its upper bound, so pro is 0..99: pro < 10 is a 10%
        // band, 10..19 is another 10% band, and the remaining 80% falls to the last branch.
        int pro = UnityEngine.Random.Range(0, 100);

        if (pro < 10)
        {
            // The threshold is the HP ratio times AIScore times 1.33, which makes this the hardest
            // band. For example, a ratio of 0.5 with AIScore 1000 gives 665, so a score of 700
            // wins.
            isSuccess = AIInfo.lastAIInfo.Hp_AI / AIInfo.MaxHp * 1.33f * AIInfo.lastAIInfo.AIScore <= score;
        }
        else if (pro < 20)
        {
            // In this easier band the multiplier is 0.66, so the same ratio of 0.5 and AIScore
            // 1000 give a threshold of 330.
            isSuccess = AIInfo.lastAIInfo.Hp_AI / AIInfo.MaxHp * 0.66f * AIInfo.lastAIInfo.AIScore <= score;
        }
        else
        {
            // In the default 80% band the multiplier is 1, so a ratio of 0.5 with AIScore 1000
            // needs a score of at least 500.
            isSuccess = AIInfo.lastAIInfo.Hp_AI / AIInfo.MaxHp * 1f * AIInfo.lastAIInfo.AIScore <= score;
        }

		// Selects the kind of reward: a component when true and jewels when false. It also decides
		// which of the two reward widget pairs are shown.
		bool isPlace = AIInfo.lastAIInfo.IsGoldPlace;

		if (isSuccess)
		{
			int mix = AIInfo.lastAIInfo.ComponentCount;
			ComponentMgr.ComponentType type = AIInfo.lastAIInfo.ComponentType;


			int gold_belong_ai = AIInfo.lastAIInfo.BattleGoldCount;
			int jewel_belong_ai = AIInfo.lastAIInfo.BattleJewlCount;

			// The fireworks object is only activated on success, never in the failure branch.
			lihuaGO.SetActive (true);

			sGO.SetActive(true);
			fGO.SetActive(false);

			this.label_Score_S.text = string.Empty + score;

			this.label_PlayerScore_S.text = string.Empty + score;
			this.label_AIScore_S.text = string.Empty + AIInfo.lastAIInfo.AIScore.ToString();
			this.sprite_AIIcon_S.spriteName = RoleData.Create(AIInfo.lastAIInfo.ButtleAIIdx).picName;
			this.label_AIName_S.text = AIInfo.lastAIInfo.ButtleAIName;

			this.label_Mix_S.text = mix.ToString();
			this.sprite_mix_S.spriteName = ComponentMgr.Instance.GetSpriteNameByType(type);
			this.sprite_mix_S.MakePixelPerfect ();
			// The displayed gold is the collected gold plus the gold held by the AI, the same sum
			// that AddCoins credits below.
			this.label_Gold_S.text = (gold + gold_belong_ai).ToString();
			this.label_jewel_S.text = (jewel_belong_ai).ToString();

			this.label_Mix_S.gameObject.SetActive(isPlace);
			this.sprite_mix_S.gameObject.SetActive(isPlace);
			this.label_jewel_S.gameObject.SetActive(!isPlace);
			this.sprite_jewel_S.gameObject.SetActive(!isPlace);

			// A gold-place win bumps the gold success counter and adds a component, while any
			// other win adds the AI's jewels; the two cases never overlap.
			if (isPlace) 
			{
				StageManager.Instance.BattleGoldSuccessCount++;
				AIInfo.lastAIInfo.AddComponent ();
			} else {
				StageManager.Instance.BattleJewelSuccessCount++;
				JewelMgr.Instance.AddJewel (jewel_belong_ai);
			}


			GoldMgr.Instance.AddCoins(gold + gold_belong_ai);
		}
		else
		{
			// On failure only the gold the player collected is shown and credited; the AI's gold
			// and jewels are not granted.
			sGO.SetActive(false);
			fGO.SetActive(true);

			this.label_Score_F.text = string.Empty + score;
			this.label_Gold_F.text = string.Empty + gold;

			this.label_PlayerScore_F.text = string.Empty + score;


			this.label_AIScore_F.text = string.Empty + AIInfo.lastAIInfo.AIScore.ToString();
			this.label_AIName_F.text = AIInfo.lastAIInfo.ButtleAIName;
			this.sprite_AIIcon_F.spriteName = RoleData.Create(AIInfo.lastAIInfo.ButtleAIIdx).picName;

			GoldMgr.Instance.AddCoins(gold);
		}

		DateTime time = AIInfo.lastAIInfo.Now;
		// The localized format string receives month, day, hour and minute as arguments 0 to 3,
		// all taken from the timestamp stored in lastAIInfo.Now.
		this.label_time.text = string.Format(Localization.Get("Battle_ResultLastTime"), time.Month, time.Day, time.Hour, time.Minute);
    }

    void OnEnable()
    {
        // Looks up the skin currently chosen for the player's role, then fetches its reloading
        // info to find the prefab name.
        int skin = ReloadingSys.Instance.getCurReload(CurPlayerData.Instance.avatar.mId.iRoleIndex);
        Debugger.Log("skin:" + skin + ", RoleIndex:" + CurPlayerData.Instance.avatar.mId.iRoleIndex);

        ReloadingInfo rInfo = ReloadingSys.Instance.getReInfo(CurPlayerData.Instance.avatar.mId.iRoleIndex, skin);

        // The model is parented under rolePos and its local transform is reset, so it sits exactly
        // at rolePos with no rotation and unit scale.
        role = SceneGen.Instance.reloadingList.GetReloadingPrefab(rInfo.prefabName);
        role.transform.parent = rolePos.transform;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.Euler(Vector3.zero);
        role.transform.localScale = Vector3.one;
        // Every child, the root included, is moved onto the NGUI layer so the UI camera renders
        // the model along with the window.
        foreach (var trans in role.GetComponentsInChildren<Transform>())
        {
            trans.gameObject.layer = LayerMask.NameToLayer("NGUI");
        }
        role.layer = LayerMask.NameToLayer("NGUI");
        // Requires the prefab to carry an Animation component with a clip named Idle.
        role.GetComponent<Animation>().Play("Idle");
    }

    void OnDisable()
    {
        // Unity's overloaded bool check also skips a model that has already been destroyed.
        if (role)
        {
            GameObject.Destroy(role);
        }
    }

    public void HandleOnButtle()
    {
		// If tmpAIInfo holds a second pending result, it is promoted into lastAIInfo and then
		// cleared, so that it becomes the next deferred battle to resolve.
		if (AIInfo.tmpAIInfo.BattleResultStateLast != LastAIInfo.WaitResultState.None) 
		{
			Debug.Log ("HandleOnButtle()  === ");
			AIInfo.lastAIInfo.SetLastAIInfo (AIInfo.tmpAIInfo);
			AIInfo.tmpAIInfo.Reset ();
		}

        if (callback != null)
        {
            callback(true);
        }
        // Destroying the window disables it, which runs OnDisable and destroys the spawned model.
        GameObject.Destroy(this.gameObject);
    }
}
