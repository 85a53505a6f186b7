/*
 * Runs a 100-floor challenge panel. It asks the server for the player's progress and lays the
 * seven nearest floors out on a seven-slot carousel. The player can drag left or right to browse
 * floors, challenge the floor now centered, or sweep. Requests go out through m_GameSocket's send
 * cache. Replies come back through ReceiveData, which dispatches on ReceiveState to handlers that
 * read the parsed nodes on m_GameSocket.m_jiangHuChallengeMessage. The carousel state lives in the
 * centered floor m_nCurrentChallengeIndex, the ring offset m_nCurrentPic, and the wrapping role
 * and direction fields that leftMove/rightMove set and FinishMove reads after the tween. After
 * every move or sweep, CurrentSetInfo and JiangHuResetButtonSet refresh the labels and buttons.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using Client;

/// <summary>
/// 江湖挑战Handle
/// </summary>
public class JiangHuChallengeHandle : MonoBehaviour
{
    #region 管理变量

    /// <summary>
    /// Shared socket, taken from MainScript in Awake; every request and every reply node in this
    /// class goes through it.
    /// </summary>
    public GameSocket m_GameSocket;
    /// <summary>
    /// Game data tables used here: monster (keyed by the ids in JIANGHUCHALLENGE_MONSTER_ID) and
    /// recommend (keyed by floor number).
    /// </summary>
    private DataBase m_DataBase;
    
    /// <summary>
    /// 当前的劫数
    /// </summary>
    private int m_nCurrentChallengeIndex = 0;

    /// <summary>
    /// 当前的图片Index
    /// </summary>
    private int m_nCurrentPic = 0;

    /// <summary>
    /// 当前的移动方向 0左 1右
    /// </summary>
    private int m_nJiangHuChallengeMoveFlag = 0;

    /// <summary>
    /// 当前的图片Index
    /// </summary>
    private int m_nJiangHuChallengeIndex = 0;

    /// <summary>
    /// Instance of the sweep animation prefab. SweepEffect creates it lazily and destroys and nulls
    /// it when the animation ends, so it is null outside that animation.
    /// </summary>
    private GameObject m_JhEffectWindow = null;

    /// <summary>
    /// 扫荡花费的钻石
    /// </summary>
    private int m_goldCost = 0;

    #endregion

    #region 控件变量

    /// <summary>
    /// Root of the panel. JiangHuInitRequest loads it the first time; JiangHuChallenge_Close_Event
    /// destroys it and sets it back to null.
    /// </summary>
    public GameObject m_JiangHuChallengeWindow                     = null;

    /// <summary>
    /// Floor n uses entry n-1; every lookup indexes with floor - 1, so only floors 1 to 100 are
    /// valid. The same id is sent to the server in E_ASKJIANGHU and used as the key into
    /// m_DataBase.monster.
    /// </summary>
    int[] JIANGHUCHALLENGE_MONSTER_ID = new int[]
       {   
           // 1
           1052001,
           // 2
           1052002,
           // 3
            1052003,
            // 4
            1052004,
            // 5
            1052005,
            // 6
            1052006,
            // 7
            1052007,
            // 8
            1052008,
            // 9
            1052009,
            // 10
            1052010,
            // 11
            1052011,
            // 12
            1052012,
            // 13
            1052013,
            // 14
            1052014,
            // 15
            1052015,
            // 16
            1052016,
            // 17
            1052017,
            // 18
            1052018,
            // 19
            1052019,
            // 20
            1052020,
            // 21
            1052021,
            // 22
            1052022,
            // 23
            1052023,
            // 24
            1052024,
            // 25
            1052025,
            // 26
            1052026,
            // 27
            1052027,
            // 28
            1052028,
            // 29
            1052029,
            // 30
            1052030,
            // 31
            1052031,
            // 32
            1052032,
            // 33
            1052033,
            // 34
            1052034,
            // 35
            1052035,
            // 36
            1052036,
            // 37
            1052037,
            // 38
            1052038,
            // 39
            1052039,
            // 40
            1052040,
            // 41
            1052041,
            // 42
            1052042,
            // 43
            1052043,
            // 44
            1052044,
            // 45
            1052045,
            // 46
            1052046,
            // 47
            1052047,
            // 48
            1052048,
            // 49
            1052049,
            // 50
            1052050,
            // 51
            1052051,
            // 52
            1052052,
            // 53
            1052053,
            // 54
            1052054,
            // 55
            1052055,
            // 56
            1052056,
            // 57
            1052057,
            // 58
            1052058,
            // 59
            1052059,
            // 60
            1052060,
            // 61
            1052061,
            // 62
            1052062,
            // 63
            1052063,
            // 64
            1052064,
            // 65
            1052065,
            // 66
            1052066,
            // 67
            1052067,
            // 68
            1052068,
            // 69
            1052069,
            // 70
            1052070,
            // 71
            1052071,
            // 72
            1052072,
            // 73
            1052073,
            // 74
            1052074,
            // 75
            1052075,
            // 76
            1052076,
            // 77
            1052077,
            // 78
            1052078,
            // 79
            1052079,
            // 80
            1052080,
            // 81
            1052081,
            // 82
            1052082,
            // 83
            1052083,
            // 84
            1052084,
            // 85
            1052085,
            // 86
            1052086,
            // 87
            1052087,
            // 88
            1052088,
            // 89
            1052089,
            // 90
            1052090,
            // 91
            1052091,
            // 92
            1052092,
            // 93
            1052093,
            // 94
            1052094,
            // 95
            1052095,
            // 96
            1052096,
            // 97
            1052097,
            // 98
            1052098,
            // 99
            1052099,
            // 100
            1052100
       };

    /// <summary>
    /// 点击坐标
    /// </summary>
    Vector3 m_vClickPos = Vector3.zero;

    /// <summary>
    /// Local positions of the seven carousel slots, left to right, symmetric about slot 3 at x = 0.
    /// Slot 3 holds the floor in m_nCurrentChallengeIndex. Slots 0 and 6 are where a role wraps to
    /// when the ring rotates.
    /// </summary>
    Vector3[] JIANGHU_CHALLENGE_POS = new Vector3[] 
        {
            new Vector3(-501f, 45, 0),
            new Vector3(-321, 45, 0),
            new Vector3(-174f, 45, 0),
            new Vector3(0f, 45, 0),
            new Vector3(174, 45, 0),
            new Vector3(321f, 45, 0),
            new Vector3(501f, 45, 0),
        };

    #endregion

    /// <summary>
    /// When this is false, paid sweeps skip the diamond confirmation. JiangHuChallengeSweepRequest
    /// sets it to false once the player has ticked the checkbox on the choose-tip window.
    /// </summary>
    bool showJiangHuChallengeTip = true;

    # region  初始化方法

    /// <summary>
    /// Caches the socket and database before any request can be sent or any handler can run.
    /// </summary>
    private void Awake()
    {
        m_GameSocket = MainScript.m_GameSocket;
        m_DataBase = MainScript.GetDataBase;
    }

    void Start () 
    {

	}

    /// <summary>
    /// 监听虚拟输入
    /// </summary>
    void Update()
    {
        // A press starts a drag only when NGUI's last hit is an object tagged "Jianghu"; the press
        // position is stored as the drag start.
        if (Input.GetMouseButtonDown(0))
        {
            // The null check on lastHit.transform keeps a press over empty space from reading the
            // tag of nothing.
            if (UICamera.lastHit.transform != null&&UICamera.lastHit.transform.tag == "Jianghu")
            {
                m_vClickPos = Input.mousePosition;
            }
        }
        // Vector3.zero is the "no drag pending" value. A release after a recorded press starts
        // JiangHuChallengeMove, which compares x positions and then resets the stored position to
        // zero.
        if (Input.GetMouseButtonUp(0))
        {

            if (m_vClickPos != Vector3.zero)
            {
                StartCoroutine(JiangHuChallengeMove());
            }
        }
    }
    #endregion

    #region  江湖挑战开启

    /// <summary>
    /// 江湖挑战请求
    /// </summary>
    public void JiangHuInitRequest()
    {
        // The panel is loaded once under the UI anchor and reused on later requests while it
        // exists.
        if (null == m_JiangHuChallengeWindow)
        {
            m_JiangHuChallengeWindow = LoadResources.GetResourceObject("Windows/JiangHuChallengePanel", MainScript.GetAnchor.transform);
        }
        MainScript.SetCurOpenUI(m_JiangHuChallengeWindow);
        // E_GET_ALL carries no payload. GetByteLenght(0) here, and GetByteLenght(1) before a
        // single WriteInt elsewhere, pair the length argument with the number of ints written. The
        // reply arrives as ReceiveState.JhOpen and leads to OpenJianghuWindow.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GameWorldProtocol.JIANGHU_CHALLENGE, (int)EnumJianghu.E_GET_ALL);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    /// <summary>
    /// 打开江湖窗口
    /// </summary>
    public void OpenJianghuWindow()
    {
        ShowJiangHuChallengePanelData();
    }

    /// <summary>
    /// 显示江湖挑战数据
    /// </summary>
    public void ShowJiangHuChallengePanelData()
    {
        // m_nMaxIndex is the floor the player has reached. A value of 101 is clamped to 100 so the
        // floor-1 array index stays in range. For example, max 101 centers floor 100, and slots 4
        // to 6 then get floors 101 to 103, which ShowPicInfo draws as the "敬请期待" placeholder.
        m_nCurrentChallengeIndex = m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex;
        Debug.Log(" 当前怪物的层数   +   m_nCurrentChallengIndex: " + m_nCurrentChallengeIndex);
        if (m_nCurrentChallengeIndex == 101)
            m_nCurrentChallengeIndex = 100;
        // Slot i shows floor current - 3 + i. For example, floor 2 fills slots with floors -1, 0,
        // 1, 2, 3, 4, 5, and floors -1 and 0 get the blank placeholder.
        for (int i = 0; i < 7; i++)
        {
            ShowPicInfo(m_nCurrentChallengeIndex - 3 + i, i);
        }

        // The labels are set first, then the sweep button; both read the same init node.
        CurrentSetInfo();

        JiangHuResetButtonSet();
    
    }

    /// <summary>
    /// Fills the reward, position, recommended-power, first-kill and kill-button widgets for the
    /// centered floor. The floor must be between 1 and 100, since the monster id comes from index
    /// floor - 1. The recommend table is indexed by the floor number itself.
    /// </summary>
    private void CurrentSetInfo()
    {
        Debug.LogWarning("m_nCurrentChallengIndex: " + m_nCurrentChallengeIndex);
        int monID = JIANGHUCHALLENGE_MONSTER_ID[m_nCurrentChallengeIndex - 1];
        GameObject.Find("JiangHuChallengPanel/Reward1").GetComponent<UILabel>().text = m_DataBase.monster[monID].m_nExp.ToString();
        GameObject.Find("JiangHuChallengPanel/Reward2").GetComponent<UILabel>().text = m_DataBase.monster[monID].m_nCulture.ToString();
        GameObject.Find("JiangHuChallengPanel/CurrentPos").GetComponent<UILabel>().text = m_nCurrentChallengeIndex.ToString();
        m_JiangHuChallengeWindow.transform.FindChild("Varible/fightValue").GetComponent<UILabel>().text = "[-]推荐战斗力：[ffe600]" + m_DataBase.recommend[m_nCurrentChallengeIndex].m_nPoint;

        // sFloorNum is the number of nameList entries scanned below. When it is zero or smaller
        // than the current floor, the first-kill label is cleared. Otherwise the entry whose
        // sIndex equals the floor supplies the name, and the label keeps its earlier text if none
        // matches.
        if (m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.sFloorNum == 0 || m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.sFloorNum < m_nCurrentChallengeIndex)
        {            
            GameObject.Find("JiangHuChallengPanel/FirstKill").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            for (int j = 0; j < m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.sFloorNum; j++)
            {
                if (m_nCurrentChallengeIndex == m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.nameList[j].sIndex)
                    GameObject.Find("JiangHuChallengPanel/FirstKill").GetComponent<UILabel>().text = m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.nameList[j].m_strJiangHuChallengeName;
            }
        }
        // Only the floor equal to m_nMaxIndex, the next one to fight, gets an active kill button.
        // With max 101 the centered floor is clamped to 100, which is not equal, so the button
        // stays disabled.
        if (m_nCurrentChallengeIndex == m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex)
        {
            SetButtonState(0, "JiangHuChallengPanel/KillButton");
        }
        else
        {
            SetButtonState(1, "JiangHuChallengPanel/KillButton");
        }


        // The reward icons cycle by floor mod 5. Remainders 1 and 3 show icon_41001 alone, and 2
        // and 4 show icon_42001 alone. Multiples of 5 add icon_60001 in the second item, so floor
        // 10 shows two items. Unused items are parked at y = 2000, off screen.
        if (m_nCurrentChallengeIndex % 5 == 1 || m_nCurrentChallengeIndex % 5 == 3)
        {
            GameObject.Find("JiangHuChallengPanel/Item1").GetComponent<UISprite>().spriteName = "icon_41001";
            GameObject.Find("JiangHuChallengPanel/Item2").transform.localPosition = new Vector3(-180.4273f, 2000, 0);
            GameObject.Find("JiangHuChallengPanel/Item3").transform.localPosition = new Vector3(-70.42721f, 2000, 0);

        }
        else if (m_nCurrentChallengeIndex % 5 == 2 || m_nCurrentChallengeIndex % 5 == 4)
        {
            GameObject.Find("JiangHuChallengPanel/Item1").GetComponent<UISprite>().spriteName = "icon_42001";

            GameObject.Find("JiangHuChallengPanel/Item2").transform.localPosition = new Vector3(-180.4273f, 2000, 0);
            GameObject.Find("JiangHuChallengPanel/Item3").transform.localPosition = new Vector3(-70.42721f, 2000, 0);

        }
        else if (m_nCurrentChallengeIndex % 5 == 0 && m_nCurrentChallengeIndex != 0)
        {
            GameObject.Find("JiangHuChallengPanel/Item1").GetComponent<UISprite>().spriteName = "icon_41001";
            GameObject.Find("JiangHuChallengPanel/Item2").GetComponent<UISprite>().spriteName = "icon_60001";
            GameObject.Find("JiangHuChallengPanel/Item2").transform.localPosition = new Vector3(-161f, -205.3f, 0);
            GameObject.Find("JiangHuChallengPanel/Item3").transform.localPosition = new Vector3(-70.42721f, 2000, 0);

        }
        else
        {
            // Reached only for floor 0 or negative floors; C#'s % keeps the sign, so for example
            // -1 % 5 is -1 and matches no branch above.
            GameObject.Find("JiangHuChallengPanel/Item2").transform.localPosition = new Vector3(-180.4273f, 2000, 0);
            GameObject.Find("JiangHuChallengPanel/Item3").transform.localPosition = new Vector3(-70.42721f, 2000, 0);

        }

    }

    /// <summary>
    /// Sets the sweep button from m_nResetCount (sweeps used) and VIP level. Count 0 is free.
    /// Counts 1, 2 and 3 need VIP 2, 3 and 4 and cost 50, 100 and 150, and count 4 is the limit.
    /// The cost is stored in m_goldCost for the confirmation prompt. Other counts match no branch
    /// and leave the widgets as they were.
    /// </summary>
    private void JiangHuResetButtonSet()
    {
        UILabel reset = GameObject.Find("JiangHuChallengPanel/ResetGold").GetComponent<UILabel>();
        GameObject Gold = m_JiangHuChallengeWindow.transform.FindChild("Varible/Reset").gameObject;
        int nState = m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount;        
        // With max floor 1 nothing has been cleared yet, so the button is disabled and the method
        // returns before the count branches.
        if (m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex == 1)
        {
            SetButtonState(1, "JiangHuChallengPanel/ReSetButton");
            GameObject.Find("JiangHuChallengPanel/ResetGold").GetComponent<UILabel>().text = string.Empty;
            Gold.SetActive(false);
            return;
        }

        Debug.LogWarning("已经扫荡的次数为  ： " + m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount);
        int nVipLevel = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
        Debug.Log("角色当前的vip属性为  ： " + nVipLevel);
        if (m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount == 0)//本次免费
        {
            reset.text = "本次扫荡免费";
            Gold.SetActive(false);
            SetButtonState(0, "JiangHuChallengPanel/ReSetButton");
        }
        else if (m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount == 1)
        {
            if (nVipLevel >= 2)
            {
                reset.text = string.Empty;
                Gold.SetActive(true);
                Gold.transform.FindChild("ResetGold").GetComponent<UILabel>().text = "50";
                m_goldCost = 50;
                SetButtonState(0, "JiangHuChallengPanel/ReSetButton");
            }
            else
            {
                reset.text = "VIP等级越高,扫荡次数越多";
                Gold.SetActive(false);
                SetButtonState(1, "JiangHuChallengPanel/ReSetButton");
            }
        }
        else if (m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount == 2)
        {
            if (nVipLevel >= 3)
            {
                reset.text = string.Empty;
                Gold.SetActive(true);
                Gold.transform.FindChild("ResetGold").GetComponent<UILabel>().text = "100";
                m_goldCost = 100;
                SetButtonState(0, "JiangHuChallengPanel/ReSetButton");
            }
            else
            {
                reset.text = "VIP等级越高,扫荡次数越多";
                Gold.SetActive(false);
                SetButtonState(1, "JiangHuChallengPanel/ReSetButton");
            }
        }
        else if (m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount == 3)
        {
            if (nVipLevel >= 4)
            {
                reset.text = string.Empty;
                Gold.SetActive(true);
                Gold.transform.FindChild("ResetGold").GetComponent<UILabel>().text = "150";
                m_goldCost = 150;
                SetButtonState(0, "JiangHuChallengPanel/ReSetButton");
            }
            else
            {
                reset.text = "VIP等级越高,扫荡次数越多";
                Gold.SetActive(false);
                SetButtonState(1, "JiangHuChallengPanel/ReSetButton");
            }
        }
        else if (m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount == 4)
        {
            reset.text = "扫荡次数达到上限";
            Gold.SetActive(false);
            SetButtonState(1, "JiangHuChallengPanel/ReSetButton");

        }
    }

    /// <summary>
    /// Type 0 enables the collider and shows btn_01. Any other value shows btn_02 and disables the
    /// collider, so the button ignores clicks. The button is looked up by scene path on each call.
    /// </summary>
    private void SetButtonState(int type, string gameObjName)
    {
        GameObject button = GameObject.Find(gameObjName);
        if (type == 0)//按钮可用
        {
            button.GetComponent<BoxCollider>().enabled = true;
            button.GetComponentInChildren<UISlicedSprite>().spriteName = "btn_01";
            
        }
        else//按钮不可用
        {
            button.GetComponentInChildren<UISlicedSprite>().spriteName = "btn_02";
            button.GetComponent<BoxCollider>().enabled = false; 
        }
    }


    /// <summary>
    /// 关闭江湖挑战界面
    /// </summary>
    /// <param name="index">索引</param>
    public void JiangHuChallenge_Close_Event(int index)
    {
        // Clears the drag start so that a release arriving after close does not start a carousel
        // move.
        m_vClickPos = Vector3.zero;
        DestroyImmediate(m_JiangHuChallengeWindow);
        // Removes the handle component from the anchor. Unity's Destroy is deferred to the end of
        // the frame, so the lines below still run.
        Destroy(MainScript.GetAnchor.GetComponent<JiangHuChallengeHandle>());
        m_JiangHuChallengeWindow = null;
        // Frees assets left unreferenced by the destroyed panel before the close sound plays.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1f);
    }

    /// <summary>
    /// 扫荡
    /// </summary>
    /// <param name="index">索引</param>
    public void JiangHuChallenge_ChallengeSweep_Event(int index)
    {
        // The index argument is ignored; the button only sends the ask request for the centered
        // floor.
        JihangHuChallengeAsk();
    }

    /// <summary>
    /// Sends E_ASKJIANGHU with the monster id of the centered floor, which must be 1 to 100. The
    /// reply arrives as JhAskResponse and is handled by JiangHuAskChallengeResponse, which enters
    /// the battle.
    /// </summary>
    private void JihangHuChallengeAsk()
    {        
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)GameWorldProtocol.JIANGHU_CHALLENGE, (int)EnumJianghu.E_ASKJIANGHU);
        m_GameSocket.m_SendCache.WriteInt(JIANGHUCHALLENGE_MONSTER_ID[m_nCurrentChallengeIndex - 1]);
        Debug.Log("请求挑战怪物的id为  ： " + JIANGHUCHALLENGE_MONSTER_ID[m_nCurrentChallengeIndex - 1]);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }


    /// <summary>
    /// 江湖挑战请求
    /// </summary>
    public void JiangHuChallengeRequest(int id)
    {
        // Sends E_CHALLENGE with the caller's id; the reply comes back as JhResponse and is
        // handled by JiangHuChallengeResponse.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)GameWorldProtocol.JIANGHU_CHALLENGE, (int)EnumJianghu.E_CHALLENGE);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 江湖挑战返回
    /// </summary>
    public void JiangHuChallengeResponse()
    {
        Debug.LogWarning("江湖挑战返回值");
        JiangHuChallengeNode node = m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuChallengeNode;
        int sstate = node.sState;
        Debug.LogWarning("返回的挑战状态为   ：  " + sstate);
        // Server states are 0 for a bad boss id, 1 when the challenge is allowed, 2 when all
        // floors are done, and 3 when the event has not started. Any other value is ignored.
        switch (sstate)
        {
            case 0:
                Debug.Log("bossId不正确");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("bossId不正确", new Vector3(0, 0, -1));
                break;
            case 1:
                Debug.Log("可以挑战");
                // Passes the centered floor; JiangHuChallengeBattleRequest checks its range, marks
                // the battle origin and closes the panel.
                JiangHuChallengeBattleRequest(m_nCurrentChallengeIndex);
                break;
            case 2:
                Debug.Log("全部挑战完毕");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("全部挑战完毕", new Vector3(0, 0, -1));
                break;
            case 3:
                Debug.Log("江湖挑战未开始");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("江湖挑战未开始", new Vector3(0, 0, -1));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 江湖扫荡请求
    /// </summary>
    public  void JiangHuChallenge_Reset_Event(int index)
    {

        // A reset count of 0 means the sweep is free, so it is sent at once. Paid sweeps show the
        // diamond prompt with m_goldCost unless the player has switched the prompt off.
        if (m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount == 0)
        {
            JiangHuChallengeSweepRequest();
        }
        else
        {
            if (showJiangHuChallengeTip == true)
            {
                // The string names the public method JiangHuChallengeSweepRequest as the confirm
                // action, so the two must stay in step if either is renamed.
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("扫荡需要花费钻石[ffe600]" + m_goldCost, "JiangHuChallengeSweepRequest", true);
            }
            else
            {
                JiangHuChallengeSweepRequest();
            }
        }      
    }

    /// <summary>
    /// 江湖扫荡请求
    /// </summary>
    public void JiangHuChallengeSweepRequest()
    {
        // The static checkbox flag is read and then cleared, so one prompt's choice does not carry
        // over to the next prompt that uses it.
        if (UIGamePromptHandle.m_ChooseTipWindow_checked == true)
        {
            showJiangHuChallengeTip = false;
        }
        UIGamePromptHandle.m_ChooseTipWindow_checked = false;
        
        // Disabling the reset collider blocks a second send. LimitUi(true) in JiangHuSweepReward
        // or SweepEffect turns it back on.
        GameObject.Find("JiangHuChallengPanel/ReSetButton").GetComponent<BoxCollider>().enabled = false;
        // E_RESET carries no payload; the reply arrives as Jhreset and is handled by
        // JiangHuSweepReward.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)GameWorldProtocol.JIANGHU_CHALLENGE, (int)EnumJianghu.E_RESET);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("江湖扫荡数据发送成功");
    }

    /// <summary>
    /// 江湖挑战战斗请求
    /// </summary>
    /// <param name="nIndex"></param>
    public void JiangHuChallengeBattleRequest(int nIndex)
    {
        // Floors outside 1 to 100 are ignored, matching the range of the monster-id table.
        if (nIndex < 1)
            return;
        if (nIndex > 100)
            return;
        Debug.Log(nIndex);

        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.JIANGHUTIAOZHAN;        
        // Closing destroys the panel and this handle. The battle reads m_BattleComeFormType to
        // know where it came from, and AfterJiangHuChallengeBattle sets it back to NONE.
        JiangHuChallenge_Close_Event(0);
   
    }

    /// <summary>
    /// Runs after the battle: it re-enters daily entry 6 and clears the battle origin flag.
    /// </summary>
    public void AfterJiangHuChallengeBattle()
    {
        Debug.Log("战斗结束处理!!!!");
        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().Day_EnterBt_Event(6);
        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.NONE;

    }
    /// <summary>
    /// 江湖扫荡回馈
    /// </summary>
    public void JiangHuSweepReward()
    {
        JiangHuResetNode node = m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuRestNode;
        int state = node.sState;
        Debug.Log("江湖扫荡的状态为  ：  " + state);
        // Only success locks the UI and plays SweepEffect, which unlocks the UI when it finishes.
        // Every failure state unlocks the UI at once; the not-enough case also opens the payment
        // view.
        switch (state)
        {
            case (int)enumJiangHuReset.JIANGHU_RES_NOTSTART:
                Debug.Log("江湖挑战尚未开始");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("江湖挑战尚未开始", new Vector3(0, 0, -1));
                LimitUi(true);
                break;
            case (int)enumJiangHuReset.JIANGHU_RES_SUCCESS:
                Debug.Log("扫荡成功");
                LimitUi(false);
                StartCoroutine(SweepEffect());
                break;
            case (int)enumJiangHuReset.JIANGHU_RES_NOTENOUGH:
                Debug.Log("钻石不足");
                MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
                LimitUi(true);
                break;
            case (int)enumJiangHuReset.JIANGHU_RES_FULL:
                Debug.Log("今天扫荡次数达到上限");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("今天扫荡次数达到上限", new Vector3(0, 0, -1));
                LimitUi(true);
                break;
            case (int)enumJiangHuReset.JIANGHU_RES_HALFWAY:
                Debug.Log("一次挑战都没完成");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("一次挑战都没完成", new Vector3(0, 0, -1));
                LimitUi(true);
                break;
        }

        // The new sweep count is stored for every state. The JiangHuResetButtonSet call at the end
        // of SweepEffect then shows the next cost or the limit.
        m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nResetCount = node.sRestCount;
    }

    /// <summary>
    /// Animates a sweep through the normal carousel. It steps right (current - 1) times with zero
    /// tween time toward floor 1, then pauses 0.2 s. It then steps left (max - 1) times, sharing
    /// 1.5 s. Finally it unlocks the UI and refreshes the labels and sweep button.
    /// </summary>
    public IEnumerator SweepScuess()
    {
        float allTime = 1.5f;
        int allFloor = m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex;
        // allTime is a float, so the division is a float division. For example, max floor 20 gives
        // 0.075 s per step, and each step waits 0.085 s.
        float eachTime = allTime / allFloor;
        int current = m_nCurrentChallengeIndex;
        for (int i = 1; i < current; i++)
        {
            rightMove(0f);
            yield return new WaitForSeconds(0f);
        }
        yield return new WaitForSeconds(0.2f);
        for (int j = 1; j < allFloor; j++)
        {
            leftMove(eachTime);
            yield return new WaitForSeconds(eachTime + 0.01f);
        }

        yield return new WaitForSeconds(1.5f);
        LimitUi(true);
        CurrentSetInfo();
        JiangHuResetButtonSet();
    }

    public IEnumerator SweepEffect()
    {
        // If the panel was closed before the coroutine started, there is nothing to animate.
        if (m_JiangHuChallengeWindow == null)
            yield break;

        // The drag area is hidden during the effect and shown again after the prefab is destroyed.
        GameObject Move = GameObject.Find("JiangHuChallengePanel/Move");
        Move.SetActive(false);

        if (null == m_JhEffectWindow)
        {
            // The prefab is parented under the panel, so destroying the panel also removes it.
            m_JhEffectWindow = LoadResources.GetResourceObject("Windows/JiangHuChallenge/MovePreafb", m_JiangHuChallengeWindow.transform);
        }
        float allTime = 1.5f;
        float allFloor = 10;
        float eachTime = allTime / allFloor;
        int current = 0;
        int currentMonsterId = 0;
        // The effect's seven roles show the monsters of floors 1 to 7 (array entries 0 to 6), with
        // name and half-body head.
        for (int j = 0; j < 7; j++)
        {
            currentMonsterId = JIANGHUCHALLENGE_MONSTER_ID[j];
            m_JhEffectWindow.transform.FindChild("AllRole/Role" + j + "/Name").GetComponent<UILabel>().text = m_DataBase.monster[currentMonsterId].m_strName;
            UITexture texture = m_JhEffectWindow.transform.FindChild("AllRole/Role" + j + "/Icon").GetComponent<UITexture>();
            texture = StaticTool.SetHalfBody(texture, m_DataBase.monster[currentMonsterId].m_strAllHead, false);
            Debug.LogError("m_DataBase.monster[currentMonsterId].m_strAllHead" + m_DataBase.monster[currentMonsterId].m_strAllHead);
        }

        // Ten 0.1 s steps each shift every role one slot further left, with wrapping. In step 1
        // (current 0), role j goes to slot j - 1 and role 0 goes to slot 6. current then wraps to
        // 6, so in step 2 role j goes to slot j + 5 mod 7, which is j - 2.
        for (int i = 1; i <= 10; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                GameObject currentObj = m_JhEffectWindow.transform.FindChild("AllRole/Role" + j).gameObject;
                TweenScale currentTweenScale = currentObj.GetComponent<TweenScale>();
                int index = j - 1 + current;
                if (index > 6)
                    index = index - 7;
                if (index < 0)
                    index = index + 7;
                // Slot 3 is full size, slots 2 and 4 are 0.85, and slot 1 is 0.7. Slots 0, 5 and 6
                // keep their current scale.
                if (index == 2)
                {
                    iTween.ScaleTo(currentObj, iTween.Hash("x", 0.85, "y", 0.85, "time", 0.1));
                }
                else if (index == 3)
                {
                    iTween.ScaleTo(currentObj, iTween.Hash("x", 1, "y", 1, "time", 0.1));
                }
                else if (index == 4)
                {
                    iTween.ScaleTo(currentObj, iTween.Hash("x", 0.85, "y", 0.85, "time", 0.1));
                }
                else if (index == 1)
                {
                    iTween.ScaleTo(currentObj, iTween.Hash("x", 0.7, "y", 0.7, "time", 0.1));
                }
                // iTween.MoveTo with a plain Vector3 targets world space, so the slot's local
                // position is converted through this object's transform.
                Vector3 localPos = transform.TransformPoint(JIANGHU_CHALLENGE_POS[index]);             
                iTween.MoveTo(currentObj, localPos, 0.1f);
            }
            current--;
            if (current == -1)
            {
                current = 6;
            }
            yield return new WaitForSeconds(0.1f);
        }

        // Destroys the effect prefab and shows the real carousel again before it is refilled.
        Destroy(m_JhEffectWindow);
        m_JhEffectWindow = null;
        Move.SetActive(true);
     
        // After the effect, the seven slots are refilled starting from the slot now at the far left,
        // so each floor lands on the slot where the ring rotation has left it.
        int currentIndex = (7 - m_nCurrentPic) % 7 - 1;
        // For example, m_nCurrentPic 0 gives a start value of -1, so slot 0 gets floor current -
        // 3. m_nCurrentPic 2 gives 4, so slot 5 gets current - 3, then slot 6, then slot 0, and so
        // on.
        for (int i = 0; i < 7; i++)
        {
            currentIndex++;
            if (currentIndex == 7)
            {
                currentIndex = 0;
            }
            ShowPicInfo(m_nCurrentChallengeIndex - 3 + i, currentIndex);
        }
        // Unlocks the controls and refreshes the labels and sweep button for the centered floor.
        LimitUi(true);
        CurrentSetInfo();
        JiangHuResetButtonSet();
    }

    /// <summary>
    /// Rotates the ring one slot left, which advances the centered floor by one once FinishMove
    /// runs. Role i tweens to slot i - 1 + m_nCurrentPic, wrapped to 0..6. The role that falls off
    /// the left end is 7 - m_nCurrentPic, with 7 wrapping to 0; it jumps straight to slot 6 and
    /// FinishMove gives it the new far-right floor.
    /// </summary>
    public void leftMove(float time)
    {
        Debug.Log("左移");
        // && binds tighter than ||, so this reads (floor ≥ max and max ≠ 100) or floor == 100. The
        // player can browse up only to the reached floor, and never past 100.
        if (m_nCurrentChallengeIndex >= m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex && m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex != 100 || m_nCurrentChallengeIndex == 100)
            return;
        m_nJiangHuChallengeMoveFlag = 0;
        Debug.LogWarning("m_nCurrentPic  :  " + m_nCurrentPic);

        for (int i = 0; i < 7; i++)
        {
            GameObject currentObj = GameObject.Find("JiangHuChallengPanel/Role" + i);
            TweenScale currentTweenScale = currentObj.GetComponent<TweenScale>();
            int index = i - 1 + m_nCurrentPic;
            if (index > 6)
                index = index - 7;
            if (index < 0)
                index = index + 7;
            // For example, m_nCurrentPic 0 gives 7, which wraps to role 0. Role 0's slot is 0 - 1
            // + 0 = -1, which wraps to 6, so it is the role that jumps to the far right.
            m_nJiangHuChallengeIndex = 7 - m_nCurrentPic;

            if (m_nJiangHuChallengeIndex == 7)
                m_nJiangHuChallengeIndex = 0;
            if (index == 2)
            {
                iTween.ScaleTo(currentObj, iTween.Hash("x", 0.85, "y", 0.85, "time", time));
            }

            else if (index == 3)
            {
                iTween.ScaleTo(currentObj, iTween.Hash("x", 1, "y", 1, "time", time));
            }
            else if (index == 4)
            {
                iTween.ScaleTo(currentObj, iTween.Hash("x", 0.85, "y", 0.85, "time", time));
            }
            else if (index == 1)
            {
                iTween.ScaleTo(currentObj, iTween.Hash("x", 0.7, "y", 0.7, "time", time));
            }

            Vector3 localPos = transform.TransformPoint(JIANGHU_CHALLENGE_POS[index]);
            if (i == m_nJiangHuChallengeIndex)
            {
                // Setting the position directly, rather than tweening it, keeps the wrapping role
                // from sliding across the whole row.
                currentObj.transform.localPosition = JIANGHU_CHALLENGE_POS[6];
                StartCoroutine(FinishMove(time));

            }
            else
            {               
                iTween.MoveTo(currentObj, localPos, time);              
            }

        }

        // The ring offset goes down by one and wraps from -1 to 6, so the next left move picks the
        // following role to wrap.
        m_nCurrentPic--;
        if (m_nCurrentPic == -1)
        {
            m_nCurrentPic = 6;
           
        }
    }

    /// <summary>
    /// Mirror of leftMove: it rotates one slot right and lowers the floor by one in FinishMove.
    /// Role i moves to slot i + 1 + m_nCurrentPic, wrapped; that value is never negative, so only
    /// the upper wrap is checked. Role 6 - m_nCurrentPic jumps to slot 0 and later gets floor
    /// current - 3.
    /// </summary>
    public void rightMove(float time)
    {
        Debug.Log("右移");
        Debug.Log("当前挑战劫数为  ： " + m_nCurrentChallengeIndex);
        // Floor 1 is the lower stop unless max is 100. In that case a right move from floor 1 goes
        // ahead, and FinishMove wraps the floor to 100.
        if (m_nCurrentChallengeIndex == 1 && m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex != 100)
            return;
        m_nJiangHuChallengeMoveFlag = 1;
        Debug.LogWarning("m_nCurrentPic  :  " + m_nCurrentPic);

        for (int i = 0; i < 7; i++)
        {
            GameObject currentObj = GameObject.Find("JiangHuChallengPanel/Role" + i);
            TweenScale currentTweenScale = currentObj.GetComponent<TweenScale>();
            int index = i + 1 + m_nCurrentPic;
            if (index > 6)
                index = index - 7;
            m_nJiangHuChallengeIndex = 6 - m_nCurrentPic;
            // Slot 3 is full size, slots 2 and 4 are 0.85, and slot 5 is 0.7. Slots 0, 1 and 6
            // keep their current scale.
            if (index == 4)
            {
                iTween.ScaleTo(currentObj, iTween.Hash("x", 0.85, "y", 0.85, "time", time));
            }

            else if (index == 3)
            {
                iTween.ScaleTo(currentObj, iTween.Hash("x", 1, "y", 1, "time", time));
            }
            else if (index == 5)
            {
                iTween.ScaleTo(currentObj, iTween.Hash("x", 0.7, "y", 0.7, "time", time));
            }
            else if (index == 2)
            {
                iTween.ScaleTo(currentObj, iTween.Hash("x", 0.85, "y", 0.85, "time", time));
            }

            Vector3 localPos = transform.TransformPoint(JIANGHU_CHALLENGE_POS[index]);
            if (i == m_nJiangHuChallengeIndex)
            {
                currentObj.transform.localPosition = JIANGHU_CHALLENGE_POS[0];
                StartCoroutine(FinishMove(time));
            }
            else
            {
                iTween.MoveTo(currentObj, localPos, time);
            }

        }

        // The ring offset goes up by one and wraps from 7 to 0, undoing one leftMove step.
        m_nCurrentPic++;
        if (m_nCurrentPic == 7)
        {
            m_nCurrentPic = 0;
        }
    }

    /// <summary>
    /// Records the press position when the move button is pressed, as a second way to start the
    /// drag besides the tag check in Update.
    /// </summary>
    public void JiangHuChallenge_MoveBt_Event()
    {
        m_vClickPos = Input.mousePosition;
    }

    /// <summary>
    /// A release more than 1 pixel right of the press calls rightMove (lower floor), and one more
    /// than 1 pixel left calls leftMove (higher floor). Smaller drags only refresh. The controls
    /// stay locked for 1 s, longer than the 0.5 s tween, and the labels and sweep button are
    /// refreshed afterwards.
    /// </summary>
    public IEnumerator JiangHuChallengeMove()
    {
        Debug.Log("移动");
        Debug.Log(m_vClickPos + "  " + Input.mousePosition);
        if (Input.mousePosition.x - m_vClickPos.x > 1)
        {
            LimitUi(false);
            rightMove(0.5f);
        }
        else if (Input.mousePosition.x - m_vClickPos.x < -1)
        {
            LimitUi(false);
            leftMove(0.5f);
        }
        // Resets the drag start so that the next release without a recorded press does nothing.
        m_vClickPos = Vector3.zero;

        yield return new WaitForSeconds(1f);
        LimitUi(true);
        CurrentSetInfo();
        JiangHuResetButtonSet();

    }

    /// <summary>
    /// Switches the colliders of the drag area, close, kill and reset buttons together; false
    /// blocks input during animations.
    /// </summary>
    public void LimitUi(bool show)
    {
        GameObject.Find("JiangHuChallengePanel/Move").GetComponent<BoxCollider>().enabled = show;
        GameObject.Find("JiangHuChallengePanel/CloseButton").GetComponent<BoxCollider>().enabled = show;
        GameObject.Find("JiangHuChallengPanel/KillButton").GetComponent<BoxCollider>().enabled = show;
        GameObject.Find("JiangHuChallengPanel/ReSetButton").GetComponent<BoxCollider>().enabled = show;
    }

    /// <summary>
    /// Waits for the tween to finish, then applies the floor change. A left move adds 1 (101 wraps
    /// to 1) and refills the wrapped role with floor + 3. A right move subtracts 1 (0 wraps to 100)
    /// and refills it with floor - 3. The direction and role fields are read when the wait ends.
    /// </summary>
    IEnumerator FinishMove(float time)
    {
        yield return new WaitForSeconds(time);
        if (m_nJiangHuChallengeMoveFlag == 0)//左移
        {
            m_nCurrentChallengeIndex++;
            Debug.Log("左移结束后   当前的劫数m_nCurrentChallengeIndex为  ：   " + m_nCurrentChallengeIndex);
            if (m_nCurrentChallengeIndex > 100)
            {
                m_nCurrentChallengeIndex = 1;
            }
            ShowPicInfo(m_nCurrentChallengeIndex + 3, m_nJiangHuChallengeIndex);
        }
        else if (m_nJiangHuChallengeMoveFlag == 1)//右移
        {
            m_nCurrentChallengeIndex--;
            Debug.Log("右移结束后   当前的劫数m_nCurrentChallengeIndex为  ：   " + m_nCurrentChallengeIndex);
            if (m_nCurrentChallengeIndex < 1)
            {
                m_nCurrentChallengeIndex = 100;
            }
            ShowPicInfo(m_nCurrentChallengeIndex - 3, m_nJiangHuChallengeIndex);
        }
        CurrentSetInfo();
    
    }

    /// <summary>
    /// Draws floor nCount on slot role index. Cleared floors below max show head, name and the
    /// state marker. The max floor shows head and name with the marker hidden. Floors above max up
    /// to 100, and floors below 1, get the placeholder head with an empty name. Floors above 100
    /// get the placeholder with "敬请期待".
    /// </summary>
    private void ShowPicInfo(int nCount, int index)
    {
        int monID = 0;
        // monID stays 0 outside 1 to 100; only branches that handle floors 1 to 100 read the
        // monster table with it.
        if (nCount > 0 && nCount < 101)
        {
            monID = JIANGHUCHALLENGE_MONSTER_ID[nCount - 1];
        }
        Debug.LogError(monID);
        
        GameObject currentObj = GameObject.Find("JiangHuChallengPanel/Role" + index + "Icon");
        UITexture texture = GameObject.Find("JiangHuChallengPanel/Role" + index + "Icon").GetComponent<UITexture>();
        // Floors below max count as cleared. The state marker is placed on the role at (0,
        // -17.91); the other branches hide it at y = 2000.
        if (nCount < m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex && nCount > 0 && nCount < 101)
        {
            Debug.Log(monID + string.Empty);
            texture = StaticTool.SetHalfBody(texture, m_DataBase.monster[monID].m_strAllHead, false);
            currentObj.transform.localPosition = currentObj.transform.localPosition + new Vector3(0, 0, -0.01f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "State").transform.localPosition = new Vector3(0, -17.91f, -2f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "Name").GetComponent<UILabel>().text = m_DataBase.monster[monID].m_strName;
        }
        else if (nCount > 100)
        {
            Debug.LogWarning("还未开启的！");
            texture = StaticTool.SetHalfBody(texture, "warrior_h", true);
            currentObj.transform.localPosition = currentObj.transform.localPosition + new Vector3(0, 0, -0.01f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "State").transform.localPosition = new Vector3(0, 2000, 0f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "Name").GetComponent<UILabel>().text = "敬请期待";
        }
        else if (nCount < 1)
        {
            Debug.LogWarning("1层之前的！");
            texture = StaticTool.SetHalfBody(texture, "warrior_h", true);
            currentObj.transform.localPosition = currentObj.transform.localPosition + new Vector3(0, 0, -0.01f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "State").transform.localPosition = new Vector3(0, 2000, 0f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "Name").GetComponent<UILabel>().text = string.Empty;
        }
        else if (nCount == m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex)
        {
            texture = StaticTool.SetHalfBody(texture, m_DataBase.monster[monID].m_strAllHead, false);
            currentObj.transform.localPosition = currentObj.transform.localPosition + new Vector3(0, 0, -0.01f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "State").transform.localPosition = new Vector3(0, 2000, 0f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "Name").GetComponent<UILabel>().text = m_DataBase.monster[monID].m_strName;
        }
        else if (nCount > m_GameSocket.m_jiangHuChallengeMessage.m_JiangHuInitNode.m_nMaxIndex && nCount < 101)
        {
            texture = StaticTool.SetHalfBody(texture, "warrior_h", true);
            currentObj.transform.localPosition = currentObj.transform.localPosition + new Vector3(0, 0, -0.01f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "State").transform.localPosition = new Vector3(0, 2000, 0f);
            GameObject.Find("JiangHuChallengPanel/Role" + index + "Name").GetComponent<UILabel>().text = string.Empty;
        }

    }

    #endregion

    /// <summary>
    /// On E_SUC, this sets the battle origin, targets the centered floor's monster, looks up its
    /// map id and enters the raid. Any other state does nothing.
    /// </summary>
    void JiangHuAskChallengeResponse()
    {
        JiangHuAskChallengeNode node = m_GameSocket.m_jiangHuChallengeMessage.m_jiangHuAskChallengeNode;
        if (node.sState == (int)enumSucState.E_SUC)
        {
            MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.JIANGHUTIAOZHAN;
            BattleHandle.m_targetId = JIANGHUCHALLENGE_MONSTER_ID[m_nCurrentChallengeIndex-1];
            int mapId = MainScript.GetDataBase.monster[BattleHandle.m_targetId].m_nMapID;
            MainScript.GetAnchor.GetComponent<BattleHandle>().SendEnterRaid(mapId);
        }
    }

    /// <summary>
    /// 回馈数据
    /// </summary>
    /// <param name="state"></param>
    public void ReceiveData(ReceiveState state)
    {
        // Dispatches server replies by ReceiveState to their handlers; states not listed are
        // ignored. JhOpen follows the E_GET_ALL request and draws the panel from the init node
        // that the reply filled.
        switch (state)
        {
            case ReceiveState.JhResponse://江湖挑战返回
                JiangHuChallengeResponse();
                break;
  
            case ReceiveState.JhOpen://江湖初始化
                OpenJianghuWindow();
                break;          
            case ReceiveState.Jhreset://江湖重置
                JiangHuSweepReward();
                break;       
            case ReceiveState.JhAskResponse://江湖挑战请求
                JiangHuAskChallengeResponse();
                break;
            default:
                break;
        }
    }

}
