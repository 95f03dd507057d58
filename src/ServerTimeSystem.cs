using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The game server's clock: the time of the last RequestServerTime reply moved on by the time
/// passed since, or the local clock while no reply has come. The last server time is also kept in
/// player data (CacheServerTime) for later runs.
/// </summary>
public class ServerTimeSystem
{
	const string Key_CacheServerTime = "ServerTimeSystem_Cache";
	static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// The result of one CheckServerTime.
	/// </summary>
	public class ServerTimeCheck
	{
		public bool Received;
		public DateTime Time;
	}

	static ServerTimeSystem s_instance;
	public static ServerTimeSystem Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new ServerTimeSystem();
			}
			return s_instance;
		}
	}

	DateTime serverTimeAtReply;
	float realtimeAtReply;

	public bool HasServerTime { get; private set; }

	/// <summary>
	/// Local time as the server counts it.
	/// </summary>
	public DateTime ServerTime
	{
		get
		{
			if (!HasServerTime)
			{
				return DateTime.Now;
			}
			return serverTimeAtReply.AddSeconds(Time.realtimeSinceStartup - realtimeAtReply);
		}
	}

	/// <summary>
	/// The last server time ever received, MinValue if none.
	/// </summary>
	public DateTime CacheServerTime
	{
		get
		{
			string text = PlayerData.GetString(Key_CacheServerTime, string.Empty);
			long ticks;
			if (long.TryParse(text, out ticks))
			{
				return new DateTime(ticks);
			}
			return DateTime.MinValue;
		}
	}

	/// <summary>
	/// Asks the server for its time (connecting first if needed) and records the reply.
	/// </summary>
	public IEnumerator CheckServerTime(ServerTimeCheck check)
	{
		SocketDriver driver = Singleton<SocketDriver>.instance;
		if (!driver.IsConnected())
		{
			yield return SceneControl.Instance.StartCoroutine(driver.TryConnection_Coroutine());
		}
		if (!driver.IsConnected())
		{
			yield break;
		}
		SocketDriver.WaitPacket response = new SocketDriver.WaitPacket();
		yield return SceneControl.Instance.StartCoroutine(driver.RPC_Coroutine(OptCode.RequestServerTime_C2S, null, response, 5.0f));
		DotaProto.ServerTime reply = response.Responded ? response.ResponseProtoData as DotaProto.ServerTime : null;
		if (reply == null)
		{
			yield break;
		}
		OnServerTime(reply);
		check.Received = true;
		check.Time = ServerTime;
	}

	/// <summary>
	/// Records a RequestServerTime reply; the socket client calls it for every reply it gets.
	/// </summary>
	public void OnServerTime(DotaProto.ServerTime reply)
	{
		serverTimeAtReply = Epoch.AddSeconds(reply.ServerTimestamp).ToLocalTime();
		realtimeAtReply = Time.realtimeSinceStartup;
		HasServerTime = true;
		PlayerData.SetString(Key_CacheServerTime, serverTimeAtReply.Ticks.ToString());
	}
}
