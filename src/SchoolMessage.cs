using UnityEngine;
using System.Collections.Generic;
using GAMEMESSAGE;

//门派消息类 (祭拜 26-28 由 GuildWorshipMessage 处理)
public class SchoolMessage
{
    public GameSocket m_GameSocket;

    public List<SchoolListNode> m_SchoolList = new List<SchoolListNode>();        //门派列表
    public MySchoolInfo m_MySchoolInfo = new MySchoolInfo();                      //我的门派信息
    public List<SchoolMemberNode> m_MemberList = new List<SchoolMemberNode>();    //门派成员
    public List<SchoolMemberNode> m_ApplyList = new List<SchoolMemberNode>();     //申请列表
    public List<SchoolPositionNode> m_PositionList = new List<SchoolPositionNode>(); //职位列表
    public short m_sPositionId;                                                   //职位成员列表的职位
    public List<SchoolMemberNode> m_PositionMemberList = new List<SchoolMemberNode>();
    public GuildRenameNode m_GuildRenameNode = new GuildRenameNode();
    public byte m_bResult;          //最近一次操作的结果 0成功
    public int m_nTargetId;         //最近一次操作的门派id或玩家id

    /// <summary>
    /// Each handler reads fields in the exact order the server sends them and then posts a
    /// ReceiveState. m_bResult and m_nTargetId are overwritten by every reply that carries them.
    /// </summary>
    public void OnMessage(int nSub)
    {
        Debug.Log("SchoolMessage 门派 :" + nSub);
        Cache cache = m_GameSocket.m_RecvCache;
        switch (nSub)
        {
            case (int)SCHOOL_MSG.LOOK_SCHOOL_LIST: SchoolList_Event(cache); break;
            case (int)SCHOOL_MSG.APPLY_INTO_SCHOOL: ApplyState_Event(cache, 1, ReceiveState.SchoolApplyIn); break;
            case (int)SCHOOL_MSG.CANCEL_APPLY_SCHOOL: ApplyState_Event(cache, 0, ReceiveState.SchoolApplyInCancel); break;
            case (int)SCHOOL_MSG.CREATE_NEW_SCHOOL: Result_Event(cache, ReceiveState.CreateSchool); break;
            case (int)SCHOOL_MSG.QUEST_SCHOOL_INFO: SchoolInfo_Event(cache); break;
            case (int)SCHOOL_MSG.QUEST_SCHOOL_MEMBER: ReadMembers(cache, m_MemberList, true, ReceiveState.questSchoolMenberList); break;
            case (int)SCHOOL_MSG.LOOK_APPLY_LIST: ReadMembers(cache, m_ApplyList, false, ReceiveState.SchoolApplyList); break;
            case (int)SCHOOL_MSG.OK_APPLY: RemovePlayer_Event(cache, m_ApplyList, ReceiveState.SchoolOkApply); break;
            case (int)SCHOOL_MSG.REFUSE_APPLY: RemovePlayer_Event(cache, m_ApplyList, ReceiveState.SchoolRefuseApply); break;
            case (int)SCHOOL_MSG.EXIT_SCHOOL: ExitSchool_Event(cache); break;
            case (int)SCHOOL_MSG.KICK_OUT: RemovePlayer_Event(cache, m_MemberList, ReceiveState.KickOutSchool); break;
            // Join and kick notices carry no payload.
            case (int)SCHOOL_MSG.SUCEED_INTO_SCHOOL: ReceiveTest.LockMsgMethod(ReceiveState.SucceedIntoSchool); break;
            case (int)SCHOOL_MSG.BE_KICK_OUT_SCHOOL: BeKickOut_Event(); break;
            case (int)SCHOOL_MSG.LOOK_POSITIONS: Positions_Event(cache); break;
            case (int)SCHOOL_MSG.POSITION_MEMBER_LIST: PositionMember_Event(cache); break;
            case (int)SCHOOL_MSG.SET_POSITION: SetPosition_Event(cache); break;
            case (int)SCHOOL_MSG.CHANGE_POSITION_NAME: PositionName_Event(cache); break;
            case (int)SCHOOL_MSG.CHANGE_SCHOOL_NOTICE: Notice_Event(cache); break;
            case (int)SCHOOL_MSG.DONATE_MOMEY: Donate_Event(cache); break;
            case (int)SCHOOL_MSG.UPGRADE_BUILDING: Upgrade_Event(cache); break;
            case (int)SCHOOL_MSG.CLEAR_BUILDING_CD: ClearCD_Event(cache); break;
            case (int)SCHOOL_MSG.SCHOOL_SHOP_BUG: ShopBuy_Event(cache); break;
            case (int)SCHOOL_MSG.ACCUSE_MASTER: Result_Event(cache, ReceiveState.questSchoolPosition); break;
            case (int)SCHOOL_MSG.CHANGE_SHOW_SCHOOL: ShowSchool_Event(cache); break;
            case (int)SCHOOL_MSG.GUILD_RENAME: m_GuildRenameNode.Read(cache); ReceiveTest.LockMsgMethod(ReceiveState.GuildRename); break;
        }
    }

