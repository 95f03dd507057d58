/*
 * Runs the matchmaking screen before a head-to-head battle. A 30 s countdown runs, and at a random
 * point the rival is "found": its name, head and model are shown, and a VS animation plays. Two
 * loading bars then fill until both reach 100. At that point the battle stage starts and this
 * object is destroyed. OnEnable resets the countdown and fills the award labels, and
 * roleProgressState drives the later phases: -1 waiting, 0 filling bars, 1 start battle, 2
 * finished.
 */
using UnityEngine;
using System.Collections;

public class SubBattleMatch : MonoBehaviour {
	public UnityEngine.Animator ani;
	public UISprite s0;
	public UISprite s1;
	int randTime;
	bool isPlay;

	public GameObject person;
	public GameObject rolePos;
	GameObject role;
	float timeTmp = 30.0f;
	int curTime = 30;
	public UISprite right_head;
	public UILabel right_name;
	public GameObject miao;
	public UILabel  label_load;
	public GameObject black;
	public GameObject bottom;
	public GameObject center;
	public UISprite right_head_center;
	public UILabel  right_name_center;
	public UISprite sprite_leftPercent;
	public UISprite sprite_rightPercent;
	public UILabel label_leftPercent;
	public UILabel label_rightPercent;
	int changeRoleTimeCur = 0;
	int changeRoleTimeMax = 3;
	int roleIdx = 1;
	int roleProgressState;
	float leftPercent;
	float rightPercent;
	[SerializeField]
	AudioClip ac_vs;
	[SerializeField]
	UILabel title;
	[SerializeField]
	UILabel award_gold;
	[SerializeField]
	UILabel award_jewel;
	[SerializeField]
	UISprite sprite_award_jewel;
	[SerializeField]
	UILabel award_mix;
	[SerializeField]
	UISprite sprite_award_mix;
	
	void Start () {
		
	}

	void OnEnable(){
		timeTmp = 30.0f;
		curTime = 30;
		// The integer Range excludes its maximum, so the rival is found with 10 to 24 s left.
		randTime = Random.Range (10, 25);
		isPlay = false;
		person.SetActive (true);
		roleProgressState = -1;
		leftPercent = 0.0f;
		rightPercent = 0.0f;
		bool isGoldPlace = AIInfo.curAIInfo.IsGoldPlace;
		if (isGoldPlace) {
			title.text = string.Format(Localization.Get("Battle_Title0"),1000);
			award_gold.text = AIInfo.curAIInfo.BattleGoldCount.ToString ();
			award_mix.text = AIInfo.curAIInfo.ComponentCount.ToString ();
			ComponentMgr.ComponentType type =  AIInfo.curAIInfo.ComponentType;
			sprite_award_mix.spriteName = ComponentMgr.Instance.GetSpriteNameByType (type);
			sprite_award_mix.MakePixelPerfect ();
		} else {
			title.text = string.Format(Localization.Get("Battle_Title1"),1);
			award_gold.text = AIInfo.curAIInfo.BattleGoldCount.ToString ();
			award_jewel.text = AIInfo.curAIInfo.BattleJewlCount.ToString ();
		}
		// Gold places show the component award; other places show the jewel award.
		award_jewel.gameObject.SetActive (!isGoldPlace);
		sprite_award_jewel.gameObject.SetActive(!isGoldPlace);
		award_mix.gameObject.SetActive (isGoldPlace);
		sprite_award_mix.gameObject.SetActive (isGoldPlace);
	}
	
	void Update () {
		float dt = Time.deltaTime;
		if (!isPlay) {
			if(timeTmp >= 0.0f){
				timeTmp -= dt;
				// curTime holds the whole seconds left. The first frame takes it from 30 to 29,
				// and it drops again each time timeTmp passes the next whole second.
				if(timeTmp <= curTime){
					curTime--;
					Refresh ();
				}
				if(timeTmp <= randTime){
					isPlay = true;
					Loading ();	
				}
			} else {
				Hlw3_BattleWindow.Instance.ExitMatch();
			}
		}

		if (roleProgressState == 0) {
			// Each frame the left bar grows at a random 10 to 49 per second and the right bar at 1
			// to 39. The phase ends only when both reach 100.
			leftPercent += dt * Random.Range(10, 50);
			rightPercent += dt * Random.Range(1, 40);
			leftPercent = Mathf.Clamp(leftPercent, 0, 100);
			rightPercent = Mathf.Clamp(rightPercent, 0, 100);
			if(leftPercent >= 100 && rightPercent >= 100){
				roleProgressState = 1;
			}

			sprite_leftPercent.fillAmount = leftPercent / 100.0f;
			sprite_rightPercent.fillAmount = rightPercent / 100.0f;
			label_leftPercent.text = string.Empty + (int)leftPercent + "%";
			label_rightPercent.text = string.Empty + (int)rightPercent + "%";
		} else if (roleProgressState == 1) {
			// Moving to state 2 makes this branch run once. Destroy takes effect at the end of the
			// frame, so the lines after it still run.
			roleProgressState = 2;
			Debug.Log("start game");
			GameObject.Destroy(this.gameObject);
			Global.Instance.fightAgainst = true;
			
			// 修改地图到对战场景中
			StageManager.Instance.prepareStageIndex = SysConfig.Instance.IdMap_FightAgainstStageIndex;
			GameNodeMessage.Instance.Execute(GameNode.StartFighting);
		}
	}

