using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's runner, on the avatar's object. While a stage runs and nothing stops it, it runs
/// forward along z at runSpeed; each frame it publishes its position in Position. The rival's
/// attacks land here.
/// </summary>
public class SimDriving : MonoBehaviour, IDealInput
{
	public static SimDriving Instance;

	/// <summary>
	/// The runner's last position.
	/// </summary>
	public static Vector3 Position;

	/// <summary>
	/// The shield's look, which a shielded character carries.
	/// </summary>
	public GameObject ShieldEffect;

	public float runSpeed = 20f;

	/// <summary>
	/// Set while the runner is knocked still.
	/// </summary>
	public bool stopRun = false;

	Avatar avatar;

	void Awake()
	{
		Instance = this;
		Position = transform.position;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
		if (input)
		{
			input.onPress -= OnInputPress;
			input.onDrag -= OnInputDrag;
		}
	}

	void Update()
	{
		if (SceneManager.IsInStage && !stopRun)
		{
			transform.position += Vector3.forward * (runSpeed * Time.deltaTime);
		}
		UpdateSteer();
		Position = transform.position;
		UpdateRun();
	}

	public Avatar GetAvatar()
	{
		if (!avatar)
		{
			avatar = GetComponent<Avatar>();
		}
		return avatar;
	}

	/// <summary>
	/// The fireball is used up; it hurts like the rival's own fireball hit (200).
	/// </summary>
	public void UnderAttackByFireball(GameObject fireball)
	{
		Destroy(fireball);
		HurtByRival(200f);
	}

	public void UnderAttackByLightning()
	{
		HurtByRival(160f);
	}

	/// <summary>
	/// Slipping on dung costs no health, only a moment standing still.
	/// </summary>
	public void UnderAttackByCowDung()
	{
		stopRun = true;
		StartCoroutine(UnderAttackParalysis(1.5f));
	}

	/// <summary>
	/// Keeps the runner still for the given seconds.
	/// </summary>
	public IEnumerator UnderAttackParalysis(float delay)
	{
		yield return new WaitForSeconds(delay);
		stopRun = false;
	}

	/// <summary>
	/// In a duel the rival keeps the health and knocks the runner still; otherwise the runner is
	/// only knocked still.
	/// </summary>
	void HurtByRival(float damage)
	{
		if (AvatarAI.Instance)
		{
			AvatarAI.Instance.OnPlayerHurt(damage);
			return;
		}
		stopRun = true;
		StartCoroutine(UnderAttackParalysis(1f));
	}

	/// <summary>
	/// Whether the home stand shows the role and the pet (the pet screen shows the pet alone).
	/// </summary>
	public static bool isShowAvatar = true;
	public static bool isShowPet = true;

	/// <summary>
	/// The runner's moves, for the pet that follows it.
	/// </summary>
	public event System.Action<Params.Param> RoleStartRun;
	public event System.Action<Params.Param> RoleStartJump;
	public event System.Action<Params.Param> RoleStartJumpUp;
	public event System.Action<Params.Param> RoleFalled;
	public event System.Action<Params.Param> RoleRunHouse;
	public event System.Action<Params.Param> RoleJumpFromHouse;
	public event System.Action<Params.Param> RoleStartLeft;
	public event System.Action<Params.Param> RoleStartRight;
	public event System.Action<Params.Param> RoleFlyStart;
	public event System.Action<Params.Param> RoleFlyEnd;
	public static event System.Action<Params.Param> RoleStartPetShowIn;

	/// <summary>
	/// Set while the runner rides its flying mount.
	/// </summary>
	public bool flying;

	public bool IsFlying()
	{
		return flying || Time.time < flyUntil;
	}

	// ---- the run: start, speed, lanes, pickups, obstacles, death and revive, prop effects ----

	/// <summary>
	/// Dispatched (GlobalDispatcher) when the runner falls and a revive may be offered, and when it
	/// gets up again by itself (a revive with its effect).
	/// </summary>
	public const string Event_Revive = "SimDriving_Revive";
	public const string Event_AutoRevive = "SimDriving_AutoRevive";

	/// <summary>
	/// Dispatched when the role skill's time is over.
	/// </summary>
	public const string Event_DalvivoSkillEnd = "Event_DalvivoSkillEnd";

