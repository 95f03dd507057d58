/*
 * Each frame picks the first active collect-rank entry, or else the first awarding one, and keeps
 * it for clicks. It shows target only while that entry's state is Active or Awarding, and a click
 * opens the FestivalCollect dialog with its EventID.
 */
using System.IO;
using DotaProto;
using UnityEngine;
using utils = XUtliPoolLib.Utils;

public class UIFestivalButtom : UIDisplayBase {
    [SerializeField] private GameObject target;

    private CollectRankInfo mInfo;


    public void handleOnClick()
    {
        // Null when both lists were empty on the last frame, so the click is ignored.
        if (mInfo == null) {
            return;
        }

        UIDlgMount.ShowDlg(UIDlgId.FestivalCollect, Params.Factory.Create(mInfo.EventID));
    }

    void Update()
    {
        // 从队列中查找
        CollectRankInfo target = null;
        if (CollectRank.listActive != null && CollectRank.listActive.Count > 0) {
            target = CollectRank.listActive[0];
        }

        if (target == null &&
            CollectRank.listAwarding != null && CollectRank.listAwarding.Count > 0) {
            target = CollectRank.listAwarding[0];
        }


        mInfo = target;

        CollectRank.State state = CollectRank.QueryState(mInfo);
        this.target.SetActive(mInfo != null && (
            state == CollectRank.State.Active ||
            state == CollectRank.State.Awarding));


        RankIcon.Instance.IconResetPos();
    }
}
