/*
 * Decodes the move sets and the move bar from a Cache. The sets come first: each TreeListNode
 * carries a set id and its count-prefixed MoveMessageNode entries (id, level, position). The bar
 * list of move ids follows. Tree entries are appended to a list that is created once in the
 * constructor, so Clear must run before one instance reads again, or it will hold duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveListNode
{
    //套招和招的长度
    public short coverLen;
    public List<TreeListNode> treeList;

    //出招栏长度
    public short barLen;
    public BarLenList[] barList;

    public struct BarLenList
    {
        public int nId;

    }

    public MoveListNode()
    {
        treeList = new List<TreeListNode>();
    }

    public void Read(Cache cache)
    {
        // The bar list follows the set data in the stream, so these two calls keep this order.
        ReadTreeList(cache);

        ReadBarList(cache);
    }

    public void ReadTreeList(Cache cache)
    {
        coverLen = cache.ReadShort();
        Debug.Log("套招数 ： " + coverLen);
        if (coverLen <= 0)
        {
            Debug.Log("套招数为0 ！！");
            // Returning here reads no set data, and the bar count is read next.
            return;
        }

        //读取所有的套招与招
        for (int i = 0; i < coverLen; ++i)
        {
            TreeListNode treeListNode = new TreeListNode();
            treeListNode.Read(cache);
            treeList.Add(treeListNode);
        }
    }

    public void ReadBarList(Cache cache)
    {
        barLen = cache.ReadShort();
        barList = new BarLenList[barLen];

        for (int i = 0; i < barLen; ++i)
        {
            barList[i] = new BarLenList();
            barList[i].nId = cache.ReadInt();
            Debug.Log("出招栏  第 " + i + "个招式id为  ： " + barList[i].nId);
        }
    }
    /// <summary>
    /// Only treeList is emptied, and barList and the length fields keep their last values.
    /// </summary>
    public void Clear()
    {
        treeList.Clear();
    }
}


public class TreeListNode
{
    //套招的id
    public int nCoverId;
    //招的长度
    public short sLen;
    public List<MoveMessageNode> moveMessageList;

    public TreeListNode()
    {
        moveMessageList = new List<MoveMessageNode>();
    }

    public void Read(Cache cache)
    {
        nCoverId = cache.ReadInt();
        Debug.Log("套招id为  ： " + nCoverId);
        
        // When sLen is zero or less, the loop is skipped and the move list stays empty.
        sLen = cache.ReadShort();
        for (int i = 0; i < sLen; ++i)
        {
            MoveMessageNode moveMessageNode = new MoveMessageNode();
            moveMessageNode.Read(cache);
            moveMessageList.Add(moveMessageNode);
        }
    }
}

public class MoveMessageNode
{
    public int nId;
    public short sLevel;
    public short sPos;

    public MoveMessageNode() { }

    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
        sLevel = cache.ReadShort();
        sPos = cache.ReadShort();
    }
}