	/// <summary>
	/// Seconds the role skill lasts, and the delay before it starts once fired.
	/// </summary>
	public float skillPeriod = 8f;
	public float skillIgniteDelay = 0.5f;

	/// <summary>
	/// Half the width of a lane: a pickup or obstacle this close in x is in the runner's lane.
	/// </summary>
	const float HalfLane = 2f;

	/// <summary>
	/// The magnet pulls in pickups this far ahead, in every lane.
	/// </summary>
	const float MagnetRange = 10f;

	/// <summary>
	/// Called once the runner really starts running, after the start delay.
	/// </summary>
	public event Action RealStart;

	/// <summary>
	/// While the role skill lasts, its timer; null otherwise.
	/// </summary>
	public SkillTimer DalvivoSkillTimer { get; private set; }

	/// <summary>
	/// True between firing the role skill and its start.
	/// </summary>
	public bool IsIgnitingSkill { get; private set; }

	public bool IsDead { get; private set; }

	public Transform mTrans { get { return transform; } }

	/// <summary>
	/// Set while the run counts for score (from the start of a stage's run).
	/// </summary>
	public bool IsInRealScoreMode;

	PlayerSpeed playerSpeed = new PlayerSpeed();
	int laneIndex = 1;
	float lastZ;
	bool oneshotShield;
	float magnetUntil;
	float flyUntil;
	float spurtUntil;
	float bigSizeUntil;

	/// <summary>
	/// Puts the runner at the start of a new run, in the middle lane.
	/// </summary>
	public void ResetRun(Vector3 startPos)
	{
		transform.position = startPos;
		CheckPosIdx();
		UpdateStaticPosition(startPos, true);
		lastZ = startPos.z;
		playerSpeed.Reset();
		runSpeed = playerSpeed.GetCurrentSpeed();
		IsDead = false;
		stopRun = false;
		IsIgnitingSkill = false;
		DalvivoSkillTimer = null;
		oneshotShield = false;
		IsInRealScoreMode = true;
		magnetUntil = flyUntil = spurtUntil = bigSizeUntil = slideUntil = 0f;
		IsAccelerate = IsBeforeAccelerate = false;
		changingLane = false;
		jumpStart = -1f;
		ListenInput();
	}

	/// <summary>
	/// Holds the runner for delay seconds (at least until the next frame, as the engine's wait
	/// does, so the window that starts it hears RealStart), then lets it run.
	/// </summary>
	public IEnumerator StartRunning_Coroutine(float delay)
	{
		stopRun = true;
		yield return new WaitForSeconds(delay);
		stopRun = false;
		if (RealStart != null)
		{
			RealStart();
		}
	}

	/// <summary>
	/// The schedule's (or the road's) speed; twice that while sprinting.
	/// </summary>
	public void CheckNewSpeed()
	{
		float speed = playerSpeed.GetCurrentSpeed();
		runSpeed = Time.time < spurtUntil ? speed * 2f : speed;
	}

	public float GetCurrentSpeed()
	{
		return runSpeed;
	}

	public float GetCurrentGroundSpeed()
	{
		return stopRun || IsDead ? 0f : runSpeed;
	}

	public int GetCurrentLane()
	{
		return laneIndex;
	}

	/// <summary>
	/// The lane nearest to the runner's x.
	/// </summary>
	public void CheckPosIdx()
	{
		float best = float.MaxValue;
		for (int i = 0; i < SceneGen.listLane.Length; i++)
		{
			float d = Mathf.Abs(SceneGen.listLane[i].x - transform.position.x);
			if (d < best)
			{
				best = d;
				laneIndex = i;
			}
		}
	}

	/// <summary>
	/// Moves the runner there (and publishes it in Position); unless forced, not while knocked still.
	/// </summary>
	public void UpdateStaticPosition(Vector3 pos, bool force)
	{
		if (force || !stopRun)
		{
			transform.position = pos;
			Position = pos;
		}
	}

