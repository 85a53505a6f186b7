/*
 * Decodes the server's guild boss and school mechanism war sub-messages. OnMessage reads each
 * payload from the socket's receive cache into public fields and lists, then hands one
 * ReceiveState to ReceiveTest.LockMsgMethod so UI handlers such as GuildbossHandle can read those
 * fields. Each handler method returns the state to signal, and OnMessage signals only when a case
 * produced something other than None, so unknown sub-ids are dropped silently. List messages clear
 * and rebuild their list, SET_MEMBER patches one member in place, and scalar fields keep their
 * last value until a later message overwrites them. The reads must follow each payload's field
 * order exactly, because the cache is consumed sequentially.
 */
using UnityEngine;
using System.Collections.Generic;
using GAMEMESSAGE;

//帮派BOSS与门派机关战消息类
public class GuildBossMessage
{
    /// <summary>
    /// Never assigned in this class, yet OnMessage dereferences it at once, so it must be set
    /// before the first message arrives.
    /// </summary>
    public GameSocket m_GameSocket;

    //帮派BOSS
    public byte m_bBossState;       //0未开启 1进行中 2已结束
    public int m_nBossHp;
    public int m_nBossMaxHp;
    public int m_nBossTime;         //BOSS剩余时间(秒)
    public int m_nPrepareTime;      //准备阶段剩余时间(秒)
    /// <summary>
    /// Rebuilt by the MY sub-message through ReadRank; GuildbossHandle shows entry i as rank i+1.
    /// </summary>
    public List<GuildRankNode> m_DamageList = new List<GuildRankNode>();    //伤害排行
    public int m_nMyDamage;         //个人结算: 总伤害, 排名, 贡献, 银两
    public short m_sMyRank;
    public int m_nRewardContribution;
    public int m_nRewardCoin;

    //机关战
    public List<GuildRankNode> m_DevelopList = new List<GuildRankNode>();   //各门派建设点
    public List<GuildFightNode> m_FightList = new List<GuildFightNode>();    //对战信息
    public List<GuildFightMemberNode> m_MemberList = new List<GuildFightMemberNode>();   //本派对战成员
    public List<GuildRankNode> m_ResList = new List<GuildRankNode>();       //各门派资源
    /// <summary>
    /// Written by SET_MEMBER, ATTACK_FLAG and COLLECT_WEAPON replies alike, so it holds whichever
    /// of those arrived last.
    /// </summary>
    public byte m_bResult;          //最近一次请求的结果 0成功
    public int m_nCountDown;        //机关战倒计时(秒)
    /// <summary>
    /// Overwritten by ENTER_FLAG, LEAVE_FLAG, FLAG_DOWN and ATTACK_FLAG.
    /// </summary>
    public int m_nFlagId;           //最近一次消息中的旗子
    /// <summary>
    /// Only ENTER_FLAG and FLAG_DOWN carry a school, so after LEAVE_FLAG this still holds the
    /// school from an earlier message.
    /// </summary>
    public string m_strFlagSchool;  //旗子所属门派
    public int m_nFlagHp;
    public int m_nFlagMaxHp;
    public int m_nCollectNpc;       //采集的兵器
    public short m_sWeaponNum;      //个人信息: 兵器数, 击杀数, 是否阵亡, 复活时间
    public short m_sKillNum;
    public byte m_bDead;
    public int m_nReliveTime;
    public string m_strWinSchool;   //机关战胜利的门派

