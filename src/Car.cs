/*
 * Drives one car in the runner. A player car plays animation states in response to SimDriving
 * input events. An unmanned car (isUnmanned with an active trigger) moves itself forward along z,
 * follows the ground, and switches SimDriving's jump-car mode on and off as the player approaches
 * and passes it. Damage is shown by swapping child parts for prefabs and undone by RecoverCar.
 * Glinting is shared state: OnStartGlint tints the renderers and sets isGlint, UpdateCarGlint
 * pulses emission each frame while it is set, and EndGlint resets both.
 */
using UnityEngine;
using game.main;
using System.Collections.Generic;

public class Car : MonoBehaviour
{
    public enum CarState
    {
        Run,
        TurnLeft,
        TurnRight,
        Jump,
        Down,
        Dead,
        Stay,
    }
    public enum EventCodeCarMove
    {
        Run,
        TurnLeft,
        TurnRight,
        Jump,
        Down,
        Dead
    }

    public class Event : Events.AbstractEvent
    {
        public Car car;

        public static Event Create(Car e)
        {
            Event re = new Event();
            re.car = e;
            return re;
        }
    }

    public static readonly string Event_Create = "Event_create_Car";
    /// <summary>
    /// Created on the first read of carMoveEventDict, not at startup.
    /// </summary>
    private EventDictionary<EventCodeCarMove, CarState> mEventDictCarMove;

    [HideInInspector]
    public float MoveSpeed=18f;   //车子速度以后要做成配置

    [Header("本车所带的Run动作")]
    public string runAnimation = "SpurtRun";
    [Header("本车所带的TurnLeft动作")]
    public string runLeftAnimation = "RunLeftCar";
    [Header("本车所带的TurnRight动作")]
    public string runRightAnimation = "RunRightCar";
    [Header("本车所带的Jump动作")]
    public string JumpAnimation = "JumpCar";
    [Header("本车所带的Down动作")]
    public string DownAnimation = "DownCar";

    public Animation anim;

    private CarState _carState;     //车子状态
    

    //车子血条
    [Header("车子血条")]
    public Transform HPTransform;
    public IDrawHP drawHp;

    //车子材质
    [Header("车子材质")]
    public List<Renderer> carRenderer;

    [Header("车子掉落部件")]
    public List<GameObject> carComponents;        //车子掉落的部件

    [Header("车子掉落部件对应的预设")]
    public GameObject[] componentsPrefab;        
    [Header("预设生成的位置")]
    public Transform componentPos;

    /// <summary>
    /// Latch so jump-car mode is switched on only once, on the first frame this car is 0 to 15
    /// units ahead of the player.
    /// </summary>
    private bool Triggered = false;
    [HideInInspector]
    public bool isUnmanned = false;

   [Header("无人驾驶触发器")]
    public UnmannedTrigger unmannedTri;
    /// <summary>
    /// Accumulates downward at 20 units per second squared while the unmanned car is more than 0.2
    /// above the ground.
    /// </summary>
    float verticalSpeed;                           //Y轴向上速度

    //车辆闪烁总时间
    float glintSpeed = 5f;
    //车辆闪烁时间
    float glintTime = 0.3f;
    //车辆闪烁最大值
    float maxEmission = 1f;
    //车辆闪烁最小值
    float minEmission = -1f;
    /// <summary>
    /// While set, UpdateCarGlint rewrites the emission strength every frame from the countdown in
    /// glintSpeed.
    /// </summary>
    bool isGlint = false;

    [Header("展示台的铁轨")]
    public GameObject show_rail;

    public CarState carState
    {
        get { return _carState; }
    }

    // Use this for initialization
    void Start()
    {
       
    }

