/*
 * Drives the client through battle play from a fresh start. Each test enters the game with its job
 * script and builds the battle stage by hand where a battle map would be loaded. It then mixes
 * clicks, waits and server pushes, and checks two things: what the client sent, read through
 * Game.Sent by main and sub number, and what the panels show. Stage and Move put together the
 * manager and its fighters, and Fill reads a gauge of the battle panel. The class sits in the
 * engine collection, so its tests run one at a time over the static state Game resets at each
 * start.
 */
using UnityEngine;
using Xunit;

// Battle, skills, partners, the black and white arena and the JiangHu challenge, run from the start against the server stand-in.
[Collection("engine")]
public class BattleTests
{
	/// <summary>
	/// Path prefix for the battle panel's children; Game swaps ANCHOR for the UI camera's anchor
	/// path before looking it up.
	/// </summary>
	const string Panel = "ANCHOR/BattlePanel(Clone)/";

	// The battle map's stage as its scene carries it (the stand-in loads scenes blank): the manager, whose Awake
	// asks for the battle the handle was set up for, the fighters' holders and their moves.
	static BattleManager Stage()
	{
		BattleManager m = new GameObject("Battle").AddComponent<BattleManager>();
		m.LeftPlayer = new GameObject("Left").AddComponent<BattleRole>();
		m.RightPlayer = new GameObject("Right").AddComponent<BattleRole>();
		m.LeftPartner = new GameObject("LeftPartner").AddComponent<BattleRole>();
		m.RightPartner = new GameObject("RightPartner").AddComponent<BattleRole>();
		// Each side gets a player move and two partner moves, normal and low, each on its own
		// object built by Move.
		m.LeftPlayerMove = Move<BattlePlayerMove>(); m.RightPlayerMove = Move<BattlePlayerMove>();
		m.LeftPartnerMove = Move<BattlePartnerMove>(); m.RightPartnerMove = Move<BattlePartnerMove>();
		m.LeftPartnerLowMove = Move<BattlePartnerLowMove>(); m.RightPartnerLowMove = Move<BattlePartnerLowMove>();
		return m;
	}

