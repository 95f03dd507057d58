/*
 * Sends this object along the transforms in paths with iTween at speed 80 and linear easing. When
 * the path ends, it plays a hit sound and shakes the camera. iTween calls back by method name on
 * this object, so AnimationEnd's name and string parameter must match the oncomplete entries.
 * Gizmos draw the path in the editor.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 石道场使用石头用到的控制脚本，控制炮弹往返
/// </summary>
public class Shanshenmiao_shitou : MonoBehaviour
{

    public Transform[] paths;
    Hashtable args = new Hashtable();


    void Update()
    {
    }
    // Use this for initialization
    void Start()
    {
        // Hashtable.Add throws on an existing key, so the table is emptied before it is filled.
        args.Clear();
        args.Add("path", paths);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", 80f);
        args.Add("movetopath", false);
        args.Add("onstart", "AnimationStart");
        args.Add("onstartparams", 5f);
        args.Add("onstarttarget", gameObject);

        args.Add("onupdate", "AnimationUpdate");
        args.Add("onupdatetarget", gameObject);
        args.Add("onupdateparams", true);

        args.Add("oncomplete", "AnimationEnd");
        args.Add("oncompleteparams", "end");
        args.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, args);
    }



    /// <summary>
    /// 结束动画事件
    /// </summary>
    /// <param name="f"></param>
    void AnimationEnd(string f)
    {

        SoundMgr.Instance.playEffect(EffectMusic.HitHouse, 0.1f);
        CameraFollowCar.Instance.VibrateCamera(3, 1f);
    }


    /// <summary>
    /// 画出移动路线
    /// </summary>
    void OnDrawGizmos()
    {
        iTween.DrawLine(paths, Color.yellow);
        iTween.DrawPath(paths, Color.red);
    }


}
