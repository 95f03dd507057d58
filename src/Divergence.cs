/*
 * Handles a road fork where the driver picks one of three lanes at x = -4, 0 or 4. Enabling it
 * sets SceneGen's IsDivergence flag and arms isFirst. On driver entry, the lane within 0.5 of the
 * driver's x sets PrevEndPos.x. The first such entry spawns a mid-road trigger prefab for a side
 * lane, or a boss road for the middle lane. Disabling clears the flag and recentres PrevEndPos.x.
 */
using UnityEngine;
 
/// <summary>
/// 分叉再回合处理脚本
/// </summary>
public class Divergence : MonoBehaviour
{
    private bool isFirst = false;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        isFirst = true;
        Debugger.LogError("SceneGen.Instance.IsDivergence");
        SceneGen.Instance.IsDivergence = true;
    }

    /// <summary>
    /// 3选1被选中触发的代码
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layer.DRIVER)
        {
            // Example: x = -3.7 is within 0.5 of -4 and takes this branch, while x = 2 matches no
            // lane, so only IsDivergence is cleared below.
            if (Mathf.Abs(SimDriving.Position.x - (-4f)) < 0.5f)
            {
                SceneGen.Instance.PrevEndPos = new Vector3(-4f, SceneGen.Instance.PrevEndPos.y, SceneGen.Instance.PrevEndPos.z);
                int model = 0;
                // Integer Random.Range excludes its upper bound, so model is 3, 4 or 5.
                model = Random.Range(3, 6);
                Debug.LogError(model + "------------" + SceneManager.Instance.GetCurrentStageID());
                PrefabGenerator.Instance.ResetRoadStartSettingIndex(model);
                // isFirst makes sure only one follow-up road is spawned per enable, even if the
                // trigger fires again.
                if (isFirst)
                {
                    // The prefab appears 2 units past PrevEndPos, which now carries the chosen
                    // side lane's x.
                    GameObject divergenceRoad = Instantiate(SceneGen.Instance.RoadSetMidTriggerPrefab, SceneGen.Instance.PrevEndPos + new Vector3(0, 0, 2), Quaternion.identity) as GameObject;
                    isFirst = false;
                }
            }
            else if (Mathf.Abs(SimDriving.Position.x) < 0.5f)
            {
                // The middle lane also moves PrevEndPos 5 units further along z before the boss
                // road is generated there.
                SceneGen.Instance.PrevEndPos = new Vector3(0f, SceneGen.Instance.PrevEndPos.y, SceneGen.Instance.PrevEndPos.z + 5.0f);
                if (isFirst)
                {
                    BossManager.Instance.CheckBossOnDistance(0);
                    SceneGen.Instance.OnGenerateBossRoad(SceneGen.Instance.PrevEndPos + new Vector3(0, 0, 0));
                    isFirst = false;
                }
            }
            else if (Mathf.Abs(SimDriving.Position.x - (4f)) < 0.5f)
            {
                SceneGen.Instance.PrevEndPos = new Vector3(4f, SceneGen.Instance.PrevEndPos.y, SceneGen.Instance.PrevEndPos.z);
                int model = 0;
                model = Random.Range(3, 6);
                Debug.LogError(model + "------------" + SceneManager.Instance.GetCurrentStageID());
                PrefabGenerator.Instance.ResetRoadStartSettingIndex(model);
                if (isFirst)
                {
                    GameObject divergenceRoad = Instantiate(SceneGen.Instance.RoadSetMidTriggerPrefab, SceneGen.Instance.PrevEndPos + new Vector3(0, 0, 2), Quaternion.identity) as GameObject;
                    isFirst = false;
                }
            }
            // Cleared on every driver entry, whichever branch matched.
            SceneGen.Instance.IsDivergence = false;
        }
    }
    void OnDisable()
    {
        SceneGen.Instance.IsDivergence = false;
        SceneGen.Instance.PrevEndPos = new Vector3(0f, SceneGen.Instance.PrevEndPos.y, SceneGen.Instance.PrevEndPos.z);
    }
}
