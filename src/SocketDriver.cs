using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// The client of the game server: one TCP connection to GAME_SERVER_HOST:GAME_SERVER_PORT
/// (ServerHost:ServerPort when unset). Every message is one frame: a 4-byte big-endian body length,
/// a 4-byte big-endian OptCode, then the protobuf body. A background thread connects and reads,
/// another writes. Update hands the received packets over on the frame loop: a packet fills the
/// oldest RPC waiting on its OptCode, any other goes to PacketDispatcher.
/// </summary>
public class SocketDriver : Singleton<SocketDriver>
{
	public const string ServerHost = "127.0.0.1";
	public const int ServerPort = 20170;
	public const string HostSetting = "GAME_SERVER_HOST";
	public const string PortSetting = "GAME_SERVER_PORT";
	const int MaxBodyLength = 1 << 24;
	const double ConnectWaitSeconds = 5;

	/// <summary>
	/// No connection is tried before the game sets this.
	/// </summary>
	public static bool IsReadyForConnection = false;

	public static string Host
	{
		get
		{
			string host = Environment.GetEnvironmentVariable(HostSetting);
			return string.IsNullOrEmpty(host) ? ServerHost : host;
		}
	}

	public static int Port
	{
		get
		{
			int port;
			return int.TryParse(Environment.GetEnvironmentVariable(PortSetting), out port) ? port : ServerPort;
		}
	}

	/// <summary>
	/// The reply of one RPC. Nothing clears it but Reset, so a reused instance keeps an earlier reply
	/// when a later RPC gets none.
	/// </summary>
	public class WaitPacket
	{
		public bool Responded;
		public IExtensible ResponseProtoData;

		public void Reset()
		{
			Responded = false;
			ResponseProtoData = null;
		}
	}

	class Packet
	{
		public OptCode optCode;
		public IExtensible protoData;
		public bool done;
		public WaitPacket waitPacket;
	}

	static readonly Dictionary<OptCode, Type> messageTypes = new Dictionary<OptCode, Type>
	{
		{ OptCode.Handshake, typeof(DotaProto.SocialInfo) },
		{ OptCode.RequestServerTime_C2S, typeof(DotaProto.ServerTime) },
		{ OptCode.UpdateAndRequestEndlessScore_C2S, typeof(DotaProto.EndlessScore) },
		{ OptCode.UpdateScoreMissionID_C2S, typeof(DotaProto.UpdateScoreMissionID) },
		{ OptCode.UploadSingleScore_C2S, typeof(DotaProto.UploadSingleScore) },
		{ OptCode.TestRequest_C2S, typeof(DotaProto.TestRequest) },
		{ OptCode.QueryActiveArena_C2S, typeof(DotaProto.ArenaEvent) },
		{ OptCode.UploadArenaScore_C2S, typeof(DotaProto.UploadArenaScore) },
		{ OptCode.QueryArenaLadder_C2S, typeof(DotaProto.CollectRankLadderInfo) },
		{ OptCode.UploadArenaContactInfo_C2S, typeof(DotaProto.UploadCollectContactInfo) },
		{ OptCode.RequestArenaAward_C2S, typeof(DotaProto.RequestCollectRankAward) },
		{ OptCode.QueryCollectList_C2S, typeof(DotaProto.QueryCollectList) },
		{ OptCode.UploadAddCollectCount_C2S, typeof(DotaProto.UploadAddCollectCount) },
		{ OptCode.QueryCollectRankLadder_C2S, typeof(DotaProto.CollectRankLadderInfo) },
		{ OptCode.UploadCollectContactInfo_C2S, typeof(DotaProto.UploadCollectContactInfo) },
		{ OptCode.RequestCollectRankAward_C2S, typeof(DotaProto.RequestCollectRankAward) },
		{ OptCode.TestCollectCount_C2S, typeof(DotaProto.TestCollectCount) },
		{ OptCode.SetFakeUserInfo_C2S, typeof(DotaProto.SetFakeUserInfo) },
		{ OptCode.RequestYesterdayRankAward_C2S, typeof(DotaProto.YesterdayRankAwardRequest) },
		{ OptCode.RequestCatchingList_C2S, typeof(DotaProto.CatchingListFromServer) },
		{ OptCode.InviteFriendRequest_C2S, typeof(DotaProto.InviteFriendRequest) },
		{ OptCode.RespondFriendInvitation_C2S, typeof(DotaProto.RespondFriendInvitation) },
		{ OptCode.RemoveFriend_C2S, typeof(DotaProto.RemoveFriend) },
		{ OptCode.RequestFriendList_C2S, typeof(DotaProto.RequestFriendList) },
		{ OptCode.FetchFriendAward_C2S, typeof(DotaProto.FetchFriendAward) },
		{ OptCode.QuerySocialInfo_C2S, typeof(DotaProto.QuerySocialInfo) },
		{ OptCode.RequestRecoFriends_C2S, typeof(DotaProto.RequestRecoFriends) },
		{ OptCode.AcceptRecoFriends_C2S, typeof(DotaProto.AcceptRecoFriends) },
		{ OptCode.ChangeAvatarName_C2S, typeof(DotaProto.ChangeAvatarName) },
	};

