/*
 * Holds a calendar date and clock time as six separate required integers in a protobuf-net
 * message, at tags 1 to 6 from year down to seconds. Each is written even when zero. Nothing
 * checks ranges, so a month of 13 or a negative second serializes exactly as given.
 */
using System;
using ProtoBuf;
namespace DotaProto{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TimeConfig")]
	public class TimeConfig : global::ProtoBuf.IExtensible
	{
		private int _year;
		/// <summary>
		/// A new field must take tag 7 or above, because reusing tags 1 to 6 would misread existing
		/// payloads.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"year", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int year
		{
			get { return _year; }
			set { _year = value; }
		}
		private int _month;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"month", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int month
		{
			get { return _month; }
			set { _month = value; }
		}
		private int _day;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int day
		{
			get { return _day; }
			set { _day = value; }
		}
		private int _hour;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hour
		{
			get { return _hour; }
			set { _hour = value; }
		}
		private int _min;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int min
		{
			get { return _min; }
			set { _min = value; }
		}
		private int _sec;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"sec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sec
		{
			get { return _sec; }
			set { _sec = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Tags outside 1 to 6 found in a stream are kept here instead of being dropped, and are
		/// written out again on the next serialization.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
