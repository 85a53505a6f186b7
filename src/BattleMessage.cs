/*
 * Handles the battle sub-commands read on the socket. Each handler parses the reply body from
 * m_RecvCache into a node kept on this object, then calls ReceiveTest.LockMsgMethod with a
 * ReceiveState. Nodes are reused and overwritten by the next message of their kind. Round starts
 * are the exception: each gets a fresh node, kept in a list and in a round-keyed dictionary.
 * BATTLEFAIL, BATTLEEND and ATOUPARTNER carry no body and only signal, and unmatched sub-commands
 * are ignored. m_GameSocket must be set before OnMessage is called.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗协议 (BATTLE_MESSAGE 20): reads each reply into its node and signals BattleHandle.
/// </summary>
public class BattleMessage
{
	public GameSocket m_GameSocket;

	public BattleRequestNode m_BattleRequestNode;	//战斗初始化
	public BattleRoundStartNode m_BattleRoundStartNode;	//回合开始
	public BattleInfoNode m_BattleInfoNode;	//回合信息
	public BattleEndNode m_BattleEndNode;	//战斗结果
	public BattleParentNode m_BattleParentNode;	//伙伴出手
	public int[] m_BuffList;	//技能BUFF

	public List<BattleRoundStartNode> m_ListBattleRoundStartNode;
	public Dictionary<int, BattleRoundStartNode> m_dicBattleStartNode;	//回合 -> 回合开始

	/// <summary>
	/// Every array starts empty, so readers see length 0 rather than null before the first reply.
	/// </summary>
	public BattleMessage()
	{
		m_BattleRequestNode = new BattleRequestNode();
		m_BattleRoundStartNode = new BattleRoundStartNode();
		m_BattleInfoNode = new BattleInfoNode();
		m_BattleEndNode = new BattleEndNode();
		m_BattleParentNode = new BattleParentNode();
		m_BuffList = new int[0];
		m_ListBattleRoundStartNode = new List<BattleRoundStartNode>();
		m_dicBattleStartNode = new Dictionary<int, BattleRoundStartNode>();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log("BattleMessage 战斗 :" + nSub);
		switch (nSub)
		{
		// These four requests share one reply layout, so all of them fill m_BattleRequestNode and
		// signal Initation.
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.INITATION:
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.RAIDBATTLE:	//副本战斗请求响应
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.GUILDBOSSBATTLE:	//帮派BOSS战斗请求响应
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.INITATIONAGAIN:	//再次获取开始战斗包
			Initation_Event();
			break;
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.BATTLEFAIL:
			ReceiveTest.LockMsgMethod(ReceiveState.BattleFail);
			break;
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.ROUNDSTART:
			RoundStart_Event();
			break;
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.BATTLEINFO:
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.NEXTBATTLE:
			BattleInfo_Event();
			break;
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.BATTLERESULT:
			BattleResult_Event();
			break;
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.BATTLEPARENT:
			BattleParent_Event();
			break;
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.BATTLEEND:	//立即战斗结束, no body
			ReceiveTest.LockMsgMethod(ReceiveState.ImmediatelyBattleEnd);
			break;
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.BATTLE_BUFF_LIST:
			BuffList_Event();
			break;
		case (int)GAMEMESSAGE.BATTLE_MESSAGE.ATOUPARTNER:	//伙伴自动出手, no body
			ReceiveTest.LockMsgMethod(ReceiveState.Battle_Partner_Auto);
			break;
		}
	}

	private void Initation_Event()
	{
		m_BattleRequestNode.Read(m_GameSocket.m_RecvCache);
		// The state is raised only after Read has filled the node.
		ReceiveTest.LockMsgMethod(ReceiveState.Initation);
	}

	/// <summary>
	/// Each round start is kept, by its round, until the next battle's init clears them.
	/// </summary>
	private void RoundStart_Event()
	{
		// A fresh node is needed because the previous one stays referenced by the list and the
		// dictionary. A repeated round number replaces the dictionary entry, while the list keeps
		// both nodes.
		m_BattleRoundStartNode = new BattleRoundStartNode();
		m_BattleRoundStartNode.Read(m_GameSocket.m_RecvCache);
		m_ListBattleRoundStartNode.Add(m_BattleRoundStartNode);
		m_dicBattleStartNode[m_BattleRoundStartNode.m_sRound] = m_BattleRoundStartNode;
		ReceiveTest.LockMsgMethod(ReceiveState.BattleRoundStart);
	}

	private void BattleInfo_Event()
	{
		// The next BATTLEINFO or NEXTBATTLE overwrites this node; the copy constructor below lets
		// a reader keep a snapshot.
		m_BattleInfoNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.BattleInfo);
	}

	private void BattleResult_Event()
	{
		m_BattleEndNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.BattleResult);
	}

	private void BattleParent_Event()
	{
		m_BattleParentNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.BattleParent);
	}

	private void BuffList_Event()
	{
		// The whole buff array is replaced, not merged.
		m_BuffList = m_GameSocket.m_RecvCache.ReadIntGroud();
		ReceiveTest.LockMsgMethod(ReceiveState.Battle_Buff_List);
	}
}

/// <summary>
/// 战斗初始化: own side, then the rival. Rival type 1 is a monster, 2 a player.
/// </summary>
public class BattleRequestNode
{
	public int m_nHp;
	public int m_nMaxHp;
	public int m_nMp;
	public int[] m_nMoveID;
	public int[] m_nPartnerID;

	public short m_sRivalType;
	public int m_nRivalID;
	public short m_sRivalJob;
	public short m_sRivalLevel;
	public int m_nRivalClothId;
	public int m_nRivalWeapon;
	public int m_nRivalHp;
	public int m_nRivalMaxHp;
	public int m_nRivalMp;
	public int[] m_nRivalMoveID;
	public int[] m_nRivalPartnerID;

	public BattleRequestNode()
	{
		m_nMoveID = new int[0];
		m_nPartnerID = new int[0];
		m_nRivalMoveID = new int[0];
		m_nRivalPartnerID = new int[0];
	}

	/// <summary>
	/// Fields are read strictly in wire order, own side first and then the rival's; each int group
	/// replaces its array.
	/// </summary>
	public void Read(Cache cache)
	{
		m_nHp = cache.ReadInt();
		m_nMaxHp = cache.ReadInt();
		m_nMp = cache.ReadInt();
		m_nMoveID = cache.ReadIntGroud();
		m_nPartnerID = cache.ReadIntGroud();

		m_sRivalType = cache.ReadShort();
		m_nRivalID = cache.ReadInt();
		m_sRivalJob = cache.ReadShort();
		m_sRivalLevel = cache.ReadShort();
		m_nRivalClothId = cache.ReadInt();
		m_nRivalWeapon = cache.ReadInt();
		m_nRivalHp = cache.ReadInt();
		m_nRivalMaxHp = cache.ReadInt();
		m_nRivalMp = cache.ReadInt();
		m_nRivalMoveID = cache.ReadIntGroud();
		m_nRivalPartnerID = cache.ReadIntGroud();
	}
}

public class BattleRoundStartNode
{
	public short m_sRound;

	public void Read(Cache cache)
	{
		m_sRound = cache.ReadShort();
	}
}

/// <summary>
/// 回合信息: one attacker's actions in one server round (even rounds are our side).
/// </summary>
public class BattleInfoNode
{
	public struct BattleInfo
	{
		public int m_nParentID;		//出手伙伴, 0 是角色自己
		public int m_nUserSkill;
		public int m_nHamage;		//伤害
		public short m_sHit;		//0 闪避
		public short m_sCrit;		//1 暴击
		public short m_sBlock;		//1 格挡
		public int m_nAtkHp;		//攻击者当前血量
		public int m_nAtkMp;
	}

	public int m_nBattleID;		//攻击者
	public short m_sRound;
	public byte m_isLastRound;	//1 最后一回合
	public BattleInfo[] m_BattleInfo;

	public BattleInfoNode()
	{
		m_BattleInfo = new BattleInfo[0];
	}

	public BattleInfoNode(BattleInfoNode node)
	{
		m_nBattleID = node.m_nBattleID;
		m_sRound = node.m_sRound;
		m_isLastRound = node.m_isLastRound;
		// Clone copies the struct elements themselves, so the copy keeps its values when the
		// source node reads again.
		m_BattleInfo = (BattleInfo[])node.m_BattleInfo.Clone();
	}

	public void Read(Cache cache)
	{
		m_nBattleID = cache.ReadInt();
		m_sRound = cache.ReadShort();
		m_isLastRound = cache.ReadByte();
		// The short count sizes the array before it is filled, so a count of 0 leaves an empty
		// array.
		short len = cache.ReadShort();
		m_BattleInfo = new BattleInfo[len];
		for (int i = 0; i < len; i++)
		{
			m_BattleInfo[i].m_nParentID = cache.ReadInt();
			m_BattleInfo[i].m_nUserSkill = cache.ReadInt();
			m_BattleInfo[i].m_nHamage = cache.ReadInt();
			m_BattleInfo[i].m_sHit = cache.ReadShort();
			m_BattleInfo[i].m_sCrit = cache.ReadShort();
			m_BattleInfo[i].m_sBlock = cache.ReadShort();
			m_BattleInfo[i].m_nAtkHp = cache.ReadInt();
			m_BattleInfo[i].m_nAtkMp = cache.ReadInt();
		}
	}
}

/// <summary>
/// 战斗结果: the winner's role id, resources (type 9 exp, 3 魔素, 4 荣誉) and items won.
/// </summary>
public class BattleEndNode
{
	public struct GetResource
	{
		public byte m_bType;
		public int m_nCount;
	}

	public struct GetItem
	{
		public int m_nItemID;
		public short m_sCount;
	}

	public int m_nWinID;
	public GetResource[] m_Resource;
	public GetItem[] m_Item;

	public BattleEndNode()
	{
		// Clear doubles as a reset: it sets the win id to 0 and leaves both arrays empty.
		Clear();
	}

	public void Clear()
	{
		m_nWinID = 0;
		m_Resource = new GetResource[0];
		m_Item = new GetItem[0];
	}

	public void Read(Cache cache)
	{
		m_nWinID = cache.ReadInt();
		// Two count-prefixed groups follow the winner id: resources as byte type and int count,
		// then items as int id and short count. For 1 resource and 2 items, the reads are int,
		// short, byte, int, short, then int and short twice.
		short len = cache.ReadShort();
		m_Resource = new GetResource[len];
		for (int i = 0; i < len; i++)
		{
			m_Resource[i].m_bType = cache.ReadByte();
			m_Resource[i].m_nCount = cache.ReadInt();
		}
		len = cache.ReadShort();
		m_Item = new GetItem[len];
		for (int i = 0; i < len; i++)
		{
			m_Item[i].m_nItemID = cache.ReadInt();
			m_Item[i].m_sCount = cache.ReadShort();
		}
	}
}

/// <summary>
/// 伙伴出手返回: non-zero m_sOk lets every partner be chosen again.
/// </summary>
public class BattleParentNode
{
	public short m_sOk;

	public void Read(Cache cache)
	{
		m_sOk = cache.ReadShort();
	}
}
