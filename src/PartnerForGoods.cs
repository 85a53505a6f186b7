/*
 * Turns two kinds of ranking replies from the socket's receive cache into client-side lists.
 * PaiHangMessage.OnMessage picks a handler by sub-code. The handler parses
 * m_GameSocket.m_RecvCache into a long-lived PaiHangNode or SchoolRank, and only then calls
 * ReceiveTest.LockMsgMethod with the matching ReceiveState. PaiHangNode reads a header and then
 * RankNode records into one of three lists, chosen by the header's type. SchoolRank reads two
 * counted blocks of SchoolRankInfo records in a fixed order and then sorts each block by rank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PaiHangMessage
{
    //读取排行数据
    public PaiHangNode m_PaiHang;
    public SchoolRank m_SchoolRank;
    public short curLookType;
    /// <summary>
    /// Must be assigned before OnMessage runs, because both handlers read its m_RecvCache.
    /// </summary>
    public GameSocket m_GameSocket;
    public PaiHangMessage()
    {
        m_PaiHang = new PaiHangNode();
        m_SchoolRank = new SchoolRank();
    }
    /// <summary>
    /// Sub-code 1 parses a grade ranking and 2 parses a school ranking; any other value is ignored
    /// and leaves the cache unread.
    /// </summary>
    public void OnMessage(int nSub)
    {
        switch (nSub)
        {
            case 1:
                GradeRank_Init_Event();
                break;
            case 2:
                SchoolRank_Init_Event();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Parsing comes before LockMsgMethod, so m_PaiHang already holds the new data when that call
    /// is made.
    /// </summary>
    public void GradeRank_Init_Event()
    {
        m_PaiHang.ReadList(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.GradeRank);
    }
    public void SchoolRank_Init_Event()
    {
        m_SchoolRank.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.SchoolRank);
    }

}


/// <summary>
/// One instance keeps all three lists across messages. Each reply refreshes only the list its type
/// selects, so the other two keep their last contents.
/// </summary>
public class PaiHangNode
{
    public short nType;
    public int nMyRank; //我的排名
    public uint nMyValue; //我的数值
    public short sResLen;

    public List<RankNode> levelList;
    public List<RankNode> swordList;
    public List<RankNode> richList;

    public PaiHangNode()
    {
        levelList = new List<RankNode>();
        swordList = new List<RankNode>();
        richList = new List<RankNode>();
    }
    /// <summary>
    /// Wire order is type (short), my rank (int), my value (uint), count (short), then count
    /// RankNode records. Types 1, 2 and 3 select levelList, swordList and richList. For any other
    /// type the header is still overwritten, but no records are read and no list changes. A count
    /// of zero or less clears the selected list and adds nothing.
    /// </summary>
    public void ReadList(Cache cache)
    {
        nType = cache.ReadShort();
        nMyRank = (int)(cache.ReadInt());
        nMyValue = cache.ReadUInt();
        sResLen = cache.ReadShort();
        if (nType == 1)
        {
            levelList.Clear();
            for (int i = 0; i < sResLen; i++)
            {
                RankNode node = new RankNode();
                node.Read(cache);
                levelList.Add(node);
            }
        }
        else if (nType == 2)
        {
            swordList.Clear();
            for (int i = 0; i < sResLen; i++)
            {
                RankNode node = new RankNode();
                node.Read(cache);
                swordList.Add(node);
            }
        }
        else if (nType == 3)
        {
            richList.Clear();
            for (int i = 0; i < sResLen; i++)
            {
                RankNode node = new RankNode();
                node.Read(cache);
                richList.Add(node);
            }
        }
    }

    public void Clear()
    {
        levelList.Clear();
        swordList.Clear();
        richList.Clear();
    }
}

/// <summary>
/// Compare orders ascending by nRank, so an instance can be passed to List.Sort as the comparer;
/// both arguments must be non-null.
/// </summary>
public class RankNode:IComparer<RankNode>
{
    public short nRank;
    public int nId;
    public string nName;
    public short nProfession;
    public short nLevel;
    public uint nRankValue;

    public void Read(Cache cache)
    {
        nRank = cache.ReadShort();
        nId = cache.ReadInt();
        nName = cache.ReadString();
        nProfession = cache.ReadShort();
        nLevel = cache.ReadShort();
        nRankValue = cache.ReadUInt();
    }

    public int Compare(RankNode x,RankNode y)
    {
        return x.nRank.CompareTo(y.nRank);
    }
}

public class SchoolRank
{
    public int m_schoolBattleRank; // 全服排名
    public int m_schoolAllRank;
    public int m_numLenght; // 数量
    public List<SchoolRankInfo> SchoolBattleList; // 门派列表
    public List<SchoolRankInfo> SchoolAllList; // 门派综合列表

    public SchoolRank()
    {
        m_numLenght = 0;
        SchoolBattleList = new List<SchoolRankInfo>();
        SchoolAllList = new List<SchoolRankInfo>();
    }

    /// <summary>
    /// Clears both lists, then reads two blocks; each block is a rank int, a count int and that
    /// many records. Afterwards m_numLenght holds the second block's count. Example: battle records
    /// read with ranks 3, 1, 2 end in SchoolBattleList as 1, 2, 3.
    /// </summary>
    public void Read(Cache cache)
    {
        m_schoolBattleRank = cache.ReadInt();
        m_numLenght = cache.ReadInt();
        SchoolBattleList.Clear();
        SchoolAllList.Clear();
        SchoolRankInfo schoolIfo = null;
        for (short i = 0; i < m_numLenght; i++)
        {
            schoolIfo = new SchoolRankInfo();
            schoolIfo.rank = cache.ReadInt();
            schoolIfo.schoolId = cache.ReadInt();
            schoolIfo.schoolName = cache.ReadString();
            schoolIfo.schoolLv = cache.ReadShort();
            schoolIfo.schoolNum = cache.ReadShort();
            schoolIfo.schoolBattle = cache.ReadInt();
            SchoolBattleList.Add(schoolIfo);
        }
        m_schoolAllRank = cache.ReadInt();
        m_numLenght = cache.ReadInt();
        for (short i = 0; i < m_numLenght; i++)
        {
            schoolIfo = new SchoolRankInfo();
            schoolIfo.rank = cache.ReadInt();
            schoolIfo.schoolId = cache.ReadInt();
            schoolIfo.schoolName = cache.ReadString();
            schoolIfo.master = cache.ReadString();
            schoolIfo.schoolAll = cache.ReadInt();
            SchoolAllList.Add(schoolIfo);
        }
        // List.Sort is not stable, so entries with equal rank may end in any order.
        SchoolBattleList.Sort((SchoolRankInfo x, SchoolRankInfo y) =>
        {
            return x.rank.CompareTo(y.rank);
        });
        SchoolAllList.Sort((SchoolRankInfo x, SchoolRankInfo y) =>
        {
            return x.rank.CompareTo(y.rank);
        });
    }
    /// <summary>
    /// Shared by both lists. SchoolBattleList entries leave master and schoolAll unset, and
    /// SchoolAllList entries leave schoolLv, schoolNum and schoolBattle at zero.
    /// </summary>
    public class SchoolRankInfo
    {
        //排行
        public int rank;
        // 门派Id
        public int schoolId;
        //门派名字
        public string schoolName;
        //掌门  
        public string master;
        //门派等级
        public short schoolLv;
        //门派人数
        public short schoolNum;
        //门派战斗力
        public int schoolBattle;
        //门派综合实力
        public int schoolAll;
    }
}
