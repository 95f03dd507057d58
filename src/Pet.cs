/*
 * Drives one pet model beside the player's role: a PetState machine picks animations, and
 * transform code follows the role on stage. ChangeState runs entry actions once per state change,
 * while Update polls every frame, switches states when clips end and applies show and flying
 * visibility. OnEnable subscribes handlers to SimDriving events that call ChangeState.
 * AnimEndFunction runs a one-shot callback when the clip named in playAnimName ends, and
 * Coroutine_Die and OnHide rely on it. Timer2, animName2 and the show flags are static and shared
 * by all pets.
 */
using UnityEngine;

public class Pet : MonoBehaviour
{
    private int index;
    private int level;
    public bool die = false;
    public PetInfo petInfo;
    private string Event_ReviveEffect = "Event_ReviveEffect";
    public int HP = 1;
    /// <summary>
    /// idlePos is the local offset used when idle. Only the y of runPos is used, as the height
    /// offset from the role while running on stage.
    /// </summary>
    public Vector3 idlePos = new Vector3(0, -0.35f, 0);
    public Vector3 runPos = new Vector3(0, -0.42f, 0);
    private string animName = "Idle";
    public PetState curState;		//宠物当前状态
    public Animation anim;					//骨骼动画组件
    public GameObject Model;
    public GameObject Shadow;

    // 第一次开始游戏的时候，宠物出场动画
    public static bool isfristShow;

    //宠物的Idle动画时间;
    private float Timer1;

    // 宠物出场动画播放时间
    public static float Timer2;
    /// <summary>
    /// Counts down the JumpFromHouse clip length. FixedUpdate follows the role only once it is
    /// negative, and StartRun sets it to -1 so following starts at once.
    /// </summary>
    private float Timer3;

    /// <summary>
    /// Stays true until the first on-stage follow step detaches the pet from its parent.
    /// </summary>
    private bool frist = true;

    //动画结束回调
    private System.Action cb;
    //当前播放动画
    private string curAnimName = string.Empty;
    //动画结束后播放的动画
    private string playAnimName = string.Empty;

    public enum PetState
    {
        PetIdle,
        PetRun,
        PetIn,
        PetOut,
        PetRevive,
        PetLeft,
        PetRight,
        PetJump,
        PetShow,
        PetShowIn,
        JumpFromHouse
    }
    // 商店宠物的状态跟主角机器人的状态是共用的
    public static bool isfristPetShowIn = true;
    public static string animName2 = "ShowIn";
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the state switch so that a finished Turn or LeaveOut clip is noticed before
        // a case below starts Run and overwrites curAnimName.
        AnimEndFunction();
        switch (curState)
        {
            case PetState.PetIdle:
                Timer1 += Time.deltaTime;

                if (Timer1 >= anim[animName].length)
                {
                    if (animName != "Idle")
                    {
                        animName = "Idle";
                        Timer1 = 0;
                    }
                    else
                    {
                        // Random.Range on ints excludes 10, giving 0 to 9. Values 0-1 pick Idle02
                        // (20%), 2-3 pick Idle01 (20%), and the rest pick Idle (60%); any non-Idle
                        // clip is always followed by plain Idle.
                        int temp = Random.Range(0, 10);
                        if (temp <= 1)
                        {
                            animName = "Idle02";
                        }
                        else if (temp <= 3)
                        {
                            animName = "Idle01";
                        }
                        else
                        {
                            animName = "Idle";
                        }
                        Timer1 = 0;
                    }
                    CrossFadeAnimation(animName);
                    Timer1 = 0;
                }
                break;
            case PetState.PetRun:
                if (!anim.IsPlaying("Run"))
                {
                    CrossFadeAnimation("Run");
                }
                break;
            case PetState.PetIn:
                if (!anim.IsPlaying("JumpIn"))
                {
                    CrossFadeAnimation("Run");
                    // Sets curState directly rather than through ChangeState, since Run was just
                    // started here.
                    curState = PetState.PetRun;
                }
                break;
            case PetState.PetOut:
                // 动画播完了在gameobject上已经挂上个动画结束的回调了
                break;
            case PetState.PetRevive:
                if (!anim.IsPlaying("Turn"))
                {
                    CrossFadeAnimation("Run");
                    curState = PetState.PetRun;
                }
                break;
            case PetState.PetJump:
                // Once the clip has stopped, it is started once more and control passes to PetRun,
                // whose case restarts Run whenever Run is not playing.
                if (!anim.IsPlaying("Jump"))
                {
                    CrossFadeAnimation("Jump");
                    curState = PetState.PetRun;
                }
                break;
            case PetState.PetLeft:
                if (!anim.IsPlaying("Left"))
                {
                    CrossFadeAnimation("Left");
                    curState = PetState.PetRun;
                }
                break;
            case PetState.PetRight:
                if (!anim.IsPlaying("Right"))
                {
                    CrossFadeAnimation("Right");
                    curState = PetState.PetRun;
                }
                break;
            case PetState.PetShow:
                Timer2 += Time.deltaTime;

                // Uses the same scheme as idle with the static animName2. ShowIn or ShowIdle is
                // followed by Idle, and after Idle, values 0-2 of 0-9 pick ShowIdle (30%).
                if (Timer2 >= anim[animName2].length)
                {
                    if (animName2 != "Idle")
                    {
                        animName2 = "Idle";
                        Timer2 = 0;
                    }
                    else
                    {
                        int temp = Random.Range(0, 10);
                        if (temp <= 2)
                        {
                            animName2 = "ShowIdle";
                        }
                        else
                        {
                            animName2 = "Idle";
                        }
                        Timer2 = 0;
                    }
                    CrossFadeAnimation(animName2);
                }
                break;
            case PetState.PetShowIn:
                // Waits until ShowIn is actually playing, then PetShow times from zero with
                // animName2 set to ShowIn, so its first switch waits for the full ShowIn length.
                if (anim.IsPlaying("ShowIn"))
                {
                    Timer2 = 0f;
                    animName2 = "ShowIn";
                    curState = PetState.PetShow;
                }
                break;
            case PetState.JumpFromHouse:
                // ChangeState set Timer3 to the clip length but started no clip for this state, so
                // the clip is started here. When the time runs out the pet runs and FixedUpdate
                // begins following.
                Timer3 -= Time.deltaTime;
                if (!anim.IsPlaying("JumpFromHouse"))
                {
                    CrossFadeAnimation("JumpFromHouse");
                }

                if (Timer3 <= 0)
                {
                    curState = PetState.PetRun;
                }
                break;
            default:
                break;
        }

