/*
 * Turns the anti-addiction sub-commands that AntiAddictionMessage queues on the socket thread into
 * UI work on the main thread: the main-interface button, the info-entry window, the forced return
 * to login and the prompts. Update drains the queue under the same lock the enqueuer takes.
 * ReceiveData then reads the values the message object stored before queuing. The entry window is
 * created once and kept in m_AntiAddictionWindow until it is closed. Its OK handler sends the name
 * and ID, and the result comes back as another ANTIADDICTION_Write sub-command.
 */
using UnityEngine;
using GAMEMESSAGE;

/// <summary>
/// 防沉迷: 主界面按钮的显示, 填写信息窗口, 强制下线与系统提示
/// </summary>
public class AntiAddictionHandle : MonoBehaviour
{
    private GameSocket m_GameSocket;
    private GameObject m_AntiAddictionWindow = null;

    void Start()
    {
        // Update depends on this socket, so MainScript.m_GameSocket must already be set when this
        // component starts.
        m_GameSocket = MainScript.m_GameSocket;
    }

    // 取出消息线程收到的防沉迷子命令
    void Update()
    {
        AntiAddictionMessage msg = m_GameSocket.m_AntiAddictionMessage;
        while (true)
        {
            int nSub;
            // The lock covers only the dequeue, so the UI work in ReceiveData never holds up the
            // socket thread; an empty queue ends this frame's draining.
            lock (msg.m_subQueue)
            {
                if (msg.m_subQueue.Count == 0)
                {
                    return;
                }
                nSub = msg.m_subQueue.Dequeue();
            }
            ReceiveData(nSub);
        }
    }

    private void ReceiveData(int nSub)
    {
        AntiAddictionMessage msg = m_GameSocket.m_AntiAddictionMessage;
        UIGamePromptHandle prompt = MainScript.GetAnchor.GetComponent<UIGamePromptHandle>();
        switch (nSub)
        {
            // Both only refresh the button; for AutoMath, the message object has already set
            // m_bIsWrite to 1.
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_IsWrite:
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_AutoMath:
                ShowButton();
                break;
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_ForcedOffline:
                prompt.ShowPromptWindow(msg.m_strOffline, null, null);
                MainScript.GetInstance.ReturnLoginUI();
                break;
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_Write:
                // On success the message object has already set m_bIsWrite to 1, so ShowButton
                // here hides the button; result 1 means the name was refused, and any other
                // non-zero value means the ID number was refused.
                if (msg.m_bWriteResult == 0)
                {
                    prompt.ShowFloatingTipWindow("防沉迷信息填写成功", new Vector3(0, 0, -1));
                    CloseAntiAddictionWindow();
                    ShowButton();
                }
                else
                {
                    prompt.ShowFloatingTipWindow(msg.m_bWriteResult == 1 ? "姓名不合法" : "身份证号码不合法", new Vector3(0, 0, -1));
                }
                break;
            case (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_Notification:
                prompt.ShowPromptWindow(msg.m_strNotice, null, null);
                break;
        }
    }

    // 未填写信息时显示主界面的防沉迷按钮
    private void ShowButton()
    {
        UIGameMainInterfaceHandle main = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>();
        StartCoroutine(main.AntiAddiction_State(m_GameSocket.m_AntiAddictionMessage.m_bIsWrite == 0));
    }

    //打开填写防沉迷信息窗口
    public void AntiAddictionWriteInfo()
    {
        // Repeated opens reuse the existing window instead of stacking a second one.
        if (m_AntiAddictionWindow == null)
        {
            m_AntiAddictionWindow = LoadResources.GetResourceObject("Windows/AntiAddiction/AntiAddictionPanel", MainScript.GetAnchor.transform);
            m_AntiAddictionWindow.transform.localPosition = new Vector3(0, 0, -10);
            MainScript.SetCurOpenUI(m_AntiAddictionWindow);
        }
    }

    public void CloseAntiAddictionWindow()
    {
        if (m_AntiAddictionWindow != null)
        {
            Destroy(m_AntiAddictionWindow);
            m_AntiAddictionWindow = null;
        }
    }

    //确定填写: 姓名与身份证号
    public void AntiAddictionOk_Event()
    {
        string name = m_AntiAddictionWindow.transform.FindChild("NameInput").GetComponent<UIInput>().text;
        string idCard = m_AntiAddictionWindow.transform.FindChild("IdInput").GetComponent<UIInput>().text;
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(idCard))
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("请填写姓名和身份证号码", new Vector3(0, 0, -1));
            return;
        }
        // Byte counts, not character counts, size the packet. For example, a two-character Chinese
        // name (6 UTF-8 bytes) and an 18-digit ID give 12 + 2 + 6 + 2 + 18 = 40. The strings are
        // then written in the same name-then-ID order.
        short nameLen = (short)System.Text.Encoding.UTF8.GetByteCount(name);
        short idLen = (short)System.Text.Encoding.UTF8.GetByteCount(idCard);
        m_GameSocket.m_SendCache.BeginWrite(12 + 2 + nameLen + 2 + idLen, (int)GAMEMAINCMD.ANTIADDICTION, (int)ANTIADDICTION_MESSAGE.ANTIADDICTION_Write);
        m_GameSocket.m_SendCache.WriteString(name, nameLen);
        m_GameSocket.m_SendCache.WriteString(idCard, idLen);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
}
