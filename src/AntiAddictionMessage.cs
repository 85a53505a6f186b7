using UnityEngine;
using System.Collections.Generic;
using GAMEMESSAGE;

//防沉迷消息类
public class AntiAddictionMessage
{
    public GameSocket m_GameSocket;
    public byte m_bIsWrite;         //是否已填写防沉迷信息 0未填写 1已填写
    public byte m_bWriteResult;     //填写信息返回 0成功 1姓名不合法 2身份证号不合法
    public string m_strOffline;     //强制下线原因
    public string m_strNotice;      //系统弹出的提示

    /// <summary>
    /// No ReceiveState exists for anti-addiction: the sub-commands read here on the socket thread
    /// are queued and AntiAddictionHandle takes them in its Update on the main thread.
    /// </summary>
    public Queue<int> m_subQueue = new Queue<int>();

    /// <summary>
    /// Runs on the socket thread. The body is read into the fields before the sub-command is
    /// queued.
    /// </summary>
    public void OnMessage(int nSub)
    {
        Debug.Log("AntiAddictionMessage 防沉迷 :" + nSub);
        switch (nSub)
        {
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_IsWrite:
                IsWrite_Event();
                break;
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_ForcedOffline:
                ForcedOffline_Event();
                break;
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_Write:
                Write_Event();
                break;
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_Notification:
                Notification_Event();
                break;
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_AutoMath:
                AutoMath_Event();
                break;
            // Unknown sub-commands read nothing and are never queued.
            default:
                return;
        }
        // Enqueue comes after the fields are written, so Update never handles a sub-command before
        // its data. The lock is shared with AntiAddictionHandle.Update.
        lock (m_subQueue)
        {
            m_subQueue.Enqueue(nSub);
        }
    }

    void IsWrite_Event()
    {
        m_bIsWrite = m_GameSocket.m_RecvCache.ReadByte();
    }

    void ForcedOffline_Event()
    {
        m_strOffline = m_GameSocket.m_RecvCache.ReadString();
    }

    void Write_Event()
    {
        m_bWriteResult = m_GameSocket.m_RecvCache.ReadByte();
        if (m_bWriteResult == 0)
        {
            // A success also marks the info as written, so the next ShowButton hides the button.
            m_bIsWrite = 1;
        }
    }

    void Notification_Event()
    {
        m_strNotice = m_GameSocket.m_RecvCache.ReadString();
    }

    //服务器自动完成验证, 视为已填写
    void AutoMath_Event()
    {
        // This message has no body.
        m_bIsWrite = 1;
    }
}
