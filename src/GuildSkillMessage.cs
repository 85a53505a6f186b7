/*
 * Reads the guild skill replies into m_SkillList and m_bUpResult, then signals GuildSkill or
 * GuildSkillUp so GuildSkillHandle can redraw. The list is replaced on each list reply and patched
 * in place after a successful upgrade.
 */
using UnityEngine;
using System.Collections.Generic;
using GAMEMESSAGE;

//帮派技能消息类 (SKILLMESSAGE 子命令 8 以上)
public class GuildSkillMessage
{
    public GameSocket m_GameSocket;
    public List<int> m_SkillList = new List<int>();  //每个帮派技能当前等级的模板id (schoolSkill表)
    public byte m_bUpResult;        //升级结果 0成功 1贡献不足 2已达建筑等级上限

    public void OnMessage(int nSub)
    {
        Debug.Log("GuildSkillMessage 帮派技能 :" + nSub);
        switch (nSub)
        {
            case (int)SKILL_MESSAGE.GUILDSKILL_LIST:
                GuildSkillList_Event();
                break;
            case (int)SKILL_MESSAGE.GUILDSKILL_UP:
                GuildSkillUp_Event();
                break;
        }
    }

    void GuildSkillList_Event()
    {
        Cache cache = m_GameSocket.m_RecvCache;
        // A short count is followed by that many int template ids; the list is cleared first so it
        // holds only this reply.
        short len = cache.ReadShort();
        m_SkillList.Clear();
        for (int i = 0; i < len; i++)
        {
            m_SkillList.Add(cache.ReadInt());
        }
        ReceiveTest.LockMsgMethod(ReceiveState.GuildSkill);
    }

    //升级返回: 结果, 原技能id, 新技能id
    void GuildSkillUp_Event()
    {
        Cache cache = m_GameSocket.m_RecvCache;
        m_bUpResult = cache.ReadByte();
        int oldId = cache.ReadInt();
        int newId = cache.ReadInt();
        // IndexOf finds the first matching id. Example: old 3001 at index 2 and new 3002 set
        // m_SkillList[2] = 3002. On a failed result or an unknown old id the list is unchanged,
        // but the state is still signalled.
        int index = m_SkillList.IndexOf(oldId);
        if (m_bUpResult == 0 && index >= 0)
        {
            m_SkillList[index] = newId;
        }
        ReceiveTest.LockMsgMethod(ReceiveState.GuildSkillUp);
    }
}
