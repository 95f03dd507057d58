/*
 * Shared protobuf-net types: wire data formats, extension hooks, implicit field modes, length
 * prefix styles, and time span scales.
 */
using System.IO;

namespace ProtoBuf
{
	public enum DataFormat
	{
		Default = 0,
		ZigZag = 1,
		TwosComplement = 2,
		FixedSize = 3,
		Group = 4
	}

	public interface IExtensible
	{
		IExtension GetExtensionObject(bool createIfMissing);
	}

	/// <summary>
	/// BeginAppend and EndAppend bracket a write, and BeginQuery and EndQuery bracket a read. Each
	/// Begin hands out a Stream that the matching End takes back, and EndAppend also gets a commit
	/// flag.
	/// </summary>
	public interface IExtension
	{
		Stream BeginAppend();

		void EndAppend(Stream stream, bool commit);

		Stream BeginQuery();

		void EndQuery(Stream stream);

		int GetLength();
	}

	public enum ImplicitFields
	{
		None = 0,
		AllPublic = 1,
		AllFields = 2
	}

	public enum PrefixStyle
	{
		None = 0,
		Base128 = 1,
		Fixed32 = 2,
		Fixed32BigEndian = 3
	}

	internal enum TimeSpanScale
	{
		Days = 0,
		Hours = 1,
		Minutes = 2,
		Seconds = 3,
		Milliseconds = 4,
		Ticks = 5,
		MinMax = 15
	}
}
