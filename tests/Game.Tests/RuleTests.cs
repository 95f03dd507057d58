/*
 * Tests three message rules: socket frames carry an opcode and message and refuse bad input, event
 * dictionaries run the actions registered under a key, and item cells parse as semicolon-separated
 * "type,id,num" triples.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The rules the start and its messages rest on: the socket frames, the event dictionaries, item cells.
public class RuleTests
{
	[Fact]
	public void SocketFramesCarryTheOptCodeAndMessageAndRejectBadFrames()
	{
		DotaProto.EndlessScore sent = new DotaProto.EndlessScore { Score = 1200, Role = 2 };
		MemoryStream stream = new MemoryStream();
		byte[] frame = SocketDriver.Frame(OptCode.UpdateAndRequestEndlessScore_C2S, sent);
		stream.Write(frame, 0, frame.Length);
		// Only the first 10 bytes of a second frame are written, so after the full frame is read,
		// the truncated one makes ReadFrame return false rather than throw.
		stream.Write(frame, 0, 10);
		stream.Position = 0;

		OptCode code;
		byte[] body;
		Assert.True(SocketDriver.ReadFrame(stream, out code, out body));
		Assert.Equal(OptCode.UpdateAndRequestEndlessScore_C2S, code);
		DotaProto.EndlessScore read = (DotaProto.EndlessScore)SocketDriver.Parse(code, body);
		Assert.Equal(1200, read.Score);
		Assert.Equal(2, read.Role);
		Assert.False(SocketDriver.ReadFrame(stream, out code, out body));

		byte[] huge = { 0x7f, 0, 0, 0, 0, 0, 0, 2 };
		// A frame whose header holds these bytes must throw InvalidDataException, not be read.
		Assert.Throws<InvalidDataException>(() => SocketDriver.ReadFrame(new MemoryStream(huge), out code, out body));
		Assert.Null(SocketDriver.Parse(OptCode.NoOp, new byte[0]));
	}

	[Fact]
	public void EventDictionariesRunRemoveAndReplaceTheirActions()
	{
		List<string> calls = new List<string>();
		EventDictionary<int, bool> paid = EventDictionary<int, bool>.Create();
		Action<bool> first = b => calls.Add("first " + b);
		paid.RegistEvent(1, first);
		// The same action registered twice runs twice, so one Execute adds two calls.
		paid.RegistEvent(1, first);
		paid.Execute(1, true);
		Assert.Equal(2, calls.Count);
		paid.RemoveEvent(1, first);
		// Removing an action that is already removed does nothing, and the next Execute adds no
		// call.
		paid.RemoveEvent(1, first);
		paid.Execute(1, true);
		Assert.Equal(2, calls.Count);

		paid.RegistEventSingle(7, first);
		// The single registration replaces "first", so only "second False" is added; the second
		// ExecuteAndRemove then finds nothing, leaving the count at 3.
		paid.RegistEventSingle(7, b => calls.Add("second " + b));
		paid.ExecuteAndRemove(7, false);
		paid.ExecuteAndRemove(7, false);
		Assert.Equal("second False", calls[2]);
		Assert.Equal(3, calls.Count);

		EventDictionary<string, int, int> stats = EventDictionary<string, int, int>.Create();
		stats.RegistEvent("run", (a, b) => calls.Add((a + b).ToString()));
		stats.Execute("run", 3, 4);
		Assert.Equal("7", calls[3]);
	}

	[Fact]
	public void ItemCellsParseOrAreRefused()
	{
		BaseItem[] items = BaseItem.ParseBaseItem_Arr("Prop,402,5;RoleData,2,1");
		Assert.Equal(ItemType.RoleData, items[1].type);
		Assert.Equal(402, items[0].id);
		Assert.Equal(5, items[0].num);
		// A cell with two fields instead of three gives null.
		Assert.Null(BaseItem.Parse("Prop,402"));
		// One refused cell makes the whole array null.
		Assert.Null(BaseItem.ParseBaseItem_Arr("Prop,1,1;Coins,1,1"));
	}
}
