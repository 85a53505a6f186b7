/*
 * Runs the worship page. Opening sends WORSHIP_OPEN, starting sends WORSHIP_START unless today's
 * count has reached the limit, and claiming sends WORSHIP_GET. The replies arrive through
 * GuildWorshipMessage, whose nodes ReceiveData reads to update the count label, mark the chosen
 * reward and show or hide the claim button. ReceiveData ignores every reply while the window is
 * closed.
 */
using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 门派祭拜: 打开祭拜页面, 开始祭拜(服务器选出奖励), 领取奖励
/// </summary>
public class GuildWorshipHandle : MonoBehaviour
{
    private GameSocket m_GameSocket;
    private GameObject m_WorshipWindow = null;

    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
    }

    public void OpenGuildWorshipWindow()
    {
        if (m_WorshipWindow == null)
        {
            m_WorshipWindow = LoadResources.GetResourceObject("Windows/School/WorshipPanel", MainScript.GetAnchor.transform);
            m_WorshipWindow.transform.localPosition = new Vector3(0, 0, -20);
        }
        SendWorship(SCHOOL_MSG.WORSHIP_OPEN);
    }

    public void CloseGuildWorshipWindow()
    {
        if (m_WorshipWindow != null)
        {
            Destroy(m_WorshipWindow);
            m_WorshipWindow = null;
        }
    }

    public void WorshipStart_Event()
    {
        WorshipOpenNode node = m_GameSocket.m_GuildWorshipMessage.m_WorshipOpenNode;
        // This is checked locally against the last WORSHIP_OPEN counts plus the local increments
        // from successful claims, so no request is sent once count reaches limitCount.
        if (node.count >= node.limitCount)
        {
            ShowTip("今日祭拜次数已用完");
            return;
        }
        SendWorship(SCHOOL_MSG.WORSHIP_START);
    }

    public void WorshipGet_Event()
    {
        SendWorship(SCHOOL_MSG.WORSHIP_GET);
    }

    private void SendWorship(SCHOOL_MSG sub)
    {
        // All three requests have empty bodies; only the sub-id tells them apart.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GAMEMAINCMD.SCHOOLMESSAGE, (int)sub);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    private void ShowTip(string str)
    {
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(str, new Vector3(0, 0, -1));
    }

    //今日祭拜次数
    private void UpdateCount()
    {
        WorshipOpenNode node = m_GameSocket.m_GuildWorshipMessage.m_WorshipOpenNode;
        // Shown as used over limit, e.g. "2/3".
        m_WorshipWindow.transform.FindChild("Count").GetComponent<UILabel>().text = node.count + "/" + node.limitCount;
    }

    //标出服务器选中的奖励, 显示领取按钮
    private void ShowSelectReward(int id)
    {
        Transform panel = m_WorshipWindow.transform.FindChild("RewardPanel");
        // Reward children are expected to be named "Reward" plus the id. Only the matching child
        // shows Select and every other one is hidden, which also clears an earlier highlight.
        // Example: id 4 marks only Reward4.
        for (int i = 0; i < panel.childCount; i++)
        {
            Transform child = panel.GetChild(i);
            child.FindChild("Select").gameObject.SetActive(child.name == "Reward" + id);
        }
        m_WorshipWindow.transform.FindChild("GetBtn").gameObject.SetActive(true);
    }

    public void ReceiveData(ReceiveState state)
    {
        if (m_WorshipWindow == null)
        {
            return;
        }
        GuildWorshipMessage msg = m_GameSocket.m_GuildWorshipMessage;
        switch (state)
        {
            case ReceiveState.WorshipOpen:
                UpdateCount();
                // The claim button stays hidden after opening until a start reply picks a reward.
                m_WorshipWindow.transform.FindChild("GetBtn").gameObject.SetActive(false);
                break;
            case ReceiveState.WorshipStart:
                // id 0: 不能祭拜
                if (msg.m_WorshipStartNode.id > 0)
                {
                    ShowSelectReward(msg.m_WorshipStartNode.id);
                }
                else
                {
                    ShowTip("现在不能祭拜");
                }
                break;
            case ReceiveState.WorshipGet:
                // GuildWorshipMessage has already raised the count on success, so the UpdateCount
                // below shows the new total.
                ShowTip(msg.m_WorshipGetNode.result == 0 ? "获得祭拜奖励" : "领取失败");
                m_WorshipWindow.transform.FindChild("GetBtn").gameObject.SetActive(false);
                UpdateCount();
                break;
        }
    }
}
