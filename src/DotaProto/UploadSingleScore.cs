/*
 * Sends a single required score under tag 1 of a protobuf-net message, written as a plain varint
 * every time, so even a zero score appears and a negative one takes ten bytes.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UploadSingleScore")]
    public partial class UploadSingleScore : global::ProtoBuf.IExtensible
    {
        private int _Score;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Score
        {
            get { return _Score; }
            set { _Score = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
