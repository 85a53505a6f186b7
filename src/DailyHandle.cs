/*
 * Sends daily-activity requests on the shared GameSocket: open the daily panel, claim a reward,
 * report a completion count, and open one activity. Each request is bracketed by BeginWrite, with
 * the Daily code and a sub-code, and by EndWrite, and is then sent. Three of the four payloads
 * begin with the role ID taken from m_roleMessage.
 */
using UnityEngine;
using Client;

public class DailyHandle : MonoBehaviour {

	public GameSocket m_GameSocket;

	/// <summary>
	/// As in BlackAndWhiteHandle, the socket is available only after Start has copied it from
	/// MainScript.
	/// </summary>
	void Start () {
		m_GameSocket = MainScript.m_GameSocket;
	}
	
	public void SendOpenDaily()
	{
		Debug.Log ("发送打开日常活动界面信息");
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1),(int)Code.Daily,(int)DailyMessageCode.DailyInfo);
		m_GameSocket.m_SendCache.WriteInt (m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	public void SendGetRew(int index)
	{
		Debug.Log ("发送领取日常奖励信息");
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0),(int)Code.Daily,(int)DailyMessageCode.DailyGetRew);
		// The index is narrowed to a short, so values outside -32768..32767 wrap around.
		m_GameSocket.m_SendCache.WriteShort ((short)index);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	/// <summary>
	/// 玩法完成次数修改
	/// </summary>
	/// <param name="dailyId">Daily identifier.</param>
	/// <param name="count">Count.</param>
	public void SendDailyUp(int dailyId,short count)
	{
		Debug.Log ("发送修改活动完成次数");
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,2),(int)Code.Daily,(int)DailyMessageCode.DailyUp);
		m_GameSocket.m_SendCache.WriteInt (m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
		m_GameSocket.m_SendCache.WriteInt (dailyId);
		m_GameSocket.m_SendCache.WriteShort (count);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	/// <summary>
	/// 打开某个活动界面
	/// </summary>
	/// <param name="dailyId">Daily identifier.</param>
	public void SendDailyOpenActive(int dailyId)
	{
		Debug.Log ("开启活动请求");
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2),(int)Code.Daily,(int)DailyMessageCode.DailyOpen);
		m_GameSocket.m_SendCache.WriteInt (m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
		m_GameSocket.m_SendCache.WriteInt (dailyId);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

}
