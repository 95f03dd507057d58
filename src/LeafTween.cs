/*
 * Replays every tweener in leafTweener from its start at random intervals. Update counts leftTime
 * down each frame. Once it drops below zero, it draws a new wait between duraiton.x and duraiton.y
 * seconds and restarts all tweens.
 */
using UnityEngine;

public class LeafTween : MonoBehaviour
{    
    public UITweener[] leafTweener;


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

    private float leftTime;

	void Start () 
	{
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

    private void PlayTws()
    {
        for (int i = 0; i < leafTweener.Length; i++)
        {
            leafTweener[i].ResetToBeginning();
            leafTweener[i].PlayForward();
        }
    }
}
