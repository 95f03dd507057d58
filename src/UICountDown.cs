/*
 * Shows a seconds countdown from downTime (3 by default, or the float passed in mParam), then
 * shows the go animation with its sound for about 1.3 seconds, runs the optional close callback
 * and hides itself. Show starts the coroutine that drives both phases frame by frame.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIPanel))]
public class UICountDown : UINewDlg
{

    [SerializeField]
    private UILabel downLabel;

    [SerializeField]
    private Animator anim;


    private System.Action closeCallBack;

    private float downTime = 3f;                 //倒计时的时间

    public override void Show()
    {
        if (mParam != null)
        {
            // mParam must hold a Tuple<System.Action, float>; any other payload makes this cast
            // yield null.
            var param = mParam.Getobject() as Tuple<System.Action, float>;
            this.closeCallBack = param.mVal1;
            this.downTime = param.mVal2;
        }
        base.Show();
        if(downTime > 0f)
        {
            downLabel.gameObject.SetActive(true);
        }
        StartCoroutine(UpdateCountDown());

    }

    public override void Hide()
    {
        anim.gameObject.SetActive(false);
        base.Hide();
        
    }

    private IEnumerator UpdateCountDown()
    {

        // The label shows the truncated time, so 2.98 shows 2, and the label reads 0 for the final
        // second until downTime drops below zero.
        while (downTime >= 0f)
        {
            downLabel.text = ((int)downTime).ToString();           //得到整数，更新倒计时为整数
            yield return null;
            downTime -= Time.deltaTime;                            //每帧减去消耗的时间           
        }
        downLabel.gameObject.SetActive(false);
        anim.gameObject.SetActive(true);
        SoundMgr.Instance.playEffect(EffectMusic.ReadGo, 1f);
        float animTime = 1.3f;                                     //go倒计时持续时间
        while (animTime >= 0f)
        {
            yield return null;
            animTime -= Time.deltaTime;

        }
        // The callback runs before Hide, after the go phase ends.
        if (closeCallBack != null)
        {
            closeCallBack();
        }
        this.Hide();

    }


}
