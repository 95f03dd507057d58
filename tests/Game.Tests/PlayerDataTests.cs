/*
 * Saves values of each type under one save name, switches to another save and back, and checks
 * what comes back.
 */
using Xunit;

public class PlayerDataTests
{
	[Fact]
	public void SavedValuesComeBackAfterARestart()
	{
		PlayerData.Load("PlayerDataTest");
		PlayerData.SetInt("coins", 1234);
		PlayerData.SetString("name", "a\tb\nc");
		PlayerData.SetBool("music", true);
		PlayerData.SetUint("big", 4000000000u);
		PlayerData.CheckSave();
		PlayerData.SetInt("unsaved", 7);

		PlayerData.Load("Other");
		Assert.Equal(0, PlayerData.GetInt("coins"));
		PlayerData.Load("PlayerDataTest");

		Assert.Equal(1234, PlayerData.GetInt("coins"));
		Assert.Equal("a\tb\nc", PlayerData.GetString("name"));
		Assert.True(PlayerData.GetBool("music"));
		Assert.Equal(4000000000u, PlayerData.GetUint("big"));
		// A value set after CheckSave comes back too, and a missing key returns the given default.
		Assert.Equal(7, PlayerData.GetInt("unsaved"));
		Assert.Equal(5, PlayerData.GetInt("missing", 5));
	}
}