	void Refresh(){
		// For example, curTime 27 shows "7" on s0 and "2" on s1.
		s0.spriteName = "" + curTime % 10;
		s1.spriteName = "" + curTime / 10;
		
		// Every changeRoleTimeMax ticks (3 at first, then 3 or 4) the portrait changes to a random
		// role.
		changeRoleTimeCur++;
		if (changeRoleTimeCur == changeRoleTimeMax) {
			changeRoleTimeCur = 0;
			changeRoleTimeMax = Random.Range(3, 5);
			
			// The added value is 1 to 5, so the result stays in 1 to 7 and always differs from the
			// old index. For example, 1 plus 3 gives 4 % 7 + 1 = 5.
			roleIdx = (roleIdx + Random.Range(1, 6)) % 7 + 1;
			person.GetComponent<UISprite> ().spriteName = "wanjia2_" + roleIdx;
			person.GetComponent<UISprite> ().MakePixelPerfect ();
		}
	}



	void Loading(){

		// The rival is the portrait shown last. Its name is random, and its role is stored on
		// AIInfo and AvatarAI for the battle that follows.
		AIInfo.curAIInfo.ButtleAIName = UserInfo.RandomAvatarName();
		right_name.text = AIInfo.curAIInfo.ButtleAIName;
		right_head.spriteName = RoleData.Create (roleIdx).picName;
		right_name_center.text = AIInfo.curAIInfo.ButtleAIName;
		right_head_center.spriteName = RoleData.Create (roleIdx).picName;
		Debug.Log ("Loading  ani ;-----------------");
		ani.gameObject.SetActive (true);
		ani.SetInteger ("Int_VS", 1);		
		StartCoroutine (PlayVS2 ());
		right_head.gameObject.SetActive (true);
		right_name.gameObject.SetActive (true);
		miao.SetActive (false);
		s0.gameObject.SetActive (false);
		s1.gameObject.SetActive (false);
		label_load.gameObject.SetActive (true);
		black.SetActive (true);
		person.SetActive (false);
		int curSkin = ReloadingSys.Instance.getCurReload (roleIdx);
		Debugger.Log ("skin:" + curSkin + ", RoleIndex:" + CurPlayerData.Instance.avatar.mId.iRoleIndex);
		ReloadingInfo reInfo = ReloadingSys.Instance.getReInfo (roleIdx, curSkin);
		role = SceneGen.Instance.reloadingList.GetReloadingPrefab (reInfo.prefabName);
		role.transform.parent = rolePos.transform;

		role.transform.localPosition = Vector3.zero;
		role.transform.localRotation = Quaternion.Euler (Vector3.zero);
		AvatarAI.RoleIndex = roleIdx;
		AIInfo.curAIInfo.ButtleAIIdx = roleIdx;
		AIInfo.curAIInfo.Now = System.DateTime.Now;
		role.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
		// The model and all its children move to the NGUI layer so it is drawn by the cameras that
		// render that layer.
		foreach (Transform t in role.GetComponentsInChildren<Transform>()) {
			t.gameObject.layer = LayerMask.NameToLayer ("NGUI");
		}
		role.layer = LayerMask.NameToLayer ("NGUI");
		role.GetComponent<Animation> ().Play ("Idle");
	}
	void OnDisable(){
		if (role) {
			Destroy (role);
		}
	}

	IEnumerator PlayVS2 ()
	{
		// The VS sound plays at 0.21 s and the animator moves to step 2 at about 0.25 s.
		yield  return new WaitForSeconds (0.21f);
		SoundMgr.Instance.playEffect (ac_vs, 1.0f);
		Debug.Log ("PlayVS2 before ;-----------------");
		yield  return new WaitForSeconds (0.040000007f);
		ani.SetInteger ("Int_VS", 2);
		Debug.Log ("PlayVS2 end ;-----------------");
		StartCoroutine (NextLoad ());
	}

	IEnumerator NextLoad(){
		yield  return new WaitForSeconds (0.5f);
		bottom.SetActive (false);
		center.SetActive (true);
		ani.SetInteger ("Int_VS", 3);
		// The bars start filling only after the VS steps, 0.5 s after step 2.
		roleProgressState = 0;
		role.transform.localScale = Vector3.one * 0.55f;
		role.transform.localPosition = new Vector3 (-0.19f, 0.64f, 0);
		Hlw3_BattleWindow.Instance.SetRolePosAndScale (new Vector3 (0.21f, 0.64f, 0), Vector3.one * 0.55f);
	}
}
