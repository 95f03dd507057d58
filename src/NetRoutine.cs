/*
 * Static helpers that talk to the game server through coroutines. Each public entry point starts
 * its coroutine on SceneControl.Instance. Most coroutines first run the SocketDriver singleton's
 * TryConnection_Coroutine and stop if it is still not connected. They then build a DotaProto
 * message and await RPC_Coroutine, which fills a WaitPacket. When a reply arrives, they copy it
 * into UserInfo or ScoreMissionManager, or dispatch an event.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Game.ClientLog;
using UnityEngine;

public class NetRoutine
{
    public static void CheckNetEndlessScore()
    {
        // Fire-and-forget: the caller gets neither the coroutine nor its outcome, only the side
        // effects on UserInfo.
        SceneControl.Instance.StartCoroutine(CheckNetEndlessScore_Coroutine(new SocketDriver.WaitPacket()));
    }

    public static IEnumerator CheckNetEndlessScore_Coroutine(SocketDriver.WaitPacket waitPacket)
    {
        // Reset runs before any network step, so a WaitPacket supplied by the caller starts this
        // request from its reset state.
        waitPacket.Reset();

        yield return SceneControl.Instance.StartCoroutine(Singleton<SocketDriver>.instance.TryConnection_Coroutine());

        // Returning here, before ClearRunningTimes, leaves the accumulated running times in
        // UserInfo for a later call.
        if (!Singleton<SocketDriver>.instance.IsConnected())
        {
            yield break;
        }

        DotaProto.EndlessScore endless = new DotaProto.EndlessScore();
        endless.Score = UserInfo.EndlessScore;
        if(Test.TempTest)
        {

        }
        endless.Role = UserInfo.EndlessScoreRole;
        endless.RunningTimes = (int)UserInfo.IncreasedRunningTimes;
        // The counter is cleared only after its value is copied into the outgoing message.
        UserInfo.ClearRunningTimes();
        endless.IsCheating = Global.Instance.PublicKeys.IsCheating();
        yield return SceneControl.Instance.StartCoroutine(Singleton<SocketDriver>.instance.RPC_Coroutine
        (
            OptCode.UpdateAndRequestEndlessScore_C2S,
            endless, 
            waitPacket, 
            5
        ));

        // Without a response, the local endless score and role are left unchanged.
        if (!waitPacket.Responded)
        {
            yield break;
        }

        // The server's reply replaces the local last score, the current score and the role, so the
        // server's values win over what was sent.
        DotaProto.EndlessScore responseEndless = waitPacket.ResponseProtoData as DotaProto.EndlessScore;
        UserInfo.SetLastEndlessScore(responseEndless);
        UserInfo.SetEndlessScore(responseEndless.Score);
        UserInfo.SetEndlessScoreRole(responseEndless.Role);
    }

    public static void UpdateScoreMissionID()
    {
        SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
        SceneControl.Instance.StartCoroutine(UpdateScoreMissionID_Coroutine(waitPacket));
    }

    private static IEnumerator UpdateScoreMissionID_Coroutine(SocketDriver.WaitPacket waitPacket)
    {
        yield return SceneControl.Instance.StartCoroutine(Singleton<SocketDriver>.instance.TryConnection_Coroutine());

        if (!Singleton<SocketDriver>.instance.IsConnected())
        {
            yield break;
        }

        //get current mission id
        DotaProto.UpdateScoreMissionID mission = new DotaProto.UpdateScoreMissionID();

        // This requires currentMission and its CurrentScoreMission to be set before the call.
        mission.ID = ScoreMissionManager.Instance.currentMission.CurrentScoreMission.ID;

        yield return SceneControl.Instance.StartCoroutine(Singleton<SocketDriver>.instance.RPC_Coroutine
        (
            OptCode.UpdateScoreMissionID_C2S, 
            mission,
            waitPacket, 
            5
        ));

        if (!waitPacket.Responded)
        {
            yield break;
        }

        DotaProto.UpdateScoreMissionID respondedMission = waitPacket.ResponseProtoData as DotaProto.UpdateScoreMissionID;
        // The server's mission is adopted only if it is further along. For example, local 3 and
        // server 5 moves to 5 and dispatches the event. Server 2 or 3 changes nothing.
        if (respondedMission.ID > ScoreMissionManager.Instance.currentMission.CurrentScoreMission.ID)
        {
            ScoreMissionManager.Instance.currentMission.SetScoreMissionWithID(respondedMission.ID);

            // Listeners learn the new mission ID only when it actually advanced.
            EventDispatchers.Dispatch(EventKeys.EventKey_MissionSynsFromServer, Events.create(respondedMission.ID));
        }
    }

    public static void UploadSingleScore(int score)
    {
        SceneControl.Instance.StartCoroutine(UploadSingleScore_Coroutine(score));
    }

    public static IEnumerator UploadSingleScore_Coroutine(int score)
    {
        yield return SceneControl.Instance.StartCoroutine(Singleton<SocketDriver>.instance.TryConnection_Coroutine());

        if (!Singleton<SocketDriver>.instance.IsConnected())
        {
            yield break;
        }

        DotaProto.UploadSingleScore query = new DotaProto.UploadSingleScore();
        query.Score = score;

        Debugger.Log("score: " + score);

        // Send does not wait for a reply, so nothing is read back and no local state changes after
        // uploading.
        Singleton<SocketDriver>.instance.Send(OptCode.UploadSingleScore_C2S, query);
    }

    public static void ChangeAvatarName(string name)
    {
        SceneControl.Instance.StartCoroutine(ChangeAvatarName_Coroutine(name));
    }

    /// <summary>
    /// Asks the server for the new name; the player is renamed only when it answers Succeeded.
    /// Event_ChangeNameSucceeded tells whether the name was taken, and no reply counts as a failure.
    /// </summary>
    static IEnumerator ChangeAvatarName_Coroutine(string name)
    {
        SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
        yield return SceneControl.Instance.StartCoroutine(Singleton<SocketDriver>.instance.TryConnection_Coroutine());

        DotaProto.ChangeAvatarName change = new DotaProto.ChangeAvatarName();
        change.AvatarName = name;
        yield return SceneControl.Instance.StartCoroutine(Singleton<SocketDriver>.instance.RPC_Coroutine
        (
            OptCode.ChangeAvatarName_C2S,
            change,
            waitPacket,
            5
        ));

        DotaProto.ChangeAvatarName reply = waitPacket.ResponseProtoData as DotaProto.ChangeAvatarName;
        // The as-cast also yields null when the response is a different message type, and that
        // counts as failure too.
        bool succeeded = reply != null && reply.result == DotaProto.Respond_S2C.Succeeded;
        if (succeeded)
        {
            UserInfo.ChangeAvatarName(name);
        }
        // The event fires on both success and failure, carrying the bool, so listeners must check
        // the payload.
        GlobalDispatcher.dispatchEvent("Event_ChangeNameSucceeded", Events.create(succeeded));
    }

    public static void SendTestRequest(DotaProto.TestOpt testOpt)
    {
        SceneControl.Instance.StartCoroutine(SendTestRequest_Coroutine(testOpt));
    }

    static IEnumerator SendTestRequest_Coroutine(DotaProto.TestOpt testOpt)
    {
        // The request carries only the chosen TestOpt value.
        DotaProto.TestRequest testRequest = new DotaProto.TestRequest();
        testRequest.Opt = testOpt;
        SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
        yield return SceneControl.Instance.StartCoroutine(Singleton<SocketDriver>.instance.RPC_Coroutine
        (
            OptCode.TestRequest_C2S,
            testRequest, 
            waitPacket, 
            5
        ));

        if (!waitPacket.Responded)
        {
            yield break;
        }
    }
}
