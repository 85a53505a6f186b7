/*
 * Decodes scene-service messages from the game socket's receive cache and holds the results for
 * game code to pick up. OnMessage switches on the sub-command, and each handler fills a node from
 * m_GameSocket.m_RecvCache before calling ReceiveTest.LockMsgMethod with a matching ReceiveState.
 * Moves, enters, leaves, box changes and similar messages push a new node onto a queue. Load
 * scene, switch scene, monster info, locate and title change instead overwrite one shared node.
 * m_GameSocket has to be assigned from outside before any message arrives.
 */
using System.Collections.Generic;
using ProtoDll;

public class SceneMessage
{
    public GameSocket m_GameSocket;
    public LoadSceneNode m_loadSceneNode;
    public MonsterInfoNode m_monsterInfoNode;
    public SwitchSceneNode m_switchSceneNode;
    /// <summary>
    /// Also set to the newest removal node by MonsterRemove_Event, while the queue keeps all of
    /// them.
    /// </summary>
    public MonsterLeaveNode m_MonsterLeaveNode;

    public Queue<MonsterLeaveNode> m_MonsterLeaveQueue;
    public Queue<PlayerInfoNode> m_queuePlayerInfo;
    public Queue<PlayerMoveNode> m_queuePlayerMove;
    public Queue<PlayerLeaveNode> m_queuePlayerLeave;
    public Queue<LoadingOtherPlayNode> m_queueLoadOther;//离开场景时收到的玩家列表

    public Queue<HuntingAddBox> m_queueHuntingAddBox;//大逃杀专用--添加箱子信息
    public Queue<HuntingDeleteBox> m_queueHuntingDeleteBox;//大逃杀专用--删除箱子信息

    public MonsterStateNode m_MonsterStateNode;
    public Queue<MonsterStateNode> m_MonsterStateQueue;

    public List<Role> sceneMosterList = new List<Role>();

    public PlayerLocateNode playerLocateNode;

    public PlayerChangeClothNode playerChangeClothNode;

    public Queue<PlayerSchoolChange> playerChangeSchoolQueue;
    public Queue<PlayerChangeClothNode> playerChangeClothQueue;

    public TitleChangeNode m_titleChangleNode;
    public Queue<PlayerHorseNode> playerHorseQueue;
    public PlayerHorseNode m_playerHorseNode;

    /// <summary>
    /// Creates every node and queue up front, so no field except m_GameSocket starts out null.
    /// </summary>
    public SceneMessage()
    {
        m_loadSceneNode = new LoadSceneNode();
        m_monsterInfoNode = new MonsterInfoNode();
        m_switchSceneNode = new SwitchSceneNode();
        m_MonsterLeaveNode = new MonsterLeaveNode();

        m_queuePlayerInfo = new Queue<PlayerInfoNode>();
        m_queuePlayerMove = new Queue<PlayerMoveNode>(); ;
        m_queuePlayerLeave = new Queue<PlayerLeaveNode>(); ;
        m_queueLoadOther = new Queue<LoadingOtherPlayNode>();
        m_MonsterLeaveQueue = new Queue<MonsterLeaveNode>();

        m_queueHuntingAddBox = new Queue<HuntingAddBox>();
        m_queueHuntingDeleteBox = new Queue<HuntingDeleteBox>();

        m_MonsterStateNode = new MonsterStateNode();
        m_MonsterStateQueue = new Queue<MonsterStateNode>();

        playerLocateNode = new PlayerLocateNode();

        playerChangeClothNode = new PlayerChangeClothNode();
        playerChangeClothQueue = new Queue<PlayerChangeClothNode>();

        playerChangeSchoolQueue = new Queue<PlayerSchoolChange>();

        m_titleChangleNode = new TitleChangeNode();
        playerHorseQueue = new Queue<PlayerHorseNode>();
        m_playerHorseNode = new PlayerHorseNode();
    }

