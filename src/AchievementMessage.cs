/*
 * Parses achievement and title replies from the game socket's receive cache into reusable reply
 * objects and signals each arrival. OnMessage picks a handler by sub-message code. Each handler
 * reads its reply object from m_GameSocket.m_RecvCache and then calls ReceiveTest.LockMsgMethod
 * with the matching receive state. m_GameSocket must be assigned before any message arrives,
 * because the constructor creates only the reply objects. A successful level-up reply rewrites one
 * title in the full-info list, so the next GetIDCanLevelup call returns the new ID.
 */
using System;
using System.Collections.Generic;
using SocketCommon;
using UnityEngine;
using Common;

#region 成就系统网络通讯类
/// <summary>
/// 成就系统网络通讯类
/// </summary>
public class AchievementMessage
{
    public GameSocket m_GameSocket;                 //原网络
    public AchievementAllInfo m_allInfo;            //初始化玩家的所有成就和称号信息     m_GameSocket的回复
    public AchievementNewInfo m_newInfo;            //新成就称号     m_GameSocket的回复
    public AchievementEquip m_equipInfo;            //装备称号     m_GameSocket的回复
    public AchievementLevelup m_levelupInfo;        //升级称号     m_GameSocket的回复

    private int i = 1;

    public AchievementMessage()
    {
        // Each reply object is created once and refilled in place by every Read, so a caller
        // holding a reference always sees the latest reply.
        m_allInfo = new AchievementAllInfo();
        m_newInfo = new AchievementNewInfo();
        m_equipInfo = new AchievementEquip();
        m_levelupInfo = new AchievementLevelup();
    }

    /// <summary>
    /// 选择&生成 发送/接收 方法
    /// </summary>
    /// <param name="nSub"></param>
    public void OnMessage(int nSub)
    {
        // An unknown sub code falls to default and is ignored, which leaves the receive cache
        // unread.
        switch (nSub)
        {
            case (int)AchieveSubMsg.ACHIEVE_MSG_SUB_GETINFO:
                GetAllInfo_Event();
                break;

            case (int)AchieveSubMsg.ACHIEVE_MSG_SUB_NEW:
                NewAchievement_Event();
                break;

            case (int)AchieveSubMsg.ACHIEVE_MSG_SUB_EQUIP:
                Equip_Event();
                break;

            case (int)AchieveSubMsg.ACHIEVE_MSG_SUB_LEVELUP:
                Levelup_Event();
                break;
            default:
                break;
        }
    }  

    //初始化获取全部成就称号信息回复
    private void GetAllInfo_Event()
    {
        m_allInfo.Read(m_GameSocket.m_RecvCache);
        // Reading comes before the signal so the lists are already refreshed when the AchieveAll
        // state is raised.
        ReceiveTest.LockMsgMethod(ReceiveState.AchieveAll);
    }

    //新成就协议回复
    private void NewAchievement_Event()
    {
        Debug.Log("新成就信息");
        m_newInfo.Read(m_GameSocket.m_RecvCache);
        // The new ID is stored in the UI handler's static field before the NewAchieve state is
        // signaled.
        UIGameAchievementHandle.s_openAchieveID = m_newInfo.nAchieveID ;
        ReceiveTest.LockMsgMethod(ReceiveState.NewAchieve);
    }

    //装备称号
    private void Equip_Event()
    {
        m_equipInfo.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.TitleEquip);
    }

    //升级称号
    private void Levelup_Event()
    {
        m_levelupInfo.Read(m_GameSocket.m_RecvCache);
        // Only result 0 updates the local title list. Any other result leaves arrTitleID
        // unchanged, but TitleLevelup is still signaled.
        if (m_levelupInfo.sResult == 0)
        {
            SetIDCanLevelup(m_levelupInfo.nTitleID);
        }
        ReceiveTest.LockMsgMethod(ReceiveState.TitleLevelup);
    }

    //获取当前可以升级的称号id
    public int GetIDCanLevelup()
    {
        int id = 0;

        // Scans in list order and takes the first ID whose decimal text starts with '1'. For
        // example, [2005, 13002, 11001] yields 13002. Negative IDs start with '-' and never match.
        for (int i = 0; i < m_allInfo.arrTitleID.Count; i++)
        {
            int val = m_allInfo.arrTitleID[i];
            string s = val.ToString();
            if (s.Length > 0 && s[0] == '1')
            {
                id = val;
                break;
            }
        }

        //测试暂时用的默认值
        if (id == 0)
        {
            id = 11001;
        }

        return id;
    }

    //升级后设置前端ID
    public void SetIDCanLevelup(int titleID)
    {
        // Uses the same first-match rule as GetIDCanLevelup, so the replaced slot is the one that
        // method reports. With no match, nothing changes and titleID is dropped.
        for (int i = 0; i < m_allInfo.arrTitleID.Count; i++)
        {
            int val = m_allInfo.arrTitleID[i];
            string s = val.ToString();
            if (s.Length > 0 && s[0] == '1')
            {
                m_allInfo.arrTitleID[i] = titleID;
                break;
            }
        }
    }
}
#endregion

