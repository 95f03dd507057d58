/*
 * Boots the game scene. Awake loads saved player data under the game's common name, sets logging
 * and hooks UI events. Start runs as a coroutine that loads version info and config lists,
 * restores owned items, deserializes prefab lists one per frame, announces that loading has
 * finished, then opens the network. From then on a heartbeat pings the server while connected, and
 * returning from a pause of 30 minutes or more reloads the "loading" scene.
 */
using UnityEngine;
using System.Collections;
using BestHTTP;
using Junfine.Debuger;
using System;
using Maths;
using System.Collections.Generic;

public class SceneControl : MonoBehaviour
{

    public static readonly String Event_LoadFinish = "Event_Game_LoadFinish";

    public static readonly String Key_OpenDebugLog = "Key_OpenDebugLog";



    public enum Game {
        Dota,
        Doraemon,
        Dalvivo,
        DalvivoSpare,
        Size
    }

    public static class GameNameTool
    {
        /// <summary>
        /// Both maps have an entry for every Game value except Size, so looking up Game.Size throws
        /// KeyNotFoundException.
        /// </summary>
        static Dictionary<Game, string> editorConfig;
        static Dictionary<Game, string> commonConfig;


        static GameNameTool()
        {
            editorConfig = new Dictionary<Game, string>()
            {
                {Game.Dota, "Dota"},
                {Game.Doraemon, "Doraemon"},
                {Game.Dalvivo,"Dalvivo"},
               {Game.DalvivoSpare,"DalvivoSpare"},
            };

            // DalvivoSpare shares the "Dalvivo" common name, so both load and save the same player
            // data.
            commonConfig = new Dictionary<Game, string>()
            {
                {Game.Dota, "Dota"},
                {Game.Doraemon, "Doraemon"},
                {Game.Dalvivo,"Dalvivo"},
               {Game.DalvivoSpare,"Dalvivo"},
            };
        }

        public static string GetEditorConfigName(Game game)
        {
            return editorConfig[game];
        }
        public static string GetCommonName(Game game)
        {
            return commonConfig[game];
        }
        
    }

    /// <summary>
    /// Assigned in Awake, so Instance is null until then; if a second SceneControl wakes, it
    /// replaces the first.
    /// </summary>
    static SceneControl s_instance;
    public static SceneControl Instance { get { return s_instance; } }

	public VersionFile LocalVersionFile;
	public bool TestUpdate = false;
	
	void Awake()
	{
		s_instance = this;
		// This must come first, because the debug flag on the next line is read from the loaded
		// player data.
		PlayerData.Load(GameNameTool.GetCommonName(Global.Instance.GameName));

        // Logging is on if the saved flag is true or the build is a debug build.
        Debugger.EnableLog = PlayerData.GetBool(Key_OpenDebugLog, false) || Debug.isDebugBuild;

		UserInfo.ReadPlayerData();
        AIInfo.ReadAIData();

		Global.Instance.uiEventListener = global::UIEventListener.Get (this.gameObject);
		
		UICamera.genericEventHandler = this.gameObject;

	}
	
	public bool directRun = true;
	void Update()
	{
        PlayerData.CheckSave();
        UIGapTipBtn.OnUpdate(Global.AnyInput());
	}
	
	IEnumerator Start()
	{
		Debugger.Log("SceneControl start begin");

		AssetBundleManager.Instance.LoadLocalVersionInfo(LocalVersionFile);
        // Waits for the config lists to finish before the managers below build avatars and restore
        // statuses.
        yield return StartCoroutine( Global.Instance.setupMgr.StartLoadingConfigList_Coroutine());

		RoleManager.Instance.GeneratorAvatarList();
		// What the player owns and wears: costumes, pets, cars and flying mounts.
		ReloadingSys.Instance.LoadReStatus();
		PetManager.Instance.LoadPetStatus();
		CarManager.Instance.LoadCarStatus();
		FlyingMountMgr.Instance.LoadFlyingMountStatus();
		BossManager.Instance.Load();
		
		// Each yield return null spreads one deserialization over a separate frame rather than
		// doing them all at once.
		yield return null;
		SceneGen.Instance.roleList.Deserialize();
		
		yield return null;
		SceneGen.Instance.petAccList.Deserialize();
		yield return null;
        SceneGen.Instance.flingMountPrefabList.Deserialize();
        yield return null;
        SceneGen.Instance.carPrefabList.Deserialize();
		yield return null;
		SceneGen.Instance.reloadingList.Deserialize();
		yield return null;
		SceneGen.Instance.roadPrefabConfig.Deserialize();
		yield return null;
	    
		// The directRun value travels with the load-finished event to its listeners.
		GlobalDispatcher.dispatchEvent (Event_LoadFinish, Events.create(directRun));
		
		yield return null;
        // check version
		StartCoroutine( AssetBundleManager.Instance.CheckServerUpdate());

		SetupNetwork();

	    Debugger.Log("SceneControl start End");
	    
	}

    void SetupNetwork()
    {
        // The ready flag is set before TryConnection is called.
        SocketDriver.IsReadyForConnection = true;
        Singleton<SocketDriver>.instance.TryConnection();

        NetRoutine.CheckNetEndlessScore();
        NetRoutine.UpdateScoreMissionID();

        Singleton<CollectRank>.instance.QueryCollectList();
        Singleton<CollectRank>.instance.UploadAddCollectCount();

        Singleton<Arena>.instance.QueryArenaEvent();

        StartCoroutine(Heartbeat_Coroutine());
    }
    IEnumerator Heartbeat_Coroutine()
    {
        while (true)
        {
            if (Singleton<SocketDriver>.instance.IsConnected())
            {
                var response = new SocketDriver.WaitPacket();

                // The loop waits for this request to finish, so the interval between pings is 25
                // seconds plus the request time; while disconnected it only waits 25 seconds and
                // checks again.
                yield return Instance.StartCoroutine(Singleton<SocketDriver>.instance.RPC_Coroutine(OptCode.RequestServerTime_C2S, null, response, 5.0f));
            }
            yield return new WaitForSeconds(25.0f);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            // MinValue means no pause time was recorded, so there is nothing to measure.
            if (DateTime.MinValue == Global.Instance.loseFocusTime)
            {
                return;
            }
            DateTime now = DateTime.Now;
            DateTime lose = Global.Instance.loseFocusTime;
            // The cast truncates: a pause from 10:00 to 10:31 gives 31 and restarts, while 29.9
            // minutes becomes 29 and play continues.
            if(Mathf.Abs((int)(now - lose).TotalMinutes) >= 30)
            {
                RestartGame();
            }
        }
        else
        {
            Global.Instance.loseFocusTime = DateTime.Now;
        }
    }

    void RestartGame()
    {
        Application.LoadLevel("loading");
    }
}
