/*
 * Decodes the server's world boss, active boss and nian shou sub-messages. OnMessage is given a
 * sub-id and hands it to one handler, which reads that message's payload from
 * m_GameSocket.m_RecvCache. The handler stores the result in one of the state objects built in the
 * constructor, then calls ReceiveTest.LockMsgMethod with a ReceiveState so the code that listens
 * for that state can react. m_GameSocket must be assigned before OnMessage runs, because every
 * handler that reads data goes through it.
 */
using UnityEngine;

public class WorldBossMessage
{
    /// <summary>
    /// Several handlers share this object: the enter and bonus events write buffBuy, the ready
    /// event writes nLeftTime, and ReadInfo and ReadPlayInfo fill in the rest.
    /// </summary>
    public WordBossType wordBossInfo;      //服务器结构体，世界BOOS
    public WorldBossSettle worldBossSettle;//服务器结构体，世界BOOS结算
    public ActiveBossInfo m_activeBossInfo;
    public NianShouInfo m_nianshouInfo;//服务器结构体，年兽
    public NianShouAttack m_nianshouAttack;
    public GameSocket m_GameSocket;
    /// <summary>
    /// Every payload holder is created here, so handlers can call Read on it directly. m_GameSocket
    /// is not set here and must be assigned from outside.
    /// </summary>
    public WorldBossMessage()
    {
        wordBossInfo = new WordBossType();
        worldBossSettle = new WorldBossSettle();
        m_activeBossInfo = new ActiveBossInfo();
        m_nianshouInfo = new NianShouInfo();
        m_nianshouAttack = new NianShouAttack();
    }

    /// <summary>
    /// 处理数据
    /// </summary>
    /// <param name="nSub"></param>
    public void OnMessage(int nSub)
    {
        Debug.Log("WorldBossMessage:" + nSub);
        // Each case compares nSub with a WorldBossSubTitle value cast to int. An unknown id is
        // only logged, and nothing is read from the cache.
        switch (nSub)
        {
            case (int)WorldBossSubTitle.WorldBossInto://进入世界BOOS
                WorldBossInto_Event();
                break;
            case (int)WorldBossSubTitle.WorldBossInfo://世界BOOS排名和BOOS信息
                WorldBossInfo_Event();
                break;
            case (int)WorldBossSubTitle.PlayerWorldBossInfo:
                WorldBossPlayInfo_Event();
                break;
            case (int)WorldBossSubTitle.WorldBossSettle://世界BOOS结算
                WorldBossSettle();
                break;
            case (int)WorldBossSubTitle.WorldBossReady://世界BOSS准备阶段倒计时
                WorldBossReadyEvent();
                break;
            case (int)WorldBossSubTitle.WorldBossBonuses://世界BOSS全属性加成
                WorldBossBonusesEvent();
                break;
            case (int)WorldBossSubTitle.ActiveBossInfo://活动BOSS基础信息，开启列表和库存数量
                ActiveBossInfoEvent();
                break;
            case (int)WorldBossSubTitle.ActiveBossOver://活动BOSS关闭
                ActiveBossOverEvent();
                break;
            case (int)WorldBossSubTitle.NianshouInfo://年兽BOSS信息
                NianshouInfo_Event();
                break;
            case (int)WorldBossSubTitle.NianshouAttack:
                NianshouAttack_Event();
                break;
            case (int)WorldBossSubTitle.NianshouWrath:
                NianshouWrath_Event();
                break;
            case (int)WorldBossSubTitle.NianshouGetBox:
                NianshouGetBox_Event();
                break;
            default:
                Debug.LogError("wrong id:" + nSub);
                break;
        }


    }


