using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's generator. At start it holds the prefab catalogs: the first use of Instance
/// makes the "SceneGen" object, whose Awake loads each catalog not already set from
/// Resources/SceneGen/.
/// </summary>
public class SceneGen : MonoBehaviour
{
    /// <summary>
    /// Player data key: set once the opening run has been played.
    /// </summary>
    public static readonly string TheFirstEnterGame = "Key_TheFirstEnterGame";

    const string CatalogFolder = "SceneGen/";

    static SceneGen s_instance;
    public static SceneGen Instance
    {
        get
        {
            if (!s_instance)
            {
                s_instance = FindObjectOfType<SceneGen>();
                if (!s_instance)
                {
                    s_instance = new GameObject("SceneGen").AddComponent<SceneGen>();
                }
            }
            return s_instance;
        }
    }

    public RoleList roleList;
    public PetAccList petAccList;
    public ConfigflyngMountPrefab flingMountPrefabList;
    public ConfigCarPrefab carPrefabList;
    public ReloadingList reloadingList;
    public RoadPrefabConfig roadPrefabConfig;

    /// <summary>
    /// Attack prop looks: the flying fireball, its burst on a hit, and the lightning bolt.
    /// </summary>
    public GameObject fireBallPrefab;
    public GameObject fireBallParticle;
    public GameObject lightingPrefab;

    /// <summary>
    /// Half the distance between two lanes: objects closer than this in x share a lane.
    /// </summary>
    const float HalfLaneWidth = 2f;

    void Awake()
    {
        s_instance = this;
        if (roleList == null) roleList = LoadCatalog<RoleList>("RoleList");
        if (petAccList == null) petAccList = LoadCatalog<PetAccList>("PetAccList");
        if (flingMountPrefabList == null) flingMountPrefabList = LoadCatalog<ConfigflyngMountPrefab>("FlyingMountPrefabList");
        if (carPrefabList == null) carPrefabList = LoadCatalog<ConfigCarPrefab>("CarPrefabList");
        if (reloadingList == null) reloadingList = LoadCatalog<ReloadingList>("ReloadingList");
        if (roadPrefabConfig == null) roadPrefabConfig = LoadCatalog<RoadPrefabConfig>("RoadPrefabConfig");
        if (fireBallPrefab == null) fireBallPrefab = Resources.Load<GameObject>(CatalogFolder + "Effects/FireBall");
        if (fireBallParticle == null) fireBallParticle = Resources.Load<GameObject>(CatalogFolder + "Effects/FireBallParticle");
        if (lightingPrefab == null) lightingPrefab = Resources.Load<GameObject>(CatalogFolder + "Effects/Lightning");
        if (RoadSetMidTriggerPrefab == null) RoadSetMidTriggerPrefab = Resources.Load<GameObject>(CatalogFolder + "RoadSetMid");
    }

    /// <summary>
    /// Removes the obstacle nearest in z to pos among those in pos's lane.
    /// </summary>
    public void ClearObstaclesInAvatarRoadPosNearest(Vector3 pos)
    {
        GameObject nearest = null;
        float best = float.MaxValue;
        foreach (GameObject go in FindObjectsOfType<GameObject>())
        {
            if (go.layer != Layer.OBSTACLE)
            {
                continue;
            }
            Vector3 p = go.transform.position;
            float dz = Mathf.Abs(p.z - pos.z);
            if (Mathf.Abs(p.x - pos.x) < HalfLaneWidth && dz < best)
            {
                best = dz;
                nearest = go;
            }
        }
        if (nearest != null)
        {
            Destroy(nearest);
        }
    }

    /// <summary>
    /// A missing catalog is logged and replaced by an empty one, so the start goes on.
    /// </summary>
    static T LoadCatalog<T>(string name) where T : ScriptableObject, new()
    {
        T catalog = Resources.Load<T>(CatalogFolder + name);
        if (catalog == null)
        {
            Debugger.LogError("missing catalog " + CatalogFolder + name);
            catalog = new T();
        }
        return catalog;
    }

    // ---- the run's road: the runner, the road clips ahead of it and the finish ----

    /// <summary>
    /// The x of the three lanes, left to right.
    /// </summary>
    public static readonly Vector3[] listLane = { new Vector3(-4f, 0f, 0f), Vector3.zero, new Vector3(4f, 0f, 0f) };

