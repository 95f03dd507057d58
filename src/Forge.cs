/*
 * Runs the forge screen. A forge request spends materials, flies wood and iron icons into the
 * forge, and plays a timed chain of open, close, shake and open animations with effects. Then the
 * upgraded car appears as an award that shrinks toward a target point. The coroutines chain Close,
 * Shake, Open and CloseEnd, and Open calls Award, so the award appears 6.8 s after the start (2 +
 * 1.5 + 3.3). The enabled flag lets only one sequence run at a time.
 */
using UnityEngine;
using System.Collections;

public class Forge : MonoBehaviour {

	public GameObject forgePerb;
	public GameObject forgeGO;
	Animation ani;
	[SerializeField]
	UIDisplayForgeInfo uiDisPlayForegeInfo;
	[SerializeField]
	GameObject woodPrefab;
	GameObject woodGo;
	GameObject ironGo;
	[SerializeField]
	GameObject awardPrefab;
	GameObject awardGo;
	[Header("奖励时的结束目标点")]
	[SerializeField]
	Transform targetGo;
	[SerializeField]
	Transform forgeTrans;
    //铸造完成时的背景
	[SerializeField]
	GameObject bg_black;
	[SerializeField]
	TweenRotation twR_circle;
	ForgeCars curForgeCars;
	[SerializeField]
	AudioClip forge_success;
	[SerializeField]
	GameObject forgeEffecOpenPrefab;
	GameObject forgeEffecOpen;
	[SerializeField]
	GameObject forgeEffecShakePrefab;
	GameObject forgeEffecShake;


	/// <summary>
	/// This field, not the component's enabled property, gates HandleOnStart. It is cleared when a
	/// sequence starts and set again by OnEnable and at the end of CloseEnd.
	/// </summary>
	bool enabled = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//界面进入的时候
	void OnEnable(){
		// OnDisable destroys the forge object, so each entry creates it again from forgePerb.
		if(forgeGO == null){
			Debug.Log("Awake Forge create");
			forgeGO = Instantiate (forgePerb) as GameObject;
		}

		Debug.Log("OnEnable Forge");
		forgeGO.SetActive(true);

		// Clears icons or an award left behind by a sequence that was cut short when the screen
		// closed.
		if (woodGo) {
			DestroyImmediate (woodGo);
			woodGo = null;
		}
		if (ironGo) {
			DestroyImmediate (ironGo);
			ironGo = null;
		}
		if (awardGo) {
			DestroyImmediate (awardGo);
			awardGo = null;
		}
		enabled = true;
		SetBgVisible (false);
		// The cover stays shown and r_dalvivo_open01 stays hidden while this screen is active;
		// OnDisable reverses both.
		HomeMgr.Instance.curGo.cover.SetActive (true);
		if (HomeMgr.Instance.curGo.r_dalvivo_open01) {
			HomeMgr.Instance.curGo.r_dalvivo_open01.SetActive (false);
		}
	}

	void OnDisable(){
		Debug.Log("OnDisable Forge");
		Destroy(forgeGO);
		forgeGO = null;
		if (forgeEffecShake) {
			DestroyImmediate (forgeEffecShake);
			forgeEffecShake = null;
		}

		if (forgeEffecOpen) {
			DestroyImmediate (forgeEffecOpen);
			forgeEffecOpen = null;
		}
		HomeMgr.Instance.curGo.cover.SetActive (false);
		if (HomeMgr.Instance.curGo.r_dalvivo_open01) {
			HomeMgr.Instance.curGo.r_dalvivo_open01.SetActive (true);
		}
	}