    /// <summary>
    /// 进入世界BOSS返回购买次数
    /// </summary>
    private void WorldBossInto_Event()
    {
        Debug.Log("HuaSHanInfo_Event  世界BOSS进入");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }
        // A single byte holds the buy count, so the count ranges from 0 to 255.
        byte bufBuy = m_GameSocket.m_RecvCache.ReadByte();
        Debug.LogWarning("世界BOSS购买次数+" + bufBuy);
        wordBossInfo.buffBuy = bufBuy;
    }

    /// <summary>
    /// 世界BOSS排名和BOSS信息
    /// </summary>
    private void WorldBossInfo_Event()
    {
        Debug.Log("世界BOSS排名和BOSS信息");
        // The cache is read before the state is signalled, so listeners find wordBossInfo already
        // updated.
        wordBossInfo.ReadInfo(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.WORLDBOSSINFO);
    }

    /// <summary>
    /// 获得玩家信息
    /// </summary>
    private void WorldBossPlayInfo_Event()
    {
        Debug.Log("获得玩家信息");
        wordBossInfo.ReadPlayInfo(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.WORLDBOSSPLAYERINFO);
    }
    /// <summary>
    /// 服务器告知客户端世界BOSS结算
    /// </summary>
    private void WorldBossSettle()
    {
        Debug.Log("WorldBossSettle 世界BOSS结算");
        worldBossSettle.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.WORLDBOSSSETTLE);
    }


    /// <summary>
    /// 服务器告知客户端世界BOSS倒计时
    /// </summary>
    private void WorldBossReadyEvent()
    {
        Debug.Log("世界BOSS准备阶段倒计时");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }
        // The remaining time is stored exactly as read, with no unit conversion here.
        int nLeftTime = m_GameSocket.m_RecvCache.ReadInt();
        wordBossInfo.nLeftTime = nLeftTime; //读取时间
        Debug.Log("nLeftTime:" + nLeftTime);
        ReceiveTest.LockMsgMethod(ReceiveState.WORLDBOSSREADY);
    }

    private void WorldBossBonusesEvent()
    {
        Debug.Log("世界BOSS全属性加成");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
            return;
        }
        // Both bytes are read before result is checked, so the cache moves past the whole payload
        // whatever the result. For example, result 2 with bufNum 5 shows the GoldLack tip and
        // leaves buffBuy as it was.
        byte result = m_GameSocket.m_RecvCache.ReadByte();
        byte bufNum = m_GameSocket.m_RecvCache.ReadByte();

        // The tip text is put on the shared m_dailyMessage.tips before TIPS is signalled, so the
        // tip display can read it. A result other than 0, 2 or 3 signals nothing and is only
        // logged.
        if (result == 3)
        {
            m_GameSocket.m_dailyMessage.tips.tipsType = Tips.TipsType.FloatTip;
            m_GameSocket.m_dailyMessage.tips.tipsStr = "活动已结束";
            ReceiveTest.LockMsgMethod(ReceiveState.TIPS);
        }
        if (result == 2) //钻石不足
        {
            m_GameSocket.m_dailyMessage.tips.tipsType = Tips.TipsType.GoldLack;
            m_GameSocket.m_dailyMessage.tips.tipsStr = "钻石不足";
            ReceiveTest.LockMsgMethod(ReceiveState.TIPS);
        }
        // buffBuy is overwritten with the new count only when the result is success.
        if (result == 0) //成功
        {
            wordBossInfo.buffBuy = bufNum;
            ReceiveTest.LockMsgMethod(ReceiveState.WORLDBOSSBUFF);
        }

        Debug.LogWarning("===result" + result);
        Debug.LogWarning("===bufNum" + bufNum);
    }

    private void ActiveBossInfoEvent()
    {
        m_activeBossInfo.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.ACTIVE_BOSS_INFO);
    }
    /// <summary>
    /// This message carries no payload, so nothing is read and only the state is raised.
    /// </summary>
    private void ActiveBossOverEvent()
    {
        ReceiveTest.LockMsgMethod(ReceiveState.ACTIVE_BOSS_OVER);
    }

    /// <summary>
    /// 年兽信息
    /// </summary>
    private void NianshouInfo_Event()
    {
        m_nianshouInfo.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.ACTIVE_BOSS_INFO);
    }
    /// <summary>
    /// 玩家打年兽的结果
    /// </summary>
    private void NianshouAttack_Event()
    {
        m_nianshouAttack.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.NianshouAttack);
    }
    /// <summary>
    /// 年兽开始发怒
    /// </summary>
    private void NianshouWrath_Event()
    {
        // There is no payload to read; listeners respond to the NianshouWrath state alone.
        ReceiveTest.LockMsgMethod(ReceiveState.NianshouWrath);
    }
    private void NianshouGetBox_Event()
    {
        // The result byte is always read, but NianshouGetBox is signalled only when it is 0. Any
        // other value is dropped silently.
        byte b_result = m_GameSocket.m_RecvCache.ReadByte();
        if(0==b_result)
        {
            ReceiveTest.LockMsgMethod(ReceiveState.NianshouGetBox);
        }
    }
}
