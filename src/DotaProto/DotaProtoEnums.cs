/*
 * Declares three protobuf-net enums: a ladder scope, a server reply status for reward and friend
 * requests, and a test option. Each member's ProtoEnum name and value fix what is written to and
 * read from a message. Keep the numbers as listed, because a renumbered member would decode as a
 * different one.
 */
using ProtoBuf;

namespace DotaProto
{
	[ProtoContract(Name = "LadderType")]
	public enum LadderType
	{
		[ProtoEnum(Name = "Global", Value = 0)]
		Global = 0,
		[ProtoEnum(Name = "Channel", Value = 1)]
		Channel = 1
	}

	[ProtoContract(Name = "Respond_S2C")]
	public enum Respond_S2C
	{
		/// <summary>
		/// Failed is 0, so default(Respond_S2C) and any field not set otherwise read as Failed.
		/// </summary>
		[ProtoEnum(Name = "Failed", Value = 0)]
		Failed = 0,
		[ProtoEnum(Name = "Succeeded", Value = 1)]
		Succeeded = 1,
		[ProtoEnum(Name = "AlreadyRewarded", Value = 2)]
		AlreadyRewarded = 2,
		[ProtoEnum(Name = "AlreadyFriend", Value = 3)]
		AlreadyFriend = 3,
		[ProtoEnum(Name = "MyFriendCountLimit", Value = 4)]
		MyFriendCountLimit = 4,
		[ProtoEnum(Name = "CannotInviteSelf", Value = 5)]
		CannotInviteSelf = 5,
		[ProtoEnum(Name = "UserInexistent", Value = 6)]
		UserInexistent = 6
	}

	[ProtoContract(Name = "TestOpt")]
	public enum TestOpt
	{
		[ProtoEnum(Name = "ClearScore", Value = 0)]
		ClearScore = 0,
		[ProtoEnum(Name = "ClearScoreMission", Value = 1)]
		ClearScoreMission = 1
	}
}