    public void OnMessage(int nSub)
    {
        Debug.Log("GuildBossMessage 帮派BOSS :" + nSub);
        Cache cache = m_GameSocket.m_RecvCache;
        // None stands for an unhandled sub-id; a case that leaves it unchanged sends no
        // notification.
        ReceiveState state = ReceiveState.None;
        switch (nSub)
        {
            case (int)GUILDBOSSMESSAGE.OPEN: state = Open_Event(cache); break;
            // The PREPARE payload is a single int of seconds, stored before the state is
            // signalled.
            case (int)GUILDBOSSMESSAGE.PREPARE: m_nPrepareTime = cache.ReadInt(); state = ReceiveState.GuildBossPrepare; break;
            case (int)GUILDBOSSMESSAGE.BOSSMESSAGE: state = BossHp_Event(cache); break;
            // MY uses the same name/value list layout as development points and resources, so it
            // shares ReadRank.
            case (int)GUILDBOSSMESSAGE.MY: ReadRank(cache, m_DamageList); state = ReceiveState.GuildBossMy; break;
            case (int)GUILDBOSSMESSAGE.ACCOUNT: state = Account_Event(cache); break;
            case (int)GUILDBOSSMESSAGE.DEVELOP_INFO: ReadRank(cache, m_DevelopList); state = ReceiveState.GuildDevelopInfo; break;
            case (int)GUILDBOSSMESSAGE.FIGHT_INFO: state = FightInfo_Event(cache); break;
            case (int)GUILDBOSSMESSAGE.SHOW_MEMBER: state = ShowMember_Event(cache); break;
            case (int)GUILDBOSSMESSAGE.SET_MEMBER: state = SetMember_Event(cache); break;
            case (int)GUILDBOSSMESSAGE.COUNT_DOWN: m_nCountDown = cache.ReadInt(); state = ReceiveState.GuildCountDown; break;
            case (int)GUILDBOSSMESSAGE.ENTER_FLAG: state = Flag_Event(cache, true, ReceiveState.GuildEnterFlag); break;
            case (int)GUILDBOSSMESSAGE.LEAVE_FLAG: state = Flag_Event(cache, false, ReceiveState.GuildLeaveFlag); break;
            case (int)GUILDBOSSMESSAGE.ATTACK_FLAG: state = AttackFlag_Event(cache); break;
            case (int)GUILDBOSSMESSAGE.COLLECT_WEAPON: state = Collect_Event(cache); break;
            case (int)GUILDBOSSMESSAGE.RES_INFO: ReadRank(cache, m_ResList); state = ReceiveState.GuildResInfo; break;
            case (int)GUILDBOSSMESSAGE.PERSONAL_INFO: state = Personal_Event(cache); break;
            case (int)GUILDBOSSMESSAGE.SCHOOL_FIGHT_END: m_strWinSchool = cache.ReadString(); state = ReceiveState.GuildSchoolFightEnd; break;
            case (int)GUILDBOSSMESSAGE.FLAG_DOWN: state = Flag_Event(cache, true, ReceiveState.GuildFlagDown); break;
        }
        if (state != ReceiveState.None)
        {
            ReceiveTest.LockMsgMethod(state);
        }
    }

    /// <summary>
    /// Payload: byte state, int hp, int max hp, int seconds left. GuildbossHandle indexes a
    /// three-entry text array with the state byte.
    /// </summary>
    ReceiveState Open_Event(Cache cache)
    {
        m_bBossState = cache.ReadByte();
        m_nBossHp = cache.ReadInt();
        m_nBossMaxHp = cache.ReadInt();
        m_nBossTime = cache.ReadInt();
        return ReceiveState.GuildBossOpen;
    }

    ReceiveState BossHp_Event(Cache cache)
    {
        m_nBossHp = cache.ReadInt();
        m_nBossMaxHp = cache.ReadInt();
        return ReceiveState.GuildBossMessage;
    }

    ReceiveState Account_Event(Cache cache)
    {
        m_nMyDamage = cache.ReadInt();
        m_sMyRank = cache.ReadShort();
        m_nRewardContribution = cache.ReadInt();
        m_nRewardCoin = cache.ReadInt();
        return ReceiveState.GuildBossAccount;
    }

