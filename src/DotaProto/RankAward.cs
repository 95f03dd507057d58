/*
 * The prize of one rank band as a protobuf-net message. Only UpRank is required; the rewards are
 * optional and left off the wire when zero or empty. For example, with bands whose UpRank is 1 and
 * 10, ranks 2 to 10 get the second band's prize.
 */
namespace DotaProto
{
    /// <summary>
    /// The prize of a rank band: every rank above the previous band's UpRank down to UpRank gets
    /// Jewel, Coin and the named real-world prize (empty when none).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RankAward")]
    public partial class RankAward : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so even an UpRank of 0 is written.
        /// </summary>
        private int _UpRank;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"UpRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UpRank
        {
            get { return _UpRank; }
            set { _UpRank = value; }
        }
        /// <summary>
        /// 0 matches the DefaultValue, so a band without gems or coins sends nothing for these
        /// fields.
        /// </summary>
        private int _Jewel = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Jewel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Jewel
        {
            get { return _Jewel; }
            set { _Jewel = value; }
        }
        private int _Coin = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Coin
        {
            get { return _Coin; }
            set { _Coin = value; }
        }
        /// <summary>
        /// The empty initializer matches DefaultValue(""). An empty name is therefore not written
        /// and reads back as "" rather than null.
        /// </summary>
        private string _RealAwardName = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"RealAwardName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string RealAwardName
        {
            get { return _RealAwardName; }
            set { _RealAwardName = value; }
        }
        /// <summary>
        /// Keeps fields with unknown numbers so they survive a read and write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