    /// <summary>
    /// Without a socket there is no cache to read from, so the message is logged and dropped. A
    /// sub-command not listed in the switch reads and signals nothing.
    /// </summary>
    public void OnMessage(int nSub)
    {
        if (m_GameSocket == null)
        {
            UnityEngine.Debug.LogError("Scene Message Error:" + nSub + " m_GameSocket is NULL");
            return;
        }

        switch (nSub)
        {
            case (int)GAME_SCENE_SERVICE.LOADSCENE:
                UnityEngine.Debug.Log("服务器请求加载场景");
                LoadScene_Event();
                break;
            case (int)GAME_SCENE_SERVICE.PLAYERMOVE:
                UnityEngine.Debug.Log("服务器请求主角移动");
                PlayerMove_Event();
                break;
            case (int)GAME_SCENE_SERVICE.PLAYERENTER:
                UnityEngine.Debug.Log("服务器请求有玩家进入");
                PlayerEnter_Event();
                break;
            case (int)GAME_SCENE_SERVICE.PLAYERLEAVE:
                UnityEngine.Debug.Log("服务器请求有玩家离开");
                PlayerLeave_Event();
                break;
            case (int)GAME_SCENE_SERVICE.SWITCHSCENE:
                UnityEngine.Debug.Log("服务器请求切换场景");
                SwitchScene_Event();
                break;
            case (int)GAME_SCENE_SERVICE.MONSTERINFO:
                UnityEngine.Debug.Log("服务器发来怪物信息");
                MonsterInfo_Event();
                break;
            case (int)GAME_SCENE_SERVICE.MONSTERREMOVE:
                UnityEngine.Debug.Log("服务器请求移除怪物");
                MonsterRemove_Event();
                break;
            case (int)GAME_SCENE_SERVICE.LOADINGOTHERPLAY:
                UnityEngine.Debug.Log("服务器发来离开场景玩家列表");
                LoadingOtherPlay_Event();
                break;
            case (int)GAME_SCENE_SERVICE.HUNTINGADDBOX:
                UnityEngine.Debug.Log("服务器请求添加箱子 大逃杀专用");
                HuntingAddBox_Event();
                break;
            case (int)GAME_SCENE_SERVICE.HUNTINGDELETEBOX:
                HuntingDeleteBox_Event();
                break;
            case (int)GAME_SCENE_SERVICE.CHANGECLOSE:
                ChangeMonsterState_Event();
                break;
            case (int)GAME_SCENE_SERVICE.OTHERPLAYERLOCATE:
                PlayerLocate_Event();
                break;
            case (int)GAME_SCENE_SERVICE.PLAYERCHANGECLOTH:
                PlayerChangeCloth_Event();
                break;
            case (int)GAME_SCENE_SERVICE.SCHOOLCHANGE:
                PlayerChangeSchool_Event();
                break;
            case (int)GAME_SCENE_SERVICE.SCENEPLAYERTITLECHANGE:
                TitleChange_Event();
                break;
            case (int)GAME_SCENE_SERVICE.HORSECHANGE:
                HorseChange_Event();
                break;
        }
    }

    #region 加载场景


