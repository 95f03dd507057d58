/*
 * Runs the config-loading coroutine to its end, then reads the pet table and system config it
 * filled.
 */
using System.Collections;
using Xunit;

public class ConfigTableTests
{
	[Fact]
	public void ConfigClassesAreFilledFromTheirShippedTables()
	{
		SetupMgr setup = new SetupMgr();
		IEnumerator loading = setup.StartLoadingConfigList_Coroutine();
		while (loading.MoveNext()) { }

		ConfigPet pets = setup.configList.configPet;
		Assert.Equal(2, pets.MaxLevelOfPet(2));
		Assert.Equal(15, pets.GetPetInfo(2, 2).ScoreBuffPercent);
		// Level 9, past pet 2's top level, still gives the same buff as level 2, while level 0
		// returns null.
		Assert.Equal(15, pets.GetPetInfo(2, 9).ScoreBuffPercent);
		Assert.Null(pets.GetPetInfo(2, 0));
		Assert.True(setup.configList.SysConfig.TrainingStageID > 0);
	}
}
