/*
 * Combines an arena score upload with ranking rows in one protobuf-net message. EventID and
 * ArenaScore are required and always written; result, newRank and SelfRanking are optional and
 * sent only when they differ from their defaults. Two repeated LadderRowInfo lists under tags 5
 * and 7 sit on either side of the single SelfRanking row at tag 6, and readers must treat a
 * missing SelfRanking as null.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UploadArenaScore")]
    public partial class UploadArenaScore : global::ProtoBuf.IExtensible
    {
        private int _EventID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        private int _ArenaScore;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ArenaScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ArenaScore
        {
            get { return _ArenaScore; }
            set { _ArenaScore = value; }
        }
        /// <summary>
        /// Defaults to Failed both in the field and in DefaultValue, so a Failed result is not
        /// written and an absent tag 3 reads as Failed.
        /// </summary>
        private Respond_S2C _result = Respond_S2C.Failed;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(Respond_S2C.Failed)]
        public Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Because zero is the default, a newRank of 0 is dropped on write and cannot be told apart
        /// from one never set; a rank of 5 goes out as tag 4 with varint 5.
        /// </summary>
        private int _newRank = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"newRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int newRank
        {
            get { return _newRank; }
            set { _newRank = value; }
        }
        /// <summary>
        /// Never null; each tag-5 entry read from the wire is appended in order, and
        /// LowerRankPlayers behaves the same way with tag 7.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LadderRowInfo> _UpperRankPlayers = new global::System.Collections.Generic.List<LadderRowInfo>();
        [global::ProtoBuf.ProtoMember(5, Name = @"UpperRankPlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LadderRowInfo> UpperRankPlayers
        {
            get { return _UpperRankPlayers; }
        }

        private LadderRowInfo _SelfRanking;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"SelfRanking", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public LadderRowInfo SelfRanking
        {
            get { return _SelfRanking; }
            set { _SelfRanking = value; }
        }
        private readonly global::System.Collections.Generic.List<LadderRowInfo> _LowerRankPlayers = new global::System.Collections.Generic.List<LadderRowInfo>();
        [global::ProtoBuf.ProtoMember(7, Name = @"LowerRankPlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LadderRowInfo> LowerRankPlayers
        {
            get { return _LowerRankPlayers; }
        }

        /// <summary>
        /// Keeps unmapped wire tags for round-tripping.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
