using System;
using UnityEngine;
using Xunit;

// The stage map (R8), the AI battle (R7) and the bosses (R4), from Home's buttons.
public class MapBattleTests : IDisposable
{
	readonly GameServerStandIn server = GameServerStandIn.Start(SocketDriver.Port);

	public void Dispose()
	{
		server.Dispose();
	}

	static void Home()
	{
		Program.LoadLevel("loading");
		Program.RunUntilStarted();
	}

	[Fact]
	public void StageMapOpensAStageAndBuildsTheBridgeFromMaterials()
	{
		Home();
		Program.Run("click UIWindowMount/Hlw3_UIMainWindow/Stage");
		const string map = "UIWindowMount/Hlw3_StageSelectWindow/Map/";
		Assert.Contains(map + "Buttons/button20", Program.Screen());
		Program.Run("click " + map + "Buttons/button1");
		Assert.Contains(map + "Center/Start", Program.Screen());
		Assert.Equal(101, StageManager.Instance.prepareStageIndex);

		// A bridge piece takes its recipe's materials, then is saved and announced.
		int built = StageManager.Instance.BuildBridge;
		ComponentMgr mgr = ComponentMgr.Instance;
		foreach (ComponentMgr.ComponentType t in new[] { ComponentMgr.ComponentType.Wood, ComponentMgr.ComponentType.Iron, ComponentMgr.ComponentType.Stone, ComponentMgr.ComponentType.Rope })
			mgr.AddComponent(t, 60);
		int wood = mgr.woodNum;
		Program.Run("click " + map + "BuildBridge");
		Program.Run("frames 70");
		if (built < 11)
		{
			Assert.Equal(built + 1, StageManager.Instance.BuildBridge);
			Assert.Equal(wood - mgr.GetMixInfo(7, built + 1).listMixComponent[0].Count, mgr.woodNum);
			Assert.Contains("ForgeHint(Clone)/Text  Bridge piece " + (built + 1) + " of 11 built", Program.Screen());
		}
	}

}