    /// <summary>
    /// Sets the login progress to 0.3 before reading. Each load-scene message replaces the shared
    /// node's contents, arrays included.
    /// </summary>
    public void LoadScene_Event()
    {
		GameLoginHandle.rate = 0.3f;
        m_loadSceneNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.LoadScene);
    }

    /// <summary>
    /// A new node per message, so moves received before the consumer runs are all kept, in arrival
    /// order.
    /// </summary>
    public void PlayerMove_Event()
    {
        PlayerMoveNode ptPlayerNode = new PlayerMoveNode();
        ptPlayerNode.Read(m_GameSocket.m_RecvCache);
        m_queuePlayerMove.Enqueue(ptPlayerNode);

        ReceiveTest.LockMsgMethod(ReceiveState.SceneRoleMove);
    }

    public void PlayerEnter_Event()
    {
        PlayerInfoNode playNode = new PlayerInfoNode();
        playNode.Read(m_GameSocket.m_RecvCache);
        m_queuePlayerInfo.Enqueue(playNode);
        ReceiveTest.LockMsgMethod(ReceiveState.SceneCreateRole);
    }

    public void PlayerLeave_Event()
    {
        PlayerLeaveNode playerLeaveNode = new PlayerLeaveNode();
        playerLeaveNode.Read(m_GameSocket.m_RecvCache);
        m_queuePlayerLeave.Enqueue(playerLeaveNode);
        ReceiveTest.LockMsgMethod(ReceiveState.SceneRoleLeave);
    }

    #endregion

    #region 切换场景

    /// <summary>
    /// Overwrites the single switch node, whose scene ID ReturnConversionMap later reads.
    /// </summary>
    public void SwitchScene_Event()
    {
        m_switchSceneNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.SwitchScene);
    }
    #endregion

    #region 怪物出生
    public void MonsterInfo_Event()
    {
        m_monsterInfoNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.MonsterInto);
    }
    #endregion

    #region 怪物离开
    /// <summary>
    /// The new node is stored as the latest removal and also enqueued, so the field and the queue's
    /// last entry are the same object.
    /// </summary>
    public void MonsterRemove_Event()
    {
        m_MonsterLeaveNode = new MonsterLeaveNode();
        m_MonsterLeaveNode.Read(m_GameSocket.m_RecvCache);
        m_MonsterLeaveQueue.Enqueue(m_MonsterLeaveNode);
        ReceiveTest.LockMsgMethod(ReceiveState.MonsterRemove);
    }
    #endregion

    #region 切换场景中收到的玩家信息
    public void LoadingOtherPlay_Event()
    {
        LoadingOtherPlayNode sourceNode = new LoadingOtherPlayNode();
        sourceNode.Read(m_GameSocket.m_RecvCache);
        m_queueLoadOther.Enqueue(sourceNode);
        ReceiveTest.LockMsgMethod(ReceiveState.SceneOtherPlayer);
    }
    #endregion

    #region 大逃杀中  添加箱子
    public void HuntingAddBox_Event()
    {
        UnityEngine.Debug.Log("大逃杀添加箱子");
        HuntingAddBox node = new HuntingAddBox();
        node.Read(m_GameSocket.m_RecvCache);
        m_queueHuntingAddBox.Enqueue(node);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingAddBox);
    }
    #endregion

    #region 大逃杀中  删除箱子
    public void HuntingDeleteBox_Event()
    {
        UnityEngine.Debug.Log("大逃杀删除箱子");
        HuntingDeleteBox node = new HuntingDeleteBox();
        node.Read(m_GameSocket.m_RecvCache);
        m_queueHuntingDeleteBox.Enqueue(node);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingDeleteBox);
    }
    #endregion

    #region 怪物改变状态
    /// <summary>
    /// Same field-and-queue pattern as MonsterRemove_Event.
    /// </summary>
    public void ChangeMonsterState_Event()
    {
        UnityEngine.Debug.LogError("副本战斗   怪物状态改变");
        m_MonsterStateNode = new MonsterStateNode();
        m_MonsterStateNode.Read(m_GameSocket.m_RecvCache);
        m_MonsterStateQueue.Enqueue(m_MonsterStateNode);
        ReceiveTest.LockMsgMethod(ReceiveState.MonsterState);
    }
    #endregion

    #region 玩家坐标改变
    /// <summary>
    /// Locate messages reuse one node, so only the most recent position is kept until it is read.
    /// </summary>
    public void PlayerLocate_Event()
    {
        playerLocateNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.SceneRoleLocate);
    }
    #endregion

    #region 玩家换衣服
    public void PlayerChangeCloth_Event()
    {
        playerChangeClothNode = new PlayerChangeClothNode();
        playerChangeClothNode.Read(m_GameSocket.m_RecvCache);
        playerChangeClothQueue.Enqueue(playerChangeClothNode);
        ReceiveTest.LockMsgMethod(ReceiveState.SceneRoleChangeCloth);
    }
    #endregion

    #region 玩家职业转职
    public void PlayerChangeSchool_Event()
    {
        PlayerSchoolChange schoolNode = new PlayerSchoolChange();
        schoolNode.Read(m_GameSocket.m_RecvCache);
        playerChangeSchoolQueue.Enqueue(schoolNode);
        ReceiveTest.LockMsgMethod(ReceiveState.SceneRoleChangeSchool);
    }
    #endregion

    #region 称号变化
    /// <summary>
    /// Besides storing the node, this copies the title ID into the local role info right away,
    /// before the state is signalled.
    /// </summary>
    public void TitleChange_Event()
    {
        m_titleChangleNode.Read(m_GameSocket.m_RecvCache);
        m_GameSocket.m_roleMessage.m_roleInfoNode.nTitleID = m_titleChangleNode.m_nTitleID;
        ReceiveTest.LockMsgMethod(ReceiveState.TitleChange);
    }
    #endregion

    #region 坐骑更新
    /// <summary>
    /// Same field-and-queue pattern as MonsterRemove_Event.
    /// </summary>
    public void HorseChange_Event()
    {
        m_playerHorseNode = new PlayerHorseNode();
        m_playerHorseNode.Read(m_GameSocket.m_RecvCache);
        playerHorseQueue.Enqueue(m_playerHorseNode);
        ReceiveTest.LockMsgMethod(ReceiveState.HorseChange);
    }
    #endregion

    


}
