using UnityEngine;
using Xunit;

[Collection("engine")]
public class ChallengeTests
{
	const string Boss = "ANCHOR/MainPanel(Clone)/WorldBossTopRight/WorldBossCurrent(Clone)/", BossUp = Boss + "WorldBossCurrent_UpRight/";
	const string BossAdds = "ANCHOR/MainPanel(Clone)/M_TopLeft/WorldBossAdds(Clone)/";

	static void EnterWorldBoss()
	{
		Game.EnterGame("J27-worldboss");
		Game.Run("click ANCHOR/DayActionPanel(Clone)/EnterBt", "wait 4");
	}

	[Fact]
	public void WorldBossEnterShowsBossRankAndBuysBuff()
	{
		EnterWorldBoss();
		Assert.Equal("00-10-15-31", Game.Sent(26, 1)[0]);
		Assert.Equal("World Boss", Game.Text(BossUp + "BOSSName"));
		Assert.Equal("60.00%", Game.Text(BossUp + "WorldBossHpLabel"));
		Assert.Equal("1  Ann\n2  Bob\n", Game.Text(BossAdds + "WorldBossCurrent_Rank/WorldBossCurrentPlayinfo/pelyerInfo"));
		Assert.Equal("[-]0.60%[-]", Game.Text(BossAdds + "WorldBossCurrent_Rank/WorldBossCurrent_RankMy/MyValue"));
		Game.Run("click " + BossAdds + "WBNatrueUpButton", "send ANCHOR WorldBossNatureUpYes", "wait 1");
		Assert.Single(Game.Sent(26, 7));
		Assert.Equal("全属性+5%", Game.Text(BossAdds + "WorldBossAdd/WorldBossAdd_Label"));
		Assert.Equal("花费20钻石全属性+10%,是否购买？", Game.Text(BossAdds + "WorldBossAdd/BuffBuyInfo"));
		Game.Push("send 26 4 short:3 int:500 int:2000 int:0 int:10");
		Assert.Equal("本次活动排名第[ffe600]3", Game.Text(Boss + "WorldBossResult/title"));
		Assert.Equal("2000", Game.Text(Boss + "WorldBossResult/WorldResult_silOne/WorldResult_silValue1"));
		Assert.False(Game.Find(Boss + "WorldBossResult/WorldResult_silThree/WorldResult_silValue3").GetComponent<UILabel>().enabled);
	}

	[Fact]
	public void WorldBossRefusedBuffShowsTipsAndDoorAsksForBossBattle()
	{
		EnterWorldBoss();
		Game.Push("send 26 7 byte:2 byte:0");
		Assert.Equal("钻石不足", Game.Text("ANCHOR/LackTipPanel(Clone)/Label"));
		Game.Push("send 26 7 byte:3 byte:0");
		Assert.Equal("活动已结束", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		new GameObject("Door").AddComponent<IntoWorldBoss>().SendMessage("OnTriggerEnter", (object)null);
		Game.Run("wait 0.5");
		Assert.Equal("07-D2", Game.Sent(29, 1)[0]);
		Assert.Equal(BattleComeFormType.WORLDBOSS, Game.Handle<BattleHandle>().m_BattleComeFormType);
	}
}
