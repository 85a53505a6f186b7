/*
 * Decodes 江湖挑战 replies into four nodes, one per subcommand, each overwritten by its own reply and
 * then signalled with a ReceiveState. The state names differ from the subcommands: INIT signals
 * JhOpen, CHALLENGE signals JhResponse and ASKCHALLENGE signals JhAskResponse. The nodes are
 * created once in the constructor and reused for every reply.
 */
using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 江湖挑战消息; JiangHuChallengeHandle reads the nodes.
/// </summary>
public class JiangHuChallengeMessage
{
	public GameSocket m_GameSocket;

	public JiangHuInitNode m_JiangHuInitNode;
	public JiangHuChallengeNode m_JiangHuChallengeNode;
	public JiangHuResetNode m_JiangHuRestNode;
	public JiangHuAskChallengeNode m_jiangHuAskChallengeNode;

	public JiangHuChallengeMessage()
	{
		m_JiangHuInitNode = new JiangHuInitNode();
		m_JiangHuChallengeNode = new JiangHuChallengeNode();
		m_JiangHuRestNode = new JiangHuResetNode();
		m_jiangHuAskChallengeNode = new JiangHuAskChallengeNode();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log("JiangHuChallengeMessage:" + nSub);
		// Subcommands not listed are ignored.
		switch (nSub)
		{
		case (int)JH_MESSAGE.JH_INIT:
			JhInit_Event();
			break;
		case (int)JH_MESSAGE.JH_RESET:
			JhReset_Event();
			break;
		case (int)JH_MESSAGE.JH_CHALLENGE:
			JhChallenge_Event();
			break;
		case (int)JH_MESSAGE.JH_ASKCHALLENGE:
			JhAskChallenge_Event();
			break;
		}
	}

	void JhInit_Event()
	{
		m_JiangHuInitNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.JhOpen);
	}

	void JhReset_Event()
	{
		m_JiangHuRestNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.Jhreset);
	}

	void JhChallenge_Event()
	{
		m_JiangHuChallengeNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.JhResponse);
	}

	void JhAskChallenge_Event()
	{
		m_jiangHuAskChallengeNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.JhAskResponse);
	}
}

/// <summary>
/// 江湖挑战初始化: int highest open floor, int sweeps used today, short count of first-clear
/// names, then per floor short floor and string name.
/// </summary>
public class JiangHuInitNode
{
	public struct FirstKill
	{
		public short sIndex;
		public string m_strJiangHuChallengeName;
	}

	/// <summary>
	/// Set only by the init reply; a reset reply updates its own node's count and leaves this one
	/// as it was.
	/// </summary>
	public int m_nMaxIndex;
	public int m_nResetCount;
	public short sFloorNum;
	public FirstKill[] nameList;

	public void Read(Cache cache)
	{
		m_nMaxIndex = cache.ReadInt();
		m_nResetCount = cache.ReadInt();
		// The count is a short, and a count of 0 leaves an empty nameList.
		sFloorNum = cache.ReadShort();
		// FirstKill is a struct, so the new array already holds default entries that are filled in
		// place. If FirstKill were a class, each entry would first need new.
		nameList = new FirstKill[sFloorNum];
		for (int i = 0; i < sFloorNum; i++)
		{
			nameList[i].sIndex = cache.ReadShort();
			nameList[i].m_strJiangHuChallengeName = cache.ReadString();
		}
	}
}

//挑战返回: 0 boss id wrong, 1 may fight, 2 all done, 3 not started
public class JiangHuChallengeNode
{
	public short sState;

	public void Read(Cache cache)
	{
		sState = cache.ReadShort();
	}
}

//挑战排名靠前玩家返回: 1 success
public class JiangHuAskChallengeNode
{
	public short sState;

	public void Read(Cache cache)
	{
		sState = cache.ReadShort();
	}
}

//扫荡返回: enumJiangHuReset state and the sweeps used today
public class JiangHuResetNode
{
	public short sState;
	public short sRestCount;

	public void Read(Cache cache)
	{
		// Both values are shorts here, while the init reply sends the sweep count as an int.
		sState = cache.ReadShort();
		sRestCount = cache.ReadShort();
	}
}