    /// <summary>
    /// Road kept ahead of the runner, and behind it before clips are removed.
    /// </summary>
    const float RoadAhead = 150f;
    const float RoadBehind = 40f;

    /// <summary>
    /// Seconds the runner waits at the start of an endless run.
    /// </summary>
    public float PlayerRunningDelay;

    /// <summary>
    /// Set when the day time changes: the next clip is the time's transition road.
    /// </summary>
    public bool GameTimeTrans;

    /// <summary>
    /// Set while a road fork, or the slide back to the middle after it, is ahead.
    /// </summary>
    public bool IsDivergence;
    public bool IsRoadSetMid;

    /// <summary>
    /// Where the last placed clip ends: the next one starts there.
    /// </summary>
    public Vector3 PrevEndPos;

    /// <summary>
    /// The trigger that slides the road back to the middle after a side branch.
    /// </summary>
    public GameObject RoadSetMidTriggerPrefab;

    /// <summary>
    /// z of the finish line; the stage is won when the runner passes it.
    /// </summary>
    public float FinishZ { get; private set; }

    List<RoadClip> roadClips = new List<RoadClip>();
    bool trackOver;
    bool finishPending;
    bool endless;

    public List<RoadClip> GetRoadClips()
    {
        roadClips.RemoveAll(c => !c);
        return roadClips;
    }

    /// <summary>
    /// The clip under the runner, null when there is none.
    /// </summary>
    public RoadClip GetCurrentRoadClip()
    {
        float z = SimDriving.Position.z;
        foreach (RoadClip clip in GetRoadClips())
        {
            if (z >= clip.StartZ && z < clip.EndZ)
            {
                return clip;
            }
        }
        return null;
    }

    /// <summary>
    /// The height of the road under the runner.
    /// </summary>
    public float GetCurrentHeight()
    {
        RoadClip clip = GetCurrentRoadClip();
        return clip ? clip.transform.position.y : 0f;
    }

    /// <summary>
    /// The speed of the road setting the runner is on (the first setting's before the road).
    /// </summary>
    public float GetCurrentRoadClipSpeed()
    {
        List<TrackSetting.RoadSetting> settings = TrackSetting.Instance.listRoadSetting;
        RoadClip clip = GetCurrentRoadClip();
        int index = clip ? clip.RoadSettingIndex : 0;
        if (index < 0 || index >= settings.Count)
        {
            return settings.Count > 0 ? settings[0].fSpeed : 10f;
        }
        return settings[index].fSpeed;
    }

    /// <summary>
    /// Sets up a new run: the old road goes, the current role's character becomes the runner at
    /// the start, the day starts again (GameTime, made from SceneGen/GameTime at the first run) and
    /// the first clips are laid. A stage's track ends at a finish line; the endless track goes on,
    /// with a fork before each boss.
    /// </summary>
    public SimDriving PrepareRun(int stageIndex)
    {
        ClearRoad();
        CurPlayerData.Instance.SetState(CurPlayerData.State.Show);
        RoleData data = CurPlayerData.Instance.avatarData;
        Avatar avatar = data != null ? RoleManager.Instance.FetchAvatar(data.id) : null;
        GameObject go = avatar ? avatar.gameObject : SimDriving.Instance ? SimDriving.Instance.gameObject : new GameObject("Runner");
        go.SetActive(true);
        SimDriving runner = go.GetComponent<SimDriving>();
        if (!runner)
        {
            runner = go.AddComponent<SimDriving>();
        }
        SimDriving.Instance = runner;
        runner.ResetRun(Vector3.zero);
        PrevEndPos = Vector3.zero;
        FinishZ = float.MaxValue;
        trackOver = finishPending = false;
        GameTimeTrans = IsDivergence = IsRoadSetMid = false;
        StageInfo info = StageManager.Instance.GetStageInfo(stageIndex);
        endless = info != null && info.stageType == StageManager.StageType.Endless;
        BossManager.Instance.ResetForStage();
        if (!GameTime.Instance)
        {
            Instantiate(Resources.Load<GameObject>(CatalogFolder + "GameTime"));
        }
        GameTime.Instance.nexTime = 1;
        GameTime.Instance.ResetTime();
        if (!PrefabGenerator.Instance.Begin(endless, OnTrackFinish))
        {
            trackOver = true;
        }
        UpdateRoad(0f);
        return runner;
    }

