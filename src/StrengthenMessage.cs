/*
 * Decodes server replies for gem and equipment operations. OnMessage maps a sub-code to one
 * handler, which parses the reply from the socket's receive cache into a node object and then
 * passes a ReceiveState to ReceiveTest.LockMsgMethod. Each node's Read consumes values in field
 * declaration order, so that order must match the layout the server sends. Node instances are
 * created once and overwritten by each new reply, so they hold only the latest reply of each kind.
 */
using UnityEngine;

public class StrengthenMessage
{
	public GemTransNode m_gemTransNode;
	public GemComposeNode m_gemComposeNode;
	public EquipDressNode m_equipDressNode;
	public EquipStrengthenNode m_equipStrengthenNode;
	public EquipRefiningNode m_equipRefiningNode;
	public EquipInitNode m_equipInitNode;
	public EquipInlayNode m_equipInlayNode;
	public EquipInfoNode m_equipInfoNode;

	/// <summary>
	/// The constructor does not set this, and every handler dereferences it, so it must be assigned
	/// before OnMessage is called or a NullReferenceException results.
	/// </summary>
	public GameSocket m_GameSocket;

	public StrengthenMessage()
	{
		this.m_gemTransNode = new GemTransNode();
		this.m_gemComposeNode = new GemComposeNode ();
		this.m_equipDressNode = new EquipDressNode ();
		this.m_equipStrengthenNode = new EquipStrengthenNode ();
		this.m_equipRefiningNode = new EquipRefiningNode ();
		this.m_equipInitNode = new EquipInitNode ();
		this.m_equipInlayNode = new EquipInlayNode ();
		this.m_equipInfoNode = new EquipInfoNode ();
	}
	
	/// <summary>
	/// Codes 10 and 11 are gem replies, and codes 29 to 32 and 34 are equipment replies. Any other
	/// value, such as 33, matches no case, so nothing is read from the cache and no state is passed
	/// on.
	/// </summary>
	public void OnMessage(int nSub)
	{
		Debug.Log ("SkillMessage:" + nSub);
		
		switch (nSub) 
		{
			
			case 10:
				GemTrans_Event();
				break;
			case 11:
				GemCompose_Event();
				break;
			case 30:
				EquipDress_Event();
				break;
			case 31:
				EquipStrengthen_Event();
				break;
			case 32:
				EquipRefining_Event();
				break;
			case 29:
				EquipInit_Event();
				break;
			case 34:
				EquipInlay_Event();
				break;
		}
	}


	
	/// <summary>
	/// Each handler parses first and then calls LockMsgMethod, so the node's fields already hold
	/// the new reply when that call runs.
	/// </summary>
	public void GemTrans_Event()
	{
		Debug.Log ("GemTrans_Event");
		m_gemTransNode.Read (m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.GEM_TRANS);
	}
	public void GemCompose_Event()
	{
		Debug.Log ("GemCompose_Event");
		m_gemComposeNode.Read (m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.GEM_COMPOSE);
	}
	public void EquipDress_Event()
	{
		Debug.Log ("EquipDress_Event");
		m_equipDressNode.Read (m_GameSocket.m_RecvCache);
		Debug.Log ("开始处理新装备！！！");
		// This is the only handler whose ReceiveState name differs from its method name.
		ReceiveTest.LockMsgMethod (ReceiveState.NewEquip);
	}
	public void EquipStrengthen_Event()
	{
		Debug.Log ("EquipStrengthen_Event");
		m_equipStrengthenNode.Read (m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.EQUIP_STRENGTHEN);
	}
	public void EquipRefining_Event()
	{
		Debug.Log ("EquipRefining_Event");
		m_equipRefiningNode.Read (m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.EQUIP_REFINING);
	}
	public void EquipInit_Event()
	{
		Debug.Log ("EquipInit_Event");
		m_equipInitNode.Read (m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.EQUIP_INIT);
	}
	public void EquipInlay_Event()
	{
		Debug.Log ("EquipInlay_Event");
		m_equipInlayNode.Read (m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.EQUIP_INLAY);
	}
}


public class GemTransNode
{
	public short sState;
	public int sGemId;
	
	public GemTransNode() {}
	
	/// <summary>
	/// Reads a short and then an int, and swapping them would misalign both values.
	/// </summary>
	public void Read(Cache cache) {
		sState = cache.ReadShort ();
		sGemId = cache.ReadInt ();
	}
}

public class GemComposeNode
{
	public short sState;
	public int sOneId;
	public int sTwoId;
	public short sFaildNum;
	public short sOneNum;
	public short sTwoNum;

	public GemComposeNode() {}
	
