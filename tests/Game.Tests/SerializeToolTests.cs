/*
 * Checks that SerializeTool turns a dictionary into separator-joined text and parses it back, with
 * the default separators or given ones.
 */
using System.Collections.Generic;
using Xunit;

public class SerializeToolTests
{
	[Fact]
	public void DictionaryRoundTripsThroughItsStringForm()
	{
		var dict = new Dictionary<int, int> { { 1, 2 }, { 30, 40 } };
		string text = SerializeTool.DictToString(dict);
		Assert.Equal("1|+|2|-|30|+|40|-|", text);
		Assert.Equal(dict, SerializeTool.ParseToDict_i_i(text));
		Assert.Equal("b", SerializeTool.ParseToDict_s_s(SerializeTool.DictToString(new Dictionary<string, string> { { "a", "b" } }, ";", ","), ";", ",")["a"]);
		// An empty dictionary's text parses to null, not to an empty dictionary.
		Assert.Null(SerializeTool.ParseToDict_i_i(SerializeTool.DictToString(new Dictionary<int, int>())));
	}
}
