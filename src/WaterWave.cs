/*
 * Spawns a wave ahead of the player at the x of listLane[1] and moves it at ground speed plus
 * SpeedDiff. Every frame it acts on everything between the player and the wave: obstacles, train
 * boxes and giant blocks fly away, enemy bullets are destroyed, and props in that span are marked
 * as drops. The wave lasts for the skill timer's remaining time, or until SimDriving is gone.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterWave : MonoBehaviour
{
    [Header("出现在离玩家前方多少米的地方")]
    public float ForwardDistance = 20f;
    [Header("相对于玩家的推进速度")]
    public float SpeedDiff = 10f;

    void Start()
    {
        // Detached so that a parent's movement no longer carries the wave.
        transform.parent = null;
        transform.position = new Vector3(SceneGen.listLane[1].x, SceneGen.Instance.GetCurrentHeight(), SimDriving.Position.z + ForwardDistance);

        Destroy(gameObject, SimDriving.Instance.DalvivoSkillTimer.leftTime);
    }

    void Update()
    {
        if (!SimDriving.Instance)
        {
            Destroy(gameObject);
            return;
        }
        // 行进
        Vector3 pos = transform.position;
        // Example: ground speed 30 and SpeedDiff 10 advance it 0.8 in a 0.02 s frame.
        pos.z += (SimDriving.Instance.GetCurrentGroundSpeed() + SpeedDiff) * Time.deltaTime;
        transform.position = pos;
      

        // 击飞
        foreach (var item in SceneGen.Instance.GetRoadClips())
        {
            foreach (var ob in item.GetComponentsInChildren<Obstacle>())
            {
                // KickBall obstacles are never knocked away; SmallMonster ones are also kicked
                // before flying.
                if (ob.GetComponent<KickBall>())
                    continue;
                var p = ob.transform.position;
                // The span runs from the player's z to the wave's z, inclusive at both ends.
                if (p.z >= SimDriving.Position.z && p.z <= transform.position.z)
                {
                    if (ob is SmallMonster)
                        ob.GetComponent<SmallMonster>().KickMonster();
                    ob.FlyAway(Role.AttackSource.WaterWave);
                }
            }
            foreach (var tr in item.GetComponentsInChildren<TrainBox>())
            {
                if (tr.IsSlope)
                    continue;
                var p = tr.transform.position;
                if (p.z >= SimDriving.Position.z && p.z <= transform.position.z)
                {
                    tr.FlyAway();
                }
            }
            foreach (var gb in item.GetComponentsInChildren<GiantBlock>())
            {
                var p = gb.transform.position;
                if (p.z >= SimDriving.Position.z && p.z <= transform.position.z)
                {
                    gb.FlyAway();
                }
            }

        }


        // 打掉敌方子弹
        var temp = new List<EnemyBullet>();
        // Hits are gathered first and destroyed in a second loop, so no bullet is destroyed while
        // listEnemyBullet is being iterated.
        foreach (var item in EnemyBullet.listEnemyBullet)
        {
            var p = item.transform.position;
            if (p.z >= SimDriving.Position.z && p.z <= transform.position.z)
            {
                temp.Add(item.GetComponent<EnemyBullet>());
            }
        }
        foreach (var bullet in temp)
        {
            bullet.DestroyAfterHit();
        }
        temp.Clear();


        // 转化隐藏道具
        var propsList = PropManager.Instance.GetPropsBetween( SimDriving.Position.z ,transform.position.z);
        foreach( var item in propsList )
        {
            item.IsDropProp = true;
        }
    }
}
