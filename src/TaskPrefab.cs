/*
 * Displays one score task record: SetParam stores the record and redraws, and Refresh can be
 * called again later to update the icons, description and progress from it.
 */
using UnityEngine;
public class TaskPrefab : MonoBehaviour {

    /// <summary>
    /// 完成
    /// </summary>
    [SerializeField]
    private UISprite finishIcon;

    /// <summary>
    /// 进行中
    /// </summary>
    [SerializeField]
    private UISprite taskIcon;


    [SerializeField]
    private UILabel desc;

    [SerializeField]
    private UILabel progressLabel;

    [SerializeField]
    private UISlider progressBar;

    private IScoreTaskRecord mTask;
   

    public void SetParam(IScoreTaskRecord task) {
        // Refresh reads mTask, so SetParam must run before any call to Refresh.
        mTask = task;
        Refresh();
    }

    public void Refresh() {
        ScoreTask taskinfo = mTask.taskInfo;
        // Only the finish icon depends on completion; the task icon is shown either way.
        if (mTask.IsFinished())
        {
            finishIcon.enabled = true;
            taskIcon.enabled = true;
        }
        else {
            finishIcon.enabled = false;
            taskIcon.enabled = true;
        }

        int progress = mTask.GetTaskProgerss();
        // Casting to float keeps the fraction, so 3 of 5 gives 0.6.
        progressBar.value = (float)progress / (float)taskinfo.FinishCount;
        desc.text = taskinfo.Describe;
        progressLabel.text = string.Format("{0}/{1}", progress, taskinfo.FinishCount);
    }
}
