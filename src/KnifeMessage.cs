using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 小李飞刀消息; UIDailyKnifeHandle reads the nodes.
/// </summary>
public class KnifeMessage
{
	public GameSocket m_GameSocket;

	public KnifeManNode m_knifeManNode;
	public KnifeManStartNode m_knifeStartNode;
	public KnifeManStoreRewardNode m_knifeStoreReward;
	public KnifeManAddCountNode m_knifeAddCount;
	public KnifeRankNode m_knifeRankNode;

	public KnifeMessage()
	{
		m_knifeManNode = new KnifeManNode();
		m_knifeStartNode = new KnifeManStartNode();
		m_knifeStoreReward = new KnifeManStoreRewardNode();
		m_knifeAddCount = new KnifeManAddCountNode();
		m_knifeRankNode = new KnifeRankNode();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log("KnifeMessage:" + nSub);
		switch (nSub)
		{
		case (int)KNIFE_MESSAGE.OPEN_REQ:
			KnifeOpen_Event();
			break;
		case (int)KNIFE_MESSAGE.START_GAME:
			KnifeStart_Event();
			break;
		case (int)KNIFE_MESSAGE.GET_REWARD:
			KnifeGetReward_Event();
			break;
		case (int)KNIFE_MESSAGE.ADD_COUNT:
			KnifeAddCount_Event();
			break;
		case (int)KNIFE_MESSAGE.RANK:
			KnifeRank_Event();
			break;
		}
	}

	void KnifeOpen_Event()
	{
		m_knifeManNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.KnifeOpenWindow);
	}

	void KnifeStart_Event()
	{
		m_knifeStartNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.KnifeStartGame);
	}

	void KnifeGetReward_Event()
	{
		m_knifeStoreReward.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.KnifeGetReward);
	}

	void KnifeAddCount_Event()
	{
		m_knifeAddCount.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.KnifeAddCount);
	}

	// The rank list is kept for the window's rank panel (UIDailyKnifeHandle.ShowKnifeRank).
	void KnifeRank_Event()
	{
		m_knifeRankNode.Read(m_GameSocket.m_RecvCache);
	}
}

/// <summary>
/// 打开界面: type (1 error), game state (0 not started, 1 running, 2 over), seconds left,
/// knives left, plays left, plays bought, then the rewards gathered so far.
/// </summary>
public class KnifeManNode
{
	public short sType;
	public short sGameState;
	public short sTimeLength;
	public short sKnivesCount;
	public short sUseCount;
	public short sAddCount;
	public int nSilverReward;
	public int nExpReward;
	public short sSiamSpoonCount;
	public short sWantedCount;
	public short sBossNum;

	public void Read(Cache cache)
	{
		sType = cache.ReadShort();
		sGameState = cache.ReadShort();
		sTimeLength = cache.ReadShort();
		sKnivesCount = cache.ReadShort();
		sUseCount = cache.ReadShort();
		sAddCount = cache.ReadShort();
		nSilverReward = cache.ReadInt();
		nExpReward = cache.ReadInt();
		sSiamSpoonCount = cache.ReadShort();
		sWantedCount = cache.ReadShort();
		sBossNum = cache.ReadShort();
	}
}

//开始游戏: type (1 failed), plays left, knives, seconds
public class KnifeManStartNode
{
	public short sType;
	public short sUseCount;
	public short sKnivesCount;
	public short sTimeLength;

	public void Read(Cache cache)
	{
		sType = cache.ReadShort();
		sUseCount = cache.ReadShort();
		sKnivesCount = cache.ReadShort();
		sTimeLength = cache.ReadShort();
	}
}

//增加次数: type (0 ok, 1 limit, 2 vip, 3 no diamonds, 4 plays left), plays left, plays bought
public class KnifeManAddCountNode
{
	public short sType;
	public short sUseCount;
	public short sAddCount;

	public void Read(Cache cache)
	{
		sType = cache.ReadShort();
		sUseCount = cache.ReadShort();
		sAddCount = cache.ReadShort();
	}
}

//领取奖励: type (0 ok, 1 failed, 2 bag full), plays left
public class KnifeManStoreRewardNode
{
	public short sType;
	public short sUseCount;

	public void Read(Cache cache)
	{
		sType = cache.ReadShort();
		sUseCount = cache.ReadShort();
	}
}

/// <summary>
/// What the running game has gathered; SAVE_DATA sends it to the server.
/// </summary>
public class KnifeManStoreReward
{
	public int nKnivesCount;
	public int nSilverReward;
	public int nExpReward;
	public int nSiamSpoonCount;
	public int nWantedCount;
	public int nBossNum;

	public void Clear()
	{
		nKnivesCount = 0;
		nSilverReward = 0;
		nExpReward = 0;
		nSiamSpoonCount = 0;
		nWantedCount = 0;
		nBossNum = 0;
	}
}

/// <summary>
/// 排行: two lists, each a byte kind (EM_KNIFE_TYPE), a short count and per row string name,
/// short level, int value.
/// </summary>
public class KnifeRankNode
{
	public struct RankInfo
	{
		public string name;
		public short sLevel;
		public int nNum;
	}

	public byte type1;
	public short sLen1;
	public RankInfo[] m_List1;
	public byte type2;
	public short sLen2;
	public RankInfo[] m_List2;

	public void Read(Cache cache)
	{
		type1 = cache.ReadByte();
		m_List1 = ReadList(cache, out sLen1);
		type2 = cache.ReadByte();
		m_List2 = ReadList(cache, out sLen2);
	}

	RankInfo[] ReadList(Cache cache, out short len)
	{
		len = cache.ReadShort();
		RankInfo[] list = new RankInfo[len];
		for (int i = 0; i < len; i++)
		{
			list[i].name = cache.ReadString();
			list[i].sLevel = cache.ReadShort();
			list[i].nNum = cache.ReadInt();
		}
		return list;
	}
}
