using UnityEngine;
using Xunit;

// Mail, VIP and top-up, mounts and draws, run from the start against the server stand-in.
[Collection("engine")]
public class MoneyTests
{
	const string Mail = "ANCHOR/EmailPanel(Clone)/", Row = Mail + "Main/Content/MainList/EmailPanelMainShow";

	[Fact]
	public void MailListReadTakeAttachmentsAndDelete()
	{
		Game.EnterGame("J15-mail");
		Game.Push("send 18 2 short:1");
		Assert.True(Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").activeSelf);
		Game.Run("send ANCHOR Main_Email_Event", "wait 1");
		Assert.Equal("Gift", Game.Text(Row + "0/Subject0"));
		Assert.Equal("icn_unrd", Game.Find(Row + "0/Read/Background0").GetComponent<UISlicedSprite>().spriteName);
		Assert.Equal("Sys", Game.Text(Row + "1/Sendman1"));
		Game.Run("click " + Row + "0", "wait 1");
		Assert.Equal("00-00-00-07", Game.Sent(18, 4)[0]);
		Assert.Equal("Take it", Game.Text(Mail + "Content/Matter/MatterTextList/LabelPanel/label"));
		Assert.Equal("300", Game.Text(Mail + "Content/Matter/Item0/ValueLabel"));
		Assert.Equal("2", Game.Text(Mail + "Content/Matter/MatterList/EmailPanelContentMatterp0"));
		Game.Run("send ANCHOR Email_DrawAll_Event", "wait 1");
		Assert.Equal("00-00-00-07", Game.Sent(18, 3)[0]);
		Assert.Equal("", Game.Text(Mail + "Content/Matter/Item0/ValueLabel"));
		Game.Run("send ANCHOR Email_ContentClose_Event", "click " + Row + "1/Choose1", "send ANCHOR Email_Del_Event", "wait 1");
		Assert.Equal("00-01-00-00-00-04", Game.Sent(18, 1)[0]);
		Assert.Equal(1, Game.Find(Mail + "Main/Content/MainList").transform.childCount);
		Game.Run("send ANCHOR Email_ListClose_Event", "wait 0.1");
		Assert.False(Game.Find("ANCHOR/MainPanel(Clone)/M_TopLeft").transform.FindChild("MainPanel_Letter_icon").gameObject.activeSelf);
	}

	[Fact]
	public void DeletingAnUnreadMailAsksFirstAndAListSentAgainShowsEachMailOnce()
	{
		Game.EnterGame("J15-mail");
		Game.Run("send ANCHOR Main_Email_Event", "wait 1", "send ANCHOR Bag_Email_Event", "wait 1");
		Assert.Equal("Notice", Game.Text(Row + "1/Subject1"));
		Game.Run("click " + Row + "0/Choose0", "send ANCHOR Email_Del_Event", "wait 0.5");
		Assert.StartsWith("您删除的邮件中还包含未领取附件", Game.Text("ANCHOR/ChooseTipPanel(Clone)/ChooseTipPanel_Label"));
		Assert.Empty(Game.Sent(18, 1));
		Game.Run("send ANCHOR ChooseTipWindow_Yes", "wait 0.5");
		Assert.Equal("00-01-00-00-00-07", Game.Sent(18, 1)[0]);
	}
}
