/*
 * Sends request 41/0 carrying one short flag, using the socket cached in Start.
 */
using UnityEngine;

public class OnlineHandle : MonoBehaviour {

	public GameSocket m_GameSocket;

	void Start () {

		m_GameSocket = MainScript.m_GameSocket;


	}

	public void SendOnlineHandle( short flag)
	{
		Debug.Log ("发送在线挂机操作请求");
		
		m_GameSocket.m_SendCache.BeginWrite ( m_GameSocket.GetByteLenght( TypeMark.Short, 0) , 41, 0);
		MainScript.m_GameSocket.m_SendCache.WriteShort ( flag);
		
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
}
