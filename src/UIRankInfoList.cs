/*
 * Builds a ladder list: SetParam destroys the old rows, then adds rows for the upper entries, the
 * player's own row and the lower entries, in that order. It also passes the player's rank to
 * EndlessResult. Finally it stacks the rows vertically by list index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using DotaProto;
//============================================================================================================
// 排行列表控件
[Serializable]
public class UIRankInfoList : SubUIInteract 
{	
    /// <summary>
    /// Local y of the first row.
    /// </summary>
    [SerializeField]
    private int startHeigh;
    /// <summary>
    /// Vertical spacing between rows.
    /// </summary>
    [SerializeField]
    private int heigh;

    List<SubUIRankInfo> uiInfoList = new List<SubUIRankInfo>();

    public void SetParam(List<LadderRowInfo> upper, int myRole, int myRank, int myScore, List<LadderRowInfo> lower)
    {
        ClearItems();

        SetParamByList(upper);
        SetSelfParam(myRole, myRank, myScore);
        EndlessResult.Instance.SetRank(myRank);
        SetParamByList(lower);

        SortItems();
    }

    /// <summary>
    /// Destroying the row objects keeps repeated SetParam calls from piling up rows.
    /// </summary>
    void ClearItems()
    {
        for (int i = 0; i < uiInfoList.Count; i++)
        {
            GameObject.Destroy(uiInfoList[i].gameObject);
        }
        uiInfoList.Clear();
    }

    void SetParamByList(List<LadderRowInfo> list)
    {
        // A null list adds no rows.
        if (list == null)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            SubUIRankInfo info = CreateSubUI<SubUIRankInfo>();
            info.SetParam(list[i]);
            uiInfoList.Add(info);
        }
    }

    // 设置自己的信息
    void SetSelfParam(int myRole, int myRank, int myScore)
    {
        SubUIRankInfo info = CreateSubUI<SubUIRankInfo>();
        info.SetParam(myRole, myRank, myScore);
        uiInfoList.Add(info);
    }

    /// <summary>
    /// Only positions rows, never reorders them. For example, startHeigh 200 and heigh 60 put rows
    /// at y 200, 140, 80.
    /// </summary>
    void SortItems()
    {
        for (int i = 0; i < uiInfoList.Count; i++)
        {
            uiInfoList[i].transform.localPosition = Vector3.up * (startHeigh - heigh * i); 
        }
    }
	
	public override void Init()
    {	
	}
	
	public override void Pruge()
    {
	}
}
//============================================================================================================
