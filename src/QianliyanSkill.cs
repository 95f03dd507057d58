/*
 * A skill effect placed in the driver's lane at the current height, ForwardDistance ahead. It
 * lives for the remaining time on the driver's DalvivoSkillTimer. It does not move. Two seconds
 * after Start it runs one sweep from the player's z to 200 units past Pos.z, clearing obstacles,
 * non-slope TrainBoxes, GiantBlocks and enemy bullets, and marking props as dropped. Meanwhile
 * Update pushes Pos.z forward by 10 each time the timer passes another fifth. The reach of that
 * single sweep therefore depends on how many fifths have passed by then.
 */
using UnityEngine;
using System.Collections.Generic;
//<千里眼的锁定移动
public class QianliyanSkill : MonoBehaviour {
    [Header("相对于玩家的推进速度")]
    public float SpeedDiff = 10;
    [Header("出现在离玩家前方多少米的地方")]
    public float ForwardDistance = 20f;
    private Vector3 Pos;
    private float split = 0.2f;
    private SkillTimer timer;
    private int triggerNum = 1;
    // Use this for initialization
    void Start () {
        transform.parent = null;
        transform.position = new Vector3(SceneGen.listLane[SimDriving.Instance.GetCurrentLane()].x,
            SceneGen.Instance.GetCurrentHeight(),
            SimDriving.Position.z + ForwardDistance);

        timer = SimDriving.Instance.DalvivoSkillTimer;
        Destroy(this.gameObject, timer.leftTime);

        Pos = transform.position;

        // Invoke runs CheckObstacle once after 2 seconds; it is not repeated.
        Invoke("CheckObstacle",2);
    }
	
	// Update is called once per frame
	void Update () {
        if (SimDriving.Instance == null)
        {
            Destroy(this.gameObject);
        }

        // triggerNum starts at 1: a ratio above 0.2 bumps it to 2 and adds 10 to Pos.z, above 0.4
        // to 3 and adds another 10, with at most one step per frame.
        if (timer.ratio > 0.2f * triggerNum)
        {
            triggerNum++;
            Pos.z += 10f;
        }
    }
    void CheckObstacle()
    {
        foreach (var road in SceneGen.Instance.GetRoadClips())
        {
            foreach (var item in road.GetComponentsInChildren<Obstacle>())
            {
                if (item.GetComponent<KickBall>() != null) continue;

                Vector3 pos = item.transform.position;
                // Example: with the player at z = 100 and Pos.z = 130, everything with 100 <= z <=
                // 330 is cleared.
                if (pos.z >= SimDriving.Position.z && pos.z <= Pos.z + 200)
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
                if (pos.z >= SimDriving.Position.z && pos.z <= Pos.z + 200)
                {
                    item.FlyAway();
                }
            }

            foreach (var block in road.GetComponentsInChildren<GiantBlock>())
            {
                Vector3 pos = block.transform.position;
                if (pos.z >= SimDriving.Position.z && pos.z <= Pos.z + 200)
                {
                    block.FlyAway();
                }
            }
        }

        // Collected first and destroyed in a second pass, so the shared listEnemyBullet is not
        // iterated while DestroyAfterHit runs.
        List<EnemyBullet> ltEnemyBullets = new List<EnemyBullet>();
        foreach (GameObject item in EnemyBullet.listEnemyBullet)
        {
            Vector3 pos = item.transform.position;
            if (pos.z >= SimDriving.Position.z && pos.z <= Pos.z + 200)
            {
                ltEnemyBullets.Add(item.GetComponent<EnemyBullet>());
            }
        }
        foreach (EnemyBullet item in ltEnemyBullets)
        {
            item.DestroyAfterHit();
        }
        ltEnemyBullets.Clear();


        List<Prop> ltprop = PropManager.Instance.GetPropsBetween(SimDriving.Position.z, Pos.z + 200);
        foreach (Prop item in ltprop)
        {
            item.IsDropProp = true;
        }
    }
}