        if (isfristShow)
        {
            // While the first-show flag is set, the model is pinned to a fixed presentation pose
            // every frame.
            Model.transform.localPosition = new Vector3(2.8f, 0.43f, 0.87f);
            Model.transform.localRotation = Quaternion.Euler(new Vector3(0f, -43.6f, 0f));
        }

        if (SimDriving.isShowPet && SimDriving.isShowAvatar)
        {
            if (!SceneManager.IsInStage)
            {
                // Off stage with both pet and avatar shown, the pose is reset and the first-show
                // flag is cleared.
                isfristShow = false;
                Model.transform.localPosition = Vector3.zero;
                Model.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            }
        }

        if (SimDriving.isShowPet && SimDriving.isShowAvatar)
        {
            if (!SceneManager.IsInStage)
            {
                // Assigned directly, so ChangeState's idle entry actions (idlePos and the Idle
                // clip) do not run here, and the idle case just keeps cycling clips.
                curState = PetState.PetIdle;
            }
        }

        // Checked every frame, so within one frame this visibility replaces whatever event
        // handlers such as HidePet or RoleRunHouse set.
        if (SimDriving.Instance.IsFlying())
        {
            HidePet2();
        }
        else
        {
            ShowPet2();
        }
    }

    void FixedUpdate()
    {
        // 在stage 上的时候才做小幅度移动
        if (SceneManager.IsInStage)
        {
            // Follows the role only after the JumpFromHouse countdown has finished.
            if (Timer3 < 0)
            {
                if (frist)
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    // Detached once so the pet moves in world space; the Destroy below checks for
                    // this missing parent.
                    gameObject.transform.parent = null;
                    frist = false;
                }
                // Snaps y and z to the role, then moves toward a point 0.6 along +x from the role
                // at 10 units per second (20 * 0.5). The target uses the role's y without the
                // runPos offset.
                transform.position = new Vector3(transform.position.x, SimDriving.Position.y + runPos.y, SimDriving.Position.z);
                transform.position = Vector3.MoveTowards(transform.position, SimDriving.Position + new Vector3(0.6f, 0f, 0f), Time.deltaTime * 20.0f * 0.5f);
            }
        }
        else
        {
            if (!frist && gameObject.transform.parent == null)
            {
                // Off stage, a pet that was detached for following is destroyed rather than kept.
                GameObject.Destroy(gameObject);
            }
        }
    }

    public void setState(int stat)
    {
        // Casts the int with no range check, so callers pass PetState ordinal values, for example
        // 0 for PetIdle.
        ChangeState((PetState)stat);
    }

    public void Coroutine_Die()
    {
        Debug.Log("Pet HP:" + HP);
        HP--;
        // Each hit costs one HP. While HP is still 0 or more, the Turn clip plays with the anim
        // shifted to x -0.7, and the callback afterwards hides the pet if HP reached 0. For
        // example, HP 2 → 1 only revives, HP 1 → 0 revives and then hides, and HP 0 → -1 does
        // nothing.
        if (HP >= 0)
        {
            Vector3 animPos = anim.transform.localPosition;
            animPos.x = -0.7f;
            anim.transform.localPosition = animPos;
            ChangeState(PetState.PetRevive);
            // Set after ChangeState stored Turn in curAnimName, so AnimEndFunction sees the match.
            playAnimName = "Turn";
            cb = () =>
            {
                // animPos is a captured copy whose x is -0.7, so this sets x to 0.
                animPos.x += 0.7f;
                anim.transform.localPosition = animPos;
                if (HP <= 0)
                {
                    die = true;
                    OnHide();
                }
            };
        }
    }

    //动画播放结束会调函数
    public void AnimEndFunction()
    {
        if (curAnimName == null || curAnimName.Length == 0)
            return;
        // 校对动画名字是否相同
        if (curAnimName == playAnimName)
        {
            // 动画结束了
            if (!anim.IsPlaying(playAnimName))
            {
                // Cleared before the callback so it fires once per started clip; cb itself stays
                // set.
                curAnimName = string.Empty;
                if (null != cb)
                    cb();
            }
        }
    }

    public void EnterGame()
    {
        // Restores HP from petInfo (1 without it) and the idle offset before the pet is shown.
        reset();
        die = false;
        OnShow();
    }

    void reset()
    {
        if (petInfo != null)
        {
            HP = petInfo.HP;
        }
        else
        {
            HP = 1;
        }
        transform.localPosition = idlePos;
    }

    void OnHide()
    {
        ChangeState(PetState.PetOut);
        playAnimName = "LeaveOut";
        // Runs after LeaveOut ends. Deactivating the object triggers OnDisable, which removes the
        // event handlers.
        cb = () =>
        {
            Debug.Log("pet On Hide");
            gameObject.SetActive(false);
        };
    }

    void OnShow()
    {
        gameObject.SetActive(true);
    }

    public void ChangeState(PetState state)
    {
        // Repeating the current state neither restarts its clip nor reruns its entry actions.
        if (curState == state)
            return;
        curState = state;
        switch (curState)
        {
            case PetState.PetIdle:
                transform.localPosition = idlePos;
                CrossFadeAnimation("Idle");
                break;
            case PetState.PetRun:
                CrossFadeAnimation("Run");
                break;
            case PetState.PetIn:
                CrossFadeAnimation("JumpIn");
                break;
            case PetState.PetOut:
                CrossFadeAnimation("LeaveOut");
                // Set after CrossFadeAnimation so that AnimEndFunction can pair it with
                // playAnimName.
                curAnimName = "LeaveOut";
                break;
            case PetState.PetRevive:
                // Played without a cross-fade, so curAnimName must be set by hand for
                // AnimEndFunction.
                anim.Play("Turn");
                curAnimName = "Turn";
                break;
            case PetState.PetJump:
                CrossFadeAnimation("Jump");
                break;
            case PetState.PetLeft:
                CrossFadeAnimation("Left");
                break;
            case PetState.PetRight:
                CrossFadeAnimation("Right");
                break;
            case PetState.PetShow:
                CrossFadeAnimation("ShowIdle");
                break;
            case PetState.PetShowIn:
                CrossFadeAnimation("ShowIn");
                Timer2 = 0;
                break;
            case PetState.JumpFromHouse:
                // Only the timer is set here; the Update case starts the clip.
                Timer3 = anim["JumpFromHouse"].length;
                break;
            default:
                break;
        }
    }

    void CrossFadeAnimation(string animName, bool Fade = true, bool StopAll = false)
    {
        // Stored even for an empty name, so an empty call also keeps AnimEndFunction from
        // matching.
        curAnimName = animName;
        if (animName == null || animName.Length == 0)
            return;
        PlayMode stopParam = (StopAll == true) ? PlayMode.StopAll : PlayMode.StopSameLayer;
        if (Fade)
        {
            // The fade time is one eighth of the clip length, for example 0.1 s for a 0.8 s clip.
            // Other clips on the same layer stop unless StopAll is requested.
            anim.CrossFade(animName, anim[animName].length * 1 / 8, stopParam);
        }
        else
        {
            anim.Play(animName, stopParam);
        }
    }

    // 人物进入飞行状态或者隐藏效果的时候
    public void HidePet(Params.Param arg)
    {
        // Takes Params.Param only to match the SimDriving event signature; HidePet2 and ShowPet2
        // do the same work without it, for Update.
        Model.SetActive(false);
        Shadow.SetActive(false);
    }

    public void HidePet2()
    {
        Model.SetActive(false);
        Shadow.SetActive(false);
    }

    public void ShowPet2()
    {
        Model.SetActive(true);
        Shadow.SetActive(true);
    }

    public void ShowPet(Params.Param arg)
    {
        Model.SetActive(true);
        Shadow.SetActive(true);
    }

    public void RoleStartRun(Params.Param arg)
    {
        Shadow.SetActive(true);
        Model.SetActive(true);
        ChangeState(PetState.PetIn);
    }

    public void RoleStartJump(Params.Param arg)
    {
        ChangeState(PetState.PetIn);
    }

    public void RoleFalled(Params.Param arg)
    {
    }

    public void RoleRunHouse(Params.Param arg)
    {
        Model.SetActive(false);
        Shadow.SetActive(false);
    }

    public void RoleStartPetShow(Params.Param arg)
    {
        ChangeState(PetState.PetShow);
    }


    public void RoleStartLeft(Params.Param arg)
    {
        ChangeState(PetState.PetLeft);
    }
    public void RoleStartRight(Params.Param arg)
    {
        ChangeState(PetState.PetRight);
    }
    public void RoleJump(Params.Param arg)
    {
        ChangeState(PetState.PetJump);
    }

    public void RoleStartShowIn(Params.Param arg)
    {
        // Plays ShowIn only on the first call since the last OnEnable. It sets curState directly,
        // so ChangeState's ShowIdle entry clip is skipped.
        if (isfristPetShowIn)
        {
            CrossFadeAnimation("ShowIn");
            curState = PetState.PetShow;
            isfristPetShowIn = false;
        }
    }

    public void JumpFromHouse(Params.Param arg)
    {
        ChangeState(PetState.JumpFromHouse);
    }

    public void StartRun()
    {
        // Ends the JumpFromHouse countdown at once so that FixedUpdate starts following.
        Timer3 = -1;
        curState = PetState.PetRun;
    }

    void OnEnable()
    {
        // Resets the shared show state, since these statics outlive any one pet.
        Timer2 = 0f;
        isfristPetShowIn = true;
        animName2 = "ShowIn";
        // Without a SimDriving instance no handler is subscribed, and OnDisable then skips removal
        // as well.
        if (SimDriving.Instance == null)
            return;
        SimDriving.Instance.RoleStartRun += RoleStartRun;
        SimDriving.Instance.RoleStartJump += RoleStartJump;
        SimDriving.Instance.RoleFalled += RoleFalled;
        SimDriving.Instance.RoleRunHouse += RoleRunHouse;
        SimDriving.Instance.RoleFlyStart += HidePet;
        SimDriving.Instance.RoleFlyEnd += ShowPet;
        // RoleStartPetShowIn is a static event, so it is reached through the type.
        SimDriving.RoleStartPetShowIn += RoleStartShowIn;
        SimDriving.Instance.RoleJumpFromHouse += JumpFromHouse;
        SimDriving.Instance.RoleStartLeft += RoleStartLeft;
        SimDriving.Instance.RoleStartRight += RoleStartRight;
        SimDriving.Instance.RoleStartJumpUp += RoleJump;
    }

    void OnDisable()
    {
        if (SimDriving.Instance == null)
            return;
        // Removes every handler that OnEnable added, so a pet that is enabled again gets no
        // duplicate calls.
        SimDriving.Instance.RoleStartRun -= RoleStartRun;
        SimDriving.Instance.RoleStartJump -= RoleStartJump;
        SimDriving.Instance.RoleFalled -= RoleFalled;
        SimDriving.Instance.RoleRunHouse -= RoleRunHouse;
        SimDriving.Instance.RoleFlyStart -= HidePet;
        SimDriving.Instance.RoleFlyEnd -= ShowPet;
        SimDriving.Instance.RoleJumpFromHouse -= JumpFromHouse;
        SimDriving.RoleStartPetShowIn -= RoleStartShowIn;
        SimDriving.Instance.RoleStartLeft -= RoleStartLeft;
        SimDriving.Instance.RoleStartRight -= RoleStartRight;
        SimDriving.Instance.RoleStartJumpUp -= RoleJump;
    }
}