    void Update()
    {
        // Unmanned movement runs only when both conditions hold; a player car goes straight to the
        // glint update.
        if (isUnmanned && unmannedTri.IsTriggerActiv)
        {
            Unmanned();
            if(!Triggered)
            {
                // The gap is the car's z minus the player's z, so 0 to 15 means the car is just
                // ahead; e.g. car at 110 and player at 100 gives 10, which switches the mode on.
                if( (transform.position.z - SimDriving.Position.z) <= 15 && (transform.position.z - SimDriving.Position.z) >= 0)
                {
                    SimDriving.Instance.getOpenJumpCarMode = true;
                    Debug.LogError("_IsOpenJumpCarMode+ _IsOpenJumpCarMode" + gameObject.name);
                    Triggered = true;
                }
            }
            // A negative gap means the player has passed the car, so the mode is cleared and the
            // car is destroyed after 0.2 seconds.
            if(transform.position.z - SimDriving.Position.z < 0)
            {
                SimDriving.Instance.getOpenJumpCarMode = false;
                GameObject.Destroy(gameObject, 0.2f);
            }
           
        }

        UpdateCarGlint();
    }

    /// <summary>
    /// Reactivates every damaged part and stops glinting; prefabs already spawned under
    /// componentPos are left in place.
    /// </summary>
    public void RecoverCar()
    {
        for (int i = 0; i < carComponents.Count; i++)
        {
            carComponents[i].SetActive(true);
        }
        EndGlint();
    }

    /// <summary>
    /// 加载车子的碰撞恢复后的状态
    /// </summary>
    /// <param name="time"></param>
    public void UpdateCarComponent(int time)
    {
        // Only null lists are guarded. time must be at least 1 and a valid index into
        // carComponents, and time - 1 into componentsPrefab; for time 2, parts 0 and 2 are hidden
        // and componentsPrefab[1] is spawned.
        if (carComponents == null || componentsPrefab == null)
            return;
       
        carComponents[0].gameObject.SetActive(false);
        carComponents[time].gameObject.SetActive(false);
        GameObject go = Instantiate(componentsPrefab[time-1]) as GameObject;
        // Passing false keeps the prefab's local position, rotation and scale relative to
        // componentPos.
        go.transform.SetParent(this.componentPos, false);
    }

    public void OnStartGlint(Color color)
    {
        isGlint = true;
        // Announces this car through GlobalDispatcher before tinting; Unmanned calls this every
        // frame, so an unmanned car re-sends the event and re-tints each frame.
        GlobalDispatcher.dispatchEvent(Event_Create, Car.Event.Create(this));
        for (int i = 0; i < carRenderer.Count; i++)
        {
            carRenderer[i].material.SetColor("_Color", color);
        }
    }
    public void OnStartGlintBefore()
    {
        // Sends the same event as OnStartGlint without tinting or starting the pulse.
        GlobalDispatcher.dispatchEvent(Event_Create, Car.Event.Create(this));
    }

    public void EndGlint()
    {
        isGlint = false;
        for (int i = 0; i < carRenderer.Count; i++)
        {
            carRenderer[i].material.SetColor("_Color", Color.white);
            // White colour with zero emission is the resting look.
            carRenderer[i].material.SetFloat("_V_CW_Emission_Strength", 0);
        }
    }
    private void UpdateCarGlint()
    {
        if (isGlint)
        {
            glintSpeed -= Time.deltaTime;
            for (int i = 0; i < carRenderer.Count; i++)
            {
                // PingPong over glintTime (0.3) gives a 0-to-1 triangle wave with a 0.6 second
                // period, mapped onto -1..1; e.g. glintSpeed 4.85 gives PingPong 0.05, a ratio of
                // about 0.17 and E of about -0.67.
                float E = Mathf.Lerp(minEmission, maxEmission, Mathf.PingPong(glintSpeed, glintTime) / glintTime);
                carRenderer[i].material.SetFloat("_V_CW_Emission_Strength", E);
            }
        }
    }

    void Unmanned()
    {
        OnStartGlint(Color.green);

        // The next position starts from the current one; only z advances by speed here, and y is
        // settled below.
        Vector3 pos = transform.position;
        pos.z += MoveSpeed * Time.deltaTime;
        Vector3 heightPoint = pos;
		float distance = 100f;
		RaycastHit hit;
		// Ground height comes from a 2-unit ray cast down from 1 unit above on the block layer, or
		// failing that a 100-unit ray from 3.6 above on the slope layer. With no hit, heightPoint
		// keeps the current y, so the car holds its height.
		if (Physics.Raycast (transform.position + Vector3.up , Vector3.down, out hit, 2f, Layer.BlockLayer) ||
			Physics.Raycast (transform.position + Vector3.up * 3.6f, Vector3.down, out hit, distance, Layer.RoadSlopeLayer)) 
		{
			heightPoint = hit.point;
		}

		// More than 0.2 above ground means falling, clamped so the car never sinks below the hit
		// point; otherwise it snaps to the ground.
		if (transform.position.y > heightPoint.y + 0.2f)
		{
			verticalSpeed -= 20 * Time.deltaTime;
			pos.y += verticalSpeed * Time.deltaTime;
			if (pos.y < heightPoint.y)
			{
				pos.y = heightPoint.y;
			}
		}
		else
		{
			pos.y = heightPoint.y;
		}

        transform.position = pos;
    }