	void UpdateRun()
	{
		if (!SceneManager.IsInStage || IsDead)
		{
			lastZ = transform.position.z;
			return;
		}
		playerSpeed.UpdateTimer();
		if (!SysConfig.Instance.SpeedTimeConfig.Effective || Time.time < spurtUntil)
		{
			CheckNewSpeed();
		}
		if (DalvivoSkillTimer != null)
		{
			DalvivoSkillTimer.Update();
		}
		float z = transform.position.z;
		if (GameTime.Instance)
		{
			GameTime.Instance.CheckGameTimeTrans(SceneManager.Instance.Distance);
		}
		foreach (RoadClip clip in SceneGen.Instance.GetRoadClips())
		{
			if (!clip || clip.StartZ > z + MagnetRange || clip.EndZ < lastZ)
			{
				continue;
			}
			foreach (Prop prop in clip.GetComponentsInChildren<Prop>())
			{
				if (IsReached(prop.transform.position, z) || (Time.time < magnetUntil && prop.transform.position.z > lastZ && prop.transform.position.z <= z + MagnetRange))
				{
					Destroy(prop.gameObject);
					PropManager.Instance.OnEatProp(prop.propIndex);
				}
			}
			foreach (Obstacle ob in clip.GetComponentsInChildren<Obstacle>())
			{
				if (!ob.IsFlyAway && IsReached(ob.transform.position, z) && !IsAbove(ob))
				{
					HitObstacle(ob);
					if (IsDead)
					{
						break;
					}
				}
			}
			if (IsDead)
			{
				break;
			}
		}
		lastZ = z;
		SceneGen.Instance.UpdateRoad(z);
	}

	/// <summary>
	/// In the runner's lane and passed in this frame.
	/// </summary>
	bool IsReached(Vector3 pos, float z)
	{
		return Mathf.Abs(pos.x - transform.position.x) < HalfLane && pos.z > lastZ && pos.z <= z;
	}

	/// <summary>
	/// Above the obstacle's box: a jump clears a low block, while a high one (as high as the jump,
	/// AvatarAI's 3 m probe) still needs a lane change.
	/// </summary>
	bool IsAbove(Obstacle ob)
	{
		BoxCollider box = ob.GetComponent<BoxCollider>();
		return box && transform.position.y >= ob.transform.position.y + box.center.y + box.size.y / 2f;
	}

	/// <summary>
	/// A monster met in a jump or a slide is beaten. Sprinting, flying, big, in the skill's time or
	/// going through: the obstacle is knocked away. A shield is used up on it. Otherwise the runner
	/// falls.
	/// </summary>
	void HitObstacle(Obstacle ob)
	{
		bool jumping = jumpStart >= 0f;
		if (ob is SmallMonster && (jumping || Time.time < slideUntil))
		{
			SceneManager.Instance.OnMonsterBeaten(jumping);
			ob.FlyAway(Role.AttackSource.Avatar);
			return;
		}
		if (Time.time < spurtUntil || IsFlying() || Time.time < bigSizeUntil || DalvivoSkillTimer != null || SceneManager.Instance.IsMultiThrough)
		{
			ob.FlyAway(Role.AttackSource.Avatar);
			return;
		}
		if (oneshotShield)
		{
			oneshotShield = false;
			ob.FlyAway(Role.AttackSource.Avatar);
			return;
		}
		Die();
	}

	/// <summary>
	/// The runner falls and stops; the revive offer decides whether the run goes on.
	/// </summary>
	public void Die()
	{
		if (IsDead)
		{
			return;
		}
		IsDead = true;
		stopRun = true;
		GlobalDispatcher.dispatchEvent(Event_Revive);
	}

	/// <summary>
	/// Gets up and runs on; the obstacles just ahead in the lane are cleared first. With effect the
	/// revive is shown (Event_AutoRevive).
	/// </summary>
	public void Revive(bool effect)
	{
		if (!IsDead)
		{
			return;
		}
		float z = transform.position.z;
		foreach (RoadClip clip in SceneGen.Instance.GetRoadClips())
		{
			foreach (Obstacle ob in clip.GetComponentsInChildren<Obstacle>())
			{
				Vector3 p = ob.transform.position;
				if (p.z >= z - 1f && p.z <= z + runSpeed * 2f)
				{
					ob.FlyAway(Role.AttackSource.Avatar);
				}
			}
		}
		SceneManager.Instance.reviveTimes++;
		IsDead = false;
		stopRun = false;
		if (effect)
		{
			GlobalDispatcher.dispatchEvent(Event_AutoRevive);
		}
	}

