/*
 * Skill prop button embedded in a gauge display. Init reads the consumable id and binds the click
 * handler. The owner calls Update every frame with a state, which sets the shown count and which
 * icon is visible. OnClick acts on the last state given.
 */
using UnityEngine;

[System.Serializable]
public class UIPropSkillIcon
{
    public enum State
    {
        Normal,
        Active,
        Disable
    }

    [SerializeField]
    private UILabel num;
    [SerializeField]
    private UISprite normalIcon;
    [SerializeField]
    private UISprite activeIcon;
    [SerializeField]
    private UIButton btn;

    private int propIndex;

    private int lastNum = -1;

    private State curState;

    public void Init()
    {
        propIndex = SysConfig.Instance.IdMap_SkillConsumable;
        if (btn)
        {
            EventDelegate.Set(btn.onClick, OnClick);
        }
    }

    /// <summary>
    /// Active (full energy) fires the role skill from the gauge; otherwise a charge in stock fires
    /// it, and with none the charge can be bought. Not while the skill lasts or starts.
    /// </summary>
    private void OnClick()
    {
        if (curState == State.Active)
        {
            SimDriving.Instance.IgniteDefaultSkill(false, false);
        }
        else if (curState == State.Normal && !PropManager.Instance.IgniteClickUseProp(propIndex))
        {
            UIDlgMount.ShowDlg(UIDlgId.BuySkillCustomable, null);
        }
    }

    public void Update(State state)
    {
        curState = state;
        int curNum = PropManager.Instance.getPropNum(propIndex);

        // At full energy the gauge counts as one extra charge, so 2 in stock shows 3.
        if (state == State.Active)
        {
            curNum++;
        }

        // The label is rewritten only when the number changes. lastNum starting at -1 forces the
        // first write.
        if(lastNum != curNum)
        {
            lastNum = curNum;
            num.text = lastNum.ToString();
        }

        switch (state)
        {
            case State.Normal:
                if (normalIcon)
                {
                    normalIcon.gameObject.SetActive(true);
                }
                if (activeIcon)
                {
                    activeIcon.gameObject.SetActive(false);
                }
                break;
            case State.Active:
                if (normalIcon)
                {
                    normalIcon.gameObject.SetActive(false);
                }
                if (activeIcon)
                {
                    activeIcon.gameObject.SetActive(true);
                }
                break;
            // Disable shows the same icons as Normal, but OnClick ignores clicks in this state.
            case State.Disable:
                if (normalIcon)
                {
                    normalIcon.gameObject.SetActive(true);
                }
                
                if(activeIcon)
                {
                    activeIcon.gameObject.SetActive(false);
                }
                break;
        }
    }
}
