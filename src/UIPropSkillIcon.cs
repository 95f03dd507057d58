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

    public void Init()
    {
        propIndex = SysConfig.Instance.IdMap_SkillConsumable;
    }

    public void Update(State state)
    {
        int curNum = PropManager.Instance.getPropNum(propIndex);

        // In the Active state the displayed count is one more than the owned count. The extra one
        // is the charge ready from full energy.
        if (state == State.Active)
        {
            curNum++;
        }

        // The label is rewritten only when the count changes. lastNum starts at -1 so the first
        // call always writes it.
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
            // Disable looks the same as Normal here. The icons are not greyed out.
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