    /// <summary>
    /// Lays clips up to RoadAhead in front of z, removes those far behind, and wins the stage once
    /// the runner is past the finish line. Nothing is laid past a fork until the runner has taken
    /// one of its ways (Divergence).
    /// </summary>
    public void UpdateRoad(float z)
    {
        while (!trackOver && !IsDivergence && PrevEndPos.z < z + RoadAhead)
        {
            GameObject prefab;
            if (GameTimeTrans)
            {
                prefab = FetchTransRoad();
            }
            else if (endless && !Global.Instance.roadClipMgr.HasPending && BossManager.Instance.CheckForkOnDistance(PrevEndPos.z))
            {
                prefab = FetchRoad(BossManager.Instance.ForkRoadID);
            }
            else
            {
                prefab = PrefabGenerator.Instance.FetchNext(PrevEndPos);
            }
            if (!prefab)
            {
                trackOver = true;
                break;
            }
            PlaceClip(prefab);
            if (finishPending)
            {
                finishPending = false;
                FinishZ = PrevEndPos.z;
            }
        }
        foreach (RoadClip clip in GetRoadClips().ToArray())
        {
            if (clip.EndZ < z - RoadBehind)
            {
                roadClips.Remove(clip);
                Destroy(clip.gameObject);
            }
        }
        if (SceneManager.IsInStage && z >= FinishZ)
        {
            FinishZ = float.MaxValue;
            StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), true);
        }
    }

    void PlaceClip(GameObject prefab)
    {
        GameObject go = Instantiate(prefab, PrevEndPos, Quaternion.identity) as GameObject;
        go.SetActive(true);
        RoadClip clip = go.GetComponent<RoadClip>();
        if (!clip)
        {
            clip = go.AddComponent<RoadClip>();
        }
        foreach (Obstacle ob in go.GetComponentsInChildren<Obstacle>())
        {
            ob.gameObject.layer = Layer.OBSTACLE;
        }
        foreach (Prop prop in go.GetComponentsInChildren<Prop>())
        {
            if (prop.propIndex == 0)
            {
                prop.propIndex = PropManager.Instance.DrawRandomProp();
            }
            prop.gameObject.layer = Layer.PROP;
        }
        roadClips.Add(clip);
        PrevEndPos = new Vector3(PrevEndPos.x, PrevEndPos.y, clip.EndZ);
    }

    /// <summary>
    /// The last road setting is complete: the finish is at the end of the clip now being placed.
    /// </summary>
    void OnTrackFinish()
    {
        trackOver = true;
        finishPending = true;
        PrefabGenerator.Instance.Stop();
    }

    /// <summary>
    /// A clip of the day time's transition road; the day moves on to its next time.
    /// </summary>
    GameObject FetchTransRoad()
    {
        GameTimeTrans = false;
        int roadID = GameTime.Instance ? GameTime.Instance.GetTransRoadIndex() : TrackSetting.TransRoadIDStart;
        if (GameTime.Instance)
        {
            GameTime.Instance.ConvertToNextTime();
        }
        return FetchRoad(roadID);
    }

    /// <summary>
    /// A clip of the road setting roadID; the track's next clip when there is none.
    /// </summary>
    GameObject FetchRoad(int roadID)
    {
        int index;
        if (!TrackSetting.Instance.dictRoadIDIndex.TryGetValue(roadID, out index))
        {
            return PrefabGenerator.Instance.FetchNext(PrevEndPos);
        }
        bool ending;
        string name = Global.Instance.roadClipMgr.ChooseInGroup(TrackSetting.Instance.listRoadSetting[index].iClipGroup, out ending, PrevEndPos);
        GameObject prefab = name.Length > 0 ? Global.Instance.roadMgr.FetchRoadPrefab(name) : null;
        return prefab ? prefab : PrefabGenerator.Instance.FetchNext(PrevEndPos);
    }

    /// <summary>
    /// The road goes, with a boss that left it for the run.
    /// </summary>
    public void ClearRoad()
    {
        foreach (RoadClip clip in GetRoadClips())
        {
            Destroy(clip.gameObject);
        }
        roadClips.Clear();
        if (Boss.Instance)
        {
            Destroy(Boss.Instance.gameObject);
        }
    }

    /// <summary>
    /// The bend of the world that the curved-world shader reads; zero while the stage map shows.
    /// </summary>
    public Vector3 CurveDirection
    {
        get { return mCurveDirection; }
        set
        {
            mCurveDirection = value;
            Shader.SetGlobalVector("_CurveDirection", new Vector4(value.x, value.y, value.z, 0));
        }
    }
    Vector3 mCurveDirection = new Vector3(-1, 0, 0);

    /// <summary>
    /// True while the stage select window is open.
    /// </summary>
    public bool IsShowWin_StageSelect;

    /// <summary>
    /// The boss the next boss road brings (BossManager picks it), and where the last boss road
    /// ends; a fleeing boss stops dropping items near that end.
    /// </summary>
    public BossConfig nextBossConfig { get; private set; }
    public float lastInterveneBossEndZ;

    public void PrepareBossConfig(BossConfig boss)
    {
        nextBossConfig = boss;
    }

    /// <summary>
    /// Drops a pickup of the prop at pos onto the road clip there, so the runner can pick it up;
    /// randomLane moves it onto one of the lanes.
    /// </summary>
    public Prop PlaceDroppingItem(Vector3 pos, int propIndex, bool randomLane)
    {
        RoadClip clip = null;
        foreach (RoadClip c in GetRoadClips())
        {
            if (pos.z >= c.StartZ && pos.z < c.EndZ)
            {
                clip = c;
            }
        }
        if (!clip)
        {
            return null;
        }
        if (randomLane)
        {
            pos.x = listLane[Random.Range(0, listLane.Length)].x;
        }
        GameObject go = new GameObject("DropProp_" + propIndex);
        go.layer = Layer.PROP;
        go.transform.parent = clip.transform;
        go.transform.position = pos;
        Prop prop = go.AddComponent<Prop>();
        prop.propIndex = propIndex;
        prop.IsDropProp = true;
        return prop;
    }

    /// <summary>
    /// Set while the runner is on the day time's transition road.
    /// </summary>
    public bool IsInGameTimeTrans;

    /// <summary>
    /// Most clips one boss road may take, so a broken road setting cannot lay road for ever.
    /// </summary>
    const int MaxBossRoadClips = 64;

    /// <summary>
    /// Lays the next boss's road (its road settings from StartRoadIndex to EndRoadIndex, road
    /// IDs) from pos on; the usual road goes on after it. lastInterveneBossEndZ is where it ends.
    /// </summary>
    public void OnGenerateBossRoad(Vector3 pos)
    {
        PrevEndPos = pos;
        BossConfig boss = nextBossConfig;
        Dictionary<int, int> ids = TrackSetting.Instance.dictRoadIDIndex;
        if (boss == null || !ids.ContainsKey(boss.StartRoadIndex) || !ids.ContainsKey(boss.EndRoadIndex))
        {
            Debugger.LogError("no boss road to lay");
            return;
        }
        bool done = false;
        InterveneRoadGen gen = new InterveneRoadGen(boss.StartRoadIndex, boss.EndRoadIndex, false, delegate { done = true; });
        for (int i = 0; i < MaxBossRoadClips && !done; i++)
        {
            GameObject prefab = gen.FetchNewRoadPrefab(true, PrevEndPos);
            if (!prefab)
            {
                break;
            }
            PlaceClip(prefab);
        }
        lastInterveneBossEndZ = PrevEndPos.z;
    }

    /// <summary>
    /// The camera that shows the role model behind the windows; store dialogs hide it while open.
    /// </summary>
    public GameObject camera_Role;

    /// <summary>
    /// True while a dialog covers the game.
    /// </summary>
    public bool IsShowDlg;

    public bool IsShowDlg_UIStoreDlg;

    /// <summary>
    /// True while a common-skill or level-up dialog is open, so closing the store leaves IsShowDlg set.
    /// </summary>
    public bool IsShowDLg_CommonSkill_Or_Levup_Dlg;

    public void SetCameraRoleVisible(bool visible)
    {
        if (camera_Role)
        {
            camera_Role.SetActive(visible);
        }
    }
}
