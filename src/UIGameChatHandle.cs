/*
 * Runs the in-game chat panel: it opens and closes the panel, switches between the world and
 * school channels, sends typed text to the server and draws the cached chat history.
 * OpenChatWindow loads the panel and then calls ResetInputBtn and ChatUIShow, and channel switches
 * repeat those two calls. Chat_Send_Event sends the text and starts a per-channel cooldown
 * coroutine. That coroutine ticks once a second through the shared countdown fields and redraws
 * the send button through EnableInputBtn. FastJoinTeam_Event guards team-join requests with a
 * one-second throttle that Update advances.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Collections;

public class UIGameChatHandle : MonoBehaviour
{
    /// <summary>
    /// Cooldown start value in coroutine ticks. The coroutines decrement before their first wait,
    /// so the button is locked for about five one-second waits, counting down from 5.
    /// </summary>
    private const int CHAT_LIMIT_TIME = 6;
    public GameSocket m_GameSocket;
    GameObject m_chatWindow;
    GameObject m_ChatChoosePane;
    GameObject m_chatItem;
    int m_chatLine = 0;
    int m_sendChat = 0;

    /// <summary>
    /// Selected channel: 1 is world, 2 is school. Sending, the cooldown display and the history
    /// view all branch on it.
    /// </summary>
    int m_chatSendWay = 1;

    /// <summary>
    /// Remaining cooldown ticks for each channel. They count down independently, so switching
    /// channels shows the other channel's own state.
    /// </summary>
    int m_worldColdDown = 0;
    int m_schoolColdDown = 0;


    /// <summary>
    /// Join-request throttle: -1 means idle, and FastJoinTeam_Event sets it to 0. Update then adds
    /// frame time until it passes 1.0 and resets it to -1.
    /// </summary>
    float m_fCountdown = -1;

    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
    }

    void Update()
    {
        // Comparing against -0.5 rather than 0 lets the freshly set value 0 start accumulating.
        if (m_fCountdown > -0.5f)
        {
            m_fCountdown += Time.deltaTime;
            if (m_fCountdown > 1.0f)
            {
                m_fCountdown = -1;
            }
        }
    }

    public void OpenChatWindow()
    {
        // The panel is created once and kept until Chat_Close_Event destroys it.
        if (m_chatWindow == null)
        {
            m_chatWindow = LoadResources.GetResourceObject("Windows/ChatPanel", MainScript.GetAnchor.transform);
        }
        MainScript.SetCurOpenUI(m_chatWindow);

        if (m_worldColdDown > 0)
        {
            EnableInputBtn(false);
        }

        // A role with no school name cannot use the school channel, so world is forced.
        if (string.IsNullOrEmpty(m_GameSocket.m_roleMessage.m_roleInfoNode.schoolName))
        {
            m_chatSendWay = 1;
        }


        UILabel label = GameObject.Find("ChatPanel/Interface/ChooseButton/Label").GetComponent<UILabel>();
        if (m_chatSendWay == 1)
        {
            label.text = "世  界";
        }
        else if (m_chatSendWay == 2)
        {
            label.text = "门  派";
        }
        // ResetInputBtn recomputes the button from the active channel's cooldown. This overrides
        // the unconditional disable above, for example when only the school cooldown is running.
        ResetInputBtn();
        ChatUIShow();
    }

    public void Chat_Button_Event()
    {
        // Channel selection is only offered to roles that belong to a school.
        if (string.IsNullOrEmpty(m_GameSocket.m_roleMessage.m_roleInfoNode.schoolName))
        {
            return;
        }


        Debug.Log("Chat_Button_Event");
        // The name carries the suffix Unity adds to instantiated copies, so this detects whether
        // the choose pane is already open and toggles it.
        GameObject obj = GameObject.Find("ChatChoosePane(Clone)");

        if (obj == null)
        {
            m_ChatChoosePane = LoadResources.GetResourceObject("Windows/ChatChoosePane", MainScript.GetAnchor.transform);
            m_ChatChoosePane.transform.localPosition = new Vector3(-1.016998f, -37.71704f, -50);
            m_ChatChoosePane.transform.parent = m_chatWindow.transform;
        }
        else
        {
            LoadResources.DestoryObject(m_ChatChoosePane);
            m_ChatChoosePane = null;
        }
    }

    public void Chat_ChooseButton_Event(int index)
    {
        Debug.Log("index:" + index);

        UISlicedSprite worldSprite = GameObject.Find("ChatPanel/FrameChoose/SchoolButton/Background").GetComponent<UISlicedSprite>();
        UISlicedSprite schoolSprite = GameObject.Find("ChatPanel/FrameChoose/WorldButton/Background").GetComponent<UISlicedSprite>();

        UILabel label = GameObject.Find("ChatPanel/Interface/ChooseButton/Label").GetComponent<UILabel>();

        // Any open choose pane is closed before the channel is applied.
        if (m_ChatChoosePane != null)
        {
            LoadResources.DestoryObject(m_ChatChoosePane);
            m_ChatChoosePane = null;
        }
        if (index == 1)
        {
            m_chatSendWay = 1;
            label.text = "世  界";
        }
        else if (index == 2)
        {
            m_chatSendWay = 2;
            label.text = "门  派";
        }
        ResetInputBtn();
        ChatUIShow();
    }

    public void Chat_Send_Event()
    {
        UILabel label = GameObject.Find("ChatPanel/Interface/Input/Label").GetComponent<UILabel>();
        String strSend = label.text;

        if (strSend == "robin")
        {
            MainScript.m_isUiLock = false;
        }

        // Only trailing spaces are removed, so input made only of spaces counts as empty.
        strSend = strSend.TrimEnd(' ');

        if (strSend.Length == 0)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("输入内容不能为空", new Vector3(0, 0, -0.1f));
            return;
        }



        // The input is cleared before sending, so the text is gone even when a GM command ends up
        // empty and nothing is sent.
        label.text = String.Empty;

        bool isGM = false;
        // The length must be greater than 2, so exactly "//" is treated as ordinary chat text.
        if (strSend.Length > 2)
        {
            if ((strSend[0] == '/') && (strSend[1] == '/'))
            {
                isGM = true;
            }
        }


        if (!isGM)
        {
            // Ordinary chat is passed through ConversionState.GetValidWords before sending; GM
            // commands are not.
            strSend = ConversionState.GetValidWords(strSend);


            if (m_chatSendWay == 1)
            {
                SendWorldChatMsg(strSend);
            }
            else if (m_chatSendWay == 2)
            {
                SendMenpaiChatMsg(strSend);
            }

        }
        else	// 是GM指令，切去前面两个字符
        {
            strSend = strSend.Substring(2);

            if (strSend.Length != 0)
            {
                Debug.LogWarning("发送GM命令:" + strSend);
                SendGMCommandMsg(strSend);
            }
        }

        // The cooldown is applied to the selected channel even after a GM command. The coroutine
        // runs until its first yield right away, so the count is already 5 when EnableInputBtn
        // runs below.
        if (m_chatSendWay == 2)
        {
            m_schoolColdDown = CHAT_LIMIT_TIME;
            StartCoroutine(SchoolChatSetTime());
        }
        else
        {
            m_worldColdDown = CHAT_LIMIT_TIME;
            StartCoroutine(FriendChatSetTime());
        }
        EnableInputBtn(false);




    }

    /// <summary>
    /// Counts the world cooldown down once per second. From 6, the ticks go 5,4,3,2,1 with a wait
    /// after each, and the sixth pass reaches 0, re-enables the button and breaks. The button is
    /// only touched while the world channel is selected, so the count keeps running in the
    /// background.
    /// </summary>
    IEnumerator FriendChatSetTime()
    {
        for (int i = m_worldColdDown; i > 0; i--)
        {
            m_worldColdDown -= 1;
            if (m_worldColdDown <= 0)
            {
                m_worldColdDown = 0;
                if (m_chatSendWay == 1)
                {
                    EnableInputBtn(true);
                }
                break;
            }
            else
            {
                if (m_chatSendWay == 1)
                {
                    EnableInputBtn(false);
                }
            }

            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Same countdown as FriendChatSetTime, for the school cooldown and channel 2.
    /// </summary>
    IEnumerator SchoolChatSetTime()
    {
        for (int i = m_schoolColdDown; i > 0; i--)
        {
            m_schoolColdDown -= 1;
            if (m_schoolColdDown <= 0)
            {
                m_schoolColdDown = 0;
                if (m_chatSendWay == 2)
                {
                    EnableInputBtn(true);
                }
                break;
            }
            else
            {
                if (m_chatSendWay == 2)
                {
                    EnableInputBtn(false);
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Forces the send button state. Disabled turns off its collider, greys the label with the
    /// active channel's remaining seconds and swaps the sprite; enabled restores the plain label.
    /// It does nothing when the panel is not open.
    /// </summary>
    void EnableInputBtn(bool enable)
    {
        GameObject obj = GameObject.Find("ChatPanel/Interface/OutputButton");

        if (obj == null)
        {
            return;
        }
        BoxCollider col = obj.GetComponent<BoxCollider>();
        UILabel uilabel = obj.GetComponentInChildren<UILabel>();
        UISprite uisprite = obj.GetComponentInChildren<UISprite>();

        if (enable == false)
        {
            col.enabled = false;
            if (m_chatSendWay == 1)
            {
                uilabel.text = "[b3b3b3]发 送(" + m_worldColdDown + ")[-]";
            }
            else
                uilabel.text = "[b3b3b3]发 送(" + m_schoolColdDown + ")[-]";
            uisprite.spriteName = "btn_02";
        }
        else
        {
            col.enabled = true;
            uilabel.text = "[e0be61]发 送[-]";
            uisprite.spriteName = "btn_03";
        }
    }

    /// <summary>
    /// Derives the button state from the active channel's cooldown instead of taking it as an
    /// argument. It is called after opening the panel or switching channels.
    /// </summary>
    void ResetInputBtn()
    {
        GameObject obj = GameObject.Find("ChatPanel/Interface/OutputButton");
        if (obj == null)
        {
            return;
        }

        BoxCollider col = obj.GetComponent<BoxCollider>();
        UILabel uilabel = obj.GetComponentInChildren<UILabel>();
        UISprite uisprite = obj.GetComponentInChildren<UISprite>();

        if ((m_worldColdDown > 0 && m_chatSendWay == 1) || (m_schoolColdDown > 0 && m_chatSendWay == 2))
        {
            uisprite.spriteName = "btn_02";
            col.enabled = false;

            if (m_chatSendWay == 1)
            {
                uilabel.text = "[b3b3b3]发 送(" + m_worldColdDown + ")[-]";
            }
            else if (m_chatSendWay == 2)
            {
                uilabel.text = "[b3b3b3]发 送(" + m_schoolColdDown + ")[-]";
            }
        }
        else
        {
            col.enabled = true;
            uilabel.text = "[e0be61]发 送[-]";
            uisprite.spriteName = "btn_03";
        }
    }


    /// <summary>
    /// Rebuilds the visible history from the selected channel's list in PromptMessage. Each entry
    /// reuses a prebuilt child named ChatItem plus its index and is stacked downward from the
    /// previous one. The panel is then scrolled so the newest lines show, and unused children are
    /// hidden.
    /// </summary>
    public void ChatUIShow()
    {
        if (m_chatWindow == null)
        {
            return;
        }
        GameObject obj = GameObject.Find("ChatPanel/Interface/ChatShape");

        if (obj == null)
        {
            return;
        }

        String str = String.Empty;
        int preLine = 0;
        int Index = 0;

        float lineY = 0;
        float totalY = 0;
        const float width = 34.5f;


        ChatInfoNode[] chatList = null;

        if (m_chatSendWay == 1)
        {
            chatList = PromptMessage.m_worldChatList.ToArray();

            for (int i = 0; i < chatList.Length; ++i)
            {
                GameObject item = obj.transform.FindChild("ChatItem" + i).gameObject;
                item.SetActive(true);
                ChatInfoNode node = chatList[i];


                item.name = "ChatItem" + Index;
                item.transform.parent = obj.transform;

                UIGameButtonMessage messsage = item.transform.FindChild("Panel").GetComponent<UIGameButtonMessage>();
                messsage.index = chatList[i].nTeamID;

                // Only entries with result -3 get a clickable panel; its message component carries
                // the entry's team id.
                bool isCanClick = node.sResult == -3 ? true : false;
                item.transform.FindChild("Panel").GetComponent<BoxCollider>().gameObject.SetActive(isCanClick);

                Transform it = obj.transform.FindChild("ChatItem" + (Index - 1));

                // Each item sits below the previous one by 30 units per line of that previous
                // item. For example, a two-line first item at 201 puts the second at 141.
                if (it != null)
                    lineY = it.localPosition.y - preLine * 30;
                else
                    lineY = 201;
				
				Debug.LogWarning(lineY);
				
                item.transform.localPosition = new Vector3(-368f, lineY, -15);
                item.transform.localScale = new Vector3(22, 22, 1);

                // Result 0 is shown as world chat with the sender's name, 3 as school chat with
                // the name, 4 as a school notice without a name, and anything else as a system
                // notice.
                if (node.sResult == 0)
                {
                    str = GameColor.ColorStrBlue("[世界]" + node.strName + ":" + node.strMsg);
                }
                else if (node.sResult == 3)
                {
                    str = GameColor.ColorStrGreen("[门派]" + node.strName + ":" + node.strMsg);
                }
                else if (node.sResult == 4)
                {
                    str = GameColor.ColorStrYellow("[门派]" + node.strMsg);
                }
                else
                {
                    str = GameColor.ColorStrYellow("[系统]" + node.strMsg);
                }

                item.GetComponent<UILabel>().text = str;

                // processedText is the label's text after wrapping, so the line count includes
                // wrapped lines. The collider height follows it at 1.8 local units per line.
                preLine = StrLineNum(item.GetComponent<UILabel>().processedText);
                item.GetComponent<BoxCollider>().size = new Vector3(width, 1.8f * preLine, 1);
                item.GetComponent<BoxCollider>().center = new Vector3(0, -1.8f * preLine / 2, 1);
                totalY += (preLine * 30);
                ++Index;

            }
        }
        else if (m_chatSendWay == 2)
        {
            chatList = PromptMessage.m_schoolChatList.ToArray();
            for (int i = 0; i < chatList.Length; ++i)
            {
                GameObject item = obj.transform.FindChild("ChatItem" + i).gameObject;
                item.SetActive(true);
                ChatInfoNode node = chatList[i];


                item.name = "ChatItem" + Index;
                item.transform.parent = obj.transform;

                Transform it = obj.transform.FindChild("ChatItem" + (Index - 1));

                if (it != null)
                    lineY = it.localPosition.y - preLine * 30;
                else
                    lineY = 201;

                // School entries use a different x offset and scale from world entries and do not
                // resize colliders.
                item.transform.localPosition = new Vector3(-470, lineY, -15);
                item.transform.localScale = new Vector3(25, 25, 1);

                if (node.sResult == 3)
                {
                    str = GameColor.ColorStrGreen("[门派]" + node.strName + ":" + node.strMsg);
                }
                else
                {
                    str = GameColor.ColorStrYellow("[门派]" + node.strMsg);
                }

                item.GetComponent<UILabel>().text = str;

                preLine = StrLineNum(item.GetComponent<UILabel>().processedText);
                totalY += (preLine) * 30;
                ++Index;
            }
        }

        obj.GetComponent<UIDraggablePanel>().ResetPosition();
        // The visible area is treated as 360 units. For example, 14 lines total 420, so the panel
        // moves up by 60 to show the bottom.
        if (totalY > 360)
        {
            float t = totalY - 360;
            obj.GetComponent<UIDraggablePanel>().ResetPosition();
            obj.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, t, 0));
        }

        if (chatList != null)
        {
            // Hides the children from the list length through ChatItem19.
            for (int i = chatList.Length; i < 20; ++i)
            {
                obj.transform.FindChild("ChatItem" + i).gameObject.SetActive(false);
            }
        }


    }

    /// <summary>
    /// Counts lines as newline characters plus one, so an empty string counts as one line.
    /// </summary>
    int StrLineNum(string str)
    {
        int num = 1;
        int strLen = str.Length;
        for (int i = 0; i < strLen; ++i)
        {
            if (str[i] == '\n')
            {
                ++num;
            }
        }

        return num;
    }


    public void Chat_Close_Event()
    {
        if (m_chatWindow != null)
        {
            Destroy(m_chatWindow);
            m_chatWindow = null;
        }
        // After the panel is destroyed, unused assets are unloaded and a collection is forced to
        // reclaim its memory.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }


    public void SendWorldChatMsg(String msg)
    {
        // The declared packet length is the message's UTF-8 byte count plus 14, and WriteString
        // writes that many bytes. The three send methods differ only in the chat type.
        short length = (short)Encoding.UTF8.GetByteCount(msg);
        m_GameSocket.m_SendCache.BeginWrite(((short)(length + 14)), (ushort)MessageIdDefine.MSG_SERVERCHAT, (ushort)ChatType.ALLMAP_CHAT);
        m_GameSocket.m_SendCache.WriteString(msg, length);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void SendMenpaiChatMsg(string msg)
    {
        short length = (short)Encoding.UTF8.GetByteCount(msg);
        m_GameSocket.m_SendCache.BeginWrite(((short)(length + 14)), (ushort)MessageIdDefine.MSG_SERVERCHAT, (ushort)ChatType.MENPAI_CHAT);
        m_GameSocket.m_SendCache.WriteString(msg, length);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void SendGMCommandMsg(String msg)
    {
        short length = (short)Encoding.UTF8.GetByteCount(msg);
        m_GameSocket.m_SendCache.BeginWrite(((short)(length + 14)), (ushort)MessageIdDefine.MSG_SERVERCHAT, (ushort)ChatType.MSG_GM);
        m_GameSocket.m_SendCache.WriteString(msg, length);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void FastJoinTeam_Event(int index)
    {
        // Blocks repeat joins until Update returns the throttle to -1, about one second later.
        if (m_fCountdown > 0)
        {
            return;
        }
        GameObject go = MainScript.GetAnchor;
        // Each of the following checks shows a floating tip and aborts when joining is not
        // allowed: hunting map, black-and-white map, auto-battle running, the beast fight, the
        // guild base and the school battle map.
        if (go.GetComponent<UIHuntingHandle>().IsHuntingMap())
        {
            go.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("大逃杀地图不能组队", new Vector3(0, 0, -0.1f));
            return;
        }
        if (go.GetComponent<UIBlackAndWhite>().CheckBlackAndWorld())
        {
            go.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("黑白决地图不能组队", new Vector3(0, 0, -0.1f));
            return;
        }

        if (go.GetComponent<UIOnline>().ifrun)
        {
            go.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("挂机中无法组队", new Vector3(0, 0, -1f));
            return;
        }

        NianShouHandle ns = go.GetComponent<NianShouHandle>();
        // The beast check only blocks when the player is on that map, within distance and at the
        // required level.
        if (ns.IsNianshouMap() && ns.IsDistanceOK() && ns.IsLevelOK())
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("打年兽中无法组队", new Vector3(0, 0, -1f));
            return;
        }

        if (go.GetComponent<GuildbossHandle>().isInGuild())
        {
            go.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("门派驻地无法组队", new Vector3(0, 0, -1f));
            return;
        }

        if (go.GetComponent<UISchoolFightHandle>().IsSchoolFightMap())
        {
            go.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("门派战无法组队", new Vector3(0, 0, -1f));
            return;
        }

        // Index 0 is ignored. Other values are passed to the raid handler as the recruitment
        // entry, and the throttle starts.
        if (index != 0)
        {
            Debug.Log("快速加入队伍:" + index);
            MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().RecruitEnter_Event(index);
            m_fCountdown = 0;
        }
    }

}
