/*
 * A skill effect that appears in the driver's lane, two units above the current height and
 * ForwardDistance ahead. It lives for the time left on the driver's DalvivoSkillTimer and moves
 * forward at SpeedDiff units per second. Each frame it sweeps from the player's z to five units
 * past its own position. In that range, obstacles without KickBall are knocked away with
 * SmallMonsters kicked first, and non-slope TrainBoxes and GiantBlocks fly away. Enemy bullets in
 * range are destroyed, and props in range get IsDropProp set.
 */
using UnityEngine;
using System.Collections.Generic;
public class HuowaSKill : MonoBehaviour
{
    [Header("相对于玩家的推进速度")]
    public float SpeedDiff = 10;
    [Header("出现在离玩家前方多少米的地方")]
    public float ForwardDistance = 20f;

    private Vector3 Pos;
    private float split = 0.2f;
    private SkillTimer timer;
    private int triggerNum = 1;
    // Use this for initialization
    void Start()
    {
        // Detaching makes the position below world space and stops a parent from carrying the
        // effect along.
        transform.parent = null;
        // Example: with ForwardDistance 20 and the player at z = 100, it appears at z = 120 at the
        // lane's x.
        transform.position = new Vector3(SceneGen.listLane[SimDriving.Instance.GetCurrentLane()].x, 
            SceneGen.Instance.GetCurrentHeight() + 2,
            SimDriving.Position.z +ForwardDistance);

        timer = SimDriving.Instance.DalvivoSkillTimer;
        // The lifetime is fixed to leftTime as read here; later timer changes do not alter it.
        Destroy(this.gameObject, timer.leftTime);

        // Set before the first Update, whose sweep uses Pos.z as its far end.
        Pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (SimDriving.Instance == null)
        {
            Destroy(this.gameObject);
        }

        CheckObstacle();
        //Scene 上战斗的也向前推进***************
        transform.Translate((Vector3.forward) * Mathf.Min(SpeedDiff * Time.deltaTime));
        Pos = transform.position;
    }

    void CheckObstacle()
    {
        foreach (var road in SceneGen.Instance.GetRoadClips())
        {
            foreach (var item in road.GetComponentsInChildren<Obstacle>())
            {
                if (item.GetComponent<KickBall>() != null) continue;
                
                Vector3 pos = item.transform.position;
                if (pos.z >= SimDriving.Position.z && pos.z <= Pos.z + 5)
                {
                    if (item is SmallMonster)
                    {
                        item.GetComponent<SmallMonster>().KickMonster();
                    }
                    item.FlyAway(Role.AttackSource.WaterWave);
                }
            }

            foreach (var item in road.GetComponentsInChildren<TrainBox>())
            {
                if (item.IsSlope)//坡面
                {
                    continue;
                }
                Vector3 pos = item.transform.position;
                if (pos.z >= SimDriving.Position.z && pos.z <= Pos.z + 5)
                {
                    item.FlyAway();
                }
            }

            foreach (var block in road.GetComponentsInChildren<GiantBlock>())
            {
                Vector3 pos = block.transform.position;
                if (pos.z >= SimDriving.Position.z && pos.z <= Pos.z + 5)
                {
                    block.FlyAway();
                }
            }
        }

        // Bullets are collected first and destroyed afterwards, so listEnemyBullet is not being
        // iterated while DestroyAfterHit runs.
        List<EnemyBullet> ltEnemyBullets = new List<EnemyBullet>();
        foreach (GameObject item in EnemyBullet.listEnemyBullet)
        {
            Vector3 pos = item.transform.position;
            if (pos.z >= SimDriving.Position.z && pos.z <= Pos.z + 5)
            {
                ltEnemyBullets.Add(item.GetComponent<EnemyBullet>());
            }
        }
        foreach (EnemyBullet item in ltEnemyBullets)
        {
            item.DestroyAfterHit();
        }
        ltEnemyBullets.Clear();


        // Same z range as the sweeps above, from the player to five units past the effect.
        List<Prop> ltprop = PropManager.Instance.GetPropsBetween(SimDriving.Position.z, Pos.z + 5);
        foreach (Prop item in ltprop)
        {
            item.IsDropProp = true;
        }
    }
}
