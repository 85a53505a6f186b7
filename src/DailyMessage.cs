/*
 * Decodes daily-activity server messages. OnMessage dispatches by sub-code, and each handler reads
 * its payload from m_GameSocket.m_RecvCache into an owned object. It then signals ReceiveTest with
 * the matching ReceiveState. The constructor does not set m_GameSocket, so it must be assigned
 * before OnMessage is called.
 */
using UnityEngine;
using Client;

public class DailyMessage {

	public GameSocket m_GameSocket;
	public DailyInfoNode dailyinfo;
	public HuangjinwuData m_huangjinwuData;
	public HuangjinwuUse m_huangjinwuUse;
	public Tips tips;
	/// <summary>
	/// Every open-activity message updates this field, even when its result is non-zero and no
	/// state is signalled.
	/// </summary>
	public int newDailyID;

	public DailyMessage()
	{
		dailyinfo = new DailyInfoNode ();
		m_huangjinwuData = new HuangjinwuData ();
		m_huangjinwuUse = new HuangjinwuUse ();
		tips = new Tips ();
	}

	public void OnMessage(int nSub)
	{
		Debug.Log ("DailyMessage:"+nSub);
		switch (nSub) {
		case (int)DailyMessageCode.DailyInfo:
			DailyInfo_Event();
			break;
		case (int)DailyMessageCode.DailyGetRew:
			DailyGetRew_Event();
			break;
		case (int)DailyMessageCode.DailyUp:
			DailyUp_Event();
			break;
		case (int)DailyMessageCode.DailyOpen:
			DailyOpen_Event();
			break;
		case (int)DailyMessageCode.HuangjinwuData:
			HuangjinwuData_Event();
			break;
		case (int)DailyMessageCode.HuangjinwuUse:
			HuangjinwuUse_Event();
			break;
		}
	}

	// 活动信息
	void DailyInfo_Event()
	{
		Debug.Log ("DailyInfo_Event  获取任务信息");
		if (m_GameSocket == null)
			Debug.LogError ("m_GameSocket is null");
		dailyinfo.Read (m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.DailyInfo);
	}

	void DailyGetRew_Event()
	{
		Debug.Log ("DailyGetRew_Event  获取任务信息");
		if (m_GameSocket == null)
			Debug.LogError ("m_GameSocket is null");
		dailyinfo.GetRew (m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.DailyGetRew);
	}

	void DailyUp_Event()
	{
		Debug.Log ("DailyUp_Event  获取任务信息");
		if (m_GameSocket == null)
			Debug.LogError ("m_GameSocket is null");
		// The result byte is only logged, and the DailyUp state is signalled whatever it holds.
		int result = m_GameSocket.m_RecvCache.ReadByte ();
		ReceiveTest.LockMsgMethod (ReceiveState.DailyUp);
		Debug.Log ("result"+result);
	}
	//开启新玩法
	void DailyOpen_Event()
	{
		Debug.Log ("开启新发玩法");
			int result = m_GameSocket.m_RecvCache.ReadByte ();
		newDailyID = m_GameSocket.m_RecvCache.ReadInt ();
			Debug.Log ("result" + result+"id"+newDailyID);
		// Only result 0 signals NewDaily; other results still read the id, but nothing is
		// signalled.
		if (result == 0)
			ReceiveTest.LockMsgMethod (ReceiveState.NewDaily);
	}
	/// <summary>
	/// 黄金屋数据请求
	/// </summary>
	void HuangjinwuData_Event()
	{
		Debug.Log ("黄金屋数据请求");
		m_huangjinwuData.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.HuangjinwuData);
	}
	/// <summary>
	/// 黄金屋使用事件
	/// </summary>
	void HuangjinwuUse_Event()
	{
		Debug.Log ("黄金屋使用");
		m_huangjinwuUse.Read (m_GameSocket.m_RecvCache);
		// A use result of 0 copies the returned counts into m_huangjinwuData, so the panel data
		// reflects the use. On other results the old data stays, but the state is still signalled.
		if (m_huangjinwuUse.sResult == 0) {
			m_huangjinwuData.Set (m_huangjinwuUse.data);
		}
		ReceiveTest.LockMsgMethod (ReceiveState.HuangjinwuUse);
	}
}
