/*
 * Decodes message 43 replies: sub 0 builds a fresh SecretNode from the receive cache, sub 1
 * refills m_SecretGetNode, and sub 2 reads nothing. Each then passes its ReceiveState to
 * ReceiveTest.LockMsgMethod, and Secrethandle reads these nodes when that state arrives.
 */
using UnityEngine;

public class SecretMessage {

	public GameSocket m_GameSocket;
	
	public SecretNode m_SecretNode;  //父节点
	public SecretGetNode m_SecretGetNode;  //领取的返回

	public SecretMessage()
	{
		m_SecretNode = new SecretNode();
		m_SecretGetNode = new SecretGetNode();

	}

	public void OnMessage( int nSub)
	{
        Debug.Log("SecretMessage 江湖密令 :" + nSub);
		switch( nSub)
		{

		case 0:
			OpenSecret_Event();
			break;

		case 1:
			GetSecret_Event();
			break;
		case 2:
			NewSecret_Event();
			break;

		}
	}

	public void OpenSecret_Event()
	{
        Debug.Log("OpenSecret_Event");
		// A new node replaces the old one, so anything still holding the previous node keeps the
		// old list.
		m_SecretNode = new SecretNode();
		m_SecretNode.Read( m_GameSocket.m_RecvCache);

		ReceiveTest.LockMsgMethod(ReceiveState.SecretOpen);
	}	

	public void GetSecret_Event()
	{
        Debug.Log("GetSecret_Event");
		m_SecretGetNode.Read( m_GameSocket.m_RecvCache);
		
		ReceiveTest.LockMsgMethod(ReceiveState.SecretGet);
	}	

	public void NewSecret_Event()
	{
		Debug.Log("GetSecret_Event");
		
		ReceiveTest.LockMsgMethod(ReceiveState.SecretNew);
	}	
}


public class SecretNode//父节点
{
	public struct SecretList        ///副节点
	{
		public byte bId;  
		public byte bCount;	                  ///副秘密的数量
		public byte bState;		//0 未完成  1 达成状态 2 完成领取了       ///副秘密状态
	}

	public byte bLen;              //列表长度
	public SecretList[] m_SecretList;		///副秘密列表
	
	
	public void Read( Cache cache)
	{
		// Layout: a byte count, then three bytes per entry (id, count, state).
		bLen = cache.ReadByte();
		
		m_SecretList = new SecretList[ bLen];
		
		for( int i = 0; i < bLen; i ++) {
			m_SecretList[ i] = new SecretList();
			m_SecretList[ i].bId = cache.ReadByte();                  //次级列表id
			m_SecretList[ i].bCount = cache.ReadByte();               //次级列表数量
			m_SecretList[ i].bState = cache.ReadByte();               //次级列表状态

		}
	}
}

public class SecretGetNode
{
	public byte state;
	public short id;
	public void Read( Cache cache)
	{
		// Layout: a byte state, then a short id.
		state = cache.ReadByte();
		id = cache.ReadShort();
	}
}
