/*
 * Decodes message 41 replies: sub 0 reads a single result byte and only logs it, sub 1 refills
 * onlineInfo from the receive cache, and each then passes its ReceiveState to
 * ReceiveTest.LockMsgMethod. m_GameSocket must be assigned before OnMessage runs.
 */
using UnityEngine;

public class OnlineMessage
{
	public GameSocket m_GameSocket;
	
	public OnlineType onlineInfo;

	public OnlineMessage()
	{
		onlineInfo = new OnlineType();
		
	}

	public void OnMessage( int nSub)
	{
		Debug.Log ("OnlineMessage:" + nSub);
		// Other sub-codes are ignored and read nothing.
		switch (nSub) {

		case 0:
			OnlineHandle_Event ();
			break;
		case 1:
			OnlineRew_Event ();
			break;

		}
	}
	
	private void OnlineHandle_Event()
	{
		Debug.Log ("OnlineInfo_Event  在线挂机处理");
		if(m_GameSocket == null)
		{
			Debug.LogError("m_GameSocket is null");
		}
		byte result =  m_GameSocket.m_RecvCache.ReadByte();
            Debug.Log("result:" + result);
		
		ReceiveTest.LockMsgMethod(ReceiveState.OnlineHandle);
	}
	
	private void OnlineRew_Event()
	{
		Debug.Log ("OnlineRew_Event  更新在线挂机奖励");
		if(m_GameSocket == null)
		{
			Debug.LogError("m_GameSocket is null");
		}
		
		onlineInfo.Read( m_GameSocket.m_RecvCache);			
		
		ReceiveTest.LockMsgMethod(ReceiveState.OnlineRew);
	}
}



//处理在线挂机的信息
public class OnlineType
{
	public byte onlineTime;       //在线挂机有效时间（分钟）
	public int onlineExp;         //经验
	public int onlineCul;         //历练
	public byte itemCount;        //道具数量
	public int itemId;            //道具Id
	
	public OnlineType()
	{
		
	}

	/// <summary>
	/// Fixed layout of 14 bytes, read in field order: byte, int, int, byte, int.
	/// </summary>
	public void Read(Cache cache)   ///解析数据
	{
		onlineTime = cache.ReadByte ();
		onlineExp = cache.ReadInt ();
		onlineCul = cache.ReadInt ();
		itemCount = cache.ReadByte ();
		itemId = cache.ReadInt ();
            Debug.Log("onlineTime:" + onlineTime + "onlineExp:" + onlineExp + "onlineCul:" + onlineCul + "itemCount:" + itemCount + "itemId:" + itemId);
	}

	/// <summary>
	/// Fills the fields with fixed sample values without reading any cache.
	/// </summary>
	public void ReadTest()
	{
		onlineTime = 1;
		onlineExp = 10000; 
		onlineCul = 100000; 
		itemCount = 1; 
		itemId =  60002 ;
	}
}
