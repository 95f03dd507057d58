/*
 * Message classes read and written by protobuf-net. On the wire each field is known only by its
 * ProtoMember number, so changing a number breaks the exchange with the other side, while renaming
 * a property does not. EndlessScore carries both directions of one exchange in a single type.
 * Fields 1 and 2 are required and the rest are optional with defaults. The two player lists are
 * repeated fields.
 */
namespace DotaProto
{
    /// <summary>
    /// Request and reply of UpdateAndRequestEndlessScore. The client sends its best score, the role
    /// of that run, the runs played since the last upload and the cheat flag; the server answers
    /// with the best score it keeps, its role, the total runs, the ranks before and after the
    /// upload (0 = unranked) and the players just above and just below, nearest last above and
    /// nearest first below.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EndlessScore")]
    public partial class EndlessScore : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// IsRequired makes protobuf-net write Score even when it is 0, so a zero best score still
        /// reaches the server.
        /// </summary>
        private int _Score;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Score
        {
            get { return _Score; }
            set { _Score = value; }
        }
        private int _Role;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Role
        {
            get { return _Role; }
            set { _Role = value; }
        }
        /// <summary>
        /// The initializer and the DefaultValue attribute must agree. A field equal to its
        /// DefaultValue is left off the wire, and a reader that gets no field keeps the
        /// initializer. So 0 round-trips as 0.
        /// </summary>
        private int _RunningTimes = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"RunningTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int RunningTimes
        {
            get { return _RunningTimes; }
            set { _RunningTimes = value; }
        }
        /// <summary>
        /// A false flag is not written at all, so only true ever appears on the wire.
        /// </summary>
        private bool _IsCheating = false;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"IsCheating", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool IsCheating
        {
            get { return _IsCheating; }
            set { _IsCheating = value; }
        }
        /// <summary>
        /// TwosComplement is a plain varint; the 0 that means unranked is omitted like any other
        /// default.
        /// </summary>
        private int _RankBefore = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"RankBefore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int RankBefore
        {
            get { return _RankBefore; }
            set { _RankBefore = value; }
        }
        private int _RankAfter = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"RankAfter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int RankAfter
        {
            get { return _RankAfter; }
            set { _RankAfter = value; }
        }
        /// <summary>
        /// The list is readonly with no setter, so protobuf-net fills it through the getter by
        /// adding each row it reads. Reading into an object that already holds two rows, from a
        /// message with three, leaves five.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LadderRowInfo> _UpperRankPlayers = new global::System.Collections.Generic.List<LadderRowInfo>();
        [global::ProtoBuf.ProtoMember(7, Name = @"UpperRankPlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LadderRowInfo> UpperRankPlayers
        {
            get { return _UpperRankPlayers; }
        }
        private readonly global::System.Collections.Generic.List<LadderRowInfo> _LowerRankPlayers = new global::System.Collections.Generic.List<LadderRowInfo>();
        [global::ProtoBuf.ProtoMember(8, Name = @"LowerRankPlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LadderRowInfo> LowerRankPlayers
        {
            get { return _LowerRankPlayers; }
        }
        /// <summary>
        /// Holds fields whose numbers this class does not know, so they survive being read and
        /// written again. GetExtensionObject creates the store only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
