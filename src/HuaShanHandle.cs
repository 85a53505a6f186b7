/*
 * Sends the 华山论剑 requests over the shared game socket: open the info, ask to challenge a rank,
 * fight it, buy challenges and claim the rank reward. Each request writes the header, an optional
 * short body, then calls EndWrite and Send in that order.
 */
using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 华山论剑请求; the replies go to UIHuaShan.
/// </summary>
public class HuaShanHandle : MonoBehaviour
{
	private GameSocket m_GameSocket;

	void Start()
	{
		// The socket is taken in Start, so none of the Send methods work before it has run.
		m_GameSocket = MainScript.m_GameSocket;
	}

	//打开华山论剑
	public void SendOpenHuaShan()
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GAMEMAINCMD.HUASHANMESSAGE, (int)HUASHANMESSAGE.HUASHANINFO);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	//进入战斗场景后，挑战该排名的玩家
	public void SendHuaShanBattle(short rank)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), (int)GAMEMAINCMD.HUASHANMESSAGE, (int)HUASHANMESSAGE.HUASHANBATTLE);
		m_GameSocket.m_SendCache.WriteShort(rank);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	//领取排名奖励
	public void SendHuaShanRew()
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GAMEMAINCMD.HUASHANMESSAGE, (int)HUASHANMESSAGE.HUASHANREW);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	//购买挑战次数
	public void SendHuaShanAddTime(int count)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), (int)GAMEMAINCMD.HUASHANMESSAGE, (int)HUASHANMESSAGE.HUASHANADDTIME);
		// The count is cast to short, so values outside -32768 to 32767 wrap; for example, 40000
		// is sent as -25536.
		m_GameSocket.m_SendCache.WriteShort((short)count);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	//请求挑战该排名的玩家
	public void SendHuaShanAskBattle(short rank)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), (int)GAMEMAINCMD.HUASHANMESSAGE, (int)HUASHANMESSAGE.HUASHANASKBATTLE);
		m_GameSocket.m_SendCache.WriteShort(rank);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
}
