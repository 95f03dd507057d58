/*
 * Every frame, shows the current score mission's id, the avatar name and a bar of task progress;
 * its two handlers open the mission window and the own-info dialog.
 */
using UnityEngine;

public class UIScoreMissionLev : UIDisplayBase
{
    [SerializeField]
    UILabel lev;
    [SerializeField]
    UILabel name;
    [SerializeField]
    UIProgressBar progress;
    

    void Update()
    {
        var curMission = ScoreMissionManager.Instance.currentMission;
        lev.text = curMission.CurrentScoreMission.ID.ToString();
        name.text = UserInfo.AvatarName;
        // With no tasks the bar is hidden rather than shown empty.
        if (curMission.taskList == null || curMission.taskList.Count == 0)
        {
            progress.gameObject.SetActive(false);
        }
        else
        {
            float finishPercent = 0.0f;
            for (int i = 0; i < curMission.taskList.Count; i++)
            {
                finishPercent += (float)curMission.taskList[i].GetTaskProgerss() / (float)curMission.taskList[i].taskInfo.FinishCount;
            }
            progress.gameObject.SetActive(true);
            // Task fractions are summed and divided by 3, so three tasks each half done give 0.5.
            progress.value = finishPercent / 3f;
        }
    }

    public void handleOnOpen()
    {
        UIWindowMount.ChangeWindow(UIWindowId.Mission, Params.Factory.Create(3));
    }

    public void handleOnOwnInfo()
    {
        UIDlgMount.ShowDlg(UIDlgId.OwnInfo, null);
    }
}
