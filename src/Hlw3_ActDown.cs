/*
 * Slides its object from posStart to posEnd, holds it there, then slides it back, playing box_down
 * on both moves when it is assigned. isPlaying blocks a new drop until the return starts, and
 * OnEnable resets both the position and the flag. PlayAwardCollect puts the four material icons at
 * a start point, plays the collect sound and triggers the same drop.
 */
using UnityEngine;
using System.Collections;

public class Hlw3_ActDown : MonoBehaviour
{

    public Vector3 posStart;
    public Vector3 posEnd;
    bool isPlaying = false;

    public float timeDelay = 0.1f;

    [SerializeField][Header("收集材料图片")]
    Transform[] sprite_mixs;
    [SerializeField]
    AudioClip box_down;
    [SerializeField]
    AudioClip mix_collect;

	void Start ()
	{
	}

	void Update ()
	{
	}

    void OnEnable()
    {
        isPlaying = false;
        gameObject.transform.localPosition = posStart;
    }


    public void OnClickDown()
    {
        // Ignoring clicks while playing stops a second End coroutine from stacking.
        if(isPlaying) return;
        TweenPosition.Begin(gameObject,timeDelay, posEnd);
        isPlaying = true;
        if(box_down)
        {
            SoundMgr.Instance.playEffect(box_down, 1f);
        }
        StartCoroutine(End());
    }

    IEnumerator End()
    {
        // The wait counts from the click, so the box stays down for about 2.3 seconds minus the
        // tween time.
        yield return new WaitForSeconds(2.3f);
        TweenPosition.Begin(gameObject,timeDelay, posStart);
        isPlaying = false;
        if(box_down)
        {
            SoundMgr.Instance.playEffect(box_down, 1f);

        }
    }

    /// <summary>
    /// 生成 资源图标 并移动到界面上
    /// </summary>
    public void PlayAwardCollect(int stage,Vector3 startPos)
    {
        // Exactly four icons are touched, so sprite_mixs needs at least four entries.
        for(int i = 0;i < 4;i++)
        {
            sprite_mixs[i].position = startPos;
            sprite_mixs[i].gameObject.SetActive(true);
        }
        if(mix_collect)
        {
            SoundMgr.Instance.playEffect(mix_collect, 1f);
        }
        OnClickDown();
        StartCoroutine(PlayAwardCollectEnd(stage));
    }
    IEnumerator PlayAwardCollectEnd(int stage)
    {
        yield return new WaitForSeconds(1); 
        StageInfo info = StageManager.Instance.GetStageInfo(stage);
        System.Collections.Generic.List<StageInfo.StarPrizes> starPrizes = info.listStarPrizes;
    }
}