    public void SwitchCarState(CarState state)
    {
        // Unmanned cars ignore input-driven state changes, so their stored state stays as it was.
        if (isUnmanned) return;
        _carState = state;

        // Dead has no case, so it falls back to the Run clip while carState still records Dead.
        string carAnim = "Run";

        switch (state)
        {
            case CarState.TurnLeft: carAnim = "TurnLeft"; break;   //车子插入的动作
            case CarState.TurnRight: carAnim = "TurnRight"; break;
            case CarState.Run: carAnim = "Run"; break;
            case CarState.Jump: carAnim = "Jump"; break;
            case CarState.Down: carAnim = "Downslide"; break;
            case CarState.Stay: carAnim = "Stay"; break;
                    
        }

		CrossFadeAnimation(carAnim);
        if (carAnim != "Run")
        {
            // Any non-run clip queues Run behind it, so the car returns to running when the action
            // clip ends.
            anim.PlayQueued("Run");
        }
    }

    void CrossFadeAnimation(string animName, bool Fade = true, bool StopAll = false)
    {
        // Empty names are ignored; a name with no clip in anim fails at anim[animName].
        if (animName == null || animName.Length == 0)
            return;

        PlayMode mode = StopAll ? PlayMode.StopAll : PlayMode.StopSameLayer;

        if (Fade)
        {
            // Fade time is one eighth of the clip length; e.g. a 0.8 second clip blends in over
            // 0.1 seconds.
            anim.CrossFade(animName, anim[animName].length * 0.125f, mode);
        }
        else
            anim.Play(animName, mode);
    }

    #region  车子的状态改变

    //RoleStartLeft
    public void RoleStartLeft(Params.Param arg)
    {
        SwitchCarState(CarState.TurnLeft);
    }

    //RoleStartRight
    public void RoleStartRight(Params.Param arg)
    {
        SwitchCarState(CarState.TurnRight);
    }

    //RoleJump
    public void RoleJump(Params.Param arg)
    {
        SwitchCarState(CarState.Jump);
    }

    //RoleDown
    public void RoleDown()
    {
        SwitchCarState(CarState.Down);
    }

    /// <summary>
    /// Paired with OnDisable so a disabled or destroyed car stops receiving SimDriving input;
    /// SimDriving.Instance must exist when this car is enabled.
    /// </summary>
    void OnEnable()
    {
        SimDriving.Instance.RoleStartLeft += RoleStartLeft;
        SimDriving.Instance.RoleStartRight += RoleStartRight;
        SimDriving.Instance.RoleStartJumpUp += RoleJump;
        SimDriving.Instance.RoleSartDown += RoleDown;
    }

    void OnDisable()
    {
        SimDriving.Instance.RoleStartLeft -= RoleStartLeft;
        SimDriving.Instance.RoleStartRight -= RoleStartRight;
        SimDriving.Instance.RoleStartJumpUp -= RoleJump;
        SimDriving.Instance.RoleSartDown -= RoleDown;
    }

    #endregion


    
    public void SetShowRailVisible(bool flag)
    {
        // The rail is optional; without one the call does nothing.
        if (show_rail)
        {
            show_rail.SetActive(flag);
        }
    }

    #region 性能优化 ------By state
    public EventDictionary<EventCodeCarMove, CarState> carMoveEventDict
    {
        get
        {
            if(mEventDictCarMove == null)
            {
                mEventDictCarMove = EventDictionary<EventCodeCarMove, CarState>.Create();
            }
            return mEventDictCarMove;
        }
    }

    #endregion
}
