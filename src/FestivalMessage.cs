using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 节日活动消息: gift bags, smashing eggs, spending activities and the spring red packet.
/// </summary>
public class FestivalMessage
{
	public GameSocket m_GameSocket;

	public ActiveAllInfo m_activeAllInfo;		//消费活动信息
	public SmashEggStartNode m_smashEggStart;	//开始砸蛋
	public SmashOneEggNode m_smashOneEgg;		//砸一个蛋
	public byte m_bSpringRewardPush;			//新春红包 0 今日已领 1 可领取

	public FestivalMessage()
	{
		m_activeAllInfo = new ActiveAllInfo();
		m_smashEggStart = new SmashEggStartNode();
		m_smashOneEgg = new SmashOneEggNode();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log("FestivalMessage:" + nSub);
		switch (nSub)
		{
		case (int)FESTIVAL_MSG.REWARD_STATE:
		case (int)FESTIVAL_MSG.GET_NPC_REWARD:
			ReceiveTest.LockMsgMethod(ReceiveState.FestivalGetReward);
			break;
		case (int)FESTIVAL_MSG.BEGIN_SMASH_EGG:
			BeginSmashEgg_Event();
			break;
		case (int)FESTIVAL_MSG.SMASH_ONE_EGG:
			SmashOneEgg_Event();
			break;
		case (int)FESTIVAL_MSG.SMASH_EGG_END:
			ReceiveTest.LockMsgMethod(ReceiveState.smashEggEnd);
			break;
		case (int)FESTIVAL_MSG.Christmas_COST_INFO:
			ActiveInfo_Event(ReceiveState.TotalCostInfo);
			break;
		case (int)FESTIVAL_MSG.Christmas_COST_REWARD:
			ReceiveTest.LockMsgMethod(ReceiveState.TotalCostReward);
			break;
		case (int)FESTIVAL_MSG.Christmas_COST_PUSH:
			ReceiveTest.LockMsgMethod(ReceiveState.TotalCostPush);
			break;
		case (int)FESTIVAL_MSG.Is_Get_Reward:
			ReceiveTest.LockMsgMethod(ReceiveState.Is_Get_Reward);
			break;
		case (int)FESTIVAL_MSG.SPRING_REWARD_PUSH:
			SpringRewardPush_Event();
			break;
		case (int)FESTIVAL_MSG.SPRING_GET_REWARD:
			SpringGetReward_Event();
			break;
		case (int)FESTIVAL_MSG.SPRING_ACTIVE_END:
			// Nothing is left to claim once the activity is over.
			m_bSpringRewardPush = 0;
			ReceiveTest.LockMsgMethod(ReceiveState.SpringActiveEnd);
			break;
		case (int)FESTIVAL_MSG.ACTIVE_INFO:
			ActiveInfo_Event(ReceiveState.ActiveAllInfo);
			break;
		case (int)FESTIVAL_MSG.ACTIVE_REWARD:
			ActiveReward_Event();
			break;
		}
	}

	void BeginSmashEgg_Event()
	{
		m_smashEggStart.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.startSmashEgg);
	}

	void SmashOneEgg_Event()
	{
		m_smashOneEgg.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.smashOneEgg);
	}

	/// <summary>
	/// The total-cost info and the activity list share one layout and one node.
	/// </summary>
	void ActiveInfo_Event(ReceiveState state)
	{
		m_activeAllInfo.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(state);
	}

	/// <summary>
	/// short activity id, short reward index (from 1), byte new state of that reward.
	/// </summary>
	void ActiveReward_Event()
	{
		short sID = m_GameSocket.m_RecvCache.ReadShort();
		short sIndex = m_GameSocket.m_RecvCache.ReadShort();
		byte bState = m_GameSocket.m_RecvCache.ReadByte();
		ActiveInfo info = m_activeAllInfo.infoList.Find(delegate(ActiveInfo item) { return item.sID == sID; });
		if (info != null)
		{
			info.rewards[sIndex - 1].bState = bState;
		}
		ReceiveTest.LockMsgMethod(ReceiveState.ActiveGetReward);
	}

	void SpringRewardPush_Event()
	{
		m_bSpringRewardPush = m_GameSocket.m_RecvCache.ReadByte();
		ReceiveTest.LockMsgMethod(ReceiveState.SpringRewardPush);
	}

	/// <summary>
	/// byte result, 0 claimed: today's packet is then taken.
	/// </summary>
	void SpringGetReward_Event()
	{
		byte bResult = m_GameSocket.m_RecvCache.ReadByte();
		if (bResult == 0)
		{
			m_bSpringRewardPush = 0;
		}
		ReceiveTest.LockMsgMethod(ReceiveState.SpringGetReward);
	}
}

/// <summary>
/// 开始砸蛋: byte result (0 started), int hammer item id, byte egg count.
/// </summary>
public class SmashEggStartNode
{
	public byte bResult;
	public int nHammerId;
	public byte bEggNum;

	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
		nHammerId = cache.ReadInt();
		bEggNum = cache.ReadByte();
	}
}

/// <summary>
/// 砸一个蛋: byte result (0 broken, 1 no hammer), byte egg index, int item id, short count.
/// </summary>
public class SmashOneEggNode
{
	public byte bResult;
	public byte bIndex;
	public int nItemId;
	public short sNum;

	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
		bIndex = cache.ReadByte();
		nItemId = cache.ReadInt();
		sNum = cache.ReadShort();
	}
}
