/*
 * Drives the stage map overlay. It creates one UI button per stage anchor from MapControl, and
 * each frame projects the anchors through the map camera so the buttons, cloud, bridge buttons and
 * stage-11 hint follow the map. It also clamps the map's vertical scroll between 0.1 and -4.64.
 * Start runs InitButtons once and then OnEnable; each enable restores the scroll for the current
 * stage, places the Dalvivo marker, plays the star-prize collection, refreshes the buttons and
 * starts pending guides. Update also mirrors the four material counts into labels and pulses the
 * build-bridge button when the next section is affordable. OnHandleBtnBuildBridge spends the
 * materials, starts the bridge coroutine and arms the four timed hammer sounds that Update plays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Table;

public class MapInstance : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance awakened last.
    /// </summary>
    public static MapInstance Instance;
    /// <summary>
    /// Unity calls OnEnable before Start, so the first OnEnable finds this false while buttons is
    /// still null; it then only unlocks roles and returns.
    /// </summary>
    private bool start = false;
    public GameObject btnPrefab;
    public GameObject btnsParent;
    public GameObject cloudGO;
    public GameObject centerGO;
    public GameObject btnBackGO;
    public GameObject buildHint11;
    public float cloudPosYDel;

    /// <summary>
    /// One button per anchor from MapControl.GetButtonsTf, in the same order; buttons[k] is stage
    /// k+1 with stage id 101+k.
    /// </summary>
    private List<GameObject> buttons;
    /// <summary>
    /// Starting y of this transform for stages 1 to 20, indexed by stage minus one; the values stay
    /// within the 0.1 to -4.64 range that Update clamps to.
    /// </summary>
    private float[] initButtonToCenterPosY = new float[] { 0.1f, 0.1f, 0.1f, 0.1f, -0.4f, -0.578f, -0.74f, -1.04f, -1.213f, -1.634f, -2.614f, -2.989f, -3.134f, -3.4f, -3.608f, -3.862f, -4.174f, -4.447f, -4.64f, -4.64f };
    private bool isFirstInitButtonToCenter = false;
    /// <summary>
    /// Zero-based index of the current map stage; handleOnClick clicks the button after it.
    /// </summary>
    private int initButtonToCenterIdx = 0;

    [SerializeField, Header("材料标签栏")]
    private List<UILabel> labels;
    /// <summary>
    /// Last counts written to the labels, in the order wood, iron, stone, rope. Each entry is
    /// seeded with -1 in Awake, so the first Update writes every label for any count of zero or
    /// more.
    /// </summary>
    private List<int> mixCounts;

    [Header("桥的打造按钮")]
    [SerializeField]
    private GameObject brigeBtn;
    [SerializeField, Header("桥的打造按钮 X偏移量")]
    private float brigeBtnPosXDel;
    [Header("桥的打造按钮 Y偏移量")]
    [SerializeField]
    private float brigeBtnPosYDel;
    [Header("提示语背景")]
    [SerializeField]
    private GameObject back_hint;
    [SerializeField, Header("提示语")]
    private GameObject center_hint;
    [SerializeField, Header("11关后解锁提醒")]
    private GameObject lock_hint11;
    [SerializeField, Header("11关后解锁提醒 X偏移量")]
    private float lock_hint11PosXDel;
    [SerializeField, Header("11关后解锁提醒 Y偏移量")]
    private float lock_hint11PosYDel;
    [SerializeField, Header("建桥进度按钮")]
    private GameObject brigeProBtn;
    [Header("建桥进度按钮 X偏移量")]
    [SerializeField]
    private float brigeProBtnPosXDel;
    [Header("建桥进度按钮 Y偏移量")]
    [SerializeField]
    private float brigeProBtnPosYDel;
    [Header("星星材质-正常和灰色")]
    public Material[] star_material;
    [Header("打造完成动画")]

    [SerializeField]
    private GameObject buildEnd_Prefab;
    private GameObject buildEnd;
    [SerializeField]
    private Transform buildEnd_Parent;

    /// <summary>
    /// Countdown that limits updateBuildBridge to one affordability check every 0.2 seconds.
    /// </summary>
    private float pressed_del = 0;

    /// <summary>
    /// Countdown that makes the stage-11 hint re-check the bridge count every 0.5 seconds.
    /// </summary>
    private float del_BuildBridge = 0;
    /// <summary>
    /// Cost of the next bridge section, read from mix info 7 just before spending.
    /// </summary>
    private int spendWood;
    private int spendIron;
    private int speedStone;
    private int speedRope;
    [SerializeField]
    private UIButton buildBridge;

    //---
    [SerializeField]
    private AudioClip hammered_wood;
    /// <summary>
    /// State of the hammer-sound sequence started by a build; timers holds the elapsed seconds at
    /// which each of the four hits plays.
    /// </summary>
    private bool isBuild = false;
    private float timer = 0f;
    private int b_idx = 0;
    private readonly float[] timers = new float[] { 0.3f, 0.8333333f, 1.3666667f, 1.9f };
    [SerializeField]
    private GameObject forgeHint_Prefab;
    private GameObject forgeHint;

    //---
    [SerializeField]
    [Header("建桥的指导按钮")]
    private GameObject guideKonwn;
    [SerializeField]
    private Hlw3_ActDown hlw3_ActDown;

    private void Awake()
    {
        Instance = this;


        // Four entries, one per material label.
        mixCounts = new List<int>();
        for (int i = 0; i < 4; ++i)
        {
            mixCounts.Add(-1);
        }
    }

    private void OnEnable()
    {

        if (start == false)
        {
            ShowUnlockRole();
            return;
        }
        Debug.Log("OnEnable()");
         GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.None;
        isFirstInitButtonToCenter = true;
        // The map stage becomes the prepared stage. Stage ids start at 101, so 100 is subtracted
        // and the result is clamped to 1..20. For example, 105 gives stage 5 and index 4, which
        // sets y to -0.4, and any id below 101 becomes stage 1.
        StageManager.Instance.prepareStageIndex = StageManager.Instance.mapStageIndex;

        int _stageIndex = StageManager.Instance.prepareStageIndex;
        _stageIndex -= 100;
        _stageIndex = Mathf.Clamp(_stageIndex, 1, 20);
        initButtonToCenterIdx = _stageIndex - 1;

        if (isFirstInitButtonToCenter)
        {
            Vector3 tmp_vec3 = transform.position;
            transform.position = new Vector3(tmp_vec3.x, initButtonToCenterPosY[initButtonToCenterIdx], tmp_vec3.z);
            isFirstInitButtonToCenter = false;
            Debug.Log("isFirstInitButtonToCenter()---" + transform.position.y);
        }

        // The anchors come in the same order as in InitButtons, so the k-th anchor moves
        // buttons[k]; the positions must be fresh before the cloud and hint use them below.
        List<Transform> buttonsTf = MapControl.Instance.GetButtonsTf();
        int i = 0;

        foreach (Transform item in buttonsTf)
        {
            Vector3 wordPos = MapControl.Instance.GetCamera().WorldToScreenPoint(item.position);
            buttons[i++].transform.localPosition = GetScreenPos(wordPos);
        }

        // With 11 or more bridge sections built, the stage-11 lock hint is no longer needed.
        if (StageManager.Instance.BuildBridge >= 11)
        {
            lock_hint11.SetActive(false);
        }

        if (cloudGO)
        {
            // After the loop, i equals the button count, so buttons[i - 1] is the last button; the
            // cloud is offset vertically from it.
            cloudGO.transform.localPosition = new Vector3(0, buttons[i - 1].transform.localPosition.y + cloudPosYDel, 0);
        }

        //解锁11关提醒位置
        if (lock_hint11)
        {
            // buttons[10] is stage 11, so at least 11 anchors are required.
            lock_hint11.transform.localPosition = new Vector3(
                buttons[10].transform.localPosition.x + lock_hint11PosXDel,
                buttons[10].transform.localPosition.y + lock_hint11PosYDel,
                0);


        }

        bool isToDalviVoByConditionNextStage = StageManager.Instance.IsEnterNextStage; //判断是否去往下一关


        // Before the bridge has 11 sections, the marker may not move on from stage 10 or later.
        // For example, stage 10 with 8 sections keeps the marker at 10.
        if (StageManager.Instance.BuildBridge < 11 && _stageIndex >= 10)
        {
            isToDalviVoByConditionNextStage = false;
        }

        if (isToDalviVoByConditionNextStage)
        {
            //去往下一关
            if (_stageIndex < 20) {
                // The marker moves from the current stage to the next; stage 20 has no next, so it
                // stays in place.
                MapControl.Instance.SetDalvivoPos(_stageIndex, _stageIndex + 1, true);
            }
            else if (_stageIndex == 20) {
                MapControl.Instance.SetDalvivoPos(_stageIndex, _stageIndex, false);
            }

            
        }
        else
        {
            //当前选择的关卡
            MapControl.Instance.SetDalvivoPos(_stageIndex, _stageIndex, false);
        }
        

        // The star prizes just won fly from the stage's button into the box.
        if (StageManager.Instance.IsAwardStage)
        {
            PlayAwardCollect(_stageIndex);
        }

        // Buttons refresh after the marker has been placed.
        foreach (GameObject b in buttons)
        {
            b.GetComponent<MapButton>().fresh();
        }

        // During the first-stage guide, the camera goes to the top position (0.1) and the guide
        // step is marked done.
        if (GuideMgr.Instance.curGuideId == GuideId.FirstStage)
        {
            MapControl.Instance.UpdateCameraPos(0.1f);
            GuideMgr.Instance.OnCmdDone(GuideId.FirstStage);
        }


        // Passing stage 102 starts the pet guide and passing 101 starts the car guide; the pet
        // check runs first.
        if (StageManager.Instance.HasPassedStage(102) && !GuideMgr.Instance.isGuideFinish(GuideId.BuyPet))
        {
            GuideMgr.Instance.BeginGuide(GuideId.BuyPet);
        }

        if (StageManager.Instance.HasPassedStage(101) && !GuideMgr.Instance.isGuideFinish(GuideId.BuyCar))
        {
            GuideMgr.Instance.BeginGuide(GuideId.BuyCar);
        }
        // Also runs on the early enable, before the buttons exist.
        ShowUnlockRole();
    }

    /// <summary>
    /// Grants every displayed role that unlocks by stage, once its required stage in value is
    /// passed and the avatar is not yet purchased, then shows the unlock tip. The check repeats on
    /// each enable for as long as IsAvatarPurchased stays false for that role.
    /// </summary>
    private void ShowUnlockRole()
    {
        var tmp_list = SwitchRoleSystem.Instance.displayRoleIndexList;
        for(int i = 0; i < tmp_list.Count; i++)
        {
            var tmp = RoleManager.Instance.GetRoleInfo(tmp_list[i]).unlockCondition;
            if(tmp.type == UnlockType.关卡解锁)
            {
                var item=BaseItem.Create(ItemType.RoleData, tmp_list[i], 1);
                if (!RoleManager.Instance.IsAvatarPurchased(RoleManager.Instance.GetAvatarUidByIndex(item.id)) && StageManager.Instance.HasPassedStage(tmp.value))
                {
                    CommonFunctions.DispatchAward(item);
                    UITipMount.ShowTip(UITipId.RoleUnlockTip, Params.Factory.Create(item.id));

                }
                
                
            }

            
        }

    }

    //开启11关
    public void UnLockButton11()
    {

        // Refreshes the stage-11 button and plays the build-end animation under buildEnd_Parent;
        // OnDisable destroys that animation.
        buttons[10].GetComponent<MapButton>().fresh();
        buildEnd = Instantiate(buildEnd_Prefab) as GameObject;
        CommonFunctions.ResetTransform(buildEnd.transform, buildEnd_Parent);
    }


    public void handleOnClick()
    {


        // Ignored while any guide runs. Otherwise it clicks the button after the current stage;
        // for example, stage 5 (index 4) clicks buttons[5], which is stage 6.
        if (GuideMgr.Instance.curGuideId != GuideId.None)
        {
            return;
        }

        buttons[initButtonToCenterIdx + 1].GetComponent<MapButton>().handleOnClick();
    }

    private void OnDisable()
    {
        // Clearing the flag keeps the next enable from advancing the marker again unless the flag
        // is set anew.
        StageManager.Instance.IsEnterNextStage = false;

        // Hint and animation are destroyed immediately and their references cleared, so the next
        // enable starts without them.
        if (forgeHint != null)
        {
            DestroyImmediate(forgeHint.gameObject);
            forgeHint = null;
        }

        if (buildEnd != null)
        {
            DestroyImmediate(buildEnd);
            buildEnd = null;
        }

    }

    private void Start()
    {
        if (!start)
        {
            // The flag is set before calling OnEnable, so this call runs the full body instead of
            // taking the early return.
            start = true;
            InitButtons();
            OnEnable();

        }
    }

    public void GuideBridgePos()
    {
        // Scrolls the map to a fixed y of -1.2, inside the range Update clamps to.
        Vector3 pos = transform.position;
        transform.position = new Vector3(pos.x, -1.2f, pos.z);
    }

    private void Update()
    {
        // While the first-stage guide runs, the whole frame update is skipped: no clamping, no
        // repositioning and no label refresh.
        if (GuideMgr.Instance.curGuideId == GuideId.FirstStage)
        {
            return;
        }
        // Above 0.1 the map snaps back to 0.1. Below it, the camera gets the clamped y and the
        // transform snaps up if needed; for example, y = -5 sends -4.64 to the camera and moves
        // the transform to -4.64.
        float topPosition = 0.1f;
        if (transform.position.y >= topPosition)
        {
            transform.position = new Vector3(transform.position.x, topPosition, transform.position.z);
            MapControl.Instance.UpdateCameraPos(topPosition);
        }
        else
        {
            MapControl.Instance.UpdateCameraPos(Mathf.Clamp(transform.position.y, -4.64f, topPosition));

            if (transform.position.y < -4.64f)
            {
                transform.position = new Vector3(transform.position.x, -4.64f, transform.position.z);
            }
        }

        // Re-projected every frame, so the buttons follow the map camera as it scrolls.
        List<Transform> buttonsTf = MapControl.Instance.GetButtonsTf();
        int i = 0;

        foreach (Transform item in buttonsTf)
        {
            Vector3 wordPos = MapControl.Instance.GetCamera().WorldToScreenPoint(item.position);
            buttons[i++].transform.localPosition = GetScreenPos(wordPos);
        }

        if (cloudGO)
        {
            cloudGO.transform.localPosition = new Vector3(0, buttons[i - 1].transform.localPosition.y + cloudPosYDel, 0);
        }

        // Both bridge buttons are anchored to buttons[9], stage 10, plus their offsets; during the
        // bridge guide they keep their position.
        if (brigeBtn && GuideMgr.Instance.curGuideId != GuideId.Bridge)
        {
            brigeBtn.transform.localPosition = new Vector3(
                buttons[9].transform.localPosition.x + brigeBtnPosXDel,
                buttons[9].transform.localPosition.y + brigeBtnPosYDel,
                0);
        }

        if (brigeProBtn && GuideMgr.Instance.curGuideId != GuideId.Bridge)
        {
            brigeProBtn.transform.localPosition = new Vector3(
                buttons[9].transform.localPosition.x + brigeProBtnPosXDel,
                buttons[9].transform.localPosition.y + brigeProBtnPosYDel,
                0);
        }

        // A label is rewritten only when its count changed since the last frame.
        if (mixCounts[0] != ComponentMgr.Instance.woodNum)
        {
            mixCounts[0] = ComponentMgr.Instance.woodNum;
            labels[0].text = mixCounts[0].ToString();
        }

        if (mixCounts[1] != ComponentMgr.Instance.ironNum)
        {
            mixCounts[1] = ComponentMgr.Instance.ironNum;
            labels[1].text = mixCounts[1].ToString();
        }

        if (mixCounts[2] != ComponentMgr.Instance.stoneNum)
        {
            mixCounts[2] = ComponentMgr.Instance.stoneNum;
            labels[2].text = mixCounts[2].ToString();
        }

        if (mixCounts[3] != ComponentMgr.Instance.ropeNum)
        {
            mixCounts[3] = ComponentMgr.Instance.ropeNum;
            labels[3].text = mixCounts[3].ToString();
        }

        //更新按钮的状态
        //缩放按钮
        if (buildBridge)
        {
            updateBuildBridge();
        }

        // While visible, the hint follows the stage-11 button. Every 0.5 seconds it checks the
        // bridge count, and at 11 or more sections it hides itself and the build button.
        if (lock_hint11 && lock_hint11.activeSelf)
        {

            //解锁11关提醒位置
            lock_hint11.transform.localPosition = new Vector3(
                buttons[10].transform.localPosition.x + lock_hint11PosXDel,
                buttons[10].transform.localPosition.y + lock_hint11PosYDel,
                0);

            //延时关闭
            del_BuildBridge -= Time.deltaTime;
            if (del_BuildBridge <= 0)
            {
                if (StageManager.Instance.BuildBridge >= 11)
                {
                    lock_hint11.SetActive(false);
                    ((Component)buildBridge).gameObject.SetActive(false);
                }
                del_BuildBridge = 0.5f;
            }
        }

        // The timer counts up from the build start. Each time it reaches timers[b_idx], one hit
        // plays and the index advances, so at most one hit plays per frame; after the fourth, the
        // sequence ends. At 0.9 seconds, the hits at 0.3 and 0.8333 have played.
        if (isBuild) {
            if (b_idx < 4) {
                timer += Time.deltaTime;
                if (timer >= timers[b_idx]) {
                    if (hammered_wood) {
                        SoundMgr.Instance.playEffect(hammered_wood, 1);
                    }
                    ++b_idx;
                }
            }
            else {
                isBuild = false;
            }    
        }
    }

    /// <summary>
    /// Every frame, the level's Bridge_btn takes this button's scale times 0.491132, so it pulses
    /// along with it.
    /// </summary>
    private void updateBuildBridge()
    {
        MapControl.Instance.guanqia.GetComponent<GameLevel>().Bridge_btn.transform.localScale = buildBridge.transform.localScale * 0.491132f;

        pressed_del -= Time.deltaTime;
        // The check is skipped while the button is pressed, so pressing never changes the pulse.
        if (buildBridge.state != UIButtonColor.State.Pressed && pressed_del <= 0)
        {
            pressed_del = 0.2f;
            int stageIndex = StageManager.Instance.BuildBridge;

            if (stageIndex < 11)
            {
                TweenScale ts = buildBridge.GetComponent<TweenScale>();

                // Recipe for the next section (built count plus one). SpendComponent is called
                // here with false, and with true in OnHandleBtnBuildBridge, where success starts
                // the build. A true result starts a ping-pong pulse from 1 to 1.1 over 0.5 seconds
                // if none is running; a false result resets and stops the pulse.
                MixInfo m = ComponentMgr.Instance.GetMixInfo(7, StageManager.Instance.BuildBridge + 1);
                int woodNum = m.listMixComponent[0].Count; //木材
                int ironNum = m.listMixComponent[1].Count; //铁块
                int stoneNum = m.listMixComponent[2].Count; //石头
                int ropeNum = m.listMixComponent[3].Count; //绳子

                if (ComponentMgr.Instance.SpendComponent(woodNum, ironNum, stoneNum, ropeNum, false))
                {
                    if (!ts.enabled)
                    {
                        ts.enabled = true;
                        ts.from = Vector3.one;
                        ts.to = Vector3.one * 1.1f;
                        ts.duration = 0.5f;
                        ts.style = global::UITweener.Style.PingPong;
                        ts.ResetToBeginning();
                        ts.PlayForward();
                    }
                }
                else
                {
                    if (ts.enabled)
                    {
                        ts.ResetToBeginning();
                        ts.enabled = false;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Creates one button per anchor under btnsParent, placed through GetScreenPos. Only the first
    /// button gets a GuideBtnIdentify for the FirstStage2 guide step.
    /// </summary>
    private void InitButtons()
    {
        List<Transform> buttonsTf = MapControl.Instance.GetButtonsTf();
        buttons = new List<GameObject>(buttonsTf.Count);
        int i = 0;

        foreach (Transform item in buttonsTf)
        {
            GameObject g = Instantiate(btnPrefab) as GameObject;
            g.transform.parent = btnsParent.transform;
            g.SetActive(true);

            Vector3 tmp_pos = item.position;
            Vector3 wordPos = MapControl.Instance.GetCamera().WorldToScreenPoint(tmp_pos);
            g.transform.localPosition = GetScreenPos(wordPos);

            g.transform.localScale = Vector3.one;
            // i is incremented before use, so numbering starts at 1: the first button is named
            // button1 and set up with stage id 101.
            g.name = "button" + ++i;

            buttons.Add(g);

            g.GetComponent<MapButton>().setup(i + 100);

            //指引
            if (i == 1)
            {
                GuideBtnIdentify gbi = g.AddComponent<GuideBtnIdentify>();
                gbi.btnIndentyfy = GuideBtn.FirstStage2;
                gbi.ResetAwake();
            }
        }
    }

    /// <summary>
    /// Converts a screen-pixel point to local coordinates on a 768 by 1365 layout. The point is
    /// measured from the screen centre, each axis is scaled, and this transform's local y is
    /// subtracted. On a 1080 by 1920 screen, y = 1200 gives (1200 - 960) * 1365 / 1920 = 170.625,
    /// minus the local y.
    /// </summary>
    private Vector3 GetScreenPos(Vector3 worldPos)
    {
        worldPos.x = worldPos.x - Screen.width / 2;
        worldPos.y = worldPos.y - Screen.height / 2;

        Vector3 v = new Vector3(worldPos.x * 768 / Screen.width, worldPos.y * 1365 / Screen.height - transform.localPosition.y, 0);
        return v;
    }

    /// <summary>
    /// The centre view and the back and build-hint objects are always shown in opposite states.
    /// </summary>
    public void SetCenterVisible(bool flag)
    {
        centerGO.SetActive(flag);

        SetBtnBackVisible(!flag);
    }

    private void SetBtnBackVisible(bool flag)
    {
        btnBackGO.SetActive(flag);
        buildHint11.SetActive(flag);
    }

    public void OnHandleBtnBackCenter()
    {
        SetCenterVisible(false);
    }

    /// <summary>
    /// The map's back button: to Home.
    /// </summary>
    public void OnHandleBtnBack()
    {
        UIWindowMount.ChangeWindow(UIWindowId.Home, null);
    }

    /// <summary>
    /// Marks the first-stage guide done and clears fightAgainst. A recommended role starts at once;
    /// otherwise the stage starts only if the current role uid is purchased, and the method returns
    /// without feedback if it is not.
    /// </summary>
    public void OnHandleBtnStart()
    {
        GuideMgr.Instance.OnCmdDone(GuideId.FirstStage);
        Debug.Log("OnHandleBtnStart --begin");
        Global.Instance.fightAgainst = false;

        if (CurPlayerData.Instance.isRecommendRole)
        {
            StartStage();
        }
        else
        {
            uint roleIndex = CurPlayerData.Instance.curRoleUid;
            Debug.Log("OnHandleBtnStart --uid = " + roleIndex);
            if (!RoleManager.Instance.IsAvatarPurchased(roleIndex))
            {

                return;
            }
            Debug.Log("OnHandleBtnStart --end");
            StartStage();
        }
    }

    private void StartStage(bool needPow = false)
    {
        // Starting a stage amounts to executing the StartFighting game node.
        GameNodeMessage.Instance.Execute(GameNode.StartFighting);

    }

    /// <summary>
    /// Acts only while fewer than 11 sections are built. On a successful spend it starts the
    /// level's BuildBridge(1) coroutine and restarts the hammer sequence; otherwise it shows the
    /// collect hint.
    /// </summary>
    public void OnHandleBtnBuildBridge()
    {
        Debug.Log("OnHandleBtnBuildBridge()");

        int index = StageManager.Instance.BuildBridge;
        Debug.Log("OnHandleBtnBuildBridge() " + index);

        if (index < 11)
        {
            MixInfo m = ComponentMgr.Instance.GetMixInfo(7, index + 1);
            spendWood = m.listMixComponent[0].Count; //木材
            spendIron = m.listMixComponent[1].Count; //铁块
            speedStone = m.listMixComponent[2].Count; //石头
            speedRope = m.listMixComponent[3].Count; //绳子

            if (ComponentMgr.Instance.SpendComponent(spendWood, spendIron, speedStone, speedRope, true))
            {
                StartCoroutine(MapControl.Instance.guanqia.GetComponent<GameLevel>().BuildBridge(1));

                timer = 0;
                b_idx = 0;
                isBuild = true;
            }
            else
            {
                PlayHintToCollect();
            }
        }

    }

    public void OnHandleBtnBridgePro()
    {
        UIDlgMount.ShowDlg(UIDlgId.BridgeInfo, null);
    }

    /// <summary>
    /// Replaces any existing hint with a new one 450 units up in the parent, whose text formats
    /// Map_Hint0 with the built count. During the bridge guide with a step index below 3, it also
    /// shows guideKonwn and advances the guide.
    /// </summary>
    public void PlayHint()
    {
        if (forgeHint != null)
        {
            DestroyImmediate(forgeHint.gameObject);
            forgeHint = null;
        }

        forgeHint = Instantiate(forgeHint_Prefab) as GameObject;
        forgeHint.transform.parent = transform.parent.transform;
        forgeHint.transform.localPosition = Vector3.zero + new Vector3(0, 450, 0);
        forgeHint.transform.localScale = Vector3.one;

        forgeHint.GetComponent<UIForgeHint>().SetLabelText(string.Format(Localization.Get("Map_Hint0"), StageManager.Instance.BuildBridge));


        if (GuideMgr.Instance.curGuideId == GuideId.Bridge && GuideMgr.Instance.CurCmdIndex() < 3)
        {
            //打造小于4时，是指导引起的打造
            guideKonwn.SetActive(true);
            GuideMgr.Instance.OnCmdDone(GuideId.Bridge);
        }

    }

    //提示搜集部件
    public void PlayHintToCollect()
    {
        // Shows the hint and its background; OnHandleBtnToCollect hides both.
        back_hint.SetActive(true);
        center_hint.SetActive(true);
    }

    public void OnHandleBtnToCollect()
    {
        back_hint.SetActive(false);
        center_hint.SetActive(false);
    }


    //播放广告获得部件
    public void PlayAwardCollect(int stage)
    {
        // Stage is 1-based, as buttons[0] is stage 1; the box reads the prizes of stage id 100 + stage.
        hlw3_ActDown.PlayAwardCollect(stage + 100, buttons[stage - 1].transform.position);
    }
}
