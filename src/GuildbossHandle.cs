/*
 * Shows the guild boss. The window requests OPEN, entering sends PREPARE, and ReceiveData reacts
 * to GuildBossMessage states. The prepare reply closes the window and starts a countdown on a HUD
 * built under the main interface window; HP updates and damage ranks then go to that HUD. The
 * account reply removes the HUD and shows a prompt with personal results. The window and HUD are
 * created on demand, and StopAllCoroutines runs before each countdown so only one timer runs on
 * this component.
 */
using UnityEngine;
using System.Collections;
using GAMEMESSAGE;

/// <summary>
/// 帮派BOSS: 打开页面, 进入准备, BOSS血量, 伤害排行与个人结算
/// </summary>
public class GuildbossHandle : MonoBehaviour
{
    private GameSocket m_GameSocket;
    private GameObject m_GuildBossWindow = null;    //帮派BOSS页面
    private GameObject m_GuildBossHud = null;       //门派驻地中的BOSS信息

    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
    }

    //是否在门派驻地
    public bool isInGuild()
    {
        // Compares the role's current scene id with the SECNCELESSION constant.
        return m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID == (int)SceneLESSONNode.SECNCELESSION;
    }

    public void OpenGuildBossWindow()
    {
        if (m_GuildBossWindow == null)
        {
            m_GuildBossWindow = LoadResources.GetResourceObject("Windows/School/GuildBossPanel", MainScript.GetAnchor.transform);
            m_GuildBossWindow.transform.localPosition = new Vector3(0, 0, -20);
        }
        SendGuildBoss(GUILDBOSSMESSAGE.OPEN);
    }

    public void CloseGuildBossWindow()
    {
        if (m_GuildBossWindow != null)
        {
            Destroy(m_GuildBossWindow);
            m_GuildBossWindow = null;
        }
    }

    //进入BOSS等待状态
    public void GuildBossEnter_Event()
    {
        SendGuildBoss(GUILDBOSSMESSAGE.PREPARE);
    }

    private void SendGuildBoss(GUILDBOSSMESSAGE sub)
    {
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GAMEMAINCMD.GUILDBOSSMESSAGE, (int)sub);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    private GameObject GetHud()
    {
        GameObject main = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow;
        // The HUD is built lazily and only while the main window exists; otherwise null is
        // returned and callers skip their update.
        if (m_GuildBossHud == null && main != null)
        {
            m_GuildBossHud = LoadResources.GetResourceObject("Windows/School/GuildBossHud", main.transform);
        }
        return m_GuildBossHud;
    }

    private void UpdateBossHp(GameObject root)
    {
        GuildBossMessage msg = m_GameSocket.m_GuildBossMessage;
        SchoolMainPanelHandle.SetLabel(root.transform, "Hp", msg.m_nBossHp + "/" + msg.m_nBossMaxHp);
        // A max hp of zero gives an empty bar instead of dividing by zero. Example: 3000/12000
        // fills 0.25.
        root.transform.FindChild("HpBar").GetComponent<UIFilledSprite>().fillAmount = msg.m_nBossMaxHp > 0 ? (float)msg.m_nBossHp / msg.m_nBossMaxHp : 0;
    }

    public void ReceiveData(ReceiveState state)
    {
        GuildBossMessage msg = m_GameSocket.m_GuildBossMessage;
        GameObject hud;
        switch (state)
        {
            case ReceiveState.GuildBossOpen:
                if (m_GuildBossWindow == null)
                {
                    break;
                }
                string[] stateText = { "未开启", "进行中", "已结束" };
                // A state byte above 2 shows empty text instead of indexing past the three-entry
                // array.
                SchoolMainPanelHandle.SetLabel(m_GuildBossWindow.transform, "State", msg.m_bBossState < 3 ? stateText[msg.m_bBossState] : string.Empty);
                UpdateBossHp(m_GuildBossWindow);
                // This stops every coroutine this component started, including a HUD countdown,
                // before the window's timer begins.
                StopAllCoroutines();
                StartCoroutine(SchoolMainPanelHandle.CountDown(m_GuildBossWindow.transform.FindChild("Time").GetComponent<UILabel>(), msg.m_nBossTime));
                break;
            case ReceiveState.GuildBossPrepare:
                // Entering the prepare phase closes the window; from here on the HUD shows the
                // boss.
                CloseGuildBossWindow();
                hud = GetHud();
                if (hud != null)
                {
                    StopAllCoroutines();
                    StartCoroutine(SchoolMainPanelHandle.CountDown(hud.transform.FindChild("Time").GetComponent<UILabel>(), msg.m_nPrepareTime));
                }
                break;
            case ReceiveState.GuildBossMessage:
                hud = GetHud();
                if (hud != null)
                {
                    UpdateBossHp(hud);
                }
                break;
            case ReceiveState.GuildBossMy:
                hud = GetHud();
                // The null check sits in the loop condition so a missing HUD skips the loop. Entry
                // i fills the label RankPanel/Rank i as "(i+1).name value", e.g. "1.name 5000".
                for (int i = 0; hud != null && i < msg.m_DamageList.Count; i++)
                {
                    SchoolMainPanelHandle.SetLabel(hud.transform, "RankPanel/Rank" + i, (i + 1) + "." + msg.m_DamageList[i].name + " " + msg.m_DamageList[i].value);
                }
                break;
            case ReceiveState.GuildBossAccount:
                // Removing the HUD here means the next GetHud call builds a fresh one.
                if (m_GuildBossHud != null)
                {
                    Destroy(m_GuildBossHud);
                    m_GuildBossHud = null;
                }
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("造成伤害：" + msg.m_nMyDamage + "  排名：" + msg.m_sMyRank
                    + "\n获得门派贡献：" + msg.m_nRewardContribution + "  银两：" + msg.m_nRewardCoin, null, null);
                break;
        }
    }
}
