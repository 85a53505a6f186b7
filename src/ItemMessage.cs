/*
 * Turns item sub-messages from the game socket into client-side bag and currency state. OnMessage
 * picks a handler by sub-ID, and each handler reads its payload from m_gameSocket.m_RecvCache into
 * a node object. Add, delete and sort handlers also patch or rebuild the cached bag in
 * m_bagInfoNode. Each handler then signals ReceiveTest.LockMsgMethod with a ReceiveState once its
 * data is in place. Each node's Read must consume fields in exactly the wire order, because the
 * cache is one shared stream.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Holds one long-lived node per message kind, so the last received values stay readable between
/// messages.
/// </summary>
public class ItemMessage
{
    /// <summary>
    /// This is the client's copy of the bag. Bag-info and sort messages replace it, and add and
    /// delete messages edit it in place.
    /// </summary>
    public BagInfoNode m_bagInfoNode;
    public AddItemNode m_addItemNode;
    public SellItemNode m_sellItemNode;
    public AddBagSizeNode m_addBagSizeNode;
    public DeleteItemNode m_deleteItemNode;
    public UseItemNode m_useItemNode;
    public MoneyInfoNode m_moneyInfoNode;
    /// <summary>
    /// AddItem_Event rebuilds this on every add message, mapping template ID to the count gained in
    /// that message.
    /// </summary>
    public ItemAddNumNode m_itemAddNumNode;
	/// <summary>
	/// 浮动的信息节点
	/// </summary>
    public FloatingQueueNode m_floatingQueueNode;
    /// <summary>
    /// Holds the raw byte from the last make-item reply. It stays 2 until the first such reply
    /// arrives.
    /// </summary>
    public byte m_bMakeItemResult;
    /// <summary>
    /// AddItem_Event enqueues 1 and DeleteItem_Event enqueues 2, one entry per message.
    /// </summary>
    public Queue<int> m_msgType;
    /// <summary>
    /// The constructor does not set this. It must be assigned before OnMessage gets any listed
    /// sub-ID, because every handler reads from its m_RecvCache.
    /// </summary>
    public GameSocket m_gameSocket;
    public ItemMessage()
    {
        m_bagInfoNode = new BagInfoNode();
        m_addItemNode = new AddItemNode();
        m_sellItemNode = new SellItemNode();
        m_addBagSizeNode = new AddBagSizeNode();
        m_deleteItemNode = new DeleteItemNode();
        m_useItemNode = new UseItemNode();
        m_moneyInfoNode = new MoneyInfoNode();
        m_itemAddNumNode = new ItemAddNumNode();
        m_floatingQueueNode = new FloatingQueueNode();
        m_msgType = new Queue<int>();
        m_bMakeItemResult = 2;
    }

	/// <summary>
	/// 收到游戏信息
	/// </summary>
	/// <param name="nSub"></param>
    public void OnMessage(int nSub)
    {
        // An unlisted sub-ID hits default and reads nothing from the cache.
        switch (nSub)
        {
            case (int)ITEM_SUB_ID.ITEM_SUB_BAG_INFO:  //背包信息
                BagInfo_Event();
                break;
            case (int)ITEM_SUB_ID.ITEM_SUB_USE://使用
                UseItem_Event();
                break;
            case (int)ITEM_SUB_ID.ITEM_SUB_SELL://出售
                SellItem_Event();
                break;
            case (int)ITEM_SUB_ID.ITEM_SUB_ADD_ITEM://增加道具
                AddItem_Event();
                break;
            case (int)ITEM_SUB_ID.ITEM_SUB_OPEN_BAG_SIZE://打开（增加背包格子）
                OpenBagSize_Event();
                break;
            case (int)ITEM_SUB_ID.ITEM_SUB_SORT://整理背包
                SortItem_Event();
                break;
            case (int)ITEM_SUB_ID.ITEM_SUB_DELETE://删除道具
                DeleteItem_Event();
                break;
            case (int)ITEM_SUB_ID.ITEM_SUB_MONEY_INFO://更新货币
                UpdateMoney_Event();
                break;
            case (int)ITEM_SUB_ID.ITEM_SUB_MAKE://合成道具
                MakeItem_Event();
                break;
            default:
                break;
        }
    }
	/// <summary>
	/// 背包信息
	/// </summary>
    private void BagInfo_Event()
    {
        Debug.Log("背包信息");
        // BagInfoNode.Read reads the bag size, clears the item list and refills it, so earlier
        // patches are discarded.
        m_bagInfoNode.Read(m_gameSocket.m_RecvCache);
    }

	/// <summary>
	/// 使用道具
	/// </summary>
    private void UseItem_Event()
    {
        m_useItemNode.Read(m_gameSocket.m_RecvCache);
        // The node is read before the state is signalled, so the UseItem state sees the new
        // sResult and sPos.
        ReceiveTest.LockMsgMethod(ReceiveState.UseItem);
    }

	/// <summary>
	/// 增加道具
	/// </summary>
    private void AddItem_Event()
    {
        m_addItemNode.Read(m_gameSocket.m_RecvCache);
        // Cleared first so the hash holds only this message's gains, not a running total across
        // messages.
        m_itemAddNumNode.Clear();
        for (short i = 0; i < m_addItemNode.sNum; i++)
        {
            ItemInfoNode info = m_addItemNode.itemArr[i];
            // The slot is already occupied and the message carries the slot's new total. The gain
            // is that total minus the stored count, e.g. bag 5 and message 8 give 3.
            if (m_bagInfoNode.GetItemInfoByPos(info.sPos) != null)
            {
                int itemInBag = m_bagInfoNode.GetItemInfoByPos(info.sPos).sNum;
                int itemAll = info.sNum;
                // This can be zero or negative when the new total is not larger than the stored
                // one.
                int itemMinus = itemAll - itemInBag;
                Debug.Log("itemAll  is  :  " + itemAll +"   itemInBag  is  :  "+itemInBag+"   itemMinus  is  :  "+itemMinus +"   itemId  is  : "+info.nTemplateID);
                // Several slots with one template ID add into one entry, e.g. gains of 3 and 4
                // give 7. Values are boxed ints, hence the cast on read.
                if (!m_itemAddNumNode.itemAddHash.ContainsKey(info.nTemplateID))
                {
                    m_itemAddNumNode.itemAddHash.Add(info.nTemplateID, itemMinus);
                }
                else
                {
                    m_itemAddNumNode.itemAddHash[info.nTemplateID] = (int)m_itemAddNumNode.itemAddHash[info.nTemplateID] + itemMinus;
                }
                // Overwrites the stored count. SetItemNumByPos drops the slot when sNum is 0 or
                // less.
                m_bagInfoNode.SetItemNumByPos(info.sPos, info.sNum);
            }
            else
            {
                // The slot is empty, so the whole incoming count is the gain.
                if (!m_itemAddNumNode.itemAddHash.ContainsKey(info.nTemplateID))
                {
                    m_itemAddNumNode.itemAddHash.Add(info.nTemplateID, (int)info.sNum);
                }
                else
                {
                    m_itemAddNumNode.itemAddHash[info.nTemplateID] = (int)m_itemAddNumNode.itemAddHash[info.nTemplateID] + info.sNum;
                }
                Debug.Log("if new item   num  is   :  "+info.sNum+"     item pos is  : "+info.sPos);
                // The record object from AddItemNode goes straight into the bag. AddItemNode.Read
                // allocates fresh objects, so later reads do not alter it.
                m_bagInfoNode.itemArr.Add(info);
                // Bag lookups loop up to sItemNum, so it must follow every Add or the new entry is
                // invisible.
                m_bagInfoNode.sItemNum = (short)m_bagInfoNode.itemArr.Count;
            }
        }
        // 1 marks an add for the consumer of m_msgType; 2 marks a delete. It is queued before the
        // state, which the main thread may dispatch at once.
        m_msgType.Enqueue(1);
        ReceiveTest.LockMsgMethod(ReceiveState.NewItem);
        Debug.Log("来了新道具   浮动字显示！");

    }
	/// <summary>
	/// 整理
	/// </summary>
    private void SortItem_Event()
    {
        Debug.Log("-----------------整理背包");
        m_bagInfoNode.ClearBag();
        // Unlike BagInfoNode.Read, this skips the bag-size field, so sBagSize keeps its last
        // value.
        m_bagInfoNode.ReadSortBag(m_gameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.SortItem);

    }
	/// <summary>
	/// 出售道具
	/// </summary>
    private void SellItem_Event()
    {
        Debug.Log("-----------------出售道具");
        m_sellItemNode.Read(m_gameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.SellItem);
    }
	/// <summary>
	/// 打开背包格子
	/// </summary>
    private void OpenBagSize_Event()
    {
        Debug.Log("-----------------增加背包格子");
        m_addBagSizeNode.Read(m_gameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.OpenBagSize);
    }
	/// <summary>
	/// 删除道具
	/// </summary>
    private void DeleteItem_Event()
    {
        Debug.Log("-----------------删除道具");
        m_deleteItemNode.Read(m_gameSocket.m_RecvCache);
        // For each reported slot, the first bag entry with that position is found by linear scan.
        // Positions not in the bag are ignored.
        for (int i = 0; i < m_deleteItemNode.sArrLen; i++)
        {
            for (short j = 0; j < m_bagInfoNode.sItemNum; j++)
            {
                // PosInfo.sPos is a short and the item's sPos is a byte, and they are compared by
                // value.
                if (m_bagInfoNode.itemArr[j].sPos == m_deleteItemNode.posList[i].sPos)
                {
                    Debug.Log("删除道具：" + m_deleteItemNode.posList[i].sPos + " 剩余数量:" + m_deleteItemNode.posList[i].sNum);
                    // The message carries the remaining count, not the amount removed, so it is
                    // assigned directly.
                    m_bagInfoNode.itemArr[j].sNum = m_deleteItemNode.posList[i].sNum;
                    if (m_bagInfoNode.itemArr[j].sNum <= 0)
                    {
                        m_bagInfoNode.itemArr.RemoveAt(j);
                        m_bagInfoNode.sItemNum = (short)m_bagInfoNode.itemArr.Count;
                    }
                    // Leaving right after a match keeps RemoveAt from disturbing the scan index.
                    break;
                }
            }
        }
        // Clears the node once applied, so its contents never carry over to the next message.
        m_deleteItemNode.sArrLen = 0;
        m_deleteItemNode.posList.Clear();
        m_msgType.Enqueue(2);
        ReceiveTest.LockMsgMethod(ReceiveState.NewItem);
    }
	/// <summary>
	/// 更新货币
	/// </summary>
    private void UpdateMoney_Event()
    {
        Debug.Log("更新货币信息");
        m_moneyInfoNode.Read(m_gameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.NewResource);
    }
	/// <summary>
	/// 合成道具
	/// </summary>
    private void MakeItem_Event()
    {
        // The make result is a single byte with no node around it.
        m_bMakeItemResult = m_gameSocket.m_RecvCache.ReadByte();
        Debug.Log("合成道具结果:" + m_bMakeItemResult);
        ReceiveTest.LockMsgMethod(ReceiveState.MakeItem);
    }
}

/// <summary>
/// 道具信息节点
/// </summary>
public class ItemInfoNode : IComparer<ItemInfoNode>
{
    public enum ITEM_TYPE : int
    {
        WEAPON = 1,		//武器
        EQUIP = 2,		//装备
        BOOK = 3,		//心法
        GEM = 4,		//宝石
        USE_ITEM=5,     //消耗品
        SHOP_ITEM=6,    //商店物品
    };


    /// <summary>
    /// These fields stay in reading order below.
    /// </summary>
    public int nInstanceID;
    public int nTemplateID;
    /// <summary>
    /// This holds an ITEM_TYPE value in a byte. GetGemList compares it against GEM.
    /// </summary>
    public byte sType;
    public short sNum;
    public byte sPos;
    public int nLeftTime;
    public string strName;

    public ItemInfoNode()
    {
        nInstanceID = 0;
        nTemplateID = 0;
        sType = 0;
        sNum = 0;
        sPos = 0;
        nLeftTime = 0;
        strName = string.Empty;
    }
    /// <summary>
    /// 读取背包物品信息
    /// </summary>
    /// <param name="cache"></param>
    public void Read(Cache cache)
    {
        // The read order must match the wire layout. One field out of place shifts this item and
        // every later item in the same message.
        nInstanceID = cache.ReadInt();//堆叠ID
        nTemplateID = cache.ReadInt();//道具ID
        sType = cache.ReadByte();//道具类型ITEM_TYPE
        sNum = cache.ReadShort();//道具数量
        sPos = cache.ReadByte();//格子位置
        nLeftTime = cache.ReadInt();//剩余时间
        strName = cache.ReadString();
    }
    /// <summary>
    /// 排序判断
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int Compare(ItemInfoNode x, ItemInfoNode y)
    {
        // Sorts ascending by template ID. An instance acts as the comparer, e.g. for List.Sort.
        return x.nTemplateID.CompareTo(y.nTemplateID);
    }
}
/// <summary>
/// 背包信息节点
/// </summary>
public class BagInfoNode
{
    public short sBagSize;  //背包大小
    /// <summary>
    /// This must equal itemArr.Count. Every lookup bounds its loop by it, and writers resync it
    /// after Add and RemoveAt.
    /// </summary>
    public short sItemNum;  //道具数量
    public List<ItemInfoNode> itemArr;  //道具记录

    public BagInfoNode()
    {
        sBagSize = 0;
        sItemNum = 0;
        itemArr = new List<ItemInfoNode>();
    }
	/// <summary>
	/// 清理背包
	/// </summary>
    public void ClearBag()
    {
        sItemNum = 0;
        itemArr.Clear();
    }
	/// <summary>
	/// 获取背包信息byPos
	/// </summary>
	/// <param name="pos"></param>
	/// <returns></returns>
    public ItemInfoNode GetItemInfoByPos(short pos)
    {
        // Returns the first entry at that position, or null when none matches.
        for (short i = 0; i < sItemNum; i++)
        {
            if (itemArr[i].sPos == pos)
            {
                return itemArr[i];
            }
        }
        return null;
    }
	/// <summary>
	/// 获取背包信息byTid
	/// </summary>
	/// <param name="templateID"></param>
	/// <returns></returns>
    public ItemInfoNode GetItemInfoByTid(int templateID)
    {
        // Returns only the first slot with the template ID. GetItemNumByTid sums across all slots.
        for (short i = 0; i < sItemNum; i++)
        {
            if (itemArr[i].nTemplateID == templateID)
            {
                return itemArr[i];
            }
        }
        return null;
    }
	/// <summary>
	/// 获取背包道具数量
	/// </summary>
	/// <param name="templateID"></param>
	/// <returns></returns>
    public int GetItemNumByTid(int templateID)
    {
        int count = 0;
        for (short i = 0; i < sItemNum; i++)
        {
            if (itemArr[i].nTemplateID == templateID)
            {
                // Stacks in separate slots add up, e.g. slots of 20 and 5 give 25.
                count += (int)itemArr[i].sNum;
            }
        }
        return count;
    }
	/// <summary>
	/// 设置背包道具数量
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="num"></param>
	/// <returns></returns>
    public bool SetItemNumByPos(short pos, short num)
    {
        for (short i = 0; i < sItemNum; i++)
        {
            // The byte cast wraps positions outside 0–255, e.g. 256 matches slot 0.
            if (itemArr[i].sPos == (byte)pos)
            {
                itemArr[i].sNum = num;
                if (num <= 0)
                {
                    // A count of 0 or less removes the entry. The method returns at once, so the
                    // loop never continues over shifted indices.
                    itemArr.RemoveAt(i);
                    sItemNum = (short)itemArr.Count;
                }
                return true;
            }
        }
        // Returns false when no entry has that position, and nothing is changed.
        return false;
    }
	/// <summary>
	/// 得到宝石列表
	/// </summary>
	/// <returns></returns>
    public List<ItemInfoNode> GetGemList()
    {
        List<ItemInfoNode> gemList = new List<ItemInfoNode>();
        for (short i = 0; i < sItemNum; i++)
        {
            if (itemArr[i].sType == (int)ItemInfoNode.ITEM_TYPE.GEM)
            {
                gemList.Add(itemArr[i]);
            }
        }
        return gemList;
    }
	/// <summary>
	/// 读取
	/// </summary>
	/// <param name="cache"></param>
    public void Read(Cache cache)
    {
        // A full bag message is the bag size followed by the same count-plus-items layout that
        // ReadSortBag reads.
        sBagSize = cache.ReadShort();
        // Clearing first lets ReadSortBag append to an empty list.
        ClearBag();
        ReadSortBag(cache);
    }
	/// <summary>
	/// 读取整理背包
	/// </summary>
	/// <param name="cache"></param>
    public void ReadSortBag(Cache cache)
    {
        // The count is stored before the items are read. A negative count stays in sItemNum, and
        // loops bounded by it then do nothing.
        sItemNum = cache.ReadShort();
        if (sItemNum <= 0)
        {
            Debug.Log("没有道具");
            return;
        }
        for (short i = 0; i < sItemNum; i++)
        {
            ItemInfoNode item = new ItemInfoNode();
            item.Read(cache);
            itemArr.Add(item);
        }
        Debug.Log("读取道具结束，个数:" + sItemNum);
    }
    /// <summary>
    /// Subtracts 30 only from times above 30. A time of 30 or less is left alone, e.g. 45 becomes
    /// 15 and then stays 15.
    /// </summary>
    public void RefreshLeftTime()
    {
        // Uses itemArr.Count rather than sItemNum.
        int count = itemArr.Count;
        for (int i = 0; i < count; i++)
        {
            if (itemArr[i].nLeftTime > 30)
                itemArr[i].nLeftTime -= 30;
        }
    }
}


/// <summary>
/// 出售物品
/// </summary>
public class SellItemNode
{
    /// <summary>
    /// The fields are read in declared order: state, type, price, position.
    /// </summary>
    public short sState;
    public short sType;
    public int nPrice;
    public short sPos;

    public SellItemNode()
    {
        sState = 0;
        sType = 0;
        nPrice = 0;
        // A value of -1 marks "no position" until Read or after Clear.
        sPos = -1;
    }
	/// <summary>
	/// 读取出售道具消息
	/// </summary>
	/// <param name="cache"></param>
    public void Read(Cache cache)
    {
        sState = cache.ReadShort();
        sType = cache.ReadShort();
        nPrice = cache.ReadInt();
        sPos = cache.ReadShort();

    }
	/// <summary>
	/// 清理节点
	/// </summary>
    public void Clear()
    {
        sState = 0;
        sType = 0;
        nPrice = 0;
        sPos = -1;
    }
}

/// <summary>
/// 增加物品信息节点
/// </summary>
public class AddItemNode
{
    /// <summary>
    /// This is the record count from the wire. AddItem_Event loops by it, not by itemArr.Count.
    /// </summary>
    public short sNum;  //道具数量
    public List<ItemInfoNode> itemArr;  //道具记录

    public AddItemNode()
    {
        sNum = 0;
        itemArr = new List<ItemInfoNode>();
    }
	/// <summary>
	/// 读取道具信息节点
	/// </summary>
	/// <param name="cache"></param>
    public void Read(Cache cache)
    {
        sNum = cache.ReadShort();

        // When the count is 0 or less, itemArr keeps its old records. The caller loops only sNum
        // times, so they are not reapplied.
        if (sNum > 0)
        {
            itemArr.Clear();
            for (int i = 0; i < sNum; i++)
            {
                ItemInfoNode item = new ItemInfoNode();
                item.Read(cache);
                itemArr.Add(item);
            }
        }
    }
}

/// <summary>
/// 背包提示信息节点
/// </summary>
public class ItemAddNumNode
{
    /// <summary>
    /// Maps template ID to the boxed int gained in the last add message.
    /// </summary>
    public Hashtable itemAddHash;

    public ItemAddNumNode()
    {
        itemAddHash = new Hashtable();
    }
    public void Clear()
    {
        itemAddHash.Clear();
    }
}

/// <summary>
/// 增加背包格子信息
/// </summary>
public class AddBagSizeNode
{
    public short sState;  //状态
    public short sBagSize;  //背包大小

    public AddBagSizeNode()
    {
        sState = 0;
        sBagSize = 0;
    }
	/// <summary>
	/// 读取增加背包格子信息
	/// </summary>
	/// <param name="cache"></param>
    public void Read(Cache cache)
    {
        // State comes before the new bag size in the payload.
        sState = cache.ReadShort();
        sBagSize = cache.ReadShort();
    }
}

/// <summary>
/// 删除道具
/// </summary>
public class DeleteItemNode
{
    /// <summary>
    /// 删除节点位置信息
    /// </summary>
    public class PosInfo
    {
        public short sPos;
        /// <summary>
        /// Holds the count left in the slot after deletion, not the number removed.
        /// </summary>
        public short sNum;

        public PosInfo()
        {
            sPos = 0;
            sNum = 0;
        }
		/// <summary>
		/// 读取位置信息
		/// </summary>
		/// <param name="cache"></param>
        public void Read(Cache cache)
        {
            sPos = cache.ReadShort();
            sNum = cache.ReadShort();
        }
    }

    public short sArrLen;  //删除个数
    public List<PosInfo> posList; //删除位置集合
    public DeleteItemNode()
    {
        sArrLen = 0;
        posList = new List<PosInfo>();
    }
	/// <summary>
	/// 读取
	/// </summary>
	/// <param name="cache"></param>
    public void Read(Cache cache)
    {
        sArrLen = cache.ReadShort();
        Debug.Log("删除个数:" + sArrLen);
        // A count of 0 or less only logs a warning. posList is still cleared and the read loop
        // does not run.
        if (sArrLen <= 0)
        {
            Debug.LogWarning("未删除道具");
        }
        posList.Clear();
        for (short i = 0; i < sArrLen; i++)
        {
            PosInfo pos = new PosInfo();
            pos.Read(cache);
            posList.Add(pos);
        }
    }
}

/// <summary>
/// 使用道具节点
/// </summary>
public class UseItemNode
{
    public short sResult;
    public short sPos;
    public UseItemNode()
    {
        sResult = 0;
        // A value of -1 marks "no position" until Read or after Clear.
        sPos = -1;
    }
	/// <summary>
	/// 读取使用道具信息节点
	/// </summary>
	/// <param name="cache"></param>
    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();//使用结果
        sPos = cache.ReadShort();
    }
	/// <summary>
	/// 清理
	/// </summary>
    public void Clear()
    {
        sResult = 0;
        sPos = -1;
    }
}

/// <summary>
/// 更新货币信息节点
/// </summary>
public class MoneyInfoNode
{
    public short sLen;
    /// <summary>
    /// Maps currency type to the last total received, used as the baseline for the next gain.
    /// </summary>
    public Dictionary<MoneyType, int> moneyMap;
    public Dictionary<MoneyType, int> moneyMinus;
    public Dictionary<int , string> resourceMap;
	/// <summary>
    /// 资源信息图标
	/// </summary>
    public Dictionary<int, string> resourceIconMap;

    /// <summary>
    /// While true, Read stores totals without posting notices.
    /// </summary>
    public bool isFirst = true;
	public MoneyInfoNode()
    {
        sLen = 0;
        moneyMap = new Dictionary<MoneyType, int>();
        resourceMap = new Dictionary<int, string>();
        resourceIconMap = new Dictionary<int, string>();
        InitResourceIconMap();
        InitResourceMap();
    }
	/// <summary>
	/// 读取信息
	/// </summary>
	/// <param name="cache"></param>
    public void Read(Cache cache)
    {
        // Each entry is a short type followed by an int total.
        sLen = cache.ReadShort();
        for (short i = 0; i < sLen; i++)
        {
            short type = cache.ReadShort(); //1 钻石  2 金币
            int num = 0;
            int total = cache.ReadInt();
            if (!isFirst)
            {
                // On the first read moneyMap is filled with no notice, so login totals don't float
                // as gains. Later, a type first seen after that read counts from 0; e.g. stored
                // 100, total 130 gives num 30.
                int stored;
                moneyMap.TryGetValue((MoneyType)type, out stored);
                num = total - stored;
                // Only positive gains post a notice, and type 8 never does. The text is the
                // resourceMap name plus the gain, e.g. "金币 + 30".
                if (num > 0 && type != 8)
                {
                    string str = resourceMap[type].ToString() + " + " + num;
                    // The notice goes to UIGameBagHandle.FloatQueue, not to FloatingQueueNode.
                    UIGameBagHandle.FloatQueue.Enqueue(str);    
                }
            }
            // The total is stored whether or not a notice was posted, so the next message diffs
            // against it.
            moneyMap[(MoneyType)type] = total;
        }
        // The flag turns off only after the whole first message, so every entry in it is silent.
        if (isFirst)
        {
            isFirst = false;
        }
    }
	/// <summary>
	/// 初始化资源信息
	/// </summary>
    public void InitResourceMap()
    {
        resourceMap[1] = "钻石";
        resourceMap[2] = "金币";
        resourceMap[3] = "魔素";
        resourceMap[4] = "荣誉";
        resourceMap[5] = "魔龙之血";
        resourceMap[6] = "阅历";
        resourceMap[7] = "血玉";
        resourceMap[8] = "声望";
        resourceMap[9] = "经验";
        resourceMap[10] = "黑白令";
		resourceMap[11] = "门派贡献";
		resourceMap[12] = "体力";
    }
    public void InitResourceIconMap()
    {
        resourceIconMap[1] = "icn_gold";
        resourceIconMap[2] = "icn_silver";
        resourceIconMap[3] = "icn_cul";
        resourceIconMap[4] = "icn_pra";
        resourceIconMap[5] = "icon_60006";
        resourceIconMap[6] = "icn_yueli";
        resourceIconMap[7] = "icn_jade";
        resourceIconMap[8] = "icn_prestige";
        resourceIconMap[10] = "icn_bw";
        resourceIconMap[11] = "icn_bw";
        resourceIconMap[12] = "icn_bw";
    }
	/// <summary>
	/// 清理货币节点
	/// </summary>
    public void Clear()
    {
        sLen = 0;
        // isFirst stays false here, so the next Read diffs against 0 and floats each full total as
        // a gain.
        moneyMap.Clear();
    }
}
/// <summary>
/// 浮动信息节点
/// </summary>
public class FloatingQueueNode
{
    /// <summary>
    /// This is an untyped Queue, so items come out as object. Clear empties it.
    /// </summary>
    public Queue floatingQueue;
    public FloatingQueueNode()
    {
        floatingQueue = new Queue();
    }
    public void Clear()
    {
        floatingQueue.Clear();
    }
}
