/*
 * Wraps one optional ArenaInfo as tag 1 of a protobuf-net message; a null ActiveArenaEvent is left
 * off the wire, and a message without tag 1 reads back with it null.
 */
namespace DotaProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ArenaEvent")]
    public partial class ArenaEvent : global::ProtoBuf.IExtensible
    {
        private ArenaInfo _ActiveArenaEvent;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ActiveArenaEvent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ArenaInfo ActiveArenaEvent
        {
            get { return _ActiveArenaEvent; }
            set { _ActiveArenaEvent = value; }
        }
        /// <summary>
        /// Holds wire tags this contract does not map, created on demand, so they are written back
        /// out on reserialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
