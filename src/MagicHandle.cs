/*
 * Builds and sends the magic-related requests over the shared game socket, which Start takes from
 * MainScript. Each method writes a header with main command 0x27 and a sub-command, then any
 * shorts, ends the write and sends. Sub-commands 1, 2, 4 and 6 are the same numbers
 * MagicMessage.OnMessage switches on.
 */
using UnityEngine;

public class MagicHandle : MonoBehaviour {

	public GameSocket m_GameSocket;

	// Use this for initialization
	void Start () {
		// Assigned only in Start, so calling a send method before Start runs finds m_GameSocket
		// null.
		m_GameSocket = MainScript.m_GameSocket;
	}

	//功法         20 28 00/01
	public void SendOpenMagic(){
			Debug.Log("加载内功数据请求");
			this.m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(), 0x27, 1);
			this.m_GameSocket.m_SendCache.EndWrite();
			this.m_GameSocket.Send();
	}
	
	//心法操作     12 000A        2
	public void SendXinfaHandle(short nOperate){
			Debug.Log("nOperate:"+nOperate);
			Debug.Log("心法操作请求");
			this.m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0),0x27, 2);
			this.m_GameSocket.m_SendCache.WriteShort(nOperate);
			this.m_GameSocket.m_SendCache.EndWrite();
			this.m_GameSocket.Send();
	}
	//慧根操作14 000C    2     2          2      2
	public void SendHuigenHandle(short nIndex,short nItemCount,short nWisdomOption,short ifBuy){
			Debug.Log("慧根操作请求");
			// The first GetByteLenght argument matches the number of shorts written: 4 here, 1 in
			// the single-short requests and none for sub 1.
			this.m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(4, 0),0x27, 4);
			this.m_GameSocket.m_SendCache.WriteShort(nIndex);
			this.m_GameSocket.m_SendCache.WriteShort(nItemCount);
			this.m_GameSocket.m_SendCache.WriteShort(nWisdomOption);
			this.m_GameSocket.m_SendCache.WriteShort(ifBuy);
			this.m_GameSocket.m_SendCache.EndWrite();
			this.m_GameSocket.Send();
	}
	//练体操作12 0010 2
	public void SendLiantiHandle(short nIndex){
			Debug.Log("练体操作请求");
			this.m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0),0x27, 6);
			this.m_GameSocket.m_SendCache.WriteShort(nIndex);
			this.m_GameSocket.m_SendCache.EndWrite();
			this.m_GameSocket.Send();
	}


}
