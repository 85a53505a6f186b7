/*
 * Receives the mount replies from the server. OnMessage switches on the sub-code, and each private
 * handler parses the payload from the shared socket receive cache into a node object held in a
 * public field, then passes a matching ReceiveState to ReceiveTest.LockMsgMethod. The node types
 * in the region below each mirror one reply layout and fill their fields in the order they are
 * read, so the order of calls in Read is the wire order. List-bearing nodes are reused between
 * replies and cleared before each read.
 */
using UnityEngine;

public class MountMessage
{
    /// <summary>
    /// Must be assigned by the owner before OnMessage runs; the constructor leaves it null, and
    /// every handler reads m_GameSocket.m_RecvCache.
    /// </summary>
    public GameSocket m_GameSocket;
    public GetTrainNode m_GetTrainNode;//打开坐骑界面返回的消息结构
    public GetSomaNode m_GetSomaNode;
    public GetHorseNode m_GetHorseNode;
    public UpgradeTrainNode m_UpgradeTrainNode;//坐骑升级返回的消息结构
    public UpgradeSomaNode m_UpgradeSomaNode;
    public UseHorseNode m_UseHorseNode;
    public MountGetRewardNode m_MountGetRewardNode;
    public MountTrainNode m_MountTrainNode;
    public MountSomaNode m_MountSomaNode;
    public MountHorseNode m_MountHorseNode;
    public HorseExpireNode m_HorseExpireNode;
    /// <summary>
    /// Creates one node per reply so the handlers can read into them without null checks; some
    /// handlers later replace a node with a fresh instance.
    /// </summary>
    public MountMessage()
    {
        m_GetTrainNode = new GetTrainNode();
        m_GetSomaNode = new GetSomaNode();
        m_GetHorseNode = new GetHorseNode();
        m_UpgradeTrainNode = new UpgradeTrainNode();
        m_UpgradeSomaNode = new UpgradeSomaNode();
        m_UseHorseNode = new UseHorseNode();
        m_MountGetRewardNode = new MountGetRewardNode();
        m_MountTrainNode = new MountTrainNode();
        m_MountSomaNode = new MountSomaNode();
        m_MountHorseNode = new MountHorseNode();
        m_HorseExpireNode = new HorseExpireNode();
    }

    /// <summary>
    /// Sub-codes with no case fall through with no effect beyond the log line.
    /// </summary>
    public void OnMessage(int nSub)
    {
        Debug.Log("MountMessage 坐骑 :" + nSub);
        switch (nSub)
        {
            case (int)GAMEMESSAGE.MOUNTMESSAGE.GET_TRAIN:
                GetTrainEvent();
                break;
            case (int)GAMEMESSAGE.MOUNTMESSAGE.GET_SOMA:
                GetSomaEvent();
                break;
            case (int)GAMEMESSAGE.MOUNTMESSAGE.GET_HORSE:
                GetHorseEvent();
                break;                
            case (int)GAMEMESSAGE.MOUNTMESSAGE.UPGRADE_TRAIN:
                UpgradeTrainEvent();
                break;
            case (int)GAMEMESSAGE.MOUNTMESSAGE.UPGRADE_SOMA:
                UpgradeSomaEvent();
                break;
            case (int)GAMEMESSAGE.MOUNTMESSAGE.USE_HORSE:
                UseHorseEvent();
                break;
            case (int)GAMEMESSAGE.MOUNTMESSAGE.GET_REWARD:
                MountGetRewardEvent();
                break;
            case (int)GAMEMESSAGE.MOUNTMESSAGE.EXPIRE:
                MountExpireEvent();
                break;
        }
    }

    private void GetTrainEvent()
    {
        Debug.Log("GetTrainEvent");
        // Clear must come before Read because Read appends to trianList; without it a second
        // GET_TRAIN reply would stack onto the first list.
        m_GetTrainNode.Clear();
        m_GetTrainNode.Read(m_GameSocket.m_RecvCache);
        // Read runs before LockMsgMethod, so the node already holds the new reply when this state
        // is passed on.
        ReceiveTest.LockMsgMethod(ReceiveState.GetTrain);
    }

    private void GetSomaEvent()
    {
        Debug.Log("GetSomaEvent");
        m_GetSomaNode.Clear();
        m_GetSomaNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.GetSoma);
    }

    private void GetHorseEvent()
    {
        Debug.Log("GetHorseEvent");
        m_GetHorseNode.Clear();
        m_GetHorseNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.GetHorse);
    }

    private void UpgradeTrainEvent()
    {        
        Debug.Log("UpgradeTrainEvent");
        // A fresh instance replaces the field rather than overwriting it, so any reference taken
        // to the previous node keeps the old values.
        m_UpgradeTrainNode = new UpgradeTrainNode();
        m_UpgradeTrainNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.UpgradeTrain);
    }

    private void UpgradeSomaEvent()
    {
        Debug.Log("UpgradeSomaEvent");
        // The UPGRADE_SOMA payload is parsed as an id followed by a short level, through a fresh
        // MountSomaNode stored in m_MountSomaNode.
        m_MountSomaNode = new MountSomaNode();
        m_MountSomaNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.UpgradeSoma);
    }

    private void UseHorseEvent()
    {        
        Debug.Log("UseHorseEvent");
        // No Clear is needed here: UseHorseNode holds a single id that each Read overwrites.
        m_UseHorseNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.UseHorse);
    }

    private void MountGetRewardEvent()
    {
        Debug.Log("MountGetRewardEvent");
        m_MountGetRewardNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.MountGetReward);
    }

    private void MountExpireEvent()
    {
        Debug.Log("MountExpireEvent");
        m_HorseExpireNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.Expire);
    }
}


