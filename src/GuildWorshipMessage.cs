/*
 * Decodes the three worship replies into long-lived nodes and signals the matching ReceiveState;
 * GuildWorshipHandle reads the nodes afterwards. Each node is created once and overwritten by
 * every reply of its kind, and the open node's count is also raised locally after a successful
 * claim.
 */
using UnityEngine;
using GAMEMESSAGE;

//门派祭拜消息类 (SCHOOLMESSAGE 26-28)
public class GuildWorshipMessage
{
    public GameSocket m_GameSocket;
    public WorshipOpenNode m_WorshipOpenNode = new WorshipOpenNode();
    public WorshipStartNode m_WorshipStartNode = new WorshipStartNode();
    public WorshipGetNode m_WorshipGetNode = new WorshipGetNode();

    public void OnMessage(int nSub)
    {
        Debug.Log("GuildWorshipMessage 祭拜 :" + nSub);
        switch (nSub)
        {
            case (int)SCHOOL_MSG.WORSHIP_OPEN:
                WorshipOpen_Event();
                break;
            case (int)SCHOOL_MSG.WORSHIP_START:
                WorshipStart_Event();
                break;
            case (int)SCHOOL_MSG.WORSHIP_GET:
                WorshipGet_Event();
                break;
        }
    }

    void WorshipOpen_Event()
    {
        m_WorshipOpenNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.WorshipOpen);
    }

    void WorshipStart_Event()
    {
        m_WorshipStartNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.WorshipStart);
    }

    void WorshipGet_Event()
    {
        m_WorshipGetNode.Read(m_GameSocket.m_RecvCache);
        // 领取成功后今日祭拜次数加一
        if (m_WorshipGetNode.result == 0)
        {
            // Lets the limit check in GuildWorshipHandle.WorshipStart_Event see the new total
            // without waiting for a fresh WORSHIP_OPEN reply.
            m_WorshipOpenNode.count++;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.WorshipGet);
    }
}
