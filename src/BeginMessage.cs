/*
 * Handles the server's replies for a group of opening-event messages. OnMessage picks a handler by
 * sub-code 0 to 7. Each handler reads its payload from the shared socket's receive cache into a
 * reusable reply object, then passes a matching ReceiveState to ReceiveTest.LockMsgMethod. The
 * all-info reply (sub-code 0) fills a list of per-event entries, and the reward replies for
 * sub-codes 1 to 5 then update entries 0 to 4 of that list by position. For that reason the
 * all-info reply must arrive before any reward reply.
 */
using SocketHandle;
using System.Collections.Generic;
using UnityEngine;

public class BeginMessage
{
    /// <summary>
    /// Holds the latest event list, and the reward handlers edit its entries in place.
    /// </summary>
    public BeginAllInfo m_beginAllInfo;
    public BeginFirstCharge m_beginFirstCharge;
    public BeginLevelup m_beginLevelUp;
    public BeginSkill m_beginSkill;
    public BeginTotalCharge m_beginTotalCharge;
    public BeginTotalLogin m_beginTotalLogin;
    public ExchangeActivationCode m_activationCode;

    /// <summary>
    /// Taken once from MainScript when this object is built, so every handler reads from that same
    /// socket's m_RecvCache.
    /// </summary>
    public GameSocket m_GameSocket;

    public BeginMessage()
    {
        m_beginAllInfo = new BeginAllInfo();
        m_beginFirstCharge = new BeginFirstCharge();
        m_beginLevelUp = new BeginLevelup();
        m_beginSkill = new BeginSkill();
        m_beginTotalCharge = new BeginTotalCharge();
        m_beginTotalLogin = new BeginTotalLogin();
        m_activationCode = new ExchangeActivationCode();
        m_GameSocket = MainScript.m_GameSocket;
    }

    /// <summary>
    /// An unknown sub-code falls through to default, where nothing is read from the cache and
    /// nothing is locked.
    /// </summary>
    public void OnMessage(int nSub)
    {
        switch (nSub)
        {
            case 0:
                {
                    BeginAllInfo_Event();
                    break;
                }
            case 1:
                {
                    BeginFirstCharge_Event();
                    break;
                }
            case 2:
                {
                    BeginLevelup_Event();
                    break;
                }
            case 3:
                {
                    BeginSkill_Event();
                    break;
                }
            case 4:
                {
                    BeginTotalCharge_Event();
                    break;
                }
            case 5:
                {
                    BeginTotalLogin_Event();
                    break;
                }
            case 6:
                {
                    BeginShowEffect_Event();
                    break;
                }
            case 7:
                {
                    ExchangeActivationCode_Event();
                    break;
                }
            default:
                break;
        }
    }

    void BeginAllInfo_Event()
    {
        m_beginAllInfo.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.BeginAllInfo);
    }
    void BeginFirstCharge_Event()
    {
        m_beginFirstCharge.Read(m_GameSocket.m_RecvCache);
        // Result 0 marks entry 0 as claimed (state 2) and result 1 sets it back to claimable
        // (state 0). Any other result leaves the state alone. Entry 0 must already exist, because
        // on an empty list the indexer throws ArgumentOutOfRangeException.
        if (m_beginFirstCharge.sResult == 0)
        {
            //成功
            m_beginAllInfo.beginInfoList[0].sState = 2;
        }
        else if(m_beginFirstCharge.sResult == 1)
        {
            m_beginAllInfo.beginInfoList[0].sState = 0;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.BeginFirstCharge);
    }
    void BeginLevelup_Event()
    {
        m_beginLevelUp.Read(m_GameSocket.m_RecvCache);
        // Same result mapping as the first-charge handler, applied to entry 1.
        if (m_beginLevelUp.sResult == 0)
        {
            //成功
            m_beginAllInfo.beginInfoList[1].sState = 2;
        }
        else if (m_beginLevelUp.sResult == 1)
        {
            m_beginAllInfo.beginInfoList[1].sState = 0;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.BeginLevelup);
    }
    void BeginSkill_Event()
    {
        m_beginSkill.Read(m_GameSocket.m_RecvCache);
        // Same result mapping, applied to entry 2.
        if (m_beginSkill.sResult == 0)
        {
            //成功
            m_beginAllInfo.beginInfoList[2].sState = 2;
        }
        else if (m_beginSkill.sResult == 1)
        {
            m_beginAllInfo.beginInfoList[2].sState = 0;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.BeginSkill);
    }
    void BeginTotalCharge_Event()
    {
        m_beginTotalCharge.Read(m_GameSocket.m_RecvCache);
        // Same result mapping, applied to entry 3.
        if (m_beginTotalCharge.sResult == 0)
        {
            //成功
            m_beginAllInfo.beginInfoList[3].sState = 2;
        }
        else if (m_beginTotalCharge.sResult == 1)
        {
            m_beginAllInfo.beginInfoList[3].sState = 0;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.BeginTotalCharge);
    }
    void BeginTotalLogin_Event()
    {
        m_beginTotalLogin.Read(m_GameSocket.m_RecvCache);
        // A successful claim moves the login entry on to the next id and makes it claimable again.
        // For example, id 3 in state 2 becomes id 4 in state 0. Result 1 and any other non-zero
        // result change nothing here.
        if (m_beginTotalLogin.sResult == 0)
        {
            //成功
            m_beginAllInfo.beginInfoList[4].sID++;
            m_beginAllInfo.beginInfoList[4].sState = 0;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.BeginTotalLogin);
    }
    void BeginShowEffect_Event()
    {
        // This notice has no payload, so nothing is read from the cache.
        Debug.Log("收到新的开服活动tips");
        ReceiveTest.LockMsgMethod(ReceiveState.NewBegin);
    }

    void ExchangeActivationCode_Event()
    {
        m_activationCode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.ExchangeActivationCode);
    }
}

