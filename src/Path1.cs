/*
 * Moves an object along two iTween waypoint paths. OnZhadanMove sends it along paths at speed 6.
 * When that move completes, AnimationEnd plays "kan" and starts a coroutine that, half a second
 * later, plays "pao", moves it along paths2 at speed 55 and hides it two seconds after that. All
 * options live in one shared Hashtable that each step clears and refills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Path1 : MonoBehaviour
{
    public Transform[] paths;
    public Transform[] paths2;
    static Path1 _instance;
    /// <summary>
    /// Falls back to finding the component in the scene when Awake has not set it.
    /// </summary>
    public static Path1 Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Path1>();
            }
            return _instance;
        }
    }
    void Awake() 
    {
        _instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        // The speed-10 options filled here are cleared and replaced by OnZhadanMove before any
        // move uses the table.
        args.Clear();
        args.Add("path", paths);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", 10f);

        // With movetopath false, iTween builds no extra curve from the object's current position
        // to the path start.
        args.Add("movetopath", false);
        //添加开始事件
        args.Add("onstart", "AnimationStart");
        args.Add("onstartparams", 5f);
        args.Add("onstarttarget", gameObject);

        //添加更新事件
        args.Add("onupdate", "AnimationUpdate");
        args.Add("onupdatetarget", gameObject);
        args.Add("onupdateparams", true);

        //添加结束事件
        args.Add("oncomplete", "AnimationEnd");
        args.Add("oncompleteparams", "end");
        args.Add("oncompletetarget", gameObject);
	}
	
    /// <summary>
    /// 公共绘制线段函数
    /// </summary>
    private void OnDrawGizmos()
    {
        iTween.DrawLine(paths, Color.yellow);
        iTween.DrawPath(paths, Color.red);
    }
    private void AnimationUpdate(bool f)
    {
    }

    private void AnimationStart(float f)
    {
    }
    private void AnimationEnd(string f)
    {
        go_zhadan.GetComponentInChildren<Animation>().Play("kan");
        StartCoroutine(OnZhadanPao());
    }
    /// <summary>
    /// 炸弹移动中在调用他
    /// </summary>
    /// <param name="go">炸弹</param>
    public void OnZhadanMove(GameObject go)
    {
        args.Clear();
        args.Add("path", paths);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", 6f);

        args.Add("movetopath", false);
        //添加开始事件
        args.Add("onstart", "AnimationStart");
        // iTween calls these by name on this object with the given arguments: AnimationStart(5f),
        // AnimationUpdate(true) and AnimationEnd("end"), so the method parameter types must match.
        args.Add("onstartparams", 5f);
        args.Add("onstarttarget", gameObject);

        //添加更新事件
        args.Add("onupdate", "AnimationUpdate");
        args.Add("onupdatetarget", gameObject);
        args.Add("onupdateparams", true);

        //添加结束事件
        args.Add("oncomplete", "AnimationEnd");
        args.Add("oncompleteparams", "end");
        args.Add("oncompletetarget", gameObject);


        iTween.MoveTo(go, args);
        // Stored for AnimationEnd and the coroutine, which both act on the last object sent.
        go_zhadan = go;
    }
    public GameObject go_zhadan;

    IEnumerator OnZhadanPao()
    {
        // Clearing drops the callbacks, so the second move triggers no AnimationEnd.
        args.Clear();
        yield return new WaitForSeconds(0.5f);
        args.Add("path", paths2);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", 55f);

        args.Add("movetopath", false);
        go_zhadan.GetComponentInChildren<Animation>().Play("pao");
        iTween.MoveTo(go_zhadan, args);
        // The object is hidden after two seconds whether or not the speed-55 move has finished.
        yield return new WaitForSeconds(2.0f);
        go_zhadan.gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        
    }
    private System.Collections.Hashtable args = new System.Collections.Hashtable();
}
