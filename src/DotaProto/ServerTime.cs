/*
 * Carries one required integer as a protobuf-net message, written as a varint at tag 1 even when
 * zero. Unrecognised fields are kept in an extension object.
 */
using System;
using ProtoBuf;

namespace DotaProto{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ServerTime")]
	public class ServerTime : global::ProtoBuf.IExtensible
	{
		private int _ServerTimestamp;
		/// <summary>
		/// Signed 32-bit value, and its unit is not fixed by this class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ServerTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ServerTimestamp
		{
			get { return _ServerTimestamp; }
			set { _ServerTimestamp = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
