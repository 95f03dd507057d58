namespace DotaProto
{
    /// <summary>
    /// Request and reply of ChangeAvatarName: the client sends the name it wants, the server
    /// answers Succeeded when no other player holds it, else Failed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChangeAvatarName")]
    public partial class ChangeAvatarName : global::ProtoBuf.IExtensible
    {
        private string _AvatarName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"AvatarName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AvatarName
        {
            get { return _AvatarName; }
            set { _AvatarName = value; }
        }
        private Respond_S2C _result = Respond_S2C.Failed;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(Respond_S2C.Failed)]
        public Respond_S2C result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
