/*
 * Ladder rows as protobuf-net messages. All five fields are required, so each one is written even
 * when empty or zero. A row is used inside the upper and lower player lists of EndlessScore.
 */
namespace DotaProto
{
    /// <summary>
    /// One row of a ladder: who, with which role, at which rank and score. Rank counts from 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LadderRowInfo")]
    public partial class LadderRowInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Strings use DataFormat.Default, which protobuf-net writes as length-prefixed UTF-8.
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
        private int _Role;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Role
        {
            get { return _Role; }
            set { _Role = value; }
        }
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative Rank would take ten bytes; ranks
        /// here start at 1.
        /// </summary>
        private int _Rank;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }
        private int _Score;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Score
        {
            get { return _Score; }
            set { _Score = value; }
        }
        /// <summary>
        /// Keeps unknown fields read from the wire so they are written back out unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
