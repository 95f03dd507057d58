/*
 * Replays one clip on this object's Animation forever, once per cycle, with a pause between plays
 * that starts only after the clip ends.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animation))]
/// <summary>
/// 动画控制脚本
/// </summary>
public class AnimControl : MonoBehaviour {
    [Header("每隔多久播放指定动作（从上一个动作播放完毕后开始计算）")]
    public float AnimPeriod = 5;
    [Header("需要定时播放的动作的名称（为空则使用默认动作）")]
    public string AnimName = string.Empty;

    void Awake()
    {
        // An empty name falls back to the default clip assigned to the Animation.
        if (AnimName.Length == 0)
        {
            AnimName = animation.clip.name;
        }

        StartCoroutine(AnimControl_Coroutine(AnimName, AnimPeriod));
    }

    IEnumerator AnimControl_Coroutine(string animName, float period)
    {
        while (true)
        {
            animation[animName].wrapMode = WrapMode.Once;
            animation.Play(animName);

            // The wait is the clip length plus AnimPeriod, so a 2 s clip with AnimPeriod 5 starts
            // again every 7 s.
            yield return new WaitForSeconds(animation[animName].length + AnimPeriod);
        }
    }
}
