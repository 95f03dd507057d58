/*
 * Pairs an event id with a collect count in a two-field protobuf-net message; both are required
 * ints, so both are always written as varints under tags 1 and 2, even when zero.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TestCollectCount")]
    public partial class TestCollectCount : global::ProtoBuf.IExtensible
    {
        private int _EventID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"EventID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EventID
        {
            get { return _EventID; }
            set { _EventID = value; }
        }
        private int _CollectCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"CollectCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CollectCount
        {
            get { return _CollectCount; }
            set { _CollectCount = value; }
        }
        /// <summary>
        /// Created only when protobuf-net asks with createIfMissing set, to hold unmapped tags.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
