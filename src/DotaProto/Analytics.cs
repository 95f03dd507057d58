/*
 * Defines two protobuf-net message contracts that carry integers. The first has one field that is
 * always written. The second has two optional fields that are skipped on write when zero and read
 * back as zero when absent. Each class keeps unrecognised incoming fields in a lazily created
 * extension object, so they survive a read followed by a rewrite.
 */
using System;
using ProtoBuf;

namespace DotaProto{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UpdateScoreMissionID")]
    public class UpdateScoreMissionID : global::ProtoBuf.IExtensible
    {
        private int _ID;
        /// <summary>
        /// Required, so this field is written even when it is zero. TwosComplement encodes it as a
        /// plain varint, in which a negative value takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The ref lets protobuf-net create the unknown-field store only on the first call with
        /// createIfMissing true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"QueryWeeklyCollectTask")]
    public class QueryWeeklyCollectTask : global::ProtoBuf.IExtensible
    {
        private int _StartTimestamp;
        /// <summary>
        /// With a default of 0, a zero value is left out on write and an absent field reads back as
        /// 0, so the two cases look the same after a round trip.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"StartTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int StartTimestamp
        {
            get { return _StartTimestamp; }
            set { _StartTimestamp = value; }
        }
        private int _TaskID;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"TaskID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TaskID
        {
            get { return _TaskID; }
            set { _TaskID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
