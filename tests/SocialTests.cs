using UnityEngine;
using Xunit;

// Friends, chat, rankings, achievements and function explanations, run from the start against the server stand-in.
[Collection("engine")]
public class SocialTests
{
	const string Fp = "ANCHOR/FriendPanel(Clone)/", Rows = Fp + "ContactInterface/ContactInterfacefriendList/FriendStrangerfriend(Clone)";

	[Fact]
	public void FriendListAcceptChatAndDelete()
	{
		Game.EnterGame("J19-friends");
		Game.Run("send ANCHOR Main_FriendBt_Event", "wait 1");
		Assert.Equal("Ann", Game.Text(Rows + "0/name"));
		Assert.Equal("[969696]Bob", Game.Text(Rows + "1/name"));
		Assert.Equal("Eve", Game.Text(Fp + "FriendList/FriendListPanel/ApplyFriend(Clone)/Name"));
		Game.Run("click " + Fp + "FriendList/FriendListPanel/ApplyFriend(Clone)/Ok", "wait 1");
		Assert.Equal("00-00-02-5D-01", Game.Sent(14, 3)[0]);
		Assert.Equal("[-]好友上限: [ffe600]3/50", Game.Text(Fp + "ContactInterface/ButtleEvent/Friend/Des"));
		Game.Run("click " + Rows + "2", "type " + Fp + "ContactInterface/ContactInterfaceInput hi", "send ANCHOR FriendStranger_Send_Event", "wait 1");
		Assert.Equal("00-00-02-5D-00-02-68-69", Game.Sent(14, 10)[0]);
		Assert.Equal("[ffe600]Hero:[-]\nhi\n[ffe600]Eve:[-]\nhi Hero\n", Game.Text(Fp + "ContactInterface/Panel/ContactInterfacePromptLabel"));
		Game.Run("click " + Rows + "1", "send ANCHOR DeleteBlack_Event", "send ANCHOR ChooseTipWindow_Yes", "wait 1");
		Assert.Equal("00-00-02-5A", Game.Sent(14, 4)[0]);
		Assert.Equal("Eve", Game.Text(Rows + "1/name"));
		Assert.Equal(2, Game.Find(Fp + "ContactInterface/ContactInterfacefriendList").transform.childCount);
	}

	[Fact]
	public void ApplicationWhileClosedShowsBubbleAndRefusingTheLastClosesTheWindow()
	{
		Game.EnterGame("J19-friends");
		Game.Push("send 14 2 int:606 string:Fay short:9 byte:2 short:0");
		Game.Run("click ANCHOR/MainPanel(Clone)/Middle/FriendTip/bubbleTip", "wait 0.2");
		Assert.Equal("9[ffffff]级", Game.Text(Fp + "FriendList/FriendListPanel/ApplyFriend(Clone)/Level"));
		Game.Run("click " + Fp + "FriendList/FriendListPanel/ApplyFriend(Clone)/Chanel", "wait 1");
		Assert.Equal("00-00-02-5E-00", Game.Sent(14, 3)[0]);
		Assert.Null(Game.Find(Fp));
	}

	[Fact]
	public void StrangersRefreshIsLockedAndAnEmptyNameIsRefused()
	{
		Game.EnterGame("J19-friends");
		Game.Run("send ANCHOR Main_FriendBt_Event", "wait 1", "send ANCHOR RandomFriend_Event", "wait 1", "send ANCHOR RandomFriend_Event", "wait 1");
		Assert.Single(Game.Sent(14, 8));
		Assert.Equal("mage_lb", Game.Find(Fp + "AddFriendList/FriendListPanel").transform.GetChild(1).FindChild("Head").GetComponent<UISprite>().spriteName);
		Game.Run("send ANCHOR Friend_Add_Event", "send ANCHOR FriendList_Add_Event");
		Assert.Equal("添加好友名字不能为空", Game.Text("ANCHOR/FloatingTipPanel(Clone)/FloatingTip"));
		Assert.Empty(Game.Sent(14, 2));
	}
}
