/*
 * Describes two protobuf-net messages: a social record, and a progress record built around it. The
 * progress record embeds the social one as field 1, written as a length-prefixed nested message,
 * followed by seven integer fields. Every field in both classes is marked required, so each is
 * written on serialization even when it holds zero. Both classes keep unrecognised fields in an
 * extension object that protobuf-net fills during reads and writes back out.
 */
using System;
using ProtoBuf;

namespace DotaProto{
    [global::System.Serializable, ProtoContract(Name = @"SocialInfo")]
    public class SocialInfo : IExtensible
    {
        private string _UserID;
        /// <summary>
        /// Strings use the default format, a length-prefixed UTF-8 field.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"UserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        private string _SocialID;
        [ProtoMember(2, IsRequired = true, Name = @"SocialID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SocialID
        {
            get { return _SocialID; }
            set { _SocialID = value; }
        }
        private string _AvatarName;
        [ProtoMember(3, IsRequired = true, Name = @"AvatarName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AvatarName
        {
            get { return _AvatarName; }
            set { _AvatarName = value; }
        }
        private int _Role;
        /// <summary>
        /// Stored as a bare integer, and nothing in this class limits it to a fixed set of values.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"Role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Role
        {
            get { return _Role; }
            set { _Role = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Returns the lazily created store of unknown fields. With createIfMissing false it can
        /// return null when nothing was kept.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name = @"FriendInfo")]
    public class FriendInfo : IExtensible
    {
        private SocialInfo _BasicInfo;
        /// <summary>
        /// Nested message whose four fields are written inside this message's length prefix, so
        /// changing SocialInfo's tags changes this payload too.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"BasicInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public SocialInfo BasicInfo
        {
            get { return _BasicInfo; }
            set { _BasicInfo = value; }
        }
        private int _Score;
        /// <summary>
        /// All seven integers use TwosComplement varints: small non-negative values stay short,
        /// while each negative value costs ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Score
        {
            get { return _Score; }
            set { _Score = value; }
        }
        private int _InitMissionID;
        /// <summary>
        /// Init, LastAward and Current form two parallel groups, tags 3 to 5 for mission IDs and
        /// tags 6 to 8 for running times. Nothing in this class keeps the groups consistent with
        /// each other.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"InitMissionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int InitMissionID
        {
            get { return _InitMissionID; }
            set { _InitMissionID = value; }
        }
        private int _LastAwardMissionID;
        [ProtoMember(4, IsRequired = true, Name = @"LastAwardMissionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LastAwardMissionID
        {
            get { return _LastAwardMissionID; }
            set { _LastAwardMissionID = value; }
        }
        private int _CurrentMissionID;
        [ProtoMember(5, IsRequired = true, Name = @"CurrentMissionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurrentMissionID
        {
            get { return _CurrentMissionID; }
            set { _CurrentMissionID = value; }
        }
        private int _InitRunningTimes;
        [ProtoMember(6, IsRequired = true, Name = @"InitRunningTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int InitRunningTimes
        {
            get { return _InitRunningTimes; }
            set { _InitRunningTimes = value; }
        }
        private int _LastAwardRunningTimes;
        [ProtoMember(7, IsRequired = true, Name = @"LastAwardRunningTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LastAwardRunningTimes
        {
            get { return _LastAwardRunningTimes; }
            set { _LastAwardRunningTimes = value; }
        }
        private int _CurrentRunningTimes;
        [ProtoMember(8, IsRequired = true, Name = @"CurrentRunningTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CurrentRunningTimes
        {
            get { return _CurrentRunningTimes; }
            set { _CurrentRunningTimes = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
