/*
 * Drives whole play-throughs of the quest and activity windows through the Game helper and checks
 * what they show and send. Each test enters the game with a named setup, then mixes scripted steps
 * (click a scene path, send a message to an object, wait some seconds) with pushed server messages
 * written as two numbers followed by typed fields. Results are read back as label text, objects
 * found by scene path, handler fields, and the requests sent under a pair of numbers, each one a
 * hex byte string, in the order sent. Several checks hold only after a wait, since panels, bars
 * and timers need that time to act.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class ActivityTests
{
	/// <summary>
	/// The label of the first row in the main panel's quest list: its text is the quest's name
	/// line, then a second line with its state or goal.
	/// </summary>
	const string Bar = "ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_QuestShow/MainPanelQuestListpanel/MainPanelQuestList/MainPanel_Quest0/Info";
	/// <summary>
	/// The state label of the NPC window's quest template, read after a map NPC is clicked.
	/// </summary>
	const string NpcTask = "ANCHOR/NpcPanel(Clone)/NpcQuestTemplate/NpcPanel_Task/NpcPanel_NpcTask";

	[Fact]
	public void MainQuestIsAcceptedCompletedAndSubmittedAtItsNpcs()
	{
		Game.EnterGame("J32-tasks");
		Assert.Equal("[主]First Steps\n当前可接取", Game.Text(Bar));
		Game.Handle<UITask>().ClickMapNpc(1001001);   // what the role does on reaching the NPC
		Assert.Equal("0[ffe600](可接取)", Game.Text(NpcTask));
		Game.Run("click ANCHOR/NpcPanel(Clone)/NpcQuestTemplate/TaskBt", "wait 1");
		// Clicking the NPC window's task button sends 30/3; with 30/6 on reaching the talk target
		// and 30/4 on submitting, the test follows the quest's requests in order.
		Assert.Equal("00-01-86-A1-00-01", Game.Sent(30, 3)[0]);
		Assert.Equal("[主]First Steps\n[ffffff]Talk to NPC 1001002", Game.Text(Bar));
		Game.Handle<UITask>().ClickMapNpc(1001002);
		Game.Run("wait 1");
		Assert.Equal("00-01-86-A1-00-0F-46-2A", Game.Sent(30, 6)[0]);
		Assert.EndsWith("(完)", Game.Text(Bar));
		Game.Run("click ANCHOR/NpcPanel(Clone)/NpcQuestTemplate/TaskBt", "wait 1");
		Assert.Equal("00-01-86-A1-00-01", Game.Sent(30, 4)[0]);
		// Submitting moves the bar on to the next main quest, shown with the same second line
		// First Steps had at the start.
		Assert.Equal("[主]First Fight\n当前可接取", Game.Text(Bar));
	}

	[Fact]
	public void DailyTaskSubmitHidesItsRowAMainQuestAboveTheLevelOpensTheDailyWindowAndACycleQuestEndsAtItsNpc()
	{
		Game.EnterGame("J32-tasks");
		Game.Run("send ANCHOR Main_QuestBt_Event", "wait 0.5");
		const string Rows = "ANCHOR/QuestPanel(Clone)/QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)";
		Assert.Equal("Daily task 2（1/3）", Game.Text(Rows + "2/QuestText"));
		Game.Run("click " + Rows + "1/FindQuest", "wait 0.5");
		Assert.Equal("00-00-00-01", Game.Sent(30, 18)[0]);
		// The row is gone straight after the click, before any reply is pushed, so the click
		// itself hides it.
		Assert.Null(Game.Find(Rows + "1"));
		Game.Push("send 30 18 byte:0 int:2", 0.5f);
		Assert.Equal("完成任务失败", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		// This pushed list puts the main quest above the role's level: the bar shows the level
		// need in the ff0000 colour and a second line in the 32b432 colour.
		Game.Push("send 30 0 short:2 int:100083 short:1 short:1 byte:0 byte:0 int:0 int:0 short:0 int:220001 short:5 short:2 byte:3 byte:0 int:0 int:0 short:0");
		Assert.Equal("[主]All Open[ff0000](2级)\n[32b432]    进行日常升级", Game.Text(Bar));
		Game.Run("click " + Bar.Replace("/Info", ""), "wait 1");	// opens the daily window alone, no route
		Assert.Equal("Knife Tower", Game.Text("ANCHOR/DayPanel(Clone)/DayList/Day4/Name"));
		Assert.False(Game.Handle<GameRoleInfoHandle>().m_bTaskRoute);
		Game.Handle<UITask>().ClickMapNpc(1060034);
		// No click follows: after reaching this NPC and half a second, the quest's 30/6 request
		// has gone out on its own.
		Assert.Equal("tf_determine", Game.Find("ANCHOR/NpcPanel(Clone)/NpcQuestTemplate/TaskBt/questSprite").GetComponent<UISprite>().spriteName);
		Game.Run("wait 0.5");
		Assert.Equal("00-03-5B-61-00-10-2C-C2", Game.Sent(30, 6)[0]);
	}

	[Fact]
	public void AHiddenNpcAppearsUnderSceneRootWhenItsQuestIsAcceptedAndGoesOnSubmit()
	{
		Game.EnterGame("J32-tasks");
		Game.Push("send 30 0 short:1 int:100004 short:1 short:1 byte:0 byte:0 int:0 int:0 short:0");
		Game.Push("send 30 3 short:0 int:100004 short:1 short:2 byte:0 byte:0 int:0 int:0");
		// The NPC is found by its id as a child of SceneRoot once its quest has been accepted.
		GameObject npc = Game.Find("SceneRoot/1001003");
		Assert.Equal(1001003, npc.GetComponent<Role>().id);
		Game.Push("send 30 4 byte:0 int:100004 short:1");
		// The reference taken after acceptance is checked, so the same NPC object is deactivated
		// on submit rather than looked up anew.
		Assert.False(npc.activeSelf);
	}

	[Fact]
	public void AGatheringQuestFillsItsBarBeforeItCompletes()
	{
		Game.EnterGame("J32-tasks");
		Game.Push("send 30 0 short:1 int:100005 short:1 short:2 byte:0 byte:0 int:0 int:0 short:0");
		// Clicking the quest row routes the role first, unlike the next test, which reaches the
		// gather point without routing.
		Game.Run("click " + Bar.Replace("/Info", ""));
		Game.Handle<UITask>().ClickMapNpc(1001004);   // the role reaches the gather point
		Game.Run("wait 1");
		Assert.NotNull(Game.Find("ANCHOR/CollectItemPanel(Clone)"));
		// One second in, the gathering panel is up but nothing is sent; the completion request
		// 30/8 goes out only within the next two seconds, once the bar has filled.
		Assert.Empty(Game.Sent(30, 8));
		Game.Run("wait 2");
		Assert.Equal("00-01-86-A5-00-0F-46-2C", Game.Sent(30, 8)[0]);
	}

	[Fact]
	public void AGatherPointReachedWithoutRoutingCompletesItsQuest()
	{
		Game.EnterGame("J32-tasks");
		Game.Push("send 30 0 short:1 int:100005 short:1 short:2 byte:0 byte:0 int:0 int:0 short:0");
		Game.Handle<UITask>().ClickMapNpc(1001004);
		// Three seconds cover the same one-then-two-second span as the routed case.
		Game.Run("wait 3");
		Assert.Equal("00-01-86-A5-00-0F-46-2C", Game.Sent(30, 8)[0]);
	}

	[Fact]
	public void DailyWindowOpensFromTheLimitedTimeButtonShowsTheListAndOpensABox()
	{
		Game.EnterGame("J33-daily");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/DailyOn1", "wait 0.5");
		// Opening the daily window asks for its list with 33/1.
		Assert.Equal("00-00-01-F5", Game.Sent(33, 1)[0]);
		Assert.Equal("35", Game.Text("ANCHOR/DayPanel(Clone)/ActivePin"));
		Assert.Equal("1/2", Game.Text("ANCHOR/DayPanel(Clone)/DayList/Day1/Num"));
		Assert.Equal("Treasure Ship", Game.Text("ANCHOR/DayPanel(Clone)/DayList/Day3/Name"));
		// UIButton.isEnabled switches a button's collider, so a disabled enter button shows as a
		// disabled BoxCollider.
		Assert.False(Game.Find("ANCHOR/DayPanel(Clone)/DayList/Day4/EnterBt").GetComponent<BoxCollider>().enabled);
		Assert.True(Game.Find("ANCHOR/DayPanel(Clone)/RewBox0/Effect").activeSelf);
		Game.Run("click ANCHOR/DayPanel(Clone)/RewBox0", "wait 0.5");
		Assert.Equal("00-01", Game.Sent(33, 2)[0]);
		// Claiming the box sends 33/2 and its effect is no longer found.
		Assert.Null(Game.Find("ANCHOR/DayPanel(Clone)/RewBox0/Effect"));
	}

	[Fact]
	public void ANewActivityPopsUpAndAChangedCountRefreshesTheOpenWindow()
	{
		Game.EnterGame("J33-daily");
		Game.Push("send 33 4 byte:0 int:3", 2f);
		Assert.Equal("Treasure Ship", Game.Text("ANCHOR/DayActionPanel(Clone)/Name"));
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/DailyOn1", "wait 0.5");
		Game.Push("send 33 3 byte:0");
		// Two 33/1 requests: one from opening the window, one from the 33/3 push, which refreshes
		// the window while it is open.
		Assert.Equal(2, Game.Sent(33, 1).Length);
	}

	[Fact]
	public void HuntingIsEnteredFromTheDailyWindowAndShowsItsCountersTimersAndRivals()
	{
		Game.EnterGame("J35-hunting");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/DailyOn7", "wait 0.5", "click ANCHOR/DayPanel(Clone)/DayList/Day7/EnterBt", "wait 1");
		// Entering hunting from Day7 sends exactly one 31/2.
		Assert.Single(Game.Sent(31, 2));
		Assert.Equal("3", Game.Text("ANCHOR/HuntingPanel(Clone)/BWNum"));
		Assert.Equal("40", Game.Text("ANCHOR/HuntingPanel(Clone)/Score"));
		Assert.Equal("01:05", Game.Text("ANCHOR/HuntingPanel(Clone)/BoxLeftTime"));
		Assert.Equal("Rival", Game.Text("ANCHOR/HuntingPanel(Clone)/PlayerList/Player0/Name"));
		Game.Run("click ANCHOR/HuntingPanel(Clone)/AddHealthBt", "wait 0.5");
		Assert.Equal("血瓶不足", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Game.Run("click ANCHOR/HuntingPanel(Clone)/PlayerList/Player0/ChallengeBt", "wait 0.5");
		Assert.Equal("00-00-01-F6", Game.Sent(31, 4)[0]);
	}

	[Fact]
	public void InTheHuntingMapAnNpcClickCollectsABoxAndTheEndShowsTheTotals()
	{
		Game.EnterGame("J35-hunting");
		Game.Push("send 31 2 short:1");
		// Once the 31/2 push has put the role in the hunting map, clicking NPC 7001 collects a
		// box, checked by its 31/10 request.
		Game.Handle<UITask>().ClickMapNpc(7001);
		// The end message's figures go straight to the end panel: its first int, 500, becomes the
		// Reward label and its last, 3, the BoxNum label.
		Game.Push("send 31 15 short:1 int:500 int:9 int:60 int:3");
		Assert.Equal("00-00-1B-59", Game.Sent(31, 10)[0]);
		Assert.Equal("500", Game.Text("ANCHOR/HuntingPanel(Clone)/EndPanel/Reward"));
		Assert.Equal("3", Game.Text("ANCHOR/HuntingPanel(Clone)/EndPanel/BoxNum"));
		// The end message also takes the role out of the hunting map.
		Assert.False(Game.Handle<UIHuntingHandle>().IsHuntingMap());
	}

	[Fact]
	public void SmashEggGameStartsBreaksAnEggWithItsRewardAndCloses()
	{
		Game.EnterGame("J36-festival");
		// The festival setup has the egg panel open on entry, showing five hammers.
		Assert.Equal("5", Game.Text("ANCHOR/SmashEggPanel(Clone)/HammerNum"));
		Game.Run("click ANCHOR/SmashEggPanel(Clone)/Eggs/Egg0", "wait 0.5");
		Assert.Equal("00", Game.Sent(32, 3)[0]);
		Assert.Equal("Wanted Tokenx2", Game.Text("ANCHOR/SmashEggPanel(Clone)/Eggs/Egg0/Reward"));
		Game.Run("wait 1.5");
		Game.Push("send 32 3 byte:1 byte:1 int:0 short:0", 0.5f);
		Assert.Equal("锤子不足", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		// After the second reply and its tip, Egg1's reward label is still empty, so that reply
		// opened no egg.
		Assert.Equal("", Game.Text("ANCHOR/SmashEggPanel(Clone)/Eggs/Egg1/Reward"));
		Game.Run("click ANCHOR/SmashEggPanel(Clone)/CloseButton", "wait 0.5");
		Assert.Null(Game.Find("ANCHOR/SmashEggPanel(Clone)"));
	}

	[Fact]
	public void ChristmasBossHeadShowsItsHealthUntilOverNianBeastNewsAndRewardCollecting()
	{
		Game.EnterGame("J36-festival");
		const string Head = "ANCHOR/MainPanel(Clone)/WorldBossTopRight/BossHeadPanel(Clone)/";
		// The egg panel open on entry is closed first; the boss head sits under WorldBossTopRight.
		Game.Run("click ANCHOR/SmashEggPanel(Clone)/CloseButton", "wait 0.5");
		Assert.Equal("Christmas Boss", Game.Text(Head + "BOSSName"));
		Assert.Equal("600/900", Game.Text(Head + "BossHpLabel"));
		Game.Push("send 26 10");
		// The 26/10 push ends the boss: its head panel is gone.
		Assert.Null(Game.Find(Head + "BOSSName"));
		Game.Push("send 26 14", 0.5f);
		Assert.Equal("[ff0000]年兽发怒了！[-]", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		// the closing's 32/8 opened the reward's bar 2 s ago: it fills over 5 s, then asks for the reward (26/9) once
		Assert.InRange(Game.Find("ANCHOR/CollectItemPanel(Clone)/CollectItemPanel_Bar").GetComponent<UIFilledSprite>().fillAmount, 0.3f, 0.5f);
		Assert.Empty(Game.Sent(26, 9));
		Game.Run("wait 4");
		// Four more seconds take the bar past its five, so exactly one 26/9 has gone out and the
		// bar's panel has closed.
		Assert.Single(Game.Sent(26, 9));
		Assert.Null(Game.Find("ANCHOR/CollectItemPanel(Clone)"));
	}

	const string Ship = "ANCHOR/ShipCarryPanel(Clone)/";

	/// <summary>
	/// Shared opening of both ship tests: enter the ship setup, open the daily window with DailyOn3
	/// and enter Day3's activity.
	/// </summary>
	static void OpenShip()
	{
		Game.EnterGame("J37-ship");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/DailyOn3", "wait 0.5", "click ANCHOR/DayPanel(Clone)/DayList/Day3/EnterBt", "wait 0.5");
	}

	[Fact]
	public void ShipWindowOpensFromTheDailyWindowTakesAnOfferingShowsTheDiceRunsAndFinishesWithDiamonds()
	{
		OpenShip();
		Assert.Equal("00-00-01-F5", Game.Sent(35, 1)[0]);
		Assert.Equal("剩余次数:[ffe600] 2", Game.Text(Ship + "ShipCarryPanel_Label_SurplusTime"));
		Assert.Equal("Ann", Game.Text(Ship + "TingZhangInfo/tingzhangItem1/tingzhangname"));
		Assert.Equal("1000", Game.Text(Ship + "ShipCarryPanel_Label_silver_01"));
		Game.Run("send ANCHOR OpenShipCarrySecrificeHandler", "send ANCHOR ShipCarrySecrificeHandler", "wait 0.5");
		// The first offering sends one 35/2 and shows a tip naming how many more people are
		// needed.
		Assert.Single(Game.Sent(35, 2));
		Assert.Equal("[dc0000]未激活: [河神庇护]\n还差: [FFE600]17人[-]", Game.Text(Ship + "ShipCarryPanel_tip(Clone)/ShipCarryPanel_tip_Label_text"));
		Game.Run("send ANCHOR ShipCarrySecrificeHandler", "wait 0.5");
		Assert.Equal("您已经祭拜过河神 ! ", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		// A second offering only brings up a prompt: there is still one 35/2.
		Assert.Single(Game.Sent(35, 2));
		Game.Run("send ANCHOR CloseShipCarrySecrificeHandler", "send ANCHOR OpenShipCarryRateHandler", "wait 0.2");
		Assert.Equal("2000", Game.Text(Ship + "ShipCarryPanel_tip2(Clone)/ShipCarryPanel_tip_label_exp"));	// the dice view
		// A refresh before any roll (multiple 0) shows face 1, and the spin ends with the start button on again.
		Game.Push("send 35 1 short:1 short:0 byte:0 short:0 int:600 int:1000 int:2000 int:100 int:200 short:12 short:1 string:\"Ann\" short:3", 2f);
		Assert.True(Game.Find(Ship + "ShipCarryPanel_tip2(Clone)/ShipCarryPanel_tip2_btn").GetComponent<BoxCollider>().enabled);
		Game.Run("send ANCHOR ShipCarryStartHandler", "wait 2");
		// The sailing timer is checked by prefix only, as its seconds digit depends on the
		// two-second wait; it reads nine minutes and fifty-odd seconds.
		Assert.StartsWith("剩余时间 09:5", Game.Text(Ship + "ShipCarryPanel_time"));
		Assert.Equal("马上完成", Game.Text(Ship + "ShipCarryPanel_btn03/Label"));
		Game.Run("send ANCHOR ShipCarryFinshing", "wait 0.5");
		// Finishing at once sends a single 35/4, the button's label changes back and the exp label
		// shows the new figure.
		Assert.Single(Game.Sent(35, 4));
		Assert.Equal("开始漕运", Game.Text(Ship + "ShipCarryPanel_btn03/Label"));
		Assert.Equal("4000", Game.Text(Ship + "ShipCarryPanel_Label_exp_01"));
	}

	[Fact]
	public void ARollOfSixListsTheTingzhangsAndStopsRerolling()
	{
		OpenShip();
		// The push names five tingzhangs, A to E, each followed by a short; the fifth, E, lands in
		// tingzhangItem5, and its first int, 9000, in the exp label.
		Game.Push("send 35 5 byte:6 int:9000 int:6000 int:300 short:5 string:\"A\" short:1 string:\"B\" short:2 string:\"C\" short:3 string:\"D\" short:4 string:\"E\" short:1");
		Assert.Equal("E", Game.Text(Ship + "TingZhangInfo/tingzhangItem5/tingzhangname"));
		Assert.Equal("亭长庇护\n(已激活)[-]", Game.Text(Ship + "ShipCarryPanel_Label_tz"));
		// The reroll button's background turns to btn_02 once a six is rolled.
		Assert.Equal("btn_02", Game.Find(Ship + "ShipCarryPanel_btn01/Background").GetComponent<UISprite>().spriteName);
		Assert.Equal("9000", Game.Text(Ship + "ShipCarryPanel_Label_exp_01"));
	}

	[Fact]
	public void HoleAdventureOpensFromTheDailyWindowAndAThrowWalksToAMasterWhoseRewardIsTaken()
	{
		Game.EnterGame("J38-hole");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/DailyOn10", "wait 0.5", "click ANCHOR/DayPanel(Clone)/DayList/Day10/EnterBt", "wait 1");
		const string Hole = "ANCHOR/HoldAdventurePanel(Clone)/";
		Assert.Equal("5", Game.Text(Hole + "HoldAdventureUseNum"));
		// Map square 10 shows its item sprite goods_10.
		Assert.Equal("goods_10", Game.Find(Hole + "Event/10").GetComponent<UISprite>().spriteName);
		Game.Run("send ANCHOR HoleAdventure_UseEdisonButton_Event", "wait 0.3");
		Assert.Equal("Vip大于等于2才能使用信仰之跃", Game.Text(Hole + "GonsWords(Clone)"));
		Game.Run("send ANCHOR HoleAdventure_UseEdisionSaiZi_Event", "send ANCHOR ResetMapRequest", "wait 6");
		Assert.Equal(new[] { "00-01-FF-FF" }, Game.Sent(36, 2));   // its declared length fits, so the next request stays whole
		Assert.Single(Game.Sent(36, 5));
		// The throw used up one of the five counts.
		Assert.Equal("4", Game.Text(Hole + "HoldAdventureUseNum"));
		Assert.Equal("雷神托尔", Game.Text(Hole + "HoldAdventurePanelAwardShowsPanel/Name0"));
		Assert.Equal("300", Game.Text(Hole + "HoldAdventurePanelAwardShowsPanel/Award/num"));
		Game.Run("wait 0.5");
		// Half a second after the master's reward shows, it is taken with 36/6.
		Assert.Equal("00-01-00-01", Game.Sent(36, 6)[0]);
	}

	[Fact]
	public void HoleAdventureLandingOnTheTrialSquareAsksForTheHoleBattle()
	{
		Game.EnterGame("J38-hole");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/DailyOn10", "wait 0.5", "click ANCHOR/DayPanel(Clone)/DayList/Day10/EnterBt", "wait 1");
		Game.Push("send 36 2 int:0 int:1 int:2 short:2 short:1 short:2 short:-1 short:-1 short:-1 short:-1 int:4 int:90 int:0 int:258 short:0 short:0", 6f);
		// Landing on the trial square brings exactly one 36/7 battle request.
		Assert.Equal(new[] { "00-00-01-02" }, Game.Sent(36, 7));
	}

	[Fact]
	public void LoginRewardBoxesCountDownAndOnlyAReadyBoxIsClaimed()
	{
		Game.EnterGame("J39-loginreward");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopLeft/LoginRewardsBtn", "wait 1.5");
		const string Boxes = "ANCHOR/LoginRewardsPanel(Clone)/BoxList/";
		Assert.Equal("点击领取", Game.Text(Boxes + "0/str"));
		Assert.Equal("距离下次: 00:59:59", Game.Text(Boxes + "1/str"));
		Assert.Equal("距离下次: [ffe600]1[-]天[ffe600]1[-]小时", Game.Text(Boxes + "2/str"));
		Game.Run("click " + Boxes + "1", "click " + Boxes + "0");   // box 1 is not ready: nothing is sent for it
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopLeft/LoginRewardsBtn", "wait 1.5");
		Assert.Equal(new[] { "00-00" }, Game.Sent(37, 2));   // its declared length fits, so the next request stays whole
		// Two 37/1 requests, one for each opening of the window.
		Assert.Equal(2, Game.Sent(37, 1).Length);
		Game.Run("click " + Boxes + "0", "wait 2.5");
		// After claiming box 0 its countdown starts again near a full day; only the prefix is
		// checked, as the seconds digit depends on the wait.
		Assert.StartsWith("距离下次: 23:59:5", Game.Text(Boxes + "0/str"));
	}

	[Fact]
	public void MagicOpensFromTheDailyWindowRefusesAStageWithoutCultureAndRaisesABooksSpirit()
	{
		Game.EnterGame("J40-magic");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/DailyOn8", "wait 0.5", "click ANCHOR/DayPanel(Clone)/DayList/Day8/EnterBt", "wait 1");
		const string Magic = "ANCHOR/MagicPanel(Clone)/";
		const string Spirit = Magic + "MagicPanel_HuiGenPanel/HuiGenPanel_Variabel/";
		// Entering magic asks once with 39/1.
		Assert.Single(Game.Sent(39, 1));
		Assert.Equal("cir_01", Game.Find(Magic + "MagicPanel_MagicMove/MagicPanel_AllFrame/MagicPanel_Frame0/MagicPanel_UISprite/Magic0Item4/Magic0ItemDot4").GetComponent<UISprite>().spriteName);
		Assert.Equal("(Lv2)", Game.Text(Spirit + "CurrentGrade"));
		Game.Run("click " + Magic + "MagicPanel_XinFaPanel/XinFaPanel_TrainingButton", "wait 0.3");
		Assert.Equal("魔素不够", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		// The refused training sends no 39/2.
		Assert.Empty(Game.Sent(39, 2));
		Game.Run("click " + Magic + "MagicPanel_Button/MagicPanel_HuiGentButton", "click " + Magic + "MagicPanel_HuiGenPanel/HuiGenPanel_Button/UpGradeButton", "wait 2");
		Assert.Equal("00-00-00-00-00-00-00-00", Game.Sent(39, 4)[0]);
		// The upgrade sends 39/4 and raises the spirit from Lv2 to Lv3, with the next cost shown
		// in the 008000 colour.
		Assert.Equal("(Lv3)", Game.Text(Spirit + "CurrentGrade"));
		Assert.Equal("[008000]花费金币: 4000", Game.Text(Spirit + "SpendSivler"));
		Game.Push("send 39 4 byte:3 short:0 short:3");
		// A 39/4 reply pushed afterwards spawns the success effect under SuccesEffect.
		Assert.NotNull(Game.Find(Magic + "SuccesEffect/effect_40013(Clone)"));
	}
}
