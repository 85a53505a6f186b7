/*
 * Dispatches 华山论剑 replies by subcommand into one HuaShanNode. The info reply fills that node in
 * full, and the reward and buy replies patch it field by field. The battle and ask-battle replies
 * have no body read here and only signal their ReceiveState. Readers of huaShanInfo therefore see
 * patched counts on top of the last full info, or on defaults if none has arrived.
 */
using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 华山论剑消息; UIHuaShan reads huaShanInfo.
/// </summary>
public class HuaShanMessage
{
	public GameSocket m_GameSocket;
	public HuaShanNode huaShanInfo;

	/// <summary>
	/// huaShanInfo is created once and kept, so every reply works on the same object.
	/// </summary>
	public HuaShanMessage()
	{
		huaShanInfo = new HuaShanNode();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log("HuaShanMessage:" + nSub);
		// Unknown subcommands are ignored.
		switch (nSub)
		{
		case (int)HUASHANMESSAGE.HUASHANINFO:
			HuaShanInfo_Event();
			break;
		case (int)HUASHANMESSAGE.HUASHANBATTLE:
			// No body: the battle itself comes through BATTLE_MESSAGE.
			ReceiveTest.LockMsgMethod(ReceiveState.HuaSHanBattle);
			break;
		case (int)HUASHANMESSAGE.HUASHANREW:
			HuaShanRew_Event();
			break;
		case (int)HUASHANMESSAGE.HUASHANADDTIME:
			HuaShanAddTime_Event();
			break;
		case (int)HUASHANMESSAGE.HUASHANASKBATTLE:
			// As with the battle reply, nothing is read from the cache.
			ReceiveTest.LockMsgMethod(ReceiveState.HuaShanAskBattle);
			break;
		}
	}

	void HuaShanInfo_Event()
	{
		huaShanInfo.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.HuaSHanInfo);
	}

	//领奖后的奖励状态: byte ifRew
	void HuaShanRew_Event()
	{
		// Only ifRew changes; rank, rewards and lists keep the values from the last info reply.
		huaShanInfo.ifRew = m_GameSocket.m_RecvCache.ReadByte();
		ReceiveTest.LockMsgMethod(ReceiveState.HuaShanRew);
	}

	//加次数后: short surTime, short addTime
	void HuaShanAddTime_Event()
	{
		// Read order matters: remaining challenges come first, then the number bought.
		huaShanInfo.surTime = m_GameSocket.m_RecvCache.ReadShort();
		huaShanInfo.addTime = m_GameSocket.m_RecvCache.ReadShort();
		ReceiveTest.LockMsgMethod(ReceiveState.HuaShanAddTime);
	}
}

/// <summary>
/// 华山论剑信息: my rank and counts, the rank reward, the four top players, the opponents and the
/// day's battle records.
/// </summary>
public class HuaShanNode
{
	public class TopPlayer
	{
		public string name;
		public byte career;
		public short level;
	}
	public class EmenyPlayer
	{
		public int playerId;
		public short rank;
		public string name;
		public byte career;
		public short level;
		public int clothId;
		public int weaponId;
	}
	public class BatRecord
	{
		public byte warType;	//0 我挑战别人 1 别人挑战我
		public byte result;		//0 败 1 胜
		public string name;
		public short warBefore;
		public short warAfter;
	}

	public short rank;			//我的排名
	public short surTime;		//剩余挑战次数
	public short addTime;		//已购买次数
	public int culRew;			//荣誉币奖励
	public int sliverRew;		//银币奖励
	public byte ifRew;			//0 可领奖 1 已领
	public short rewRank;		//领奖的排名
	public byte topPlayerLen;
	public TopPlayer[] topPlayer;
	public byte emenyPlayerLen;
	public EmenyPlayer[] emenyPlayer;
	public byte recordLen;
	public BatRecord[] batRecord;

	/// <summary>
	/// Fields must be read in the server's order, since one wrong type here shifts every later
	/// field and list.
	/// </summary>
	public void Read(Cache cache)
	{
		rank = cache.ReadShort();
		surTime = cache.ReadShort();
		addTime = cache.ReadShort();
		culRew = cache.ReadInt();
		sliverRew = cache.ReadInt();
		ifRew = cache.ReadByte();
		rewRank = cache.ReadShort();
		// Each count is a byte, so a list holds at most 255 rows. Every array is rebuilt on each
		// read, dropping the previous rows.
		topPlayerLen = cache.ReadByte();
		topPlayer = new TopPlayer[topPlayerLen];
		for (int i = 0; i < topPlayerLen; i++)
		{
			topPlayer[i] = new TopPlayer();
			topPlayer[i].name = cache.ReadString();
			topPlayer[i].career = cache.ReadByte();
			topPlayer[i].level = cache.ReadShort();
		}
		emenyPlayerLen = cache.ReadByte();
		emenyPlayer = new EmenyPlayer[emenyPlayerLen];
		for (int i = 0; i < emenyPlayerLen; i++)
		{
			emenyPlayer[i] = new EmenyPlayer();
			emenyPlayer[i].playerId = cache.ReadInt();
			emenyPlayer[i].rank = cache.ReadShort();
			emenyPlayer[i].name = cache.ReadString();
			emenyPlayer[i].career = cache.ReadByte();
			emenyPlayer[i].level = cache.ReadShort();
			emenyPlayer[i].clothId = cache.ReadInt();
			emenyPlayer[i].weaponId = cache.ReadInt();
		}
		recordLen = cache.ReadByte();
		batRecord = new BatRecord[recordLen];
		for (int i = 0; i < recordLen; i++)
		{
			batRecord[i] = new BatRecord();
			batRecord[i].warType = cache.ReadByte();
			batRecord[i].result = cache.ReadByte();
			batRecord[i].name = cache.ReadString();
			batRecord[i].warBefore = cache.ReadShort();
			batRecord[i].warAfter = cache.ReadShort();
		}
	}
}
