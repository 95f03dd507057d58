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
}