	/// <summary>
	/// Fires the role skill: free when byProp, else only with a full gauge, which it empties. Not
	/// while it already lasts.
	/// </summary>
	public void IgniteDefaultSkill(bool byProp, bool immediate)
	{
		if (DalvivoSkillTimer != null || IsIgnitingSkill || IsDead)
		{
			return;
		}
		SceneManager mgr = SceneManager.Instance;
		if (!byProp && mgr.Energy < mgr.GetCurrentEnergyThreshold())
		{
			return;
		}
		mgr.ClearEnergy();
		StatisticTrigger.Instance.Trigger(StatisticType.TotalIgniteSkill, 1);
		if (immediate)
		{
			StartSkill();
		}
		else
		{
			StartCoroutine(IgniteSkill_Coroutine());
		}
	}

	IEnumerator IgniteSkill_Coroutine()
	{
		IsIgnitingSkill = true;
		yield return new WaitForSeconds(skillIgniteDelay);
		IsIgnitingSkill = false;
		StartSkill();
	}

	/// <summary>
	/// The skill lasts skillPeriod; the role's skill object (SceneGen/Skills/Skill_Role<index>,
	/// if the role has one) starts at the runner and clears the road ahead while it lasts, then goes.
	/// </summary>
	void StartSkill()
	{
		DalvivoSkillTimer = new SkillTimer(null, skillPeriod, delegate
		{
			DalvivoSkillTimer = null;
			GlobalDispatcher.dispatchEvent(Event_DalvivoSkillEnd);
		});
		Avatar avatar = GetAvatar();
		int roleIndex = avatar && avatar.m_data != null ? avatar.m_data.roleInfo.roleIndex : 0;
		GameObject prefab = Resources.Load<GameObject>(SkillFolder + roleIndex);
		if (prefab)
		{
			GameObject skill = Instantiate(prefab, transform.position, Quaternion.identity) as GameObject;
			skill.transform.parent = transform;
			skill.SetActive(true);
			Destroy(skill, skillPeriod);
		}
	}

	const string SkillFolder = "SceneGen/Skills/Skill_Role";

	public void StartMagnetHolding(float seconds)
	{
		magnetUntil = Time.time + seconds;
	}

	public void StartFlyTime(float seconds, bool withEffect, bool byMount)
	{
		flyUntil = Time.time + seconds;
	}

	public void startSpurt(float seconds, bool withEffect)
	{
		spurtUntil = Time.time + seconds;
	}

	public void StartBigSize(float seconds)
	{
		bigSizeUntil = Time.time + seconds;
	}

	public void IgniteOneshotShield()
	{
		oneshotShield = true;
	}

	/// <summary>
	/// Knocks away every obstacle up to range metres ahead.
	/// </summary>
	public void IgniteBigBomb(float range)
	{
		float z = transform.position.z;
		foreach (RoadClip clip in SceneGen.Instance.GetRoadClips())
		{
			foreach (Obstacle ob in clip.GetComponentsInChildren<Obstacle>())
			{
				float dz = ob.transform.position.z - z;
				if (dz >= 0f && dz <= range)
				{
					ob.FlyAway(Role.AttackSource.Avatar);
				}
			}
		}
	}

	/// <summary>
	/// The summoned attacker clears the nearest obstacle in the runner's lane.
	/// </summary>
	public void OnPropSummonAttackObject()
	{
		SceneGen.Instance.ClearObstaclesInAvatarRoadPosNearest(transform.position);
	}

	/// <summary>
	/// How far along the road the runner is.
	/// </summary>
	public float PosZ
	{
		get { return Position.z; }
	}

	// ---- bosses: forward modes, accelerate strips, the boss entrance ----

	public enum ForwardMode
	{
		Idle,
		Run,
		Accelerate,
	}

	public ForwardMode forwardMode { get; private set; } = ForwardMode.Run;

	/// <summary>
	/// Set by an accelerate strip: the runner sprints, and with IsBeforeAccelerate (the strip
	/// before a boss) it charges the boss for BossAttackTime seconds. pos_x is where it entered.
	/// </summary>
	public bool IsAccelerate;
	public bool IsBeforeAccelerate;
	public float BossAttackTime;
	public float pos_x;

	/// <summary>
	/// False while a scripted move (the boss entrance) holds the runner; steering waits for it.
	/// </summary>
	public bool IsControllable { get; private set; } = true;

	public Animation anim
	{
		get
		{
			Animation a = GetComponent<Animation>();
			return a ? a : gameObject.AddComponent<Animation>();
		}
	}

