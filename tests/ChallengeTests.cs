/*
 * Tests that drive the client through the world boss, raid, elite and normal instance, hook
 * reward, HuaShan arena and knife mini-game features. Each test starts a fresh program with
 * Game.EnterGame, where a job script name adds that feature's server lines. It acts through
 * Game.Run clicks and UI messages, and pushes server packets with Game.Push. It then checks label
 * text, object state and the hex payloads the client sent under a main and sub command, read back
 * with Game.Sent. The small Open/Enter helpers share each feature's entry steps.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Joins the collection whose definition turns off parallel runs, because every Game.EnterGame
/// resets static fields and restarts the in-process server on fixed ports.
/// </summary>
[Collection("engine")]
public class ChallengeTests
{
	/// <summary>
	/// Path prefixes starting with ANCHOR, which Game.Run and Game.Find replace with the UI camera
	/// anchor path before lookup.
	/// </summary>
	const string Boss = "ANCHOR/MainPanel(Clone)/WorldBossTopRight/WorldBossCurrent(Clone)/", BossUp = Boss + "WorldBossCurrent_UpRight/";
	const string BossAdds = "ANCHOR/MainPanel(Clone)/M_TopLeft/WorldBossAdds(Clone)/";

	/// <summary>
	/// Enters the game with the J27-worldboss lines and clicks Enter on the daily action panel;
	/// every world boss test reads the boss panel only after the 4-second wait.
	/// </summary>
	static void EnterWorldBoss()
	{
		Game.EnterGame("J27-worldboss");
		Game.Run("click ANCHOR/DayActionPanel(Clone)/EnterBt", "wait 4");
	}

	[Fact]
	public void WorldBossEnterShowsBossRankAndBuysBuff()
	{
		EnterWorldBoss();
		// Index 0 is the first payload the client sent under main 26, sub 1; Sent throws if
		// nothing was sent, so a missing request fails here.
		Assert.Equal("00-10-15-31", Game.Sent(26, 1)[0]);
		Assert.Equal("World Boss", Game.Text(BossUp + "BOSSName"));
		Assert.Equal("60.00%", Game.Text(BossUp + "WorldBossHpLabel"));
		Assert.Equal("1  Ann\n2  Bob\n", Game.Text(BossAdds + "WorldBossCurrent_Rank/WorldBossCurrentPlayinfo/pelyerInfo"));
		Assert.Equal("[-]0.60%[-]", Game.Text(BossAdds + "WorldBossCurrent_Rank/WorldBossCurrent_RankMy/MyValue"));
		// The buff button only asks for confirmation; the WorldBossNatureUpYes message accepts it,
		// and exactly one request under 26/7 must follow.
		Game.Run("click " + BossAdds + "WBNatrueUpButton", "send ANCHOR WorldBossNatureUpYes", "wait 1");
		Assert.Single(Game.Sent(26, 7));
		Assert.Equal("全属性+5%", Game.Text(BossAdds + "WorldBossAdd/WorldBossAdd_Label"));
		Assert.Equal("花费20钻石全属性+10%,是否购买？", Game.Text(BossAdds + "WorldBossAdd/BuffBuyInfo"));
		// The pushed fields surface in the result panel: short 3 becomes the rank in the title and
		// int 2000 the first silver value.
		Game.Push("send 26 4 short:3 int:500 int:2000 int:0 int:10");
		Assert.Equal("本次活动排名第[ffe600]3", Game.Text(Boss + "WorldBossResult/title"));
		Assert.Equal("2000", Game.Text(Boss + "WorldBossResult/WorldResult_silOne/WorldResult_silValue1"));
		// The third value label is expected to stay in the hierarchy but disabled, so the test
		// reads the UILabel's enabled flag rather than its text.
		Assert.False(Game.Find(Boss + "WorldBossResult/WorldResult_silThree/WorldResult_silValue3").GetComponent<UILabel>().enabled);
	}

	[Fact]
	public void WorldBossRefusedBuffShowsTipsAndDoorAsksForBossBattle()
	{
		EnterWorldBoss();
		// Two refusals of the buff reply under 26/7 differ by their first byte: 2 shows the
		// lack-of-diamonds panel, 3 the floating "event over" tip.
		Game.Push("send 26 7 byte:2 byte:0");
		Assert.Equal("钻石不足", Game.Text("ANCHOR/LackTipPanel(Clone)/Label"));
		Game.Push("send 26 7 byte:3 byte:0");
		Assert.Equal("活动已结束", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		// A bare Door object with IntoWorldBoss gets OnTriggerEnter with a null argument, so the
		// trigger fires without any collider.
		new GameObject("Door").AddComponent<IntoWorldBoss>().SendMessage("OnTriggerEnter", null);
		Game.Run("wait 0.5");
		// The door asks for a battle under 29/1 and marks the battle handler's origin as the world
		// boss.
		Assert.Equal("07-D2", Game.Sent(29, 1)[0]);
		Assert.Equal(BattleComeFormType.WORLDBOSS, Game.Handle<BattleHandle>().m_BattleComeFormType);
	}

	const string Raid = "ANCHOR/RaidPanel(Clone)/";

	/// <summary>
	/// Enters with the J28-raid lines and opens the raid window through its UI message.
	/// </summary>
	static void OpenRaids()
	{
		Game.EnterGame("J28-raid");
		Game.Run("send ANCHOR OpenRaidWindow", "wait 1");
	}

	[Fact]
	public void RaidWindowRefusesLowLevelEntersRaidAndShowsAccount()
	{
		OpenRaids();
		Assert.Equal("[e0be61]Wolf Den", Game.Text(Raid + "Main/CheckButton_Raid/Raid24/Name"));
		Assert.Equal("icon_40101", Game.Find(Raid + "Main/Item4").GetComponent<UISprite>().spriteName);
		Assert.Equal("2", Game.Text(Raid + "Normal/residue_value"));
		// Raid26 is above the player's level: the floating tip appears and nothing is sent under
		// 29/1.
		Game.Run("click " + Raid + "Main/CheckButton_Raid/Raid26", "send ANCHOR EnterRaid_Event", "wait 0.3");
		Assert.Equal("等级不足无法进入副本", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Empty(Game.Sent(29, 1));
		// Raid24 is allowed; the 4-second wait covers entering the raid before the boss head panel
		// is read.
		Game.Run("click " + Raid + "Main/CheckButton_Raid/Raid24", "send ANCHOR EnterRaid_Event", "wait 4");
		Assert.Equal("00-18", Game.Sent(29, 1)[0]);
		const string Head = "ANCHOR/MainPanel(Clone)/WorldBossTopRight/BossHeadPanel(Clone)/";
		Assert.Equal("Wolf King", Game.Text(Head + "BOSSName"));
		// The fill amount is compared to 3 decimal places, since float arithmetic need not give
		// exactly 0.4.
		Assert.Equal(0.4f, Game.Find(Head + "Current_BloodValue2").GetComponent<UIFilledSprite>().fillAmount, 3);
		// The 2.5-second wait after the pushed 29/6 result gives the account panel time to appear
		// before its experience label is read.
		Game.Push("send 29 6 byte:1 int:24 byte:1", 2.5f);
		Assert.Equal("1200", Game.Text("ANCHOR/AccountPanel(Clone)/Exp/value"));
		// Picking Item1 in the account panel sends 29/7 with payload 01 and labels the slot with
		// the item's name.
		Game.Run("click ANCHOR/AccountPanel(Clone)/Select/Item1", "wait 2");
		Assert.Equal("01", Game.Sent(29, 7)[0]);
		Assert.Equal("Potion", Game.Text("ANCHOR/AccountPanel(Clone)/Select/Item1/Label"));
	}

	[Fact]
	public void RaidTeamShowsMembersKicksLocksInvitesAndLeaderStartsAndAnInvitationIsJoined()
	{
		OpenRaids();
		// Switches to the hard tab before creating the team; the create request goes out under
		// 28/0.
		Game.Run("send ANCHOR ClickHardButton", "send ANCHOR CreateTeam_Event", "wait 1");
		Assert.Equal("00-00-00-19", Game.Sent(28, 0)[0]);
		Assert.Equal("Bob", Game.Text(Raid + "Team/Role2/Name"));
		Assert.True(Game.Find(Raid + "Team/Role2/KickButton").activeSelf);
		Assert.True(Game.Find(Raid + "Team/Role4/LockIcon").activeSelf);
		Assert.True(Game.Find(Raid + "Team/StartButton").GetComponent<BoxCollider>().enabled);
		// Kicks Role2, locks Role3 and clicks Role4's lock icon; each action sends its own sub
		// command, 4, 8 and 9.
		Game.Run("click " + Raid + "Team/Role2/KickButton", "click " + Raid + "Team/Role3/LockButton", "click " + Raid + "Team/Role4/LockIcon", "wait 0.5");
		// The three payloads are compared as one array, so a mismatch shows all three at once.
		Assert.Equal(new[] { "00-00-01-F6", "03", "04" }, new[] { Game.Sent(28, 4)[0], Game.Sent(28, 8)[0], Game.Sent(28, 9)[0] });
		Game.Run("send ANCHOR FriendInviteRequest", "wait 1", "click " + Raid + "Invite/FriendList/FriendPrefab1", "wait 1");
		Assert.Equal("00-00-01-F8", Game.Sent(28, 2)[0]);	// Dee, the list's second row
		Game.Run("send ANCHOR TeamEnter_Event", "wait 0.5");
		Assert.Equal("00-19", Game.Sent(29, 1)[0]);
		// Accepting a received invitation through the join panel's yes button sends 28/3.
		Game.Run("send ANCHOR ClickInviteObj", "click ANCHOR/JoinPanel(Clone)/ChooseTipPanel_yes_btn", "wait 0.5");
		Assert.Equal("00-00-00-08-01", Game.Sent(28, 3)[0]);
	}

	[Fact]
	public void LowLevelRaidRefusedAndInstancesAskStaminaThenFight()
	{
		// No job script, so only the start script runs and the player stays below the raid level;
		// the window refuses with the level tip.
		Game.EnterGame();
		Game.Run("send ANCHOR OpenRaidWindow", "wait 0.3");
		Assert.Equal("35级才能开启副本！", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Game.Run("send ANCHOR OpenEliteInstanceUI", "wait 0.3");
		const string Elite = "ANCHOR/EliteInstancePanel(Clone)/", Slot = Elite + "SelectMove/SelectMovePanel/PanelFrame0/GameObject/";
		Assert.Equal("Monster 9901", Game.Text(Slot + "1/Label"));
		Assert.True(Game.Find(Slot + "2/Lock").activeSelf);
		Game.Run("click " + Slot + "1/Icon", "wait 0.2");
		// The first click on slot 1 has too little stamina and shows the buy prompt instead of the
		// monster details.
		Assert.Equal("体力不足,花费40钻石购买", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		// After the pushed 15/7 raises stamina to 60 of 120, the same click opens the monster
		// details with its recommended power.
		Game.Push("send 15 7 short:1 short:12 int:60");
		Assert.Equal("60/120", Game.Text(Elite + "TiLiLabel"));
		Game.Run("click " + Slot + "1/Icon", "wait 0.2");
		Assert.Equal("推荐战力：500", Game.Text(Elite + "EliteMonster/FightLabel"));
		Game.Run("click " + Elite + "EliteMonster/FightBtn", "wait 0.3");
		Assert.Equal("00-00-26-AD", Game.Sent(29, 11)[0]);
		// Adding ChangeScene first and sending the trigger only after the 1.2-second wait is the
		// order the test relies on before the instance list opens.
		GameObject portal = new GameObject("Portal");
		portal.AddComponent<ChangeScene>();
		Game.Run("wait 1.2");
		portal.SendMessage("OnTriggerEnter", null);
		Assert.Equal("Monster 2001", Game.Text("ANCHOR/InstanceSelectPanel(Clone)/SelectMove/SelectMovePanel/PanelFrame0/GameObject/1/Label"));
		Game.Run("click ANCHOR/InstanceSelectPanel(Clone)/SelectMove/SelectMovePanel/PanelFrame0/GameObject/1/Icon", "wait 0.3");
		// Index 1 because the elite fight already sent the first 29/11 payload.
		Assert.Equal("00-00-07-D1", Game.Sent(29, 11)[1]);
	}

	const string Hook = "ANCHOR/HookPanel(Clone)/";

	[Fact]
	public void HookRewardRollsDiceThenTakesRewardAndCloses()
	{
		Game.EnterGame("J29-hook");
		Game.Run("send ANCHOR OpenHookWindow", "wait 0.3");
		Assert.Equal("经验 [ffe600]5000", Game.Text(Hook + "HookPanel_Variable/Exp"));
		Assert.Equal("魔素 [ffe600]300", Game.Text(Hook + "HookPanel_Variable/Culture"));
		// Taking the reward sends 13/12 at once, but 13/13 only after a further 2.5 seconds; then
		// the hook panel is gone.
		Game.Run("click " + Hook + "HookPanel_Button/HookPanel_GetRewardButton", "wait 1");
		Assert.Single(Game.Sent(13, 12));
		Assert.Empty(Game.Sent(13, 13));
		Game.Run("wait 2.5");
		Assert.Single(Game.Sent(13, 13));
		Assert.Null(Game.Find("ANCHOR/HookPanel(Clone)"));
	}

	[Fact]
	public void HookRewardWithoutVipLeadsToTopUp()
	{
		// Without a job script and after the pushed 13/11, the player lacks VIP: the panel prompts
		// for VIP, and taking the reward opens the payment choice without sending 13/12.
		Game.EnterGame();
		Game.Push("send 13 11 int:800 int:20");
		Game.Run("send ANCHOR OpenHookWindow", "wait 0.3");
		Assert.Equal("成为VIP可以领取多倍奖励", Game.Text(Hook + "HookPanel_Variable/Reward_Prompt"));
		Game.Run("click " + Hook + "HookPanel_Button/HookPanel_GetRewardButton", "wait 0.5");
		Assert.NotNull(Game.Find("ANCHOR/ChosePayPanel(Clone)"));
		Assert.Empty(Game.Sent(13, 12));
	}

	const string HuaShan = "ANCHOR/HuaShanPanel(Clone)/";

	/// <summary>
	/// Enters with the J30-huashan lines and reaches the arena through the daily window's Day11
	/// entry.
	/// </summary>
	static void OpenHuaShan()
	{
		Game.EnterGame("J30-huashan");   // entered from the daily window
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/DailyOn11", "wait 0.5", "click ANCHOR/DayPanel(Clone)/DayList/Day11/EnterBt", "wait 1");
	}

	[Fact]
	public void HuaShanShowsRanksTakesRewardAndChallengesInArena()
	{
		OpenHuaShan();
		Assert.Equal("Ann[eff600]LV.45", Game.Text(HuaShan + "HuaSHanRank/Rank1/RankName"));
		Assert.Equal("当前排名[eff000] 120", Game.Text(HuaShan + "HuaShanBg/HuaSHanMyRank"));
		Assert.Equal("[ffffff]你挑战[eff600]Cid ，[32b432]你战胜了! [ffffff]排名升至 120\n[ffffff][eff600]Dan[ffffff]挑战你，[ff3232]你战败了! [ffffff]排名降至 125\n", Game.Text(HuaShan + "HuaShanPanel_Label_record"));
		Assert.Equal("排名[ffe600]150[ffffff]的奖励", Game.Text(HuaShan + "RewLogo/RewRank"));
		// Taking the rank reward switches the reward box sprite to box_03.
		Game.Run("send ANCHOR HuaShanPanel_GetRewardHandler", "wait 0.5");
		Assert.Equal("box_03", Game.Find(HuaShan + "RewLogo/rewBox").GetComponent<UISprite>().spriteName);
		// Challenging Rank1 sends 59/13, then asks for a battle under 29/1 with the arena as its
		// origin.
		Game.Run("click " + HuaShan + "HuaSHanRank/Rank1/button", "wait 0.5");
		Assert.Equal("00-64", Game.Sent(59, 13)[0]);
		Assert.Equal("00-05", Game.Sent(29, 1)[0]);
		Assert.Equal(BattleComeFormType.HUASHANLUNJIAN, Game.Handle<BattleHandle>().m_BattleComeFormType);
	}

	[Fact]
	public void HuaShanRefusesBuyingWithoutVipAndChallengeWithoutTries()
	{
		OpenHuaShan();
		// Buying tries without VIP only shows the VIP prompt.
		Game.Run("send ANCHOR HuaShanPanel_AddTImeHandler");
		Assert.Equal("提升VIP等级获得\n更多次数", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		// The pushed 59/7 sets the remaining tries to 0, so the Rank2 challenge is refused with a
		// prompt and sends nothing under 59/13.
		Game.Push("send 59 7 short:0 short:0");
		Assert.Equal("剩余挑战次数:[ffe000] 0", Game.Text(HuaShan + "HuaShanPanel_Label_Surplus"));
		Game.Run("click " + HuaShan + "HuaSHanRank/Rank2/button", "wait 0.3");
		Assert.Equal("挑战剩余次数为 0", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		Assert.Empty(Game.Sent(59, 13));
	}

	const string Knife = "ANCHOR/KnifePanel(Clone)/";

	/// <summary>
	/// Enters with the J31-knife lines; entering sends one 38/1 request.
	/// </summary>
	static void OpenKnife()
	{
		Game.EnterGame("J31-knife");
		Game.Run("click ANCHOR/DayActionPanel(Clone)/EnterBt", "wait 1");
	}

	[Fact]
	public void KnifeGamePlaysThrowsSavesAndGivesRewards()
	{
		OpenKnife();
		Assert.Single(Game.Sent(38, 1));
		Assert.Equal("2", Game.Text(Knife + "KnifeAddNm"));
		// Starting uses one play (counter 2 to 1), and one launch leaves 19 knives.
		Game.Run("send ANCHOR StartKnife_Request", "wait 1.5", "send ANCHOR KnifeStartLaunchButton_Event");
		Assert.Equal("1", Game.Text(Knife + "KnifeAddNm"));
		Assert.Equal("19", Game.Text(Knife + "BottomPanel/KnifeStartLaunchButton/KnifeNum"));
		Assert.NotEqual("", Game.Find(Knife + "KnifeHeadList/HeadInfo0/Head").GetComponent<UISprite>().spriteName);
		Game.Run("wait 3");
		// Takes the last 38/5 payload, because more than one may have been sent during the
		// 3-second wait.
		Assert.StartsWith("00-13-", Game.Sent(38, 5)[Game.Sent(38, 5).Length - 1]);
		Assert.True(Game.Find(Knife + "KnifeReceiveReward").activeSelf);
		Game.Run("send ANCHOR ReceiveKnife_Request", "wait 1.5");
		Assert.Single(Game.Sent(38, 3));
		// After receiving the reward, the reward panel is destroyed, not just hidden, and the
		// start panel shows again.
		Assert.Null(Game.Find(Knife + "KnifeReceiveReward"));
		Assert.True(Game.Find(Knife + "KnifeStartGame").activeSelf);
		// A rank list with the experience board first and a longer silver board second.
		Game.Push("send 38 6 byte:2 short:1 string:Ann short:5 int:70 byte:1 short:2 string:Ben short:6 int:900 string:Cy short:4 int:800", 0.5f);
		// The rank panel is shown only after the pushed list has been handled during the push's
		// 0.5-second wait.
		Game.Run("send ANCHOR ShowKnifeRank");
		Assert.Equal("Cy", Game.Text(Knife + "KnifeRankPanel/sliver2/name"));
		Assert.Equal("Ann", Game.Text(Knife + "KnifeRankPanel/exp1/name"));
	}

	[Fact]
	public void KnifeHitKillsMonsterForRewardAndRefusalsShowTips()
	{
		OpenKnife();
		Game.Run("send ANCHOR StartKnife_Request", "wait 1.5");
		// Replaces static monster 0 with a 1-HP monster, so a single hit kills it and pays its
		// reward.
		UIDailyKnifeHandle.m_mInitMonster[0] = new MonsterProperties { nHP = 1, nCurHp = 1, nRewardsNum = 8 };
		// Sends the knife object's trigger with the first head's collider, as if the knife hit
		// that monster.
		Game.Find(Knife + "Knife").SendMessage("OnTriggerEnter", Game.Find(Knife + "KnifeHeadList/HeadInfo0").GetComponent<BoxCollider>());
		Assert.Equal("800", Game.Text(Knife + "BottomPanel/KnifeSilver"));
		Assert.Equal("1", Game.Text(Knife + "BottomPanel/KnifeWarrant"));
		// Adding plays needs VIP5, so only the floating tip appears.
		Game.Run("send ANCHOR AddCountKnife_Request");
		Assert.Equal("VIP5才能增加次数", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Game.Run("wait 1.6");
		// A 38/3 reply with these fields reports a full bag through the floating tip.
		Game.Push("send 38 3 short:2 short:1", 0.5f);
		Assert.Equal("[ff0000]背包空间不足[-]", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
	}
}