	/// <summary>
	/// The Animation is added before the move component, so it is already on the object when the
	/// component is added and its Awake runs. The object is named after the component type.
	/// </summary>
	static T Move<T>() where T : Component
	{
		GameObject g = new GameObject(typeof(T).Name);
		g.AddComponent<Animation>();
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Reads a filled sprite's fillAmount, from 0 to 1, so mp 40 of 60 reads as about 0.667.
	/// </summary>
	static float Fill(string path) { return Game.Find(Panel + path).GetComponent<UIFilledSprite>().fillAmount; }

	/// <summary>
	/// The handle's source type and target id are set before Stage, because the manager's Awake
	/// reads them. The three seconds of waiting let the request go out and the answers come back.
	/// </summary>
	[Fact]
	public void RaidBattleFromRequestThroughRoundsAndPartnerToRewardsAndBackToTown()
	{
		Game.EnterGame("J22-battle");
		Game.Handle<BattleHandle>().m_BattleComeFormType = BattleComeFormType.Monster;	// as a raid monster's icon sets it
		BattleHandle.m_targetId = 2001;
		BattleManager m = Stage();
		Game.Run("wait 3");
		// The battle request goes out under 20/9, and its first payload is compared byte for byte.
		Assert.Equal("00-00-07-D1", Game.Sent(20, 9)[0]);
		Assert.Equal("head_2001", Game.Find(Panel + "TopLeft/head").GetComponent<UISprite>().spriteName);
		Assert.Equal("lv5", Game.Text(Panel + "TopLeft/lv"));
		Assert.Equal("firearms_lb", Game.Find(Panel + "TopRight/head").GetComponent<UISprite>().spriteName);
		Assert.Equal("buff_2", Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft/Buff/buffItem1").GetComponent<UISprite>().spriteName);
		// While the battle runs, the main panel sits at x -10000; at the end of the test it is
		// back at 0.
		Assert.Equal(-10000, Game.Find("ANCHOR/MainPanel(Clone)").transform.localPosition.x);
		// Round 1, the monster's: the round shows 1, its mp 40 of 60.
		Assert.Equal("noround_01", Game.Find(Panel + "B_Middle/Noround_00").GetComponent<UISprite>().spriteName);
		// The third argument compares to three decimal places, so 40/60 (0.6667) matches the float
		// fill.
		Assert.Equal(40 / 60f, Fill("TopLeft/magic"), 3);
		ClickSelectPartner partner = Game.Find(Panel + "MiddleRight/Parnter/0/Sprite").GetComponent<ClickSelectPartner>();
		Assert.Equal("partner_1070001", partner.GetComponent<UISprite>().spriteName);
		// Clicking partner slot 0 sends the partner's action under 20/6, and the second and last
		// round follows within the second waited.
		Game.Run("click " + Panel + "MiddleRight/Parnter/0/Sprite", "wait 1");
		Assert.Equal("00-10-53-B1", Game.Sent(20, 6)[0]);
		// Round 2, the last: the partner struck (its cooldown 3 starts), then the role's critical 600.
		Assert.Equal("noround_02", Game.Find(Panel + "B_Middle/Noround_00").GetComponent<UISprite>().spriteName);
		Assert.Equal("3", Game.Text(Panel + "MiddleRight/Parnter/0/CDLabel"));
		Assert.Equal(0.7f, Fill("TopRight/magic"), 3);
		Assert.Equal(HeadHurtNum.DamageType.CRIT, m._damageType);
		// The crit's 600 waits in the manager's hurt queue until a damage number takes it; the
		// queue holds exactly that one entry.
		Assert.Equal(new[] { 600 }, m._hurtQueue.ToArray());
		// The hit's damage number (shown by the strike's animation event) takes the queued 600 off the monster's 500.
		HeadHurtNum num = new GameObject("sam").AddComponent<HeadHurtNum>();
		num.m_sprite = new GameObject("Digit").AddComponent<UISprite>();
		num.m_sprite.gameObject.AddComponent<TweenScale>();
		num.DoStart();
		Assert.Empty(m._hurtQueue);
		Assert.Equal(0f, Fill("TopLeft/blood"));
		// On a win, the result panel shows the experience, the second resource's label and amount,
		// and the first dropped item with its count, while its fail part stays hidden.
		Assert.Equal("120", Game.Text(Panel + "Result/Obtain/exp"));
		Assert.Equal("魔素 :", Game.Text(Panel + "Result/Obtain/Resource02Lab"));
		Assert.Equal("30", Game.Text(Panel + "Result/Obtain/Resource02Num"));
		Assert.Equal("item_50005", Game.Find(Panel + "Result/win/0/texture").GetComponent<UISprite>().spriteName);
		Assert.Equal("2", Game.Text(Panel + "Result/win/0/count"));
		Assert.False(Game.Find(Panel + "Result").transform.FindChild("fail").gameObject.activeSelf);
		// The count-down ends the battle: leaving the raid (29/2) brings the town back.
		Game.Run("wait 6");
		Assert.NotEmpty(Game.Sent(29, 2));
		Assert.Null(Game.Find("ANCHOR/BattlePanel(Clone)"));
		Assert.Equal(0, Game.Find("ANCHOR/MainPanel(Clone)").transform.localPosition.x);
		Assert.False(BattleHandle.m_bBattleState);
	}

	/// <summary>
	/// No handle is set up here, so Stage alone sends no 20/9 request, and the fight's data comes
	/// only from the server's 20/1 push.
	/// </summary>
	[Fact]
	public void ServerStartedBattleRefusesAQuickEndBelowLevel37AndALostBattleLeadsToTheHints()
	{
		Game.EnterGame("J22-battle");
		BattleManager m = Stage();
		Game.Push("send 20 1 int:800 int:800 int:100 short:1 int:1011 short:0 short:1 int:2001 short:0 short:5 int:0 int:0 int:500 int:500 int:60 short:1 int:2011 short:0");
		Assert.Empty(Game.Sent(20, 9));
		// Ending the battle early is refused: the floating tip says it opens at level 37 and no
		// 20/7 goes out.
		Game.Run("send ANCHOR BattleClick_EndBattle_Event", "wait 0.5");
		Assert.Equal("37级开放", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Empty(Game.Sent(20, 7));
		// Two seconds pass before the monster's 20/14 strike is pushed; that push runs for three
		// seconds before the 20/5 push follows.
		Game.Run("wait 2");
		// The monster's blocked 900 kills: half of it (the parry split) is queued as the hurt number.
		Game.Push("send 20 14 int:2001 short:3 byte:1 short:1 int:0 int:2011 int:900 short:1 short:0 short:1 int:500 int:20", 3);
		Game.Push("send 20 5 int:2001 short:0 short:0");
		Assert.Equal(HeadHurtNum.DamageType.BLOCK, m._damageType);
		Assert.Equal(new[] { 450 }, m._hurtQueue.ToArray());
		Assert.Equal("noround_02", Game.Find(Panel + "B_Middle/Noround_00").GetComponent<UISprite>().spriteName);
		// On the loss, the experience reads 0 and the win part of the result stays hidden.
		Assert.Equal("0", Game.Text(Panel + "Result/Obtain/exp"));
		Assert.False(Game.Find(Panel + "Result").transform.FindChild("win").gameObject.activeSelf);
		// The fail panel's Partner hint sends 24/0, the same request the partner window's button
		// sends. It also leaves the battle for the town, whose main panel is back at x 0.
		Game.Run("click " + Panel + "Result/fail/Partner", "wait 1");
		Assert.NotEmpty(Game.Sent(24, 0));
		Assert.Null(Game.Find("ANCHOR/BattlePanel(Clone)"));
		Assert.Equal(0, Game.Find("ANCHOR/MainPanel(Clone)").transform.localPosition.x);
	}

	/// <summary>
	/// Opening the skill window asks once for the skills under 21/2. Each later click's packet,
	/// icons and labels are checked in order, so each step relies on the state the step before it
	/// left.
	/// </summary>
	[Fact]
	public void SkillWindowUpgradesTakesOffDragsAndLearnsMovesWithinItsExperienceAndANewFormShows()
	{
		const string Win = "ANCHOR/SkillPanelNew(Clone)/", Bar = Win + "SkillOrder/";
		Game.EnterGame("J23-skills");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_BottomRight/MainPanel_btn_5", "wait 1");
		Assert.Single(Game.Sent(21, 2));
		Assert.Equal("skill_10100101", Game.Find(Win + "Arts_skill1(Clone)/Arts1").GetComponent<UISprite>().spriteName);
		Assert.Equal("skill_10100101", Game.Find(Bar + "order1").GetComponent<UISprite>().spriteName);
		// The cost label carries a colour tag before the numbers and is matched exactly as the
		// label holds it.
		Assert.Equal("魔法消耗 ：[ffe600]2/100", Game.Text(Bar + "cost"));
		// Upgrading sends 21/1; bar slot 1 and the current-skill name then move to the next level,
		// shown as skill_10100102 and Lv2.
		Game.Run("click " + Win + "Upgrade/Button", "wait 1");
		Assert.Equal("00-9A-1D-85", Game.Sent(21, 1)[0]);
		Assert.Equal("skill_10100102", Game.Find(Bar + "order1").GetComponent<UISprite>().spriteName);
		Assert.Equal("tip_gn_02", Game.Find(Bar + "tip1").GetComponent<UISprite>().spriteName);
		Assert.Equal("[32b432]Move 1 Lv2", Game.Text(Win + "CurrentSkill/Name"));
		// Understand on the equipped move sends 21/6 and takes it off the bar. Slot 1 shows the
		// basic icon, and the same button now reads 装备 (equip).
		Game.Run("click " + Win + "Understand/Button", "wait 1");
		Assert.Equal("00-9A-1D-86", Game.Sent(21, 6)[0]);
		Assert.Equal("skill_basic1", Game.Find(Bar + "order1").GetComponent<UISprite>().spriteName);
		Assert.Equal("装备", Game.Text(Win + "Understand/Button"));
		// Dragged onto bar slot 2 (the server's answer to 21/7).
		Game.Push("send 21 7 short:1 short:1 short:2 int:10100102 short:0");
		Assert.Equal("skill_10100102", Game.Find(Bar + "order2").GetComponent<UISprite>().spriteName);
		// Choosing the second move and pressing Understand is refused before anything is sent: the
		// prompt says honour is short and no 21/0 goes out.
		Game.Run("click " + Win + "Arts_skill1(Clone)/Arts2", "click " + Win + "Understand/Button", "wait 0.5");
		Assert.Equal("荣誉不足，无法学习技能！", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		Assert.Empty(Game.Sent(21, 0));
		// After the 15/7 push, the same click is no longer refused: 21/0 is sent, the move's icon
		// changes and the learn effect appears under LearnEffect.
		Game.Push("send 15 7 short:1 short:4 int:60");
		Game.Run("click " + Win + "Understand/Button", "wait 2");
		Assert.Equal("00-9A-1D-E9", Game.Sent(21, 0)[0]);
		Assert.Equal("skill_10100201", Game.Find(Win + "Arts_skill1(Clone)/Arts2").GetComponent<UISprite>().spriteName);
		Assert.NotNull(Game.Find(Win + "LearnEffect/effect_40020(Clone)"));
		// A 21/4 push with id 102 opens the new-skill tip half a second later, named from that id.
		Game.Push("send 21 4 int:102", 0.5f);
		Assert.Equal("Form 102", Game.Text("ANCHOR/NewSkillTipPanel(Clone)/name"));
	}

	[Fact]
	public void ArenaJoinsShowsSidesChallengesMatchesInTheZoneIntoABattleAndSettles()
	{
		const string Arena = "ANCHOR/MainPanel(Clone)/BlackAndWhitePanel(Clone)/", Info = Arena + "BlackAndWhiteInfoPanel/BlackAndWhiteInfo/";
		const string Ann = Arena + "BlackAndWhiteXuanZhanPanel/BlackAndWhiteXuanZhanMove/BlackAndWhiteXuanZhanDrag/BlackAndWhiteXuanZhanPlayer(Clone)/";
		Game.EnterGame("J25-arena");
		// Entering from the day-action panel sends 23/1 once and moves the role to scene 20, which
		// is neither a guild map nor a school lesson map.
		Game.Run("click ANCHOR/DayActionPanel(Clone)/EnterBt", "wait 3");
		Assert.Single(Game.Sent(23, 1));
		Assert.Equal(20, MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID);
		Assert.False(Game.Handle<GuildbossHandle>().isInGuild() || Game.Handle<UISchoolLesson>().IsSchoolLessonMap());
		Assert.Equal("12", Game.Text(Info + "BlackPlayerNum"));
		Assert.Equal("25", Game.Text(Info + "WhiteJifen"));
		Assert.Equal("黑方宣战高手", Game.Text(Arena + "BlackAndWhiteXuanZhanPanel/BlackAndWhiteXuanZhanTitle"));
		Assert.Equal("Ann", Game.Text(Ann + "PlayerName"));
		Assert.Equal("head2001", Game.Find(Ann + "PlayerHead").GetComponent<UISprite>().spriteName);
		// Challenging the announced player sends 23/5, and the player's own win count then reads
		// 1.
		Game.Run("click " + Ann + "PlayerButton", "wait 1");
		Assert.Equal("00-00-02-BD", Game.Sent(23, 5)[0]);
		Assert.Equal("1", Game.Text(Arena + "BlackAndWhiteInfoPanel/BlackAndWhitemyInfo/myWin"));
		// Walking into the matching zone asks for a match (23/3, 1); the matched battle comes through the battle's path.
		Game.Handle<GameRoleInfoHandle>().PlayerMine.transform.position = new Vector3(1000, 5300, 0);
		Game.Run("wait 1");
		Assert.Equal("00-01", Game.Sent(23, 3)[0]);
		// The stage is built only after the match request, and the battle arrives by the 20/1
		// push, which the client runs for two seconds.
		Stage();
		Game.Push("send 20 1 int:800 int:800 int:100 short:1 int:1011 short:0 short:2 int:702 short:3 short:31 int:2001 int:0 int:900 int:900 int:80 short:1 int:1011 short:0", 2);
		Assert.Equal("lv31", Game.Text(Panel + "TopLeft/lv"));
		Assert.Equal("warrior_rb", Game.Find(Panel + "TopLeft/head").GetComponent<UISprite>().spriteName);
		// In this battle, the bottom-right buttons stay hidden.
		Assert.False(Game.Find(Panel).transform.FindChild("B_ButtomRight").gameObject.activeSelf);
		Game.Run("click " + Panel + "Result/Close", "wait 0.5");	// leaving the battle at once
		Assert.False(BattleHandle.m_bBattleState);
		Game.Push("send 23 13 byte:0 int:150 int:250 int:9");   // the arena's end, still in it
		// The settle panel names the winning side and shows the silver carried by the 23/13 push.
		Assert.Equal("胜利方:黑方", Game.Text(Arena + "BlackAndWhiteSettle/SettleLabel/WinLabel"));
		Assert.Equal("250", Game.Text(Arena + "BlackAndWhiteSettle/SettleLabel/yinliang"));
		Game.Run("click " + Arena + "BlackAndWhiteInfoPanel/ExitButton", "wait 3");   // leaving for the town
		// Exit sends 23/6 once, returns the role to scene 1 and removes the arena panel.
		Assert.Single(Game.Sent(23, 6));
		Assert.Equal(1, MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID);
		Assert.Null(Game.Find("ANCHOR/MainPanel(Clone)/BlackAndWhitePanel(Clone)"));
	}

	[Fact]
	public void JiangHuShowsItsFloorsSweepsRefusesAPaidSweepBelowVipAndChallengesIntoTheBattle()
	{
		const string Win = "ANCHOR/JiangHuChallengePanel(Clone)/JiangHuChallengPanel/";
		Game.EnterGame("J26-jianghu");
		// Entering sends 25/1, and the panel shows the current floor, the reward, the rival's
		// name, an item icon and the recommended power.
		Game.Run("click ANCHOR/DayActionPanel(Clone)/EnterBt", "wait 1");
		Assert.Single(Game.Sent(25, 1));
		Assert.Equal("2", Game.Text(Win + "CurrentPos"));
		Assert.Equal("180", Game.Text(Win + "Reward1"));
		Assert.Equal("JiangHu Floor 1", Game.Text(Win + "Role2Name"));
		Assert.Equal("icon_42001", Game.Find(Win + "Item1").GetComponent<UISprite>().spriteName);
		Assert.Equal("[-]推荐战斗力：[ffe600]3000", Game.Text("ANCHOR/JiangHuChallengePanel(Clone)/Varible/fightValue"));
		// The day's free sweep (25/2) runs its effect; the second needs VIP 2: the role (VIP 0) is told so and the button is off.
		Game.Run("click " + Win + "ReSetButton", "wait 2.5");
		// One click sends exactly one 25/2, and the label then says that a higher VIP gives more
		// sweeps.
		Assert.Single(Game.Sent(25, 2));
		Assert.Equal("VIP等级越高,扫荡次数越多", Game.Text(Win + "ResetGold"));
		Assert.False(Game.Find(Win + "ReSetButton").GetComponent<BoxCollider>().enabled);
		Game.Run("click " + Win + "ReSetButton");   // a disabled collider takes no click: no paid sweep is offered
		Assert.Null(Game.Find("ANCHOR/ChooseTipPanel2(Clone)"));
		// Challenging sends 25/5, and the client leaves for scene 30 through 29/1.
		Game.Run("click " + Win + "KillButton", "wait 2");
		Assert.Equal("00-10-0D-62", Game.Sent(25, 5)[0]);
		Assert.Equal("00-1E", Game.Sent(29, 1)[0]);
		Assert.Equal(30, MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID);
		Stage();	// the floor's map is loaded: its stage asks for the fight
		Game.Run("wait 2");
		// The stage's request goes out under 25/3 with the same payload as the 25/5 challenge, and
		// the challenge panel is gone by then.
		Assert.Equal("00-10-0D-62", Game.Sent(25, 3)[0]);
		Assert.Null(Game.Find("ANCHOR/JiangHuChallengePanel(Clone)"));
		Assert.Equal("head_2002", Game.Find(Panel + "TopLeft/head").GetComponent<UISprite>().spriteName);
		Assert.Equal("lv6", Game.Text(Panel + "TopLeft/lv"));
		// After the result is closed and 33/4 is pushed, reopening sends a second 25/1, and the
		// shown position stays 2.
		Game.Run("click " + Panel + "Result/Close", "wait 0.5");
		Game.Push("send 33 4 byte:0 int:6");
		Game.Run("click ANCHOR/DayActionPanel(Clone)/EnterBt", "wait 1");
		Assert.Equal(2, Game.Sent(25, 1).Length);
		Assert.Equal("2", Game.Text(Win + "CurrentPos"));
	}

	/// <summary>
	/// Each assertion depends on the clicks before it, so the steps of this test must keep their
	/// order.
	/// </summary>
	[Fact]
	public void PartnersListRestFosterAndSaveUpgradeTheSkillAutoBuyRefuseWhatTheBagLacksAndTheSoulShowsInTheRoleWindow()
	{
		const string Win = "ANCHOR/PartnerPanel_New(Clone)/", List = Win + "PartnerInviteBackground/PartnerPanel/", Train = Win + "PartnerTrain/";
		Game.EnterGame("J24-partners");
		Game.Run("click ANCHOR/MainPanel(Clone)/M_BottomRight/MainPanel_btn_3", "wait 1");
		Assert.Single(Game.Sent(24, 0));
		Assert.Equal("Partner 1070001", Game.Text(List + "PartnerItem0/InfoButton/LabelName"));
		// Partner 0 carries the in-battle mark, partner 1 the plain background, and the label
		// counts 1 of 5 partners in battle.
		Assert.True(Game.Find(List + "PartnerItem0/InfoButton/SpBattle").activeSelf);
		Assert.Equal("btnl_03", Game.Find(List + "PartnerItem1/InfoButton/SpBg").GetComponent<UISprite>().spriteName);
		Assert.Equal("出战伙伴:[ffe600]1/5[-]", Game.Text(Win + "PartnerInviteBackground/BG/Label2"));
		// Unticking the battle box sends 24/9; after four seconds, the count reads 0/5 and the
		// box's background shows sl_not.
		Game.Run("click " + Win + "PartnerMain/BattleCheckBox", "wait 4");
		Assert.Equal("00-00-00-0B", Game.Sent(24, 9)[0]);
		Assert.Equal("出战伙伴:[ffe600]0/5[-]", Game.Text(Win + "PartnerInviteBackground/BG/Label2"));
		Assert.Equal("sl_not", Game.Find(Win + "PartnerMain/BattleCheckBox/Background").GetComponent<UISprite>().spriteName);
		// Opening the train tab, choosing primary training and training sends 24/4, and the
		// trained vitality shows 3 in green before saving.
		Game.Run("click " + Win + "PartnerMain/CheckButton/Train", "click " + Win + "UI/spPrimaryBtn", "click " + Train + "TrianButton", "wait 1");
		Assert.Equal("00-00-00-0B-00-02", Game.Sent(24, 4)[0]);
		Assert.Equal("[008000]3[-]", Game.Text(Train + "TrainVitality/Value"));
		// After saving, the base vitality shows +5 added and the trained value reads 0.
		Game.Run("click " + Train + "TrianSaveButton", "wait 1");
		Assert.Equal("[ffe600]+5[-]", Game.Text(Train + "BaseVitality/AddLabel"));
		Assert.Equal("0", Game.Text(Train + "TrainVitality/Value"));
		// The skill tab's move button raises the partner's move to Lv.2.
		Game.Run("click " + Win + "PartnerMain/CheckButton/Skill", "click " + Win + "PartnerMove/PartnerMoveButton", "wait 1");
		Assert.Equal("Lv.2", Game.Text(Win + "PartnerMove/PartnerMoveLv"));
		// Starting is refused while the bag lacks 侠义丹; after the buy button, the next start sends
		// 24/3.
		Game.Run("click " + Win + "PartnerMain/CheckButton/Close", "click " + Win + "PartnerClose/StartButton", "wait 0.2");
		Assert.Equal("侠义丹不足！", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Game.Run("click " + Win + "PartnerClose/BuyButton", "click " + Win + "PartnerClose/StartButton", "wait 0.2");
		Assert.Equal("00-00-00-0B-00-00-00-01", Game.Sent(24, 3)[0]);
		// Inviting partner 1 is refused for lack of fragments, and no 24/2 is sent.
		Game.Run("click " + List + "PartnerItem1/InfoButton", "click " + Win + "ZhaoHuan/InviteButton", "wait 0.2");
		Assert.Equal("所需碎片不足", Game.Text("ANCHOR/PromptPanel(Clone)/PromptPanel/Label"));
		Assert.Empty(Game.Sent(24, 2));
		// Its 10 stones in two stacks (6 and 4) make it ready: it leads the reopened list and is summoned (24/2).
		Game.Push("send 15 5 short:2 int:21 int:50076 byte:2 short:6 byte:2 int:0 string:Stone int:22 int:50076 byte:2 short:4 byte:3 int:0 string:Stone", 0.2f);
		// Closing and reopening rebuilds the list, so the partner now ready sits in slot 0, and
		// inviting it sends 24/2.
		Game.Run("send ANCHOR PartnerClose_Event", "click ANCHOR/MainPanel(Clone)/M_BottomRight/MainPanel_btn_3", "wait 1");
		Game.Run("click " + List + "PartnerItem0/InfoButton", "click " + Win + "ZhaoHuan/InviteButton", "wait 0.2");
		Assert.Equal("00-10-53-B3", Game.Sent(24, 2)[0]);
		// The soul (13/35 at the town's load: level 1, 40 exp) in the role window; a failed upgrade (13/36) says why.
		Game.Run("send ANCHOR Role_Event", "wait 1");
		// The soul's progress reads 40 of 200 experience in the role window.
		Assert.Equal("40/200", Game.Text("ANCHOR/RolePanel(Clone)/RoleItem/RoleAction/RoleSoul/Panel/ProgressExp/Label"));
		// A 13/36 failure puts its reason in the floating tip.
		Game.Push("send 13 36 byte:0 short:1 int:40");
		Assert.Equal("碎片不足，升级失败", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
	}
}