	void fresh(){
			}
	//铸造的开始
	public void HandleOnStart(ForgeCars forgeCars){
		if (enabled) {
			// The target is checked before materials are spent, so a zero target spends nothing
			// and starts nothing.
			Vector3 target = forgeCars.GetPosTarget ();
			bool flag = target != Vector3.zero && forgeCars.IsSuccessSpend ();
			if (flag) {
				enabled = false;
				// Award later flies the award object to this transform's localPosition.
				targetGo.position = target;
				curForgeCars = forgeCars;
				
				CreateComponent (ComponentMgr.ComponentType.Wood);
				CreateComponent (ComponentMgr.ComponentType.Iron);
				
				
				
				
				if (ani == null) {
					ani = forgeGO.GetComponent<Animation> ();
				}
				
				ani.Play ("open");
				StartCoroutine (Close ());
				
				// The level is added right away, while the award only appears 6.8 s later.
				curForgeCars.AddCarLevel ();
			}
		}
	}
	//材料不足
	public void HandleOnUnEnough(){
		uiDisPlayForegeInfo.PlayHint(UIDisplayForgeInfo.HintType.NotEnough);
	}

	public void HandleOnToCar(){
		Hlw3_NewPrepareWindow.Instance.FreshButtonState(Hlw3_NewPrepareWindow.state.btnCars,true);
	}
	//创建飞行到铸造处的小图片
	void CreateComponent(ComponentMgr.ComponentType type){
		if (type == ComponentMgr.ComponentType.Wood) {
			if (woodGo) {
				DestroyImmediate (woodGo);
				woodGo = null;
			}
			// The icon starts at the wood sprite's world position and tweens over 1 s to the
			// forge's local position. It is destroyed when the tween ends.
			woodGo = Instantiate (woodPrefab) as GameObject;
			woodGo.transform.parent = this.transform;
			woodGo.transform.localScale = Vector3.one;
			woodGo.transform.position = uiDisPlayForegeInfo.woodSprite.position;
			TweenPosition.Begin (woodGo, 1f, forgeTrans.localPosition);
			StartCoroutine (CommonFunctions.DelayToInvokeDo (() => {
				if (woodGo) {
					DestroyImmediate (woodGo);
					woodGo = null;
				}
			}, 1f));

		} else if (type == ComponentMgr.ComponentType.Iron) {
			if (ironGo) {
				DestroyImmediate (ironGo);
				ironGo = null;
			}
			// Iron reuses the wood prefab with its sprite swapped to "tiekuai".
			ironGo = Instantiate (woodPrefab) as GameObject;
			ironGo.GetComponent<UISprite>().spriteName = "tiekuai";
			ironGo.GetComponent<UISprite>().MakePixelPerfect ();
			ironGo.transform.parent = this.transform;
			ironGo.transform.localScale = Vector3.one;
			ironGo.transform.position = uiDisPlayForegeInfo.ironSprite.position;
			TweenPosition.Begin (ironGo, 1f, forgeTrans.localPosition);
			StartCoroutine (CommonFunctions.DelayToInvokeDo (() => {
				if (ironGo) {
					DestroyImmediate (ironGo);
					ironGo = null;
				}
			}, 1f));
		}
	}
	//奖品的动画
	void Award()
	{
		SetBgVisible (true);
		if (forge_success) {
			SoundMgr.Instance.playEffect (forge_success, 1f);
		}
		if (awardGo) {
			DestroyImmediate (awardGo);
			awardGo = null;
		}
		awardGo = Instantiate (awardPrefab) as GameObject;
		
		string sprName = string.Empty;
		if (curForgeCars.carType == (int)CarManager.VehicleType.RocketFire) {
			sprName = "chenggong_huojianche";
		} else if (curForgeCars.carType == (int)CarManager.VehicleType.MonsterPet) {
			sprName = "chenggong_wuguiche";
		}
		// For example, a RocketFire car with carLevel 2 shows "chenggong_huojianche3".
		awardGo.GetComponent<UISprite>().spriteName = sprName + (curForgeCars.carLevel + 1).ToString();
		awardGo.GetComponent<UISprite>().MakePixelPerfect ();
		awardGo.transform.parent = this.transform;
		// The award grows from scale zero at the forge while dropping 2 units over 0.5 s. After
		// 1.5 s it moves to targetGo over 0.3 s while shrinking to half size. It is destroyed 0.3
		// s later.
		awardGo.transform.localScale = Vector3.zero;
		awardGo.transform.localPosition = forgeTrans.localPosition;
		TweenScale.Begin (awardGo, 0.5f, Vector3.one * 1f);
		
		TweenPosition.Begin (awardGo, 0.5f, forgeTrans.localPosition + new Vector3 (0, -2f, 0));
		StartCoroutine (CommonFunctions.DelayToInvokeDo (() => {
			TweenPosition.Begin (awardGo, 0.3f, targetGo.localPosition);
			TweenScale.Begin (awardGo, 0.3f, Vector3.one * 0.5f);
			StartCoroutine (CommonFunctions.DelayToInvokeDo (() => {
				if (awardGo) {
					DestroyImmediate (awardGo);
					awardGo = null;
					SetBgVisible (false);
					// The part for the new level is shown unlocked. A hint for the car type plays
					// if the car no longer meets the condition, and the current car is released.
					if (curForgeCars) {
						curForgeCars.SetPart (curForgeCars.carLevel+1, false);
						if (!curForgeCars.IsMeetCondition ()) {
							if (curForgeCars.carType == (int)CarManager.VehicleType.RocketFire) {
								uiDisPlayForegeInfo.PlayHint (UIDisplayForgeInfo.HintType.CarRocket);
							} else if (curForgeCars.carType == (int)CarManager.VehicleType.MonsterPet) {
								uiDisPlayForegeInfo.PlayHint (UIDisplayForgeInfo.HintType.CarPet);
							}
						}
						curForgeCars = null;
					}
					
				}
			}, 0.3f));
		}, 1.5f));
	}

