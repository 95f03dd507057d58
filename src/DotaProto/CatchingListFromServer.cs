/*
 * Carries up to three single LadderRowInfo rows, each optional and tagged 1 to 3, plus a repeated
 * list of rows under tag 4, as one protobuf-net message. A null single row is omitted when
 * writing, and a row absent on the wire leaves its property null, so readers must null-check each
 * one before use.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CatchingListFromServer")]
    public partial class CatchingListFromServer : global::ProtoBuf.IExtensible
    {
        private LadderRowInfo _FromArena;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"FromArena", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public LadderRowInfo FromArena
        {
            get { return _FromArena; }
            set { _FromArena = value; }
        }
        private LadderRowInfo _FromLadder;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"FromLadder", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public LadderRowInfo FromLadder
        {
            get { return _FromLadder; }
            set { _FromLadder = value; }
        }
        private LadderRowInfo _FromFriends;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"FromFriends", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public LadderRowInfo FromFriends
        {
            get { return _FromFriends; }
            set { _FromFriends = value; }
        }
        /// <summary>
        /// The list exists from construction and is only filled, never replaced; deserialization
        /// adds one element per tag-4 entry in wire order, so an empty list means none were sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LadderRowInfo> _FromFriendWeeklyRank = new global::System.Collections.Generic.List<LadderRowInfo>();
        [global::ProtoBuf.ProtoMember(4, Name = @"FromFriendWeeklyRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LadderRowInfo> FromFriendWeeklyRank
        {
            get { return _FromFriendWeeklyRank; }
        }

        /// <summary>
        /// Lazily holds unmapped wire tags so they survive a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
