/*
 * Sends one required TestOpt value under tag 1 of a protobuf-net message, written on every
 * serialization even when it holds its default value.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TestRequest")]
    public partial class TestRequest : global::ProtoBuf.IExtensible
    {
        private TestOpt _Opt;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TestOpt Opt
        {
            get { return _Opt; }
            set { _Opt = value; }
        }
        /// <summary>
        /// Backs retention of unknown fields for this message.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
