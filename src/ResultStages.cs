/*
 * Runs the end-of-stage result panel. refresh queues rolling score and gold counters one after
 * another on a ScheduleObject, which Update advances with RealTime.deltaTime. It also shows the
 * stage name, starts the star reveal, and grants component prizes when at least three stars are
 * earned. OnEnable places the current role's skin model under rolePos on the NGUI layer, and
 * OnDisable destroys it. The two button handlers forward to the parent ResultWindow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ResultStages : MonoBehaviour
{
    // 本局结算里的角色的显示处
    public GameObject rolePos;
    /// <summary>
    /// Model object set up by OnEnable and destroyed by OnDisable, so there is one per activation.
    /// </summary>
    private GameObject role;

    [SerializeField]
    private AudioSource audioSource;

    // 本局积分
    [SerializeField, Header("本局积分")]
    private LabRollEffect scoreEff;
    // 本局金币
    [SerializeField, Header("本局金币")]
    private LabRollEffect GoldEff;
    // 第几关
    [SerializeField, Header("第几关")]
    private UILabel label_stage;

    // 奖励的组件或道具
    [SerializeField, Header("奖励整体")]
    private GameObject awardGo;
    [SerializeField, Header("奖励数字")]
    private List<UILabel> label_awards;
    [SerializeField, Header("奖励图片")]
    private List<UISprite> sprite_awards;
    [SerializeField, Header("星星")]
    private List<GameObject> sprite_stars;

    [SerializeField, Header("全局延迟")]
    private float delayTime = 1.0f;

    /// <summary>
    /// Holds the delayed label actions queued by refresh. They only fire when Update ticks it, so
    /// nothing runs while this component is disabled.
    /// </summary>
    private ScheduleObject msch = ScheduleObject.Create();

    void Start()
    {
    }

    public void refresh(int gold, int curScore)
    {
        SceneStageMissionItem[] arr = SceneStageMissionItem.CurrentSceneMissions;

        // Local copy, so every refresh starts from the same base delay. SetUpLabRoll advances it
        // by ref, so the gold roll waits for the score roll. For example, with base 1.0, score
        // delay 0.5 and duration 2, the score roll starts at 1.5 and the gold roll at 3.5 plus the
        // gold delay.
        float delayTime = this.delayTime;

        // 本局积分
        if (curScore > 0)
        {
            // 一段时间后再赋值
            SetUpLabRoll(scoreEff, curScore, ref delayTime);
        }
        else
        {
            // A zero or negative score does not advance delayTime, so the gold step is scheduled
            // at the same moment.
            msch.AddSchedule(delayTime, delegate()
            {
                scoreEff.label.text = "0";
            });
        }
        

        // 本局金币
        if (gold > 0)
        {
            // 一段时间后再赋值
            SetUpLabRoll(GoldEff, gold, ref delayTime);
        }
        else
        {
            msch.AddSchedule(delayTime, delegate()
            {
                GoldEff.label.text = "0";
            });
        }
        

        // Stage data comes from prepareStageIndex, which supplies both the displayed name and the
        // star prize list.
        StageInfo info = StageManager.Instance.GetStageInfo(StageManager.Instance.prepareStageIndex);
        List<StageInfo.StarPrizes> prizesList = info.listStarPrizes;
        label_stage.text = info.name;

        int starNum = SceneStageMissionItem.currentStageStarInfo().GetStarNum();

        // Stars are only animated when IsEnterNextStage is set; otherwise they keep their scene
        // state.
        if (StageManager.Instance.IsEnterNextStage)
        {
            StartCoroutine(xingxing(starNum));
        }

        // Prizes are given only for three or more stars while IsSuccessStage is false, and
        // IsAwardStage is then set. Labels are mapped as Wood 0, Iron 1, Stone 2, Rope 3.
        if (starNum >= 3 && !StageManager.Instance.IsSuccessStage)
        {
            awardGo.SetActive(true);
            StageManager.Instance.IsAwardStage = true;

            foreach (StageInfo.StarPrizes item in prizesList)
            {
                if (item.prizesType == ComponentMgr.ComponentType.Iron)
                {
                    label_awards[1].text = "X"+item.prizesCount.ToString();
                }
                if (item.prizesType == ComponentMgr.ComponentType.Rope)
                {
                    label_awards[3].text = "X"+item.prizesCount.ToString();
                }
                if (item.prizesType == ComponentMgr.ComponentType.Stone)
                {
                    label_awards[2].text = "X"+item.prizesCount.ToString();
                }
                if (item.prizesType == ComponentMgr.ComponentType.Wood)
                {
                    label_awards[0].text = "X"+item.prizesCount.ToString();
                }
                // Every prize entry is added to ComponentMgr, including types that have no label.
                ComponentMgr.Instance.AddComponent(item.prizesType, item.prizesCount);
            }
        }
        else awardGo.SetActive(false);
    }

    void OnEnable()
    {
        // Looks up the equipped skin for the current role index, then the matching reloading info,
        // whose prefabName selects the model.
        int skin = ReloadingSys.Instance.getCurReload(CurPlayerData.Instance.avatar.mId.iRoleIndex);

        Debugger.Log("skin:" + skin + ", RoleIndex:" + CurPlayerData.Instance.avatar.mId.iRoleIndex);
        ReloadingInfo info = ReloadingSys.Instance.getReInfo(CurPlayerData.Instance.avatar.mId.iRoleIndex, skin);

        role = SceneGen.Instance.reloadingList.GetReloadingPrefab(info.prefabName);
        role.transform.parent = rolePos.transform;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Fixed uniform scale that fits the model into the panel.
        role.transform.localScale = new Vector3(0.564f, 0.564f, 0.564f);

        // GetComponentsInChildren includes the root, so the whole model ends up on the NGUI layer.
        foreach (Transform child in role.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = LayerMask.NameToLayer("NGUI");
        }
        role.layer = LayerMask.NameToLayer("NGUI");

        // The model must have an Animation component with an "Idle" clip.
        role.GetComponent<Animation>().Play("Idle");
    }

    void OnDisable()
    {
        if(role)
        {
            Destroy(role);
        }
    }

    /// <summary>
    /// Asks the enclosing ResultWindow to retry; does nothing when there is no ResultWindow above
    /// this object.
    /// </summary>
    public void HandleOnContinue()
    {
        ResultWindow ui = this.GetComponentInParent<ResultWindow>();
        if(ui == null)
        {
            return;
        }

        ui.HandleOnTryAgain();
    }

    /// <summary>
    /// Hands control to the enclosing ResultWindow's handleOnContinue_Stage, or does nothing
    /// without one.
    /// </summary>
    public void HandleOnMain()
    {
        ResultWindow ui = this.GetComponentInParent<ResultWindow>();
        if (ui == null)
        {
            return;
        }

        ui.handleOnContinue_Stage();
    }

    /// <summary>
    /// Reveals stars at 1.5, 1.9, 2.3 and 2.7 seconds of scaled time. Three stars also turn on a
    /// fourth object, so sprite_stars needs at least four entries.
    /// </summary>
    IEnumerator xingxing(int num)
    {
        yield return new WaitForSeconds(1.5f);
        if (num >= 1)
        {
            sprite_stars[0].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.4f);
        if (num >= 2)
        {
            sprite_stars[1].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.4f);
        if (num >= 3)
        {
            sprite_stars[2].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.4f);
        if (num >= 3)
        {
            sprite_stars[3].gameObject.SetActive(true);
        }
    }

    void Update()
    {
        msch.Update(RealTime.deltaTime);
    }

    /// <summary>
    /// Adds the effect's delay before the roll, schedules BeginRoll at that time with the shared
    /// audio source, then adds the duration so the caller's next step starts after the roll ends.
    /// </summary>
    private void SetUpLabRoll(LabRollEffect eff, int toNumber, ref float delayTime)
    {
        delayTime += eff.delay;

        msch.AddSchedule(delayTime, delegate()
        {
            eff.BeginRoll(toNumber, audioSource);
        });

        delayTime += eff.duration;
    }
}
