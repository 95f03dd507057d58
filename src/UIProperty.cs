/*
 * Displays one PropertyData's level, description, bonus, icon, upgrade price and button state, and
 * plays an upgrade or unlock effect when it levels up. The level-up listener is registered in
 * OnShow and removed in OnHide, and SetParam moves it while shown. Refresh reads mParam, so OnShow
 * and OnHide skip their work until SetParam has been called.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIProperty : UIDisplayBase {

    private class Param {
        public PropertyData property;
    }

    [SerializeField]
    private UISlider progressPar;
    [SerializeField]
    private List<GameObject> ss;
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel desc;
    [SerializeField]
    private UIPrice price;
    [SerializeField]
    private TripleBtn btns;
    [SerializeField]
    private UILabel _value;

    [SerializeField, Header("升级特效")]
    private UIEffectPlay eff;
    [SerializeField, Header("解锁特效")]
    private UIEffectPlay unlockEff;

    Param mParam;

    /// <summary>
    /// Refreshes only while shown. Otherwise OnShow refreshes later. While shown, the level-up
    /// handler moves to the new property.
    /// </summary>
    public void SetParam(PropertyData p) {
        if (mParam == null) { mParam = new Param(); }
        else if (isShowing) { PropertyMgr.Instance.events.RemoveEvent(mParam.property, handleOnLevUp); }
        mParam.property = p;
        if (isShowing) { PropertyMgr.Instance.events.RegistEvent(p, handleOnLevUp); }
        if (bInited && IsEnable) {
            Refresh();
        }
    }

    protected override void OnShow() {
        if (mParam != null) {
            Refresh();
            PropertyMgr.Instance.events.RegistEvent(mParam.property, handleOnLevUp);
        }
    }

    protected override void OnHide() {
        if (mParam != null) {
            PropertyMgr.Instance.events.RemoveEvent(mParam.property, handleOnLevUp);
        }
    }

    void Refresh() {
        SkillInfo s = mParam.property.data;
        float value = s.Value;
        int maxLevel = s.GetMaxLevel();
        if (progressPar) {
            // Shows the level as a fraction, e.g. level 3 of max 5 gives 0.6. Without a slider,
            // the first level-many objects in ss are shown, e.g. level 2 activates ss[0] and
            // ss[1].
            progressPar.value = (float)s.level / maxLevel;
        }
        else {
            for (int i = 0; i < ss.Count; i++) {
                ss[i].SetActive(i < s.level);
            }
        }
        desc.text = s.propertyDesc;
        _value.text = "+" + s.propertyValue + "%";
        icon.spriteName = s.dialogIcon;
        BasePrice priceInfo = null;
        // Only the first upgrade cost is displayed; with none, null is passed to setPrice.
        if (mParam.property.upgradeCost != null && mParam.property.upgradeCost.Length > 0) {
            priceInfo = mParam.property.upgradeCost[0];
        }
        // At max level the button switches to HasUsed so no further upgrade is offered.
        if (mParam.property.data.IsSkillAtMaxLevel()) {
            btns.SetState(TripleBtn.State.HasUsed);
        }
        else {
            btns.SetState(TripleBtn.State.Valid);
        }
        price.setPrice(priceInfo);
    }

    void handleOnLevUp(PropertyData p) {
        if (bInited && IsEnable) {
            Refresh();
            int level = mParam.property.data.level;
            // Level 1 means the property has just been unlocked, so the unlock effect plays;
            // higher levels play the upgrade effect. The level is read from mParam, not from the
            // event argument.
            if (level > 1) {
                eff.PlayEffect();
            }
            else {
                unlockEff.PlayEffect();
            }
        }
    }

    public void handleOnClickLevUp () {
        // Refresh is not called here; handleOnLevUp redraws when the level-up event arrives.
        PropertyMgr.Instance.Levup(mParam.property);
    }
	
}