#region 初始化获取全部成就称号信息回复
/// <summary>
/// 初始化获取全部成就称号信息回复
/// </summary>
public class AchievementAllInfo
{
    public Int16 sTitleNum;       //已领称号个数
    public List<int> arrTitleID;  //已领称号数组
    public Int16 sAchieveNum;     //已领成就个数
    public List<int> arrAchieveID;//已领成就数组

    public AchievementAllInfo()
    {
        sTitleNum = 0;
        arrTitleID = new List<int>();
        sAchieveNum = 0;
        arrAchieveID = new List<int>();
    }

    //解析器用
    public void Read(Cache cache)
    {
        // Wire layout is a short title count followed by that many ints, then a short achievement
        // count followed by that many ints. A zero or negative count skips its loop.
        sTitleNum = cache.ReadShort();
        Debug.Log("称号个数:" + sTitleNum);

        // Clearing before refilling keeps repeated replies from accumulating duplicate IDs.
        arrTitleID.Clear();
        for (Int16 i = 0; i < sTitleNum; i++)
        {
            int nTitle = cache.ReadInt();
            arrTitleID.Add(nTitle);
            Debug.Log("称号id:" + nTitle);
        }

        sAchieveNum = cache.ReadShort();
        Debug.Log("已领成就个数:" + sAchieveNum);

        arrAchieveID.Clear();
        for (Int16 i = 0; i < sAchieveNum; i++)
        {
            int  nAchiece = cache.ReadInt();
            arrAchieveID.Add(nAchiece);
            Debug.Log("成就id:" + nAchiece);
        }
    }

    //获取成就是否完成
    public bool IsFinish(int achieveID)
    {
        //已完成直接返回
        if (arrAchieveID.Contains(achieveID))
        {
            // This is a linear search of the received achievement list, so only IDs from the last
            // full-info reply count as finished.
            return true;
        }
        return false;
    }
}
#endregion

#region 新成就协议
/// <summary>
/// m_GameSocket的回复  新成就称号协议
/// </summary>
public class AchievementNewInfo
{
    public int nAchieveID;       //新成就id

    public AchievementNewInfo()
    {
        nAchieveID = 0;
    }

    //解析器用
    public void Read(Cache cache)
    {
        nAchieveID = cache.ReadInt();
        Debug.Log("获得新成就:" + nAchieveID);
    }
}
#endregion

#region 装备称号
/// <summary>
/// 装备称号   m_GameSocket的回复
/// </summary>
public class AchievementEquip
{
    public Int16 sResult;          //装备称号结果
    public int nTitleID;           //装备称号ID

    public AchievementEquip()
    {
        // sResult starts at -1 until the first reply is read, whereas AchievementLevelup starts at
        // 0.
        sResult = -1;
        nTitleID = 0;
    }

    //解析器用
    public void Read(Cache cache)
    {
        // The short-then-int order must match the reply layout. Reading fields in another order
        // would misalign every later read from the cache.
        sResult = cache.ReadShort();
        nTitleID = cache.ReadInt();
        Debug.Log("装备成就结果:" + sResult + " nid:" + nTitleID);
    }
}
#endregion

#region 升级称号
/// <summary>
/// 升级称号   m_GameSocket的回复
/// </summary>
public class AchievementLevelup
{
    public Int16 sResult;       //升级称号结果
    public int nTitleID;      //称号ID

    public AchievementLevelup()
    {
        sResult = 0;
        nTitleID = 0;
    }

    //解析器用
    public void Read(Cache cache)
    {
        // Same short-then-int layout as the equip reply. Levelup_Event treats 0 here as success.
        sResult = cache.ReadShort();
        nTitleID = cache.ReadInt();
        Debug.Log("升级称号结果:" + sResult + " id" + nTitleID);
    }
}
#endregion