public class BeginInfo
{
    public short sID;       //开服活动id
    public short sState;    //状态 0:可领取 1:未满足条件 2:已领取

    public BeginInfo()
    {
        sID = 0;
        sState = 0;
    }
}

public class BeginAllInfo
{
    public short sLen;                      //list长度
    public List<BeginInfo> beginInfoList;   //info
    public int nStartTime;                  //开服时间，单位：秒
    public int nTotalCharge;                //累计充值
    public short sChargeIndex;              //充值次数
    public BeginAllInfo()
    {
        sLen = 0;
        beginInfoList = new List<BeginInfo>();
        nStartTime = 0;
        nTotalCharge = 0;
        sChargeIndex = 0;
    }

    /// <summary>
    /// Wire order: a short count n, then n short ids, then n short states, then an int start time,
    /// an int total charge and a short charge index.
    /// </summary>
    public void Read(Cache cache)
    {
        //sLen
        sLen = cache.ReadShort();
        // Clearing first makes each read replace the list rather than append to it. A count of
        // zero or below skips all three loops, so the list ends up empty and the trailing fields
        // are still read.
        beginInfoList.Clear();

        // Entries are created before any reading because ids and states arrive as two separate
        // runs. With n = 2 the order is id0, id1, state0, state1.
        for (int i = 0; i < sLen; i++)
        {
            BeginInfo info = new BeginInfo();
            beginInfoList.Add(info);
        }

        for (int i = 0; i < sLen; i++)
        {
            beginInfoList[i].sID = cache.ReadShort();
            Debug.Log("id:" + beginInfoList[i].sID);
        }

        for (int i = 0; i < sLen; i++)
        {
            beginInfoList[i].sState = cache.ReadShort();
            Debug.Log("state:" + beginInfoList[i].sState);
        }


        //nStartTime
        nStartTime = cache.ReadInt();


        //nTotalCharge
        nTotalCharge = cache.ReadInt();

        //sChargeIndex
        sChargeIndex = cache.ReadShort();
        Debug.Log("sChargeIndex:" + sChargeIndex);
    }
}
public class BeginFirstCharge
{
    /// <summary>
    /// Starts at -1, a value the handlers treat like any result other than 0 or 1, so the entry is
    /// left unchanged.
    /// </summary>
    public short sResult;       //状态

    public BeginFirstCharge()
    {
        sResult = -1;
    }

    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
        Debug.Log("首次充值:" + sResult);
    }
}
public class BeginLevelup
{
    public short sResult;       //状态

    public BeginLevelup()
    {
        sResult = -1;
    }

    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
        Debug.Log("冲级有礼:" + sResult);
    }
}
public class BeginSkill
{
    public short sResult;       //状态

    public BeginSkill()
    {
        sResult = -1;
    }

    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
        Debug.Log("招式收集:" + sResult);
    }
}
public class BeginTotalCharge
{
    public short sResult;       //状态

    public BeginTotalCharge()
    {
        sResult = -1;
    }

    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
        Debug.Log("累计充值:" + sResult);
    }
}
public class BeginTotalLogin
{
    public short sResult;       //状态

    public BeginTotalLogin()
    {
        sResult = -1;
    }

    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
        Debug.Log("累计登录:" + sResult);
    }
}
public class ExchangeActivationCode
{
    /// <summary>
    /// Read as a single byte, unlike the short results of the other replies. It stays 0 until the
    /// first Read.
    /// </summary>
    public byte resultCode;//成功结果代码
    public ExchangeActivationCode()
    {
    }

    public void Read(Cache cache)
    {
        resultCode = cache.ReadByte();
    }
}
