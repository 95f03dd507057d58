using System;
using System.Collections;
using DotaProto;

/// <summary>
/// Sends the score of a finished endless run to the ladder and keeps the server's answer: the
/// ranks before and after and the players around the player. A new local best is saved first,
/// with the role that made it, since the upload sends the best score and its role.
/// </summary>
public class RankChangeSystem
{
    static RankChangeSystem s_instance;

    public static RankChangeSystem Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new RankChangeSystem();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Raised when the server answered (true) or the upload failed (false).
    /// </summary>
    public event Action<bool> OnServerResult;

    public NetWorkState netWorkState { get; protected set; }

    /// <summary>
    /// The last answer of the ladder server, null until one came.
    /// </summary>
    public EndlessScore cacheRank_Endless { get; protected set; }

    /// <summary>
    /// The rank before the last upload (0 when unknown).
    /// </summary>
    public int LastRank { get; protected set; }

    /// <summary>
    /// Whether the last uploaded run beat the local best score.
    /// </summary>
    public bool BeatLocalRecord { get; protected set; }

    RankChangeSystem()
    {
        netWorkState = NetWorkState.Fail;
    }

    /// <summary>
    /// Uploads the run's score when the stage that ended is the endless one; false for any other
    /// stage, when nothing is sent.
    /// </summary>
    public bool SendToServer(int score)
    {
        if (SceneManager.Instance.GetCurrentStageID() != SysConfig.Instance.IdMap_EndlessStageIndex)
        {
            return false;
        }

        lastScore = score;
        LastRank = cacheRank_Endless != null ? cacheRank_Endless.RankAfter : 0;
        BeatLocalRecord = score > UserInfo.EndlessScore;
        if (BeatLocalRecord)
        {
            UserInfo.SetEndlessScore(score);
            UserInfo.SetEndlessScoreRole(CurPlayerData.Instance.avatarData.roleIndex);
        }

        netWorkState = NetWorkState.Waiting;
        SceneControl.Instance.StartCoroutine(Upload());
        return true;
    }

    IEnumerator Upload()
    {
        SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
        yield return SceneControl.Instance.StartCoroutine(NetRoutine.CheckNetEndlessScore_Coroutine(waitPacket));

        EndlessScore answer = waitPacket.Responded ? waitPacket.ResponseProtoData as EndlessScore : null;
        if (Arena.QueryState() == Arena.State.Ranking)
        {
            yield return SceneControl.Instance.StartCoroutine(UploadArena());
        }

        // The result's ladder waits until the arena has answered too.
        if (answer != null)
        {
            cacheRank_Endless = answer;
            netWorkState = NetWorkState.Success;
        }
        else
        {
            netWorkState = NetWorkState.Fail;
        }

        if (OnServerResult != null)
        {
            OnServerResult(answer != null);
        }
    }

    /// <summary>
    /// The arena's answer to the last upload of its score, null until one came.
    /// </summary>
    public UploadArenaScore cacheRank_Arena { get; protected set; }

    /// <summary>
    /// While an arena ranks, the run also counts there: its best score is uploaded and the
    /// arena's ladder around the player kept.
    /// </summary>
    IEnumerator UploadArena()
    {
        Arena.instance.UpdateScore(lastScore);
        SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
        yield return SceneControl.Instance.StartCoroutine(Arena.instance.UploadArenaScore_Coroutine(waitPacket));
        UploadArenaScore answer = waitPacket.Responded ? waitPacket.ResponseProtoData as UploadArenaScore : null;
        if (answer != null && answer.result == Respond_S2C.Succeeded)
        {
            cacheRank_Arena = answer;
        }
    }

    int lastScore;
}
