/*
 * Handles draw replies by sub-id. Each handler reads its node from the socket's receive cache, in
 * the field order the node defines. Item replies clear the three parallel result lists and refill
 * them only when the result is 1. They then signal ReceiveTest with DrawItemInfo even on failure,
 * so readers must check m_result. m_GameSocket must be set before OnMessage runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawMessage
{
	/// <summary>
	/// Every handler reads from this socket's m_RecvCache, so it must be assigned before OnMessage
	/// runs.
	/// </summary>
	public GameSocket   m_GameSocket;
	
	// 图签 + 结果 + 内容
	public int					m_result;
	public DrawInfoNode			m_infoNode				= new DrawInfoNode();
	public FreeRmbDrawInfoNode	m_freeRmbinfoNode		= new FreeRmbDrawInfoNode();
	public FreeMoneyDrawInfoNode	m_freeMoneyDrawInfoNode	= new FreeMoneyDrawInfoNode();
	public VipDrawInfoNode			m_vipDrawInfoNode		= new VipDrawInfoNode();
	public NotFreeDrawInfoNode		m_notFreeInfoNode		= new NotFreeDrawInfoNode();
	public GetVipDrawInfoNode		m_getVipDrawInfoNode	= new GetVipDrawInfoNode();

	/// <summary>
	/// The three lists are parallel: entry i of each describes the same obtained item. They are
	/// cleared at the start of every item reply.
	/// </summary>
	public List<int>			m_listItemId 			= new List<int>();
	public List<int>			m_listItemCount 		= new List<int>();
	public List<int>			m_listIsFullPartner				= new List<int>();
	/// <summary>
	/// Unknown sub-ids fall through to default, so nothing is read from the cache.
	/// </summary>
	public void OnMessage(int nSub)
    {
        switch (nSub)
        {
            case (int)DrawSub.out_drawinfo: DrawInfo(); break;
			case (int)DrawSub.out_freermbdraw: FreeRmbDrawInfo(); break;
			case (int)DrawSub.out_freemoneydraw: FreeMoneyDrawInfo(); break;
			case (int)DrawSub.out_vipdraw: VipDrawInfo(); break;
			case (int)DrawSub.out_notfreedraw: NotFreeInfo(); break;
			case (int)DrawSub.out_getvipdrawinfo: GetVipDrawInfo(); break;
            default:break;
        }
    }

	void DrawInfo()
	{
		Debug.Log("DrawInfo_Event");
		m_infoNode.Read(m_GameSocket.m_RecvCache);
		// Only m_infoNode is updated here; m_result and the item lists keep their previous
		// contents.
		ReceiveTest.LockMsgMethod(ReceiveState.DrawInfo);
		Debug.LogWarning("m_result:" + m_infoNode.m_result + " m_playerId:" + m_infoNode.m_playerId + " m_lastFreeRmbTime:" + m_infoNode.m_lastFreeRmbTime + " m_lastFreeMoneyTime:" + m_infoNode.m_lastFreeMoneyTime + " m_todayFreeMoneyNum:" + m_infoNode.m_todayFreeMoneyNum + " m_alreadyOnlyRmb:" + m_infoNode.m_alreadyOnlyRmb + "m_alreadyTenRmb" + m_infoNode.m_alreadyTenRmb + "m_isGuideFreeMoney" + m_infoNode.m_isGuideFreeMoney + "m_isGuideFreeRmb" + m_infoNode.m_isGuideFreeRmb);
	}

	void FreeRmbDrawInfo()
	{
		Debug.Log("FreeRmbDrawInfo");
		m_freeRmbinfoNode.Read(m_GameSocket.m_RecvCache);
		//记录获得物 并打开获得窗口
		ClearList();
		m_result = m_freeRmbinfoNode.m_result;
		// On any other result the lists stay empty, yet the DrawItemInfo signal below still fires.
		if(m_result == 1)
		{
			m_listItemId.Add(m_freeRmbinfoNode.m_itemId);
			m_listItemCount.Add(m_freeRmbinfoNode.m_count);
			m_listIsFullPartner.Add(m_freeRmbinfoNode.m_isFullPartner);
		}
		ReceiveTest.LockMsgMethod(ReceiveState.DrawItemInfo);
	}

	void FreeMoneyDrawInfo()
	{
		Debug.Log("FreeMoneyDrawInfo");
		m_freeMoneyDrawInfoNode.Read(m_GameSocket.m_RecvCache);
		//记录获得物 并打开获得窗口
		ClearList();
		m_result = m_freeMoneyDrawInfoNode.m_result;
		if(m_result == 1)
		{
			m_listItemId.Add(m_freeMoneyDrawInfoNode.m_itemId);
			m_listItemCount.Add(m_freeMoneyDrawInfoNode.m_count);
			m_listIsFullPartner.Add(m_freeMoneyDrawInfoNode.m_isFullPartner);
		}
		ReceiveTest.LockMsgMethod(ReceiveState.DrawItemInfo);

	}

	void VipDrawInfo()
	{
		Debug.Log("VipDrawInfo");
		m_vipDrawInfoNode.Read(m_GameSocket.m_RecvCache);
		//记录获得物 并打开获得窗口
		ClearList();
		m_result = m_vipDrawInfoNode.m_result;
		if(m_result == 1)
		{
			m_listItemId.Add(m_vipDrawInfoNode.m_itemId);
			m_listItemCount.Add(m_vipDrawInfoNode.m_count);
			m_listIsFullPartner.Add(m_vipDrawInfoNode.m_isFullPartner);
		}
		ReceiveTest.LockMsgMethod(ReceiveState.DrawItemInfo);
	}

	void NotFreeInfo()
	{
		Debug.Log("NotFreeInfo");
		m_notFreeInfoNode.Read(m_GameSocket.m_RecvCache);
		//记录获得物 并打开获得窗口
		ClearList();
		m_result = m_notFreeInfoNode.m_result;
		if(m_result == 1)
		{
			// AddRange keeps the node's order, so the three lists stay aligned by index.
			m_listItemId.AddRange(m_notFreeInfoNode.m_listItems);
			m_listItemCount.AddRange(m_notFreeInfoNode.m_listItemsCount);
			m_listIsFullPartner.AddRange(m_notFreeInfoNode.m_listIsFullPartner);
		}
		ReceiveTest.LockMsgMethod(ReceiveState.DrawItemInfo);
	}

	void GetVipDrawInfo()
	{
		Debug.Log("GetVipDrawInfo");
		// This reply carries no result code and raises no ReceiveTest signal; the values are only
		// stored and logged.
		m_getVipDrawInfoNode.Read(m_GameSocket.m_RecvCache);
		Debug.LogWarning(m_getVipDrawInfoNode.m_weekId + "@@@" + m_getVipDrawInfoNode.m_dayId01 + "@@@" + m_getVipDrawInfoNode.m_dayId02 + "@@@" + m_getVipDrawInfoNode.m_dayId03);
	}


	void ClearList()
	{
		m_listItemId.Clear();
		m_listItemCount.Clear();
		m_listIsFullPartner.Clear();
	}
}

/// <summary>
/// Fields persist across reads: when the result is not 1, only m_result changes and the other
/// fields keep their last successful values.
/// </summary>
public class DrawInfoNode
{
	public int 		m_result;

	public int           m_playerId;
	
	public int			m_lastFreeRmbTime;
	
	public int			m_lastFreeMoneyTime;
	
	public int			m_todayFreeMoneyNum;
	
	public int			m_alreadyOnlyRmb;
	
	public int			m_alreadyTenRmb;

	public int			m_isGuideFreeMoney;

	public int			m_isGuideFreeRmb;



	public DrawInfoNode()
	{
		m_playerId = 0;
		m_lastFreeRmbTime = 0;
		m_lastFreeMoneyTime = 0;
		m_todayFreeMoneyNum = 0;
		m_alreadyOnlyRmb = 0;
		m_alreadyTenRmb = 0;
	}

	/// <summary>
	/// Reads one int for the result and, on success, eight more ints in this exact order, which
	/// must match the sender's layout.
	/// </summary>
	public void Read(Cache cache)
	{
		m_result = cache.ReadInt();
		if(m_result == 1)
		{
			m_playerId = cache.ReadInt();
			
			m_lastFreeRmbTime = cache.ReadInt();
			
			m_lastFreeMoneyTime = cache.ReadInt();
			
			m_todayFreeMoneyNum = cache.ReadInt();
			
			m_alreadyOnlyRmb = cache.ReadInt();
			
			m_alreadyTenRmb = cache.ReadInt();

			m_isGuideFreeMoney  = cache.ReadInt();
			
			m_isGuideFreeRmb  = cache.ReadInt();
		
		}
		else
		{
			return;
		}
	}
}

/// <summary>
/// Layout is a result int and, when it is 1, three ints: item id, count and full-partner flag. The
/// free-money and VIP nodes below read the same layout.
/// </summary>
public class FreeRmbDrawInfoNode
{
	public int 		m_result;
	public int		m_itemId;
	public int		m_count;
	public int		m_isFullPartner;

	public FreeRmbDrawInfoNode()
	{
		m_itemId = 0;
		m_count = 0;
		m_isFullPartner = 0;
	}

	public void Read(Cache cache)
	{
		m_result = cache.ReadInt();
		if(m_result == 1)
		{
			m_itemId = cache.ReadInt();
			m_count = cache.ReadInt();
			m_isFullPartner = cache.ReadInt();
		}
		else
		{
			return;
		}
	}
}

public class FreeMoneyDrawInfoNode
{
	public int 		m_result;
	public int		m_itemId;
	public int		m_count;
	public int		m_isFullPartner;
	public FreeMoneyDrawInfoNode()
	{
		m_itemId = 0;
		m_count = 0;
		m_isFullPartner = 0;
	}
	public void Read(Cache cache)
	{
		m_result = cache.ReadInt();
		if(m_result == 1)
		{
			m_itemId = cache.ReadInt();
			m_count = cache.ReadInt();
			m_isFullPartner = cache.ReadInt();
		}
		else
		{
			return;
		}
	}
}

public class VipDrawInfoNode
{
	public int 		m_result;
	public int		m_itemId;
	public int		m_count;
	public int		m_isFullPartner;

	public VipDrawInfoNode()
	{
		m_itemId = 0;
		m_count = 0;
		m_isFullPartner = 0;
	}
	
	public void Read(Cache cache)
	{
		m_result = cache.ReadInt();
		if(m_result == 1)
		{
			m_itemId = cache.ReadInt();
			m_count = cache.ReadInt();
			m_isFullPartner = cache.ReadInt();
		}
		else
		{
			return;
		}
	}
}

/// <summary>
/// Reads a variable-length batch of items. The lists are cleared before reading, so a failed reply
/// leaves them empty, while m_length keeps its previous value.
/// </summary>
public class NotFreeDrawInfoNode
{
	public int 		m_result;
	public int		m_length;
	public List<int>	m_listItems;
	public List<int>	m_listItemsCount;
	public List<int>	m_listIsFullPartner;
	public NotFreeDrawInfoNode()
	{
		m_length = 0;
		m_listItems = new List<int>();
		m_listItemsCount = new List<int>();
		m_listIsFullPartner = new List<int>();
	}
	
	public void Read(Cache cache)
	{
		m_listItems.Clear();
		m_listItemsCount.Clear();
		m_listIsFullPartner.Clear();
		m_result = cache.ReadInt();
		if(m_result == 1)
		{
			m_length = cache.ReadInt();
			// Entries are interleaved triples of id, count and flag; for example, m_length 10
			// consumes 30 ints after the length.
			for(int i = 0;i < m_length;++i)
			{
				m_listItems.Add(cache.ReadInt());
				m_listItemsCount.Add(cache.ReadInt());
				m_listIsFullPartner.Add(cache.ReadInt());
			}
		}
		else
		{
			// The failing result code is logged; nothing further is read from the cache.
			Debug.LogError(m_result);
			return;
		}
	}
}

/// <summary>
/// Reads four ints with no leading result code.
/// </summary>
public class GetVipDrawInfoNode
{
	public int 	    m_weekId;	
	public int		m_dayId01;
	public int		m_dayId02;	
	public int		m_dayId03;
	
	public  void Read(Cache cache)
	{
		m_weekId = cache.ReadInt();
		m_dayId01 = cache.ReadInt();
		m_dayId02 = cache.ReadInt();
		m_dayId03 = cache.ReadInt();
	}
}
