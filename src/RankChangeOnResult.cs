/*
 * Fills a result-screen rank panel according to RankChangeSystem's network state. Init must run
 * first because it caches the singleton that every later method reads. DealWithRankChange picks a
 * display: the Valid state with a filled list, the Invalid waiting state, or the failure path.
 * While waiting, it subscribes handleOnRankResult to OnServerResult, which later routes to the
 * same success or failure handling. Purge removes that subscription when one was added.
 */
using UnityEngine;
using DotaProto;
using System;
[Serializable]
public class RankChangeOnResult
{
    #region member value

    [SerializeField, Header("Valid:list; Invalid:waiting; HasUse:error")]
    TripleBtn triple;
        
    [SerializeField]
    private UIRankInfoList rankList;
    /// <summary>
    /// Set only when the Waiting branch subscribes, so Purge unsubscribes only when a handler was
    /// actually added.
    /// </summary>
    private bool hasRegistRank;
    private RankChangeSystem rankSys;

    #endregion

    #region member function

    public void Init()
    {
        rankSys = RankChangeSystem.Instance;
        hasRegistRank = false;
    }

    public void Purge()
    {
        if (hasRegistRank)
        {
            rankSys.OnServerResult -= handleOnRankResult;
        }
    }

    public void DealWithRankChange()
    {
        switch (rankSys.netWorkState)
        {
            // The result has not arrived yet, so the panel shows the waiting state and waits for
            // OnServerResult to refresh it later.
            case NetWorkState.Waiting:
                RefreshWaiting();
                rankSys.OnServerResult += handleOnRankResult;
                hasRegistRank = true;
                break;
            case NetWorkState.Success:
                RefreshRankList();
                break;
            case NetWorkState.Fail:
                RefreshOnNetFail();
                break;
            default:
                Debugger.LogError("error network State : "+rankSys.netWorkState);
                break;

        }
    }

    private bool ShowRankChange()
    {
        if (Arena.QueryState() == Arena.State.Ranking)
        {
            return false;
        }

        bool showRankChange = false;

        EndlessScore res = rankSys.cacheRank_Endless;
        if (rankSys.BeatLocalRecord)
        {
            if ( (res.RankBefore == 0 && res.RankAfter > 0) ||
                (res.RankAfter < res.RankBefore) )
            {
                if (res.LowerRankPlayers.Count > 0)
                {
                    LadderRowInfo userInfo = res.LowerRankPlayers[res.LowerRankPlayers.Count-1];
                    CommonFunctions.OnRankChange(userInfo, true, res.RankBefore, res.RankAfter);
                    showRankChange = true;
                }
            }
        }
        else
        {
            if (rankSys.LastRank < res.RankAfter
                 && res.UpperRankPlayers.Count > 0)
            {
                LadderRowInfo userInfo = res.UpperRankPlayers[0];
                CommonFunctions.OnRankChange(userInfo, false, rankSys.LastRank, res.RankAfter);
                showRankChange = true;
            }
        }
        return showRankChange;
    }

    private void RefreshRankList()
    {
        triple.SetState(TripleBtn.State.Valid);

        // Arena data is used while the arena is in Ranking state; otherwise the endless-mode
        // result fills the list.
        if (Arena.QueryState() == Arena.State.Ranking)
        {
            // The list is filled only when both the arena cache and its SelfRanking exist;
            // otherwise the button turns Valid but the list is not given new data.
            if (rankSys.cacheRank_Arena != null && rankSys.cacheRank_Arena.SelfRanking != null)
            {
                rankList.SetParam(rankSys.cacheRank_Arena.UpperRankPlayers,
                    rankSys.cacheRank_Arena.SelfRanking.Role,
                    rankSys.cacheRank_Arena.SelfRanking.Rank,
                    rankSys.cacheRank_Arena.SelfRanking.Score,
                    rankSys.cacheRank_Arena.LowerRankPlayers);
            }
        }
        else
        {
            // For endless mode, the self row shows RankAfter, the rank after this run.
            rankList.SetParam(rankSys.cacheRank_Endless.UpperRankPlayers,
                   rankSys.cacheRank_Endless.Role,
                   rankSys.cacheRank_Endless.RankAfter,
                   rankSys.cacheRank_Endless.Score,
                   rankSys.cacheRank_Endless.LowerRankPlayers);
        }
    }

    private void RefreshWaiting()
    {
        triple.SetState(TripleBtn.State.Invalid);
    }

    /// <summary>
    /// On failure, previously cached data is shown instead when the checks allow it. For example,
    /// in Ranking state with an arena cache but no endless cache, the first check passes but the
    /// second still shows the error state.
    /// </summary>
    private void RefreshOnNetFail()
    {        
        if (Arena.QueryState() == Arena.State.Ranking && rankSys.cacheRank_Arena == null)
        {
            PrintNetError();
            return;
        }

        if (rankSys.cacheRank_Endless == null
            || UserInfo.BeatHighScoreEver.Value == true)
        {
            PrintNetError();
            return;
        }

        RefreshRankList();
    }

    private void PrintNetError()
    {
        triple.SetState(TripleBtn.State.HasUsed);
    }

    /// <summary>
    /// OnServerResult handler: true shows the list, false takes the same failure path as
    /// DealWithRankChange.
    /// </summary>
    private void handleOnRankResult(bool result)
    {
        if (result)
        {
            RefreshRankList();
        }
        else
        {
            RefreshOnNetFail();
        }
    }

    #endregion
}
