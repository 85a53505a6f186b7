/*
 * Covers the novice guide and many side features from a fresh start. Each test enters the game
 * with a job script, opens a window by event or click, pushes server answers and checks the
 * packets sent and the labels, sprites and objects that result. Within a test, each step relies on
 * what the step before it left on screen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class GuildTests
{
	const string Guide = "ANCHOR/NoviceGuidePanel(Clone)/";

	[Fact]
	public void GuideLeadsFromTheQuestBarToTheNpcAndThroughTheTaughtSteps()
	{
		Game.EnterGame("J41-guide");
		Assert.Equal("点击自动寻路", Game.Text(Guide + "NoviceGuidePanel_arrow/NoviceGuidePanel_label"));
		Game.Run("click " + Guide + "NoviceGuidePanel_rect", "wait 0.5");
		Assert.Null(Game.Find(Guide));
		Game.Push("send 30 0 short:1 int:100003 short:1 short:2 byte:0 byte:0 int:0 int:0 short:0");
		Game.Handle<UITask>().ClickMapNpc(1001002);
		Game.Run("wait 1");
		Assert.Equal("点击完成", Game.Text(Guide + "NoviceGuidePanel_arrow/NoviceGuidePanel_label"));
		// Completing sends 30/4; the server's 30/4 answer, run for two seconds, moves the guide on
		// to its bag steps, and the last click closes the guide.
		Game.Run("click " + Guide + "NoviceGuidePanel_rect", "wait 0.5");
		Assert.Equal("00-01-86-A3-00-01", Game.Sent(30, 4)[0]);
		Game.Push("send 30 4 byte:0 int:100003 short:1", 2);
		Assert.Equal("Open the bag", Game.Text(Guide + "NoviceGuidePanel_arrow/NoviceGuidePanel_label"));
		Game.Run("click " + Guide + "NoviceGuidePanel_rect", "wait 2");
		Assert.Equal("Close the bag", Game.Text(Guide + "NoviceGuidePanel_arrow/NoviceGuidePanel_label"));
		Game.Run("click " + Guide + "NoviceGuidePanel_rect", "wait 0.5");
		Assert.Null(Game.Find(Guide));
	}

	[Fact]
	public void BeginWindowShowsItsTabsAClaimGreysTheButtonAndTheLoginDayMovesOn()
	{
		const string Right = "ANCHOR/BeginPanel(Clone)/RightPanel/";
		Game.EnterGame("J41-guide");
		Game.Run("send ANCHOR SendGetBeginInfo", "wait 1");
		Assert.Equal("new_btn_rec1", Game.Find(Right + "FirstChargePanel/BtnReward").GetComponent<UISprite>().spriteName);
		Assert.Equal("1W", Game.Text(Right + "FirstChargePanel/ItemPanel/Item2"));
		Game.Run("click " + Right + "FirstChargePanel/BtnReward", "wait 1");
		Assert.Equal("", Game.Sent(40, 1)[0]);
		Assert.Equal("new_btn_rec2", Game.Find(Right + "FirstChargePanel/BtnReward").GetComponent<UISprite>().spriteName);
		Game.Run("click ANCHOR/BeginPanel(Clone)/LeftPanel/1TotalLoginBtn", "click " + Right + "TotalLoginPanel/InfoPanel1/Bg", "wait 1");
		Assert.Single(Game.Sent(40, 5));
		Assert.True(Game.Find(Right + "TotalLoginPanel/SpRewarded1").activeSelf);
		Assert.Equal("list_bg", Game.Find(Right + "TotalLoginPanel/InfoPanel2/Bg").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ActivationCodeIsAskedForWhenEmptyAndAWrongOneIsSaidSo()
	{
		const string Code = "ANCHOR/BeginPanel(Clone)/RightPanel/ActivitionCodePanel/";
		Game.EnterGame("J41-guide");
		Game.Run("send ANCHOR SendGetBeginInfo", "wait 1", "click ANCHOR/BeginPanel(Clone)/LeftPanel/4ActivitionCodeBtn",
			"click " + Code + "ActivationCodePanelOkButton", "wait 0.5");
		Assert.Equal("请您输入激活码", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Empty(Game.Sent(40, 7));
		Game.Run("type " + Code + "ActivationCodePanelLabel AB12", "click " + Code + "ActivationCodePanelOkButton", "wait 1");
		Assert.Equal("00-04-41-42-31-32", Game.Sent(40, 7)[0]);
		Assert.Equal("激活码错误，请重新输入", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Equal("", Game.Text(Code + "ActivationCodePanelLabel"));
	}

	[Fact]
	public void IdleFightStartsAddsUpTheRewardsAndStopsWhenAsked()
	{
		const string Play = "ANCHOR/MainPanel(Clone)/OnlinePanel(Clone)/OnlinePlay/";
		Game.EnterGame("J42-online");
		Game.Run("send ANCHOR OpenOnlineWindow", "wait 0.5", "click ANCHOR/MainPanel(Clone)/OnlinePanel(Clone)/OnLineList/OnlineCase0/RewItem/OnlineGoToButton", "wait 1");
		Assert.Equal("00-00", Game.Sent(41, 0)[0]);
		Transform head = Game.Handle<GameRoleInfoHandle>().PlayerMine.transform.Find("HeadName(Clone)/Online");
		Assert.Equal("普通惩奸中", head.Find("OnlineLabel").GetComponent<UILabel>().text);
		Assert.Equal("1000", Game.Text(Play + "OnlinePlayRew/OnlinePlayRewExp"));
		Assert.Equal("Potion", Game.Text(Play + "OnlinePlayRew/OnlineDrag/OnlineMove/OnlinePlayRewItem(Clone)"));
		Game.Push("send 41 1 byte:6 int:500 int:100 byte:0 int:0");
		Assert.Equal("1500", Game.Text(Play + "OnlinePlayRew/OnlinePlayRewExp"));
		Assert.Equal("6", Game.Text(Play + "OnlinePlayTitlePanel/OnlinePlayTitleCount"));
		// Stopping with the confirm sends the second 41/0, hides the head label and clears ifrun.
		Game.Run("click " + Play + "OnlinePlayButton", "send ANCHOR ChooseTipWindow_Yes", "wait 1");
		Assert.Equal("00-01", Game.Sent(41, 0)[1]);
		Assert.False(head.gameObject.activeSelf);
		Assert.False(Game.Handle<UIOnline>().ifrun);
	}

	[Fact]
	public void IdleFightIsRefusedOnAnActivityMap()
	{
		Game.EnterGame("J42-online");
		// The 12/5 push moves the role; three seconds later, the window is refused on that map
		// with a prompt and is not opened.
		Game.Push("send 12 5 short:0 float:5 float:0 float:5 int:19", 3);
		Game.Run("send ANCHOR OpenOnlineWindow", "wait 0.5");
		Assert.Equal("活动地图不能挂机", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		Assert.Null(Game.Find("ANCHOR/MainPanel(Clone)/OnlinePanel(Clone)"));
	}

	[Fact]
	public void SecretRowsShowTheirProgressAndOnlyAReachedOneIsClaimed()
	{
		const string Rows = "ANCHOR/SecretPanel(Clone)/SecretTaskPanel/";
		Game.EnterGame("J44-secret");
		Game.Run("send ANCHOR OpenSecretEvent", "wait 1");
		// Row 2 is complete at 3/3 and shows its claim mark. Clicking row 1 sends nothing, while
		// row 2 sends 43/1 and swaps the claim mark for the completed one.
		Assert.Equal("3/3", Game.Text(Rows + "2/planDes"));
		Assert.Equal("200", Game.Text(Rows + "2/rewardNum"));
		Assert.True(Game.Find(Rows + "2/get").activeSelf);
		Game.Run("click " + Rows + "1", "wait 0.5");
		Assert.Empty(Game.Sent(43, 1));
		Game.Run("click " + Rows + "2", "wait 1");
		Assert.Equal("00-02", Game.Sent(43, 1)[0]);
		Assert.True(Game.Find(Rows + "2/complete").activeSelf);
		Assert.False(Game.Find(Rows + "2").transform.Find("get").gameObject.activeSelf);
	}

	[Fact]
	public void LessonOpensAfterTheCostIsConfirmedShowsTheMirrorAndTheTimeAndEnds()
	{
		Game.EnterGame("J45-lesson");
		// The confirm shows the cost before anything is sent. Yes sends 44/0 once, and four
		// seconds later the count-down and the lesson's head line show.
		Game.Run("send ANCHOR SendOpenSchoolLessonHandle");
		Assert.Equal("开启养心课需要消耗资金：[ffe600]3000", Game.Text("ANCHOR/ChooseTipPanel(Clone)/ChooseTipPanel_Label"));
		Game.Run("send ANCHOR ChooseTipWindow_Yes", "wait 4");
		Assert.Single(Game.Sent(44, 0));
		Assert.StartsWith(" 倒计时：[ffe600]02:0", Game.Text("ANCHOR/MainPanel(Clone)/WorldBossTopRight/SchoolLessonTime(Clone)/surtime"));
		Assert.Equal("Lesson line 1", Game.Text("Scene/Logic/Player/role1001(Clone)/HeadName(Clone)/schoolLesson/Label"));
		Transform hero = Game.Handle<GameRoleInfoHandle>().PlayerMine.transform;
		Game.Push("send 44 3 short:2 int:77 int:501", 3.5f);
		// Assert.Single over the hero's children checks that the 44/3 push added exactly one
		// effect.
		Assert.Single(hero.Cast<Transform>(), t => t.name == "effect_16001(Clone)");
		Game.Push("send 44 4 byte:1", 0.5f);
		Assert.Equal("采集失败", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		// The 44/6 end removes the effect, the timer and the lesson's role object.
		Game.Push("send 44 6");
		Assert.Null(hero.Find("effect_16001(Clone)"));
		Assert.Null(Game.Find("ANCHOR/MainPanel(Clone)/WorldBossTopRight/SchoolLessonTime(Clone)"));
		Assert.Null(Game.Find("Scene/Logic/Player/role1001(Clone)"));
	}

	[Fact]
	public void LessonWithoutALessonHallSaysTheHallIsTooLow()
	{
		// With no job script, only the start script runs: the tip says the hall's level is too low
		// and no confirm is offered.
		Game.EnterGame();
		Game.Run("send ANCHOR SendOpenSchoolLessonHandle", "wait 0.5");
		Assert.Equal("养心殿等级不足，无法开启养心课", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Null(Game.Find("ANCHOR/ChooseTipPanel(Clone)"));
	}

	[Fact]
	public void JoiningASchoolOpensItsPanelWithInfoAndMembersAndAnEmptyOrRefusedRequestSaysWhy()
	{
		const string Main = "ANCHOR/SchoolMainPanel(Clone)/";
		Game.EnterGame("J46-school");
		// Creating a school with no name asks for 2 to 4 characters. Clicking list row 0 sends
		// 45/2 and closes the list.
		Game.Run("send ANCHOR OpenSchoolMainWindow", "wait 1", "send ANCHOR SchoolCreate_Event");
		Assert.Equal("请输入2-4个字的门派名称", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Equal("Blade", Game.Text("ANCHOR/SchoolListPanel(Clone)/ListPanel/Item1/Label0"));
		Game.Run("click ANCHOR/SchoolListPanel(Clone)/ListPanel/Item0", "wait 1");
		Assert.Equal("00-00-00-07", Game.Sent(45, 2)[0]);
		Assert.Null(Game.Find("ANCHOR/SchoolListPanel(Clone)"));
		Game.Run("send ANCHOR OpenSchoolMainWindow", "wait 1", "send ANCHOR SchoolMember_Event", "wait 1");
		// The reopened window shows 6 of 10 members. Donating with nothing typed asks for silver,
		// while 1000 typed sends 45/19 and the fund then shows 11000.
		Assert.Equal("6/10", Game.Text(Main + "Member"));
		Assert.Equal("Hero", Game.Text(Main + "ListPanel/Item1/Label0"));
		Game.Run("send ANCHOR SchoolDonate_Event");
		Assert.Equal("请输入捐赠的银两", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Game.Run("type " + Main + "DonateInput 1000", "send ANCHOR SchoolDonate_Event", "wait 1");
		Assert.Equal("00-00-03-E8", Game.Sent(45, 19)[0]);
		Assert.Equal("11000", Game.Text(Main + "Money"));
		// Building item 0 sends 45/20, and the refusal tip says the fund is short or the building
		// is cooling down.
		Game.Run("send ANCHOR SchoolBuilding_Event", "wait 0.1", "click " + Main + "ListPanel/Item0", "wait 1");
		Assert.Equal("00", Game.Sent(45, 20)[0]);
		Assert.Equal("门派资金不足或建筑冷却中", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
	}

	[Fact]
	public void GuildSkillsFightBossAndWorshipShowTheirAnswers()
	{
		Game.EnterGame("J46-school");
		// Skill up sends 21/9 and shows level 2. The boss shows 8000 of 10000 hp in its window and
		// 7000 on the HUD once entered.
		Game.Run("send ANCHOR OpenGuildSkillWindow", "wait 1", "click ANCHOR/GuildSkillPanel(Clone)/SkillPanel/GuildSkill0/UpBtn", "wait 1");
		Assert.Equal("00-00-00-01", Game.Sent(21, 9)[0]);
		Assert.Equal("2级", Game.Text("ANCHOR/GuildSkillPanel(Clone)/SkillPanel/GuildSkill0/Level"));
		Game.Run("send ANCHOR OpenSchoolFightWindow", "wait 1");
		Assert.Equal("对战中", Game.Text("ANCHOR/SchoolFightPanel(Clone)/FightPanel/Item0/Label2"));
		Game.Run("send ANCHOR OpenGuildBossWindow", "wait 1");
		Assert.Equal("8000/10000", Game.Text("ANCHOR/GuildBossPanel(Clone)/Hp"));
		Game.Run("send ANCHOR GuildBossEnter_Event", "wait 1");
		Assert.Equal("7000/10000", Game.Text("ANCHOR/MainPanel(Clone)/GuildBossHud(Clone)/Hp"));
		Game.Run("send ANCHOR OpenGuildWorshipWindow", "wait 1", "send ANCHOR WorshipStart_Event", "wait 1");
		Assert.True(Game.Find("ANCHOR/WorshipPanel(Clone)/RewardPanel/Reward2/Select").activeSelf);
		// After the claim, a second worship start is refused with the used-up tip: 45/28 and 45/27
		// are each sent only once, and the count reads 1/1.
		Game.Run("click ANCHOR/WorshipPanel(Clone)/GetBtn", "wait 1.6", "send ANCHOR WorshipStart_Event");
		Assert.Single(Game.Sent(45, 28));
		Assert.Equal("1/1", Game.Text("ANCHOR/WorshipPanel(Clone)/Count"));
		Assert.Equal("今日祭拜次数已用完", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Single(Game.Sent(45, 27));
	}

	[Fact]
	public void GuildBossMonsterAskedForItsBattleWhenThePlayerComesNear()
	{
		Game.EnterGame("J46-school");
		GameObject player = Game.Handle<GameRoleInfoHandle>().PlayerMine;
		GameObject boss = new GameObject("GuildBoss");
		boss.transform.parent = player.transform.parent;
		boss.transform.localPosition = player.transform.localPosition;
		// A MonsterAI with id 1058001 is placed on the player's spot under the same parent. Within
		// 1.5 s, the client asks for its battle under 20/11 and the static battle state is on.
		boss.AddComponent<MonsterAI>().MonsterId = 1058001;
		Game.Run("wait 1.5");
		Assert.Equal("00-10-24-D1", Game.Sent(20, 11)[0]);
		Assert.True(BattleHandle.m_bBattleState);
	}

	[Fact]
	public void HeroRoadIsBoughtAfterTheConfirmAndItsLevelsAreClaimedAsTheyOpen()
	{
		const string Road = "ANCHOR/BeginPanel(Clone)/RightPanel/HeroRoadPanel/";
		Game.EnterGame("J47-heroroad");
		Game.Run("send ANCHOR SendGetBeginInfo", "wait 1", "click ANCHOR/BeginPanel(Clone)/LeftPanel/2HeroRoadBtn");
		Assert.Equal("领取奖励", Game.Text(Road + "InfoPanel/HeroRoadItem0/Btn/Label"));
		Assert.Equal("达到[ffe600]20[-]即可领取[ffe600]200钻石[-]", Game.Text(Road + "InfoPanel/HeroRoadItem1/LabelDetail"));
		// The 48/1 failure push shows the diamonds tip, and the buy button keeps its old sprite.
		// After the wait, the click asks to confirm 1000 diamonds.
		Game.Push("send 48 1 byte:1", 0.5f);
		Assert.Equal("钻石不足", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.NotEqual("btn_02", Game.Find(Road + "Btn/Sprite").GetComponent<UISprite>().spriteName);
		Game.Run("wait 1.5", "click " + Road + "Btn");
		Assert.Equal("购买需要1000钻石，是否购买？", Game.Text("ANCHOR/ChooseTipPanel2(Clone)/ChooseTipPanel_Label"));
		Game.Run("send ANCHOR ChooseTipWindow_Yes", "wait 1");
		// Confirming sends 48/1 once and sets the button to btn_02. Claiming the first level then
		// sends 48/2, and the 48/3 push opens the next level's claim.
		Assert.Single(Game.Sent(48, 1));
		Assert.Equal("btn_02", Game.Find(Road + "Btn/Sprite").GetComponent<UISprite>().spriteName);
		Game.Run("click " + Road + "InfoPanel/HeroRoadItem0/Btn", "wait 1");
		Assert.Equal("00-0A", Game.Sent(48, 2)[0]);
		Assert.Equal("已领取", Game.Text(Road + "InfoPanel/HeroRoadItem0/Btn/Label"));
		Game.Push("send 48 3 short:20 byte:1");
		Assert.Equal("领取奖励", Game.Text(Road + "InfoPanel/HeroRoadItem1/Btn/Label"));
	}

	[Fact]
	public void GiftButtonBlinksOnALaunchGiftNoticeAndStopsWhenNoGiftIsLeft()
	{
		Game.EnterGame("J47-heroroad");
		UISprite gift = Game.Find("ANCHOR/MainPanel(Clone)/M_TopRight/MainPanel_Top_btn_5").GetComponent<UISprite>();
		// Samples the gift sprite 15 times, 0.02 s apart, and counts the distinct names: 2 means
		// it blinks, 1 that it holds still.
		Func<int> looks = () => Enumerable.Range(0, 15).Select(i => { Game.Run("wait 0.02"); return gift.spriteName; }).Distinct().Count();
		// The 40/6 notice starts the blink, and the begin info then stops it on act_icn_01.
		Game.Push("send 40 6");
		Assert.Equal(2, looks());
		Game.Run("send ANCHOR SendGetBeginInfo", "wait 1");
		Assert.Equal(1, looks());
		Assert.Equal("act_icn_01", gift.spriteName);
	}

	[Fact]
	public void GoldHouseShowsItsCountsAUseSpendsTheLastOneAndTheLimitIsSaid()
	{
		const string Change = "ANCHOR/HuangjinwuPanel(Clone)/HuangjinwuPanelChange/";
		Game.EnterGame("J48-goldhouse");
		Game.Run("send ANCHOR OpenHuangjinwuWindow", "wait 1");
		// Opening sends 33/20. OK then sends 33/21 once, updates the count, cost and gold, and
		// sets the button to btn_02.
		Assert.Equal("00-00-01-F5", Game.Sent(33, 20)[0]);
		Assert.Equal("1", Game.Text(Change + "writecantNum"));
		Assert.Equal("30000", Game.Text(Change + "writeaccessNum"));
		Game.Run("click ANCHOR/HuangjinwuPanel(Clone)/HuangjinwuPanel/OKButton", "wait 1");
		Assert.Single(Game.Sent(33, 21));
		Assert.Equal("2", Game.Text(Change + "writecantNum"));
		Assert.Equal("40", Game.Text(Change + "writeconsumptionNum"));
		Assert.Equal("80", Game.Text(Change + "allGold"));
		Assert.Equal("btn_02", Game.Find("ANCHOR/HuangjinwuPanel(Clone)/HuangjinwuPanel/OKButton/Background").GetComponent<UISprite>().spriteName);
		Game.Run("wait 1");
		// The later 33/21 answer brings the limit tip and leaves the count at 2.
		Game.Push("send 33 21 short:1 short:0 short:0 short:0 int:0", 0.5f);
		Assert.Equal("已达到使用次数上限", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Equal("2", Game.Text(Change + "writecantNum"));
	}
}
