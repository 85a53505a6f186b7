/*
 * Drives the guild skill window. Opening builds the panel once and sends a GUILDSKILL_LIST
 * request; the reply fills GuildSkillMessage.m_SkillList, and ReceiveData redraws one row per id.
 * Each row's upgrade button carries that skill's current template id, and GuildSkillUp_Event sends
 * it. The upgrade reply patches the list before the rows are redrawn. Start must run before any
 * other call, because it caches the socket and the row prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using GAMEMESSAGE;

/// <summary>
/// 帮派技能: 技能列表与升级
/// </summary>
public class GuildSkillHandle : MonoBehaviour
{
    private GameSocket m_GameSocket;
    private GameObject m_GuildSkillWindow = null;
    private GameObject m_itemPrefab;

    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
        m_itemPrefab = Resources.Load("Windows/School/GuildSkillItem") as GameObject;
    }

    public void OpenGuildSkillWindow()
    {
        if (m_GuildSkillWindow == null)
        {
            m_GuildSkillWindow = LoadResources.GetResourceObject("Windows/School/GuildSkillPanel", MainScript.GetAnchor.transform);
            m_GuildSkillWindow.transform.localPosition = new Vector3(0, 0, -20);
        }
        // The list request has no body; the sub-id alone identifies it.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GAMEMAINCMD.SKILLMESSAGE, (int)SKILL_MESSAGE.GUILDSKILL_LIST);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void CloseGuildSkillWindow()
    {
        if (m_GuildSkillWindow != null)
        {
            Destroy(m_GuildSkillWindow);
            m_GuildSkillWindow = null;
        }
    }

    //升级技能, index 为技能当前的模板id
    public void GuildSkillUp_Event(int skillId)
    {
        // The body is the single int template id taken from the row's button.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)GAMEMAINCMD.SKILLMESSAGE, (int)SKILL_MESSAGE.GUILDSKILL_UP);
        m_GameSocket.m_SendCache.WriteInt(skillId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    //技能加成的属性说明
    private string GetAttrText(BaseGuildSkillTemplate t)
    {
        // The names and values are parallel arrays matched by position, and only non-zero bonuses
        // are shown. Example: hp 100 and attack 20 give "血量+100 攻击+20 ", with a trailing space.
        string[] names = { "血量", "攻击", "防御", "暴击", "闪避", "命中", "招架", "韧性" };
        int[] values = { t.m_nHpMax, t.m_nAttack, t.m_nDefense, t.m_nCriticalNum, t.m_nDodgeNum, t.m_nHitNum, t.m_nParryNum, t.m_nToughNum };
        string text = string.Empty;
        for (int i = 0; i < names.Length; i++)
        {
            if (values[i] != 0)
            {
                text += names[i] + "+" + values[i] + " ";
            }
        }
        return text;
    }

    private void ShowSkillList()
    {
        if (m_GuildSkillWindow == null)
        {
            return;
        }
        Transform panel = m_GuildSkillWindow.transform.FindChild("SkillPanel");
        // Every earlier row is destroyed before rebuilding, so rows from a previous list don't
        // stay on the panel.
        for (int i = panel.childCount - 1; i >= 0; i--)
        {
            Destroy(panel.GetChild(i).gameObject);
        }
        List<int> list = m_GameSocket.m_GuildSkillMessage.m_SkillList;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject row = Instantiate(m_itemPrefab) as GameObject;
            row.name = "GuildSkill" + i;
            row.transform.parent = panel;
            // Rows are stacked 100 units apart going down, so row 2 sits at y = -200.
            row.transform.localPosition = new Vector3(0, -100 * i, -1);
            row.transform.localScale = Vector3.one;
            // The button is wired before the table lookup, so a row whose id is missing from
            // schoolSkill still has a working button but keeps the prefab's labels.
            UIGameButtonMessage.Set(row.transform.FindChild("UpBtn"), list[i], "GuildSkillUp_Event");
            if (!MainScript.GetDataBase.schoolSkill.ContainsKey(list[i]))
            {
                continue;
            }
            BaseGuildSkillTemplate t = MainScript.GetDataBase.schoolSkill[list[i]];
            row.transform.FindChild("Name").GetComponent<UILabel>().text = t.m_strName;
            row.transform.FindChild("Level").GetComponent<UILabel>().text = t.m_nLevel + "级";
            row.transform.FindChild("Attr").GetComponent<UILabel>().text = GetAttrText(t);
        }
    }

    public void ReceiveData(ReceiveState state)
    {
        switch (state)
        {
            case ReceiveState.GuildSkill:
                ShowSkillList();
                break;
            case ReceiveState.GuildSkillUp:
                // 0 shows success, 1 shows insufficient contribution, and any other value shows
                // the level-cap text.
                byte result = m_GameSocket.m_GuildSkillMessage.m_bUpResult;
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(
                    result == 0 ? "技能升级成功" : (result == 1 ? "门派贡献不足" : "技能已达武技室等级上限"), new Vector3(0, 0, -1));
                // By this point GuildSkillMessage has already swapped the old id for the new one
                // on success, so the redraw shows the new level.
                ShowSkillList();
                break;
        }
    }
}
