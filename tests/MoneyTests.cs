/*
 * Runs mail, VIP and top-up, mounts and draws end to end, in the same way as the other test
 * classes: a named script enters the game, then clicks, sent events and pushed server packets
 * drive the screens. Assertions read labels, sprites, panel positions and the hex payloads
 * returned by Game.Sent.
 */
using UnityEngine;
using Xunit;

// Mail, VIP and top-up, mounts and draws, run from the start against the server stand-in.
[Collection("engine")]
public class MoneyTests
{
	/// <summary>
	/// Row has no index, so callers append the row number, as in Row + "0/Subject0".
	/// </summary>
	const string Mail = "ANCHOR/EmailPanel(Clone)/", Row = Mail + "Main/Content/MainList/EmailPanelMainShow";

	[Fact]
	public void MailListReadTakeAttachmentsAndDelete()
	{
		Game.EnterGame("J15-mail");
		// A 18/2 notice alone turns on the letter icon on the main panel.
		Game.Push("send 18 2 short:1");
		Assert.True(Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").activeSelf);
		Game.Run("send ANCHOR Main_Email_Event", "wait 1");
		Assert.Equal("Gift", Game.Text(Row + "0/Subject0"));
		// Row 0 starts unread, shown with the icn_unrd sprite.
		Assert.Equal("icn_unrd", Game.Find(Row + "0/Read/Background0").GetComponent<UISlicedSprite>().spriteName);
		Assert.Equal("Sys", Game.Text(Row + "1/Sendman1"));
		Game.Run("click " + Row + "0", "wait 1");
		// Opening a mail sends 18/4 and shows its text, an attachment value of 300 and an item
		// count of 2.
		Assert.Equal("00-00-00-07", Game.Sent(18, 4)[0]);
		Assert.Equal("Take it", Game.Text(Mail + "Content/Matter/MatterTextList/LabelPanel/label"));
		Assert.Equal("300", Game.Text(Mail + "Content/Matter/Item0/ValueLabel"));
		Assert.Equal("2", Game.Text(Mail + "Content/Matter/MatterList/EmailPanelContentMatterp0"));
		Game.Run("send ANCHOR Email_DrawAll_Event", "wait 1");
		// Taking all attachments sends 18/3 with the same payload as the read request, and empties
		// the value label.
		Assert.Equal("00-00-00-07", Game.Sent(18, 3)[0]);
		Assert.Equal("", Game.Text(Mail + "Content/Matter/Item0/ValueLabel"));
		Game.Run("send ANCHOR Email_ContentClose_Event", "click " + Row + "1/Choose1", "send ANCHOR Email_Del_Event", "wait 1");
		// Deleting the checked row 1 sends 18/1 and leaves one row in the list.
		Assert.Equal("00-01-00-00-00-04", Game.Sent(18, 1)[0]);
		Assert.Equal(1, Game.Find(Mail + "Main/Content/MainList").transform.childCount);
		Game.Run("send ANCHOR Email_ListClose_Event", "wait 0.1");
		// Closing the list hides the letter icon again.
		Assert.False(Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft").transform.FindChild("MainPanel_Letter_icon").gameObject.activeSelf);
	}

	[Fact]
	public void DeletingAnUnreadMailAsksFirstAndAListSentAgainShowsEachMailOnce()
	{
		Game.EnterGame("J15-mail");
		// The list is opened a second time through the bag's mail event. Row 1 still shows Notice,
		// so no mail appears twice.
		Game.Run("send ANCHOR Main_Email_Event", "wait 1", "send ANCHOR Bag_Email_Event", "wait 1");
		Assert.Equal("Notice", Game.Text(Row + "1/Subject1"));
		Game.Run("click " + Row + "0/Choose0", "send ANCHOR Email_Del_Event", "wait 0.5");
		// Deleting a mail that still has unclaimed attachments asks first (未领取附件), and nothing is
		// sent before the answer.
		Assert.StartsWith("您删除的邮件中还包含未领取附件", Game.Text("ANCHOR/ChooseTipPanel(Clone)/ChooseTipPanel_Label"));
		Assert.Empty(Game.Sent(18, 1));
		Game.Run("send ANCHOR ChooseTipWindow_Yes", "wait 0.5");
		// Only the confirm sends the 18/1 delete.
		Assert.Equal("00-01-00-00-00-07", Game.Sent(18, 1)[0]);
	}

	const string Vip = "ANCHOR/VipViewPanel(Clone)/", Pay = "ANCHOR/ChosePayPanel(Clone)/";

	[Fact]
	public void VipWindowShowsTiersAndATopUpOrderCreditsNothing()
	{
		Game.EnterGame("J16-vip");
		Game.Run("send ANCHOR OpenVipView", "wait 1");
		// VIP progress reads 1500/3000 toward VIP2, and the main panel shows the VIP1 sprite.
		Assert.Equal("1500/3000", Game.Text(Vip + "Prepaid"));
		Assert.Equal("VIP2", Game.Text(Vip + "NextVipLab03"));
		Assert.Equal("VIP 1", Game.Text(Vip + "MaskPanel/AlternativeContent/AlternativeContent0/Vip1/Label"));
		Assert.Equal("main_vip1", Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_vip_Spriet/MainPanel_vip_Spriet1").GetComponent<UISprite>().spriteName);
		Game.Run("send ANCHOR ClickPrepaidButton", "type " + Pay + "ChosePayInput 30", "click " + Pay + "PayYes", "wait 1");
		// A top-up of 30 sends 13/21, and the order number 9001 from the reply is stored in
		// payInfo.
		Assert.Equal("00-00-01-2C", Game.Sent(13, 21)[0]);
		Assert.Equal(9001, MainScript.m_GameSocket.m_roleMessage.payInfo.payNOId);
		// The order alone credits nothing: progress and gold are unchanged.
		Assert.Equal("1500/3000", Game.Text(Vip + "Prepaid"));
		Assert.Equal("100", Game.Text("ANCHOR/MainPanel(Clone)/M_TopLeft/gold/MainPanel_gold_Label"));
	}

	[Fact]
	public void TopUpAmountMustBeAWholeNumberAndOnlyOwnVipInfoUpdatesTheWindow()
	{
		Game.EnterGame("J16-vip");
		Game.Run("send ANCHOR OpenVipView", "wait 1", "send ANCHOR ClickPrepaidButton");
		// Both a fraction and non-numeric text fail the 1–999999 whole-number check, and the input
		// clears after each.
		foreach (string amount in new[] { "1.5", "abc" })
		{
			Game.Run("type " + Pay + "ChosePayInput " + amount, "click " + Pay + "PayYes", "wait 0.1");
			Assert.Equal("输入1~999999的金额！", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
			Assert.Equal("", Game.Text(Pay + "ChosePayInput/ChosePayInputLabel"));
		}
		// The rejected amounts send no 13/21.
		Assert.Empty(Game.Sent(13, 21));
		Game.Push("send 13 22 int:777 short:3 int:9000");
		// The packet carrying 777 leaves the window as it was.
		Assert.Equal("1500/3000", Game.Text(Vip + "Prepaid"));
		Game.Push("send 13 22 int:501 short:2 int:3200");
		// The packet carrying 501 moves progress to 3200/4000 and switches the main-panel sprite
		// to VIP2.
		Assert.Equal("3200/4000", Game.Text(Vip + "Prepaid"));
		Assert.Equal("main_vip2", Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_vip_Spriet/MainPanel_vip_Spriet1").GetComponent<UISprite>().spriteName);
		// The update left exactly one VipViewHandle on the mask panel.
		Assert.Single(Game.Find(Vip + "MaskPanel").GetComponents<VipViewHandle>());
	}

	const string Mount = "ANCHOR/MountPanel(Clone)/";

	[Fact]
	public void MountWindowShowsTrainingRanksAndLooksAndTrainsUsesALookAndRaisesARank()
	{
		Game.EnterGame("J17-mount");
		Game.Run("send ANCHOR OpenMountWindow_Event", "wait 1");
		Assert.Equal("3/15", Game.Text(Mount + "Train/TrainList/TrainItem0/per"));
		Assert.Equal("12[ffffff]级", Game.Text(Mount + "Train/Des/Value"));
		// The remaining time is shown as hours, minutes and seconds (小时, 分, 秒).
		Assert.Equal("1小时1分40秒", Game.Text(Mount + "Horse/HorseList/HorseItem1/TimeValue"));
		Assert.Equal("1级/10级", Game.Text(Mount + "Soma/SomaListPanel/SomaItem0/Level"));
		Game.Run("click " + Mount + "Train/TrainButton", "wait 0.1");
		// Training asks to spend 5 diamonds. The confirm sends 47/4, and training progress goes
		// from 3/15 to 4/15.
		Assert.Equal("是否花费5钻石进行训练？", Game.Text("ANCHOR/MountChoosePanel(Clone)/Label"));
		Game.Run("click ANCHOR/MountChoosePanel(Clone)/Yes", "wait 1");
		Assert.Equal("00-00-00-01-00-00", Game.Sent(47, 4)[0]);
		Assert.Equal("4/15", Game.Text(Mount + "Train/TrainList/TrainItem0/per"));
		Game.Run("click " + Mount + "CheckMenu/Horse", "click " + Mount + "Horse/HorseList/HorseItem1/Checkbox", "click " + Mount + "Horse/UseHorseButton", "wait 1");
		// Using the second look sends 47/6, and the training tab then names Horse 2.
		Assert.Equal("00-00-03-EA", Game.Sent(47, 6)[0]);
		Assert.Equal("Horse 2", Game.Text(Mount + "Train/Name"));
		Game.Run("click " + Mount + "CheckMenu/Soma", "click " + Mount + "Soma/SomaListPanel/SomaItem0/UpgradeButton", "wait 1");
		Assert.Equal("00-00-00-01", Game.Sent(47, 5)[0]);
		// Upgrading the first rank sends 47/5 and raises it from level 1 to level 2.
		Assert.Equal("2级/10级", Game.Text(Mount + "Soma/SomaListPanel/SomaItem0/Level"));
	}

	[Fact]
	public void BatchTrainingNeedsVip6AFreshListReplacesTheOldAndAnExpiredLookFallsBack()
	{
		Game.EnterGame("J17-mount");
		Game.Run("send ANCHOR OpenMountWindow_Event", "wait 1", "click " + Mount + "Train/TrainBatchButton", "wait 0.1");
		// Batch training below VIP6 shows a tip and sends no 47/4.
		Assert.Equal("VIP6以上才能使用批量训练", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Empty(Game.Sent(47, 4));
		Game.Push("send 47 1 int:1001 short:1 int:3 int:1 short:13 int:7");
		// A fresh 47/1 list replaces the old values, so progress reads 7/20.
		Assert.Equal("7/20", Game.Text(Mount + "Train/TrainList/TrainItem0/per"));
		Game.Push("send 47 10 int:1002");
		// A 47/10 for 1002 marks that look as not activated (未激活) and clears its time. The horse
		// tab's name then shows Horse 1.
		Assert.Equal("Horse 2(未激活)", Game.Text(Mount + "Horse/HorseList/HorseItem1/TimeDes"));
		Assert.Equal("", Game.Text(Mount + "Horse/HorseList/HorseItem1/TimeValue"));
		Assert.Equal("Horse 1", Game.Text(Mount + "Horse/Name"));
	}

	[Fact]
	public void AHorseLookUsedFromTheBagOpensTheMountWindowOnTheHorseTab()
	{
		Game.EnterGame("J17-mount");
		// Adds a look item to bag cell 3 so the test can use it from the bag.
		Game.Push("send 15 5 short:1 int:4 int:70025 byte:2 short:1 byte:4 int:0 string:Look");
		Game.Run("send ANCHOR Main_BagBt_Event", "wait 1", "click BagPage0/Item3", "click ANCHOR/BagPanel(Clone)/Bag/Button/BtnUse", "wait 1");
		// Tabs are switched by position: the horse tab sits at y 0 and the training tab is moved
		// to y 2000.
		Assert.Equal(0f, Game.Find(Mount + "Horse").transform.localPosition.y);
		Assert.Equal(2000f, Game.Find(Mount + "Train").transform.localPosition.y);
	}

	const string Draw = "ANCHOR/DrawPanel(Clone)/";

	[Fact]
	public void DrawWindowShowsFreeDrawsAndADrawShowsItsItemsAndRefreshesTheInfo()
	{
		Game.EnterGame("J18-draw");
		Game.Run("send ANCHOR OpenDrawUI", "wait 1");
		// The first draw shows 7 of 10 free draws left and costs nothing (免费). The third counts
		// down to its next free draw (后免费) and costs 288.
		Assert.Equal("免费次数 7/10", Game.Text(Draw + "ZhaoHuan01/Des"));
		Assert.Equal("免费", Game.Text(Draw + "ZhaoHuan01/Cost"));
		Assert.EndsWith(" 后免费", Game.Text(Draw + "ZhaoHuan03/Des"));
		Assert.Equal("288", Game.Text(Draw + "ZhaoHuan03/Cost"));
		Game.Run("click " + Draw + "ZhaoHuan01/DrawBtn", "wait 3");
		// A draw sends 49/2 and shows the items won, here Potion x2.
		Assert.Equal("00-00-00-00", Game.Sent(49, 2)[0]);
		Assert.Equal("Potion", Game.Text(Draw + "ShowItem/ItemsList/DrawItem(Clone)/Name"));
		Assert.Equal("2", Game.Text(Draw + "ShowItem/ItemsList/DrawItem(Clone)/Count"));
		Assert.Equal("20000", Game.Text(Draw + "ShowItem/After/Cost"));
		// 49/0 has been sent twice, once on opening and once after the draw, to refresh the info.
		Assert.Equal(2, Game.Sent(49, 0).Length);
	}

	[Fact]
	public void AVipDrawOfAPartnerShowsItsCardUntilClickedOn()
	{
		Game.EnterGame("J18-draw");
		Game.Run("send ANCHOR OpenDrawUI", "wait 1", "click " + Draw + "ZhaoHuan05/DrawBtn", "wait 3");
		// The partner card shows face on, with no rotation.
		Assert.Equal("Partner 1070002", Game.Text(Draw + "Hero/KaPai/Name"));
		Assert.Equal(Quaternion.identity, Game.Find(Draw + "Hero/KaPai").transform.localRotation);
		Game.Run("click " + Draw + "Hero/Click", "wait 1");
		// The first click explains that the hero is already owned and that its 2-star card becomes
		// 5 soul stones.
		Assert.Equal("已拥有此英雄，2星卡牌转化为灵魂石5个", Game.Text(Draw + "Hero/NotNewPartner/Des"));
		Game.Run("click " + Draw + "Hero/Click", "wait 1");
		// The second click shows the resulting Soul Stone item in the item list.
		Assert.Equal("Soul Stone", Game.Text(Draw + "ShowItem/ItemsList/DrawItem(Clone)/Name"));
	}

	[Fact]
	public void ARefusedDrawShowsTheCueAndANewCountdownReplacesTheRunningOne()
	{
		Game.EnterGame("J18-draw");
		Game.Run("send ANCHOR OpenDrawUI", "wait 1", "click " + Draw + "ZhaoHuan02/DrawBtn", "wait 1");
		// A refused 49/4 draw shows its cue in the prompt and keeps the item view hidden.
		Assert.Equal("00-00-00-02", Game.Sent(49, 4)[0]);
		Assert.Equal("Not enough silver", Game.Text("PromptPanel/Label"));
		Assert.False(Game.Find("ANCHOR/DrawPanel(Clone)").transform.FindChild("ShowItem").gameObject.activeSelf);
		Game.Push("send 49 0 int:1 int:501 int:600 int:590 int:3 int:0 int:0 int:0 int:0", 0.5f);
		Game.Push("send 49 0 int:1 int:501 int:600 int:598 int:3 int:0 int:0 int:0 int:0", 1.7f);
		// The two 49/0 packets differ only in one value. The label shows 00:01 from the later
		// countdown, which has taken over from the first.
		Assert.Equal("00:01 后免费", Game.Text(Draw + "ZhaoHuan01/Des"));
		Assert.Equal("20000", Game.Text(Draw + "ZhaoHuan01/Cost"));
	}
}