    void SchoolList_Event(Cache cache)
    {
        // A short count comes first. The list is cleared before reading, so each reply replaces
        // it. A count of 0 or less leaves it empty.
        short len = cache.ReadShort();
        m_SchoolList.Clear();
        for (int i = 0; i < len; i++)
        {
            SchoolListNode node = new SchoolListNode();
            node.Read(cache);
            m_SchoolList.Add(node);
        }
        ReceiveTest.LockMsgMethod(ReceiveState.SchoolList);
    }

    //申请/取消申请: 结果, 门派id
    void ApplyState_Event(Cache cache, byte apply, ReceiveState state)
    {
        m_bResult = cache.ReadByte();
        m_nTargetId = cache.ReadInt();
        // Looks up the id from the reply. If the list was reloaded in between and the school is
        // gone, nothing changes.
        SchoolListNode node = m_SchoolList.Find(item => item.schoolId == m_nTargetId);
        if (m_bResult == 0 && node != null)
        {
            node.bApply = apply;
        }
        ReceiveTest.LockMsgMethod(state);
    }

    void Result_Event(Cache cache, ReceiveState state)
    {
        m_bResult = cache.ReadByte();
        ReceiveTest.LockMsgMethod(state);
    }

    void SchoolInfo_Event(Cache cache)
    {
        m_MySchoolInfo.Read(cache);
        // 角色信息里的门派字段随之更新
        RoleInfoNode role = m_GameSocket.m_roleMessage.m_roleInfoNode;
        // Mirrored into the role so OpenSchoolMainWindow picks the main window from SchoolId.
        role.SchoolId = m_MySchoolInfo.schoolId;
        role.schoolName = m_MySchoolInfo.schoolName;
        role.schoolLv = m_MySchoolInfo.schoolLv;
        role.schoolPosition = m_MySchoolInfo.myPosition;
        ReceiveTest.LockMsgMethod(ReceiveState.questSchoolInfo);
    }

    void ReadMembers(Cache cache, List<SchoolMemberNode> list, bool full, ReceiveState state)
    {
        short len = cache.ReadShort();
        list.Clear();
        for (int i = 0; i < len; i++)
        {
            SchoolMemberNode node = new SchoolMemberNode();
            // The flag must match the sub-command's payload. A wrong flag misreads every following
            // byte.
            node.Read(cache, full);
            list.Add(node);
        }
        ReceiveTest.LockMsgMethod(state);
    }

    //通过/拒绝申请, 踢人: 结果, 玩家id
    void RemovePlayer_Event(Cache cache, List<SchoolMemberNode> list, ReceiveState state)
    {
        m_bResult = cache.ReadByte();
        m_nTargetId = cache.ReadInt();
        if (m_bResult == 0)
        {
            // Removes every entry with that id, so duplicates go too.
            list.RemoveAll(item => item.playerId == m_nTargetId);
        }
        ReceiveTest.LockMsgMethod(state);
    }

    void LeaveSchool()
    {
        // A fresh object resets strings to empty and the building list to none. Position lists are
        // left as they were.
        m_MySchoolInfo = new MySchoolInfo();
        m_MemberList.Clear();
        m_ApplyList.Clear();
        RoleInfoNode role = m_GameSocket.m_roleMessage.m_roleInfoNode;
        role.SchoolId = 0;
        role.schoolName = string.Empty;
        role.schoolLv = 0;
        role.schoolPosition = 0;
    }