	/// <summary>
	/// Idle holds the runner in place; Run runs on; Accelerate sprints for the boss charge time
	/// (3 s when none is set).
	/// </summary>
	public void SwitchForwardMode(ForwardMode mode, bool withEffect = true)
	{
		forwardMode = mode;
		stopRun = mode == ForwardMode.Idle;
		if (mode == ForwardMode.Accelerate)
		{
			startSpurt(BossAttackTime > 0f ? BossAttackTime : 3f, withEffect);
			CheckNewSpeed();
		}
	}

	public void OnShowAccelerateEff()
	{
		UITipMount.ShowTip(UITipId.Accelerate, null);
	}

	public void SetControllable(bool controllable)
	{
		IsControllable = controllable;
	}

	// ---- steering: the player's swipes change lane, jump and slide ----

	/// <summary>
	/// A drag this long (screen pixels) is a swipe; one swipe per touch.
	/// </summary>
	const float SwipeLength = 30f;

	/// <summary>
	/// Sideways speed of a lane change; height and seconds of a jump; seconds of a slide.
	/// </summary>
	public float laneChangeSpeed = 40f;
	public float jumpHeight = 3f;
	public float jumpTime = 0.8f;
	public float slideTime = 0.8f;

	UIEventListener input;
	bool swiped;
	bool changingLane;
	float jumpStart = -1f;
	float jumpBaseY;
	float slideUntil;

	/// <summary>
	/// Hears the screen's touches: the listener on the object that gets every touch (UICamera's
	/// generic handler, Global.uiEventListener).
	/// </summary>
	void ListenInput()
	{
		UIEventListener listener = Global.Instance.uiEventListener;
		if (input == listener)
		{
			return;
		}
		if (input)
		{
			input.onPress -= OnInputPress;
			input.onDrag -= OnInputDrag;
		}
		input = listener;
		if (input)
		{
			input.onPress += OnInputPress;
			input.onDrag += OnInputDrag;
		}
	}

	void OnInputPress(GameObject go, bool pressed)
	{
		DealOnPress(pressed);
	}

	void OnInputDrag(GameObject go, Vector2 delta)
	{
		DealOnDrag(delta);
	}

	public void DealOnPress(bool b)
	{
		if (b)
		{
			swiped = false;
		}
	}

	/// <summary>
	/// A tap does not steer.
	/// </summary>
	public void DealOnClick(Vector2 pos)
	{
	}

	/// <summary>
	/// Once the touch has moved SwipeLength: sideways changes lane, up jumps, down slides.
	/// </summary>
	public void DealOnDrag(Vector2 delta)
	{
		Vector2 total = UICamera.currentTouch != null ? UICamera.currentTouch.totalDelta : delta;
		if (swiped || total.magnitude < SwipeLength)
		{
			return;
		}
		swiped = true;
		if (Instance != this || !SceneManager.IsInStage || !IsControllable || IsDead || stopRun)
		{
			return;
		}
		if (Mathf.Abs(total.x) > Mathf.Abs(total.y))
		{
			ChangeLane(total.x < 0f ? -1 : 1);
		}
		else if (total.y > 0f)
		{
			Jump();
		}
		else
		{
			SlideDown();
		}
	}

	void ChangeLane(int step)
	{
		int lane = laneIndex + step;
		if (lane < 0 || lane >= SceneGen.listLane.Length)
		{
			return;
		}
		laneIndex = lane;
		changingLane = true;
		System.Action<Params.Param> e = step < 0 ? RoleStartLeft : RoleStartRight;
		if (e != null)
		{
			e(null);
		}
	}

	void Jump()
	{
		if (jumpStart >= 0f)
		{
			return;
		}
		jumpStart = Time.time;
		jumpBaseY = transform.position.y;
		if (RoleStartJump != null)
		{
			RoleStartJump(null);
		}
		if (RoleStartJumpUp != null)
		{
			RoleStartJumpUp(null);
		}
	}

	/// <summary>
	/// Slides for slideTime: a jump ends at once, back on the road.
	/// </summary>
	void SlideDown()
	{
		slideUntil = Time.time + slideTime;
		if (jumpStart >= 0f)
		{
			jumpStart = -1f;
			Vector3 pos = transform.position;
			pos.y = jumpBaseY;
			transform.position = pos;
		}
		if (RoleSartDown != null)
		{
			RoleSartDown();
		}
	}

