/*
 * Decodes raid and team replies from m_GameSocket.m_RecvCache and keeps them for other code to
 * read. OnMessage routes team sub-types and OnSceneMessage routes raid scene sub-types to one
 * handler each. Most handlers read a node and then call ReceiveTest.LockMsgMethod with a matching
 * ReceiveState. Recruit_Event only stores its node, and OutTeam and DismissTeam read nothing. Most
 * message kinds overwrite one shared node. Invites, team lists, ready changes and pass rewards get
 * a new node each time and are queued, so none is lost before it is consumed. Every Read takes
 * fields in a fixed order that must match the server's byte layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 处理副本相关协议
/// </summary>
public class RaidMessage 
{
	public GameSocket m_GameSocket;
	
	public CreateTeamNode m_CreateTeamNode;
	public FastEnterNode m_FastEnterNode;
	public InviteNode m_InviteNode;
	public GetInviteNode m_GetInviteNode;
	public JoinTeamNode m_JoinTeamNode;
	public KickNode m_KickNode;
	public OutTeamNode m_OutTeamNode;
	public TeamListNode m_TeamListNode;
	public TeammateNode m_TeammateNode;
	public RecruitNode m_RecruitNode;
	public LockNode m_LockNode;
	public UnLockNode m_UnLockNode;
	public LockListNode m_LockListNode;
	public ExitTeamNode m_ExitTeamNode;
	public DismissTeamNode m_DismissTeamNode;
	public FriendInviteListNode m_FriendInviteListNode;
	public RecruitEnterNode m_RecruitEnterNode;
	public PrepareNode m_PrepareNode;
	
	public RaidListNode m_RaidListNode;
	public RiadMessageNode m_RaidMessageNode;
	public RaidOpenNode m_RaidOpenNode;
	public RaidScoreNode m_RaidScoreNode;
	public ClickCardNode m_ClickCardNode;
	public PassRewardNode m_PassRewardNode;
	public ResurgenceNode m_ResurgenceNode;
	public RaidBossInfoNode m_RaidBossInfoNode;
	
	/// <summary>
	/// Holds GetInviteNode items in arrival order; the non-generic Queue needs a cast on dequeue.
	/// </summary>
	public Queue m_InviteQueue;
	/// <summary>
	/// Recruit_Event appends here; nothing in this class removes entries.
	/// </summary>
	public List<RecruitNode>m_RecruitList;
	/// <summary>
	/// Holds one PassRewardNode per reward message.
	/// </summary>
	public Queue m_RewardQueue;

	/// <summary>
	/// Each TeamList message adds a fresh TeamListNode, so earlier lists stay intact until they are
	/// dequeued.
	/// </summary>
	public Queue <TeamListNode>m_teamListQueue;
	/// <summary>
	/// One new PrepareNode per message, so several ready-state changes that arrive between reads
	/// are all kept.
	/// </summary>
	public Queue <PrepareNode>m_PrepareNodeList;
	
	/// <summary>
	/// Every node and queue is created here so handlers can call Read and Enqueue without null
	/// checks. m_GameSocket is not set here and must be assigned before any handler runs.
	/// </summary>
	public RaidMessage()
	{	
		m_CreateTeamNode = new CreateTeamNode();	
		m_FastEnterNode = new FastEnterNode();	
		m_InviteNode = new InviteNode();	
		m_GetInviteNode = new GetInviteNode();	
		m_JoinTeamNode = new JoinTeamNode();	
		m_KickNode = new KickNode();	
		m_OutTeamNode = new OutTeamNode();	
		m_TeamListNode = new TeamListNode();	
		m_TeammateNode = new TeammateNode();
		m_RecruitNode = new RecruitNode ();	
		m_LockNode = new LockNode();	
		m_UnLockNode = new UnLockNode();	
		m_LockListNode = new LockListNode();	
		m_ExitTeamNode = new ExitTeamNode();	
		m_DismissTeamNode = new DismissTeamNode();	
		m_FriendInviteListNode  = new FriendInviteListNode ();
		m_RecruitEnterNode = new RecruitEnterNode ();
		m_PrepareNode = new PrepareNode();
		
		m_RaidListNode = new RaidListNode();
		m_RaidMessageNode = new RiadMessageNode();
		m_RaidOpenNode = new RaidOpenNode();
		m_RaidScoreNode = new RaidScoreNode();
		m_ClickCardNode = new ClickCardNode();
		m_PassRewardNode = new PassRewardNode();
		m_ResurgenceNode = new ResurgenceNode();
		m_RaidBossInfoNode = new RaidBossInfoNode();
		
		m_InviteQueue = new Queue ();
		m_RecruitList = new List<RecruitNode>();
		m_RewardQueue = new Queue ();
		m_teamListQueue = new Queue <TeamListNode> ();
		m_PrepareNodeList = new Queue <PrepareNode> ();
	}	
	
	
	/// <summary>
	/// nSub is a team sub-type. Values not listed, including the scene sub-types handled by
	/// OnSceneMessage, fall to default and read nothing from the cache.
	/// </summary>
	public void OnMessage(int nSub)
	{
		Debug.Log("RaidMessage 副本 :" + nSub);
		switch (nSub)
		{
		case (int)RaidMessageSubType.CREATETEAM:
			CreateTeam_Event();		
			break;
		case (int)RaidMessageSubType.FASTENTER:
			FastEnter_Event();
			break;
			
		case (int)RaidMessageSubType.INVITE:
			Invite_Event();
			break;
		case (int)RaidMessageSubType.GETINVITE:
			GetInvite_Event();
			break;
		case (int)RaidMessageSubType.JOINTEAM:
			JoinTeam_Event();
			break;
		case (int)RaidMessageSubType.KICK:
			Kick_Event();
			break;
		case (int)RaidMessageSubType.OUTTEAM:
			OutTeam_Event();
			break;
		case (int)RaidMessageSubType.TEAMLIST:
			TeamList_Event();
			break;
		case (int)RaidMessageSubType.RECRUIT:
			Recruit_Event();
			break;
		case (int)RaidMessageSubType.LOCK:
			Lock_Event();
			break;
		case (int)RaidMessageSubType.UNLOCK:
			Unlock_Event();
			break;
		case (int)RaidMessageSubType.LOCKLIST:
			LockList_Event();
			break;
		case (int)RaidMessageSubType.EXITTEAM:
			ExitTeam_Event();
			break;
		case (int)RaidMessageSubType.DISMISSTEAM:
			DismissTeam_Event();
			break;
		case (int)RaidMessageSubType.FRIENDINVITELIST:
			FriendInviteList_Event();
			break;
		case (int)RaidMessageSubType.RECRUITENTER:
			RecruitEnter_Event();
			break;
		case (int)RaidMessageSubType.PREPARE:
			ChangePrepareState_Event();
			break;
		default:
			break;
		}
	}

	#region Recv
	public void CreateTeam_Event()
	{
		Debug.Log("CreateTeam_Event");
		// The reused node overwrites bResult on each reply, so a reader after the CreateTeam
		// signal sees only the latest result.
		m_CreateTeamNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.CreateTeam);
	}

	public void FastEnter_Event()
	{
		Debug.Log("FastEnter_Event");
		m_FastEnterNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.FastEnter);
	}

	public void Invite_Event()
	{
		Debug.Log("Invite_Event");
		m_InviteNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidInvite);
	}

	public void GetInvite_Event()
	{
		Debug.Log("GetInvite_Event");
		// A new node per invite, because the queued reference would otherwise be overwritten by
		// the next invite.
		m_GetInviteNode = new GetInviteNode();
		m_GetInviteNode.Read(m_GameSocket.m_RecvCache);	
		m_InviteQueue.Enqueue(m_GetInviteNode);
		ReceiveTest.LockMsgMethod(ReceiveState.GetInvite);
		
	}

	public void JoinTeam_Event()
	{
		Debug.Log("JoinTeam_Event");
		m_JoinTeamNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.JoinTeam);
	}

	public void Kick_Event()
	{
		Debug.Log("Kick_Event");
		m_KickNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidKick);
	}
	
	public void OutTeam_Event()
	{
		Debug.Log("OutTeam_Event");
		// OutTeamNode has no fields, so only the signal is raised.
		ReceiveTest.LockMsgMethod(ReceiveState.OutTeam);
	}

	public void TeamList_Event()
	{
		Debug.Log("TeamList_Event");
		m_TeamListNode = new TeamListNode();
		m_TeamListNode.Read(m_GameSocket.m_RecvCache);
		m_teamListQueue.Enqueue (m_TeamListNode);
		// Also copies this team's raid id into the static UIGameRaidHandle.m_sceneId.
		UIGameRaidHandle.m_sceneId = m_TeamListNode.nRaidId;
		ReceiveTest.LockMsgMethod(ReceiveState.RaidTeamList);
	}
	
	public void Recruit_Event()
	{
		Debug.Log("Recruit_Event");
		// A new node for each message, so every list entry keeps its own recruit. No interface
		// signal is sent.
		m_RecruitNode = new RecruitNode();
		m_RecruitNode.Read(m_GameSocket.m_RecvCache);
		m_RecruitList.Add(m_RecruitNode);
	}

	public void Lock_Event()
	{
		Debug.Log("Lock_Event");
		m_LockNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidLock);
	}

	public void Unlock_Event()
	{
		Debug.Log("Unlock_Event");
		m_UnLockNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidUnlock);
	}
	
	public void LockList_Event()
	{
		Debug.Log("LockList_Event");
		m_LockListNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidLockList);
	}

	public void ExitTeam_Event()
	{
		Debug.Log("ExitTeam_Event");
		m_ExitTeamNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidExitTeam);
	}

	public void DismissTeam_Event()
	{
		Debug.Log("DismissTeam_Event");
		// DismissTeamNode has no fields, so only the signal is raised.
		ReceiveTest.LockMsgMethod(ReceiveState.DismissTeam);
	}

	public void FriendInviteList_Event()
	{
		Debug.Log("FriendInviteList_Event");
		m_FriendInviteListNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.FriendInviteList);
	}

	public void RecruitEnter_Event()
	{
		Debug.Log("RecruitEnter_Event");
		m_RecruitEnterNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RecruitEnter);
	}

	public void ChangePrepareState_Event()
	{
		Debug.Log("ChangePrepareState_Event");
		m_PrepareNode = new PrepareNode();
		m_PrepareNode.Read(m_GameSocket.m_RecvCache);
		m_PrepareNodeList.Enqueue(m_PrepareNode);
		ReceiveTest.LockMsgMethod(ReceiveState.ChangePrepare);
	}
	#endregion
	
	/// <summary>
	/// Routes raid scene sub-types; as in OnMessage, unknown values are ignored.
	/// </summary>
	public void OnSceneMessage(int nSub)
	{
		Debug.Log("RaidSceneMessage 副本 :" + nSub);
		switch (nSub)
		{	
		case (int)RaidMessageSubType.RAIDLIST:
			RaidList_Event();
			break;
		case (int)RaidMessageSubType.RAIDOPEN:
			RaidOpen_Event();
			break;
		case (int)RaidMessageSubType.RAIDSCORE:
			RaidScore_Event();
			break;
		case (int)RaidMessageSubType.CLICKCARD:
			ClickCard_Event();
			break;
		case (int)RaidMessageSubType.PASSREWARD:
			PassReward_Event();
			break;
		case (int)RaidMessageSubType.RESURGENCE:
			Resurgence_Event();
			break;
		case (int)RaidMessageSubType.BOSSINFO:
			BossInfo_Event();
			break;
		default:
			break;
		}
	}

	#region RaidScene
	public void RaidList_Event()
	{	
		Debug.Log("RaidList_Event");
		// Clear must come first: the node is reused and Read appends to raidList, so without it
		// entries from earlier lists would pile up.
		m_RaidListNode.Clear();
		m_RaidListNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.OpenRiadWindow);
	}
	
	public void RaidOpen_Event()
	{
		Debug.Log("RaidOpen_Event");
		m_RaidOpenNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidOpen);
	}

	public void RaidScore_Event()
	{
		Debug.Log("RaidScore_Event");
		m_RaidScoreNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidScore);
	}
	
	public void ClickCard_Event()
	{
		Debug.Log("ClickCard_Event");
		m_ClickCardNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.RaidClickCard);
	}

	public void PassReward_Event()
	{
		Debug.Log("PassReward_Event");
		// A new node per reward, so each queued entry keeps its own item.
		m_PassRewardNode = new PassRewardNode();
		m_PassRewardNode.Read(m_GameSocket.m_RecvCache);
		m_RewardQueue.Enqueue(m_PassRewardNode);
		ReceiveTest.LockMsgMethod(ReceiveState.PassReward);
	}
	
	public void Resurgence_Event()
	{
		Debug.Log("Resurgence_Event");
		m_ResurgenceNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.Resurgence);
	}

	public void BossInfo_Event()
	{
		Debug.Log("BossInfo_Event");
		m_RaidBossInfoNode.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.BossInfo);
	}

	#endregion

}
//已经创建队伍
public class CreateTeamNode
{	
	public byte bResult;	//0:成功;1:已创建队伍
	public CreateTeamNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}
}

//一键加入
public class FastEnterNode
{	
	public byte bResult;	//0:成功;1:队伍不存在;2:副本已开启;3:次数上限;4:队伍已锁定;4:已满员
	public FastEnterNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}
}

//邀请玩家
public class InviteNode
{	
	public byte bResult;	//0:发送成功;
	public InviteNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}
}

//接受邀请
public class GetInviteNode
{
	public int nTeamId;
	public string sName;
	public int nRaidId;
	
	public GetInviteNode()
	{
		
	}
	
	public void Read(Cache cache)
	{		
		// Layout: int team id, inviter name string, int raid id.
		nTeamId = cache.ReadInt();
		sName = cache.ReadString();
		nRaidId = cache.ReadInt();
	}
}

//加入队伍
public class JoinTeamNode
{
	public byte bResult;
	public int nRaidId;//副本id
	
	public JoinTeamNode()
	{
		
	}
	
	public void Read(Cache cache)
	{		
		// The result byte comes first, then the raid id as an int.
		bResult = cache.ReadByte();
		nRaidId = cache.ReadInt();
	}
}

//队长踢人
public class KickNode
{	
	public byte bResult;//0:成功踢出;1:已经离开队伍;2:成员不存在
	public KickNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}
}

//离开队伍
public class OutTeamNode
{
	//无返回
	public OutTeamNode()
	{
		
	}
	
}
//队员列表
public class TeamListNode
{
	public int nTeamId;
	public int nLeaderId;
	public int nRaidId;
	/// <summary>
	/// A byte, so a team list holds at most 255 members.
	/// </summary>
	public byte teamLen;//队伍长度
	public List <TeammateNode>teammateList;
	public byte bLockLen;
	public LockList[]lockList;
	public TeamListNode()
	{
		teammateList = new List<TeammateNode>();
	}
	
	/// <summary>
	/// Layout: three ints (team, leader, raid), then the member block read by ReadTeam, then a byte
	/// count and that many one-byte lock entries. A count of 0 gives an empty lockList.
	/// </summary>
	public void Read(Cache cache)
	{	
		nTeamId = cache.ReadInt();
		nLeaderId = cache.ReadInt();
		nRaidId = cache.ReadInt();
		ReadTeam(cache);

		bLockLen =  cache.ReadByte();

		lockList = new LockList[bLockLen];
		for (int i = 0; i < bLockLen; i++) {
			lockList[i] = new LockList();
			// Writing through the array element works because arrays expose struct elements
			// directly; copying the element into a local first would lose the write.
			lockList[i].bIndex = cache.ReadByte();	
		}

	}

	/// <summary>
	/// teamLen is a byte, so the &lt;=0 branch runs only for 0. Entries are appended, so reading
	/// twice into one node without Clear doubles the list.
	/// </summary>
	public void ReadTeam(Cache cache)
	{	
		teamLen = cache.ReadByte();
		Debug.Log("队员的个数 ： "+teamLen);
		if(teamLen<=0)
		{
			Debug.Log("没有队友");
			return;
		}
		
		for (int i = 0; i < teamLen; i++)
		{
			TeammateNode playerNode = new TeammateNode();
			playerNode.Read(cache);
			teammateList.Add(playerNode);
		}
	}

	/// <summary>
	/// Empties only teammateList; lockList and the id fields keep their values.
	/// </summary>
	public void Clear()
	{
		teammateList.Clear();
	}
	
	public struct LockList{
		public byte bIndex;

	}

}

//通用 组队
public class TeammateNode
{
	public byte bIndex;
	public int nId;
	public short level;
	public short profession;
	public string sName;
	public byte bPrepare;//准备状态,1准备,0未准备
	public int nClothId;//服装ID
	public int nWeapon;//武器ID
	
	public TeammateNode()
	{
		
	}
	
	public void Read(Cache cache)
	{		
		// Per-member layout: byte index, int id, two shorts (level, profession), name string, byte
		// ready flag, int cloth id, int weapon id.
		bIndex = cache.ReadByte();
		nId = cache.ReadInt();
		level = cache.ReadShort();
		profession = cache.ReadShort();
		sName = cache.ReadString();
		bPrepare =  cache.ReadByte();
		nClothId = cache.ReadInt();
		nWeapon = cache.ReadInt();
	}
}


//副本列表
public class RecruitNode
{	
	public int teamId;
	public string leaderName;
	public int raidId;
	
	public RecruitNode()
	{
		
	}
	
	public void Read(Cache cache)
	{		
		// Same layout as GetInviteNode: int, string, int.
		teamId = cache.ReadInt();
		leaderName = cache.ReadString();
		raidId = cache.ReadInt();

	}
}

//好友列表
public class FriendInviteListNode
{
	public short friendLen;
	public FriendList[]friendInviteList;
		
	public FriendInviteListNode()
	{
		
	}
	
	public void Read(Cache cache)
	{		
		// A short count, then an int id and a name string for each friend. Each Read replaces the
		// previous array with a fresh one.
		friendLen = cache.ReadShort();
		Debug.Log("好友列表的长度  ： "+friendLen);
			friendInviteList = new	FriendList[friendLen];
		for (int i = 0; i < friendLen; i++) {
			friendInviteList[i] = new FriendList(); 
			friendInviteList[i].nId = cache.ReadInt();
			friendInviteList[i].name= cache.ReadString();

		}
	}
	public struct FriendList{
		public int nId;
		public string name;
		
		
	}
}
//上锁
public class LockNode
{		
	public byte bResult;//0:成功上锁;1:已上锁
	public LockNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}
}
//解锁
public class UnLockNode
{	
	public byte bResult;//0:成功解锁;1:未上锁;2:不是队长
	public UnLockNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}
}
//解锁列表
public class LockListNode
{		
	public byte bState;//0:解锁;1:上锁
	public byte bIndex;
	public LockListNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		// The state byte comes before the slot index.
		bState = cache.ReadByte();
		bIndex = cache.ReadByte();
	}
}

//退出小队
public class ExitTeamNode
{	
	public byte bResult;//0:不在队伍;1:退出成功
	public ExitTeamNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}
}

//解散队伍
public class DismissTeamNode
{
	//无返回
	public DismissTeamNode()
	{
		
	}
	
}
//发布广播
public class RecruitEnterNode
{	
	public byte bResult;//0:成功;1:副本不存在;2:次数上限;3:队伍已锁定;4:已满员
	public int teamId;
	public RecruitEnterNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		// teamId is read whatever the result byte holds.
		bResult = cache.ReadByte();
		
		teamId = cache.ReadInt();
	}
}

//改变准备状态
public class PrepareNode
{
	public byte state;//1为改为准备 0为改为未准备
	public byte index;
	public PrepareNode()
	{
		
	}
	
	public void Read(Cache cache)
	{		
		// state comes before index, one byte each.
		state = cache.ReadByte();
		index = cache.ReadByte();
	}
}
//进入副本申请
public class EnterRaidNode
{
	//无返回
	public EnterRaidNode()
	{
		
	}
	
	
}

//离开副本申请
public class LeaveRaidNode
{
	//无返回
	public LeaveRaidNode()
	{
		
	}
	
	
}
//已经开启的副本的列表消息
public class RaidListNode
{	
	public byte bRaidLen;
	public List<RiadMessageNode>raidList;
	public byte bNormalCount;
	public byte bHardCount;

	public RaidListNode()
	{
		raidList = new List<RiadMessageNode> ();
	}
	
	public void Read(Cache cache)
	{		
		// A byte count, then that many one-int raid entries, then two count bytes. Because entries
		// are appended, callers clear the list before reading.
		bRaidLen = cache.ReadByte();
		Debug.Log("已经开启的副本数为  ： "+bRaidLen);
		for (int i = 0; i < bRaidLen; i++)
		{
			RiadMessageNode raidNode = new RiadMessageNode();
			raidNode.Read(cache);
			raidList.Add(raidNode);
		}
		bNormalCount = cache.ReadByte();
		bHardCount = cache.ReadByte();
	}

	public void Clear()
	{
		raidList.Clear();
	}
}
//已经开启的副本
public class RiadMessageNode
{		
	public int nRiadId;

	public RiadMessageNode()
	{		
	}
	
	public void Read(Cache cache)
	{
		nRiadId = cache.ReadInt();

	}

}
//开启副本
public class RaidOpenNode
{	
	public int nRiadId;
	public RaidOpenNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		nRiadId = cache.ReadInt();

	}
}

//复活申请
public class ResurgenceNode
{
	public byte bResult;
	public ResurgenceNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}

}
//副本评分
public class RaidScoreNode
{		
	//0胜利 1失败 D:<1000 C:<2000 B:<3000 A:<4000 S:>4000
	public byte bGrade;	//战斗评分 S A B C D 
	public int nRiadId;	//副本id
	public byte bCount;	//次数
	
	public RaidScoreNode()
	{		
	}
	
	public void Read(Cache cache)
	{
		// Layout: byte grade, int raid id, byte count.
		bGrade = cache.ReadByte();
		nRiadId = cache.ReadInt();
		bCount = cache.ReadByte();
	}
}

//翻牌
public class ClickCardNode
{

	//0:成功;1:未翻开奖励卡;2:次数用完
	public byte bResult;
	public ClickCardNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bResult = cache.ReadByte();
	}
	
}

//全通副本奖励
public class PassRewardNode
{	
	public byte bIndex;
	public string name;
	public int nId;
	public byte bCount;
	
	public PassRewardNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		bIndex = cache.ReadByte();			//索引号 0,1,2
		name = cache.ReadString();			//道具的名字
		nId = cache.ReadInt();				//道具ID
		bCount = cache.ReadByte();			//道具数量
		
	}
}



//boss信息
public class RaidBossInfoNode
{	
	public int nAllBlood;//总血量
	public int nNowBlood;//现在的血量
	public int nLastTime;//持续时间
	public RaidBossInfoNode()
	{
		
	}
	
	public void Read(Cache cache)
	{
		// Three ints in order: total, current, duration.
		nAllBlood =  cache.ReadInt();
		nNowBlood =  cache.ReadInt();
		nLastTime =  cache.ReadInt();
	}
	
}
