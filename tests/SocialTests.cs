/*
 * Drives the whole client through scripted clicks, typed text and events against a server script,
 * then checks labels, sprites and the bytes of each request. Game.EnterGame loads a named job, and
 * Game.Run plays commands such as click, type, send and wait. Game.Push delivers a server message
 * at once, and Game.Sent(a, b) returns the hex bodies of every request sent under that number
 * pair. Every test here starts through EnterGame. The engine collection keeps these tests from
 * running alongside the other files' tests, which share the same static game state.
 */
using UnityEngine;
using Xunit;

// Friends, chat, rankings, achievements and function explanations, run from the start against the server stand-in.
[Collection("engine")]
public class SocialTests
{
	/// <summary>
	/// Fp is the friend window's root path and Rows prefixes each friend row, so Rows + "0" names
	/// the first row.
	/// </summary>
	const string Fp = "ANCHOR/FriendPanel(Clone)/", Rows = Fp + "ContactInterface/ContactInterfacefriendList/FriendStrangerfriend(Clone)";

	[Fact]
	public void FriendListAcceptChatAndDelete()
	{
		Game.EnterGame("J19-friends");
		// The friend button opens the window, and the one-second wait lets the server script's
		// list and applications arrive before the rows are read.
		Game.Run("send ANCHOR Main_FriendBt_Event", "wait 1");
		Assert.Equal("Ann", Game.Text(Rows + "0/name"));
		// Bob's row keeps the [969696] colour tag in its label text, unlike Ann's.
		Assert.Equal("[969696]Bob", Game.Text(Rows + "1/name"));
		Assert.Equal("Eve", Game.Text(Fp + "FriendList/FriendListPanel/ApplyFriend(Clone)/Name"));
		Game.Run("click " + Fp + "FriendList/FriendListPanel/ApplyFriend(Clone)/Ok", "wait 1");
		// Accepting sends the applicant's four-byte id followed by a 01 byte, while refusing in
		// the next test ends with 00 instead.
		Assert.Equal("00-00-02-5D-01", Game.Sent(14, 3)[0]);
		Assert.Equal("[-]好友上限: [ffe600]3/50", Game.Text(Fp + "ContactInterface/ButtleEvent/Friend/Des"));
		Game.Run("click " + Rows + "2", "type " + Fp + "ContactInterface/ContactInterfaceInput hi", "send ANCHOR FriendStranger_Send_Event", "wait 1");
		// The chat request carries the same four id bytes as the accept, then "hi" as a 00-02
		// length and its two bytes, so the clicked third row is the accepted applicant.
		Assert.Equal("00-00-02-5D-00-02-68-69", Game.Sent(14, 10)[0]);
		// The prompt label holds the whole conversation, each line a coloured name heading
		// followed by its text, with the script's reply after the player's own line.
		Assert.Equal("[ffe600]Hero:[-]\nhi\n[ffe600]Eve:[-]\nhi Hero\n", Game.Text(Fp + "ContactInterface/Panel/ContactInterfacePromptLabel"));
		// Deleting needs the confirmation's yes, after which the rows below move up, so row 1
		// becomes Eve and two rows remain.
		Game.Run("click " + Rows + "1", "send ANCHOR DeleteBlack_Event", "send ANCHOR ChooseTipWindow_Yes", "wait 1");
		Assert.Equal("00-00-02-5A", Game.Sent(14, 4)[0]);
		Assert.Equal("Eve", Game.Text(Rows + "1/name"));
		Assert.Equal(2, Game.Find(Fp + "ContactInterface/ContactInterfacefriendList").transform.childCount);
	}

	[Fact]
	public void ApplicationWhileClosedShowsBubbleAndRefusingTheLastClosesTheWindow()
	{
		Game.EnterGame();
		// With the friend window closed, the application only raises the main interface's bubble,
		// whose click opens the window showing Fay's pushed level 9.
		Game.Push("send 14 2 int:606 string:Fay short:9 byte:2 short:0");
		Game.Run("click ANCHOR/MainPanel(Clone)/Middle/FriendTip/bubbleTip", "wait 0.2");
		Assert.Equal("9[ffffff]级", Game.Text(Fp + "FriendList/FriendListPanel/ApplyFriend(Clone)/Level"));
		Game.Run("click " + Fp + "FriendList/FriendListPanel/ApplyFriend(Clone)/Chanel", "wait 1");
		// 606 is Fay's id from the pushed application, followed by 00 for a refusal, and with no
		// application left the friend window is destroyed.
		Assert.Equal("00-00-02-5E-00", Game.Sent(14, 3)[0]);
		Assert.Null(Game.Find(Fp));
	}

