using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 古洞奇遇消息; HoleAdventureHandle reads the nodes.
/// </summary>
public class HoleAdventureMessage
{
	public GameSocket m_GameSocket;

	public HoleAdventureNode m_HoleAdventure;
	public HoleAdventureThrowReqNode m_HoldAdventureThrow;
	public HoleAdventureRemoveTimeReqNode m_HoldAdventureRemoveTime;
	public HoleAdventureTimeEndNode m_HoldAdventureTimeEnd;
	public HoleAdventureOriginNode m_HoleAdventureOrigin;
	public GetRewardNode m_GetReward;

	public HoleAdventureMessage()
	{
		m_HoleAdventure = new HoleAdventureNode();
		m_HoldAdventureThrow = new HoleAdventureThrowReqNode();
		m_HoldAdventureRemoveTime = new HoleAdventureRemoveTimeReqNode();
		m_HoldAdventureTimeEnd = new HoleAdventureTimeEndNode();
		m_HoleAdventureOrigin = new HoleAdventureOriginNode();
		m_GetReward = new GetRewardNode();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log("HoleAdventureMessage:" + nSub);
		switch (nSub)
		{
		case (int)HOLE_ADVENTRUE.HOLE_INIT:
			HoleInit_Event();
			break;
		case (int)HOLE_ADVENTRUE.HOLE_THROW:
			HoleThrow_Event();
			break;
		case (int)HOLE_ADVENTRUE.HOLE_REMOVETIME:
			HoleRemoveTime_Event();
			break;
		case (int)HOLE_ADVENTRUE.HOLE_TIMEEND:
			HoleTimeEnd_Event();
			break;
		case (int)HOLE_ADVENTRUE.HOLE_ORIGIN:
			HoleOrigin_Event();
			break;
		case (int)HOLE_ADVENTRUE.HOLE_GETREWARD:
			HoleGetReward_Event();
			break;
		}
	}

	void HoleInit_Event()
	{
		m_HoleAdventure.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.HoleInit);
	}

	void HoleThrow_Event()
	{
		m_HoldAdventureThrow.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.HoleThrow);
	}

	void HoleRemoveTime_Event()
	{
		m_HoldAdventureRemoveTime.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.HoleRemoveTime);
	}

	void HoleTimeEnd_Event()
	{
		m_HoldAdventureTimeEnd.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.TimeEnd);
	}

	void HoleOrigin_Event()
	{
		m_HoleAdventureOrigin.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.HoleOrigin);
	}

	void HoleGetReward_Event()
	{
		m_GetReward.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.HoleGetReward);
	}
}

/// <summary>
/// 奇遇信息: type (0 ok, 1 failed), route id (cave table), square of the role (0-11), throws
/// left, seconds to the next throw, leaps used, treasure room id (0 none) and square in it.
/// </summary>
public class HoleAdventureNode
{
	public int nType;
	public int routeId;
	public int nRoleLocation;
	public int nThrowCount;
	public int nAddCountTime;
	public int nWalkedCount;
	public int childId;
	public int childPos;

	public void Read(Cache cache)
	{
		nType = cache.ReadInt();
		routeId = cache.ReadInt();
		nRoleLocation = cache.ReadInt();
		nThrowCount = cache.ReadInt();
		nAddCountTime = cache.ReadInt();
		nWalkedCount = cache.ReadInt();
		childId = cache.ReadInt();
		childPos = cache.ReadInt();
	}
}

/// <summary>
/// 投掷返回: type (0 ok, 1 failed, 2 no throws, 3 no leaps, 4 leap backwards, 5 bag full),
/// operation (1 throw, 2 leap, 3 treasure-room throw), die, landing square, the six squares
/// walked (-1 unused), throws left, seconds to the next throw, leaps used, event id (npc,
/// monster or treasure room) and the event's rewards.
/// </summary>
public class HoleAdventureThrowReqNode
{
	public class ResourceLenList
	{
		public short sResourceType;
		public int nResourceNum;
	}
	public class ItemLenList
	{
		public int nItemId;
		public short sItemNum;
	}

	public int nType;
	public int nOperateRes;
	public int nThrowNumber;
	public short nRoleLocation;
	public short[] nRoleRoutes;
	public int nThrowCount;
	public int nAddCountTime;
	public int nWalkedCount;
	public int monsterId;
	public short sResourceLen;
	public ResourceLenList[] resourceList;
	public short sItemLen;
	public ItemLenList[] itemList;

	public void Read(Cache cache)
	{
		nType = cache.ReadInt();
		nOperateRes = cache.ReadInt();
		nThrowNumber = cache.ReadInt();
		nRoleLocation = cache.ReadShort();
		nRoleRoutes = new short[6];
		for (int i = 0; i < 6; i++)
		{
			nRoleRoutes[i] = cache.ReadShort();
		}
		nThrowCount = cache.ReadInt();
		nAddCountTime = cache.ReadInt();
		nWalkedCount = cache.ReadInt();
		monsterId = cache.ReadInt();
		resourceList = ReadResources(cache, out sResourceLen);
		itemList = ReadItems(cache, out sItemLen);
	}

	//short count, then per resource short type and int amount
	public static ResourceLenList[] ReadResources(Cache cache, out short len)
	{
		len = cache.ReadShort();
		ResourceLenList[] list = new ResourceLenList[len];
		for (int i = 0; i < len; i++)
		{
			list[i] = new ResourceLenList();
			list[i].sResourceType = cache.ReadShort();
			list[i].nResourceNum = cache.ReadInt();
		}
		return list;
	}

	//short count, then per item int id and short count
	public static ItemLenList[] ReadItems(Cache cache, out short len)
	{
		len = cache.ReadShort();
		ItemLenList[] list = new ItemLenList[len];
		for (int i = 0; i < len; i++)
		{
			list[i] = new ItemLenList();
			list[i].nItemId = cache.ReadInt();
			list[i].sItemNum = cache.ReadShort();
		}
		return list;
	}
}

/// <summary>
/// 原地踏步 (the route is reset on passing square 0): state (0 ok), new route id, throws left,
/// then the reset event's id and rewards as in the throw reply.
/// </summary>
public class HoleAdventureOriginNode
{
	public short sState;
	public short sRouteId;
	public short sCount;
	public int monsterId;
	public short sResourceLen;
	public HoleAdventureThrowReqNode.ResourceLenList[] resourceList;
	public short sItemLen;
	public HoleAdventureThrowReqNode.ItemLenList[] itemList;

	public void Read(Cache cache)
	{
		sState = cache.ReadShort();
		sRouteId = cache.ReadShort();
		sCount = cache.ReadShort();
		monsterId = cache.ReadInt();
		resourceList = HoleAdventureThrowReqNode.ReadResources(cache, out sResourceLen);
		itemList = HoleAdventureThrowReqNode.ReadItems(cache, out sItemLen);
	}
}

//钻石消除冷却: type (0 ok, 1 failed, 2 no diamonds, 3 limit), throws left, seconds to the next
public class HoleAdventureRemoveTimeReqNode
{
	public int nType;
	public int nThrowCount;
	public int nAddCountTime;

	public void Read(Cache cache)
	{
		nType = cache.ReadInt();
		nThrowCount = cache.ReadInt();
		nAddCountTime = cache.ReadInt();
	}
}

//冷却结束: the same fields as the cooldown answer
public class HoleAdventureTimeEndNode : HoleAdventureRemoveTimeReqNode
{
}

//领取奖励: state (0 ok, 1 failed)
public class GetRewardNode
{
	public short sState;

	public void Read(Cache cache)
	{
		sState = cache.ReadShort();
	}
}
