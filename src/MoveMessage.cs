/*
 * Dispatches skill-related server messages. OnMessage maps sub-ids 0 to 7 to one handler each.
 * That handler parses the payload from m_GameSocket.m_RecvCache into a node object and then calls
 * ReceiveTest.LockMsgMethod with the matching ReceiveState. The node objects are created once in
 * the constructor and overwritten by each message, so readers see only the latest result. Sub-ids
 * outside 0 to 7 fall through the switch without any effect.
 */
using UnityEngine;

/// <summary>
///新 技能信息内容接收
/// </summary>
public class MoveMessage
{
    /// <summary>
    /// Not assigned here, so the owner must set it before any OnMessage call, because every handler
    /// reads its m_RecvCache.
    /// </summary>
    public GameSocket m_GameSocket;
    public MoveLearnNode m_moveLearnNode;   //学习技能返回结果
    public MoveUpgradeNode m_moveUpgradeNode;    //升级技能返回结果
    public MoveListNode m_moveListNode;   //技能列表更新返回结果
    public TreeListNode m_treeListNode;
    public EquipMoveNode m_equipMoveNode;
    public NewTreeNode m_newTreeNode;
    public NewBarNode m_newBarNode;
    public DischargeMoveNode m_dischargeMoveNode;
    public MoveDragNode m_moveDragNode;

    public MoveMessage()
    {
        m_moveLearnNode = new MoveLearnNode();
        m_moveUpgradeNode = new MoveUpgradeNode();
        m_moveListNode = new MoveListNode();
        m_treeListNode = new TreeListNode();
        m_equipMoveNode = new EquipMoveNode();
        m_moveDragNode = new MoveDragNode();
        m_dischargeMoveNode = new DischargeMoveNode();
        m_newTreeNode = new NewTreeNode();
        m_newBarNode = new NewBarNode();
    }

    /// <summary>
    /// The sub-id chooses both the node that is parsed and the ReceiveState that is passed on, for
    /// example 2 reads the move list and signals ReceiveState.MoveList.
    /// </summary>
    public void OnMessage(int nSub)
    {
        Debug.Log("MoveMessage 新招式 :" + nSub);
        switch (nSub)
        {
            case 0: MoveLearn_Event(); break;
            case 1: MoveUpgrade_Event(); break;
            case 2: MoveList_Event(); break;
            case 3: EquipMove_Event(); break;
            case 4: NewTree_Event(); break;
            case 5: NewBar_Event(); break;
            case 6: Discharge_Event(); break;
            case 7: MoveDrag_Event(); break;
        }
    }

    public void MoveLearn_Event()
    {
        Debug.Log("MoveLearn_Event");
        m_moveLearnNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.MoveLearn);
    }

    public void MoveUpgrade_Event()
    {
        Debug.Log("MoveUpgrade_Event");
        m_moveUpgradeNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.MoveUpgrade);
    }

    public void MoveList_Event()
    {
        Debug.Log("MoveList_Event");
        // This is the only handler here that clears its node before reading, so the list node
        // starts from its reset state on every update instead of carrying over the previous
        // message.
        m_moveListNode.Clear();
        m_moveListNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.MoveList);
    }

    public void EquipMove_Event()
    {
        Debug.Log("EquipMove_Event");
        m_equipMoveNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.EquipMove);
    }

    public void NewTree_Event()
    {
        Debug.Log("来了新技能");
        m_newTreeNode.Read(m_GameSocket.m_RecvCache);
        Debug.Log("开始处理新技能");
        // Parsing happens before the state is signalled, so whatever handles NewSkill already
        // finds m_newTreeNode filled.
        ReceiveTest.LockMsgMethod(ReceiveState.NewSkill);
    }

    public void NewBar_Event()
    {
        Debug.Log("解锁新的出招表");
        m_newBarNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.NewSkillBar);
    }

    public void Discharge_Event()
    {
        Debug.Log("Discharge_Event");
        m_dischargeMoveNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.Discharge);
    }

    public void MoveDrag_Event()
    {
        Debug.Log("MoveDrag_Event");
        m_moveDragNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.MoveDrag);
    }
}

//学习招式
public class MoveLearnNode
{
    public short sState;//结果 0失败,1成功 
    public int nId;//招式ID 

    public MoveLearnNode() { }

    /// <summary>
    /// Fields are read in wire order, a short result followed by an int skill id. Swapping the two
    /// reads would misparse every later field in the same cache.
    /// </summary>
    public void Read(Cache cache)
    {
        sState = cache.ReadShort();
        Debug.Log("sState   is   :  " + sState);
        nId = cache.ReadInt();
        Debug.Log("nId   is   :  " + nId);
    }
}
