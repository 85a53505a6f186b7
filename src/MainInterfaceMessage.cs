using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 限时活动 (NEWOPERATETIP 42): each notice is queued for UIGameMainInterfaceHandle, which takes
/// one per ReceiveState.
/// </summary>
public class MainInterfaceMessage
{
	public GameSocket m_GameSocket;

	public Queue<NewOperateNode> m_OperateQueue;
	public Queue<ActivePushNode> activePushQueue;

	public MainInterfaceMessage()
	{
		m_OperateQueue = new Queue<NewOperateNode>();
		activePushQueue = new Queue<ActivePushNode>();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log("MainInterfaceMessage 限时活动 :" + nSub);
		switch (nSub)
		{
		case (int)GAMEMESSAGE.NEWOPERATETIP.CHANGE_STATE:
			NewOperate_Event();
			break;
		case (int)GAMEMESSAGE.NEWOPERATETIP.ACTIVITY_PUSH:
			ActivePush_Event();
			break;
		}
	}

	private void NewOperate_Event()
	{
		NewOperateNode node = new NewOperateNode();
		node.Read(m_GameSocket.m_RecvCache);
		m_OperateQueue.Enqueue(node);
		ReceiveTest.LockMsgMethod(ReceiveState.NewOperate);
	}

	private void ActivePush_Event()
	{
		ActivePushNode node = new ActivePushNode();
		node.Read(m_GameSocket.m_RecvCache);
		activePushQueue.Enqueue(node);
		ReceiveTest.LockMsgMethod(ReceiveState.ActivePush);
	}
}

/// <summary>
/// type: 0 装备 1 招式 2 内功 3 伙伴 4 坐骑; state: 0 显示 1 不显示.
/// </summary>
public class NewOperateNode
{
	public byte type;
	public byte state;

	public void Read(Cache cache)
	{
		type = cache.ReadByte();
		state = cache.ReadByte();
	}
}

/// <summary>
/// 0 in a field shows that tip, anything else hides it.
/// </summary>
public class ActivePushNode
{
	public byte daliyTips;
	public byte rainTips;

	public void Read(Cache cache)
	{
		daliyTips = cache.ReadByte();
		rainTips = cache.ReadByte();
	}
}
