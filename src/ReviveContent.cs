/*
 * In-stage revive panel that shows the jewels the next revive costs next to the jewels owned, with
 * a countdown that taps shorten. When the countdown ends or the player abandons, the panel is
 * destroyed and a loading screen ends the current stage with false. A successful paid revive only
 * destroys the panel. The panel also destroys itself once the scene leaves the stage.
 */
using UnityEngine;

public class ReviveContent : MonoBehaviour
{
    #region 激励复活实现

    [SerializeField]
    private BoxCollider eventListener;
    [SerializeField]
    private bool isSingleClick;
    [SerializeField]
    private UILabel curRevives;
    [SerializeField]
    private UILabel needNum;

    [SerializeField]
    private UISprite leftTimeSprite;
    
    private LeftTimeObject mLeftTime;
    private Int_Int leftTimeConfig;
    private int reviveCount;


    public void handleOnAbandon()
    {
        abandon();
    }

    public void handleOnClick(GameObject go)
    {
        // Each counted tap takes i2 seconds off; isSingleClick chooses single or double taps.
        if (isSingleClick)
        {
            mLeftTime.Decrease(leftTimeConfig.i2);
        }
    }
    public void handleOnDoubleClick(GameObject go)
    {
        if (!isSingleClick)
        {
            mLeftTime.Decrease(leftTimeConfig.i2);
        }
    }

    #endregion

    #region Start Or Update

    private bool _started;
    void Start()
    {
        _started = true;

        leftTimeConfig = SysConfig.Instance.IdMap_ReviveTime;
        // Update and the tap handlers use mLeftTime, so they rely on Start having run; at zero it
        // calls abandon.
        mLeftTime = new LeftTimeObject(leftTimeConfig.i1, abandon);

        UIEventListener listener = UIEventListener.Get(eventListener.gameObject);
        listener.onClick += handleOnClick;
        listener.onDoubleClick += handleOnDoubleClick;

        Refresh();
    }

    void Update()
    {
        // Leaving the stage destroys the panel without ending the stage.
        if (!SceneManager.IsInStage)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }
        mLeftTime.Decrease(RealTime.deltaTime);
        leftTimeSprite.fillAmount = mLeftTime.mLeftTime / leftTimeConfig.i1;
    }
    #endregion

    #region init
    private void Refresh()
    {
        int revives = SceneManager.Instance.reviveTimes;
        int[] id = SysConfig.Instance.IdMap_ReviveProp_NumList;
        // The cost is the list entry at the number of revives so far, and the last entry repeats
        // past the end. With list {1,2,4} and 5 revives, 4 is shown.
        int itemIndex = revives >= id.Length ? id[id.Length -1] : id[revives];
        needNum.text = itemIndex.ToString();
        curRevives.text = JewelMgr.Instance.jewel.ToString();
    }

    #endregion

    #region private

    private static EventDelegate.Callback ob;
    private void abandon()
    {
        resume();
        // The panel is destroyed first; EndStage runs later from the loading callback.
        LoadingUIMgr.showLoading1(new EventDelegate.Callback(() =>
        {
            StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
        }), true);


    }
    private void resume()
    {

        OnHide();
    }

    private void OnHide()
    {

        GameObject.Destroy(this.gameObject);
    }

    #endregion


    public void HandOnRevive()
    {
        // On a failed revive the panel stays and the countdown keeps running.
        ReviveSystem.Instance.ReviveByMoney( (bool b) =>
        {
            if (b)
            {
                resume();
            }
           
        });
    }
}