    //名字与数值的列表: 伤害排行, 建设点, 资源
    void ReadRank(Cache cache, List<GuildRankNode> list)
    {
        // A short count prefixes the entries; zero or a negative count leaves the list empty after
        // Clear.
        short len = cache.ReadShort();
        // Clearing first makes the list mirror only this message rather than accumulating across
        // messages.
        list.Clear();
        for (int i = 0; i < len; i++)
        {
            GuildRankNode node = new GuildRankNode();
            node.name = cache.ReadString();
            node.value = cache.ReadInt();
            list.Add(node);
        }
    }

    ReceiveState FightInfo_Event(Cache cache)
    {
        // Each entry is the attacking school, the defending school and a byte state, read in that
        // order.
        short len = cache.ReadShort();
        m_FightList.Clear();
        for (int i = 0; i < len; i++)
        {
            GuildFightNode node = new GuildFightNode();
            node.attackSchool = cache.ReadString();
            node.defendSchool = cache.ReadString();
            node.state = cache.ReadByte();
            m_FightList.Add(node);
        }
        return ReceiveState.GuildFightInfo;
    }

    ReceiveState ShowMember_Event(Cache cache)
    {
        short len = cache.ReadShort();
        m_MemberList.Clear();
        for (int i = 0; i < len; i++)
        {
            GuildFightMemberNode node = new GuildFightMemberNode();
            node.playerId = cache.ReadInt();
            node.name = cache.ReadString();
            node.lv = cache.ReadShort();
            node.state = cache.ReadByte();
            m_MemberList.Add(node);
        }
        return ReceiveState.GuildShowMember;
    }

    //选择对战成员: 结果, 玩家id, 1选中 0取消
    ReceiveState SetMember_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        int playerId = cache.ReadInt();
        byte select = cache.ReadByte();
        // Looks the player up in the list from the last SHOW_MEMBER. Example: result 0, player
        // 1001, select 1 sets that member's state to 1 (已选). An id not in the list changes
        // nothing.
        GuildFightMemberNode node = m_MemberList.Find(item => item.playerId == playerId);
        // On a non-zero result the member keeps its old state, but m_bResult still carries the
        // failure for the UI.
        if (m_bResult == 0 && node != null)
        {
            node.state = select;
        }
        return ReceiveState.GuildSetMember;
    }

    //进入/离开旗子范围, 旗子倒下: 旗子id (进入与倒下还有所属门派)
    ReceiveState Flag_Event(Cache cache, bool withSchool, ReceiveState state)
    {
        m_nFlagId = cache.ReadInt();
        if (withSchool)
        {
            // LEAVE_FLAG passes false, so only the id is read and the previous school string
            // stays.
            m_strFlagSchool = cache.ReadString();
        }
        return state;
    }

    ReceiveState AttackFlag_Event(Cache cache)
    {
        // Payload: byte result, int flag id, int current hp, int max hp.
        m_bResult = cache.ReadByte();
        m_nFlagId = cache.ReadInt();
        m_nFlagHp = cache.ReadInt();
        m_nFlagMaxHp = cache.ReadInt();
        return ReceiveState.GuildAttackFlag;
    }

    ReceiveState Collect_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        m_nCollectNpc = cache.ReadInt();
        return ReceiveState.GuildCollectWeapon;
    }

    ReceiveState Personal_Event(Cache cache)
    {
        m_sWeaponNum = cache.ReadShort();
        m_sKillNum = cache.ReadShort();
        m_bDead = cache.ReadByte();
        m_nReliveTime = cache.ReadInt();
        return ReceiveState.GuildPersonalInfo;
    }
}

/// <summary>
/// A name and an int value, used for the damage ranking, the development points and the resources
/// alike.
/// </summary>
public class GuildRankNode
{
    public string name;
    public int value;
}

public class GuildFightNode
{
    public string attackSchool;
    public string defendSchool;
    public byte state;      //0未开始 1对战中 2进攻方胜 3防守方胜
}

public class GuildFightMemberNode
{
    public int playerId;
    public string name;
    public short lv;
    public byte state;      //0未选 1已选 2战斗中 3阵亡
}
