/*
 * Parses shop-related server replies. OnMessage routes sub-ids 0 to 3 to handlers, and each
 * handler reads the socket's receive cache into its node and then signals the matching
 * ReceiveState. Any other sub-id is only logged. The normal shop and the black-white shop share
 * the ShopBuyInfoNode type but use separate instances, so their purchase results are kept apart. A
 * successful stamina purchase also increments m_buySpiritCount.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 信息接收器
/// </summary>
public class ShopMessage
{
    public GameSocket m_GameSocket;
    public ShopBuyInfoNode m_shopBuyInfoNode;//商品购统计
    public ShopBuyInfoNode m_bwShopBuyInfoNode;
    public ShopItemInfo m_shopItemInfoNode;
    public BuySpiritInfoNode m_BuySpiritInfoNode;//买体力返回
    /// <summary>
    /// Only ever incremented, in BuySpiritInfoNode.Read when the result is 0; none of the code here
    /// resets it.
    /// </summary>
    public int m_buySpiritCount;//记录购买体力次数
    public ShopMessage()
    {
        m_shopBuyInfoNode = new ShopBuyInfoNode();
        m_bwShopBuyInfoNode = new ShopBuyInfoNode();
        m_shopItemInfoNode = new ShopItemInfo();
        m_BuySpiritInfoNode = new BuySpiritInfoNode();
    }

    public void OnMessage(int nSub)
    {
        switch (nSub)
        {
            case 0: BuyShopItem_Event(); break;
            case 1: BuyBWShopItem_Event(); break;
            case 2: ShopItemInfo_Event(); break;
            case 3: BuySpiritt_Event(); break;
            default: Debug.Log("购买商城道具协议错误:" + nSub); break;
        }
    }

    private void BuyShopItem_Event()
    {
        m_shopBuyInfoNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.BuyShopItem);
    }
    private void BuyBWShopItem_Event()
    {
        Debug.Log("BuyBWShopItem_Event");
        m_bwShopBuyInfoNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.BuyBWShopItem);
    }
    private void ShopItemInfo_Event()
    {
        Debug.Log("ShopItemInfo_Event");
        m_shopItemInfoNode.Read(m_GameSocket.m_RecvCache);
        
        ReceiveTest.LockMsgMethod(ReceiveState.ShopItemInfo);
    }
    private void BuySpiritt_Event()
    {
        Debug.Log("ShopBuySpirit_Event");
        m_BuySpiritInfoNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.BuySpirit);
    }
}



/// <summary>
/// 买体力信息
/// </summary>
public class BuySpiritInfoNode
{
    public short sResult;//0成功 1元宝不足 2精力不足 3服务器错误
    public BuySpiritInfoNode()
    {
        sResult = 0;
    }

    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
        Debug.Log("购买体力结果:" + sResult);
        // Only result 0 counts as a purchase; codes 1 to 3 leave the counter unchanged.
        if (sResult == 0)
        {
            // The counter is reached through the static MainScript.m_GameSocket rather than
            // through a reference to this instance, so it lands on whichever ShopMessage that
            // socket holds.
            MainScript.m_GameSocket.m_shopMessage.m_buySpiritCount++;
        }
    }
}

/// <summary>
/// 商品购买信息
/// </summary>
public class ShopBuyInfoNode
{
    public short sResult;//0成功
    public ShopBuyInfoNode()
    {
        sResult = 0;
    }

    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
        Debug.Log("商城购买道具结果:"+sResult);
    }
}

/// <summary>
/// 商城道具列表信息
/// </summary>
public class ShopItemInfo
{
    public class ItemInfo
    {
        public int nTemplateID;//道具ID
        /// <summary>
        /// Percentage of the base price as used by UIGameShopHandle: 100 means full price, for
        /// example a base price of 250 at 80 costs 200.
        /// </summary>
        public byte bDiscount;//折扣
        public short sPrice;//折扣后价
        public string strName;

        public ItemInfo()
        {
            nTemplateID = 0;
            bDiscount = 0;
            sPrice = 0;
            strName = string.Empty;
        }

        /// <summary>
        /// Read order int id, byte discount, short price, string name must match the wire layout,
        /// since each item is consumed straight after the previous one.
        /// </summary>
        public void Read(Cache cache)
        {
            nTemplateID = cache.ReadInt();
            bDiscount = cache.ReadByte();
            sPrice = cache.ReadShort();
            strName = cache.ReadString();
        }
    }

    public short sLen;//列表长度
    public List<ItemInfo> itemList;

    public ShopItemInfo()
    {
        sLen = 0;
        itemList = new List<ItemInfo>();
    }

    /// <summary>
    /// Reads a short count and then that many items. Clearing first makes the list hold only this
    /// message's items. A count of zero or less leaves it empty. With sLen 3, three items are read
    /// in turn, each as an int, a byte, a short and a string.
    /// </summary>
    public void Read(Cache cache)
    {
        sLen = cache.ReadShort();
        Debug.Log("shop item len:" + sLen);
        itemList.Clear();
        for (short i = 0; i < sLen; i++)
        {
            ItemInfo info = new ItemInfo();
            info.Read(cache);
            itemList.Add(info);
        }
    }
}