    void ExitSchool_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        if (m_bResult == 0)
        {
            LeaveSchool();
        }
        ReceiveTest.LockMsgMethod(ReceiveState.EixtSchool);
    }

    void BeKickOut_Event()
    {
        LeaveSchool();
        ReceiveTest.LockMsgMethod(ReceiveState.BeKickOutSchool);
    }

    void Positions_Event(Cache cache)
    {
        short len = cache.ReadShort();
        m_PositionList.Clear();
        for (int i = 0; i < len; i++)
        {
            SchoolPositionNode node = new SchoolPositionNode();
            node.Read(cache);
            m_PositionList.Add(node);
        }
        ReceiveTest.LockMsgMethod(ReceiveState.SchoolLookPosition);
    }

    void PositionMember_Event(Cache cache)
    {
        // The position id comes before the member list, and those members have no full fields.
        m_sPositionId = cache.ReadShort();
        ReadMembers(cache, m_PositionMemberList, false, ReceiveState.PositionMemberList);
    }

    //任命: 结果, 玩家id, 职位
    void SetPosition_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        m_nTargetId = cache.ReadInt();
        // Read even on failure to consume the payload. Only m_MemberList is updated, and only when
        // the player is in it.
        short position = cache.ReadShort();
        SchoolMemberNode node = m_MemberList.Find(item => item.playerId == m_nTargetId);
        if (m_bResult == 0 && node != null)
        {
            node.position = position;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.SchoolSetPosition);
    }

    //改头衔: 结果, 职位, 新头衔
    void PositionName_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        short id = cache.ReadShort();
        string name = cache.ReadString();
        SchoolPositionNode node = m_PositionList.Find(item => item.id == id);
        if (m_bResult == 0 && node != null)
        {
            node.name = name;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.ChangePositionName);
    }

    void Notice_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        string notice = cache.ReadString();
        if (m_bResult == 0)
        {
            m_MySchoolInfo.notice = notice;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.ChangePositionNotice);
    }

    //捐赠: 结果, 门派资金, 我的贡献
    void Donate_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        // Funds and contribution are overwritten whatever the result.
        m_MySchoolInfo.schoolMoney = cache.ReadInt();
        m_MySchoolInfo.myContribution = cache.ReadInt();
        ReceiveTest.LockMsgMethod(ReceiveState.DonateMoney);
    }

    //升级建筑: 结果, 建筑序号, 新等级, 门派资金, 冷却时间
    void Upgrade_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        byte index = cache.ReadByte();
        short lv = cache.ReadShort();
        m_MySchoolInfo.schoolMoney = cache.ReadInt();
        // The cooldown is overwritten even on failure. The level is stored only for a successful
        // reply with an index in range.
        m_MySchoolInfo.cdTime = cache.ReadInt();
        if (m_bResult == 0 && index < m_MySchoolInfo.buildingLvList.Count)
        {
            m_MySchoolInfo.buildingLvList[index] = lv;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.UpgradeSchool);
    }

    void ClearCD_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        // The cooldown is overwritten whatever the result.
        m_MySchoolInfo.cdTime = cache.ReadInt();
        ReceiveTest.LockMsgMethod(ReceiveState.questClearSchoolCD);
    }

    void ShopBuy_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        m_MySchoolInfo.myContribution = cache.ReadInt();
        ReceiveTest.LockMsgMethod(ReceiveState.SchoolShopBuy);
    }

    void ShowSchool_Event(Cache cache)
    {
        m_bResult = cache.ReadByte();
        byte show = cache.ReadByte();
        if (m_bResult == 0)
        {
            m_GameSocket.m_roleMessage.m_roleInfoNode.isShowSchool = show;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.ShowSchool);
    }
}

public class SchoolListNode
{
    public int schoolId;
    public string name;
    public short lv;
    public string masterName;   //掌门
    public short memberNum;
    public byte bApply;         //0未申请 1已申请

    public void Read(Cache cache)
    {
        schoolId = cache.ReadInt();
        name = cache.ReadString();
        lv = cache.ReadShort();
        masterName = cache.ReadString();
        memberNum = cache.ReadShort();
        bApply = cache.ReadByte();
    }
}

//我的门派信息
public class MySchoolInfo
{
    public int schoolId;
    public string schoolName = string.Empty;
    public short schoolLv;
    public string masterName = string.Empty;
    public short memberNum;
    public int schoolMoney;         //门派资金
    public int myContribution;      //我的贡献
    public short myPosition;        //我的职位 1掌门
    public string notice = string.Empty;
    public List<int> buildingLvList = new List<int>();  //建筑等级, 序号i为建筑id i+1
    public int cdTime;              //建筑升级冷却(秒)

    public void Read(Cache cache)
    {
        schoolId = cache.ReadInt();
        schoolName = cache.ReadString();
        schoolLv = cache.ReadShort();
        masterName = cache.ReadString();
        memberNum = cache.ReadShort();
        schoolMoney = cache.ReadInt();
        myContribution = cache.ReadInt();
        myPosition = cache.ReadShort();
        notice = cache.ReadString();
        // The building count is a single byte (0 to 255), unlike the short counts of the other
        // lists. Each level is read as short and stored as int.
        byte len = cache.ReadByte();
        buildingLvList = new List<int>();
        for (int i = 0; i < len; i++)
        {
            buildingLvList.Add(cache.ReadShort());
        }
        cdTime = cache.ReadInt();
    }
}

public class SchoolMemberNode
{
    public int playerId;
    public string name;
    public short lv;
    public short job;
    public short position;      //成员列表才有
    public int contribution;
    public byte online;         //0离线 1在线

    public void Read(Cache cache, bool full)
    {
        playerId = cache.ReadInt();
        name = cache.ReadString();
        lv = cache.ReadShort();
        job = cache.ReadShort();
        // Only the full member list carries these fields. Apply and position member lists leave
        // them at 0.
        if (full)
        {
            position = cache.ReadShort();
            contribution = cache.ReadInt();
            online = cache.ReadByte();
        }
    }
}

public class SchoolPositionNode
{
    public short id;
    public string name;
    public short num;       //已任命人数
    public short maxNum;    //最多人数

    public void Read(Cache cache)
    {
        id = cache.ReadShort();
        name = cache.ReadString();
        num = cache.ReadShort();
        maxNum = cache.ReadShort();
    }
}

//帮派改名返回
public class GuildRenameNode
{
    public short sResult;   //0成功 1重名 2名字非法 3没有改名卡 4不是掌门

    public void Read(Cache cache)
    {
        sResult = cache.ReadShort();
    }
}
