/*
 * Shows a short click-highlight effect, and turns server chat and system-prompt packets into
 * bounded static queues. HighlightClickHandle loads a hidden effect panel at Start, then shows it
 * at a target's position for a fraction of a second per call. PromptMessage dispatches a
 * sub-command to one handler, and that handler reads its payload from m_GameSocket.m_RecvCache
 * into a node object. It then stores the node in a static queue and posts a ReceiveState through
 * ReceiveTest.LockMsgMethod, so the UI reads the queue later. The static queues are shared by
 * every instance and are created by the first constructor call.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HighlightClickHandle : MonoBehaviour
{
    #region 高亮闪光特效
    public GameObject m_HighLightEffect;
    private GameObject HighLightCircle;
    private TweenScale highScale;

    void Start()
    {
        // The panel is loaded under the main anchor. The circle is looked up by path before the
        // panel is deactivated: GameObject.Find only returns active objects, so swapping these two
        // steps would leave HighLightCircle null.
        m_HighLightEffect = LoadResources.GetResourceObject("Windows/TipPanel/HighlightClickPane", MainScript.GetAnchor.transform);
        m_HighLightEffect.transform.localPosition = new Vector3(0, 0, -300);
        HighLightCircle = GameObject.Find("HighlightClick/HightLightCircle");
        m_HighLightEffect.gameObject.SetActive(false);
        if (HighLightCircle != null)
        {
            highScale = HighLightCircle.transform.GetComponent<TweenScale>();
        }

    }
    /// <summary>
    /// Each call shows the panel and restarts the circle's scale tween at the target. A null target
    /// or a missing circle still shows the panel, just without moving the circle.
    /// </summary>
    public void showHighClickEffect(Transform theTarget)
    {
        m_HighLightEffect.gameObject.SetActive(true);
        if (theTarget != null && HighLightCircle != null)
        {
            // Only x and y come from the target. z is fixed at -1 whatever depth the target has.
            HighLightCircle.transform.position = new Vector3(theTarget.position.x, theTarget.position.y, -1f);
            if (highScale != null)
            {
                // Resetting the tween and the scale before playing makes every click start the
                // animation from scale 1, even if the previous one was still running.
                highScale.Reset();
                HighLightCircle.transform.localScale = new Vector3(1, 1, 1);
                highScale.Play(true);
            }
        }
        // Invoke looks the method up by its name string, so renaming hideHighClickEffect breaks
        // the hide. Each call schedules its own hide 0.2 s later.
        this.Invoke("hideHighClickEffect", 0.2f);
    }

    void hideHighClickEffect()
    {
        if (m_HighLightEffect != null)
        {
            m_HighLightEffect.gameObject.SetActive(false);
        }
    }
    #endregion

}

//游戏提示消息类
public class PromptMessage
{
    //游戏聊天信息最大接收数
    public const int MAX_CHAT_INFO = 20;
    /// <summary>
    /// Team chat keeps a shorter history than world and school chat, which use MAX_CHAT_INFO.
    /// </summary>
    private const int MAX_RAID_CHAT_INFO = 15;
    public SystemPromptNode m_systemPromptNode;

    /// <summary>
    /// Must be assigned before OnMessage runs, because every handler reads its payload from
    /// m_RecvCache.
    /// </summary>
    public GameSocket m_GameSocket;

    //世界聊天信息队列
    public static Queue<ChatInfoNode> m_worldChatList = null; 

    public static Queue<RaidChatInfoNode> m_raidChatList;

    public static Queue<ChatInfoNode> m_schoolChatList;

    //系统提示信息
    public static Queue<SystemPromptNode> messageQueue;
    /// <summary>
    /// The static queues are created only when null, so later instances reuse the same queues
    /// instead of replacing them.
    /// </summary>
    public PromptMessage() 
    {
        m_systemPromptNode = new SystemPromptNode();
        if (m_worldChatList == null)
        {
            m_worldChatList = new Queue<ChatInfoNode>();
        }
        if (m_raidChatList == null)
        {
            m_raidChatList = new Queue<RaidChatInfoNode>();
        }
        if (m_schoolChatList == null)
        {
            m_schoolChatList = new Queue<ChatInfoNode>();
        }
        if (messageQueue == null)
        {
            messageQueue = new Queue<SystemPromptNode>();
        }
    }
    /// <summary>
    /// nSub values that match no case are ignored, and their payload is not read from the cache.
    /// </summary>
    public void OnMessage(int nSub)
    {
        switch (nSub)
        {
            case (int)RECV_SUB.RESP_SUB_Event_Msg://添加到系统提示消息列表
                ShowPromptMessage_Event();
                break;
            case (int)RECV_SUB.RESP_SUB_WorldChat://世界聊天相应
                WorldChat_Event();
                break;
            case (int)RECV_SUB.RESP_SUB_MenpaiChat://门派聊天相应         
                MenpaiChat_Event();
                break;
            case (int)RECV_SUB.RESP_SUB_GmCmd:
                GM_CMD_Event();
                break;
            case (int)RECV_SUB.RESP_SUB_TeamChat:
                RaidChat_Event();
                break;
        }
    }
    public void ShowPromptMessage_Event()
    {
        // A fresh node is made per message, because the previous one may still sit in
        // messageQueue; refilling it would change an entry already queued.
        m_systemPromptNode = new SystemPromptNode();
        m_systemPromptNode.Read(m_GameSocket.m_RecvCache);
        int useId = m_systemPromptNode.nMsgID;
        Debug.Log("系统提示id为  ： " + useId);

        // Message id 22002 is not queued as a prompt. A fixed text goes to the bag's float queue
        // instead, and no ReceiveState is posted for it.
        if (useId != 22002)
        {
            messageQueue.Enqueue(m_systemPromptNode);

            ReceiveTest.LockMsgMethod(ReceiveState.SystemPrompt);
            Debug.Log("系统提示插入队列完成");
        }
        else
        {
            string hadSell = "出售成功";
            UIGameBagHandle.FloatQueue.Enqueue(hadSell);
        }
    }

    /// <summary>
    /// 世界聊天事件
    /// </summary>
    void WorldChat_Event()
    {
        ChatInfoNode chatInfo = new ChatInfoNode();
        chatInfo.Read(m_GameSocket.m_RecvCache);
        // Only messages whose result is 0 are stored. Any other result is read from the cache and
        // dropped.
        if (chatInfo.sResult == 0)
        {
            // This keeps the history at MAX_CHAT_INFO: with 20 entries queued, the oldest is
            // removed before the new one is added, so the count stays 20.
            if (m_worldChatList.Count >= MAX_CHAT_INFO)
            {
                m_worldChatList.Dequeue();
            }
             Debug.Log("接受数据长度:" + chatInfo.strMsg.Length);
             Debug.Log(chatInfo.strName + "说:" + chatInfo.strMsg);
             m_worldChatList.Enqueue(chatInfo);
			ReceiveTest.LockMsgMethod(ReceiveState.NewChatInfo);
        }
    }
    void RaidChat_Event() 
    {
        Debug.LogWarning("RaidChat_Event");
        RaidChatInfoNode raidChatInfo = new RaidChatInfoNode();
        raidChatInfo.Read(m_GameSocket.m_RecvCache);
        if (raidChatInfo.sResult == 0)
        {
            if (m_raidChatList.Count >= MAX_RAID_CHAT_INFO)
            {
                m_raidChatList.Dequeue();
            }
            m_raidChatList.Enqueue(raidChatInfo);
            ReceiveTest.LockMsgMethod(ReceiveState.NewRiadChatInfo);
        }
    }
    /// <summary>
    /// 门派聊天
    /// </summary>
    void MenpaiChat_Event()
    {
        ChatInfoNode chatInfo = new ChatInfoNode();
        chatInfo.Read(m_GameSocket.m_RecvCache);
        if (chatInfo.sResult == 0)
        {
            if (m_schoolChatList.Count >= MAX_CHAT_INFO)
            {
                m_schoolChatList.Dequeue();
            }
            // The same object goes into both the school and the world queue. Setting sResult to 3
            // lets readers of the world queue tell school lines from world lines, which keep 0.
            chatInfo.sResult = 3;
            Debug.Log("接受数据长度:" + chatInfo.strMsg.Length);
            Debug.Log(chatInfo.strName + "说:" + chatInfo.strMsg);
            m_schoolChatList.Enqueue(chatInfo);

            // The world queue has its own cap check, so a school message can push out the oldest
            // world line.
            if (m_worldChatList.Count >= MAX_CHAT_INFO)
            {
                m_worldChatList.Dequeue();
            }
            m_worldChatList.Enqueue(chatInfo);
			ReceiveTest.LockMsgMethod(ReceiveState.NewSchoolInfo);
        }
    }

    void GM_CMD_Event()
    {
        // The whole payload is one short, which is only logged. No state is posted.
        short bResult = m_GameSocket.m_RecvCache.ReadShort();
        Debug.Log("GM命令返回结果:" + bResult);
    }

    //清理消息队列
    public static void ClearMessage()
    {
        // The queues are created by the PromptMessage constructor, so calling this before any
        // instance exists dereferences null queues.
        m_worldChatList.Clear();//世界聊天队列
        m_raidChatList.Clear();
        m_schoolChatList.Clear();//门派聊天队列
        messageQueue.Clear();
    }
}

//系统提示信息节点
public class SystemPromptNode
{
    public String[] sOther; //字符串参数
    public int nMsgID;
    public short sLen;

    public SystemPromptNode()
    {
    }
    
    /// <summary>
    /// Layout is an int message id, a short count, then that many strings read in order. A negative
    /// count makes the array allocation throw.
    /// </summary>
    public void Read(Cache cache)
    {
        this.nMsgID = cache.ReadInt();
        Debug.Log("this.nMsgID  : " + this.nMsgID);
        this.sLen = cache.ReadShort();
        sOther = new String[sLen];
        Debug.Log("sLen:" + sLen);
        Debug.Log("sOther.Length   is  : " + sOther.Length);
        for (int i = 0; i < sLen; i++)
        {
            sOther[i] = cache.ReadString();
            Debug.Log("sOther :  " + sOther[i]);
        }
    }
}


//世界聊天信息节点
public class ChatInfoNode
{
    public short sResult;   //服务器生产消息的状态
    public string strName;  //角色名字
    public String strMsg;   //聊天内容
	
	
	/// <summary>
	/// Read never fills this field, so it keeps the constructor's 0.
	/// </summary>
	public int nTeamID;
    public ChatInfoNode()
    {
        sResult = -1;
        strName = String.Empty;
        strMsg = String.Empty;
		
		nTeamID = 0;
    }
    /// <summary>
    /// The result short comes first. Name and message are each preceded by a short that is passed
    /// to ReadString as the argument.
    /// </summary>
    public void Read(Cache cache)
    {
        this.sResult = cache.ReadShort();
        this.strName = cache.ReadString(cache.ReadShort());
        this.strMsg = cache.ReadString(cache.ReadShort());
    }

}
public class RaidChatInfoNode 
{
    public short sResult;   //服务器生产消息的状态
    public string strName;  //角色名字
    public String strMsg;   //聊天内容

    public RaidChatInfoNode()
    {
        sResult = -1;
        strName = String.Empty;
        strMsg = String.Empty;

    }
    public void Read(Cache cache)
    {
        this.sResult = cache.ReadShort();
        this.strName = cache.ReadString(cache.ReadShort());
        this.strMsg = cache.ReadString(cache.ReadShort());
    }

}
