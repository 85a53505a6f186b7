using UnityEngine;
using Xunit;

// Battle, skills, partners, the black and white arena and the JiangHu challenge, run from the start against the server stand-in.
[Collection("engine")]
public class BattleTests
{
	const string Panel = "ANCHOR/BattlePanel(Clone)/";

	// The battle map's stage as its scene carries it (the stand-in's scenes are blank): the manager, both fighters and their moves.
	static BattleManager Stage()
	{
		BattleManager m = new GameObject("Battle").AddComponent<BattleManager>();
		m.LeftPlayer = new GameObject("Left").AddComponent<BattleRole>();
		m.RightPlayer = new GameObject("Right").AddComponent<BattleRole>();
		m.LeftPartner = new GameObject("LeftPartner").AddComponent<BattleRole>();
		m.RightPartner = new GameObject("RightPartner").AddComponent<BattleRole>();
		m.LeftPlayerMove = Move<BattlePlayerMove>(); m.RightPlayerMove = Move<BattlePlayerMove>();
		m.LeftPartnerMove = Move<BattlePartnerMove>(); m.RightPartnerMove = Move<BattlePartnerMove>();
		m.LeftPartnerLowMove = Move<BattlePartnerLowMove>(); m.RightPartnerLowMove = Move<BattlePartnerLowMove>();
		return m;
	}

	static T Move<T>() where T : Component
	{
		GameObject g = new GameObject(typeof(T).Name);
		g.AddComponent<Animation>();
		return g.AddComponent<T>();
	}

	[Fact]
	public void RaidBattleFromRequestToRewardsAndBackToTown()
	{
		Game.EnterGame("J22-battle");
		Game.Handle<BattleHandle>().m_BattleComeFormType = BattleComeFormType.Monster;
		BattleHandle.m_targetId = 2001;
		Stage();
		Game.Run("wait 3");
		Assert.Equal("00-00-07-D1", Game.Sent(20, 9)[0]);
		Game.Run("dump ANCHOR/BattlePanel(Clone)", "wait 6", "dump ANCHOR");
	}
}
