/*
 * Decodes the growth-fund replies and pushes from the receive cache into one shared HeroRoadInfo,
 * then signals a ReceiveState for each. INFO replaces the whole level list, while BUY, REWARD and
 * PUSH patch it in place. Their changes therefore only show on a list that an INFO reply has
 * already filled. HeroRoadInfo.State() condenses the list into the button state the handle checks.
 */
using UnityEngine;
using System.Collections.Generic;
using GAMEMESSAGE;

//英雄之路(成长基金)消息类
public class HeroRoadMessage
{
    public GameSocket m_GameSocket;
    public HeroRoadInfo m_infoNode;     //英雄之路信息
    public byte m_bBuyResult;           //购买结果 0成功
    public byte m_bRewardResult;        //领取结果 0成功

    public HeroRoadMessage()
    {
        m_infoNode = new HeroRoadInfo();
    }

    public void OnMessage(int nSub)
    {
        Debug.Log("HeroRoadMessage 英雄之路 :" + nSub);
        // Subcommands not listed here are ignored and signal nothing.
        switch (nSub)
        {
            case (int)HERO_ROAD_MSG.INFO:
                HeroRoadInfo_Event();
                break;
            case (int)HERO_ROAD_MSG.BUY:
                HeroRoadBuy_Event();
                break;
            case (int)HERO_ROAD_MSG.REWARD:
                HeroRoadReward_Event();
                break;
            case (int)HERO_ROAD_MSG.PUSH:
                HeroRoadPush_Event();
                break;
        }
    }

    void HeroRoadInfo_Event()
    {
        m_infoNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HeroRoadInfo);
    }

    //购买返回: 成功后标记为已购买
    void HeroRoadBuy_Event()
    {
        m_bBuyResult = m_GameSocket.m_RecvCache.ReadByte();
        if (m_bBuyResult == 0)
        {
            m_infoNode.bBuy = 1;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.HeroRoadBuy);
    }

    //领取返回: 成功后该等级的奖励为已领取
    void HeroRoadReward_Event()
    {
        Cache cache = m_GameSocket.m_RecvCache;
        // The level is read even on failure, so every REWARD reply is consumed as a byte followed
        // by a short.
        m_bRewardResult = cache.ReadByte();
        short level = cache.ReadShort();
        if (m_bRewardResult == 0)
        {
            m_infoNode.SetState(level, 2);
        }
        ReceiveTest.LockMsgMethod(ReceiveState.HeroRoadGetReward);
    }

    //推送: 某一等级的奖励状态变化(如升级后可领取)
    void HeroRoadPush_Event()
    {
        Cache cache = m_GameSocket.m_RecvCache;
        short level = cache.ReadShort();
        byte state = cache.ReadByte();
        m_infoNode.SetState(level, state);
        ReceiveTest.LockMsgMethod(ReceiveState.HeroRoadPush);
    }
}

//英雄之路信息
public class HeroRoadInfo
{
    public byte bBuy;   //0未购买 1已购买
    public List<HeroRoadNode> infoList = new List<HeroRoadNode>();

    public void Read(Cache cache)
    {
        bBuy = cache.ReadByte();
        short len = cache.ReadShort();
        // Clearing first drops the old nodes, so a reply with a count of 0 or less leaves an empty
        // list.
        infoList.Clear();
        for (int i = 0; i < len; i++)
        {
            HeroRoadNode node = new HeroRoadNode();
            node.Read(cache);
            infoList.Add(node);
        }
    }

    public void SetState(short level, byte state)
    {
        // Every node with a matching level is updated, and a level not in the list changes
        // nothing.
        foreach (HeroRoadNode node in infoList)
        {
            if (node.sLevel == level)
            {
                node.bState = state;
            }
        }
    }

    /// <summary>
    /// 按钮状态，0-未完成 1-完成待领取 2-已领取(信息未到或全部领完)
    /// </summary>
    public int State()
    {
        if (infoList.Count == 0)
        {
            return 2;
        }
        // Example: states 2,0,1 return 1 at the third node; 2,2 return 2 if bBuy is 1 and 0 if it
        // is 0; 2,0 return 0. A claimable level wins even before the fund is bought.
        bool allGot = true;
        foreach (HeroRoadNode node in infoList)
        {
            if (node.bState == 1)
            {
                return 1;
            }
            if (node.bState != 2)
            {
                allGot = false;
            }
        }
        return (bBuy == 1 && allGot) ? 2 : 0;
    }
}

public class HeroRoadNode
{
    public short sLevel;    //等级
    public int nGold;       //可领取钻石
    public byte bState;     //0未完成 1可领取 2已领取

    public void Read(Cache cache)
    {
        // Fields must be read in the server's order: short level, int diamonds, then byte state.
        sLevel = cache.ReadShort();
        nGold = cache.ReadInt();
        bState = cache.ReadByte();
    }
}