	[Fact]
	public void StrangersRefreshIsLockedAndAnEmptyNameIsRefused()
	{
		Game.EnterGame("J19-friends");
		// The refresh is pressed twice a second apart, yet only one 14 8 request goes out, so the
		// second press is dropped while the refresh is locked.
		Game.Run("send ANCHOR Main_FriendBt_Event", "wait 1", "send ANCHOR RandomFriend_Event", "wait 1", "send ANCHOR RandomFriend_Event", "wait 1");
		Assert.Single(Game.Sent(14, 8));
		Assert.Equal("mage_lb", Game.Find(Fp + "AddFriendList/FriendListPanel").transform.GetChild(1).FindChild("Head").GetComponent<UISprite>().spriteName);
		// Both add paths are tried with the name input empty, and each is refused with the tip
		// while no 14 2 request leaves.
		Game.Run("send ANCHOR Friend_Add_Event", "send ANCHOR FriendList_Add_Event");
		Assert.Equal("添加好友名字不能为空", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Empty(Game.Sent(14, 2));
	}

	const string Chat = "ANCHOR/ChatPanel(Clone)/ChatPanel/Interface/";

	/// <summary>
	/// Shared start for the chat tests: enter the J20-chat job, open the chat window and wait for
	/// it to appear.
	/// </summary>
	static void OpenChat()
	{
		Game.EnterGame("J20-chat");
		Game.Run("send ANCHOR Chat_Open_Event", "wait 0.5");
	}

	[Fact]
	public void WorldLineIsSentAndLinesFromTheServerShowInTheWindowAndMainInterface()
	{
		OpenChat();
		Game.Run("type " + Chat + "Input hi all", "send ANCHOR Chat_Send_Event", "wait 1");
		// The world line goes out under 11 1 as a two-byte length, 6 for "hi all", followed by its
		// bytes.
		Assert.Equal("00-06-68-69-20-61-6C-6C", Game.Sent(11, 1)[0]);
		// The script's answer line appears both as the first window row and, ending in a newline,
		// in the main interface's chat box.
		Assert.Equal("[00dfff][世界]Ann:hello Hero[-]", Game.Text(Chat + "ChatShape/ChatItem0"));
		Assert.Equal("[00dfff][世界]Ann:hello Hero[-]\n", Game.Text("ANCHOR/MainPanel(Clone)/M_BottomLeft/ChatContent/Info"));
		// After sending, the button shows a greyed countdown starting at 4, and five more seconds
		// restore the normal send label.
		Assert.Equal("[b3b3b3]发 送(4)[-]", Game.Text(Chat + "OutputButton"));
		Game.Run("wait 5");
		Assert.Equal("[e0be61]发 送[-]", Game.Text(Chat + "OutputButton"));
	}

	[Fact]
	public void SchoolChannelSendsUnderItsOwnCommandAndItsLinesAlsoJoinTheWorldList()
	{
		OpenChat();
		// Chat.Replace swaps the Interface/ tail for the channel chooser's path, so the school
		// button is clicked before typing.
		Game.Run("click " + Chat.Replace("Interface/", "FrameChoose/SchoolButton"),
			"type " + Chat + "Input go", "send ANCHOR Chat_Send_Event", "wait 1");
		// School lines use command 2 instead of 1, with the same length-prefixed text.
		Assert.Equal("00-02-67-6F", Game.Sent(11, 2)[0]);
		Assert.Equal("门  派", Game.Text(Chat + "ChooseButton/Label"));
		Assert.Equal("[32b432][门派]Bob:school meets at dusk[-]", Game.Text(Chat + "ChatShape/ChatItem0"));
		// This pushed world message adds no row: on the world tab the first row is still the
		// school line and the second row stays hidden.
		Game.Push("send 11 1 short:1 string:Cat string:lost");
		Game.Run("click " + Chat.Replace("Interface/", "FrameChoose/WorldButton"), "wait 0.1");
		Assert.Equal("[32b432][门派]Bob:school meets at dusk[-]", Game.Text(Chat + "ChatShape/ChatItem0"));
		Assert.False(Game.Find(Chat + "ChatShape").transform.FindChild("ChatItem1").gameObject.activeSelf);
	}

	[Fact]
	public void EmptyLineIsRefusedAndDoubleSlashSendsAGmCommand()
	{
		OpenChat();
		// The type command with no text leaves the input empty, which is refused before any
		// request.
		Game.Run("type " + Chat + "Input", "send ANCHOR Chat_Send_Event");
		Assert.Equal("输入内容不能为空", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Game.Run("type " + Chat + "Input //lv", "send ANCHOR Chat_Send_Event", "wait 0.5");
		Assert.Empty(Game.Sent(11, 1));
		// A line starting with // goes out under 11 11 with the slashes removed, here the two
		// bytes of "lv", and no world line is sent.
		Assert.Equal("00-02-6C-76", Game.Sent(11, 11)[0]);
	}

	[Fact]
	public void SystemLinesJoinTheWorldChannelAndOnlyARecruitLineJoinsItsTeam()
	{
		OpenChat();
		// Message 1 has no arguments, while message 28009 takes three strings that fill its table
		// text in order.
		Game.Push("send 11 90 int:1 short:0");
		Game.Push("send 11 90 int:28009 short:3 string:Ann string:Cave string:77");
		Assert.Equal("[ffe600][系统]System message[-]", Game.Text(Chat + "ChatShape/ChatItem0"));
		// Only the recruit line gets a clickable Panel child.
		Assert.Null(Game.Find(Chat + "ChatShape/ChatItem0/Panel"));
		Assert.Equal("[ffe600][系统]Ann seeks members for Cave[-]", Game.Text(Chat + "ChatShape/ChatItem1"));
		Game.Run("click " + Chat + "ChatShape/ChatItem1/Panel", "wait 0.5");
		// Clicking the recruit line sends its third argument, 77, as a four-byte value under 28
		// 15.
		Assert.Equal("00-00-00-4D", Game.Sent(28, 15)[0]);
	}

	const string Rank = "ANCHOR/RankListPanel(Clone)/";

	[Fact]
	public void RankingsOpenOnTheLevelBoardPageOnDragAndLookUpAPlayer()
	{
		Game.EnterGame("J21-rank");
		Game.Run("send ANCHOR RankList_Beg_Event", "wait 1");
		// The level board is asked for first, as 00-01 under 22 1.
		Assert.Equal("00-01", Game.Sent(22, 1)[0]);
		Assert.Equal("[ffe600]Hero[-]", Game.Text(Rank + "GradePanel/GradeListPanel/GradeList501/Name"));
		// The player's own row, 501, shows the name in yellow and hides its look button.
		Assert.False(Game.Find(Rank + "GradePanel/GradeListPanel/GradeList501").transform.FindChild("lookBtn").gameObject.activeSelf);
		Assert.Equal("4", Game.Text(Rank + "GradePanel/GradeListPanel/GradeList704/Rank"));
		Assert.Equal("5", Game.Text(Rank + "GradePanel/MyRankValue"));
		Transform list = Game.Find(Rank + "GradePanel/GradeListPanel").transform;
		// The list starts with 20 rows, and releasing a drag through Press(false) fetches the next
		// page, adding rows up to P22.
		Assert.Equal(20, list.childCount);
		list.GetComponent<UIDraggablePanel>().Press(false);
		Assert.Equal(22, list.childCount);
		Assert.Equal("P22", Game.Text(Rank + "GradePanel/GradeListPanel/GradeList722/Name"));
		Game.Run("click " + Rank + "GradePanel/GradeListPanel/GradeList702/lookBtn", "wait 0.2");
		// The look-up sends the id taken from the row's name, 702 for GradeList702, under 13 30.
		Assert.Equal("00-00-02-BE", Game.Sent(13, 30)[0]);
	}

	[Fact]
	public void EachTabAsksOnceAndBothSchoolBoardsComeFromOneAnswer()
	{
		Game.EnterGame("J21-rank");
		Game.Run("send ANCHOR RankList_Beg_Event", "wait 1", "click " + Rank + "SwordBtn", "wait 0.5");
		// The sword tab sends the second 22 1 request, 00-02, and its answer is then pushed by
		// hand.
		Assert.Equal("00-02", Game.Sent(22, 1)[1]);
		// The answer holds one row, id 801 named Kay, whose last value 9000 appears in that row's
		// Sword column.
		Game.Push("send 22 1 short:2 int:0 int:7 short:1 short:1 int:801 string:Kay short:3 short:30 int:9000");
		Assert.Equal("未进榜", Game.Text(Rank + "SwordPanel/MyRankValue"));
		Assert.Equal("[ffe600]9000[-]", Game.Text(Rank + "SwordPanel/SwordListPanel/SwordList801/Sword"));
		// Back on the level board, a drag pages on its own 22 rows, not on the sword board's one.
		Game.Run("click " + Rank + "GradeBtn");
		Transform grades = Game.Find(Rank + "GradePanel/GradeListPanel").transform;
		grades.GetComponent<UIDraggablePanel>().Press(false);
		Assert.Equal(22, grades.childCount);
		// Both school boards come from one 22 2 request, so after both tabs 22 1 stays at two
		// requests and 22 2 at one.
		Game.Run("click " + Rank + "SchoolBattleBtn", "wait 1");
		Assert.Equal("[ffe600]15/20[-]", Game.Text(Rank + "SchoolBattlePanel/SchoolBattlePanelList/BattleListBlade/num"));
		// The battle list puts the Stone school second.
		Assert.Equal("BattleListStone", Game.Find(Rank + "SchoolBattlePanel/SchoolBattlePanelList").transform.GetChild(1).name);
		Game.Run("click " + Rank + "SchoolAllBtn", "wait 0.5");
		Assert.Equal(2, Game.Sent(22, 1).Length);
		Assert.Single(Game.Sent(22, 2));
		Assert.Equal("[ffe600]Ann[-]", Game.Text(Rank + "SchoolAllPanel/SchoolAllPanelList/allListBlade/master"));
		Assert.Equal("无公会", Game.Text(Rank + "SchoolAllPanel/MyRankValue"));
	}

	[Fact]
	public void RankingsStayClosedBelowLevelTwenty()
	{
		// A start with no job is below level 20, so the tip shows, no window opens and no request
		// is sent.
		Game.EnterGame();
		Game.Run("send ANCHOR RankList_Beg_Event", "wait 0.5");
		Assert.Equal("排行榜20级开放", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Null(Game.Find(Rank));
		Assert.Empty(Game.Sent(22, 1));
	}

	/// <summary>
	/// Ach is the achievement window's root and Titles the title list inside its title panel.
	/// </summary>
	const string Ach = "ANCHOR/AchievePanel(Clone)/", Titles = Ach + "TitlePanel/LeftPanel/";

	[Fact]
	public void AchievementsListedByTypeAndATitleEquippedAndUpgraded()
	{
		Game.EnterGame("J34-achievement");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/AchieveBtn", "wait 1");
		Assert.Single(Game.Sent(27, 1));
		// The first sub-type counts one done out of two, and only the done item shows its SpFinish
		// mark.
		Assert.Equal("(1/2)", Game.Text(Ach + "AchieveMoveLeft/AchieveSub0/LabelNum"));
		Assert.Equal("称号奖励：Climber", Game.Text(Ach + "AchieveMoveRight/AchieveItem1/LabelExInfo"));
		Assert.True(Game.Find(Ach + "AchieveMoveRight/AchieveItem1").transform.FindChild("SpFinish").gameObject.activeSelf);
		Assert.False(Game.Find(Ach + "AchieveMoveRight/AchieveItem2").transform.FindChild("SpFinish").gameObject.activeSelf);
		// The title tab, a title row and its Equip button are clicked in turn, and the equip
		// request goes out under 27 4.
		Game.Run("click " + Ach + "BtnPanel/TitleBtn", "click " + Titles + "TitleItem1", "click " + Titles + "TitleItem1/Equip", "wait 0.5");
		Assert.Equal("00-00-52-09", Game.Sent(27, 4)[0]);
		Assert.Equal("装备称号成功", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		// After success the row shows its equipped mark and the Equip collider is off, so the
		// button cannot be pressed again.
		Assert.True(Game.Find(Titles + "TitleItem1/SpEquiped").activeSelf);
		Assert.False(Game.Find(Titles + "TitleItem1/Equip").GetComponent<BoxCollider>().enabled);
		// Upgrading sends under 27 5, after which the first row takes the next level's name and
		// the cost label that level's price.
		Game.Run("click " + Ach + "TitlePanel/ActionPanel/LevelupPanel/LevelupBtn/Sprite", "wait 0.5");
		Assert.Equal("00-00-2A-FA", Game.Sent(27, 5)[0]);
		Assert.Equal("Adept", Game.Text(Titles + "TitleItem0/Label"));
		Assert.Equal("100", Game.Text(Ach + "TitlePanel/ActionPanel/LevelupPanel/LabelCost"));
	}

	[Fact]
	public void ANewAchievementOpensTheWindowAtItsSubTypeOnce()
	{
		Game.EnterGame("J34-achievement");
		// A new-achievement push for id 3 makes the next opening jump to its sub-type, where row 3
		// is Rich, while closing and reopening returns to the first sub-type.
		Game.Push("send 27 2 int:3");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/AchieveBtn", "wait 1");
		Assert.Equal("Rich", Game.Text(Ach + "AchieveMoveRight/AchieveItem3/LabelTitle"));
		Game.Run("click " + Ach + "CloseBtn", "wait 0.2", "click ANCHOR/MainPanel(Clone)/M_TopRight/AchieveBtn", "wait 1");
		Assert.Equal("Level 5", Game.Text(Ach + "AchieveMoveRight/AchieveItem1/LabelTitle"));
	}

	[Fact]
	public void ANewAchievementShowsANoticeWithItsNameWhoseClickOpensTheWindow()
	{
		Game.EnterGame("J34-achievement");
		Game.Push("send 27 2 int:2");
		// The notice takes its title from the achievement table and its icon name as achieve_ plus
		// the id.
		Assert.Equal("Level 10", Game.Text("ANCHOR/AchieveNew/LabelTitle"));
		Assert.Equal("achieve_2", Game.Find("ANCHOR/AchieveNew/SpIcon").GetComponent<UISprite>().spriteName);
		Game.Run("click ANCHOR/AchieveNew", "wait 1");
		Assert.Equal("Level 10", Game.Text(Ach + "AchieveMoveRight/AchieveItem2/LabelTitle"));
	}

	[Fact]
	public void RefusedEquipIsToldAndTheLastLevelCannotBeUpgraded()
	{
		// EnterGame gets a script instead of a job name, answering 27 1 with one title, 21001, and
		// answering the equip request under 27 4 with short 1.
		Game.EnterGame("on game 27 1\nsend 27 1 short:2 int:11020 int:21001 short:0\non game 27 4\nsend 27 4 short:1 int:21001");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/AchieveBtn", "wait 1", "click " + Ach + "BtnPanel/TitleBtn",
			"click " + Titles + "TitleItem0", "click " + Titles + "TitleItem0/Equip", "wait 0.5");
		// That answer shows the equip-failure tip and leaves the row without its equipped mark.
		Assert.Equal("装备称号失败", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.False(Game.Find(Titles + "TitleItem0").transform.FindChild("SpEquiped").gameObject.activeSelf);
		// Title 21001 has no higher level, so the upgrade button reads 已满级 and its collider is
		// off.
		Assert.Equal("已满级", Game.Text(Ach + "TitlePanel/ActionPanel/LevelupPanel/LevelupBtn/Label"));
		Assert.False(Game.Find(Ach + "TitlePanel/ActionPanel/LevelupPanel/LevelupBtn/Sprite").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void HelpButtonShowsItsExplanationAndAnUnknownOneShowsNothing()
	{
		Game.EnterGame("J49-explain");
		// The help button opens the achievement explanation, whose title and content come from the
		// J49 job's table.
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/AchieveBtn", "wait 1", "click " + Ach + "HelpBtn", "wait 0.2");
		Assert.Equal("Achievements", Game.Text("ANCHOR/FunctionExplainPanel(Clone)/Title"));
		Assert.Equal("Deeds bring reputation\nTitles raise attributes", Game.Text("ANCHOR/FunctionExplainPanel(Clone)/Content"));
		Game.Run("click ANCHOR/FunctionExplainPanel(Clone)/CloseBtn", "wait 0.2");
		Assert.Null(Game.Find("ANCHOR/FunctionExplainPanel(Clone)"));
		// Id 99 has no entry, so no panel opens.
		Game.Handle<FuncitonExplainHandle>().OpenFunctionExplain(99);
		Assert.Null(Game.Find("ANCHOR/FunctionExplainPanel(Clone)"));
	}
}