//坐骑的结构类型
#region  坐骑结构的类型

//打开坐骑界面返回的消息结构
public class GetTrainNode
{
    public int currentHorse;//当前使用坐骑
    public short sLen;
    public System.Collections.Generic.List<MountTrainNode> trianList;
    public GetTrainNode()
    {
        trianList = new System.Collections.Generic.List<MountTrainNode>();
    }
    /// <summary>
    /// Layout: current mount id, a short count, then that many train entries. A count of zero or
    /// less skips the loop and leaves the list empty; with sLen 2, two MountTrainNode records are
    /// appended in order.
    /// </summary>
    public void Read(Cache cache)
    {
        currentHorse = cache.ReadInt();
        sLen = cache.ReadShort();
        for (int i = 0; i < sLen;i++ )
        {
            MountTrainNode mountTrainNode = new MountTrainNode();
            mountTrainNode.Read(cache);
            trianList.Add(mountTrainNode);
        }
    }
    public void Clear()
    {
        trianList.Clear();
    }
}
public class MountTrainNode
{
    public int nId;              //坐骑id
    public int type;             //坐骑类型
    public short level;          //坐骑等级
    public int trainValue;       //坐骑培养值
    public MountTrainNode()
    { 
    }
    /// <summary>
    /// Fields are read in declaration order: id, type, level as a short, then train value.
    /// UpgradeTrainNode repeats this layout and adds a trailing reward byte.
    /// </summary>
    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
        type = cache.ReadInt();
        level = cache.ReadShort();
        trainValue = cache.ReadInt();
    }
}
//打开坐骑界面返回的消息结构
public class GetSomaNode
{
    public int currentHorse;//当前使用坐骑
    public byte bReward;
    public short sLen;
    public System.Collections.Generic.List<MountSomaNode> somaList;
    public GetSomaNode()
    {
        somaList = new System.Collections.Generic.List<MountSomaNode>();
    }
    /// <summary>
    /// Same shape as GetTrainNode, with an extra reward byte between the current mount and the
    /// count; entries are two-field soma records appended to somaList.
    /// </summary>
    public void Read(Cache cache)
    {
        currentHorse = cache.ReadInt();
        bReward = cache.ReadByte();
        sLen = cache.ReadShort();
        for (int i = 0; i < sLen; i++)
        {
            MountSomaNode mountSomaNode = new MountSomaNode();
            mountSomaNode.Read(cache);
            somaList.Add(mountSomaNode);
        }
    }
    /// <summary>
    /// Only the list is reset; currentHorse, bReward and sLen are simply overwritten by the next
    /// Read.
    /// </summary>
    public void Clear()
    {
        somaList.Clear();
    }
}
public class MountSomaNode
{
    public int nId;              //坐骑id
    public short level;          //坐骑等级    
    public MountSomaNode()
    {
    }
    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
        level = cache.ReadShort();
    }
}

//打开坐骑界面返回的消息结构
public class GetHorseNode
{
    public int currentHorse;//当前使用坐骑
    public short sLen;
    public System.Collections.Generic.List<MountHorseNode> horseList;
    public GetHorseNode()
    {
        horseList = new System.Collections.Generic.List<MountHorseNode>();
    }
    /// <summary>
    /// Horse entries are appended, so the caller must clear horseList first, as GetHorseEvent does.
    /// </summary>
    public void Read(Cache cache)
    {
        currentHorse = cache.ReadInt();
        sLen = cache.ReadShort();//坐骑数目
        for (int i = 0; i < sLen;i++)
        {
            MountHorseNode mountHorseNode = new MountHorseNode();
            mountHorseNode.Read(cache);
            horseList.Add(mountHorseNode);
        }
    }
    public void Clear()
    {
        horseList.Clear();
    }

}
public class MountHorseNode//坐骑
{
    public int nId;              //坐骑id
    public byte bTimeLimit;      //是否为时间性坐骑
    public int nTimeLast;        //为时间性时剩余时间，为0时无期限
    public MountHorseNode()
    {
    }
    /// <summary>
    /// Reads the id, then the limit flag byte, then the remaining time, in that order.
    /// </summary>
    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
        bTimeLimit = cache.ReadByte();
        nTimeLast = cache.ReadInt();
    }
}
//坐骑升级返回的消息结构
public class UpgradeTrainNode
{
    public int nId;        //坐骑id
    public int type;       //坐骑类型
    public short level;    //坐骑等级
    public int trainValue; //坐骑培养值
    public byte bReward;
    public UpgradeTrainNode()
    {
    }
    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
        type = cache.ReadInt();
        level = cache.ReadShort();
        trainValue = cache.ReadInt();
        bReward = cache.ReadByte();
    }
}
public class UpgradeSomaNode
{
    public int nId;         //坐骑id
    public short sLevel;    //坐骑等级    
    public UpgradeSomaNode()
    {
    }
    /// <summary>
    /// Same id-then-short layout as MountSomaNode.
    /// </summary>
    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
        sLevel = cache.ReadShort();
    }
}

public class UseHorseNode
{
    public int nId;        //坐骑id   
    public UseHorseNode()
    {
    }
    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
    }
}
public class MountGetRewardNode
{
    public byte bReward;
    public MountGetRewardNode()
    {
    }
    public void Read(Cache cache)
    {
        // The whole GET_REWARD payload is this single byte.
        bReward = cache.ReadByte();        
    }
}

public class HorseExpireNode
{
    /// <summary>
    /// Stays 0 until an EXPIRE reply has been read.
    /// </summary>
    public int horseId = 0;
    public HorseExpireNode()
    {
    }
    public void Read(Cache cache)
    {
        horseId = cache.ReadInt();
    }
}
#endregion
