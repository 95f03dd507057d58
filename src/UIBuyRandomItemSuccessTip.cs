/*
 * Runs a tip that shows a 3D treasure box through a render texture, opens it when clicked, and
 * reveals each entry of the param list one after another, then offers continue, a ten-pull
 * purchase and the rewards list. A param arriving through NewUITip sets mParam and restarts at
 * State_Idle. A box click runs State_Animation, whose scheduled callbacks chain ShowItem,
 * State_AnimEnd and State_AnimFinish, looping through State_ContinueIdle until mIndex passes the
 * list end and then calling State_Finish. Every delay runs on one ScheduleObject ticked in Update,
 * and buying ten refills the shared list in place and restarts the cycle.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBuyRandomItemSuccessTip : UIDisplayBase
{
    public class Param
    {
        /// <summary>
        /// Same object the caller passed to Create: handleOnTens clears and refills it in place
        /// rather than replacing it.
        /// </summary>
        public List<TreasureContent> list;
        /// <summary>
        /// Read only in State_Finish, to decide whether the ten-pull button and its price appear.
        /// </summary>
        public bool showTens;
        public static Param Create(List<TreasureContent> l, bool show)
        {
            Param p = new Param();
            p.list = l;
            p.showTens = show;
            return p;
        }
    }

    [Header("Render Texture")]
    [SerializeField]
    private UITexture boxTex;

    [SerializeField]
    [Header("道具模型")]
    private DisplayProp3D prop;

    [SerializeField]
    [Header("3D宝箱")]
    private Treasure box;

    [SerializeField]
    [Header("几秒钟后，可点击宝箱")]
    private float delay_click;

    [SerializeField]
    [Header("几秒钟后，可点击领取")]
    private float delay_get;

    [SerializeField]
    [Header("宝箱开启几秒钟后，宝箱离开")]
    private float delay_boxLev = 0.5f;
    [SerializeField]
    [Header("宝箱开启几秒钟后，显示道具")]
    private float delay_showItem;

    [SerializeField]
    [Header("开启宝箱collider")]
    private BoxCollider openBox;

    [Header("点击继续collider")]
    [SerializeField]
    private BoxCollider continueCollider;

    [Header("获得道具提示")]
    [SerializeField]
    private UILabel strGet;

    [SerializeField]
    [Header("道具附加提示")]
    private UILabel strTip;

    [SerializeField]
    private GameObject render3D;

    [SerializeField]
    private UIButton boxContentDisplay;

    [SerializeField]
    private UIWidget openTip;

    [SerializeField]
    private UIWidget continueTip;

    [SerializeField]
    private AudioClip openAudio;

    [SerializeField]
    private AudioClip showItemAudio;

    [SerializeField]
    private GameObject openEffect;

    [SerializeField]
    private GameObject btnTens;

    [SerializeField]
    [Header("奖励清单按钮")]
    private GameObject btnItems;

    [SerializeField]
    private UIPrice tensPrice;

    private Param mParam;
    /// <summary>
    /// Needs mParam, which is set only in cb_ParamChange, so nothing may read this before a param
    /// has arrived.
    /// </summary>
    private List<TreasureContent> mList { get { return mParam.list; } }


    protected override void Init()
    {
        // Without a NewUITip nothing is wired: no render texture, no param listener, and the box
        // never enters its idle state.
        NewUITip tip = GetComponent<NewUITip>();
        if (tip == null) return;

        boxTex.mainTexture = RenderCamera.renderTexture;

		// Unparented and moved 100 units left, so OnDestroy has to destroy it explicitly; it is no
		// longer a child of this tip.
		render3D.transform.parent = null;
        render3D.transform.localPosition = Vector3.left * 100;
		render3D.transform.localScale = Vector3.one;

		tip.onParamChange += cb_ParamChange;
		// Applies the param already on the tip at once; later changes arrive through the event.
		cb_ParamChange(tip.mParam);
    }

    public void handleOnTens()
    {
        // The callback acts only on success; a failed purchase leaves the list and the current
        // state untouched.
        ExpendMgr.instance.Buy(UmengItem.TenTreasure, SysConfig.Instance.IdMap_TensTreasure,success =>
            {
                if (success)
                {
                    // One random-type award template; each of the ten DispatchAward calls keeps
                    // only its first result, so the list ends with exactly ten entries.
                    BaseItem b = BaseItem.Create(ItemType.Random, 1, 1);

                    mList.Clear();
                    for (int i = 0; i < 10; i++)
                    {
                        List<BaseItem> baseList = CommonFunctions.DispatchAward(b);

						// Stored per entry and read back in State_AnimEnd to choose the
						// collect-card tip text.
						int lessNum = RoleCollectSystem.Instance.GetLessCount(baseList[0].id);

                        mList.Add(TreasureContent.Create("box", baseList[0],lessNum));
                    }

                    // Restarting from idle resets mIndex to 0, so the new ten are revealed from
                    // the first one.
                    State_Idle();
                }
            },false);
    }


    public void handleOnClickBox()
    {
        State_Animation();
    }

    public void handleOnContinue()
    {
        Param shown = mParam;
        EventDispatchers.Dispatch(EventKeys.EventKey_CloseTreasureTip,null);

        // The close may show the next box in this same tip, which the tip mount hands a new param
        // while it lives; only a tip left with nothing new goes.
        if (mParam == shown)
        {
            Destroy(gameObject);
        }
    }

    public void handleOnShowItems()
    {
        UIDlgMount.ShowDlg(UIDlgId.StoreBoxDisplay,Params.Factory.Create(false));
    }

    /// <summary>
    /// Index of the entry being revealed; reset in State_Idle and advanced only in
    /// State_AnimFinish.
    /// </summary>
    int mIndex;
    private void State_Idle()
    {
        Clear();

        // The open collider stays off until delay_click has passed, so an early tap cannot start
        // the opening.
        msch.AddSchedule(delay_click, () => openBox.enabled = true);

        mIndex = 0;
        RenderCamera.setTarget(CamTarget.Box, render3D.transform, null);
        // Loads the first entry into the prop model before opening, so the list must hold at least
        // one entry.
        prop.Init(mList[mIndex].item);

		btnTens.SetActive(false);
		btnItems.SetActive(true);
    }

    private void State_Animation()
    {
		btnItems.SetActive(false);
        openTip.enabled = false;

        box.Open();

        // Turned off right away so a second click cannot start the sequence again mid-animation.
        openBox.enabled = false;

        SoundMgr.Instance.playEffect(openAudio, 1.0f);

        // Both timers count from the same moment: with the default delay_boxLev of 0.5, the box
        // starts leaving half a second after opening, independent of when the item shows.
        msch.AddSchedule(delay_showItem, ShowItem);

        msch.AddSchedule(delay_boxLev, () => box.Leave());
    }

    void State_AnimEnd()
    {
        BaseItem item = mList[mIndex].item;
        int lessNum = mList[mIndex].lessNum;

        // For non-prop items both labels stay empty, as Clear left them.
        if (ItemTypeTools.isProp(item.type))
        {
            
            PropInfo info = PropManager.Instance.getPoppInfo(item.id);
            // The first placeholder is count times PropValue, e.g. num 2 with PropValue 50 gives
            // 100; the second is the prop name.
            strGet.text = string.Format(Localization.Get("treasureTip1"), item.num * (int)info.PropValue, info.PropName);
            if (info.PropType == Prop.Type.CollectRoleCard)
            {
                int roleIndex = RoleCollectSystem.Instance.GetRoleIndex(item.id);

                RoleInfo role = RoleManager.Instance.GetRoleInfo(roleIndex);

                // A lessNum of 0 shows the role-name text; any other value is shown as the number
                // in treasureTip3.
                if (lessNum == 0)
                {
                    strTip.text = string.Format(Localization.Get("treasureTip2"), role.RoleName);
                }
                else
                {
                    strTip.text = string.Format(Localization.Get("treasureTip3"), lessNum);
                }
            }
            else
                strTip.text = info.PropDesc;
        }

        // One second after the text appears, the reveal moves on to the next entry or to the
        // finished state.
        msch.AddSchedule(1f, State_AnimFinish);
    }

    void State_AnimFinish()
    {
        mIndex++;
		
		// With ten entries, the tenth reveal brings mIndex to 10 and ends the loop; a one-entry
		// list finishes after its first reveal.
		if(mIndex >= mList.Count) 
		{
			State_Finish();
			return;
		}

        State_ContinueIdle();
    }

    void State_ContinueIdle()
    {
        // Resets the box pose and labels between entries; State_Animation then follows after 0.5 s
        // with no click, so every entry after the first opens by itself.
        Clear();
        prop.Init(mList[mIndex].item);

        msch.AddSchedule(0.5f, State_Animation);
    }

    void State_Finish()
    {
        // Clear disables the continue collider at each step and only this state enables it, so
        // handleOnContinue cannot be reached mid-reveal.
        continueTip.enabled = true;
        continueCollider.enabled = true;


        if (mParam.showTens)
        {
            btnTens.SetActive(true);
            tensPrice.setPrice(SysConfig.Instance.IdMap_TensTreasure);
        }
        else
        {
            btnTens.SetActive(false);
        }
        btnItems.SetActive(true);
    }

    void Clear()
    {
        box.Idle();
        openEffect.SetActive(false);
        openBox.enabled = false;
        strGet.text = string.Empty;
        strTip.text = string.Empty;
        openTip.enabled = true;
        continueTip.enabled = false;
        continueCollider.enabled = false;
    }

    void ShowItem()
    {
        // The prop tween, sound and effect start together; the labels follow after delay_get.
        prop.PlayTween();
        SoundMgr.Instance.playEffect(showItemAudio, 1.0f);
        openEffect.SetActive(true);
        msch.AddSchedule(delay_get, () => State_AnimEnd());
    }

    private void cb_ParamChange(Params.Param param)
    {
        Param p = param.Getobject() as Param;
        if (p == null) return;

        mParam = p;
        State_Idle();
    }

    void OnDestroy()
    {
        // Detaches the shared render texture before releasing it, and destroys render3D because
        // Init unparented it.
        boxTex.mainTexture = null;
        RenderCamera.releaseTexture();
        Destroy(render3D);
    }

    /// <summary>
    /// Created with the component; every state delay goes through it, so timing advances only while
    /// Update runs.
    /// </summary>
    ScheduleObject msch = ScheduleObject.Create();
    void Update()
    {
        msch.Update(RealTime.deltaTime);
        
        // Drives the box's enabled animation states with the same RealTime delta as the schedules.
        box.Update();
    }
}


/// <summary>
/// Serializable part of the tip holding the box animation and tween settings; its Update must be
/// called by the owner each frame.
/// </summary>
[System.Serializable]
public class Treasure
{
    [SerializeField]
    Animation anim;

    [SerializeField]
    Vector2 idle;

    [SerializeField]
    float idleDuration = 1f;

    [SerializeField]
    float leavePos;

    [SerializeField]
    float leaveDuration = 1f;

    [SerializeField]
    GameObject target;

    public void Open()
    {
        anim.Play("open");

        // Stops the bob tween that Idle started, so the box keeps its current height while the
        // open clip plays.
        target.GetComponent<TweenPosAxis>().enabled = false;
    }

    public void Idle()
    {
        // idle.x is the y target and idle.y the start, ping-ponged over idleDuration; e.g. idle
        // (1, 0) bobs between 0 and 1.
        TweenPosAxis p = TweenPosAxis.Begin(target, idleDuration, idle.x, TweenPosAxis.Axis.y);
        p.from = idle.y;
        p.style = UITweener.Style.PingPong;

		anim.Play();
		// Samples the open clip at time 0 to snap back to the closed pose, then disables that
		// state so Update stops advancing it.
		AnimationState animState = anim["open"];
        animState.normalizedTime = 0;
        anim.Sample();
		animState.enabled = false;
    }

    public void Leave()
    {
        TweenPosAxis p = TweenPosAxis.Begin(target, leaveDuration, leavePos, TweenPosAxis.Axis.y);
        p.style = UITweener.Style.Once;
    }

    public void Update()
    {
        foreach (AnimationState state in anim)
        {
            // Only enabled states have their time advanced, so the open clip stays frozen after
            // Idle until Open plays it again.
            if (state.enabled) state.time += RealTime.deltaTime;
        }
    }
}