	/// <summary>
	/// The DotaProto message a frame of this OptCode carries, both ways; null for a code with none.
	/// A request of QueryActiveArena, QueryCollectList or RequestServerTime has an empty body; the
	/// Handshake, sent first on every connection, carries the player's SocialInfo.
	/// </summary>
	public static Type MessageType(OptCode optCode)
	{
		Type type;
		return messageTypes.TryGetValue(optCode, out type) ? type : null;
	}

	public static byte[] Frame(OptCode optCode, IExtensible protoData)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			stream.Write(new byte[8], 0, 8);
			if (protoData != null)
			{
				Serializer.NonGeneric.Serialize(stream, protoData);
			}
			byte[] frame = stream.ToArray();
			BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 0, 4), frame.Length - 8);
			BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 4, 4), (int)optCode);
			return frame;
		}
	}

	/// <summary>
	/// Reads one frame; false at the end of the stream. Throws on a frame longer than 16 MB.
	/// </summary>
	public static bool ReadFrame(Stream stream, out OptCode optCode, out byte[] body)
	{
		optCode = OptCode.NoOp;
		body = null;
		byte[] head = new byte[8];
		if (!ReadFull(stream, head))
		{
			return false;
		}
		int length = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(head, 0, 4));
		if (length < 0 || length > MaxBodyLength)
		{
			throw new InvalidDataException("frame length " + length);
		}
		optCode = (OptCode)BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(head, 4, 4));
		body = new byte[length];
		return ReadFull(stream, body);
	}

	/// <summary>
	/// The message of a frame body, or null when the OptCode is unknown.
	/// </summary>
	public static IExtensible Parse(OptCode optCode, byte[] body)
	{
		Type type = MessageType(optCode);
		if (type == null)
		{
			return null;
		}
		using (MemoryStream stream = new MemoryStream(body))
		{
			return (IExtensible)Serializer.NonGeneric.Deserialize(type, stream);
		}
	}

	static bool ReadFull(Stream stream, byte[] buffer)
	{
		int read = 0;
		while (read < buffer.Length)
		{
			int n = stream.Read(buffer, read, buffer.Length - read);
			if (n <= 0)
			{
				return false;
			}
			read += n;
		}
		return true;
	}

	/// <summary>
	/// One connection attempt and, once connected, its reader and writer threads.
	/// </summary>
	class Connection
	{
		readonly Queue<Packet> received;
		readonly Queue<byte[]> outgoing = new Queue<byte[]>();
		readonly TcpClient client = new TcpClient();
		public volatile bool Connected;
		public volatile bool Finished;

		public Connection(string host, int port, byte[] login, Queue<Packet> received)
		{
			this.received = received;
			outgoing.Enqueue(login);
			Thread reader = new Thread(() => Run(host, port));
			reader.IsBackground = true;
			reader.Start();
		}

		void Run(string host, int port)
		{
			try
			{
				client.NoDelay = true;
				client.Connect(host, port);
				NetworkStream stream = client.GetStream();
				Connected = true;
				Thread writer = new Thread(() => Write(stream));
				writer.IsBackground = true;
				writer.Start();
				OptCode optCode;
				byte[] body;
				while (ReadFrame(stream, out optCode, out body))
				{
					IExtensible protoData = Parse(optCode, body);
					if (protoData == null)
					{
						continue;
					}
					Packet packet = new Packet();
					packet.optCode = optCode;
					packet.protoData = protoData;
					lock (received)
					{
						received.Enqueue(packet);
					}
				}
			}
			catch (Exception)
			{
			}
			Close();
		}

		void Write(Stream stream)
		{
			try
			{
				while (true)
				{
					byte[] frame;
					lock (outgoing)
					{
						while (outgoing.Count == 0 && !Finished)
						{
							Monitor.Wait(outgoing);
						}
						if (Finished)
						{
							return;
						}
						frame = outgoing.Dequeue();
					}
					stream.Write(frame, 0, frame.Length);
				}
			}
			catch (Exception)
			{
				Close();
			}
		}

		public void Send(byte[] frame)
		{
			lock (outgoing)
			{
				if (!Finished)
				{
					outgoing.Enqueue(frame);
					Monitor.Pulse(outgoing);
				}
			}
		}

		public void Close()
		{
			lock (outgoing)
			{
				Connected = false;
				Finished = true;
				Monitor.PulseAll(outgoing);
			}
			client.Close();
		}
	}

	Connection connection;
	readonly Queue<Packet> received = new Queue<Packet>();
	readonly List<Packet> waiting = new List<Packet>();

	protected override void Init()
	{
		DontDestroyOnLoad(gameObject);
	}

	public bool IsConnected()
	{
		return connection != null && connection.Connected;
	}

	/// <summary>
	/// Starts connecting unless a connection is up or under way; the player's identity goes first.
	/// </summary>
	public void TryConnection()
	{
		if (!IsReadyForConnection || (connection != null && !connection.Finished))
		{
			return;
		}
		DotaProto.SocialInfo me = new DotaProto.SocialInfo();
		me.UserID = UserInfo.UserID ?? string.Empty;
		me.SocialID = UserInfo.SocialID ?? string.Empty;
		me.AvatarName = UserInfo.AvatarName ?? string.Empty;
		me.Role = UserInfo.EndlessScoreRole;
		connection = new Connection(Host, Port, Frame(OptCode.Handshake, me), received);
	}

	/// <summary>
	/// Tries to connect and waits up to 5 seconds for the outcome.
	/// </summary>
	public IEnumerator TryConnection_Coroutine()
	{
		TryConnection();
		Stopwatch clock = Stopwatch.StartNew();
		while (connection != null && !connection.Connected && !connection.Finished
			&& clock.Elapsed.TotalSeconds < ConnectWaitSeconds)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Sends without waiting for a reply; does nothing while not connected.
	/// </summary>
	public void Send(OptCode optCode, IExtensible protoData)
	{
		if (IsConnected())
		{
			connection.Send(Frame(optCode, protoData));
		}
	}

	/// <summary>
	/// Sends and waits up to timeout seconds for the packet of the same OptCode, which fills
	/// waitPacket. Returns at once while not connected.
	/// </summary>
	public IEnumerator RPC_Coroutine(OptCode optCode, IExtensible protoData, WaitPacket waitPacket, float timeout)
	{
		if (!IsConnected())
		{
			yield break;
		}
		Connection current = connection;
		Packet pending = new Packet();
		pending.optCode = optCode;
		pending.waitPacket = waitPacket;
		waiting.Add(pending);
		current.Send(Frame(optCode, protoData));
		Stopwatch clock = Stopwatch.StartNew();
		while (!pending.done && !current.Finished && clock.Elapsed.TotalSeconds < timeout)
		{
			yield return null;
		}
		waiting.Remove(pending);
	}

	void Update()
	{
		while (true)
		{
			Packet packet;
			lock (received)
			{
				if (received.Count == 0)
				{
					break;
				}
				packet = received.Dequeue();
			}
			Deliver(packet);
		}
	}

	void Deliver(Packet packet)
	{
		DotaProto.ServerTime serverTime = packet.protoData as DotaProto.ServerTime;
		if (serverTime != null)
		{
			ServerTimeSystem.Instance.OnServerTime(serverTime);
		}
		Packet pending = waiting.Find(p => p.optCode == packet.optCode);
		if (pending == null)
		{
			PacketDispatcher.Instance.Dispatch(packet.optCode, packet.protoData);
			return;
		}
		waiting.Remove(pending);
		pending.waitPacket.Responded = true;
		pending.waitPacket.ResponseProtoData = packet.protoData;
		pending.done = true;
	}

	protected void OnDestroy()
	{
		base.OnDestroy();
		if (connection != null)
		{
			connection.Close();
		}
	}
}
