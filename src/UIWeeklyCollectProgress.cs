/*
 * Shows the current week's collection item icon and a "count/target" label on the main UI, driven
 * by WeeklyCollectSystem events. Without a valid activity at Awake it hides and disables itself
 * until OnInitFinish reports success. Init branches on the activity state: an ended activity hides
 * the label, one not yet started waits for OnActivityStart, and a running one subscribes and shows
 * progress. OnUIDestroy removes the listeners that match the current state.
 */
using UnityEngine;

/// <summary>
/// 周期性道具收集进度
/// 主UI上显示的条数
/// </summary>
public class UIWeeklyCollectProgress : UIDisplayBase
{
    [SerializeField]
    UILabel progress;

    [SerializeField]
    UISprite icon;

    private void Awake()
    {
        if (!WeeklyCollectSystem.Instance.ValidActivity)
        {
            progress.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
            base.enabled = false;
            WeeklyCollectSystem.Instance.OnInitFinish += cb_OnInitFinish;
        }
    }

    protected override void Init()
    {
        RefreshIcon();
        int activityState = WeeklyCollectSystem.Instance.time.GetActivityState();
        if (activityState == 1)
        {
            progress.gameObject.SetActive(false);
            base.enabled = false;
        }
        else if (activityState == -1)
        {
            progress.gameObject.SetActive(false);
            WeeklyCollectSystem.Instance.OnActivityStart += cb_OnActivityStart;
        }
        else if (activityState == 0) {
            // 进行中
            SetupUI();
        }
    }

    /// <summary>
    /// It branches on the state at destroy time to remove the same subscriptions that Init and the
    /// callbacks added.
    /// </summary>
    protected override void OnUIDestroy()
    {
        if (!WeeklyCollectSystem.Instance.ValidActivity)
        {
            WeeklyCollectSystem.Instance.OnInitFinish -= cb_OnInitFinish;
            return;
        }
        int activityState = WeeklyCollectSystem.Instance.time.GetActivityState();
        if (activityState == 1)
        {
            return;
        }
        else if (activityState == -1)
        {
            WeeklyCollectSystem.Instance.OnActivityStart -= cb_OnActivityStart;
        }
        else if (activityState == 0)
        {
            RemoveListeners();
        }
    }
    void cb_OnInitFinish(bool success)
    {
        // A failed load keeps the subscription, so a later successful load can still enable the
        // view.
        if (success)
        {
            WeeklyCollectSystem.Instance.OnInitFinish -= cb_OnInitFinish;
            base.enabled = true;
        }
    }

    void cb_OnActivityStart()
    {
        WeeklyCollectSystem.Instance.OnActivityStart -= cb_OnActivityStart;
        // 活动开始
        SetupUI();
    }

    /// <summary>
    /// The icon stays visible; only the label is hidden.
    /// </summary>
    void cb_OnActivityEnd()
    {
        // 活动结束
        RemoveListeners();
        progress.gameObject.SetActive(false);
        base.enabled = false;
    }

    void cb_OnTaskPast()
    {
        UpdateProgress();
    }

    void cb_RecordUpdate(int taskId, int curNum)
    {
        UpdateProgress(taskId, curNum);
    }

    private void RefreshIcon()
    {
        // When no week is running, the first task's item is shown, which covers the time before
        // start.
        int taskIndex = WeeklyCollectSystem.Instance.GetTaskIndex();
        if (taskIndex < 0) {
            taskIndex = 0;
        }
        Int_Int task = WeeklyCollectSystem.Instance.Tasks[taskIndex];
        PropInfo prop = PropManager.Instance.getPoppInfo(task.i1);
        icon.spriteName = prop.PropIconName;
        icon.gameObject.SetActive(true);
    }

    void RemoveListeners()
    {
        WeeklyCollectSystem.Instance.OnActivityPast -= cb_OnActivityEnd;
        WeeklyCollectSystem.Instance.OnTaskPast -= cb_OnTaskPast;
        WeeklyCollectSystem.Instance.OnRecordUpdate -= cb_RecordUpdate;
    }

    void AddListeners()
    {
        WeeklyCollectSystem.Instance.OnActivityPast += cb_OnActivityEnd;
        WeeklyCollectSystem.Instance.OnTaskPast += cb_OnTaskPast;
        WeeklyCollectSystem.Instance.OnRecordUpdate += cb_RecordUpdate;
    }

    void SetupUI()
    {
        AddListeners();
        UpdateProgress();
    }

    void UpdateProgress()
    {
        // The label is shown before the index check, so outside a running week it keeps its
        // previous text.
        progress.gameObject.SetActive(true);
        int taskIndex = WeeklyCollectSystem.Instance.GetTaskIndex();
        if (taskIndex < 0)
        {
            return;
        }
        int record = WeeklyCollectSystem.Instance.TaskRecord[taskIndex];
        UpdateProgress(taskIndex, record);
    }

    void UpdateProgress(int taskIndex, int record)
    {
        Int_Int task = WeeklyCollectSystem.Instance.Tasks[taskIndex];
        progress.text = string.Format("{0}/{1}", record, task.i2);
    }
}
