/*
 * Drives the client through scene, role, prompt, login, settings and notice flows with the same
 * Game helpers, checking scene objects, UI labels and request bytes. GameRoleInfoHandle holds the
 * player's own object as PlayerMine and the other players in m_otherList keyed by id. Server
 * pushes add, move, rebuild and remove those players. Several tests read handler state through
 * Game.Handle, and a null role handle after a push shows the game has left the scene. The settings
 * test resets what it stored, because the engine collection runs these tests one after another on
 * one shared state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class WorldTests
{
	/// <summary>
	/// Payload of a player-appear message for id 602, the key the new player is then found under in
	/// m_otherList.
	/// </summary>
	const string Rival = "float:20 float:0 float:10 int:602 short:1 short:12 short:2 string:\"Other\" int:0 short:0 int:0 int:1 int:2001 string:\"\" short:0 string:\"\" int:0 int:0";

	[Fact]
	public void SceneLoadsPlayersWhoMoveAndLeaveAndTheMoveRequestCarriesTheTarget()
	{
		Game.EnterGame("J05-scene");
		GameRoleInfoHandle roles = Game.Handle<GameRoleInfoHandle>();
		// The player's own name is drawn in [00dfff] and another player's in [00ff00].
		Assert.Equal("[00dfff]Hero[-]", Game.Text("Scene/Logic/Player/501Hero/HeadName(Clone)/name"));
		Assert.Equal("[00ff00]Rival[-]", Game.Text("Scene/Logic/Player/601Rival/HeadName(Clone)/name"));
		Game.Push("send 12 3 " + Rival);
		// The current model is kept so the clothes change can be shown to replace it.
		Transform model = roles.m_otherList[602].transform.Find("Role");
		Game.Push("send 12 10 int:602 int:2002 byte:2");   // that player changes clothes
		// The kept Role compares equal to null because the change destroyed it, and a new Role
		// child was built in its place.
		Assert.True(model == null && roles.m_otherList[602].transform.Find("Role") != null && roles.PlayerMine != null);
		Game.Push("send 12 1 float:26 float:0 float:10 int:602", 3);
		// The move message places the other player at the pushed coordinates (26, 0, 10).
		Assert.Equal(new Vector3(26, 0, 10), roles.m_otherList[602].transform.position);
		// PlayerMove sends one 12 1 request whose bytes hold 400 and 300 for the target's x 4 and
		// z 3, a hundred times each coordinate. After a second the player stands at the target.
		roles.PlayerMove(new Vector3(4, 0, 3));
		Game.Run("wait 1");
		Assert.Equal("00-00-01-90-00-00-00-00-00-00-01-2C-00-00-00-01", Game.Sent(12, 1).Single());
		Assert.Equal(new Vector3(4, 0, 3), roles.PlayerMine.transform.position);
		// A leave message removes id 602 from m_otherList.
		Game.Push("send 12 4 int:602 int:1");
		Assert.False(roles.m_otherList.ContainsKey(602));
		Game.Push("send 13 37 short:0 short:1 int:2001 int:7 short:1 int:2 int:1");   // the monster handbook
		// From that message, monster 2001 gets kill count 7 and scene 2 gets index 1.
		Assert.Equal(7, MonsterManager.GetMonster(2001).Kill);
		Assert.Equal(1, MonsterManager.GetScene(2).MonsterIndex);
	}

	[Fact]
	public void SceneNpcComesFromTheTableAndTalksWhenThePlayerArrives()
	{
		Game.EnterGame("J05-scene");
		GameRoleInfoHandle roles = Game.Handle<GameRoleInfoHandle>();
		GameObject spot = new GameObject("Spot");   // an NPC spot of the editor's scene
		spot.transform.parent = Game.Find("Scene/Logic/Npc").transform;
		spot.transform.position = new Vector3(3, 0, 0);
		// SceneNpc's m_npcId names the table NPC to load at this spot.
		spot.AddComponent<SceneNpc>().m_npcId = 1001001;
		// LoadNpc runs as a coroutine, so half a second passes before the head name is read.
		roles.StartCoroutine(roles.LoadNpc());
		Game.Run("wait 0.5");
		// The loaded NPC sits under the spot, named by its id, with its table name in yellow.
		Assert.Equal("[ffe600]NPC 1001001[-]", Game.Text("Scene/Logic/Npc/Spot/1001001/HeadName(Clone)/name"));
		// Moving with an NPC id makes the arrival open the NPC window with its greeting.
		roles.PlayerMove(spot.transform.position, 1001001);
		Game.Run("wait 1");
		Assert.Contains("Hello from NPC 1001001.", Game.Text("ANCHOR/NpcPanel(Clone)/NpcText"));
	}

	[Fact]
	public void MapButtonSwitchesToTheNextSceneWhichLoads()
	{
		Game.EnterGame("J05-scene");
		// The second world-map button asks to switch, and three seconds let the new scene load and
		// the player be rebuilt.
		Game.Run("send ANCHOR Main_MapBt_Event", "wait 0.2", "click ANCHOR/MapPanel(Clone)/WorldMap02Button", "wait 3");
		// The switch request carries 3, which becomes the role's nScenceID.
		Assert.Equal("00-00-00-03", Game.Sent(12, 5).Single());
		Assert.Equal(2, Game.Sent(12, 2).Length);
		Assert.Equal(3, MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID);
		Assert.Equal("[00dfff]Hero[-]", Game.Text("Scene/Logic/Player/501Hero/HeadName(Clone)/name"));
	}

	[Fact]
	public void SceneSwitchShowsTheNewScenesNameForTwoSeconds()
	{
		Game.EnterGame("J05-scene");
		// The pushed value 24 selects the scene named Wolf Den, and its name panel is gone after
		// two seconds.
		Game.Push("send 12 5 short:0 float:5 float:0 float:5 int:24");
		Assert.Equal("Wolf Den", Game.Text("ANCHOR/SceneNamePanel(Clone)/Label"));
		Game.Run("wait 2");
		Assert.Null(Game.Find("ANCHOR/SceneNamePanel(Clone)"));
	}

	/// <summary>
	/// Role is the role window's inner path and Clothes the clothes list under its clothes tab.
	/// </summary>
	const string Role = "ANCHOR/RolePanel(Clone)/RoleItem/", Clothes = Role + "RoleClothes/Clothes/ClothesPanel/";

	[Fact]
	public void RoleWindowShowsUpdatedRoleMoneyEquipmentAndTheExpOfItsNextOpeningWhoseSlotAndSoulButtonsAct()
	{
		Game.EnterGame("J06-role");
		Game.Run("send ANCHOR Role_Event", "wait 1");
		// The main interface shows the level, VIP sprite and money from the job's updates.
		Assert.Equal("2", Game.Text("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_level_Label"));
		Assert.Equal("main_vip1", Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_vip_Spriet/MainPanel_vip_Spriet1").GetComponent<UISprite>().spriteName);
		Assert.Equal("6200", Game.Text("ANCHOR/MainPanel(Clone)/M_TopLeft/money/MainPanel_money_Label"));
		Assert.Equal("体魄: [ffe600]12[-]", Game.Text(Role + "RoleProperty/ValuePanel/Label1"));
		Assert.Equal("20/100", Game.Text(Role + "RoleAction/ExpBar/Label"));
		// The weapon model hangs as the only child of the SK_Back bone.
		Assert.Equal("weapon10009(Clone)", Game.Find("Scene/Logic/Player/501Hero/Role/Bip01/Bip01 Pelvis/SK_Back").transform.Cast<Transform>().Single().name);
		// Closing and reopening shows the exp the job gives for the next opening, 60/200 instead
		// of 20/100.
		Game.Run("click " + Role + "RoleBackground/CloseButton", "send ANCHOR Role_Event", "wait 1");
		Assert.Equal("60/200", Game.Text(Role + "RoleAction/ExpBar/Label"));
		Assert.Equal("equip_1001", Game.Find(Role + "RoleAction/EquipButton0/Background").GetComponent<UISprite>().spriteName);
		// The first equip slot opens its tip, and the soul level-up button sends one 13 36
		// request.
		Game.Run("click " + Role + "RoleAction/EquipButton0", "click " + Role + "RoleAction/RoleSoul/Panel/BtnLevelup", "wait 0.5");
		Assert.Equal("[ffffff]Equip 1001 +1", Game.Text("ANCHOR/EquipTipPanel(Clone)/TipPanel_name"));
		Assert.Equal("00-00-00-01", Game.Sent(13, 36).Single());
	}

	[Fact]
	public void ClothesAreBoughtAfterYesThenWornAndTheShowNeedsItsVip()
	{
		Game.EnterGame("J06-role");
		Game.Run("send ANCHOR Role_Event", "wait 1", "click " + Role + "RoleBackground/RoleClothesButton", "click " + Clothes + "ClothesItem1002/Component/Button",
			"click ANCHOR/ChooseTipPanel(Clone)/ChooseTipPanel_no_btn", "wait 0.2");
		// Refusing the buy confirmation closes it and clears m_ChooseTipWindow.
		Assert.Null(Game.Handle<UIGamePromptHandle>().m_ChooseTipWindow);
		Game.Run("click " + Clothes + "ClothesItem1002/Component/Button");
		Assert.Equal("是否消费[ffe600]200[ffffff]个成衣券购买该时装", Game.Text("ANCHOR/ChooseTipPanel(Clone)/ChooseTipPanel_Label"));
		Game.Run("click ANCHOR/ChooseTipPanel(Clone)/ChooseTipPanel_yes_btn", "wait 1");
		// The buy request carries 1002, the id in the row's name, and afterwards the button reads
		// 使用 while the in-use mark stays hidden until the item is worn.
		Assert.Equal("00-00-03-EA", Game.Sent(13, 7).Single());
		Assert.Equal("使用", Game.Text(Clothes + "ClothesItem1002/Component/Button/Label"));
		Assert.False(Game.Find(Clothes + "ClothesItem1002/Component").transform.Find("IsUseLabel").gameObject.activeSelf);
		Game.Run("click " + Clothes + "ClothesItem1002/Component/Button", "wait 1");
		// Wearing sends the same id under 13 8 and stores it as nClothID.
		Assert.Equal("00-00-03-EA", Game.Sent(13, 8).Single());
		Assert.True(Game.Find(Clothes + "ClothesItem1002/Component/IsUseLabel").activeSelf);
		Assert.Equal(1002, MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nClothID);
		// Two show buttons are clicked but only one 13 3 request leaves, carrying 18 (00-12),
		// which becomes nStartShow.
		Game.Run("click " + Role + "RoleAction/OpenShowButton2", "click " + Role + "RoleAction/OpenShowButton1", "wait 1");
		Assert.Equal("00-12", Game.Sent(13, 3).Single());
		Assert.Equal(18, MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nStartShow);
	}

	[Fact]
	public void RenameRefusesANonChineseNameAndSendsAGoodOne()
	{
		Game.EnterGame("J06-role");
		Game.Handle<RenameHandle>().OpenRenameWindow(1);
		// The typed "ab" replaces the random name and is refused with a prompt, so no 13 31
		// request leaves.
		Game.Run("click ANCHOR/RenamePanel(Clone)/RandomButton", "type ANCHOR/RenamePanel(Clone)/Input ab", "click ANCHOR/RenamePanel(Clone)/OkButton");
		Assert.Equal("请输入2-6个汉字", Game.Text("PromptPanel/Label"));
		Assert.Empty(Game.Sent(13, 31));
		Game.Run("type ANCHOR/RenamePanel(Clone)/Input 李小龙", "click ANCHOR/RenamePanel(Clone)/OkButton", "wait 1");
		// The good name goes out as 00-09 and the nine UTF-8 bytes of its three characters, and
		// the window closes.
		Assert.Equal("00-09-E6-9D-8E-E5-B0-8F-E9-BE-99", Game.Sent(13, 31).Single());
		Assert.Null(Game.Handle<RenameHandle>().m_RenameWindow);
		// A rename answer of short 1 shows the name-taken tip.
		Game.Push("send 13 31 short:1", 0.5f);
		Assert.Equal("此名字已经被使用", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
	}

	[Fact]
	public void SystemMessagesGoToTheChannelsTheirTableRowNames()
	{
		Game.EnterGame("J07-prompt");
		Game.Run("send ANCHOR Role_Event", "wait 0.5");
		// The announcement shows in the scrolling label padded with trailing spaces and joins the
		// chat box under the [系统] tag.
		Assert.Equal("Announcement: Double exp tonight          ", Game.Text("ANCHOR/MainPanel(Clone)/AnnouncementTipPanel/MainPanel/Sys_Info"));
		Assert.Contains("[系统]Announcement: Double exp tonight", Game.Text("ANCHOR/MainPanel(Clone)/M_BottomLeft/ChatContent/Info"));
		// The prompt shows one message first, then clicking the system tip icon shows the next and
		// hides bubble 4, and a floating tip follows a second later.
		Assert.Equal("Not enough silver", Game.Text("PromptPanel/Label"));
		Game.Run("click ANCHOR/MainPanel(Clone)/Middle/MainPanel_systemTipIcon");
		Assert.Equal("You got 300 silver", Game.Text("PromptPanel/Label"));
		Assert.False(Game.Handle<UIGameMainInterfaceHandle>().bubbleDic[4].activeSelf);
		Game.Run("wait 1");
		Assert.Equal("Gained 40 exp", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
	}

	[Fact]
	public void DontAskAgainIsTickedByItsCheckboxAndThePayMaintenanceAndBackToLoginPromptsShow()
	{
		Game.EnterGame("J07-prompt");
		const string Buy = "click ANCHOR/BeginPanel(Clone)/RightPanel/HeroRoadPanel/Btn";
		// Ticking the checkbox before yes stores don't-ask-again, so the second buy press opens no
		// dialog, and both presses send 48 1.
		Game.Run("send ANCHOR SendGetBeginInfo", "wait 1", Buy, "click ANCHOR/ChooseTipPanel2(Clone)/CheckBox", "click ANCHOR/ChooseTipPanel2(Clone)/ChooseTipPanel_yes_btn", "wait 1");
		Assert.NotNull(Game.Find("ANCHOR/ChosePayPanel(Clone)"));
		Game.Run(Buy, "wait 1");   // not asked again
		Assert.Null(Game.Find("ANCHOR/ChooseTipPanel2(Clone)"));
		Assert.Equal(2, Game.Sent(48, 1).Length);
		// Under this job the achievement button gets a maintenance prompt, and the login-rewards
		// button gets a logged-elsewhere prompt that returns to the login panel.
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopRight/AchieveBtn", "wait 1");
		Assert.Equal("服务器维护中", Game.Text("PromptPanel/Label"));
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopLeft/LoginRewardsBtn", "wait 1");
		Assert.Equal("Your account has logged in elsewhere", Game.Text("PromptPanel/Label"));
		Assert.NotNull(Game.Find("ANCHOR/LoginPanel"));
	}

	[Fact]
	public void UpdateNoticeOfTypeOneShowsAtLoginAndOkClosesIt()
	{
		// The announcement job is loaded with Game.Start and login done separately, so the notice
		// arriving at login can be read.
		Game.Start(System.IO.File.ReadAllText(System.IO.Path.Combine(Game.Root, "example", "jobs", "J08-announce.script")));
		Game.LogIn();
		Assert.Equal("Version 1.2\nnew raids", Game.Text("ANCHOR/UpdateAncPanel(Clone)/ContentPanel"));
		Game.Run("click ANCHOR/UpdateAncPanel(Clone)/OkButton", "wait 0.2");
		Assert.Null(Game.Handle<UpdateAncHandle>().m_UpdateAncWindow);
		// A type-0 notice pushed on the login connection only stores its text and opens no window.
		GameServer.Push("login", "send 10 30 byte:0 string:\"Old news\"");
		Game.Run("wait 0.5");
		Assert.Equal("Old news", MainScript.m_LoginSocket.m_LoginMessage.m_UpdateAncNode.sContent);
		Assert.Null(Game.Handle<UpdateAncHandle>().m_UpdateAncWindow);
	}

	[Fact]
	public void ClosedConnectionOpensTheReconnectWindowWhoseButtonsReconnectOrLogOffAndTheLogOffNoticeClosesOrLogsOff()
	{
		Game.EnterGame("J09-reconnect");
		// After the job drops the connection, the reconnect button repeats the login. That sends a
		// second 10 20, a second 10 4 carrying the account "alice" and a second 13 1, and the
		// window goes away.
		Game.Run("send ANCHOR Role_Event", "wait 2", "click ANCHOR/LoginBreakLinePanel(Clone)/ReConnectButton", "wait 3");
		Assert.Equal(2, Game.Sent(10, 20).Length);
		Assert.Equal("00-00-00-00-00-00-27-11-00-05-61-6C-69-63-65-00-00-00-01-00-01-00-00-01-F5-01-04-00", Game.Sent(10, 4)[1]);
		Assert.Equal(2, Game.Sent(13, 1).Length);
		Assert.Null(Game.Find("ANCHOR/LoginBreakLinePanel(Clone)"));
		// A log-off notice with short 0 opens the window whose relogin button leaves the game,
		// clearing the role handle and keeping the account in the login input.
		Game.Push("send 10 7 short:0 int:6");
		Game.Run("click ANCHOR/LoginBreakLinePanel(Clone)/ReLoginButton", "wait 1");
		Assert.Null(Game.Handle<GameRoleInfoHandle>());
		Assert.Equal("alice", Game.Find("ANCHOR/LoginPanel/Login_Register/Acc_Input").GetComponent<UIInput>().text);
		// start.cmds replays the normal login, which reaches the main interface again.
		Game.Run(System.IO.File.ReadAllLines(System.IO.Path.Combine(Game.Root, "example", "start.cmds")));
		Assert.Equal(3, Game.Sent(10, 20).Length);
		Assert.Equal("Hero", Game.Text("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_name_Label"));
		// With short 1 the notice logs off at once, without any click.
		Game.Push("send 10 7 short:1 int:6");
		Assert.Null(Game.Handle<GameRoleInfoHandle>());
	}

	[Fact]
	public void SettingsSwitchesAndVolumesAreKeptAcrossStarts()
	{
		const string Info = "ANCHOR/SettingPanel(Clone)/InfoSystem/";
		// The stored keys are reset at the end even when an assert fails, so later tests in the
		// collection do not start with these values.
		try
		{
			Game.EnterGame("J10-settings");
			// Turning off the around-players switch hides the other player's model, and the music
			// slider sets the audio volume.
			Game.Run("send ANCHOR Main_MenuBt_Event", "click " + Info + "MenuShowPlayerAround");
			Assert.False(Game.Find("Scene/Logic/Player/601Rival").transform.Find("Role").gameObject.activeSelf);
			Game.Find(Info + "MusicBGSlider").GetComponent<UISlider>().sliderValue = 0.3f;
			Assert.Equal(0.3f, Game.Handle<MusicManager>().m_audio.volume);
			// Entering again brings the volume and the hidden players back from storage, with the
			// menu sprites matching.
			Game.EnterGame("J10-settings");
			Assert.Equal(0.3f, Game.Handle<MusicManager>().musicValue);
			Assert.False(Game.Find("Scene/Logic/Player/601Rival").transform.Find("Role").gameObject.activeSelf);
			Game.Run("send ANCHOR Main_MenuBt_Event");
			Assert.Equal("turn_off", Game.Find(Info + "MenuShowPlayerAround").GetComponent<UISprite>().spriteName);
			Assert.Equal("turn_on", Game.Find(Info + "MenuShowPlayerName").GetComponent<UISprite>().spriteName);
		}
		finally { StoringInformation.SetString("menu_showAround", ""); StoringInformation.SetString("menu_musicBG", ""); }
	}

	[Fact]
	public void AntiAddictionNoticeShowsTheButtonWhoseWindowSendsTheInformationAndForcedOfflineLogsOff()
	{
		const string Panel = "ANCHOR/AntiAddictionPanel(Clone)/";
		Game.EnterGame("J11-antiaddiction");
		Game.Run("send ANCHOR Role_Event", "wait 1");
		// The job's play-time notice shows as a prompt, and a button appears in the top-left.
		Assert.Equal("You have played for 3 hours", Game.Text("PromptPanel/Label"));
		// OK with both inputs empty is refused with a tip, and no 19 2 request leaves.
		Game.Run("click ANCHOR/MainPanel(Clone)/M_TopLeft/AntiAddiction", "click " + Panel + "OkButton");
		Assert.Equal("请填写姓名和身份证号码", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Empty(Game.Sent(19, 2));
		Game.Run("type " + Panel + "NameInput 李雷", "type " + Panel + "IdInput 1101", "click " + Panel + "OkButton", "wait 1");
		// The name and id number go out as two length-prefixed UTF-8 strings of 6 and 4 bytes,
		// after which the button hides and the window closes.
		Assert.Equal("00-06-E6-9D-8E-E9-9B-B7-00-04-31-31-30-31", Game.Sent(19, 2).Single());
		Assert.False(Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft").transform.Find("AntiAddiction").gameObject.activeSelf);
		Assert.Null(Game.Find("ANCHOR/AntiAddictionPanel(Clone)"));
		// A 19 1 message shows its text and forces the player off, clearing the role handle.
		Game.Push("send 19 1 string:\"Time is up\"");
		Assert.Equal("Time is up", Game.Text("PromptPanel/Label"));
		Assert.Null(Game.Handle<GameRoleInfoHandle>());
	}

	[Fact]
	public void LimitedTimeTipHidesOrShowsTheBadgeOfItsButton()
	{
		Game.EnterGame("J43-operate");
		Transform right = Game.Find("ANCHOR/MainPanel(Clone)/M_BottomRight").transform;
		// Bytes 1 1 hide Operate1 while Operate3 stays shown, and bytes 1 0 show Operate1 again.
		Game.Push("send 42 0 byte:1 byte:1");
		Assert.False(right.Find("Operate1").gameObject.activeSelf);
		Assert.True(right.Find("Operate3").gameObject.activeSelf);
		Game.Push("send 42 0 byte:1 byte:0");
		Assert.True(right.Find("Operate1").gameObject.activeSelf);
	}
}
