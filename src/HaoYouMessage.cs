/*
 * Decodes friend sub-messages. Most replies are read into a node made in the constructor and
 * overwritten each time, then a ReceiveState goes to ReceiveTest.LockMsgMethod so the friend UI
 * can read that node. Friend requests, accept/refuse replies and chats get fresh objects instead,
 * because they are kept in the dictionary, set to null, or stored in the unread list. The stranger
 * sub-message has no body and only signals.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 好友协议 (HAOYOUMESSAGE 14): reads each reply into its node and signals UIHaoYouHandle.
/// </summary>
public class HaoYouMessage
{
	public GameSocket m_GameSocket;

	public FriendNode m_frienndNode;	//好友和黑名单列表
	public Dictionary<int, CApplyAddFriendNode> m_dicFriendNode;	//收到的好友申请, 按申请人ID
	public COkChanelAddFriendNode m_COkChanelAddFriendNode;	//同意后新加的好友, 拒绝时为null
	public FriendDeleteNode m_FriendDeleteNode;
	public PullBlacklistNode m_PullBlacklistNode;
	public RemoveBlackNode m_RemoveBlackNode;
	public FriendRandomContainer m_FriendRandomContainerNode;
	public RefreshFriendNode m_RefreshFriendNode;
	public FriendChatNode m_FriendChatNode;	//最新一条聊天
	public List<FriendChatNode> m_listNode;	//未读聊天, 关闭窗口时清空

	public HaoYouMessage()
	{
		m_frienndNode = new FriendNode();
		m_dicFriendNode = new Dictionary<int, CApplyAddFriendNode>();
		// Each AGREE_REFUSE reply replaces or nulls this, so this instance is only what readers
		// see before the first reply.
		m_COkChanelAddFriendNode = new COkChanelAddFriendNode();
		m_FriendDeleteNode = new FriendDeleteNode();
		m_PullBlacklistNode = new PullBlacklistNode();
		m_RemoveBlackNode = new RemoveBlackNode();
		m_FriendRandomContainerNode = new FriendRandomContainer();
		m_RefreshFriendNode = new RefreshFriendNode();
		m_FriendChatNode = new FriendChatNode();
		m_listNode = new List<FriendChatNode>();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log("HaoYouMessage 好友 :" + nSub);
		switch (nSub)
		{
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.HAOYOU_INIT:
			// The init reply overwrites the same FriendNode in place rather than creating a new
			// one.
			m_frienndNode.Read(m_GameSocket.m_RecvCache);
			ReceiveTest.LockMsgMethod(ReceiveState.HaoYouInit);
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.APPLY_HAOYOU:
			ApplyHaoYou_Event();
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.AGREE_REFUSE:
			AgreeRefuse_Event();
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.DELETE_HAOYOU:
			m_FriendDeleteNode.Read(m_GameSocket.m_RecvCache);
			ReceiveTest.LockMsgMethod(ReceiveState.Delete_HaoYou);
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.PULLINBLACKLIST:
			m_PullBlacklistNode.Read(m_GameSocket.m_RecvCache);
			ReceiveTest.LockMsgMethod(ReceiveState.PullIn_BlackList);
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.PULLOUTBLACKLIST:
			m_RemoveBlackNode.Read(m_GameSocket.m_RecvCache);
			ReceiveTest.LockMsgMethod(ReceiveState.Out_BlackList);
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.RANDOM:
			m_FriendRandomContainerNode.Read(m_GameSocket.m_RecvCache);
			ReceiveTest.LockMsgMethod(ReceiveState.Random_HaoYou);
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.REFRESHHAOYOULIST:
			m_RefreshFriendNode.Read(m_GameSocket.m_RecvCache);
			ReceiveTest.LockMsgMethod(ReceiveState.Refurbish_HaoYou);
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.HAOYOUCHAT:
			FriendChat_Event();
			break;
		case (int)GAMEMESSAGE.HAOYOU_MESSAGE.STRANGER:	//no body
			ReceiveTest.LockMsgMethod(ReceiveState.StrangerChat);
			break;
		}
	}

	/// <summary>
	/// Someone asks to be our friend: the request waits in m_dicFriendNode until it is answered.
	/// </summary>
	private void ApplyHaoYou_Event()
	{
		CApplyAddFriendNode node = new CApplyAddFriendNode();
		node.Read(m_GameSocket.m_RecvCache);
		// The indexer is used instead of Add, so a second request from the same user id replaces
		// the first rather than throwing.
		m_dicFriendNode[node.m_nUserId] = node;
		ReceiveTest.LockMsgMethod(ReceiveState.NewFriend);
	}

	/// <summary>
	/// A byte type (1 接受, 0 拒绝); an accepted reply carries the new friend.
	/// </summary>
	private void AgreeRefuse_Event()
	{
		// It is nulled first, so any type byte other than 1 leaves it null, and readers take that
		// as a refusal.
		m_COkChanelAddFriendNode = null;
		if (m_GameSocket.m_RecvCache.ReadByte() == 1)
		{
			m_COkChanelAddFriendNode = new COkChanelAddFriendNode();
			m_COkChanelAddFriendNode.Read(m_GameSocket.m_RecvCache);
		}
		ReceiveTest.LockMsgMethod(ReceiveState.Agree_refuse);
	}

	/// <summary>
	/// A fresh node per message, so the unread list keeps every one.
	/// </summary>
	private void FriendChat_Event()
	{
		m_FriendChatNode = new FriendChatNode();
		m_FriendChatNode.Read(m_GameSocket.m_RecvCache);
		m_listNode.Add(m_FriendChatNode);
		ReceiveTest.LockMsgMethod(ReceiveState.ChatTip);
	}
}
