/*
 * Describes one arena event as a protobuf-net message with an integer id, three TimeConfig points,
 * two text fields, a rank value, a repeated list of RankAward entries and a display count. Every
 * member except the Award list is marked required, so protobuf-net writes each of them on every
 * serialization, even when it holds zero; only the Award list varies in how many entries appear.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ArenaInfo")]
    public partial class ArenaInfo : global::ProtoBuf.IExtensible
    {
        private int _EventID;
        /// <summary>
        /// TwosComplement sends the int as a plain varint: a small non-negative id takes one or two
        /// bytes, while any negative id takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        /// <summary>
        /// StartTime, RankEndTime and AwardEndTime are nested messages, so each is written
        /// length-prefixed under its own tag, 2, 3 or 4.
        /// </summary>
        private TimeConfig _StartTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"StartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TimeConfig StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        private TimeConfig _RankEndTime;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"RankEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TimeConfig RankEndTime
        {
            get { return _RankEndTime; }
            set { _RankEndTime = value; }
        }
        private TimeConfig _AwardEndTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"AwardEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TimeConfig AwardEndTime
        {
            get { return _AwardEndTime; }
            set { _AwardEndTime = value; }
        }
        private string _Headline;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"Headline", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Headline
        {
            get { return _Headline; }
            set { _Headline = value; }
        }
        private string _Intro;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"Intro", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Intro
        {
            get { return _Intro; }
            set { _Intro = value; }
        }
        private int _RealAwardUpRank;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"RealAwardUpRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RealAwardUpRank
        {
            get { return _RealAwardUpRank; }
            set { _RealAwardUpRank = value; }
        }
        /// <summary>
        /// Readonly and created with the object, so the list is never null; deserialization appends
        /// one element per tag-8 entry in wire order, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RankAward> _Award = new global::System.Collections.Generic.List<RankAward>();
        [global::ProtoBuf.ProtoMember(8, Name = @"Award", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RankAward> Award
        {
            get { return _Award; }
        }

        private int _RankDisplayCount;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"RankDisplayCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RankDisplayCount
        {
            get { return _RankDisplayCount; }
            set { _RankDisplayCount = value; }
        }
        /// <summary>
        /// Keeps wire fields whose tags this contract does not map, so reading and then writing a
        /// message from a newer schema does not drop them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
