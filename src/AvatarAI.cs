/*
 * Drives a computer rival in fight mode that runs forward along z across three lanes at x -4, 0
 * and 4. Update steers toward a target lane, moves forward under gravity against ground found by
 * raycasts, drains health and recomputes score, in that order. Forward raycasts against obstacles
 * trigger lane changes or jumps, and props, attacks and obstacle hits pause it through stopRun.
 * The class holds both its own and the player's health. It starts the stage end when the player's
 * health runs out, or when the AI has died with a lower score than the player. The static Instance
 * and Position let other classes find it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//ai   组队赛 团队赛
public class AvatarAI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in DestoryAI; AvatarAIGenerator checks it so that only one rival
    /// spawns.
    /// </summary>
    public static AvatarAI Instance;

    /// <summary>
    /// Role index passed to the outfit lookup in SetupRole.
    /// </summary>
    public static int RoleIndex = 1;
    //角色身体
    [SerializeField]
    private GameObject roleBody;
    [SerializeField]
    private GameObject carBody;
    [SerializeField]
    private GameObject[] pets;    //随机显示宠物
    private Animation anim;
    /// <summary>
    /// Downward acceleration, in units per second squared, for both jumps and falls.
    /// </summary>
    private float curGravity = 45f;
    /// <summary>
    /// Lane-change progress per second; at 10, a one-lane change finishes in about 0.1 s.
    /// </summary>
    private float turnSpeed = 10f;
    /// <summary>
    /// Flight speed of the lightning prop, in units per second.
    /// </summary>
    private float moveSpeed = 50f;
    private AIForwardMode aiForwardMode;
    [HideInInspector]
    public AIUpDownMode aiUpDownMode;
    private AITurnMode _aiTurnMode;

    [HideInInspector]
    public AITurnMode aiTurnMode
    {
        get
        {
            return _aiTurnMode;
        }
        set
        {
            _aiTurnMode = value;
        }
    }

    private Transform mTrans;

    private string runAnim = "Run";

    //跳跃
    private float VerticalSpeed;//垂直分速度
    private string lastJumpAnimName;
    private bool HasSecondJumped;

    /// <summary>
    /// Lane indices run from -1 to 1. PrevPosIdx is the lane last reached and TargetPosIdx the one
    /// being steered to; they are equal when no turn is under way.
    /// </summary>
    private int PrevPosIdx;
    private int TargetPosIdx;
    /// <summary>
    /// Runs from 0 to 1 along the lerp between the two lanes' x values, and resets to 0 on arrival.
    /// </summary>
    private float turningProgress = 0F;

    /// <summary>
    /// Maps lane index to x position; filled in Start.
    /// </summary>
    private Dictionary<int, float> roadPosDic;

    [HideInInspector]
    public int score;

    [HideInInspector]
    public int DistanceScore;

    public bool IsInBossWeaponArea = false;
    public bool IsInMonsterWeaponArea = false;

    //角色坐标
    public static Vector3 Position;
    /// <summary>
    /// Spawn position, used as the zero point of the distance score.
    /// </summary>
    Vector3 StartPos = Vector3.zero;



    [HideInInspector]
    public float curSpeed = 20;

    //hp
    private float HpTimer;
    /// <summary>
    /// Both pools start at 2000, which is also the divisor for the low-health warnings.
    /// </summary>
    public float Hp_Player = 2000;
    public float Hp_AI = 2000;

    //禁止运行
    private float banHandleTime;

    // 眩晕标记
    [SerializeField]
    private GameObject Vertigo;

    //停止跑步
    public bool stopRun = false;


    private bool idle = false;
    private bool isTurnning = false;

    private bool isShield = false;
    private GameObject shieldEffectObj;
    private GameObject fireball;
    private GameObject Lighting;

    /// <summary>
    /// Flag and distance used only by MoveLighting.
    /// </summary>
    private bool isArived = false;
    private float distance = 0;

    private bool _haveCar = true;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        mTrans = transform;
        StartPos = mTrans.position;
        // SetupRole must run before SetupAnimation, because the Animation is read from the body
        // SetupRole attaches.
        SetupRole();
        StepPet();
        SetupAnimation();
        CrossFadeAnimation("RunReady");

        roadPosDic = new Dictionary<int, float>();

        score = 0;

        // Lane -1 sits at x -4, lane 0 at x 0 and lane 1 at x 4; UpdateSteer lerps between these
        // values.
        roadPosDic.Add(-1, -4f);
        roadPosDic.Add(0, 0);
        roadPosDic.Add(1, 4f);

        Hp_AI = 2000;
        Hp_Player = 2000;

        // Integer Random.Range excludes the upper bound, so this yields 35 to 74. OnTriggerEnter
        // reads it as a percentage.
        aiWinProbability = Random.Range(35, 75);
    }
    public static float aiWinProbability = 50;
    public bool haveCar
    {
        get
        {
            return _haveCar;
        }
        set
        {
            // Besides showing or hiding the car model, the setter stores the run clip name to
            // match.
            _haveCar = value;
            carBody.SetActive(_haveCar);
            if (_haveCar)
            {
                runAnim = "Run";
            }
            else {
                runAnim = "RunNoCar";
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Steering runs first, so the lane x it writes is read back as the start position for the
        // forward move.
        UpdateSteer();
        UpdateSpeedAndPosition();
        UpdateHp();
        UpdateScore();
    }

    void StepPet()
    {
        // Shows one randomly chosen pet and hides the rest.
        int index = Random.Range(0, pets.Length);
        for (int i = 0; i < pets.Length; i++)
        {
            if (i == index)
            {
                pets[i].SetActive(true);
            }
            else {
                pets[i].SetActive(false);
            }
        }
    }
    void SetupRole()
    {
        // Looks up the equipped outfit for RoleIndex, takes its prefab from SceneGen and attaches
        // it at this object's origin.
        int reloadIndex = ReloadingSys.Instance.getCurReload(RoleIndex);
        ReloadingInfo reInfo = ReloadingSys.Instance.getReInfo(RoleIndex, reloadIndex);
        roleBody = SceneGen.Instance.reloadingList.GetReloadingPrefab(reInfo.prefabName);
        roleBody.transform.parent = transform;
        roleBody.transform.localPosition = Vector3.zero;

        // A missing mount or car contributes 0. For example, an avatar buff of 10 plus a car buff
        // of 5 gives 15, which OnPlayerHurt uses as a percent reduction.
        float fyBuff = (FlyingMountMgr.Instance.GetCurOwnFlyingMount() != null) ? FlyingMountMgr.Instance.GetCurOwnFlyingMount().fightBuff : 0;
        float carBuff = (CarManager.Instance.getCarInfo() != null) ? CarManager.Instance.getCarInfo().fightBuff : 0;
        PlayerFightBuff = SimDriving.Instance.GetAvatar().GetFightBuff() + fyBuff + carBuff;
    }

    public static string AvatarName = "User_";
    float PlayerFightBuff = 1;

    void SetupAnimation()
    {
        anim = roleBody.animation;     
        anim.cullingType = AnimationCullingType.AlwaysAnimate;
        // Every state starts on layer 2, and the lines below move named clips onto other layers.
        // Higher layers take precedence, so Crash1 and Crash2 on layer 8 override everything else.
        foreach (AnimationState state in anim)
        {
            state.layer = 2;
        }

        anim["Crash3"].layer = 1;
        anim["Crash4"].layer = 1;
        anim["Idle"].layer = 1;
        anim["Run"].layer = 1;
        // RunNoCar, DownslideNoCar, Sliding and Start0 are optional and are configured only if
        // present.
        if (anim["RunNoCar"] != null) {
            anim["RunNoCar"].layer = 1;
        }
        
        anim["SpurtRun"].layer = 1;
        anim["Flying"].layer = 1;
        anim["Jump2"].layer = 5;

        anim["TurnLeft"].layer = 3;
        anim["TurnRight"].layer = 3;

        anim["QuickTurnLeft"].layer = 3;
        anim["QuickTurnRight"].layer = 3;

        anim["JumpLeft"].layer = 5;

        anim["JumpRight"].layer = 5;
        anim["Crash1"].layer = 8;
        anim["Crash2"].layer = 8;

        anim["FlyingEnd"].layer = 5;
        anim["QuickDown"].layer = 5;
        anim["Roll"].layer = 5;
        anim["Downslide"].layer = 5;
        if (anim["DownslideNoCar"] != null) {
            anim["DownslideNoCar"].layer = 5;
        }
        
        if (anim.GetClip("Sliding"))
            anim["Sliding"].layer = 6;
        if (anim.GetClip("Start0"))
            anim["Start0"].layer = 5;
       
    }

    public void Jump()
    {
        // A jump already rising is not restarted.
        if (aiUpDownMode == AIUpDownMode.JumpUp)
        {
            return;
        }
        lastJumpAnimName = "Jump";
        // Setting the launch speed to gravity times half the clip length puts the apex at
        // mid-clip. For example, a 1 s clip gives 22.5, which reaches 0 after 0.5 s at gravity 45.
        VerticalSpeed = curGravity * 0.5f * anim[lastJumpAnimName].length;
        CrossFadeAnimation(lastJumpAnimName);
        aiUpDownMode = AIUpDownMode.JumpUp;
    }

    public void EatGold()
    {
        // Gold adds 50 to the prop score, which UpdateScore adds to the distance score.
        score += 50;
    }

    public void EatProp()
    {
        if (die) {
            return;
        }
        // Integer Random.Range(0, 5) yields 0 to 4, cast to the prop enum; only the five named
        // types below have an effect.
        Prop.AttackPropType propType = (Prop.AttackPropType)Random.Range(0, 5);

        if (propType == Prop.AttackPropType.Lightning)
        {
            UseLightningProp();
        }
        else if (propType == Prop.AttackPropType.MouseTrap)
        {
            UseMouseTrapProp();
        }
        else if (propType == Prop.AttackPropType.Shield)
        {
            UseShieldProp();
        }
        else if (propType == Prop.AttackPropType.Fireball)
        {
            UseFireballProp();
        }
        else if (propType == Prop.AttackPropType.CowDung)
        {
            UseCowDungProp();
        }
    }

    void UpdateSpeedAndPosition()
    {
        if (stopRun || idle || die)
        {
            return;
        }

        // The AI runs at 25 while less than 30 units ahead of the player, and at 20 otherwise.
        // This assignment replaces any curSpeed set from outside on every frame the AI is running.
        if (SimDriving.Position.z + 30>Position.z)
        {
            curSpeed = 25;
        }
        else
        {
            curSpeed = 20;
        }

        Vector3 pos = mTrans.position;
        pos.z += curSpeed * Time.deltaTime;

        // Without a ground hit, the goal height stays 100 units below, so the AI keeps falling.
        float fallCheckRay = 100;
        Vector3 goalHeight = pos;
        goalHeight.y -= fallCheckRay;

        Vector3 newPos = pos;

        RaycastHit hitInfo;

        // First looks for a block just under the feet (ray from 1 unit up, 2 long), then for road
        // or slope from 3.6 units up over 100 units.
        if (Physics.Raycast(mTrans.position + Vector3.up, Vector3.down, out hitInfo, 2, Layer.BlockLayer)
           || Physics.Raycast(mTrans.position + Vector3.up * 3.6f, Vector3.down, out hitInfo, fallCheckRay, Layer.RoadSlopeLayer)
            )
        {
            goalHeight = hitInfo.point;
        }


        if (aiUpDownMode != AIUpDownMode.JumpUp)
        {
            // The 0.2 tolerance counts the AI as grounded when it is just above the hit point.
            if (mTrans.position.y > (goalHeight.y + 0.2f))
            {
                VerticalSpeed -= curGravity * Time.deltaTime;
                pos.y += VerticalSpeed * Time.deltaTime;

                if (pos.y < goalHeight.y)
                {
                    pos.y = goalHeight.y;
                }

                // Enters the falling state from a plain run, or from a drop once the jump clip has
                // finished, and then plays Fall.
                if (aiUpDownMode == AIUpDownMode.None ||
                    (aiUpDownMode == AIUpDownMode.DropDown
                   && lastJumpAnimName != null
                   && !anim.IsPlaying(lastJumpAnimName)
                   && !HasSecondJumped)
                    )
                {
                    aiUpDownMode = AIUpDownMode.DropDown;
                    lastJumpAnimName = null;
                    anim.Stop("Downslide");

                    CrossFadeAnimation("Fall");
                }
            }
            else {
                // On landing, the AI snaps to the ground, vertical speed resets and Run plays.
                pos.y = goalHeight.y;
                VerticalSpeed = 0;
                aiUpDownMode = AIUpDownMode.None;

                CrossFadeAnimation("Run");
            }
        }
        else {
            // While rising, gravity slows the climb. Once vertical speed reaches 0 at the apex,
            // the mode becomes DropDown and the ground branch above takes over.
            VerticalSpeed -= curGravity * Time.deltaTime;
            pos.y += VerticalSpeed * Time.deltaTime;

            if (VerticalSpeed <= 0)
            {
                aiUpDownMode = AIUpDownMode.DropDown;
            }
        }

        bool bShouldJumpCheck0 = false;
        bool bShouldJumpCheck1 = false;
        bool bShouldTurnCheck = false;
        // Three forward rays, each 10 units long, at heights 3, 1 and 1.5. A hit at the highest
        // ray means a tall obstacle that needs a lane change; the lower rays alone call for a
        // jump.
        if (Physics.Raycast(pos + Vector3.up * 3, Vector3.forward, out hitInfo, 10, Layer.ObstacleLayer))
        {
            bShouldJumpCheck0 = true;
        }
        if (Physics.Raycast(pos + Vector3.up * 1F, Vector3.forward, out hitInfo, 10, Layer.ObstacleLayer))
        {
            bShouldJumpCheck1 = true;
        }
        if (Physics.Raycast(pos + Vector3.up * 1.5F, Vector3.forward, out hitInfo, 10, Layer.ObstacleLayer))
        {
            bShouldTurnCheck = true;
        }

        banHandleTime -= Time.deltaTime;

        // The 0.5 s cooldown keeps an obstacle still in view from retriggering every frame, and no
        // reaction starts while rising.
        if (aiUpDownMode != AIUpDownMode.JumpUp && banHandleTime <= 0)
        {
            if (bShouldJumpCheck0)
            {
                banHandleTime = 0.5F;
                RandomTurn();
            }
            else if (bShouldJumpCheck1 || bShouldTurnCheck)
            {
                banHandleTime = 0.5F;
                Jump();
            }
        }

        UpdateStaticPosition(pos);

    }


    public bool isDie()
    {
        return die == true;
    }

    void UpdateScore()
    {
        if (!die) {
            // Distance score is the z travelled since spawn times the configured ratio, and it
            // freezes after death. For example, 100 units at a ratio of 2 gives 200.
            DistanceScore = (int)((PelvisPosition.z - StartPos.z) * SysConfig.Instance.DistanceToScoreRatio);
        }        
        AIInfo.curAIInfo.AIScore = score + DistanceScore;
    }

    void RandomTurn()
    {
        // From the middle lane the direction is a coin flip; from an edge lane it always turns
        // inward.
        if (PrevPosIdx == 0)
        {
            this.aiTurnMode = (Random.Range(0f, 1f) > 0.5f) ? AITurnMode.Left : AITurnMode.Right;
        }
        else if (PrevPosIdx == -1)
        {
            this.aiTurnMode = AITurnMode.Right;
        }
        else
        {
            this.aiTurnMode = AITurnMode.Left;
        }
    }

    public enum AIForwardMode
    {
        Run,
    }

    public enum AITurnMode
    {
        None,
        Left,
        Right,
    }

    public enum AIUpDownMode
    {
        None,
        JumpUp,
        DropDown,
    }


    /// <summary>
    /// Only the height is raised, so z-based scoring matches the transform.
    /// </summary>
    public Vector3 PelvisPosition
    {
        get
        {
            return transform.position + Vector3.up;
        }
    }

    /// <summary>
    /// The local path leaves the static Position unchanged.
    /// </summary>
    public void UpdateStaticPosition(Vector3 newPos, bool IsLocal = false)
    {
        if (IsLocal)
        {
            mTrans.localPosition = newPos;
        }
        else
        {
            Position = newPos;
            mTrans.position = newPos;
        }
    }

    void CrossFadeAnimation(string animName, bool Fade = true, bool StopAll = false)
    {
        if (animName == null || animName.Length == 0) return;

        // By default, only clips on the same layer are stopped, so crash or jump layers can blend
        // over the run.
        PlayMode mode = StopAll ? PlayMode.StopAll : PlayMode.StopSameLayer;

        if (Fade)
        {
            // The fade lasts one eighth of the clip, for example 0.1 s for a 0.8 s clip.
            anim.CrossFade(animName, anim[animName].length * 0.125F, mode);
        }
        else
        {
            anim.Play(animName, mode);
        }
    }

    void UpdateSteer()
    {
        Vector3 pos = transform.position;
        // An AI pushed beyond the outer lanes is clamped back and treated as standing in that edge
        // lane.
        if (pos.x > 4 || pos.x < -4)
        {
            PrevPosIdx = pos.x > 0 ? 1 : -1;
            pos.x = pos.x > 0 ? 4 : -4;

            UpdateStaticPosition(pos);
            return;
        }

        if (stopRun || idle)
        {
            return;
        }

        if (aiTurnMode != AITurnMode.None)
        {
            // The target is chosen once per turn, one lane over, unless the AI is already at that
            // edge.
            if (TargetPosIdx == PrevPosIdx)
            {
                if (aiTurnMode == AITurnMode.Left && PrevPosIdx != -1)
                {
                    TargetPosIdx = PrevPosIdx - 1;
                }

                if (aiTurnMode == AITurnMode.Right && PrevPosIdx != 1)
                {
                    TargetPosIdx = PrevPosIdx + 1;
                }
            }

            // At an edge there is nowhere to go, so aiTurnMode stays set and the check repeats
            // each frame.
            if (TargetPosIdx == PrevPosIdx)
            {
                return;
            }

            // At turnSpeed 10 and 60 fps, progress grows by about 0.167 per frame, reaching 1
            // after six frames.
            turningProgress += Time.deltaTime * turnSpeed;
            pos.x = Mathf.Lerp(roadPosDic[PrevPosIdx], roadPosDic[TargetPosIdx], turningProgress);


            // Reaching an outer lane finishes the turn at once.
            if (pos.x >= 4f)
            {
                pos.x = 4;
                turningProgress = 1f;
            }

            if (pos.x <= -4f)
            {
                pos.x = -4f;
                turningProgress = 1f;
            }

            UpdateStaticPosition(pos);

            // On arrival the target becomes the current lane and turning stops until aiTurnMode is
            // set again.
            if (turningProgress >= 1)
            {
                PrevPosIdx = TargetPosIdx;
                turningProgress = 0;

                aiTurnMode = AITurnMode.None;
                isTurnning = false;
            }
        }
    }

    //销毁AI
    public void DestoryAI()
    {
        // Also removes any fireball or lightning still flying toward the player, because their
        // coroutines stop with this object.
        Instance = null;
        Destroy(this.gameObject);

        if (fireball != null)
        {
            Destroy(fireball);
        }

        if (Lighting != null)
        {
            Destroy(Lighting);
        }
    }

    //==碰到障碍前进方向挡板
    public void HitBlockFrontSide()
    {
    }
    
    public void UseShieldProp()
    {
        if (SimDriving.Instance.ShieldEffect != null)
        {
            // The effect floats 2 units above the AI, and ShieldTimeOut removes it after 10 s.
            shieldEffectObj = Instantiate(SimDriving.Instance.ShieldEffect) as GameObject;
            shieldEffectObj.transform.parent = transform;
            shieldEffectObj.transform.localPosition = Vector3.up * 2F;
        }

        StartCoroutine(ShieldTimeOut(10F));
    }
    
    public void UseMouseTrapProp()
    {
        if (SimDriving.Instance)
        {
        }
    }
    public void UnderAttackByMouseTrap(GameObject mouseTrapPrefab)
    {
    }
    
    public void UseCowDungProp()
    {
        if (SimDriving.Instance)
        {
            SimDriving.Instance.UnderAttackByCowDung();
        }
    }
    
    public void UseFireballProp()
    {
        if (SimDriving.Instance)
        {
            // The fireball starts 1 unit above the AI and flies to the player over MoveFireball.
            fireball = Instantiate(SceneGen.Instance.fireBallPrefab) as GameObject;
            fireball.transform.position = transform.position + Vector3.up;
            
            // Flight time is the distance divided by 15, so a player 30 units away is hit after 2
            // s.
            float timer = Vector3.Distance(SimDriving.Instance.transform.position, transform.position) / 15f;
            
            StartCoroutine(MoveFireball(timer));
        }
    }
    
    public void UseLightningProp()
    {
        if (SimDriving.Instance)
        {
            Lighting = Instantiate(SceneGen.Instance.lightingPrefab) as GameObject;
            Lighting.transform.position = transform.position;
            StartCoroutine("MoveLighting");
        }
    }
    
    public void UnderAttackByFireball(GameObject fireBall)
    {
        Destroy(fireBall);
        
        // A shield destroys the fireball without any damage.
        if (isShield)
        {
            return;
        }
        
        // With 200 damage, OnAIHurt adds its own 2 s paralysis, and this method starts another of
        // 3 s.
        OnAIHurt(200f);
        
        StartCoroutine(UnderAttackParalysis(3f));
        CrossFadeAnimation("UnderAttack_FireBall");

        GameObject obj = Instantiate(SceneGen.Instance.fireBallParticle) as GameObject;
        obj.transform.parent = transform;
        obj.transform.position = transform.position + new Vector3(0, 2, -1);
        
        stopRun = true;
    }
    
    public void UnderAttackByLightning(GameObject lightningPrefab)
    {
        SoundMgr.Instance.playEffect(EffectMusic.Lightning);
        GameObject lighting = Instantiate(lightningPrefab) as GameObject;
        // The strike effect appears 8 units up and is removed by AutoDestoryObject, even when the
        // shield blocks the damage.
        lighting.transform.position = transform.position + Vector3.up * 8F;
        lighting.AddComponent<AutoDestoryObject>();
        
        if (isShield)
        {
            return;
        }
        
        CrossFadeAnimation("UnderAttack_Lightning");
        stopRun = true;
        StartCoroutine(UnderAttackParalysis(2f));
        OnAIHurt(160f);
    }
    
    IEnumerator UnderAttackParalysis(float delat)
    {
        yield return new WaitForSeconds(delat);
        
        // With several paralyses running, the first to finish sets the AI running again.
        stopRun = false;
        CrossFadeAnimation("Run", false, true);
    }

    IEnumerator MoveFireball(float progressMax = 1F)
    {
        float curProgress = 0F;
        
        Vector3 startPos = fireball.transform.position;
        
        // In the first half of the flight time, the fireball moves toward a point 8 units above
        // the player. The lerp fraction reaches 0.5 here.
        while (curProgress < progressMax / 2F)
        {
            yield return null;
            
            curProgress += Time.deltaTime;
            
            fireball.transform.position = Vector3.Lerp(startPos, SimDriving.Position + Vector3.up * 8F, curProgress / progressMax);
        }
        
        // The second phase starts from the current spot toward just ahead of the player; the
        // fraction continues from 0.5 to 1.
        startPos = fireball.transform.position;
        
        while (curProgress < progressMax)
        {
            yield return null;
            
            curProgress += Time.deltaTime;
            
            fireball.transform.position = Vector3.Lerp(startPos, SimDriving.Position + new Vector3(0F, 1F, 2F), curProgress / progressMax);
        }
        
        // Damage to the player happens only after the full flight time.
        SimDriving.Instance.UnderAttackByFireball(fireball);
        fireball = null;
    }
    private IEnumerator MoveLighting()
    {
        isArived = false;
        while (!isArived)
        {
            // The player's position is re-read each frame, so the bolt homes in on a moving
            // target.
            Vector3 targetPosition = SimDriving.Position;
            
            distance = Vector3.Distance(Lighting.transform.position, targetPosition);

            Lighting.transform.LookAt(targetPosition);
            
            // Both distances are measured from the same position, so the pitch offset is 15
            // degrees each frame.
            float angle = Mathf.Min(1, Vector3.Distance(Lighting.transform.position, targetPosition) / distance) * 15;
            
            Lighting.transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -45, 45), 0, 0);
            
            float currentDis = Vector3.Distance(Lighting.transform.position, targetPosition);
            
            // The step never exceeds the remaining distance; at moveSpeed 50 and 60 fps, it is
            // about 0.83 units per frame.
            Lighting.transform.Translate(Vector3.forward * Mathf.Min(moveSpeed * Time.deltaTime, currentDis));
            
            // Within 4 units the player is struck, the bolt is destroyed and the loop ends.
            if (currentDis < 4)
            {
                SimDriving.Instance.UnderAttackByLightning();
                Destroy(Lighting);
                isArived = true;
            }

            yield return null;
        }
    }

    IEnumerator ShieldTimeOut(float delta)
    {
        // isShield is true for the full 10 s, and damage handlers check it before applying damage.
        isShield = true;
        yield return new WaitForSeconds(delta);
        Destroy(shieldEffectObj);
        shieldEffectObj = null;
        isShield = false;
    }

    public void UpdateHp()
    {
        // Each full second, both pools lose 5, and the timer restarts from 0. From 2000, that
        // drain alone empties a pool in 400 s.
        HpTimer += Time.deltaTime;
        if (HpTimer >= 1f)
        {
            Hp_AI -= 5;
            Hp_Player -= 5;
            HpTimer = 0;
        }

        // AI death stops its running, movement and distance scoring.
        if (Hp_AI <= 0)
        {
            this.die = true;
            stopRun = true;
        }

        // Warnings appear below 10%, that is, under 200 health.
        if (Hp_Player / 2000f  < 0.1f) {
            MiniMapAndHp.Instance.ShowPlayerWarning();
        }

        if (Hp_AI / 2000f < 0.1f)
        {
            Debug.Log(Hp_AI / 2000f);
            MiniMapAndHp.Instance.ShowAIWarning();
        }

        // This check runs every frame, but OnEndStage is started only once after the
        // player's health hits zero.
        if (Hp_Player <= 0 && !endStageStarted)
        {
            StartCoroutine(OnEndStage());
        }
        else if (!endStageStarted && isDie() && AIInfo.curAIInfo.AIScore < (int)SceneManager.Instance.RunningScore_BeforeBuff)
        {
            StartCoroutine(OnEndStage());
        }
    }

    bool die = false;
    bool endStageStarted = false;

    public void OnPlayerHurt(float value)
    {
        SimDriving.Instance.stopRun = true;
        StartCoroutine(SimDriving.Instance.UnderAttackParalysis(1f));
        // Damage is cut by the fight buff as a percentage. For example, 200 damage with a buff of
        // 20 removes 160.
        Hp_Player -= value * (1-PlayerFightBuff /100f);
    }

    public void OnAIHurt(float value)
    {
        StartCoroutine(ShowVertigo(2f));
        // Hits of 150 or more also paralyse the AI for 2 s; the 80-point obstacle hit only shows
        // the vertigo marker.
        if (value >= 150)
        {
            stopRun = true;
            StartCoroutine(UnderAttackParalysis(2f));
        }
        Hp_AI -= value;
    }

    public IEnumerator OnEndStage()
    {
        // The flag is set before the wait, so UpdateHp cannot start a second end sequence during
        // the delay.
        endStageStarted = true;
        // The AI's remaining health is stored on AIInfo before the stage ends.
        AIInfo.curAIInfo.Hp_AI = Hp_AI;

        yield return new WaitForSeconds(1);
        StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
        Global.Instance.Resume();
    }

    public IEnumerator ShowVertigo(float delta)
    {
        Vertigo.SetActive(true);
        yield return new WaitForSeconds(delta);
        Vertigo.SetActive(false);
    }

    ///// team

    void OnTriggerEnter(Collider other)
    {
        // Obstacles are ignored while the shield is up.
        if (other.gameObject.layer == Layer.OBSTACLE && !isShield)
        {
            // The AI is hit with probability 100 minus aiWinProbability percent. At 60 that means
            // 40%, and the nearest obstacles in its lane are then cleared.
            if (Random.Range(0f,100f)>aiWinProbability) {
                SceneGen.Instance.ClearObstaclesInAvatarRoadPosNearest(Position);
                OnAIHurt(80);
            }                       
        }       
    }
}
