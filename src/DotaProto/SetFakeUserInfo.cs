/*
 * Bundles a user id, an avatar name and six integer values for endless and arena modes with an
 * optional result code, as one protobuf-net message. Tags 1 to 8 are required, so they are written
 * every time, even when zero, while tag 9 is the only optional member and is sent only when it
 * differs from its default.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SetFakeUserInfo")]
    public partial class SetFakeUserInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// UserID and AvatarName use the default string format, written as length-prefixed UTF-8
        /// bytes under tags 1 and 2.
        /// </summary>
        private string _UserID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"UserID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        private string _AvatarName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"AvatarName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AvatarName
        {
            get { return _AvatarName; }
            set { _AvatarName = value; }
        }
        /// <summary>
        /// The int members at tags 3 to 8 are plain varints, so any negative value costs ten bytes
        /// on the wire.
        /// </summary>
        private int _EndlessRole;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"EndlessRole", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EndlessRole
        {
            get { return _EndlessRole; }
            set { _EndlessRole = value; }
        }
        private int _EndlessScore;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"EndlessScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EndlessScore
        {
            get { return _EndlessScore; }
            set { _EndlessScore = value; }
        }
        private int _EventID;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        private int _CollectCount;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"CollectCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CollectCount
        {
            get { return _CollectCount; }
            set { _CollectCount = value; }
        }
        private int _ArenaEventID;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"ArenaEventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ArenaEventID
        {
            get { return _ArenaEventID; }
            set { _ArenaEventID = value; }
        }
        private int _ArenaScore;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"ArenaScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ArenaScore
        {
            get { return _ArenaScore; }
            set { _ArenaScore = value; }
        }
        /// <summary>
        /// Starts as Failed, and Failed is also the declared default, so a Failed result is left
        /// off the wire and a message lacking tag 9 reads back as Failed; only another value is
        /// actually written.
        /// </summary>
        private Respond_S2C _result = Respond_S2C.Failed;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(Respond_S2C.Failed)]
        public Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Stores unknown tags read from the wire so they survive reserialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
