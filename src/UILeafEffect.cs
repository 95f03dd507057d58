/*
 * Sweeps leaf tweens across the screen at random intervals. On Awake it collects the tweener of
 * each direct child named leafRoot, disables it, and staggers its delay by horizontal position.
 * Update then replays all of them every duraiton.x to duraiton.y seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILeafEffect : MonoBehaviour 
{
    private static readonly string LeafName = "leafRoot";

    /// <summary>
    /// 从左到右需要的时间
    /// </summary>
    [SerializeField]
    [Header("从左到右需要的时间")]
    private float ltrTime = 1.0f;

    /// <summary>
    /// 摆动周期，几秒摆动一次
    /// </summary>
    [SerializeField]
    [Header("摆动周期，几秒摆动一次")]
    private Vector2 duraiton = new Vector2(2.0f, 4.0f);

    List<UITweener> twList;

    private float leftTime;

    void Awake()
    {
        CheckTws();
    }

    void Update()
    {
        if (leftTime < 0)
        {
            leftTime = Random.Range(duraiton.x, duraiton.y);          
            PlayTws();
        }
        else
        {
            leftTime -= Time.deltaTime;
        }
    }

    private void CheckTws()
    {
        if (twList != null)
        {
            return;
        }

        twList = new List<UITweener>();

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tr = transform.GetChild(i);
            if (tr.name == LeafName)
            {
                UITweener tw = tr.GetComponent<UITweener>();
                if (tw != null)
                {
                    twList.Add(tw);
                    tw.enabled = false;

                    // Delay grows with x as a fraction of screen width, clamped to 0..1. For
                    // example, x 480 on a 960-wide screen with ltrTime 1 gives a 0.5 s delay,
                    // while negative x gives none.
                    float lScale = Mathf.Clamp(tr.localPosition.x / Screen.width, 0, 1);
                    tw.delay = lScale * ltrTime;
                }
            }
        }
    }

    private void PlayTws()
    {
        for (int i = 0; i < twList.Count; i++)
        {
            twList[i].ResetToBeginning();
            twList[i].PlayForward();
        }
    }
}