	/// <summary>
	/// The two ints sit between the leading short and the three trailing shorts.
	/// </summary>
	public void Read(Cache cache) {
		sState = cache.ReadShort ();
		sOneId = cache.ReadInt ();
		sTwoId = cache.ReadInt ();
		sFaildNum = cache.ReadShort ();
		sOneNum = cache.ReadShort ();
		sTwoNum = cache.ReadShort ();
		
	}
}

public class EquipDressNode
{
	public short sState;
	public int sId;
	public short sIndex;

	public EquipDressNode() {}
	
	public void Read(Cache cache) {
		sState = cache.ReadShort ();
		sId = cache.ReadInt ();
		sIndex = cache.ReadShort ();
	}
}

public class EquipStrengthenNode
{
	public short sState;
	public int sEquipId;
	public short sRank;
	public short sRelv;
	
	public EquipStrengthenNode() {}
	
	/// <summary>
	/// The refining reply repeats these four fields in the same order and adds two shorts after
	/// them.
	/// </summary>
	public void Read(Cache cache) {
		sState = cache.ReadShort ();
		sEquipId = cache.ReadInt ();
		sRank = cache.ReadShort ();
		sRelv = cache.ReadShort ();
	}
}

public class EquipRefiningNode
{
	public short sState;
	public int sEquipId;
	public short sRank;
	public short sRelv;
	public short sOneNum;
	public short sTwoNum;
	
	public EquipRefiningNode() {}
	
	public void Read(Cache cache) {
		sState = cache.ReadShort ();
		sEquipId = cache.ReadInt ();
		sRank = cache.ReadShort ();
		sRelv = cache.ReadShort ();
		sOneNum = cache.ReadShort ();
		sTwoNum = cache.ReadShort ();
	}
}

public class EquipInitNode
{
	public short sLen;

	public struct EquipLenList
	{
		public int sEquipId;
		public short sEquipIndex;
		public short sRank;
		public short sRelv;
		public short sGemNum;
		public int sGemOneId;  //宝石1的id
		public int sGemTwoId;
		public int sGemThreeId;
		public int sGemFourId;
		public int sOneId;
		public short sOneNum;
		public int sTwoId;
		public short sTwoNum;
	}
	/// <summary>
	/// Read replaces this with a new array each time, so a reference kept from an earlier reply
	/// still points to the old data.
	/// </summary>
	public EquipLenList[] equipList;

	public EquipInitNode() {}
	
	/// <summary>
	/// Reads a short count, then that many entries of seven ints and six shorts each, interleaved
	/// in field order. With sLen 0 the array is empty and the loop is skipped. With sLen 3, three
	/// entries are read back to back. A negative count makes the array allocation throw
	/// OverflowException before any entry is read.
	/// </summary>
	public void Read(Cache cache)
	{
		sLen = cache.ReadShort ();
		Debug.Log("初始化  read的时候  长度为 ： "+sLen);
		equipList = new EquipLenList[sLen];
		for (int i = 0; i < sLen; i++) {
			equipList[i] = new EquipLenList();
			equipList[i].sEquipId = cache.ReadInt ();
			equipList[i].sEquipIndex = cache.ReadShort ();
			equipList[i].sRank = cache.ReadShort ();
			equipList[i].sRelv = cache.ReadShort ();
			equipList[i].sGemNum = cache.ReadShort ();
			equipList[i].sGemOneId = cache.ReadInt ();
			equipList[i].sGemTwoId = cache.ReadInt ();
			equipList[i].sGemThreeId = cache.ReadInt ();
			equipList[i].sGemFourId = cache.ReadInt ();
			equipList[i].sOneId = cache.ReadInt ();
			equipList[i].sOneNum = cache.ReadShort ();
			equipList[i].sTwoId = cache.ReadInt ();
			equipList[i].sTwoNum = cache.ReadShort ();
		}
	}
}

/// <summary>
/// This class has the same fields as EquipLenList but no Read method, and OnMessage never fills the
/// instance it holds.
/// </summary>
public class EquipInfoNode
{
	public int sEquipId;
	public short sEquipIndex;
	public short sRank;
	public short sRelv;
	public short sGemNum;
	public int sGemOneId;  //宝石1的id
	public int sGemTwoId;
	public int sGemThreeId;
	public int sGemFourId;
	public int sOneId;
	public short sOneNum;
	public int sTwoId;
	public short sTwoNum;
	public EquipInfoNode() {}
}

public class EquipInlayNode
{
	public short sState;
	public short sOperation;
	public short sIndex;
	public int sId;
	
	public EquipInlayNode() {}
	
	/// <summary>
	/// Three shorts come before the int here, unlike every other reply with sState, which puts an
	/// int right after it.
	/// </summary>
	public void Read(Cache cache) {
		sState = cache.ReadShort ();
		sOperation = cache.ReadShort ();
		sIndex = cache.ReadShort ();
		sId = cache.ReadInt ();
	}
}
