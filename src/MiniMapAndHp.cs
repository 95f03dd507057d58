/*
 * Drives the battle HUD that compares the player with the AI rival. Each frame it writes scores,
 * HP numbers and HP bars from AvatarAI.Instance and marks the side with more HP. Awake registers
 * the static instance, and the getter falls back to a scene search. A mini map panel hides itself
 * five seconds after it is shown, and warning fades play on demand.
 */
using UnityEngine;
public class MiniMapAndHp : MonoBehaviour {
	private static MiniMapAndHp _instance;
	
	/// <summary>
	/// 显示和隐藏时的动画
	/// </summary>
	public TweenPosition tweenpos;
	
	public UISprite frist_player;
	public UISprite frist_ai;

	/// <summary>
	/// 玩家和AI的血量Label
	/// </summary>
	public UILabel Hp_PlayerLabel;
	public UILabel Hp_AiLabel;

	/// <summary>
	/// 玩家和机器人的分数
	/// </summary>
	public GameObject Score_Player;
	public GameObject Score_AI;

	public UISprite Icon_Player;
	public UISprite Icon_AI;

	public UILabel Label_Player;
	public UILabel Label_AI;

	public UILabel Player_Name;
	public UILabel AI_Name;

	public UISprite Hp_Player;
	public UISprite Hp_Ai;
	
	//警告提示的UI
	[SerializeField]
	private TweenAlpha AI_Warning;
	[SerializeField]
	private TweenAlpha Player_Warning;

	/// <summary>
	/// Returns the instance registered in Awake; before any Awake has assigned it, the view is
	/// looked up in the scene.
	/// </summary>
	public static MiniMapAndHp Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<MiniMapAndHp>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () {
        // Without a rival the whole HUD is hidden, but the rest of Start still runs.
        if (AvatarAI.Instance == null)
        {
            gameObject.SetActive(false);
        }
		tweenpos.gameObject.SetActive(false);
		frist_player.gameObject.SetActive (false);
		frist_ai.gameObject.SetActive (false);
		
		//初始化人物头像
		Icon_AI.spriteName = RoleData.Create(AvatarAI.RoleIndex).picName;
		Icon_Player.spriteName = UserInfo.AvatarHead;
		//初始化人物名字
		Player_Name.text = UserInfo.AvatarName;
		AI_Name.text = AIInfo.curAIInfo.ButtleAIName;
	}
	
	public void ShowAIWarning()
	{
		AI_Warning.PlayForward ();
	}

	public void ShowPlayerWarning()
	{
		Player_Warning.PlayForward ();
	}
	
	// Update is called once per frame; the rival may already be gone in the frame that removes it.
	void Update () {
		if (AvatarAI.Instance == null)
		{
			return;
		}
		OnUpdateScore();
		OnUpdateHp();
	}

	public void OnShowMiniMap()
	{
		tweenpos.gameObject.SetActive (true);
		tweenpos.ResetToBeginning ();
		tweenpos.PlayForward ();
		// The call is by method name, so renaming OnHideMiniMap breaks it. Each show queues its
		// own hide.
		Invoke ("OnHideMiniMap", 5.0f);
	}

	public void OnHideMiniMap()
	{
		tweenpos.ResetToBeginning ();
		tweenpos.PlayReverse ();
		tweenpos.gameObject.SetActive (false);
	}
	
	public void OnUpdateScore()
	{
		// The AI score adds the kill and distance scores. The player score is the running score
		// before buffs, truncated to an integer.
		int a= AvatarAI.Instance.score + AvatarAI.Instance.DistanceScore;
		int b= (int)SceneManager.Instance.RunningScore_BeforeBuff;
		Label_Player.text = b.ToString();
		Label_AI.text= a.ToString();
		// The bars treat 2000 HP as full, so 1500 HP fills three quarters.
		Hp_Ai.fillAmount = AvatarAI.Instance.Hp_AI / 2000.0f;
		Hp_Player.fillAmount = AvatarAI.Instance.Hp_Player / 2000.0f;
	}

	public void OnUpdateHp()
	{
		// Both markers are cleared first and one branch sets them again; equal HP shows both.
		frist_ai.gameObject.SetActive (false);
		frist_player.gameObject.SetActive (false);
		Hp_Ai.fillAmount = AvatarAI.Instance.Hp_AI / 2000.0f;
		Hp_Player.fillAmount = AvatarAI.Instance.Hp_Player / 2000.0f;
		Hp_AiLabel.text = AvatarAI.Instance.Hp_AI.ToString ();
		Hp_PlayerLabel.text = AvatarAI.Instance.Hp_Player.ToString ();
		if(AvatarAI.Instance.Hp_AI > AvatarAI.Instance.Hp_Player)
		{
			frist_ai.gameObject.SetActive(true);
			frist_player.gameObject.SetActive(false);		
		}
		else if(AvatarAI.Instance.Hp_AI < AvatarAI.Instance.Hp_Player)
		{
			frist_player.gameObject.SetActive(true);	
			frist_ai.gameObject.SetActive(false);
		}
		else
		{
			frist_player.gameObject.SetActive(true);	
			frist_ai.gameObject.SetActive(true);
		}
	}

}
