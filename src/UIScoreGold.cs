/*
 * Shows the running score and earned gold, plus a gold multiplier label kept to the left of a
 * target widget. Score is polled each Update, while gold is pushed through onGoldChange and the
 * jump-add-gold event, which also replays a jump tween. Cached previous values skip redundant
 * label writes. In fightAgainst stages the object deactivates itself instead.
 */
using System;
using UnityEngine;

public class UIScoreGold : MonoBehaviour
{
    [SerializeField]
    private UILabel score;

    [SerializeField]
    private int scoreOff;

    [SerializeField]
    private UILabel gold;
    [SerializeField]
    private GoldRate goldRate;
    UITweener jumpTw;

    /// <summary>
    /// The -1 start differs from any non-negative value, so the first comparison always writes the
    /// label.
    /// </summary>
    int preSocre = -1;
    int preGold = -1;

    private void OnEnable()
    {
        StageManager.StageType type = SceneManager.Instance.GetCurrentStageType();
        if (type == StageManager.StageType.fightAgainst)
        {
            // The component is hidden here and returns before subscribing below, since OnDisable
            // has already run.
            this.gameObject.SetActive(false);
            return;
        }

        score.text = preSocre.ToString();
        gold.text = preGold.ToString();
        jumpTw = gold.GetComponent<UITweener>();
        jumpTw.enabled = false;
        RefreshGold((int)SceneManager.Instance.GoldCoinEarned);
        SceneManager.Instance.onGoldChange += RefreshGold;

        EventDispatchers.Regist(EventKeys.EventKey_JumpAddGold, handleOnJumpAddGold);
    }

    private void OnDisable()
    {
        SceneManager.Instance.onGoldChange -= RefreshGold;

        EventDispatchers.Remove(EventKeys.EventKey_JumpAddGold, handleOnJumpAddGold);
    }


    void RefreshGold( int iEatenGolds)
    {
       
       if(preGold != iEatenGolds)
        {
            preGold = iEatenGolds;
            gold.text = preGold.ToString();
            // Width is 28 per character, so "150" gives 84.
            gold.width = 28 * gold.text.Length;
        }

    }


    void Update()
    {
       
        int socre = (int)SceneManager.Instance.RunningScore_BeforeBuff;
        
        if(preSocre != socre)
        {
            preSocre = socre;
            score.text = preSocre.ToString();
            score.width = 28 * score.text.Length;
        }

        goldRate.Update();
    }

    void handleOnJumpAddGold(Events.IEvent e)
    {
        RefreshGold((int)SceneManager.Instance.GoldCoinEarned);

        // Resetting first restarts the jump tween from its start even if it is still playing.
        jumpTw.ResetToBeginning();
        jumpTw.PlayForward();

    }

}

[Serializable]
public class GoldRate
{
    public UILabel rate;
    public UIWidget target;
    public int goldOff;
    public UITweener tw;

    private Vector3 lastPos;

    int curRate;
    int lastRate = -1;
    public void Update()
    {
        //目标位置
        var p = target.transform.localPosition;
         // Offsets left by the target's width plus 40, so width 84 moves the label 124 units left.
         p -= Vector3.right * (target.width+40);

         if(lastPos != p)
         {
             lastPos = p;
             rate.transform.localPosition = lastPos;
         }

         lastRate = SceneManager.Instance.PropGoldTimes;
        // A multiplier of 1 or less stops the tween and hides the label.
        tw.enabled = lastRate > 1;

         if(lastRate != curRate)
         {
             curRate = lastRate;
             rate.text = curRate.ToString();
             rate.gameObject.SetActive(curRate>1);

         }


    }




}