	void SetBgVisible(bool flag){
		if (flag) {
			bg_black.SetActive (flag);
			twR_circle.gameObject.SetActive (flag);
			// Resetting before playing restarts the circle's rotation every time the background is
			// shown.
			twR_circle.ResetToBeginning ();
			twR_circle.PlayForward ();
		} else {
			bg_black.SetActive (flag);
			twR_circle.gameObject.SetActive (flag);
		}
	}

    // 打开宝箱的动画
	IEnumerator Close(){
		// Any earlier open effect is removed first, so only one exists at a time.
		if (forgeEffecOpen) {
			DestroyImmediate(forgeEffecOpen);
		}
		forgeEffecOpen = Instantiate (forgeEffecOpenPrefab, Vector3.zero, new Quaternion (0,0,0,0)) as GameObject;
		yield return new WaitForSeconds (2);
		if (forgeEffecOpen) {
			DestroyImmediate (forgeEffecOpen);
		}
		ani.Play ("close");
		StartCoroutine (Shake ());
	}
    // 震动的动画（特效和震动）
	IEnumerator Shake(){
		if (forgeEffecShake) {
			DestroyImmediate(forgeEffecShake);
		}
		forgeEffecShake = Instantiate (forgeEffecShakePrefab, Vector3.zero, new Quaternion (0,0,0,0)) as GameObject;
		yield return new WaitForSeconds (1.5f);


		ani.Play ("shake");
		SoundMgr.Instance.playEffect (EffectMusic.ForgeShake, 1.0f);
		StartCoroutine (Open ());
	}
    // 打开宝箱
	IEnumerator Open(){
		// This wait ends 6.8 s after the start, when the award is shown.
		yield return new WaitForSeconds (3.3f);

		//关闭震动的特效
		if (forgeEffecShake) {
			DestroyImmediate(forgeEffecShake);
		}

		ani.Play ("open");
		this.Award ();
		StartCoroutine (CloseEnd ());//打开后的关闭动画
	}
    // 打开后的关闭动画
	IEnumerator CloseEnd(){
		if (forgeEffecOpen) {
			DestroyImmediate(forgeEffecOpen);
		}
		forgeEffecOpen = Instantiate (forgeEffecOpenPrefab, Vector3.zero, new Quaternion (0,0,0,0)) as GameObject;
		yield return new WaitForSeconds (2);
		ani.Play ("close");
		yield return new WaitForSeconds (1.2f);
		if (forgeEffecOpen) {
			DestroyImmediate(forgeEffecOpen);
		}
		// New forge requests are accepted again 3.2 s after Open, which is 10 s after the sequence
		// started.
		enabled = true;
	}
}
