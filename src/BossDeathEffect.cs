/*
 * Holds this object in place for StayPeriod seconds, then moves it forward in random hops along
 * the road while dropping items at intervals. Flee_Coroutine writes pos with its z measured from
 * the starting point, not from the world origin. LateUpdate adds the player's current z and the
 * starting gap, so the object travels along with the player and drifts ahead of it. Item dropping
 * stops near lastInterveneBossEndZ, and the object destroys itself once it is DisappearDistance
 * ahead of the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDeathEffect : MonoBehaviour
{
    [Header("停留原地多长时间后逃离")]
    public float StayPeriod = 1f;
    [Header("离玩家多少米后消失")]
    public float DisappearDistance = 120f;
    [Header("逃离速度")]
    public float FleeSpeed = 15f;
    [Header("向上运动范围")]
    public float UpRange = 8f;
    [Header("向下运动范围")]
    public float DownRange = 2f;
    [Header("左右运动范围")]
    public float WidthRandom = 6f;

    /// <summary>
    /// Starting z gap between this object and the player, added back every frame in LateUpdate.
    /// </summary>
    private float InitDiffZ;
    private BossDroppingItem defeatDropping;
    private Vector3 pos;

    void Start()
    {
        InitDiffZ = transform.position.z - SimDriving.Position.z;
        pos = transform.position;
        // The z of pos starts at zero so it holds only the forward distance travelled since the
        // start.
        pos.z = 0;
        StartCoroutine(Flee_Coroutine());
        StartCoroutine(DropItem_Coroutine());
    }

    IEnumerator DropItem_Coroutine()
    {
        defeatDropping = Global.Instance.configList.SysConfig.BossDefeatDroppingItem;
        while (true)
        {
            yield return new WaitForSeconds(defeatDropping.DroppingInterval);
            // Drops stop once the object is within 30 units of the end of the boss section.
            if (transform.position.z + 30 >= SceneGen.Instance.lastInterveneBossEndZ)
                break;
            int dropCount = defeatDropping.RollCount();
            for (int i = 0; i < dropCount; i++)
            {
                int dropItem = defeatDropping.RollItem();
                if(dropItem > 0)
                {
                    SceneGen.Instance.PlaceDroppingItem(transform.position + Vector3.up * 5f, dropItem, false);
                }
            }
        }
    }

    IEnumerator Flee_Coroutine()
    {
        yield return new WaitForSeconds(StayPeriod);
        while (true)
        {
            Vector3 initPos = pos;
            // Each hop targets the middle lane plus a sideways offset, a height above the current
            // road level, and a point 10 to 30 units further forward in relative z.
            Vector3 destPos = new Vector3(SceneGen.listLane[1].x + UnityEngine.Random.Range(-WidthRandom, WidthRandom), SceneGen.Instance.GetCurrentHeight() + UnityEngine.Random.Range(DownRange, UpRange), UnityEngine.Random.Range(initPos.z + 10, initPos.z + 30));
            transform.LookAt(destPos);
            // Duration comes from forward distance only, e.g. a 15-unit hop at FleeSpeed 15 takes
            // one second.
            float period = (destPos.z - initPos.z) / FleeSpeed;
            float timer = 0f;
            while (true)
            {
                timer += Time.deltaTime;
                float ratio = Mathf.Clamp01(timer / period);
                // Slerp treats both points as vectors from the origin, so the hop follows an arc
                // rather than a straight line.
                pos = Vector3.Slerp(initPos, destPos, ratio);
                if (ratio >= 1)
                    break;
                yield return null;
            }
        }
    }

    void LateUpdate()
    {
        Vector3 pp = pos;
        // Converts the relative position back to world z, e.g. InitDiffZ 20, player z 500 and
        // pos.z 25 place it at 545.
        pp.z += InitDiffZ + SimDriving.Position.z;
        transform.position = pp;
        // Continuing the example, 545 − 500 = 45, which is still below the default 120, so the
        // object stays.
        if(pp.z - SimDriving.Position.z >= DisappearDistance)
        {
            Destroy(gameObject);
        }
    }
}
