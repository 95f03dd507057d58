/*
 * Tracks one server-defined arena event, the player's best score in it and the last ranking
 * ladder, all in static fields. QueryArenaEvent fetches the event, stores it in PlayerData through
 * Save, registers for later event packets and uploads the local score. Init restores the event and
 * score from PlayerData through Load. QueryState compares the event's three TimeConfig values with
 * server time, or with the device clock when no server time is known. The ladder, contact and
 * award coroutines check that phase or ActiveEvent before sending, and every request goes through
 * SendPacket_Coroutine, which raises onNetworkError when no reply arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using ProtoBuf;
using System.IO;

public class Arena : Singleton<Arena>
{
	private const string Key_ActiveArenaEvent = "ActiveArenaEvent";
	private const string Key_ArenaScore = "ArenaScore";

	/// <summary>
	/// Null means no known event; most coroutines below then stop without sending anything.
	/// </summary>
	public static DotaProto.ArenaInfo ActiveEvent;
	public static int ArenaScore;
	public static DotaProto.CollectRankLadderInfo LadderInfo;
	/// <summary>
	/// Raised by SendPacket_Coroutine when the connection cannot be made or the RPC gets no reply.
	/// </summary>
	public static System.Action onNetworkError;

	#region interface for other

	/// <summary>
	/// Builds a DateTime of unspecified kind from the six fields; an out-of-range field, such as
	/// month 13, makes the constructor throw.
	/// </summary>
	public static System.DateTime TimeConfigToDateTime(DotaProto.TimeConfig config)
	{
		return new System.DateTime(config.year, config.month, config.day, config.hour, config.min, config.sec);
	}

	public static bool HasActiveEvent()
	{
		State state = QueryState();
		return state == State.Ranking || state == State.Awarding;
	}
	
	public enum State
	{
		None,
		Ranking,
		Awarding,
		AlreadyEnded,
	}
	/// <summary>
	/// Bounds are inclusive: with start 10:00, rank end 12:00 and award end 14:00, now 12:00 gives
	/// Ranking, 13:00 Awarding, 09:00 None and 14:01 AlreadyEnded.
	/// </summary>
	public static State QueryState()
	{
		if (ActiveEvent == null) return State.None;
		System.DateTime start = TimeConfigToDateTime(ActiveEvent.StartTime);
		System.DateTime end = TimeConfigToDateTime(ActiveEvent.RankEndTime);
		System.DateTime awardEnd = TimeConfigToDateTime(ActiveEvent.AwardEndTime);
		System.DateTime now = System.DateTime.Now;

		// Server time takes precedence over the device clock whenever it is available.
		if (ServerTimeSystem.Instance.HasServerTime)
		{
			now = ServerTimeSystem.Instance.ServerTime;
		}

		if (now >= start && now <= end) return State.Ranking;
		if (now > end && now <= awardEnd) return State.Awarding;
		if (now < start) return State.None;
		return State.AlreadyEnded;
	}

	public void QueryArenaEvent()
	{
		StartCoroutine(QueryArenaEvent_Coroutine());
	}

	private IEnumerator QueryArenaEvent_Coroutine()
	{
		SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
		yield return StartCoroutine(SendPacket_Coroutine(OptCode.QueryActiveArena_C2S, null, waitPacket));
		if (waitPacket.Responded == false) yield break;

		// The first reply is applied directly; registering afterwards lets later packets with the
		// same opcode update the event through the same handler.
		OnReceivingArenaInfo(waitPacket.ResponseProtoData);

		PacketDispatcher.Instance.Register(OptCode.QueryActiveArena_C2S, OnReceivingArenaInfo);

		// 成绩只上传一次呢！
		StartCoroutine(UploadArenaScore_Coroutine(waitPacket));
	}

	private void OnReceivingArenaInfo(ProtoBuf.IExtensible protoData)
	{
		DotaProto.ArenaEvent eventInfo = protoData as DotaProto.ArenaEvent;
		DotaProto.ArenaInfo lastEvent = ActiveEvent;
		ActiveEvent = eventInfo.ActiveArenaEvent;

		// The score resets when the event id changes or when either side is null; the same id
		// keeps it. When the new event is null, Save writes nothing and PlayerData keeps its old
		// values.
		if (lastEvent == null || ActiveEvent == null || lastEvent.EventID != ActiveEvent.EventID)
		{
			ArenaScore = 0;
		}
		Save();
	}

	public IEnumerator QueryArenaLadder_Coroutine(System.Action<DotaProto.Respond_S2C> onResult)
	{
		if (ActiveEvent == null) yield break;

		DotaProto.CollectRankLadderInfo request = new DotaProto.CollectRankLadderInfo();
		request.EventID = ActiveEvent.EventID;

		SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
		yield return StartCoroutine(SendPacket_Coroutine(OptCode.QueryArenaLadder_C2S, request, waitPacket));
		if (waitPacket.Responded == false) yield break;
		LadderInfo = waitPacket.ResponseProtoData as DotaProto.CollectRankLadderInfo;
		// The server's score is adopted only for the same event and only when higher: local 300
		// and server 450 gives 450 and a save, while server 200 keeps 300.
		if (ActiveEvent.EventID == LadderInfo.EventID && LadderInfo.Me.Score > ArenaScore)
		{
			ArenaScore = LadderInfo.Me.Score;
			Save();
		}
		if (onResult != null) onResult(LadderInfo.result);
	}

	public IEnumerator UploadContactInfo_Coroutine(
		string realName, string phoneNumber, string QQ, string address, string mail,
		System.Action<DotaProto.Respond_S2C> onResult)
	{
		if (ActiveEvent == null) yield break;
		DotaProto.UploadCollectContactInfo request = new DotaProto.UploadCollectContactInfo();
		request.EventID = ActiveEvent.EventID;
		request.RealName = realName;
		request.PhoneNumber = phoneNumber;
		request.QQ = QQ;

		SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
		yield return StartCoroutine(SendPacket_Coroutine(OptCode.UploadArenaContactInfo_C2S, request, waitPacket));
		if (waitPacket.Responded == false) yield break;

		// The echoed values are written into LadderInfo.AwardInfo, so a ladder reply must already
		// be held when this runs.
		DotaProto.UploadCollectContactInfo data = waitPacket.ResponseProtoData as DotaProto.UploadCollectContactInfo;
		LadderInfo.AwardInfo.QQ = data.QQ;
		LadderInfo.AwardInfo.PhoneNumber = data.PhoneNumber;
		LadderInfo.AwardInfo.RealName = data.RealName;

		if (onResult != null) onResult(data.result);
	}

	public IEnumerator RequestArenaAward_Coroutine(System.Action<DotaProto.RequestCollectRankAward> onResult)
	{
		// Awards can be requested only in the Awarding phase, and Awarded is set locally only when
		// the result is Succeeded.
		if (QueryState() != Arena.State.Awarding) yield break;

		DotaProto.RequestCollectRankAward request = new DotaProto.RequestCollectRankAward();
		request.EventID = ActiveEvent.EventID;
		SocketDriver.WaitPacket waitPacket = new SocketDriver.WaitPacket();
		yield return StartCoroutine(SendPacket_Coroutine(OptCode.RequestArenaAward_C2S, request, waitPacket));
		if (waitPacket.Responded == false) yield break;

		DotaProto.RequestCollectRankAward data = waitPacket.ResponseProtoData as DotaProto.RequestCollectRankAward;

		if (data.result == DotaProto.Respond_S2C.Succeeded)
		{
			LadderInfo.AwardInfo.Awarded = true;
		}
		if (onResult != null) onResult(data);
	}

	private IEnumerator SendPacket_Coroutine(OptCode optCode, ProtoBuf.IExtensible protoData, SocketDriver.WaitPacket waitPacket)
	{
		yield return StartCoroutine(SocketDriver.instance.TryConnection_Coroutine());

		bool NetworkError = true;

		// If the connection attempt above did not connect, no RPC is sent and the error callback
		// fires.
		if (SocketDriver.instance.IsConnected())
		{
			NetworkError = false;
			yield return StartCoroutine(
				SocketDriver.instance.RPC_Coroutine(optCode, protoData, waitPacket, 5));
			NetworkError = !waitPacket.Responded;
		}

		if (NetworkError && onNetworkError != null) onNetworkError();
	}

	#endregion

	private DotaProto.ArenaInfo ConvertFrombase64(string data)
	{
		DotaProto.ArenaInfo info = null;
		try
		{
			// An empty string, as from a fresh PlayerData, gives null without decoding; bad base64
			// or protobuf data is logged and also gives null.
			if (data.Length > 0)
			{
				byte[] buff  = System.Convert.FromBase64String(data);
				using(MemoryStream ms  = new MemoryStream(buff))
				{
					info = Serializer.Deserialize<DotaProto.ArenaInfo>(ms);
				}
			}	
		}
		catch(System.Exception e)
		{
			Debugger.LogError(e.Message);
			info = null;
		}
		return info;
	}

	protected override void Init()
	{
		Load();
	}

	public void Load()
	{
		ActiveEvent = ConvertFrombase64(PlayerData.GetString(Key_ActiveArenaEvent, string.Empty));
		ArenaScore = PlayerData.GetInt(Key_ArenaScore, 0);
	}

	private void Save()
	{
		// Nothing is stored without an event, so the score is only ever persisted together with
		// one.
		if (ActiveEvent == null) return;
		string data = string.Empty;
		using(MemoryStream ms = new MemoryStream())
		{
			Serializer.Serialize(ms,ActiveEvent);
			// The event is serialized with protobuf and then base64-encoded so that it fits in a
			// PlayerData string.
			data  = System.Convert.ToBase64String(ms.ToArray());
		}
		PlayerData.SetString(Key_ActiveArenaEvent, data);
		PlayerData.SetInt(Key_ArenaScore, ArenaScore);
	}

	/// <summary>
	/// Keeps the maximum: 500 followed by 400 leaves 500. Calls are ignored while there is no
	/// event.
	/// </summary>
	public void UpdateScore(int newScore)
	{
		if (ActiveEvent == null) return;
		if (newScore <= ArenaScore) return;
		ArenaScore = newScore;
		Save();
	}

	public IEnumerator UploadArenaScore_Coroutine(SocketDriver.WaitPacket waitPacket)
	{
		if (ActiveEvent == null) yield break;
		DotaProto.UploadArenaScore request = new DotaProto.UploadArenaScore();
		request.EventID = ActiveEvent.EventID;
		request.ArenaScore = ArenaScore;
		Debugger.Log("ArenaScore :" + ArenaScore);
		// Sends through the caller's wait packet rather than creating a new one.
		yield return StartCoroutine(SendPacket_Coroutine(OptCode.UploadArenaScore_C2S, request, waitPacket));
	}

	protected void OnDestroy()
	{
		base.OnDestroy();
		// Deregisters this instance from PacketDispatcher, where QueryArenaEvent_Coroutine
		// registered its handler.
		PacketDispatcher.Instance.Deregister(this);
	}
}
