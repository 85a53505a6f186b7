using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class WorldTests
{
	const string Rival = "float:20 float:0 float:10 int:602 short:1 short:12 short:2 string:\"Other\" int:0 short:0 int:0 int:1 int:2001 string:\"\" short:0 string:\"\" int:0 int:0";

	[Fact]
	public void SceneLoadsPlayersWhoMoveAndLeaveAndTheMoveRequestCarriesTheTarget()
	{
		Game.EnterGame("J05-scene");
		GameRoleInfoHandle roles = Game.Handle<GameRoleInfoHandle>();
		Assert.Equal("[00dfff]Hero[-]", Game.Text("Scene/Logic/Player/501Hero/HeadName(Clone)/name"));
		Assert.Equal("[00ff00]Rival[-]", Game.Text("Scene/Logic/Player/601Rival/HeadName(Clone)/name"));
		Game.Push("send 12 3 " + Rival);
		Game.Push("send 12 1 float:26 float:0 float:10 int:602", 3);
		Assert.Equal(new Vector3(26, 0, 10), roles.m_otherList[602].transform.position);
		roles.PlayerMove(new Vector3(4, 0, 3));
		Game.Run("wait 1");
		Assert.Equal("00-00-01-90-00-00-00-00-00-00-01-2C-00-00-00-01", Game.Sent(12, 1).Single());
		Assert.Equal(new Vector3(4, 0, 3), roles.PlayerMine.transform.position);
		Game.Push("send 12 4 int:602 int:1");
		Assert.False(roles.m_otherList.ContainsKey(602));
	}

	[Fact]
	public void SceneNpcComesFromTheTableAndTalksWhenThePlayerArrives()
	{
		Game.EnterGame("J05-scene");
		GameRoleInfoHandle roles = Game.Handle<GameRoleInfoHandle>();
		GameObject spot = new GameObject("Spot");   // an NPC spot of the editor's scene
		spot.transform.parent = Game.Find("Scene/Logic/Npc").transform;
		spot.transform.position = new Vector3(3, 0, 0);
		spot.AddComponent<SceneNpc>().m_npcId = 1001001;
		roles.StartCoroutine(roles.LoadNpc());
		Game.Run("wait 0.5");
		Assert.Equal("[ffe600]NPC 1001001[-]", Game.Text("Scene/Logic/Npc/Spot/1001001/HeadName(Clone)/name"));
		roles.PlayerMove(spot.transform.position, 1001001);
		Game.Run("wait 1");
		Assert.Contains("Hello from NPC 1001001.", Game.Text("ANCHOR/NpcPanel(Clone)/NpcText"));
	}

	[Fact]
	public void MapButtonSwitchesToTheNextSceneWhichLoads()
	{
		Game.EnterGame("J05-scene");
		Game.Run("send ANCHOR Main_MapBt_Event", "wait 0.2", "click ANCHOR/MapPanel(Clone)/WorldMap02Button", "wait 3");
		Assert.Equal("00-00-00-03", Game.Sent(12, 5).Single());
		Assert.Equal(2, Game.Sent(12, 2).Length);
		Assert.Equal(3, MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID);
		Assert.Equal("[00dfff]Hero[-]", Game.Text("Scene/Logic/Player/501Hero/HeadName(Clone)/name"));
	}
}