	/// <summary>
	/// Moves sideways to the lane chosen, and up and down along the jump.
	/// </summary>
	void UpdateSteer()
	{
		if (!changingLane && jumpStart < 0f)
		{
			return;
		}
		Vector3 pos = transform.position;
		if (changingLane)
		{
			float x = SceneGen.listLane[laneIndex].x;
			pos.x = Mathf.MoveTowards(pos.x, x, laneChangeSpeed * Time.deltaTime);
			changingLane = pos.x != x;
		}
		if (jumpStart >= 0f)
		{
			float t = (Time.time - jumpStart) / jumpTime;
			if (t >= 1f)
			{
				jumpStart = -1f;
				t = 1f;
			}
			pos.y = jumpBaseY + jumpHeight * 4f * t * (1f - t);
		}
		transform.position = pos;
	}

	/// <summary>
	/// Plays a scripted clip on the runner's model, from its start when restart is set.
	/// </summary>
	public void OnPlayAnim_fei(string clip, bool restart, bool crossFade)
	{
		if (restart)
		{
			anim.Stop();
		}
		if (crossFade)
		{
			anim.CrossFade(clip);
		}
		else
		{
			anim.Play(clip);
		}
	}

	// ---- road pieces: unmanned cars, cobwebs, caves, cannons, the role's hands ----

	/// <summary>
	/// Set while an unmanned car drives just ahead of the runner: the runner may jump onto it.
	/// </summary>
	public bool getOpenJumpCarMode { get; set; }

	/// <summary>
	/// Called when the runner starts to slide down.
	/// </summary>
	public event System.Action RoleSartDown;

	/// <summary>
	/// Set while the runner is in a cave; a role's lamp lights then.
	/// </summary>
	public bool InCave;

	/// <summary>
	/// Seconds a cobweb holds the runner before it falls, and seconds a cannon keeps it in the air.
	/// </summary>
	public float cobWebHoldTime = 0.5f;
	public float lipaoFlyTime = 1.5f;

	/// <summary>
	/// Caught in a cobweb: the runner stops, is held for cobWebHoldTime, then falls.
	/// </summary>
	public IEnumerator CobWebDie()
	{
		stopRun = true;
		yield return new WaitForSeconds(cobWebHoldTime);
		Die();
	}

	/// <summary>
	/// A cannon throws the runner up: it goes over the road for lipaoFlyTime.
	/// </summary>
	public void SetLipaoV()
	{
		StartFlyTime(lipaoFlyTime, true, false);
	}

	/// <summary>
	/// The end of a road without rails: the cars the runner carries show again, without their
	/// showcase rail.
	/// </summary>
	public void ShowCar()
	{
		foreach (Car car in GetComponentsInChildren<Car>(true))
		{
			car.gameObject.SetActive(true);
			car.SetShowRailVisible(false);
		}
	}

	/// <summary>
	/// The role model's hand bones, where hand effects sit; the runner itself when the model has none.
	/// </summary>
	public Transform leftHandPos
	{
		get { return FindBone(transform, "Bip001 L Hand") ?? transform; }
	}

	public Transform rightHandPos
	{
		get { return FindBone(transform, "Bip001 R Hand") ?? transform; }
	}

	static Transform FindBone(Transform root, string name)
	{
		foreach (Transform child in root)
		{
			if (child.name == name)
			{
				return child;
			}
			Transform found = FindBone(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Set once a role skill's camera part is over.
	/// </summary>
	public bool IsSkillEnd_camera;

	/// <summary>
	/// The gourd on the back of the runner's model; null when the model has none.
	/// </summary>
	public GameObject BackHulu
	{
		get
		{
			RoleMountObj mount = GetComponentInChildren<RoleMountObj>();
			return mount ? mount.BackHulu : null;
		}
	}

	/// <summary>
	/// The skill animation reaches its hit: the skill starts, and the black hole holds the run
	/// until the animation ends (StartBlackHole).
	/// </summary>
	public void OnSkill(SkillInfo info)
	{
		IsSkillEnd_camera = false;
		if (DalvivoSkillTimer == null)
		{
			StartSkill();
		}
		if (info.type == SkillInfo.Type.Dalvivo_BlackHole)
		{
			stopRun = true;
		}
	}

	/// <summary>
	/// The black hole pulls in every pickup ahead while the skill lasts.
	/// </summary>
	public void StartBlackHole()
	{
		StartMagnetHolding(skillPeriod);
	}
}
