/*
 * Copies animation clips and skill and idle settings from a source role model onto this mounted
 * model, then rebinds bone and effect anchors by searching this model's hierarchy by name. The
 * remaining public methods run the first-entry sequence, open the home door and drive the special
 * skill. The skill methods read the first entry of SkillManager's special attack list and place
 * spawned effects in the shared effectObj, which OnSkillEnd destroys. The Sanwa and Liuwa effect
 * handlers anchor to DalvivoSkill_EffectTransform, which setAnimation may set, and fall back to
 * SimDriving's mTrans when it is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Hlw3.Skill;
using Random = UnityEngine.Random;


public class RoleMountObj : MonoBehaviour
{
	[Header("指向导入的模型")]
	public GameObject CarBody;               //指向导入的模型
	[Header("指向角色的骨盆")]
	public Transform Pelvis;              //指向角色的骨盆
	[Header("冲刺相关")]
	public GameObject spurtEffect;           //冲刺相关

	[Header("角色攻击动作所作用的骨骼范围")]
	public Transform AttackTransform;    //角色攻击动作所作用的骨骼范围
	[Header("飞行起始点")]
	public GameObject TakeOffEffect;         //飞行起始点
	[Header("武器对应的Transform")]
	public Transform EquipTransform1;        //武器对应的Transform
	public Transform EquipTransform2;

	[Header("葫芦娃：技能触发时的特效与位置、音效")]
	public GameObject DalvivoSkill_IgniteEffect;   //葫芦娃：技能触发时的特效与位置
	public Transform DalvivoSkill_IgniteEffectTransform;
	public Transform DalvivoSkill_AnimMixTransform; //葫芦娃：animationMixer 的位置
	[Header("葫芦娃：技能过程中的动作与骨骼作用范围")]
	public string DalvivoSkill_AnimName = string.Empty;    //葫芦娃：技能过程中的动作与骨骼作用范围
	[Header("葫芦娃：技能过程中的特效、位置、音效、延时")]
	public GameObject DalvivoSkill_Effect;         //葫芦娃：技能过程中的特效与位置
	public Transform DalvivoSkill_EffectTransform;

	[Header("Avatar")]
	public Transform CutHPTransform;
	public Animation anims;

	[Header("角色的闪烁效果")]
	public List<Renderer> listRenderer;
	public Shader GlintShader;

	[Header("五娃、四娃：大招做动作时的环绕特效")]
	public GameObject WuWaSkillIdleEff;

	[Header("五娃、四娃：大招做动作时的环绕特效位置")]
	public Transform SkillIdleEffTrans;

	[Header("六娃：幻影状态时的特效和触发时的音效")]
	public GameObject PhantomEffect;

	[Header("六娃：幻影状态角色重新出现时播放的特效和音效")]
	public GameObject PhantomEndEffect;

	[Header("七娃：背上的葫芦")]
	public GameObject BackHulu;

	[Header("七娃：手上的葫芦")]
	public GameObject HandHulu;
	[Header("特殊待机时调用的物体/特效")]
	public GameObject SpecialIdleRefObject;
	[Header("特殊待机物体/特效的位置")]
	public Transform SpecialIdleTransform;
	[Header("特殊待机物体/物资的偏移")]
	public Vector3 SpecialIdelObjOffset;

	[Header("特殊待机时调用的物体2/特效")]
	public GameObject SpecialIdleRefObject2;
	[Header("特殊待机物体2/特效的位置")]
	public Transform SpecialIdleTransform2;
	[Header("特殊待机物体2/物资的偏移")]
	public Vector3 SpecialIdelObjOffset2;

	[Header("特殊待机物体/左手的位置")]
	public Transform leftHandPos;
	[Header("特殊待机物体/右手的位置")]
	public Transform rightHandPos;

	[Header("模型Index, 和ActType 对应")]
	public RoleActionList.ActType index = RoleActionList.ActType.Role_1_base;   //模型Index, 和ActType 对应
	private Dictionary<Renderer, Shader> ObjOriShader = new Dictionary<Renderer, Shader>();
	private Dictionary<Renderer, Color> ObjOriColor = new Dictionary<Renderer, Color>();

	/// <summary>
	/// Holds only the most recently spawned skill effect; each spawn handler overwrites it, and
	/// OnSkillEnd destroys whatever it holds.
	/// </summary>
	GameObject effectObj;

	void Start()
	{
	}
	void Update()
	{
	}



	//复制动画接口
	public void setAnimation()
	{
		// When anims is null this block is skipped, and the SpecialIdle and
		// DalvivoSkill_EffectTransform lookups below resolve to null.
		if (anims != null)
		{
			// Iterating an Animation yields its AnimationStates; each clip is added to this
			// object's own Animation under the clip's name, so this object needs an Animation
			// component.
			foreach (AnimationState anim in anims)
			{
				if (anim != null)
				{
					this.gameObject.GetComponent<Animation>().AddClip(anim.clip, anim.clip.name);
				}
			}

			// These settings come from the RoleMountObj on the source object, so anims must sit on
			// a GameObject that has one, or these lines throw.
			GlintShader = anims.gameObject.GetComponent<RoleMountObj>().GlintShader;
			DalvivoSkill_AnimName = anims.gameObject.GetComponent<RoleMountObj>().DalvivoSkill_AnimName;
			DalvivoSkill_Effect = anims.gameObject.GetComponent<RoleMountObj>().DalvivoSkill_Effect;
			SpecialIdleRefObject = anims.gameObject.GetComponent<RoleMountObj>().SpecialIdleRefObject;
			SpecialIdelObjOffset = anims.gameObject.GetComponent<RoleMountObj>().SpecialIdelObjOffset;
			SpecialIdleRefObject2 = anims.gameObject.GetComponent<RoleMountObj>().SpecialIdleRefObject2;
			SpecialIdelObjOffset2 = anims.gameObject.GetComponent<RoleMountObj>().SpecialIdelObjOffset2;
		}
		CarBody = this.gameObject as GameObject;
		Pelvis = FindChild(transform, "Bip001 Spine");
		// Bones are found by fixed rig names and FindChild returns null on a miss, so pfx001 and
		// FX_FLY_START must exist, since .gameObject is read from the result.
		spurtEffect = FindChild(transform, "pfx001").gameObject;
		AttackTransform = FindChild(transform, "Bip001 Spine1");
		TakeOffEffect = FindChild(transform, "FX_FLY_START").gameObject;
		EquipTransform1 = FindChild(transform, "Dummy001");

		DalvivoSkill_AnimMixTransform = FindChild(transform, "Bip001");

		// The source's anchor lives in the source hierarchy, so only its name is used here to find
		// the matching transform under this model; the result is null when anims or the source
		// anchor is missing.
		SpecialIdleTransform = anims != null && anims.gameObject.GetComponent<RoleMountObj>().SpecialIdleTransform != null
			? FindChild(transform, anims.gameObject.GetComponent<RoleMountObj>().SpecialIdleTransform.gameObject.name)
			: null;
		SpecialIdleTransform2 = anims != null && anims.gameObject.GetComponent<RoleMountObj>().SpecialIdleTransform2 != null
			? FindChild(transform, anims.gameObject.GetComponent<RoleMountObj>().SpecialIdleTransform2.gameObject.name)
			: null;
		//葫芦娃需要创建在挂点上的特效 
		DalvivoSkill_EffectTransform = anims != null && anims.gameObject.GetComponent<RoleMountObj>().DalvivoSkill_EffectTransform != null
			? FindChild(transform, anims.gameObject.GetComponent<RoleMountObj>().DalvivoSkill_EffectTransform.gameObject.name)
			: null;

		if (listRenderer == null)
		{
			listRenderer = new List<Renderer>();
		}
		// Cleared first so repeated calls don't duplicate entries; only SkinnedMeshRenderers
		// returned by GetComponentsInChildren (active ones by default) are collected.
		listRenderer.Clear();
		listRenderer.AddRange(transform.GetComponentsInChildren<SkinnedMeshRenderer>());

		CutHPTransform = FindChild(this.transform, "Bip001 Head");//头顶寻找
	}


	//遍历寻找子物体
	public Transform FindChild(Transform parent, string name)
	{
		// Transform.Find checks direct children or a slash path; on a miss each child is searched
		// recursively in index order, so the first depth-first match wins, e.g. Bip001 Head found
		// under Bip001 then Bip001 Spine. The parent itself is never compared, and null comes back
		// when nothing matches.
		Transform child = parent.Find(name);
		if (child != null)
		{
			return child;
		}
		else
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				child = FindChild(parent.GetChild(i), name);
				if (child != null)
				{
					return child;
				}
			}
		}
		return child;
	}

	public void OnFirstEnterGame_wanFinish()
	{
		// Forces a full collection before the pools and prop resources are built, then switches
		// the parent SimDriving's animation to the run clip and shakes the camera.
		System.GC.Collect();

		SceneGen.Instance.roleList.InitPoolObjects();
		PropManager.Instance.InitResources();
		GetComponentInParent<SimDriving>().anim.CrossFade("FirstEnterGame_run");
		CameraFollowCar.Instance.VibrateCamera(3.0f, 5.0f);
	}
	public void OnrunCameraAnim()
	{
		CameraAnim.Instance.playAnim(CameraAnim.AnimId.FirstEnterGame_run, null);
	}

	public void OnPlayHitDooeEffectMusic()
	{
		SoundMgr.Instance.playEffect(EffectMusic.HitDoorFirst, 1f);
	}
	public void OnFirstEnterGame_runFinish()
	{
		// Ends the entry sequence by entering and starting the stage, then turns on real score
		// mode.
		SoundMgr.Instance.playEffect(EffectMusic.HitDoor, 1f);
		RoleManager.Instance.OnEnterStage();
		StageManager.Instance.startStage();
		SimDriving.Instance.IsInRealScoreMode = true;
	}
	public void Onfei_opendoor()
	{
		// Nothing happens when the home manager or its door info is missing.
		if (HomeMgr.Instance && HomeMgr.Instance.door_homeinfo)
		{
			HomeMgr.Instance.door_homeinfo.door.enabled = true;
			HomeMgr.Instance.door_homeinfo.door1.enabled = true;
			HomeMgr.Instance.door_homeinfo.shejing.gameObject.SetActive(true);
			HomeMgr.Instance.door_homeinfo.xiezijing.gameObject.SetActive(true);
		}
	}

	public void OnSkill()
	{
		// Only the first special attack entry is used; the black hole skill also hides the back
		// hulu.
		SimDriving.Instance.OnSkill(SkillManager.Instance.SpecialAttackSkillInfo[0]);
		if (SkillManager.Instance.SpecialAttackSkillInfo[0].type == SkillInfo.Type.Dalvivo_BlackHole)
		{
			SimDriving.Instance.BackHulu.SetActive(false);
		}
	}
	public void OnSkillEnd()
	{
		// Every skill except head flying marks the camera skill as ended here.
		if (SkillManager.Instance.SpecialAttackSkillInfo[0].type != SkillInfo.Type.Dalvivo_HeadFlying)
		{
			SimDriving.Instance.IsSkillEnd_camera = true;
		}

		Hlw3_SkillUIManager.Instance.OnHideMask();
		CameraFollowCar.Instance.OnSkillEnd();

		if (effectObj)
		{
			Destroy(effectObj);
		}
		if (SkillManager.Instance.SpecialAttackSkillInfo[0].type == SkillInfo.Type.Dalvivo_BlackHole)
		{
			// Running is resumed before the black hole starts.
			SimDriving.Instance.stopRun = false;
			SimDriving.Instance.StartBlackHole();
		}


	}

	public void OnWuWaSKillIdleEff()
	{
		if (WuWaSkillIdleEff)
		{
			// Placed at SimDriving's local origin; OnHuowaSkillIdleEff reuses the same prefab but
			// anchors it to SkillIdleEffTrans.
			effectObj = Instantiate(WuWaSkillIdleEff) as GameObject;
			effectObj.transform.parent = SimDriving.Instance.transform;
			effectObj.transform.localPosition = Vector3.zero;
		}
	}
	public void OnHuowaSkillIdleEff()
	{
		if (WuWaSkillIdleEff)
		{
			effectObj = Instantiate(WuWaSkillIdleEff) as GameObject;
			effectObj.transform.parent = SkillIdleEffTrans;
			effectObj.transform.localPosition = Vector3.zero;
		}
	}
	public void OnSanwaSkillEffect()
	{
		if (DalvivoSkill_Effect)
		{
			effectObj = Instantiate(DalvivoSkill_Effect) as GameObject;
			// Falls back to SimDriving's mTrans when no anchor was resolved; OnLiuwaSkillEffect
			// does the same.
			effectObj.transform.parent = DalvivoSkill_EffectTransform == null ? SimDriving.Instance.mTrans : DalvivoSkill_EffectTransform;
			effectObj.transform.localPosition = Vector3.zero;
		}
	}
	public void OnLiuwaSkillEffect()
	{
		if (DalvivoSkill_Effect)
		{
			effectObj = Instantiate(DalvivoSkill_Effect) as GameObject;
			effectObj.transform.parent = DalvivoSkill_EffectTransform == null ? SimDriving.Instance.mTrans : DalvivoSkill_EffectTransform;
			effectObj.transform.localPosition = Vector3.zero;
		}
	}

}
