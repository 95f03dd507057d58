/*
 * A skill effect that, once OnGuoMove is called, slides forward each frame. Every frame it clears
 * the track from the player's z to five units past its recorded Pos.z. Obstacles without KickBall
 * are knocked away as a water-wave hit, and SmallMonsters are kicked first. Non-slope TrainBoxes
 * and GiantBlocks fly away, enemy bullets in range are destroyed, and props in range get
 * IsDropProp set. Until the first move, Pos is the zero vector, so the range ends at z = 5.
 */
using UnityEngine;
using System.Collections.Generic;
public class DawaSkillGuo : MonoBehaviour
{
    [Header("相对于玩家的推进速度")]
    public float SpeedDiff = 10;

    private Vector3 Pos;
    private float split = 0.2f;
    private SkillTimer timer;
    private int triggerNum = 1;

    private bool IsMove;

    // Use this for initialization
    void Start()
    {
        IsMove = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy only takes effect at the end of the frame, so CheckObstacle below still runs
        // once more.
        if (SimDriving.Instance == null)
        {
            Destroy(this.gameObject);
        }

        CheckObstacle();

        //Scene 上战斗的也向前推进***************
        if (IsMove)
        {
            // Pos is refreshed after the move, so the next frame's sweep reaches five units past
            // the new position.
            transform.Translate((Vector3.forward) * Mathf.Min(SpeedDiff * Time.deltaTime));
            Pos = transform.position;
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
                // Example: with the player at z = 100 and Pos.z = 130, anything with 100 <= z <=
                // 135 is hit; things behind the player are left alone.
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

        // Matching bullets are gathered first and destroyed in a second pass, so the shared
        // listEnemyBullet is not being iterated while DestroyAfterHit runs.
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


        List<Prop> ltprop = PropManager.Instance.GetPropsBetween(SimDriving.Position.z, Pos.z + 5);
        foreach (Prop item in ltprop)
        {
            item.IsDropProp = true;
        }
    }

    /// <summary>
    /// Nothing in this class sets IsMove back to false, so the slide runs until the object is
    /// destroyed.
    /// </summary>
    public void OnGuoMove()
    {
        IsMove = true;
    }
}
