using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The one object that lives for the whole run: which game this build is, the config tables,
/// the shared managers, pause/resume and the quit callbacks.
/// </summary>
public class Global : MonoBehaviour
{
	static Global s_instance;

	/// <summary>
	/// Made on first use on a GameObject kept across scene loads.
	/// </summary>
	public static Global Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("Global");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<Global>();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The GameObject that holds Global, where plugin listeners and helpers are added.
	/// </summary>
	public static GameObject FindSingInstance()
	{
		return Instance.gameObject;
	}

	/// <summary>
	/// True in the frame a key, mouse button or touch went down.
	/// </summary>
	public static bool AnyInput()
	{
		return Input.anyKeyDown;
	}

	/// <summary>
	/// Adds the components that drive UpdateMgr and ThreadCBMgr each frame, and the UI control
	/// that starts the screens once the game has loaded.
	/// </summary>
	void Awake()
	{
		gameObject.AddComponent<UpdateMgr>();
		gameObject.AddComponent<ThreadCBMgr>();
		gameObject.AddComponent<UIControl>();
		GlobalDispatcher.registEvent(SceneControl.Event_LoadFinish, cb_startSubModules);
	}

	public SceneControl.Game GameName = SceneControl.Game.Dalvivo;

	public UIEventListener uiEventListener;

	public SetupMgr setupMgr = new SetupMgr();
	public ConfigList configList { get { return setupMgr.configList; } }

	public StarMgr starMgr = new StarMgr();
	public RoadMgr roadMgr = new RoadMgr();
	public RoadClipMgr roadClipMgr = new RoadClipMgr();
	public PublicKeys PublicKeys = new PublicKeys();

	/// <summary>
	/// True while an AI battle stage runs.
	/// </summary>
	public bool fightAgainst = false;

	/// <summary>
	/// Pay channel picked on the last purchase screen ("default" when none).
	/// </summary>
	public string useWechatPay = "default";

	/// <summary>
	/// When the application last lost focus; MinValue until the first pause.
	/// </summary>
	public DateTime loseFocusTime = DateTime.MinValue;

	bool paused = false;
	float timeScaleBeforePause = 1f;

	/// <summary>
	/// Stops game time until Resume; a second Pause changes nothing.
	/// </summary>
	public void Pause()
	{
		if (!paused)
		{
			paused = true;
			timeScaleBeforePause = Time.timeScale;
			Time.timeScale = 0f;
		}
	}

	/// <summary>
	/// Gives back the time scale from before Pause; without a Pause it changes nothing.
	/// </summary>
	public void Resume()
	{
		if (paused)
		{
			paused = false;
			Time.timeScale = timeScaleBeforePause;
		}
	}

	List<Action> quitActions = new List<Action>();

	public void RetistOnApplicationQuit(Action action)
	{
		if (action != null && !quitActions.Contains(action))
		{
			quitActions.Add(action);
		}
	}

	/// <summary>
	/// Saves player data, runs the registered quit callbacks, then quits.
	/// </summary>
	public void ExecuteOnApplicationQuit()
	{
		PlayerData.CheckSave();
		foreach (Action action in quitActions.ToArray())
		{
			action();
		}
		quitActions.Clear();
		Application.Quit();
	}

	/// <summary>
	/// The game's sub-modules (role systems, store sales, gift packs, revive prices, score missions,
	/// sign-in, daily tasks, guide tips, weekly collect, activity notice), made, inited and started
	/// each time the configs and catalogs have loaded (a reload purges the old ones first), updated
	/// every frame.
	/// </summary>
	public SubModuleMgr subModuleMgr;

	void cb_startSubModules(Events.IEvent e)
	{
		if (subModuleMgr == null)
		{
			// The notice dialog listens to this instance from the first load on (the UI control
			// binds it once), so it lives for the whole run.
			NotifySystem.Instance.Init();
			NotifySystem.Instance.Start();
			SocialSystem.Init();
		}
		else
		{
			SwitchRoleSystem.Instance.SetEnable(false);
			((IPurge)subModuleMgr).PrePurge();
			((IPurge)subModuleMgr).Purge();
		}
		subModuleMgr = new SubModuleMgr();
		// The stored tables load first, before any other sub-module reads or writes them.
		subModuleMgr.RegistSubSystem(IntEncrptSystem.Instance);
		subModuleMgr.RegistSubSystem(PersisitentAttribute.Instance);
		subModuleMgr.RegistSubSystem(CollectAndOpenTreasure.Instance);
		subModuleMgr.RegistSubSystem(GlobalSchedule.Instance);
		subModuleMgr.RegistSubSystem(UIChangeTransSystem.Instance);
		subModuleMgr.RegistSubSystem(SwitchRoleSystem.Instance);
		subModuleMgr.RegistSubSystem(UnLockRoleSystem.Instance);
		subModuleMgr.RegistSubSystem(NewRoleTipSystem.Instance);
		subModuleMgr.RegistSubSystem(RoleResetSystem.Instance);
		subModuleMgr.RegistSubSystem(StoreSaleSystem.Instance);
		subModuleMgr.RegistSubSystem(GiftSystem.Instance);
		subModuleMgr.RegistSubSystem(ReviveSystem.Instance);
		subModuleMgr.RegistSubSystem(StatisticTrigger.Instance);
		subModuleMgr.RegistSubSystem(ScoreMissionSystem.Instance);
		subModuleMgr.RegistSubSystem(DailySignInSystem.Instance);
		subModuleMgr.RegistSubSystem(DailyActivitySystem.Instance);
		subModuleMgr.RegistSubSystem(GuideTipSystem.Instance);
		subModuleMgr.RegistSubSystem(WeeklyCollectSystem.Instance);
		subModuleMgr.RegistSubSystem(NotifyActSystem.Instance);
		subModuleMgr.InitSubSystems();
		subModuleMgr.StartSubSystems();
		SwitchRoleSystem.Instance.SetEnable(true);
		PropertyMgr.Instance.Init();
		AccessoryManager.Instance.LoadAccStatus();
	}
}
