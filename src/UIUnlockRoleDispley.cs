/*
 * Chooses which unlock requirement to show for the current role. Refresh hides the price widget
 * and all four condition panels, then shows at most one. It shows the price if the condition
 * converts to a price whose type is not None, and otherwise the panel that matches the condition
 * type. OnShow and OnHide forward event subscription to all four panels.
 */
using UnityEngine;
using Logic;
using System;

[Serializable]
public class UIUnlockRoleDispley
{
    public UIPrice price;

    public ScoreUnlock scoreUnlock;
    public CardUnlock cardUnlock;
    public StageUnlock stageUnlock;
    public EndlessScoreUnlock endlessScoreUnlock;

    public void OnShow()
    {
        scoreUnlock.OnShow();
        cardUnlock.OnShow();
        stageUnlock.OnShow();
        endlessScoreUnlock.OnShow();
    }

    public void OnHide()
    {
        scoreUnlock.OnHide();
        cardUnlock.OnHide();
        stageUnlock.OnHide();
        endlessScoreUnlock.OnHide();
    }

    public void Refresh()
    {
        UnlockCondition condition = 
            CurPlayerData.Instance.avatarData.roleInfo.unlockCondition;
        BasePrice priceCondition = condition.ToPrice();
        // Hiding everything first leaves only the chosen panel visible after the role changes.
        price.gameObject.SetActive(false);
        scoreUnlock.Hide();
        cardUnlock.Hide();
        stageUnlock.Hide();
        endlessScoreUnlock.Hide();
        if (priceCondition != null && priceCondition.priceType != PriceType.None)
        {
            // 解锁条件是价格
            price.gameObject.SetActive(true);
            price.setPrice(priceCondition);
        }
        else if (condition.type == UnlockType.碎片解锁)
        {
            // 碎片解锁
            cardUnlock.Refresh();
        }
        else if (condition.type == UnlockType.积分解锁)
        {
            // 积分解锁
            scoreUnlock.Refresh();
        }
        else if (condition.type == UnlockType.关卡解锁)
        {
            // 关卡解锁
            stageUnlock.Show();
            // The stage and endless panels are shown explicitly here, while the card and score
            // panels activate themselves inside Refresh.
            stageUnlock.Refresh();
        }
        else if (condition.type == UnlockType.无尽积分解锁)
        {
            endlessScoreUnlock.Show();
            endlessScoreUnlock.Refresh();
        }
        else
        {
            Debugger.LogError("error codition type:" + condition);
        }
    }
}
