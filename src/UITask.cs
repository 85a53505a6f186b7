/*
 * Drives the quest user interface. It builds the quest-list window from the task state held in the
 * game socket's task container, keeps the main-panel quest bar current, and turns clicks on map
 * NPCs and monsters into task completion, battle requests or item gathering. It also runs story
 * dialogue, the timed wanted-quest board, the cipher-answer panel, and automatic pathing toward a
 * task target. The task list is read by fixed slot: 0 main, 2 wanted, 3 cipher, 4 cycle and 5
 * post-station. Button indexes encode the target row: 1 to 6 select taskList[index - 1], SUB_START
 * + i selects subTaskList[i], and DAILY_START + i selects daily slot i. Start caches the socket
 * and scene root, and Update then polls each frame for the gather bar, the wanted countdown and
 * the cipher countdown.
 */
using UnityEngine;
using System.Collections;
using Client;
using System.Collections.Generic;
using System;

/// <summary>
/// Besides handling its own UI callbacks, the class looks itself up through
/// MainScript.GetAnchor.GetComponent&lt;UITask&gt;() in several places, so it is expected to sit on
/// the anchor object.
/// </summary>
public class UITask : MonoBehaviour {

    /// <summary>
    /// Assigned in Start from MainScript; every read of task, item, money and role data in this
    /// class goes through it, so nothing here may run before Start.
    /// </summary>
    GameSocket _gameSocket;

    /// <summary>
    /// Offset added to a sub-quest's list position to form its button index: 100 + i maps back to
    /// subTaskList[i] in Quest_OperateBt_Evetn. GetNumberChinese also reuses it as the divisor for
    /// the hundreds digit.
    /// </summary>
    private const int SUB_START = 100;

    /// <summary>
    /// Offset for daily-quest button indexes (200 + daily slot), kept apart from the sub range so
    /// TaskDaily_Event and RemoveDailyTaskItem can recover the slot. The main-panel post-station
    /// label also prints it as the round total.
    /// </summary>
    private const int DAILY_START = 200;

    /// <summary>
    /// Cached in Start; AutoTask uses its NPC object dictionary to wait for a target NPC to spawn
    /// and its PlayerMove to walk there.
    /// </summary>
    private GameRoleInfoHandle _roleHandle;

           //日常任务
    GameObject fastButton;
    /// <summary>
    /// Quest list window, loaded lazily by Open_TaskWindow and destroyed by Quest_CloseBt_Event;
    /// every row lookup below assumes it is non-null.
    /// </summary>
    public GameObject m_QuestWindow;
           //NPC
    public GameObject m_NpcWindow;
           //采集
    public GameObject m_CollectWindow;
           //通缉
    public GameObject m_WantedWindow;
    /// <summary>
    /// Real-time stamp of the last wanted-countdown tick. Update compares it against
    /// Time.realtimeSinceStartup so UpdateQuestWantedTime runs about once per second, independent
    /// of frame rate and time scale.
    /// </summary>
    private float m_nWantedQuestTime;
    /// <summary>
    /// Slot 0 to 3 of wantedInfo whose quest is being given up; written just before SendWantedfail,
    /// either by a timeout in UpdateQuestWantedTime or by the abandon button.
    /// </summary>
    public int wantedFailIndex;
           //密函
    public GameObject m_ThuggeryWindow;
    /// <summary>
    /// Child panel of the NPC window, looked up in ShowThuggeryCipherPanel; it goes away whenever
    /// Npc_CloseBt_Event destroys the NPC window.
    /// </summary>
    public GameObject m_CipherWindow;
    private float m_nThuggeryTime;
    /// <summary>
    /// Cipher countdown state: -2 means idle, 1 to 6 counts seconds since the cipher panel opened,
    /// and reaching 7 in Update is a timeout. Trace: the panel opens with 1 and shows 5; each
    /// second Update shows 6 minus the flag and increments it, so the display runs 5, 5, 4, 3, 2,
    /// 1, 0 before the timeout closes the window and sends a wrong answer.
    /// </summary>
    private int m_nThuggeryAnswerFlag = -2;
    /// <summary>
    /// Set to 1 by gatherItemHandle while the gather bar fills, and back to 0 when Update finishes
    /// the gather or CancelCollect aborts it. PlayYiZhan also checks it so it does not interrupt a
    /// gather.
    /// </summary>
    public int m_nCollectFlag;
           //日常任务NPC
    public GameObject m_NpcQuestWindow;
           //剧情
    public GameObject m_StoryWindow;
    /// <summary>
    /// The story step currently on screen; Story_NextBt_Event advances it by table id.
    /// </summary>
    public BaseStoryTemplate m_nStoryNode;
    private UILabel m_UILabel;
    /// <summary>
    /// When true, the next-button handler redraws the current story step instead of advancing. Only
    /// ShowStoryData writes it, and it sets it to false.
    /// </summary>
    private bool m_nStoryWordFlag;
    private int m_nStoryWordCount;
    private float m_nStoryTime;
    public QUESTTYPE gatherType;       //采集资源的任务类型
    public int clickNpcId;               //NPC  目标  ，但任务状态不同  对应按钮不同
    public int curTaskId;

    //驿站寻路 
    public TaskManageNode m_nTaskFindNode = new TaskManageNode();
    public int m_nTaskFindTarger;                          // 1 npc  2 mapmove  3 monster  4 getitem 5完成任务
    public QUESTTYPE m_nTaskFindType;                       //任务类型
    public int m_nTaskFindMapId;                                //查找地图ID
    public int m_nTaskObjectId;                                 //目标ID
    /// <summary>
    /// Models spawned for the running story; ClearStoryNpc destroys them when the story ends.
    /// </summary>
    private List<GameObject> storyNpc = new List<GameObject>();
    public bool bIsTask = true;      //如果为假 NPC任务界面不能开启
    private Vector3 m_vClickPos = Vector3.zero;                                //为避免出现点击主界面任务框打开NPC界面的情况

    /// <summary>
    /// MainPanel_Quest row that UpdateQuestWantedTime rewrites each second. ShowMainPanelQuestWait
    /// records it, and UpdateQuestWantedTime forces it to 1 whenever the main quest occupies row 0.
    /// </summary>
    private int mainWantedIndex;     //主界面显示通缉的index
    /// <summary>
    /// Found by name in Start; story NPC holders are parented here.
    /// </summary>
    private Transform m_sceneRoot;



    /// <summary>
    /// Filled by FindNpc from ComputeModelPos; with zero inputs it becomes (0, 75, 0).
    /// </summary>
    public Vector3 m_nTaskPosition = new Vector3(0, 0, 0);                  //目标位置

    private Transform mainPanel;

    #region the variables
    /// <summary>
    /// True when the main quest is acceptable but the role's level is below the quest's level. The
    /// main-panel button then carries index 10, which only opens the daily panel.
    /// </summary>
    public bool UnTaskLevel;

    /// <summary>
    /// TaskFindTarget clears both targets and sets at most one; AutoTask walks to the NPC when
    /// m_targetNpc is non-zero, otherwise to the monster, and does nothing when both are zero.
    /// </summary>
    public int m_targetMonsterId;
    public int m_targetNpc;
    #endregion

    private int _storyId;
    // 通缉变量
    public Transform WantedLabel;
    public Transform WantedMove;
    /// <summary>
    /// Backing field for freezeWantedMove. While true, Wanted_UpdateBt_Event ignores refresh
    /// clicks; ShowWantedBarResultStart clears it when the refresh animation begins.
    /// </summary>
    bool _freezeWantedMove = false;
    [HideInInspector]
    public bool freezeWantedMove
    {
        get
        {
            return _freezeWantedMove;
        }
        set
        {
            _freezeWantedMove = value;
        }
    }
    public Transform wantedUpdate;
    public Transform wangtedSurPanel;
    /// <summary>
    /// Seconds left on the accepted wanted quest. 900 is fifteen minutes; it is reset to 900 after
    /// a timeout and overwritten from the server value in ShowWantedData.
    /// </summary>
    public float surWantedTime = 900;

    Transform MainPanel_QuestShow;

    /// <summary>
    /// True while the post-station auto-run coroutines are looping. Quest_OperateBt_Evetn refuses
    /// any button other than index 6 while it is set.
    /// </summary>
    public bool autoPlayYizhanFlag = false;
    private int autoLabelCount = 0;


    /// <summary>
    /// Objects destroyed and cleared by DeleteQuestNode each time the quest window opens or closes.
    /// </summary>
    List<GameObject> m_nQuestList = new List<GameObject>();
    public bool showRefreshCollectTip = true;


    /// <summary>
    /// Reset to true when the NPC window opens or closes, and set to false after a completed quest
    /// is submitted from the NPC button.
    /// </summary>
    public bool taskButtonHandle = true;

    public bool canXun = true;

    /// <summary>
    /// Local scale applied to story NPC models when LoadStoryNpc instantiates them.
    /// </summary>
    Vector3 m_vModelScal = new Vector3(220, 220, 220);


    /// <summary>
    /// Chinese numerals for 0 through 10, indexed directly by value. The daily title and
    /// GetNumberChinese use it, so any index above 10 throws IndexOutOfRangeException.
    /// </summary>
    public static string[] NUMBER_SHOW = new string[]
    {
            "零", "一", "二", "三", "四",
            "五", "六", "七", "八", "九",
            "十" 
    };

    /// <summary>
    /// Forty pass phrases, indexed 0 to 39. A cipher quest stores its correct index as text in
    /// m_strGetoption, and ShowThuggeryCipherPanel draws decoy indexes with Random.Range(0, 40),
    /// which matches this length.
    /// </summary>
    public static string[] THUGGERY_QUEST_SLOGAN = new string[]{
          "九天碎片","芝麻开门", "青山不改绿水长流", "霜叶红于二月花", "三河合水万年流",
          "停车坐爱枫林晚", "草是绿的牛是黄的", "一派溪山千古秀", "龙舌草", "武林至尊",
          "楼兰古尸", "失之东隅收之桑榆", "带着铃铛去做贼", "登高能赋","调虎离山",
          "冬寒抱冰", "弃车保帅", "翻手为云覆手为雨", "反其道而行之", "焚林而田竭泽而渔",
          "九天残卷", "血玉寒光", "峰回路转", "月黑风高" , "富可敌国",
          "一步登天", "破釜沉舟", "明大复心一","夏热握火" ,"九天之上", 
          "重见天日", "掩其无备", "趁你病要你命","一不做二不休","日出东方唯我不败",
          "锐不可当", "伪君子","天予大任赐我神功","一步登天","一统江湖千秋万代"
    };

    #region the cycle



    /// <summary>
    /// Caches shared references. Update and most handlers dereference _gameSocket, so they depend
    /// on this having run first; "SceneRoot" must exist in the scene or Find returns null and the
    /// .transform access throws.
    /// </summary>
    void Start()
    {
        _gameSocket = MainScript.m_GameSocket;
        m_sceneRoot = GameObject.Find("SceneRoot").transform;
        _roleHandle = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>();
    }

    /// <summary>
    /// Three polled jobs run each frame: recording clicks on main-panel task entries, advancing the
    /// gather bar, and ticking the wanted and cipher countdowns once per real-time second.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Only clicks whose last NGUI hit carries the "mainTask" tag are recorded.
            if (UICamera.lastHit.transform != null && UICamera.lastHit.transform.tag == "mainTask")
            {
                m_vClickPos = Input.mousePosition;
            }
        }
        // The gather bar gains 0.008 per frame, so it fills after 125 frames: about two seconds at
        // 60 fps, longer at lower frame rates.
        if (m_nCollectFlag == 1)
        {
            var bar = m_CollectWindow.transform.FindChild("CollectItemPanel_Bar").gameObject;
            bar.GetComponent<UIFilledSprite>().fillAmount += 0.008f;
            if (bar.GetComponent<UIFilledSprite>().fillAmount >= 1)
            {
                // Clearing the flag first keeps the next frame from finishing the same gather
                // again.
                m_nCollectFlag = 0;
                // The window closes before the completion is sent. The completion uses
                // m_nTaskFindNode, which gatherItemHandle set to the quest that started the gather.
                CloseCollectWindow();
                MainScript.GetAnchor.GetComponent<TaskHandle>().SendComplete(m_nTaskFindNode, clickNpcId);
            }
        }
        // quest wanted time update
        if (_gameSocket.taskCon.taskList[2].nState == QUESTSTATUS.ACCEPTED)
        {
            // Wall-clock time is used so the countdown keeps pace even when Time.timeScale
            // changes.
            float nWantedQuestTime = Time.realtimeSinceStartup;
            if (nWantedQuestTime - m_nWantedQuestTime >= 1.0f)
            {
                UpdateQuestWantedTime();

                // The stamp is taken from this tick rather than advanced by exactly one second, so
                // a slow frame pushes later ticks back.
                m_nWantedQuestTime = nWantedQuestTime;
            }
        }

        // quest thuggery time update
        if (m_nThuggeryAnswerFlag > 0)
        {
            // Only runs while a cipher countdown is active, meaning the flag is positive.
            float nThuggeryTime = Time.realtimeSinceStartup;
            if (nThuggeryTime - m_nThuggeryTime >= 1.0f)
            {
                if (m_CipherWindow != null && m_CipherWindow.activeSelf)
                {
                    // The label can be null-guarded here because the cipher panel lives inside the
                    // NPC window, which may already have been destroyed.
                    m_CipherWindow.transform.Find("NpcPanel_CipherTime").GetComponent<UILabel>().text = (6 - m_nThuggeryAnswerFlag).ToString();
                }
                ++m_nThuggeryAnswerFlag;
                // Seven means six one-second ticks have passed since the panel opened with the
                // flag at 1.
                if (m_nThuggeryAnswerFlag == 7)
                {
                    // On timeout the NPC window is closed, answer 0 (wrong) is sent for the cipher
                    // quest in slot 3, and the flag returns to idle so the countdown stops.
                    Npc_CloseBt_Event(0);
                    MainScript.GetAnchor.GetComponent<TaskHandle>().SendThugAnswer(_gameSocket.taskCon.taskList[3].nid, 0);
                    m_nThuggeryAnswerFlag = -2;
                }
                m_nThuggeryTime = nThuggeryTime;
            }
        }
    }

    #endregion

    #region quest panel event
    /// <summary>
    /// 打开任务界面
    /// </summary>
    /// <param name="index"></param>
    public void Open_TaskWindow(int index)
    {
        // Old rows are removed first so a reopened window does not stack new rows over stale ones.
        DeleteQuestNode();
        if (null == m_QuestWindow)
        {
            // The window is created once; later calls reuse it until Quest_CloseBt_Event destroys
            // it.
            m_QuestWindow = LoadResources.GetResourceObject("Windows/QuestPanel/QuestPanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_QuestWindow);
        }
        // Forces the window back to the panel origin each time it is shown.
        m_QuestWindow.transform.localPosition = new Vector3(0, 0, 0);
        QuestPanelInitialize();
        ShowQuestData(index);
    }

    /// <summary>
    /// Activates the window, fills the header counters and resets m_nCycPos, so ShowQuestData must
    /// run after this to record the cycle row again.
    /// </summary>
    public void QuestPanelInitialize()
    {
        m_QuestWindow.SetActive(true);
        Transform questBar = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar");
        // Shows how many of item 50010 the bag holds.
        m_QuestWindow.transform.Find("xuantieLable").GetComponent<UILabel>().text = _gameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50010).ToString();
        //goldLable显示更改
        var goldValue = _gameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
        string goldStr = goldValue.ToString();
        // Gold of 10000 or more is shown in units of 万 (ten thousand); for example, 20000 shows as
        // "2万".
        if (goldValue >= 10000)
        {
            goldValue = goldValue / 10000;
            goldStr = goldValue + "万";
        }
        m_QuestWindow.transform.Find("goldLable").GetComponent<UILabel>().text = goldStr;
        // Zero means no cycle row; ShowQuestData sets the real row when the cycle quest is shown.
        m_nCycPos = 0;
    }

    /// <summary>
    /// Destroys every row under the task bar.
    /// </summary>
    public void RemoveQuestList()
    {
        if (m_QuestWindow == null)
        {
            return;
        }
        var questBar = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar");
        int count = questBar.childCount;
        // Unity's Destroy is deferred to the end of the frame, so childCount and GetChild(index)
        // stay valid through this loop.
        for (int index = 0; index < count; ++index)
        {
            Transform child = questBar.GetChild(index);

            Destroy(child.gameObject);
        }
    }



    /// <summary>
    /// Builds one row per visible quest in a fixed order: main, wanted, cipher, subs, cycle,
    /// dailies, post station. Row n is placed at y = -232 * n and named "QuestTemplate(Clone)n",
    /// and later lookups find rows by that name. A non-zero index scrolls the bar to the cycle row.
    /// </summary>
    public void ShowQuestData(int index)
    {
        if (m_QuestWindow == null)
        {
            return;
        }

        GameObject questBar = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar").gameObject;

        //创建模板，有几个创建几个
        int questShowCount = 0;

        // main quest
        TaskManageNode currentQuestNode = _gameSocket.taskCon.taskList[0];
        // The main quest row is always built, in row 0, whatever its state.
        InstantiateQuest(questShowCount, questBar, new Vector3(0, -232, 0), "Windows/QuestPanel/QuestTemplate");
        ShowQuestPanelMainQuest(currentQuestNode, questShowCount, currentQuestNode.baseTask);
        // Button index 1 makes Quest_OperateBt_Evetn path to taskList[0].
        questBar.transform.Find("QuestTemplate(Clone)" + questShowCount + "/FindQuest").GetComponent<UIGameButtonMessage>().index = 1;
        // The CYCQuestNeed block is removed from every row except the cycle row, which keeps it
        // for the fast-finish checkbox and button used by Quest_FastBt_Event.
        Destroy(questBar.transform.Find("QuestTemplate(Clone)" + questShowCount + "/CYCQuestNeed").gameObject);
        ShowQuestPanelQuestReward(currentQuestNode, questShowCount);
        ++questShowCount;

        // Dragging starts disabled and is enabled again only when at least one sub-quest row is
        // added.
        m_QuestWindow.transform.Find("QuestPanel_Move").GetComponent<UIDragPanelContents>().enabled = false;

        // wanted quest
        currentQuestNode = _gameSocket.taskCon.taskList[2];
        // Wanted, cipher, cycle and post-station rows appear only while their quest is accepted or
        // completed.
        if (currentQuestNode.nState == QUESTSTATUS.ACCEPTED || currentQuestNode.nState == QUESTSTATUS.COMPLETED)
        {
            InstantiateQuest(questShowCount, questBar, new Vector3(0, -232, 0), "Windows/QuestPanel/QuestTemplate");
            ShowQuestPanelWantedQuest(currentQuestNode, questShowCount);
            // Index 3 resolves to taskList[2], the wanted slot.
            questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/FindQuest").GetComponent<UIGameButtonMessage>().index = 3;
            Destroy(questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/CYCQuestNeed").gameObject);
            ShowQuestPanelQuestReward(currentQuestNode, questShowCount);
            ++questShowCount;
        }

        // thuggery quest
        currentQuestNode = _gameSocket.taskCon.taskList[3];
        if (currentQuestNode.nState == QUESTSTATUS.ACCEPTED || currentQuestNode.nState == QUESTSTATUS.COMPLETED)
        {
            InstantiateQuest(questShowCount, questBar, new Vector3(0, -232, 0), "Windows/QuestPanel/QuestTemplate");
            ShowQuestPanelThuggeryQuest(currentQuestNode, questShowCount);
            // Index 4 resolves to taskList[3], the cipher slot.
            questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/FindQuest").GetComponent<UIGameButtonMessage>().index = 4;
            Destroy(questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/CYCQuestNeed").gameObject);
            ShowQuestPanelQuestReward(currentQuestNode, questShowCount);
            ++questShowCount;
        }

        // sub quest
        int subTaskNum = _gameSocket.taskCon.subTaskList.Count;
        for (int i = 0; i < subTaskNum; ++i)
        {
            currentQuestNode = _gameSocket.taskCon.subTaskList[i];
            // Sub quests in other states get no row, so their list position i is skipped while
            // questShowCount is not.
            if (currentQuestNode.nState != QUESTSTATUS.ACCEPTED && currentQuestNode.nState != QUESTSTATUS.COMPLETED)
            {
                Debug.Log("该任务不显示: " + i);
                continue;
            }
            InstantiateQuest(questShowCount, questBar, new Vector3(0, -232, 0), "Windows/QuestPanel/QuestTemplate");
            Destroy(questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/CYCQuestNeed").gameObject);
            ShowQuestPanelSubQuest(questShowCount, i);
            // The button keeps the list position rather than the row number, so
            // Quest_OperateBt_Evetn can map 100 + i back to subTaskList[i] even when earlier subs
            // were skipped.
            questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/FindQuest").GetComponent<UIGameButtonMessage>().index = SUB_START + i;
            ShowQuestPanelQuestReward(currentQuestNode, questShowCount);
            ++questShowCount;
            m_QuestWindow.transform.Find("QuestPanel_Move").GetComponent<UIDragPanelContents>().enabled = true;
        }

        // cycle quest
        currentQuestNode = _gameSocket.taskCon.taskList[4];
        if (currentQuestNode.nState == QUESTSTATUS.ACCEPTED || currentQuestNode.nState == QUESTSTATUS.COMPLETED)
        {
            InstantiateQuest(questShowCount, questBar, new Vector3(0, -232, 0), "Windows/QuestPanel/QuestTemplate");
            // The row number is remembered so ShowAccpetCycQuestData, HideCycQuestData and
            // Quest_FastBt_Event can find this row later.
            m_nCycPos = questShowCount;
            ShowQuestPanelCYCQuest(currentQuestNode, questShowCount);
            // This must follow ShowQuestPanelCYCQuest, which writes the row number into the button
            // index; 5 replaces it so the button resolves to taskList[4].
            questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/FindQuest").GetComponent<UIGameButtonMessage>().index = 5;
            ShowQuestPanelQuestReward(currentQuestNode, questShowCount);
            ++questShowCount;
        }
        //daily
        int dailyCount = _gameSocket.taskCon.dailyTask.sNum;
        // Walks the first sNum daily slots; a slot whose id is -1 is empty and gets no row.
        for (int i = 0; i < dailyCount; ++i)
        {
            TaskDailyNode oneDaily = _gameSocket.taskCon.dailyTask.dailyList[i];
            if (oneDaily.nId == -1)
            {
                continue;
            }
            //创建好后-->添加数据-->按钮的index加上常量DAILY_START，以便区分日常任务
            InstantiateQuest(questShowCount, questBar, new Vector3(0, -232, 0), "Windows/QuestPanel/QuestTemplate");
            Destroy(questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/CYCQuestNeed").gameObject);
            ShowQuestPanelDailyQuest(questShowCount, i);
            // The daily button index is 200 plus the slot, and ShowQuestPanelDailyQuest has
            // already redirected its callback to TaskDaily_Event.
            questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/FindQuest").GetComponent<UIGameButtonMessage>().index = DAILY_START + i;
            ShowQuestRewardDaily(oneDaily, questShowCount);
            ++questShowCount;
        }
        //驿站任务
        currentQuestNode = _gameSocket.taskCon.taskList[5];
        if (currentQuestNode.nState == QUESTSTATUS.ACCEPTED || currentQuestNode.nState == QUESTSTATUS.COMPLETED)
        {
            InstantiateQuest(questShowCount, questBar, new Vector3(0, -232, 0), "Windows/QuestPanel/QuestTemplate");
            ShowQuestPaneJianHuGaoJi(currentQuestNode, questShowCount, 1);
            // As with the cycle row, this overrides the row number written by
            // ShowQuestPaneJianHuGaoJi; 6 resolves to taskList[5].
            questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/FindQuest").GetComponent<UIGameButtonMessage>().index = 6;
            Destroy(questBar.transform.Find("QuestTemplate(Clone)" + (questShowCount) + "/CYCQuestNeed").gameObject);
            ShowQuestPanelQuestReward(currentQuestNode, questShowCount);
            ++questShowCount;
        }

        //滚动到循环任务
        if (index != 0 && m_nCycPos > 1)
        {
            // Scrolls so the cycle row sits near the top. For example, with m_nCycPos = 3 the bar
            // moves to y = 570 and the clip centre to y = -590, shifting content by 285 per row
            // after the first.
            questBar.transform.localPosition = new Vector3(2, (m_nCycPos - 1) * 285f, 0);
            questBar.GetComponent<UIPanel>().clipRange = new Vector4(13, -20f + (m_nCycPos - 1) * -285f, 1020, 575);
        }
    }
    //添加模板
    private void InstantiateQuest(int count, GameObject fatherObj, Vector3 pos, string name)
    {
        // Loads one copy of the template under the task bar.
        GameObject questTemplate = LoadResources.GetResourceObject(name, fatherObj.transform);
        questTemplate.transform.parent = fatherObj.transform;
        // The spacing vector is multiplied by the row number; with (0, -232, 0), row 2 sits at y =
        // -464.
        questTemplate.transform.localPosition = count * pos;
        // z is forced to -1 whatever the spacing vector gives.
        questTemplate.transform.localPosition = new Vector3(questTemplate.transform.localPosition.x, questTemplate.transform.localPosition.y, -1);
        // Appending the row number produces names such as "QuestTemplate(Clone)2", and every Find
        // in this class that addresses a row depends on them.
        questTemplate.name += count;
    }
    /// <summary>
    /// 主线任务，
    /// </summary>
    /// <param name="currentQuestNode"></param>
    /// <param name="index"></param>
    /// <param name="currentQuest"></param>
    private void ShowQuestPanelMainQuest(TaskManageNode currentQuestNode, int index, BaseTaskTemplate currentQuest)
    {
        // Fills row `index` for the main quest. The name label is written vertically, and the
        // button caption reads "find target" while the quest can be accepted or is accepted, and
        // "complete" otherwise.
        Transform tran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + index);
        tran.Find("QuestName").GetComponent<UILabel>().text = "[主]\n" + QuestNameLine(currentQuest.m_strTaskname);
        tran.Find("FindQuest").GetComponent<UIGameButtonMessage>().index = 1;
        tran.Find("QuestTarget").GetComponent<UILabel>().text = currentQuest.m_strObjectdes;
        tran.Find("QuestText").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(currentQuest.m_strPaddes);
        if (currentQuestNode.nState == QUESTSTATUS.ACCEPTED || currentQuestNode.nState == QUESTSTATUS.CAN_ACCEPT)
        {
            tran.Find("FindQuest").GetComponentInChildren<UILabel>().text = "寻找目标";
        }
        else
        {
            tran.Find("FindQuest").GetComponentInChildren<UILabel>().text = "完成任务";
        }
    }

    /// <summary>
    /// Same layout as the main row, but the caption reads "find target" only while ACCEPTED; every
    /// other state shows the completion caption.
    /// </summary>
    private void ShowQuestPanelSubQuest(int count, int taskIndex)
    {
        Debug.Log("ShowQuestPanelSubQuest:" + count);
        // taskIndex is the position in subTaskList, not the row number; the two differ when
        // earlier subs were skipped.
        TaskManageNode currentQuestNode = _gameSocket.taskCon.subTaskList[taskIndex];
        if (currentQuestNode == null)
        {
            Debug.LogError("sub task error:" + currentQuestNode.nid);
        }
        BaseTaskTemplate currentQuest = currentQuestNode.baseTask;
        Transform tran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + count);
        tran.Find("QuestName").GetComponent<UILabel>().text = "[支]\n" + QuestNameLine(currentQuest.m_strTaskname);
        tran.Find("FindQuest").GetComponent<UIGameButtonMessage>().index = SUB_START + taskIndex;
        tran.Find("QuestTarget").GetComponent<UILabel>().text = currentQuest.m_strObjectdes;
        tran.Find("QuestText").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(currentQuest.m_strPaddes);
        if (currentQuestNode.nState == QUESTSTATUS.ACCEPTED)
        {
            tran.Find("FindQuest").GetComponentInChildren<UILabel>().text = "寻找目标";
        }
        else
        {
            tran.Find("FindQuest").GetComponentInChildren<UILabel>().text = "完成任务";
        }
    }

    // 玩家每日任务
    public void ShowQuestPanelDailyQuest(int count, int taskIndex)
    {
        //数据
        TaskDailyNode currentQuestNode = _gameSocket.taskCon.dailyTask.dailyList[taskIndex];
        //判断有没有
        if (currentQuestNode == null || !MainScript.GetDataBase.dayToDay.ContainsKey(currentQuestNode.nId))
        {
            Debug.LogError("daily task error:" + currentQuestNode.nId);
            return;
        }
        //参照表格赋值
        BaseTaskDailyTemplate currentQuest = MainScript.GetDataBase.dayToDay[currentQuestNode.nId];
        //找相应区域
        Transform tran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + count);
        // The title is 日常 plus the numeral for slot + 1, so slots 0 to 9 fit NUMBER_SHOW; a slot
        // of 10 or more would index past it.
        string title = "日常" + NUMBER_SHOW[taskIndex + 1];
        tran.FindChild("QuestName").GetComponent<UILabel>().text = "[常]\n\n" + QuestNameLine(title);
        UIGameButtonMessage btnMsg = tran.FindChild("FindQuest").GetComponent<UIGameButtonMessage>();
        btnMsg.index = DAILY_START + taskIndex;
        // Redirecting the callback makes this row's button submit the daily quest instead of
        // pathing.
        btnMsg.functionName = "TaskDaily_Event";
        // Dailies have no target line; their progress goes into the description instead.
        tran.FindChild("QuestTarget").GetComponent<UILabel>().text = string.Empty;
        string showName = ConversionState.GetTextWithNewLine(currentQuest.m_strDesc);


        // Type 8 dailies count held units of item 50082 against a fixed 25, for example "(7/25)";
        // other types show the node's current and total counts.
        if (currentQuestNode.bType == 8)
        {
            int numNow = _gameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50082);
            showName += "（" + numNow + "/25）";
        }
        else
        {
            showName += "（" + currentQuestNode.nCurCount + "/" + currentQuestNode.nAllCount + "）";
        }
        tran.FindChild("QuestText").GetComponent<UILabel>().text = showName;   //任务描述
        //状态判断
        Transform transFastButton = tran.FindChild("FindQuest");
        BoxCollider bc = transFastButton.GetComponent<BoxCollider>();
        UISprite tex = transFastButton.GetComponentInChildren<UISprite>();
        UILabel mText = transFastButton.GetComponentInChildren<UILabel>();
        // Daily rows always show the completion caption, whatever the progress.
        mText.text = "完成任务";
    }

    /// <summary>
    /// Fixed vertical title; the target line names the quest name after 击杀 (kill).
    /// </summary>
    private void ShowQuestPanelWantedQuest(TaskManageNode currentQuestNode, int index)
    {
        Transform tran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + index);
        tran.FindChild("QuestName").GetComponent<UILabel>().text = "[通]\n通\n缉\n任\n务";
        tran.FindChild("QuestTarget").GetComponent<UILabel>().text = "击杀" + currentQuestNode.baseTask.m_strTaskname;
        tran.FindChild("QuestText").GetComponent<UILabel>().text = currentQuestNode.baseTask.m_strPaddes;
    }

    /// <summary>
    /// The pass phrase is looked up by parsing m_strGetoption as an index into
    /// THUGGERY_QUEST_SLOGAN, and int.Parse throws if that text is not an integer.
    /// </summary>
    private void ShowQuestPanelThuggeryQuest(TaskManageNode currentQuestNode, int index)
    {
        //参照信息设置
        Transform tran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + index);
        tran.FindChild("QuestName").GetComponent<UILabel>().text = "[密]\n密\n函\n任\n务";
        tran.FindChild("QuestTarget").GetComponent<UILabel>().text = "密函" + currentQuestNode.baseTask.m_strTaskname;
        tran.FindChild("QuestText").GetComponent<UILabel>().text = currentQuestNode.baseTask.m_strPaddes +
            "\n暗号 :" + THUGGERY_QUEST_SLOGAN[int.Parse(currentQuestNode.baseTask.m_strGetoption)];
    }

    /// <summary>
    /// Row number of the cycle quest in the quest window, or 0 when none is shown; 0 is also the
    /// main row, so callers must only use it when a cycle row exists.
    /// </summary>
    public int m_nCycPos;

    /// <summary>
    /// Shows the cycle round as a Chinese numeral of taskCount + 1: a node with taskCount 4 shows
    /// 第五环. The button index written here is the row number, which callers overwrite.
    /// </summary>
    private void ShowQuestPanelCYCQuest(TaskManageNode currentQuestNode, int index)
    {
        Transform tran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + index);
        tran.FindChild("QuestName").GetComponent<UILabel>().text = "[循]\n循\n环\n任\n务";
        tran.FindChild("FindQuest").GetComponent<UIGameButtonMessage>().index = index;
        tran.FindChild("QuestTarget").GetComponent<UILabel>().text = currentQuestNode.baseTask.m_strObjectdes;
        string stringNeed = "第" + GetNumberChinese(currentQuestNode.taskCount + 1) + "环\n" + currentQuestNode.baseTask.m_strPaddes;
        tran.FindChild("QuestText").GetComponent<UILabel>().text = stringNeed;

        if (currentQuestNode.nState == QUESTSTATUS.ACCEPTED)
        {
            tran.FindChild("FindQuest").GetComponentInChildren<UILabel>().text = "寻找目标";
        }
    }

    /// <summary>
    /// flag 1 selects the post-station title and anything else the martial hall title;
    /// ShowQuestData only passes 1. The yizhan marker child is switched on for this row.
    /// </summary>
    private void ShowQuestPaneJianHuGaoJi(TaskManageNode currentQuestNode, int index, int flag)
    {
        Transform tran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + index);
        tran.FindChild("yizhan").gameObject.SetActive(true);
        if (flag == 1)
        {
            tran.FindChild("QuestName").GetComponent<UILabel>().text = "[驿]\n洛\n阳\n驿\n站";
        }
        else
        {
            tran.FindChild("QuestName").GetComponent<UILabel>().text = "[武]\n洛\n阳\n武\n馆";
        }
        tran.FindChild("FindQuest").GetComponent<UIGameButtonMessage>().index = index;
        tran.FindChild("QuestTarget").GetComponent<UILabel>().text = currentQuestNode.baseTask.m_strObjectdes;
        tran.FindChild("QuestText").GetComponent<UILabel>().text = "第" + GetNumberChinese(currentQuestNode.taskCount + 1) + "环\n" + currentQuestNode.baseTask.m_strPaddes;
        if (currentQuestNode.nState == QUESTSTATUS.ACCEPTED)
        {
            tran.Find("FindQuest").GetComponentInChildren<UILabel>().text = "寻找目标";
        }
    }
    //处理日常任务
    public void TaskDaily_Event(int index)
    {
        // Recovers the daily slot from the button index, for example 203 becomes slot 3, and
        // submits that slot's daily id if the slot exists.
        int taskIndex = index - DAILY_START;
        TaskDailyNode dailyNode = _gameSocket.taskCon.dailyTask.GetTaskDailyNode(taskIndex);
        if (dailyNode == null)
        {
            Debug.LogError("error daily task index:" + index);
            return;
        }
        MainScript.GetAnchor.GetComponent<TaskHandle>().SendSubmitTaskDaily(dailyNode.nId);
    }



    /// <summary>
    /// Converts a positive count to Chinese numerals by cases: multiples of 100 below 1000 become
    /// "三百", multiples of 10 below 100 become "二十", values above 100 become hundreds, tens and ones
    /// such as 125 to "一百二十五", 11 to 99 become tens and ones such as 15 to "一十五", and 1 to 10 index
    /// NUMBER_SHOW directly. Zero or a negative count returns null.
    /// </summary>
    public string GetNumberChinese(int count)
    {
        if (count <= 0)
        {
            return null;
        }
        // This test runs before the tens test, so 100, 200 and so on take the hundreds form.
        if (count % SUB_START == 0 && count < 1000)
        {
            int hundreds = count / SUB_START;
            return NUMBER_SHOW[hundreds] + "百";
        }
        else if (count % 10 == 0 && count < SUB_START)
        {
            int hundreds = count / 10;
            return NUMBER_SHOW[hundreds] + "十";
        }
        else if (count > SUB_START)
        {
            int hundreds = count / SUB_START;
            int tens = (count % SUB_START) / 10;
            int ones = (count % SUB_START) % 10;
            return NUMBER_SHOW[hundreds] + "百" + NUMBER_SHOW[tens] + "十" + NUMBER_SHOW[ones];
        }
        else if (count > 10)
        {
            int tens = count / 10;
            int ones = count % 10;
            return NUMBER_SHOW[tens] + "十" + NUMBER_SHOW[ones];
        }
        else if (count <= 10)
        {
            return NUMBER_SHOW[count];
        }
        return null;
    }

    /// <summary>
    /// 显示接取的循环任务
    /// </summary>
    public void ShowAccpetCycQuestData()
    {
        //找到接取好的循环的任务板子
        Transform tran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + m_nCycPos);
        // Called after a cycle quest is accepted while the window is open. It assumes a row
        // already exists at m_nCycPos, refills it and restores button index 5 after
        // ShowQuestPanelCYCQuest overwrites it.
        ShowQuestPanelCYCQuest(_gameSocket.taskCon.taskList[4], m_nCycPos);
        tran.Find("FindQuest").GetComponent<UIGameButtonMessage>().index = 5;
        ShowQuestPanelQuestReward(_gameSocket.taskCon.taskList[4], m_nCycPos);
        //xuanTie 改变
        m_QuestWindow.transform.Find("xuantieLable").GetComponent<UILabel>().text = _gameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50010).ToString();
        //goldLable显示更改
        var goldValue = _gameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
        string goldStr = goldValue.ToString();
        if (goldValue >= 10000)
        {
            goldValue = goldValue / 10000;
            goldStr = goldValue + "万";
        }
        m_QuestWindow.transform.Find("goldLable").GetComponent<UILabel>().text = goldStr;
    }

    //放弃时隐藏掉目前在做的循环任务
    public void HideCycQuestData()
    {
        // Removes the cycle row when the quest is given up, then moves every later row up by one
        // slot.
        Destroy(m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + m_nCycPos).gameObject);
        Transform questTran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar").transform;
        // Destroy has not taken effect yet, so this count still includes the removed row and the
        // loop reaches the highest row number.
        int l = questTran.childCount;
        for (int i = m_nCycPos + 1; i < l; ++i)
        {
            Transform childTran = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + i);
            if (childTran != null)
            {
                // Rows move up by 285 even though ShowQuestData spaced them 232 apart.
                childTran.localPosition = new Vector3(childTran.localPosition.x, childTran.localPosition.y + 285, childTran.localPosition.z);
            }
        }
    }

    //完成删除日常任务条
    public void RemoveDailyTaskItem(int taskIndex)
    {
        // Hides the daily row whose button index is 200 + taskIndex, then moves the visible rows
        // after it up by 285. Nothing happens if the window is closed or no row matches.
        if (m_QuestWindow == null)
        {
            return;
        }
        int findIndex = -1;
        Transform questBar = m_QuestWindow.transform.Find("QuestPanel_Move/Quest_TaskBar");
        int l = questBar.childCount;
        for (int i = 0; i < l; ++i)
        {
            // Rows are found by name, so missing numbers, such as a destroyed cycle row, are
            // skipped.
            Transform temp = questBar.FindChild("QuestTemplate(Clone)" + i);
            if (temp == null)
            {
                continue;
            }
            int my = temp.FindChild("FindQuest").GetComponent<UIGameButtonMessage>().index;
            if (my == DAILY_START + taskIndex)
            {
                findIndex = i;
                // The row is hidden rather than destroyed, so row numbers and m_nCycPos stay
                // valid.
                temp.gameObject.SetActive(false);
                break;
            }
        }
        if (findIndex == -1)
        {
            return;
        }
        l = questBar.childCount;
        for (int i = findIndex + 1; i < l; ++i)
        {
            Transform temp = questBar.FindChild("QuestTemplate(Clone)" + i);
            if (temp == null)
            {
                continue;
            }
            // Rows hidden earlier are left where they are.
            if (!temp.gameObject.activeSelf)
            {
                continue;
            }
            temp.localPosition = new Vector3(temp.localPosition.x, temp.localPosition.y + 285, temp.localPosition.z);
        }
    }
    /// <summary>
    /// 循环任务奖励
    /// </summary>
    /// <param name="count">第几个任务</param>
    /// <returns>任务奖励显示</returns>
    public int CYCRewHandle(int count)
    {
        // Experience for cycle round `count`, from 0: (1 + 0.1 * count)^1.2 * level * 200. At
        // level 10, round 0 gives 2000.
        int rew = (int)(Mathf.Pow((1 + count * 0.1f), 1.2f) * _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * 200.0f);

        // Rounds 9 and 19 add a bonus whose base (1.9 or 2.9) equals that round's own base, so
        // those rounds pay about double. At level 10, round 9 gives 4320 + 4320 = 8640.
        if (count == 9)
        {
            rew += (int)(Mathf.Pow((1.9f), 1.2f) * _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * 200.0f);
        }
        else if (count == 19)
        {
            rew += (int)(Mathf.Pow((2.9f), 1.2f) * _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * 200.0f);
        }
        return rew;
    }

    /// <summary>
    /// 日常任务
    /// </summary>
    /// <param name="dailyNode"></param>
    /// <param name="index"></param>
    private void ShowQuestRewardDaily(TaskDailyNode dailyNode, int index)
    {
        // Dailies missing from the dayToDay table show no rewards.
        if (!MainScript.GetDataBase.dayToDay.ContainsKey(dailyNode.nId))
        {
            return;
        }
        //找表格
        BaseTaskDailyTemplate currentDaily = MainScript.GetDataBase.dayToDay[dailyNode.nId];
        string mayNameStr = "QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + index + "/Rewards";
        // find tra
        Transform tran = m_QuestWindow.transform.Find(mayNameStr);
        // Counts the reward slots placed so far; QuestRewardPos turns it into a position, and the
        // first reward gets slot 1.
        int count = 1;

        // reward 白银
        if (currentDaily.m_nSilver > 0)
        {
            Transform temp = tran.Find("Reward3");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentDaily.m_nSilver;
            temp.GetComponentInChildren<UISprite>().spriteName = "icn_silver";
            QuestRewardPos(temp, count, index);
            ++count;
        }


        // reward 文采
        if (currentDaily.m_nCulture > 0)
        {
            Transform temp = tran.Find("Reward4");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentDaily.m_nCulture;
            temp.GetComponentInChildren<UISprite>().spriteName = "icn_cul";
            QuestRewardPos(temp, count, index);
            ++count;
        }

        // reward 杂项（阅历）
        if (currentDaily.m_nPractice > 0)
        {
            Transform temp = tran.Find("Reward8");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentDaily.m_nPractice;
            QuestRewardPos(temp, count, index);
            ++count;
        }
        // Reward text of four characters or fewer is treated as holding no item rewards.
        string strItem = currentDaily.m_strReward.Trim();
        if (strItem.Length > 4)
        {
            int[] strs = RewardStr(strItem); //取出item

            if (strs == null)
            {
                return;
            }
            // The parsed array alternates item id and amount, so each pair fills one slot from
            // Reward9 upward; ids missing from the item table are skipped without using a slot.
            for (int i = 0; i < strs.Length / 2; ++i)
            {

                int tid = strs[i * 2];        // 道具ID

                int num = strs[i * 2 + 1];   // 道具数量

                if (MainScript.GetDataBase.item.ContainsKey(tid))
                {
                    BaseItemTemplate bTemp = MainScript.GetDataBase.item[tid];
                    Transform temp = tran.Find("Reward" + (9 + i));
                    temp.gameObject.SetActive(true);
                    temp.GetComponentInChildren<UISprite>().spriteName = bTemp.m_strIcon;
                    temp.GetComponentInChildren<UILabel>().text = "x " + num;

                    QuestRewardPos(temp, count, index);
                    ++count;
                }
            }
        }
    }

    /// <summary>
    /// 处理获得练功日常的item
    /// </summary>
    /// <param name="strItem"></param>
    /// <returns></returns>
    private int[] RewardStr(string strItem)
    {
        // Parses reward text such as "[{50010，2}，{50082，1}]" into { 50010, 2, 50082, 1 } by
        // stripping square and curly brackets and splitting on the full-width comma.
        if (strItem.Length < 4)
        {
            return null;
        }
        string temp1 = strItem.Replace("[", string.Empty).Replace("]", string.Empty).Replace("{", string.Empty).Replace("}", string.Empty);
        // Only the full-width comma separates entries; int.Parse throws FormatException on any
        // piece that is not a plain integer after trimming.
        string[] strs = temp1.Split('，');
        if (strs != null && strs.Length != 0)
        {
            int[] ens = new int[strs.Length];
            for (int i = 0; i < strs.Length; ++i)
            {
                ens[i] = int.Parse(strs[i].Trim());
            }
            return ens;
        }
        return null;
    }
    //**********显示任务得到的奖励************
    //传过来需要显示那些
    private void ShowQuestPanelQuestReward(TaskManageNode currentQuestNode, int index)
    {
        // Reward slots are numbered from 1 in display order, and each shown reward takes the next
        // slot.
        int count = 1;
        int userAcc;
        userAcc = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel;
        // Rewards for several quest types are computed on the client and written into the node's
        // taskReward, so the shared node changes as a side effect of drawing. Main and sub quests
        // keep whatever taskReward already holds.
        switch (currentQuestNode.nType)
        {
            case QUESTTYPE.MAIN:


                break;
            case QUESTTYPE.WANTED:
                // GetWantedRew returns { blood jade, practice, experience } for the quest's colour
                // tier.
                int[] wantedReward = GetWantedRew(currentQuestNode.taskColor);
                //设置参数
                currentQuestNode.taskReward.m_nXueYu = wantedReward[0];
                currentQuestNode.taskReward.m_nExperiencerew = wantedReward[1];
                currentQuestNode.taskReward.m_nExperrew = wantedReward[2];
                break;
            case QUESTTYPE.THUGGERY:
                int expMul = MainScript.GetDataBase.task[currentQuestNode.nid].m_nExperrew;
                // Cipher experience is level * table value + 4000, with a fixed 30 tokens;
                // ShowThuggeryStartPanel previews the same numbers.
                currentQuestNode.taskReward.m_nExperrew = userAcc * expMul + 4000;
                currentQuestNode.taskReward.m_nTokenrew = 30;
                break;
            case QUESTTYPE.CYCLE:
                {
                    Debug.Log("循环次数" + currentQuestNode.taskCount);
                    currentQuestNode.taskReward.m_nExperrew = CYCRewHandle(currentQuestNode.taskCount);
                    // Cycle practice is ten per level, so level 30 gives 300.
                    currentQuestNode.taskReward.m_nExperiencerew = userAcc * 10;
                    break;
                }
            case QUESTTYPE.YIZHANG:
                {
                    Debug.Log("循环次数" + currentQuestNode.taskCount);
                    int rolelevel = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel;
                    // Post-station experience is level * 50 + 400, so level 20 gives 1400.
                    currentQuestNode.taskReward.m_nExperrew = rolelevel * 50 + 400;
                    break;
                }
        }

        //找到板子
        string mayNameStr = "QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + index + "/Rewards";
        // Each row carries a Rewards group whose children Reward1 to Reward8 are fixed per reward
        // type.
        Transform tran = m_QuestWindow.transform.Find(mayNameStr);

        // reward 经验
        if (currentQuestNode.taskReward.m_nExperrew > 0)
        {
            // Reward1 to Reward7 share one pattern: switch the slot on, write the amount in yellow
            // colour markup, set the icon and move it to the next free position.
            Transform temp = tran.Find("Reward1");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentQuestNode.taskReward.m_nExperrew;
            temp.GetComponentInChildren<UISprite>().spriteName = "icn_exp";
            QuestRewardPos(temp, count, index);
            ++count;

        }
        // reward 修为
        if (currentQuestNode.taskReward.m_nExperiencerew > 0)
        {
            Transform temp = tran.Find("Reward2");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentQuestNode.taskReward.m_nExperiencerew;
            temp.GetComponentInChildren<UISprite>().spriteName = "icn_pra";
            QuestRewardPos(temp, count, index);
            ++count;
        }
        // reward 白银
        if (currentQuestNode.taskReward.m_nSilverrew > 0)
        {
            Transform temp = tran.Find("Reward3");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentQuestNode.taskReward.m_nSilverrew;
            temp.GetComponentInChildren<UISprite>().spriteName = "icn_silver";
            QuestRewardPos(temp, count, index);
            ++count;
        }
        // reward 文采
        if (currentQuestNode.taskReward.m_nCulturerew > 0)
        {
            Transform temp = tran.Find("Reward4");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentQuestNode.taskReward.m_nCulturerew;
            temp.GetComponentInChildren<UISprite>().spriteName = "icn_cul";
            QuestRewardPos(temp, count, index);
            ++count;
        }
        // reward 黄金
        if (currentQuestNode.taskReward.m_nGoldrew > 0)
        {
            Transform temp = tran.Find("Reward5");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentQuestNode.taskReward.m_nGoldrew;
            temp.GetComponentInChildren<UISprite>().spriteName = "icn_gold";
            QuestRewardPos(temp, count, index);
            ++count;
        }
        // reward 魔龙之血
        if (currentQuestNode.taskReward.m_nTokenrew > 0)
        {
            Transform temp = tran.Find("Reward6");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentQuestNode.taskReward.m_nTokenrew;
            temp.GetComponentInChildren<UISprite>().spriteName = "icon_60006";
            QuestRewardPos(temp, count, index);
            ++count;
        }
        // reward 血玉
        if (currentQuestNode.taskReward.m_nXueYu > 0)
        {
            Transform temp = tran.Find("Reward7");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "[ffe600]" + currentQuestNode.taskReward.m_nXueYu;
            QuestRewardPos(temp, count, index);
            ++count;
        }
        //杂项阅历
        if (currentQuestNode.taskReward.m_practice > 0)
        {
            Transform temp = tran.Find("Reward8");
            temp.gameObject.SetActive(true);
            temp.GetComponentInChildren<UILabel>().text = "阅历 [ffe600]" + currentQuestNode.taskReward.m_practice;
            QuestRewardPos(temp, count, index);
            ++count;
        }
    }
    /// <summary>
    /// Lays out reward slots three to a line, 189 apart: slots 1 to 3 go to y = 0 at x 0, 189 and
    /// 378, and slot 5 goes to (189, -36). Rewards past slot 6 keep stepping right on the second
    /// line.
    /// </summary>
    private void QuestRewardPos(Transform tran, int count, int index)
    {
        if (count < 4)
        {
            tran.localPosition = new Vector3((count - 1) * 189, 0, 0);
        }
        else
        {
            tran.localPosition = new Vector3((count - 4) * 189, -36, 0);
        }
    }

    //任务名竖排显示
    private string QuestNameLine(string strName)
    {
        // Puts a newline after every character so the name reads top to bottom: "ABC" becomes
        // "A\nB\nC\n".
        string result = string.Empty;
        for (int i = 0; i < strName.Length; ++i)
        {
            result = result + strName.Substring(i, 1) + "\n";
        }
        return result;
    }
    #endregion quest panel event
    #region quest management

    /// <summary>
    /// 关闭任务界面
    /// </summary>
    /// <param name="index"></param>
    public void Quest_CloseBt_Event(int index)
    {
        // Destroys the window and clears the field so the next Open_TaskWindow reloads it, then
        // unloads unused assets, forces a collection and plays the close sound.
        DeleteQuestNode();
        if (m_QuestWindow != null)
        {
            Destroy(m_QuestWindow);
            m_QuestWindow = null;
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1.0f);
    }
    //关闭任务界面时回收所有Node
    public void DeleteQuestNode()
    {
        // Destroys every tracked object, then empties the list so nothing is destroyed twice.
        for (int i = 0; i < m_nQuestList.Count; ++i)
        {
            Destroy(m_nQuestList[i]);
        }
        m_nQuestList.Clear();
    }
    /// <summary>
    /// 刷新主界面的主线任务条
    /// </summary>
    public void UpdateMainPanelMainQuest()
    {

        // Refreshes only row 0 of the main-panel quest list, returning quietly if the main panel
        // or its first row is not built yet.
        string mainTaskStr = "MainPanel(Clone)/M_TopLeft/MainPanel_QuestShow/MainPanelQuestListpanel/MainPanelQuestList";
        Transform mainTasktran = MainScript.GetAnchor.transform.Find(mainTaskStr);
        if (mainTasktran == null || mainTasktran.Find("MainPanel_Quest0") == null)
        {
            return;
        }
        TaskManageNode mainTaskNode = _gameSocket.taskCon.taskList[0];
        if (mainTaskNode == null)
        {
            Debug.LogWarning("主线任务模板出错或者主线列表出错:  " + mainTaskNode.nid);
        }
        string strMainInfo = string.Empty;
        // While acceptable, the level check picks between a red level hint with button index 10
        // (open dailies) and a plain "can accept" text with index 1.
        if (mainTaskNode.nState == QUESTSTATUS.CAN_ACCEPT)
        {
            if (mainTaskNode.baseTask.m_nTasklevel > _gameSocket.m_roleMessage.m_roleInfoNode.sLevel)
            {
                strMainInfo = "[主]" + mainTaskNode.baseTask.m_strTaskname + "[ff0000](" + mainTaskNode.baseTask.m_nTasklevel.ToString() + "级)" + "\n[32b432]    进行日常升级";
                mainTasktran.Find("MainPanel_Quest0").GetComponentInChildren<UIGameButtonMessage>().index = 10;
                UnTaskLevel = true;
            }
            else
            {
                strMainInfo = "[主]" + mainTaskNode.baseTask.m_strTaskname + "\n当前可接取";
                mainTasktran.Find("MainPanel_Quest0").GetComponentInChildren<UIGameButtonMessage>().index = 1;
                UnTaskLevel = false;
            }
        }
        else if (mainTaskNode.nState == QUESTSTATUS.ACCEPTED)
        {
            strMainInfo = "[主]" + mainTaskNode.baseTask.m_strTaskname + "\n[ffffff]" + mainTaskNode.baseTask.m_strBoxdes;
            mainTasktran.Find("MainPanel_Quest0").GetComponentInChildren<UIGameButtonMessage>().index = 1;
            UnTaskLevel = false;
        }
        else if (mainTaskNode.nState == QUESTSTATUS.COMPLETED)
        {
            strMainInfo = "[主]" + mainTaskNode.baseTask.m_strTaskname + "\n[ffffff]" + mainTaskNode.baseTask.m_strBoxdes + "[32b432](完)";
            mainTasktran.Find("MainPanel_Quest0").GetComponentInChildren<UIGameButtonMessage>().index = 1;
        }
        // A state that matched none of the branches leaves the text empty; the row then shows a
        // fixed placeholder and gets index -1, which Quest_OperateBt_Evetn rejects as below 1.
        if (strMainInfo != string.Empty)
        {
            mainTasktran.Find("MainPanel_Quest0").GetComponentInChildren<UILabel>().text = strMainInfo;
        }
        else
        {
            strMainInfo = "【主】叱咤武林\n  [ff0000]" + "任务未完待续";
            mainTasktran.Find("MainPanel_Quest0").GetComponentInChildren<UILabel>().text = strMainInfo;
            mainTasktran.Find("MainPanel_Quest0").GetComponentInChildren<UIGameButtonMessage>().index = -1;
        }
    }

    /// <summary>
    /// Rebuilds the main-panel quest list. It waits 0.2 s and then until the main window exists,
    /// because the list lives inside it. Row 0 is always main, and later rows follow in order:
    /// wanted, cipher, the first sub, cycle, post station. That is at most six, matching
    /// MainPanel_Quest0 to 5.
    /// </summary>
    IEnumerator ShowMainPanelQuestWait()
    {
        yield return new WaitForSeconds(0.2f);

        while (MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow == null)
        {
            yield return null;
        }


        Transform MainPanelQuestList = MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_QuestShow/MainPanelQuestListpanel/MainPanelQuestList");
        if (MainPanelQuestList == null)
        {
            yield break;
        }

        // The main row's text is cleared and rows 1 to 5 are hidden before rebuilding, so entries
        // that no longer apply do not linger.
        MainPanelQuestList.Find("MainPanel_Quest0/Info").GetComponent<UILabel>().text = string.Empty;

        for (int i = 1; i < 6; i++)
        {
            MainPanelQuestList.Find("MainPanel_Quest" + i).gameObject.SetActive(false);
        }

        // Next free row; each added row increments it.
        int count = 0;
        {
            TaskManageNode mainTaskNode = _gameSocket.taskCon.taskList[0];
            Debug.Log("刷新任务界面, 当前任务id为  : " + mainTaskNode.nid);
            if (mainTaskNode == null)
            {
                Debug.LogError("主线任务模板出错或者主线列表出错:  " + mainTaskNode.nid);
            }
            string strMainInfo = string.Empty;
            if (mainTaskNode.nState == QUESTSTATUS.CAN_ACCEPT)
            {
                if (mainTaskNode.baseTask.m_nTasklevel > _gameSocket.m_roleMessage.m_roleInfoNode.sLevel)
                {
                    strMainInfo = "[主]" + mainTaskNode.baseTask.m_strTaskname + "[ff0000](" + mainTaskNode.baseTask.m_nTasklevel.ToString() + "级)" + "\n[32b432]    进行日常升级";
                    MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = 10;
                    UnTaskLevel = true;
                }
                else
                {
                    strMainInfo = "[主]" + mainTaskNode.baseTask.m_strTaskname + "\n当前可接取";
                    MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = 1;
                    UnTaskLevel = false;
                }
            }
            else if (mainTaskNode.nState == QUESTSTATUS.ACCEPTED)
            {
                strMainInfo = "[主]" + mainTaskNode.baseTask.m_strTaskname + "\n[ffffff]" + mainTaskNode.baseTask.m_strBoxdes;
                MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = 1;

                //新手指引
                int taskId = mainTaskNode.nid;
                // Accepting the first main quest attaches the novice guide the first time; an
                // existing guide component is left alone.
                if (taskId == 100001)
                {
                    Debug.LogWarning("新手指引   人物id为  ： " + taskId);
                    if (MainScript.GetAnchor.GetComponent<UIGameNoviceGuide>() == null)
                    {
                        UIGameNoviceGuide noviceGuide = MainScript.GetAnchor.AddComponent<UIGameNoviceGuide>();
                        noviceGuide.InitGuideNode((int)NoviceGuideState.Touch_Npc_1);
                    }
                }
            }
            else if (mainTaskNode.nState == QUESTSTATUS.COMPLETED)
            {
                strMainInfo = "[主]" + mainTaskNode.baseTask.m_strTaskname + "\n[ffffff]" + mainTaskNode.baseTask.m_strBoxdes + "[32b432](完)";
                MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = 1;
            }
            if (strMainInfo != string.Empty)
            {
                MainPanelQuestList.Find("MainPanel_Quest" + count).gameObject.SetActive(true);
                MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = strMainInfo;
                count++;
            }
            else
            {
                strMainInfo = "【主】叱咤武林\n  [ff0000]" + "任务未完待续";
                MainPanelQuestList.Find("MainPanel_Quest" + count).gameObject.SetActive(true);
                MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = strMainInfo;
                MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = -1;
                count++;
            }
            // Runs once per main-interface setup: the menu is configured for the current main
            // quest id, or for 100083 when the main quest has no state.
            if (MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_isInitMenu == false)
            {
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_isInitMenu = true;
                int currentId = mainTaskNode.nid;
                Debug.Log("当前的主线任务为 ： " + currentId);

                Debug.LogWarning("+++++++++当前的主线任务为 ： " + currentId);

                if (mainTaskNode != null && mainTaskNode.nState != QUESTSTATUS.NONE)                   //任务状态不为空 获取
                {
                    MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SetMainPanel(currentId);
                }
                else
                {
                    MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SetMainPanel(100083);
                }
            }
        }

        // This pass handles only slots 2 and 3 so that wanted and cipher rows come before the
        // sub-quest row; slots 4 and 5 are added in a later loop.
        int taskLen = _gameSocket.taskCon.taskList.Length;
        for (int i = 1; i < taskLen; i++)
        {
            TaskManageNode taskNode = _gameSocket.taskCon.taskList[i];
            if (taskNode.nState != QUESTSTATUS.ACCEPTED)
            {
                continue;
            }
            if (i == 2)             //通缉任务
            {
                Debug.Log("通缉任务个数：" + count);
                Debug.Log("通缉面板添加");
                MainPanelQuestList.Find("MainPanel_Quest" + count).gameObject.SetActive(true);
                MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = WantedTimeHandle();
                MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = i + 1;
                // Remembered so UpdateQuestWantedTime can rewrite this row's countdown every
                // second.
                mainWantedIndex = count;
                count++;
            }
            else if (i == 3)        //密函任务
            {
                string slogan = "暗号:" + THUGGERY_QUEST_SLOGAN[int.Parse(taskNode.baseTask.m_strGetoption)];
                // The prefix "暗号:" is three characters, so the break falls after four characters
                // of the phrase: "青山不改绿水长流" becomes "暗号:青山不改\n绿水长流".
                if (slogan.Length > 7)
                {
                    slogan = slogan.Insert(7, "\n");
                }
                MainPanelQuestList.Find("MainPanel_Quest" + count).gameObject.SetActive(true);
                MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = "[密]" + taskNode.baseTask.m_strTaskname + "\n[ffffff]" + slogan;

                MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = i + 1;
                count++;
            }
        }


        //支线任务
        int subTaskNum = _gameSocket.taskCon.subTaskList.Count;
        // Only the first sub quest is shown on the main panel, and its template is read first so
        // baseTask is current. A state other than accepted or completed still adds the row with
        // empty text.
        if (subTaskNum > 0)
        {
            string strTaskInfo = string.Empty;
            TaskManageNode taskNode = _gameSocket.taskCon.subTaskList[0];
            taskNode.ReadTemplate();
            if (taskNode.nState == QUESTSTATUS.ACCEPTED)
            {
                strTaskInfo = "[支]" + taskNode.baseTask.m_strTaskname + "\n[ffffff]" + taskNode.baseTask.m_strBoxdes;
            }
            else if (taskNode.nState == QUESTSTATUS.COMPLETED)
            {
                strTaskInfo = "[支]" + taskNode.baseTask.m_strTaskname + "\n[ffffff]" + taskNode.baseTask.m_strBoxdes + "[32b432](完)";
            }

            MainPanelQuestList.Find("MainPanel_Quest" + count).gameObject.SetActive(true);
            MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = strTaskInfo;
            MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = SUB_START;
            count++;

        }

        // Starting at 4 adds the cycle and post-station rows after the sub row.
        for (int i = 4; i < taskLen; i++)
        {
            TaskManageNode taskNode = _gameSocket.taskCon.taskList[i];
            if (taskNode.nState != QUESTSTATUS.ACCEPTED)
            {
                continue;
            }
            if (i == 4)             //循环任务
            {
                MainPanelQuestList.Find("MainPanel_Quest" + count).gameObject.SetActive(true);

                if (taskNode.nTarType == QUESTTARGETTYPE.DIALOG)
                {

                    // Cycle progress is round taskCount + 1 of 20, prefixed by the target kind:
                    // dialog, fight or gather. Other target types leave the text from the previous
                    // build.
                    MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = "[循]" + "对话" + (taskNode.taskCount + 1) + "/" + 20 + "\n[ffffff]" + taskNode.baseTask.m_strBoxdes;
                }
                else if (taskNode.nTarType == QUESTTARGETTYPE.KILL_MONSTER)
                {
                    MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = "[循]" + "战斗" + (taskNode.taskCount + 1) + "/" + 20 + "\n[ffffff]" + taskNode.baseTask.m_strBoxdes;
                }
                else if (taskNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM)
                {
                    MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = "[循]" + "采集" + (taskNode.taskCount + 1) + "/" + 20 + "\n[ffffff]" + taskNode.baseTask.m_strBoxdes;
                }
                MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = i + 1;
                count++;
            }

            else if (i == 5)            //驿站任务
            {
                MainPanelQuestList.Find("MainPanel_Quest" + count).gameObject.SetActive(true);
                if (taskNode.nTarType == QUESTTARGETTYPE.DIALOG)
                {
                    // Post-station progress prints DAILY_START (200) as the round total.
                    MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = "[驿]" + "对话" + (taskNode.taskCount + 1) + "/" + DAILY_START + "\n[ffffff]" + taskNode.baseTask.m_strBoxdes;
                }
                else if (taskNode.nTarType == QUESTTARGETTYPE.KILL_MONSTER)
                {
                    MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = "[驿]" + "战斗" + (taskNode.taskCount + 1) + "/" + DAILY_START + "\n[ffffff]" + taskNode.baseTask.m_strBoxdes;
                }
                else if (taskNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM)
                {
                    MainPanelQuestList.Find("MainPanel_Quest" + count + "/Info").GetComponent<UILabel>().text = "[驿]" + "采集" + (taskNode.taskCount + 1) + "/" + DAILY_START + "\n[ffffff]" + taskNode.baseTask.m_strBoxdes;
                }
                MainPanelQuestList.Find("MainPanel_Quest" + count).GetComponentInChildren<UIGameButtonMessage>().index = i + 1;
                count++;
            }
        }
    }


    /// <summary>
    /// Runs the rebuild as a coroutine because it has to wait for the main window.
    /// </summary>
    public void ShowMainPanelQuestBar()
    {
        Debug.Log("刷新主界面的任务栏");
        StartCoroutine(ShowMainPanelQuestWait());
    }



    public string WantedTimeHandle()
    {
        // Splits the remaining wanted time into zero-padded minutes and seconds: 754 seconds
        // becomes "12:34".
        int intTime = (int)surWantedTime;
        int min = intTime / 60;//算出分
        int second = intTime - min * 60;//算出秒


        string minStr = string.Empty;
        if (min < 10)
        {
            minStr = "0" + min;
        }
        else
        {
            minStr = string.Empty + min;
        }


        string secondStr = string.Empty;
        if (second < 10)
        {
            secondStr = "0" + second;
        }
        else
        {
            secondStr = string.Empty + second;
        }

        // The countdown inside the wanted window is only written while that window is open.
        if (m_WantedWindow != null && m_WantedWindow.activeSelf)
        {
            string strText = " 任务中..\n" + "剩余" + minStr + ":" + secondStr;
            wangtedSurPanel.GetComponentInChildren<UILabel>().text = strText;
        }

        TaskManageNode currentNode = _gameSocket.taskCon.taskList[2];
        // Returns the main-panel text for the wanted row, with the quest name on both lines around
        // the time.
        string strTaskInfo = "[缉]" + currentNode.baseTask.m_strTaskname + string.Empty + minStr + ":" + secondStr + "\n[ffffff]" + currentNode.baseTask.m_strTaskname;

        return strTaskInfo;
    }
    #endregion

    #region point map event
    /// <summary>
    /// Decides what a click on a map monster starts, in order of precedence: nothing on raid maps
    /// or for monsters missing from the table, a reward window for ids 100001 to 100004, a
    /// world-boss fight for the listed id ranges, a cipher fight, then a fight for the first task
    /// of any kind, then of any sub quest, whose kill target is this monster.
    /// </summary>
    public void ClickMapMonster(int monsterId)
    {
        Debug.Log("点击的怪物是" + monsterId);

        if (MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().IsRiadMap())
        {
            Debug.LogWarning("点击了副本怪物。不发送战斗请求");
            return;
        }

        if (!MainScript.GetDataBase.monster.ContainsKey(monsterId))
        {
            Debug.Log("配置表找不到怪物");
            return;
        }
        // Ids 1054003 and 1054008 fall outside the tower branch below, since its range test is
        // exclusive at both ends.
        if (monsterId >= 100001 && monsterId <= 100004)
        {
            MainScript.GetAnchor.GetComponent<CollectRewardHandle>().OpenCollectWindow(RewardType.GE_GONG);
        }
        else if ((monsterId >= 1058040 && monsterId <= 1058049))
        {
            MainScript.GetAnchor.GetComponent<BattleHandle>().SendBattleRequest(monsterId, 0, BattleComeFormType.WORLDBOSS);
        }
        else if (monsterId == 1054001 || monsterId == 1054002 || (monsterId > 1054003 && monsterId < 1054008))
        {
            //玲珑塔动态加载特殊怪物id
            MainScript.GetAnchor.GetComponent<BattleHandle>().SendBattleRequest(monsterId, 0, BattleComeFormType.WORLDBOSS);
        }
        else
        {
            // 密函任务
            TaskManageNode thuggeryTask = _gameSocket.taskCon.taskList[3];
            if (thuggeryTask.nState == QUESTSTATUS.ACCEPTED && thuggeryTask.monsterNum > 0)
            {
                for (int i = 0; i < thuggeryTask.monsterNum; i++)
                {
                    if (monsterId == thuggeryTask.monsterId[i])
                    {
                        // Any matching cipher monster starts the fight against the cipher quest's
                        // first listed monster, tagged with the quest id.
                        MainScript.GetAnchor.GetComponent<BattleHandle>().SendBattleRequest(thuggeryTask.monsterId[0], thuggeryTask.nid, BattleComeFormType.THUGGERYTASK);
                        return;
                    }
                }
            }

            TaskManageNode mainTaskNode;
            int userTaskid = 0;
            int taskLiength = _gameSocket.taskCon.taskList.Length;
            // Scans every task slot, not just main, for a quest whose kill target matches; the
            // first match starts the battle and stops the search.
            for (int i = 0; i < taskLiength; i++)
            {
                mainTaskNode = _gameSocket.taskCon.taskList[i];
                if (mainTaskNode.baseTask.m_nPartwo == monsterId)
                {
                    userTaskid = mainTaskNode.nid;
                    curTaskId = userTaskid;
                    Debug.Log("monsterId" + monsterId + " taskId" + userTaskid);
                    MainScript.GetAnchor.GetComponent<BattleHandle>().SendBattleRequest(monsterId, userTaskid);

                    // Winning this particular main-quest fight attaches the novice guide at its
                    // fight-result step if no guide exists yet.
                    if (userTaskid == 100015 && monsterId == 1050005)            // 完成主线任务中最后一步杀死魔龙
                    {
                        int teachId = MainScript.GetDataBase.task[userTaskid].m_nTeachid;                          //判断任务是不是 教学关
                        if (MainScript.GetAnchor.GetComponent<UIGameNoviceGuide>() == null)
                        {
                            UIGameNoviceGuide noviceGuide = MainScript.GetAnchor.AddComponent<UIGameNoviceGuide>();
                            noviceGuide.InitGuideNode((int)NoviceGuideState.Win_Fight_1);
                        }
                    }
                    return;
                }
            }

            // Reached only when no task-list slot matched; the first matching sub quest wins.
            int subTaskCount = _gameSocket.taskCon.subTaskList.Count;
            for (int i = 0; i < subTaskCount; ++i)
            {
                mainTaskNode = _gameSocket.taskCon.subTaskList[i];
                if (mainTaskNode.baseTask.m_nPartwo == monsterId)
                {
                    userTaskid = mainTaskNode.nid;
                    curTaskId = userTaskid;
                    Debug.Log("sub battle monsterId" + monsterId + " taskId" + userTaskid);
                    MainScript.GetAnchor.GetComponent<BattleHandle>().SendBattleRequest(monsterId, userTaskid);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Routes an NPC click. Hunting and school-fight maps hand the id to their own handlers, and
    /// the festival and lesson maps open a box reward window for ids that are not NPCs. For table
    /// NPCs, type 1 starts gathering and every other type opens the NPC dialogue.
    /// </summary>
    public void ClickMapNpc(int npcId)
    {

        if (MainScript.GetAnchor.GetComponent<UIHuntingHandle>().IsHuntingMap())
        {
            MainScript.GetAnchor.GetComponent<UIHuntingHandle>().CollectBox(npcId);
            return;
        }
        if (MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().IsSchoolFightMap())
        {
            MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().SendCollectWeapon(npcId);
            return;
        }

        if (MainScript.GetAnchor.GetComponent<NianShouHandle>().IsNianshouMap())
        {
            // On the festival map, ids 100005 to 100008 open the reward window with box id -1;
            // other ids missing from the NPC table are passed as the box id.
            if (npcId >= 100005 && npcId <= 100008)
            {
                MainScript.GetAnchor.GetComponent<CollectRewardHandle>().m_boxID = -1;
                MainScript.GetAnchor.GetComponent<CollectRewardHandle>().OpenCollectWindow(RewardType.BI_XUE);
                return;
            }
            else
            {
                if (!MainScript.GetDataBase.npc.ContainsKey(npcId))
                {
                    MainScript.GetAnchor.GetComponent<CollectRewardHandle>().m_boxID = npcId;
                    MainScript.GetAnchor.GetComponent<CollectRewardHandle>().OpenCollectWindow(RewardType.BI_XUE);
                    return;
                }
            }
        }

        if (MainScript.GetAnchor.GetComponent<UISchoolLesson>().IsSchoolLessonMap())
        {
            Debug.LogWarning("IsSchoolLessonMap");
            Debug.LogWarning("npcId:" + npcId);
            if (!MainScript.GetDataBase.npc.ContainsKey(npcId))
            {
                MainScript.GetAnchor.GetComponent<CollectRewardHandle>().m_boxID = npcId;
                MainScript.GetAnchor.GetComponent<CollectRewardHandle>().OpenCollectWindow(RewardType.BI_XUE);
                return;
            }
        }

        if (!MainScript.GetDataBase.npc.ContainsKey(npcId))
        {
            return;
        }
        // Stored before branching, because the dialogue and gather code compare task targets
        // against clickNpcId.
        clickNpcId = npcId;
        BaseNpcTemplate npcData = MainScript.GetDataBase.npc[npcId];

        if (npcData.m_nNpcType == 1)
        {
            gatherItemHandle(npcId);
        }
        else
        {
            // Order matters: OpenNpcPanel creates the NPC window, ShowNpcData fills it,
            // OpenNpcQuestWindow finds the task sub-panel inside it, and ShowNpcQuest decides what
            // that sub-panel shows.
            OpenNpcPanel();
            ShowNpcData(npcId);
            OpenNpcQuestWindow();
            ShowNpcQuest(npcId);
        }

    }

    public void ShowNpcQuest(int npcId)
    {
        GameObject questTipBt = m_NpcQuestWindow.transform.Find("TaskBt").gameObject;
        UISprite questTipSprite = questTipBt.transform.Find("questSprite").GetComponent<UISprite>();
        // Main and sub quests take priority; when one of them involves this NPC the panel is
        // already set up.
        if (SetMainSubQuestPanel(npcId))
        {
            return;
        }

        // 主线任务以外
        for (int i = 4; i < 7; ++i)
        {
            TaskManageNode temp = _gameSocket.taskCon.taskList[i];

            // Slots 4 to 6 are checked for an accepted dialog quest aimed at this NPC. A match
            // hides the task text off-screen, sets the button to close (index 2) and sends
            // completion at once, so simply talking to the NPC finishes the step.
            if (temp.nState == QUESTSTATUS.ACCEPTED && temp.nTarType == QUESTTARGETTYPE.DIALOG && temp.baseTask.m_nParone == clickNpcId)
            {
                m_NpcQuestWindow.SetActive(true);
                GameObject btn = m_NpcQuestWindow.transform.Find("TaskBt").gameObject;
                questTipBt.SetActive(true);
                questTipSprite.spriteName = "tf_determine";
                questTipBt.GetComponent<UIGameButtonMessage>().index = 2;
                m_NpcQuestWindow.transform.Find("NpcPanel_Task").transform.localPosition = new Vector3(0, 2000, 0);

                MainScript.GetAnchor.GetComponent<TaskHandle>().SendComplete(temp, clickNpcId);
                return;
            }
        }

        // Otherwise an accepted cipher quest whose NPC target is this NPC opens the cipher
        // question.
        TaskManageNode thuggeryQuestNode = _gameSocket.taskCon.taskList[3];
        if (thuggeryQuestNode.nState == QUESTSTATUS.ACCEPTED && thuggeryQuestNode.baseTask != null && clickNpcId == thuggeryQuestNode.baseTask.m_nParone)
        {
            ShowThuggeryCipherPanel(thuggeryQuestNode);
        }
    }

    // 设置主线任务和支线任务
    private bool SetMainSubQuestPanel(int npcId)
    {
        // Sets up the NPC task sub-panel for the main quest if it involves this NPC, otherwise for
        // the first sub quest that does. It returns false and hides the sub-panel when none
        // applies or the state does not fit this NPC.
        GameObject questTipBt = m_NpcQuestWindow.transform.Find("TaskBt").gameObject;
        UISprite questTipSprite = questTipBt.transform.Find("questSprite").GetComponent<UISprite>();

        TaskManageNode taskNode = null;

        // main
        if (_gameSocket.taskCon.taskList[0].IsNpcInTask(npcId))
        {
            taskNode = _gameSocket.taskCon.taskList[0];
        }
        else
        {
            // sub
            int subTaskNum = _gameSocket.taskCon.subTaskList.Count;
            for (int i = 0; i < subTaskNum; ++i)
            {
                TaskManageNode temp = _gameSocket.taskCon.subTaskList[i];
                if (temp.IsNpcInTask(npcId))
                {
                    taskNode = temp;
                    break;
                }
            }
        }

        if (taskNode == null)
        {
            m_NpcQuestWindow.SetActive(false);
            return false;
        }

        // Saved so the NPC's task button (Npc_QuestBt_Event) acts on this same quest.
        m_nTaskFindNode = taskNode;

        Debug.Log("task info:" + taskNode.nid + " type:" + taskNode.nType + " state:" + taskNode.nState);

        //状态判断

        if (taskNode.nState == QUESTSTATUS.CAN_ACCEPT && taskNode.baseTask.m_nGetnpc == clickNpcId)
        {

            // A quest above the role's level is shown as unavailable, and its button is given
            // index 10 and has its collider disabled, so it cannot be pressed.
            if (taskNode.baseTask.m_nTasklevel > _gameSocket.m_roleMessage.m_roleInfoNode.sLevel)
            {
                m_NpcQuestWindow.transform.Find("NpcPanel_Task/NpcPanel_NpcTask").GetComponent<UILabel>().text = taskNode.baseTask.m_strGetoption + "[ff3232](不可接)";
                questTipSprite.spriteName = "tf_pbtask";

                questTipBt.GetComponent<UIGameButtonMessage>().index = 10;
                questTipBt.GetComponentInChildren<UISprite>().spriteName = "btn_02";
                questTipBt.GetComponentInChildren<BoxCollider>().enabled = false;
            }
            else
            {
                m_NpcQuestWindow.transform.Find("NpcPanel_Task/NpcPanel_NpcTask").GetComponent<UILabel>().text = taskNode.baseTask.m_strGetoption + "[ffe600](可接取)";
                m_NpcQuestWindow.transform.Find("NpcPanel_Task/NpcPanel_TaskState").GetComponent<UISprite>().spriteName = "subs";
                questTipSprite.spriteName = "tf_pbtask";
                m_NpcWindow.transform.Find("NpcText").GetComponent<UILabel>().text = "          " + (ConversionState.GetTextWithNewLine(taskNode.baseTask.m_strGetdes));
                // Index 0 falls through Npc_QuestBt_Event's early exits and sends accept for a
                // CAN_ACCEPT quest.
                questTipBt.GetComponent<UIGameButtonMessage>().index = 0;
            }

            int userTaskid = taskNode.nid;
            //新手指引
            if (userTaskid == 100001 || userTaskid == 100002 || userTaskid == 100003 || userTaskid == 100004)
            {
                Debug.LogWarning("新手指引   任务id为  ： " + userTaskid);
                if (MainScript.GetAnchor.GetComponent<UIGameNoviceGuide>() == null)
                {
                    UIGameNoviceGuide noviceGuide = MainScript.GetAnchor.AddComponent<UIGameNoviceGuide>();
                    noviceGuide.InitGuideNode((int)NoviceGuideState.Choose_Menu_1);
                }
            }
        }
        else if (taskNode.nState == QUESTSTATUS.ACCEPTED && taskNode.nTarType == QUESTTARGETTYPE.DIALOG && taskNode.baseTask.m_nParone == clickNpcId)
        {
            //发送完成任务
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendComplete(taskNode, clickNpcId);

            // Completion has already been sent to the server; index 1 leaves the button to submit
            // the quest if the node has become COMPLETED by the time it is pressed.
            questTipBt.GetComponent<UIGameButtonMessage>().index = 1;
            m_NpcQuestWindow.transform.Find("NpcPanel_Task/NpcPanel_TaskState").GetComponent<UISprite>().spriteName = "que";
            m_NpcQuestWindow.transform.Find("NpcPanel_Task/NpcPanel_NpcTask").GetComponent<UILabel>().text = taskNode.baseTask.m_strGetoption + "[32b432](已完成)";
            questTipSprite.spriteName = "tf_completetask";
            m_NpcWindow.transform.Find("NpcText").GetComponent<UILabel>().text = "          " + (ConversionState.GetTextWithNewLine(taskNode.baseTask.m_strSubmitdes));
            //新手指引
            int userTaskid = taskNode.nid;
            if (userTaskid == 100001 || userTaskid == 100002 || userTaskid == 100003 || userTaskid == 100004)
            {
                Debug.LogWarning("新手指引   任务id为  ： " + userTaskid);
                if (MainScript.GetAnchor.GetComponent<UIGameNoviceGuide>() == null)
                {
                    UIGameNoviceGuide noviceGuide = MainScript.GetAnchor.AddComponent<UIGameNoviceGuide>();
                    noviceGuide.InitGuideNode((int)NoviceGuideState.Choose_Finish_2);
                }
            }
        }
        else if (taskNode.nState == QUESTSTATUS.COMPLETED && clickNpcId == taskNode.baseTask.m_nSubmitnpc)
        {
            // The submit NPC of a completed quest shows the completion text; pressing the button
            // then sends the submit.
            m_NpcQuestWindow.transform.Find("NpcPanel_Task/NpcPanel_TaskState").GetComponent<UISprite>().spriteName = "que";
            m_NpcQuestWindow.transform.Find("NpcPanel_Task/NpcPanel_NpcTask").GetComponent<UILabel>().text = taskNode.baseTask.m_strGetoption + "[32b432](已完成)";
            questTipSprite.spriteName = "tf_completetask";
            m_NpcWindow.transform.Find("NpcText").GetComponent<UILabel>().text = "          " + (ConversionState.GetTextWithNewLine(taskNode.baseTask.m_strSubmitdes));
            questTipBt.GetComponent<UIGameButtonMessage>().index = 1;
            Debug.Log("完成内容");
            //新手指引
            int userTaskid = taskNode.nid;
            if (userTaskid == 100001 || userTaskid == 100002 || userTaskid == 100003 || userTaskid == 100004)
            {
                Debug.LogWarning("新手指引   任务id为  ： " + userTaskid);
                if (MainScript.GetAnchor.GetComponent<UIGameNoviceGuide>() == null)
                {
                    UIGameNoviceGuide noviceGuide = MainScript.GetAnchor.AddComponent<UIGameNoviceGuide>();
                    noviceGuide.InitGuideNode((int)NoviceGuideState.Choose_Finish_2);
                }
            }
        }
        else
        {
            Debug.Log("不是任务内容");
            m_NpcQuestWindow.SetActive(false);
            return false;
        }
        return true;
    }

    private void ShowThuggeryCipherPanel(TaskManageNode thuggeryQuestNode)
    {
        // Shows three pass phrases, one of them correct, in random order, and starts the answer
        // countdown.
        if (thuggeryQuestNode.nState != QUESTSTATUS.ACCEPTED)
        {
            Debug.Log("没有密函任务");
            return;
        }
        // Looked up on every open because the panel is a child of the NPC window, which is
        // recreated after each close.
        m_CipherWindow = m_NpcWindow.transform.Find("ThuggeryCipherPanel").gameObject;
        m_CipherWindow.SetActive(true);

        // item || npc
        if (clickNpcId == thuggeryQuestNode.baseTask.m_nParone)
        {
            // slogans[0] is the correct phrase index, and slots 1 and 2 get random indexes 0 to
            // 39.
            int[] slogans = new int[3];
            slogans[0] = int.Parse(thuggeryQuestNode.baseTask.m_strGetoption);
            for (int i = 1; i < 3; ++i)
            {
                slogans[i] = UnityEngine.Random.Range(0, 40);
                for (int j = 0; j < i; ++j)
                {
                    if (slogans[j] == slogans[i])
                    {
                        // On a repeat, i is stepped back so the outer loop draws that slot again;
                        // this leaves three distinct phrase indexes.
                        --i;
                        break;
                    }
                }
            }

            // The same rejection loop builds a random permutation of 0 to 2, so the correct phrase
            // can land on any of the three buttons.
            int[] showPos = new int[3];
            for (int i = 0; i < 3; ++i)
            {
                showPos[i] = UnityEngine.Random.Range(0, 3);
                for (int j = 0; j < i; ++j)
                {
                    if (showPos[j] == showPos[i])
                    {
                        --i;
                        break;
                    }
                }

                m_CipherWindow.transform.Find("NpcPanel_Cipher" + (i + 1)).GetComponentInChildren<UILabel>().text = THUGGERY_QUEST_SLOGAN[slogans[showPos[i]]];
                // The button index carries the phrase index, which Cipher_PressBt_Event compares
                // with the quest's correct index.
                m_CipherWindow.transform.Find("NpcPanel_Cipher" + (i + 1)).GetComponentInChildren<UIGameButtonMessage>().index = slogans[showPos[i]];
            }

            // The countdown starts only from idle (-2); reopening the NPC while a countdown runs
            // keeps the remaining time.
            if (m_nThuggeryAnswerFlag < -1)
            {
                m_nThuggeryAnswerFlag = 1;
            }
            m_CipherWindow.transform.Find("NpcPanel_CipherTime").GetComponent<UILabel>().text = (6 - m_nThuggeryAnswerFlag).ToString();
        }
    }

    // 密函任务面板
    private void Cipher_PressBt_Event(int index)
    {
        // Checks the chosen phrase index against the cipher quest's correct one and sends answer 1
        // or 0 with a matching sound.
        TaskManageNode thuggeryQuestNode = _gameSocket.taskCon.taskList[3];

        if (thuggeryQuestNode.nState != QUESTSTATUS.ACCEPTED)
        {
            Debug.LogError("密函任务错误: " + thuggeryQuestNode.ToString());
            return;
        }

        // 给出正确答案
        if (index == int.Parse(thuggeryQuestNode.baseTask.m_strGetoption))
        {
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendThugAnswer(thuggeryQuestNode.nid, 1);
            MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50009", false, 1.0f);
        }
        else
        {
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendThugAnswer(thuggeryQuestNode.nid, 0);
            MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50010", false, 1.0f);
        }
        // 关闭NPC任务界面
        m_nThuggeryAnswerFlag = -2;
        // The flag is reset before the window closes, so Update cannot also send a timeout answer
        // for this attempt.
        Npc_CloseBt_Event(0);
    }


    public void Quest_FastBt_Event(int index)
    {
        // Works on the cycle row's CYCQuestNeed block, so it needs the quest window open with a
        // cycle row at m_nCycPos.
        var triCycPos = m_QuestWindow.transform.FindChild("QuestPanel_Move/Quest_TaskBar/QuestTemplate(Clone)" + m_nCycPos);
        var tran = triCycPos.FindChild("CYCQuestNeed");
        Debug.Log("tran:" + tran + " pos:" + m_nCycPos);
        fastButton = tran.FindChild("FastQuest").gameObject;
        // With the checkbox ticked, or without it while the bag holds at least one of item 50010,
        // the cycle quest in slot 4 is fast-submitted. Otherwise a shortage prompt is shown.
        if (tran.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked)
        {
            TaskManageNode thuggeryQuestNode = _gameSocket.taskCon.taskList[4];
            MainScript.GetAnchor.GetComponent<TaskHandle>().FastSumbitTask(thuggeryQuestNode.nid, thuggeryQuestNode.nType);
            _gameSocket.m_taskMessage.ifFastFinish = true;
            fastButton.GetComponent<BoxCollider>().enabled = false;
            // The button is disabled and re-enabled one second later by FastButtonHandle, which
            // blocks double submits.
            StartCoroutine(FastButtonHandle());
        }
        else if (_gameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50010) > 0)
        {

            TaskManageNode thuggeryQuestNode = _gameSocket.taskCon.taskList[4];
            MainScript.GetAnchor.GetComponent<TaskHandle>().FastSumbitTask(thuggeryQuestNode.nid, thuggeryQuestNode.nType);
            _gameSocket.m_taskMessage.ifFastFinish = true;
            fastButton.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(FastButtonHandle());
        }
        else
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("玄铁令不足" + "[-]", null, null);
        }
    }

    /// <summary>
    /// Re-enables the fast button after a second, unless it has been destroyed in the meantime.
    /// </summary>
    IEnumerator FastButtonHandle()
    {
        yield return new WaitForSeconds(1.0f);
        if (fastButton != null)
        {
            fastButton.GetComponent<BoxCollider>().enabled = true;
        }
    }



    //执行打开任务界面函数
    public void OpenNpcQuestWindow()
    {
        // The task sub-panel is a child of the NPC window. After Npc_CloseBt_Event destroys that
        // window, the stale reference compares equal to null under Unity's object equality, so
        // this lookup runs again on the new window.
        if (null == m_NpcQuestWindow)
        {
            m_NpcQuestWindow = m_NpcWindow.transform.Find("NpcQuestTemplate").gameObject;
        }
        m_NpcQuestWindow.SetActive(true);
        m_NpcQuestWindow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    }



    /// <summary>
    /// Starts gathering at a gatherable NPC. The first accepted collect quest in the task list
    /// whose gather target is this NPC is recorded, and then the first matching sub quest. If both
    /// match, both blocks run and the sub quest is the one left in m_nTaskFindNode. Setting
    /// m_nCollectFlag hands the timing to Update.
    /// </summary>
    public void gatherItemHandle(int npcId)
    {
        int taskLength = _gameSocket.taskCon.taskList.Length;
        for (int i = 0; i < taskLength; ++i)
        {
            TaskManageNode taskNode = _gameSocket.taskCon.taskList[i];
            if (taskNode.nState == QUESTSTATUS.ACCEPTED &&
                taskNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM &&
                taskNode.baseTask.m_nParthree == npcId)
            {
                Debug.Log("捡取物品");
                gatherType = taskNode.nType;
                m_nTaskFindNode = taskNode;
                OpenCollectWindow();

                m_nCollectFlag = 1;
                break;
            }
        }

        int subTaskNum = _gameSocket.taskCon.subTaskList.Count;
        for (int i = 0; i < subTaskNum; ++i)
        {
            TaskManageNode temp = _gameSocket.taskCon.subTaskList[i];
            if (temp.nState == QUESTSTATUS.ACCEPTED &&
              temp.nTarType == QUESTTARGETTYPE.COLLECT_ITEM &&
              temp.baseTask.m_nParthree == npcId)
            {
                Debug.Log("捡取物品");
                gatherType = temp.nType;
                m_nTaskFindNode = temp;
                OpenCollectWindow();

                m_nCollectFlag = 1;
                break;
            }
        }
    }

    /// <summary>
    /// Reuses the gather window if it exists, otherwise loads it, and shows it at z = 20.
    /// </summary>
    private void OpenCollectWindow()
    {
        if (null == m_CollectWindow)
        {
            m_CollectWindow = LoadResources.GetResourceObject("Windows/QuestPanel/CollectItemPanel", MainScript.GetAnchor.transform);

        }


        m_CollectWindow.SetActive(true);
        m_CollectWindow.transform.localPosition = new Vector3(0, 0, 20);



    }

    public void CloseCollectWindow()
    {
        // Resets the bar before destroying the window. This needs a live gather window, so callers
        // only invoke it while a gather is running.
        m_CollectWindow.transform.FindChild("CollectItemPanel_Bar").GetComponent<UIFilledSprite>().fillAmount = 0;
        Destroy(m_CollectWindow);
        m_CollectWindow = null;
        LoadResources.UnloadUnusedAssets();
    }

    public void OpenNpcPanel()
    {
        // Closes any open prompt first, then creates the NPC window once, marks it as the current
        // UI and hides its cipher start panel.
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().PromptPanel_Close_Event();
        if (null == m_NpcWindow)
        {
            m_NpcWindow = LoadResources.GetResourceObject("Windows/NpcPanel/NpcPanel", MainScript.GetAnchor.transform);
            m_NpcWindow.transform.localPosition = new Vector3(0, 0, -30);
            MainScript.SetCurOpenUI(m_NpcWindow);
        }
        m_NpcWindow.transform.Find("ThuggeryStartPanel").gameObject.SetActive(false);
        taskButtonHandle = true;
    }



    /// <summary>
    /// Fills name, half-body portrait and greeting for an NPC. Its option field lists button
    /// captions separated by '|', or "0" for none.
    /// </summary>
    public void ShowNpcData(int Npcid)
    {

        Debug.Log("npc id :" + Npcid);
        BaseNpcTemplate npcData = MainScript.GetDataBase.npc[Npcid];
        m_NpcWindow.transform.FindChild("NpcName").GetComponent<UILabel>().text = npcData.m_strName;
        UITexture m_npcIcon = m_NpcWindow.transform.FindChild("NpcIcon").GetComponent<UITexture>();
        m_npcIcon = StaticTool.SetHalfBody(m_npcIcon, npcData.m_halfBody, false);

        m_NpcWindow.transform.FindChild("NpcText").GetComponent<UILabel>().text = "          " + ConversionState.GetTextWithNewLine(npcData.m_strMsg);
        //功能设置
        if (npcData.m_nOption == "0")       // 没有操作
        {                                // nothing to do
            return;
        }

        // Button i is placed at y = 45 - 60 * i and gets the index formed by appending i to the
        // NPC id: NPC 1064001 yields 10640010 and 10640011, the values Npc_Fuction_Event switches
        // on.
        string[] strArray = npcData.m_nOption.Split(new char[] { '|' });

        //设置元宝礼包的领取状态
        if (Npcid == 1068001)
        {
            // For the festival NPC, a push flag of 0 means today's gift was already claimed; the
            // greeting then says so and all option buttons are hidden.
            bool IsHaveGet = _gameSocket.m_FestivalMessage.m_bSpringRewardPush == 0;
            if (IsHaveGet)
            {
                m_NpcWindow.transform.FindChild("NpcText").GetComponent<UILabel>().text = "          今日已领，请明天再来！";
            }

            for (int i = 0; i < strArray.Length; ++i)
            {
                GameObject obj = m_NpcWindow.transform.FindChild("NpcFunction" + i).gameObject;
                obj.transform.localPosition = new Vector3(151, 45 - i * 60, 0);
                obj.GetComponentInChildren<UILabel>().text = strArray[i];
                obj.GetComponentInChildren<UIGameButtonMessage>().index = int.Parse(npcData.m_nId.ToString() + i);
                obj.SetActive(!IsHaveGet);
            }
        }
        else
        {
            for (int i = 0; i < strArray.Length; ++i)
            {
                GameObject obj = m_NpcWindow.transform.FindChild("NpcFunction" + i).gameObject;
                obj.transform.localPosition = new Vector3(151, 45 - i * 60, 0);
                obj.GetComponentInChildren<UILabel>().text = strArray[i];
                obj.GetComponentInChildren<UIGameButtonMessage>().index = int.Parse(npcData.m_nId.ToString() + i);
            }
        }
    }

    public void Npc_CloseBt_Event(int index)
    {
        taskButtonHandle = true;
        if (m_NpcWindow != null)
        {
            // Destroys the NPC window (and with it the task and cipher sub-panels), then unloads
            // unused assets and forces a collection.
            Destroy(m_NpcWindow);
            m_NpcWindow = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

    }

    public void Npc_Fuction_Event(int index)
    {
        // The window is closed before dispatching, so every option also closes the dialogue.
        // Indexes not listed do nothing further.
        Npc_CloseBt_Event(0);
        switch (index)
        {
            case 10640010:
                MainScript.GetAnchor.GetComponent<BlackAndWhiteHandle>().SendBlackAndWhiteExit();
                MainScript.GetAnchor.GetComponent<UIBlackAndWhite>().BlackAndWhiteExitHandle();
                break;
            case 10640020:
                MainScript.GetAnchor.GetComponent<BlackAndWhiteHandle>().SendBlackAndWhiteExit();
                MainScript.GetAnchor.GetComponent<UIBlackAndWhite>().BlackAndWhiteExitHandle();
                break;
            case 10640011:
                MainScript.GetAnchor.GetComponent<UIGameShopHandle>().OpenShopWindow(2);//i2
                break;
            case 10640021:
                MainScript.GetAnchor.GetComponent<UIGameShopHandle>().OpenShopWindow(2);//i2
                break;
            case 10603710:
                MainScript.GetAnchor.GetComponent<UIGameShopHandle>().OpenShopWindow(2);//i2
                break;
            case 10680010:
                getFestivalReward(1068001);
                break;
           
        }
    }
    //**
    //*加载新春红包数据信息
    //*1.==1添加数据请求信息
    private void getFestivalReward(int npcId)
    {
        // Builds one outgoing message whose body is a single int, the NPC id, using the header
        // values passed to BeginWrite, and sends it.
        _gameSocket.m_SendCache.BeginWrite(_gameSocket.GetByteLenght(1), 32, 10);
        _gameSocket.m_SendCache.WriteInt(npcId);
        _gameSocket.m_SendCache.EndWrite();
        _gameSocket.Send();
    }
    public void Npc_QuestBt_Event(int index)
    {
        // Index 10 is the disabled level-gated button and index 2 the close-only button; any other
        // index acts on m_nTaskFindNode by its state.
        if (index == 10)
        {
            return;
        }
        if (index == 2)
        {
            Npc_CloseBt_Event(0);
            return;
        }

        TaskManageNode taskNode = m_nTaskFindNode;
        if (taskNode.nState == QUESTSTATUS.CAN_ACCEPT)
        {
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendAcceptTask(taskNode.nid, taskNode.nType);
        }
        else if (taskNode.nState == QUESTSTATUS.COMPLETED)
        {
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendSumbitTask(taskNode.nid, taskNode.nType);
            // Submission is marked here; taskButtonHandle returns to true when the NPC window next
            // opens or closes.
            taskButtonHandle = false;
        }
        else
        {
            Debug.LogError("按钮不可用");
        }
    }


    public void Quest_OperateBt_Evetn(int index)
    {
        // While idle auto-play runs, any task button only asks whether to stop it.
        if (MainScript.GetAnchor.GetComponent<UIOnline>().ifrun)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否停止挂机？", "OnlineMoveSelete", false);
            return;
        }
        // Index 6 is the post-station button that PlayYiZhan itself presses, so it passes while
        // auto-run is on; any other button asks to stop auto-run instead.
        if (index != 6)
        {
            if (MainScript.GetAnchor.GetComponent<UITask>().autoPlayYizhanFlag == true)
            {
                MainScript.GetAnchor.GetComponent<UITask>().stopAutoPlayYiZhanTips();
                return;
            }
        }
        // Index 10 is the "level too low for main quest" button. It only opens the daily panel.
        if (index == 10)
        {
            MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Main_DayBt_Event(0);
            return;
        }

        // Marks the following movement as task-driven pathing.
        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().m_bTaskRoute = true;

        Debug.Log("开始任务寻路");

        //如果是任务状态就关闭
        if (index < 1)
        {
            // Index -1 (placeholder row) and 0 stop here, after the route flag has been set.
            return;
        }
        if (m_QuestWindow != null && m_QuestWindow.activeSelf)
        {
            Quest_CloseBt_Event(0);
        }
        // Only the cipher button (index 4) also closes an open NPC window.
        if (index == 4 && m_NpcWindow != null && m_NpcWindow.activeSelf)
        {
            Npc_CloseBt_Event(0);
        }
        // Any gather in progress is cancelled before pathing to a new target.
        CancelCollect();
        if (index >= SUB_START)
        {
            int userTaskAcc = index - SUB_START;
            m_nTaskFindNode = _gameSocket.taskCon.subTaskList[userTaskAcc];
            Debug.Log("sub task id:" + m_nTaskFindNode.nid + " type:" + m_nTaskFindNode.nType + " state:" + m_nTaskFindNode.nState);
        }
        else
        {
            // Indexes 1 to 6 map to task slots 0 to 5: 1 main, 3 wanted, 4 cipher, 5 cycle, 6 post
            // station.
            m_nTaskFindNode = _gameSocket.taskCon.taskList[index - 1];
        }


        TaskFindTarget(m_nTaskFindNode);
    }

    public void CancelCollect()
    {
        // Clears the path target and click marker; an in-progress gather also closes its window
        // without sending completion.
        m_nTaskFindTarger = 0;
        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().clickType = GameRoleInfoHandle.ClickType.NONE;
        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().HideClickEffect();
        m_nTaskFindType = QUESTTYPE.NONE;

        if (m_nCollectFlag == 1)
        {
            m_nCollectFlag = 0;
            CloseCollectWindow();
        }
    }

    public void UpdateQuestBarAndNpcWindow()
    {
        // Closes the NPC window if it is showing and schedules a main-panel quest-bar rebuild.
        if (m_NpcWindow != null && m_NpcWindow.activeSelf)
        {
            Npc_CloseBt_Event(0);
        }
        ShowMainPanelQuestBar();
    }


    /// <summary>
    /// Parses a position string such as "[12，0，34]" into { 12, 0, 34 }: brackets are stripped and
    /// the full-width comma splits the values. Strings shorter than three characters give { 0, 0, 0
    /// }.
    /// </summary>
    public int[] taskMoveGround(string taskMovePos)
    {
        int[] taskMbPos = new int[3];

        if (taskMovePos.Length >= 3)
        {
            string taskMovePos1 = stringHandle(taskMovePos);
            // The first three pieces must exist and be integers, otherwise indexing or int.Parse
            // throws.
            string[] taskMovePosArray = taskMovePos1.Split('，');
            for (int i = 0; i < 3; ++i)
            {
                taskMbPos[i] = int.Parse(taskMovePosArray[i]);
            }
        }
        else
        {
            taskMbPos = new int[3];
        }
        return taskMbPos;
    }
    public string stringHandle(string str)
    {
        string string1 = str.Replace("[", string.Empty).Replace("]", string.Empty);
        return string1;
    }
    //从所点击的NPC  将NPC信息赋值
    public void FindNpc(int NpcId)
    {
        // Target kind 5, with the NPC's id and scene as the goal.
        m_nTaskFindTarger = 5;

        BaseNpcTemplate npc = MainScript.GetDataBase.npc[NpcId];
        Debug.Log(npc.m_strName);

        m_nTaskObjectId = npc.m_nId;
        m_nTaskFindMapId = npc.m_nScene;
        // With zero inputs, ComputeModelPos returns (0, 75, 0).
        m_nTaskPosition = ComputeModelPos(Vector3.zero, Vector3.zero);
    }
    /// <summary>
    /// Returns a point 75 units from resourcePos at an angle of 90 - direction.y degrees. x takes
    /// the cosine and the y component takes the sine, while z is copied: direction.y = 0 gives 90°,
    /// so the offset is (0, 75, 0).
    /// </summary>
    public Vector3 ComputeModelPos(Vector3 resourcePos, Vector3 direction)
    {

        Quaternion quaternion;
        quaternion = new Quaternion();
        float radious = -(direction.y - 90);
        float angle = Mathf.PI / 180 * radious;
        float x = 75 * Mathf.Cos(angle);
        float z = 75 * Mathf.Sin(angle);
        Vector3 destPos = new Vector3(resourcePos.x + x, resourcePos.y + z, resourcePos.z);
        return destPos;
    }
    #endregion point map event
    #region story

    public void StoryView(int storyId)
    {
        _storyId = storyId;
        // Started by name, so it runs as a named coroutine.
        StartCoroutine("StartStory");
    }



    private IEnumerator StartStory()
    {
        // Waits in 0.2 s steps while the new-skill bar is open, so a story never opens over it.
        while (NewSkillBarPanel.m_isOpen)
        {
            yield return new WaitForSeconds(0.2f);
        }

        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().PromptPanel_Close_Event();
        if (m_NpcWindow != null && m_NpcWindow.activeSelf)
        {
            Npc_CloseBt_Event(0);
        }


        // The id must exist in the story table, or the dictionary lookup throws.
        BaseStoryTemplate storyNode = MainScript.GetDataBase.story[_storyId];

        m_nStoryNode = storyNode;
        if (m_StoryWindow == null)
        {
            Debug.Log("木有");
            m_StoryWindow = LoadResources.GetResourceObject("Windows/StoryPanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_StoryWindow);
        }
        m_StoryWindow.transform.localPosition = new Vector3(0, 0, -20);
        ShowStoryData(storyNode);

    }

    /// <summary>
    /// Wraps a model in a new holder under the scene root that takes over the model's local
    /// position and rotation. The model is renamed "Role" and placed inside it, and a HeadName
    /// label is attached; type-1 NPCs get their name raised to y = 80.
    /// </summary>
    private GameObject SetRoleShadow(GameObject obj, bool isPlant)
    {
        GameObject holder = new GameObject();
        holder.name = obj.name;
        holder.transform.localPosition = obj.transform.localPosition;
        holder.transform.localRotation = obj.transform.localRotation;
        holder.transform.parent = m_sceneRoot;

        obj.name = "Role";
        obj.transform.parent = holder.transform;

        GameObject role = LoadResources.GetResourceObject("Prefab/HeadName", holder.transform);

        if (isPlant)
        {
            role.transform.FindChild("name").localPosition = new Vector3(0, 80, 0);
        }
        return holder;
    }
    public void ClearStoryNpc()
    {
        int count = storyNpc.Count;
        for (int i = 0; i < count; ++i)
        {
            Destroy(storyNpc[i]);
        }
        storyNpc.Clear();
    }

    /// <summary>
    /// Loads one story NPC model, wraps it, tilts the holder 330° about x and counter-rotates the
    /// name label by -330° so the label's net tilt is zero. It then tags the holder with a Role
    /// component and tracks it for cleanup.
    /// </summary>
    public void LoadStoryNpc(BaseNpcTemplate npc)
    {
        GameObject npc1 = LoadResources.GetResourceObject("Model/" + npc.m_strModel, m_sceneRoot,
            Vector3.zero, m_vModelScal, Vector3.zero);
        if (npc1 == null)
        {
            Debug.Log("npc is null:" + npc.m_strModel + "npc id" + npc.m_nId);
            return;
        }
        npc1 = SetRoleShadow(npc1, npc.m_nNpcType == 1 ? true : false);
        npc1.transform.FindChild("Role").localEulerAngles = Vector3.zero;
        npc1.transform.localEulerAngles = new Vector3(330, 0, 0);
        npc1.transform.FindChild("HeadName(Clone)").localEulerAngles = new Vector3(-330, 0, 0);

        // The holder is named by NPC id so other code can find it by id.
        npc1.name = npc.m_nId.ToString();
        Role role1 = npc1.AddComponent<Role>();
        role1.id = npc.m_nId;
        role1.m_type = RoleType.NPC;
        role1.m_sName = "[ffe600]" + npc.m_strName + "[-]";
        role1.m_Animation = npc1.transform.FindChild("Role").GetComponent<Animation>();
        storyNpc.Add(npc1);
    }

    public int[] StoryNpc(string npcId)
    {
        //去掉角色标志
        var npcId1 = npcId.Replace("[", string.Empty).Replace("]", string.Empty);
        //将角色id转化为数字，存储npc的来源
        string[] strsarray = npcId1.Split('，');
        // Parses "[a，b，c]" into ints by stripping brackets and splitting on the full-width comma;
        // int.Parse throws on non-numeric pieces.
        int[] conArry = new int[strsarray.Length];
        for (int i = 0; i < strsarray.Length; ++i)
        {
            conArry[i] = int.Parse(strsarray[i]);
        }
        return conArry;
    }

    private void ShowStoryData(BaseStoryTemplate storyNode)
    {
        Transform storyPanel = m_StoryWindow.transform.FindChild("StoryPanel_Talk");

        // "0" means the step brings no NPCs. Each call loads the listed NPCs again, and the models
        // accumulate in storyNpc until StoryEnd clears them.
        if (!storyNode.m_nNpcID.Equals("0"))
        {
            Debug.Log("刷新剧情NPC");
            {
                int listLength = StoryNpc(storyNode.m_nNpcID).Length;
                int[] conIntArry = new int[listLength];
                conIntArry = StoryNpc(storyNode.m_nNpcID);
                for (int i = 0; i < listLength; ++i)
                {
                    if (MainScript.GetDataBase.npc.ContainsKey(conIntArry[i]))          //判断NPC  
                    {
                        BaseNpcTemplate temp = MainScript.GetDataBase.npc[conIntArry[i]];
                        LoadStoryNpc(temp);
                    }
                }
            }
        }

        // 旁白不用调用npc Role的设置位置属性
        if ("zero" == storyNode.m_strHead)
        {
            // Head "zero" is narration: the blank-screen panel moves in and the talk panel moves
            // off to y = 2000. Any other head uses the talk panel with a portrait.
            m_StoryWindow.transform.FindChild("StoryPanel_BlankScreen").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            storyPanel.localPosition = new Vector3(0.0f, 2000, 0.0f);
            m_UILabel = m_StoryWindow.transform.FindChild("StoryPanel_BlankScreen/StoryPanel_BlankScreen_Info").GetComponent<UILabel>();
        }
        else
        {
            m_StoryWindow.transform.FindChild("StoryPanel_BlankScreen").localPosition = new Vector3(0.0f, 2000, 0.0f);
            storyPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            // Side 1 puts the portrait at the left edge and any other side at the right, both
            // relative to the current UI width.
            if (storyNode.m_nSide == 1)
            {
                storyPanel.Find("StoryPanel_Icon").transform.localPosition = new Vector3(-UIGameMainInterfaceHandle.m_uiWidth / 2 + 130, -115, -11);
            }
            else
            {
                storyPanel.Find("StoryPanel_Icon").transform.localPosition = new Vector3(UIGameMainInterfaceHandle.m_uiWidth / 2 - 100, -115, -11);
            }

            // Head "one" shows the player's own portrait and role name; any other value is used as
            // the portrait name with the step's speaker name.
            if ("one" == storyNode.m_strHead)
            {
                UITexture icon = storyPanel.Find("StoryPanel_Icon").GetComponent<UITexture>();
                icon = StaticTool.SetHalfBody(icon, ReturnRoleHeadStr(), false);
                storyPanel.Find("StoryPanel_Part/StoryPanel_Name").GetComponent<UILabel>().text = _gameSocket.m_roleMessage.m_roleInfoNode.sRoleName + ":";
            }
            else
            {
                UITexture icon = storyPanel.Find("StoryPanel_Icon").GetComponent<UITexture>();
                icon = StaticTool.SetHalfBody(icon, storyNode.m_strHead, false);
                storyPanel.Find("StoryPanel_Part/StoryPanel_Name").GetComponent<UILabel>().text = storyNode.m_strName + ":";

            }
            m_UILabel = storyPanel.Find("StoryPanel_Part/StoryPanel_Info").GetComponent<UILabel>();
        }

        // Resets the redraw flag and writes the step's text into whichever label the branch chose.
        m_nStoryWordFlag = false;
        m_nStoryWordCount = 0;
        m_UILabel.text = ConversionState.GetTextWithNewLine(storyNode.m_strTalk);
    }
    /// <summary>
    /// 获得玩家头像  这样不用反复加载了
    /// </summary>
    /// <returns></returns>
    public string ReturnRoleHeadStr()
    {
        // Maps the role's profession to a half-body portrait name; an unlisted profession returns
        // an empty string.
        switch (_gameSocket.m_roleMessage.m_roleInfoNode.sProfession)
        {
            case (int)profession.FIREARMS:
                return "firearms_h";
            case (int)profession.MAGIC:
                return "mage_h";
            case (int)profession.SWORDSMAN:
                return "warrior_h";
            case (int)profession.NINJA:
                return "ninja_h";
        }
        return string.Empty;
    }
    /// <summary>
    /// 剧情处理
    /// </summary>
    /// <param name="index"></param>
    public void Story_NextBt_Event(int index)
    {
        // Advancing takes ids in sequence. The story ends when id + 1 is missing from the table or
        // its step is 1, which marks the start of another story; otherwise id + 1 is shown next.
        if (m_nStoryWordFlag)
        {
            ShowStoryData(m_nStoryNode);
        }
        else if (!MainScript.GetDataBase.story.ContainsKey(m_nStoryNode.m_nId + 1))
        {
            Debug.Log("找不到剧情了");
            StoryEnd();
        }
        else if (MainScript.GetDataBase.story[m_nStoryNode.m_nId + 1].m_nStep == 1 || m_nStoryNode == null)
        {
            StoryEnd();

        }
        else
        {
            m_nStoryNode = MainScript.GetDataBase.story[m_nStoryNode.m_nId + 1];
            ShowStoryData(m_nStoryNode);
        }

    }

    public void StoryEnd()
    {
        Debug.Log("剧情结束");
        // Removes the story window and its NPC models, unloads unused assets and forces a
        // collection.
        Destroy(m_StoryWindow);
        m_StoryWindow = null;
        ClearStoryNpc();


        Resources.UnloadUnusedAssets();
        GC.Collect();


        //查看是否是接取任务还是提交任务
        switch (_gameSocket.taskCon.taskList[0].nState)
        {
            // For a main quest that is completed, acceptable or in FINISH state, the story hands
            // over to pathing toward the main quest's next target, as if button 1 had been
            // pressed.
            case QUESTSTATUS.COMPLETED:

                //完成任务处理剧情
                Debug.LogWarning("完成任务处理剧情");
                Debug.Log("Quest_OperateBt_Evetn 7");
                Quest_OperateBt_Evetn(1);

                break;
            case QUESTSTATUS.CAN_ACCEPT:
                //接取任务处理剧情
                int index = _gameSocket.taskCon.taskList[0].nid - 1;
                Quest_OperateBt_Evetn(1);


                Debug.Log("Quest_OperateBt_Evetn 8");
                break;
            case QUESTSTATUS.FINISH:
                //接取任务处理剧情
                index = _gameSocket.taskCon.taskList[0].nid - 1;
                Quest_OperateBt_Evetn(1);

                Debug.Log("Quest_OperateBt_Evetn 9");
                break;
        }
    }

    public void StoryEndHandle()
    {
    }
    #endregion
    #region the wanted part

    public void OpenWantedWindow()
    {
        if (null == m_WantedWindow)
        {
            // The wanted window is created once; the transforms cached below are used by the
            // display and countdown code.
            m_WantedWindow = LoadResources.GetResourceObject("Windows/WantedPanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_WantedWindow);
        }

        WantedLabel = m_WantedWindow.transform.Find("WantedPanel_Label");
        wantedUpdate = m_WantedWindow.transform.Find("WantedPanel_WantedList");
        WantedMove = wantedUpdate.Find("WantedPanel_Move");
        wangtedSurPanel = WantedMove.Find("surTime");

        // The window fills in ShowWantedData; this only asks the server for the board.
        MainScript.GetAnchor.GetComponent<TaskHandle>().SendWantedInfo();
    }



    public void ShowWantedData()
    {
        // Stopping by name ends the running refresh countdown before a new one starts, so only one
        // chain ticks.
        StopCoroutine("setTime");

        MoneyInfoNode moneyNode = MainScript.m_GameSocket.m_itemMessage.m_moneyInfoNode;

        //设置标签
        WantedLabel.Find("WantedPanel_GoldCount").GetComponent<UILabel>().text = moneyNode.moneyMap[MoneyType.MT_GOLD].ToString();      //黄金
        WantedLabel.Find("WantedPanel_TokCount").GetComponent<UILabel>().text = _gameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50006).ToString();      //钻石

        // Both countdowns are copied from the task container: the quest time into surWantedTime,
        // and the board refresh time read by setTime.
        surWantedTime = _gameSocket.taskCon.nWantedSurTime;
        int surResTime = _gameSocket.taskCon.nWantedSurResTime;
        surWantedTime = _gameSocket.taskCon.nWantedSurTime;
        StartCoroutine("setTime");
        WantedLabel.Find("WantedPanel_KillCount").GetComponent<UILabel>().text = "已击杀:" + "[ffe600] " + MainScript.m_GameSocket.taskCon.nWantedCount + "/" + 6;
        if (_gameSocket.m_roleMessage.m_roleInfoNode.sVipLevel >= 3)
        {
            int vipLevel = _gameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;

            // VIP 3 and above get vip - 2 free refreshes; VIP 5 with one refresh used shows "2/3".
            WantedLabel.Find("WantedPanel_VipKillCount").GetComponent<UILabel>().text = "VIP" + vipLevel + "免费刷新 " + "[ffe600]" + (vipLevel - 2 - _gameSocket.taskCon.nWantedResCount) + "/" + (vipLevel - 2);
        }
        else
        {
            WantedLabel.Find("WantedPanel_VipKillCount").GetComponent<UILabel>().text = "VIP3以上可以免费刷新";
        }

        TaskManageNode currentTaskNode = _gameSocket.taskCon.taskList[2];
        if (currentTaskNode.nState == QUESTSTATUS.ACCEPTED)
        {
            //设置滚动条位置
            int index = 0;
            // The timer badge is placed under the first of the four board slots whose state is 1,
            // at x = 246 * slot. If no slot has state 1 the loop ends at 4 and the badge goes to x
            // = 984.
            for (index = 0; index < 4; ++index)         //-----4个任务
            {
                if (_gameSocket.taskCon.wantedInfo[index].state == 1)             // 接取到状态
                {
                    break;
                }
            }
            Debug.Log("已接了：" + index);
            wangtedSurPanel.localPosition = new Vector3(index * 246, 0, 0);
        }
        else
        {
            // With no accepted wanted quest, the timer badge moves off-screen.
            wangtedSurPanel.localPosition = new Vector3(2000.0f, 0.0f, 0.0f);
        }

        //清空
        wangtedSurPanel.GetComponentInChildren<UILabel>().text = string.Empty;


        wantedUpdate.gameObject.SetActive(true);
        //遍历循环设置 4个任务的数据信息
        for (int index = 0; index < 4; ++index)
        {
            // Fills all four board slots from wantedInfo: portrait from the monster table, card
            // background by colour tier, name, the three rewards from GetWantedRew and one star
            // per tier level.
            string[] nHead = new string[2];
            int[] nReward = new int[3];

            // 得到 等级 头像信息
            nHead = GetBossColor(_gameSocket.taskCon.wantedInfo[index].color);
            // 得到 任务奖励
            nReward = GetWantedRew(_gameSocket.taskCon.wantedInfo[index].color);
            //得到 相应表格内容
            BaseTaskTemplate currentTask = MainScript.GetDataBase.task[_gameSocket.taskCon.wantedInfo[index].id];
            BaseMonsterTemplate currentMonster = MainScript.GetDataBase.monster[currentTask.m_nPartwo];
            if (currentMonster != null)
            {
                Debug.Log("图片资源为：" + currentMonster.m_strAllHead);
                Texture head = Resources.Load("Texture/HalfBody/" + currentMonster.m_strAllHead) as Texture;
                if (head != null)
                {
                    WantedMove.Find("WantedItem" + index + "/NpcIcon").GetComponent<UITexture>().material.mainTexture = head;
                }
                else
                {
                    Debug.Log("木有找到: " + currentMonster.m_strAllHead);
                }
                WantedMove.Find("WantedItem" + index + "/wantedBg").GetComponent<UISprite>().spriteName = nHead[0];
                WantedMove.Find("WantedItem" + index + "/wantedName").GetComponent<UILabel>().text = currentTask.m_strTaskname;
                WantedMove.Find("WantedItem" + index + "/WantedRewInfo/WantedRewXueyu").GetComponent<UILabel>().text = string.Empty + nReward[0];
                WantedMove.Find("WantedItem" + index + "/WantedRewInfo/WantedRewSliver").GetComponent<UILabel>().text = string.Empty + nReward[1];
                WantedMove.Find("WantedItem" + index + "/WantedRewInfo/WantedRewExp").GetComponent<UILabel>().text = string.Empty + nReward[2];

                int indexColor = _gameSocket.taskCon.wantedInfo[index].color;
                // Stars 1 to 5 are shown up to the tier: colour 3 shows stars 1 to 3 and hides 4
                // and 5.
                for (int j = 1; j < 6; ++j)
                {
                    if (j <= indexColor)
                    {
                        WantedMove.Find("WantedItem" + index + "/level" + "/star" + j).gameObject.SetActive(true);
                    }
                    else
                    {
                        WantedMove.Find("WantedItem" + index + "/level" + "/star" + j).gameObject.SetActive(false);
                    }
                }


                //按钮状态
                WantedButtonState(index, currentTaskNode);
                head = null;
            }
        }
        WantedMove.Translate(new Vector3(0, 0, -0.01f));
    }

    /// <summary>
    /// Shows the board's refresh countdown as hh:mm:ss. 3725 seconds becomes TimeSpan 01:02:05.
    /// </summary>
    public IEnumerator setTime()
    {
        if (m_WantedWindow == null)
        {
            yield break;
        }
        TimeSpan time = new TimeSpan(0, 0, _gameSocket.taskCon.nWantedSurResTime);
        string hour = time.Hours.ToString();
        if (hour.Length == 1)
        {
            hour = "0" + hour;
        }

        string minute = time.Minutes.ToString();
        if (minute.Length == 1)
        {
            minute = "0" + minute;
        }

        string second = time.Seconds.ToString();
        if (second.Length == 1)
        {
            second = "0" + second;
        }

        WantedLabel.Find("WantedPanel_Time").GetComponent<UILabel>().text = "距离下次刷新: " + "[ffe600] " + hour + ":" + minute + ":" + second;
        // The shared counter is decremented here and clamped at zero.
        _gameSocket.taskCon.nWantedSurResTime = _gameSocket.taskCon.nWantedSurResTime - 1;
        if (_gameSocket.taskCon.nWantedSurResTime <= 0)
        {
            _gameSocket.taskCon.nWantedSurResTime = 0;
        }
        yield return new WaitForSeconds(1);
        // Restarts itself by name after a second, so StopCoroutine("setTime") can end the chain;
        // it also ends once the wanted window is gone.
        StartCoroutine("setTime");
    }

    /// <summary>
    /// 按钮状态显示设置
    /// </summary>
    /// <param name="index"></param>
    /// <param name="taskNode"></param>
    private void WantedButtonState(int index, TaskManageNode taskNode)
    {
        // Sets slot `index`'s button and stamp. Without an accepted quest, an untouched slot
        // offers the accept button. With one, the slot holding it offers abandon and every other
        // slot hides its button off-screen at y = 2000.
        GameObject btnAccept = WantedMove.Find("WantedItem" + index + "/Button").gameObject;
        // 通缉按钮控制
        if (taskNode.nState != QUESTSTATUS.ACCEPTED && _gameSocket.taskCon.wantedInfo[index].state == (int)WANTEDQUESTSTATE.NONE)
        {
            btnAccept.transform.localPosition = new Vector3(-375.0f, -195.0f, 0.0f);
            btnAccept.GetComponentInChildren<UILabel>().text = "揭榜";
            WantedPromptState(index, 0);                  //检测过去有没有标签
        }
        else if (taskNode.nState == QUESTSTATUS.ACCEPTED)
        {
            Debug.Log("检测状态" + _gameSocket.taskCon.wantedInfo[index].state);
            if (_gameSocket.taskCon.wantedInfo[index].state == (int)WANTEDQUESTSTATE.ACCEPTED)        //表格赋值 赋值通缉任务状态为ACCEPTED
            {
                btnAccept.transform.localPosition = new Vector3(-375.0f, -195.0f, 0);
                btnAccept.GetComponentInChildren<UILabel>().text = "放弃";
                WantedPromptState(index, 0);                 //检测过去有没有标签
            }
            else
            {
                btnAccept.transform.localPosition = new Vector3(0.0f, 2000, -0.0f);
                WantedPromptState(index, 0);
            }
        }

        // These checks run last, so a finished or completed slot always hides its button and shows
        // a fail or win stamp, whatever the branches above set.
        if (_gameSocket.taskCon.wantedInfo[index].state == (int)WANTEDQUESTSTATE.FINISH)
        {
            btnAccept.transform.localPosition = new Vector3(0.0f, 2000, 0.0f);
            WantedPromptState(index, 2);
        }
        else if (_gameSocket.taskCon.wantedInfo[index].state == (int)WANTEDQUESTSTATE.COMPLETED)
        {
            btnAccept.transform.localPosition = new Vector3(0.0f, 2000, 0.0f);
            WantedPromptState(index, 1);
        }

    }

    public void Wanted_JadeBt_Event()
    {
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("尚未开放", null, null);
    }    //尚未开放

    //更新通缉任务数据
    private void UpdateQuestWantedTime()
    {
        // Ticks the wanted countdown. At zero it finds the board slot of the accepted quest,
        // reports failure, asks for fresh task info and resets the timer to 900.
        if (surWantedTime <= 0)         //时间到了
        {
            int userId = _gameSocket.taskCon.taskList[2].nid;
            int index2 = 0;
            // If no slot holds the quest id, the loop leaves index2 at 4.
            for (index2 = 0; index2 < 4; ++index2)
            {
                if (_gameSocket.taskCon.wantedInfo[index2].id == userId)        //根据任务ID遍历通缉任务列表
                {
                    break;
                }
            }
            wantedFailIndex = index2;
            Debug.Log("时间到了放弃通缉任务:当前时间" + surWantedTime);
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendWantedfail(userId);
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendTaskInfo();
            surWantedTime = 900;
        }
        else
        {
            // Same mm:ss formatting as WantedTimeHandle.
            int timeInt = (int)surWantedTime;
            int min = timeInt / 60;//算出分
            int second = timeInt - min * 60;//算出秒


            string minStr = string.Empty;
            if (min < 10)
            {
                minStr = "0" + min;
            }
            else
            {
                minStr = string.Empty + min;
            }


            string secondStr = string.Empty;
            if (second < 10)
            {
                secondStr = "0" + second;
            }
            else
            {
                secondStr = string.Empty + second;
            }

            if (m_WantedWindow != null && m_WantedWindow.activeSelf)
            {
                string strText = "通缉中..." + "\n剩余时间：" + "[ffe600]" + minStr + ":" + secondStr;
                wangtedSurPanel.GetComponentInChildren<UILabel>().text = strText;
            }

            TaskManageNode currentNode = _gameSocket.taskCon.taskList[2];
            string strTaskInfo = "[缉]" + currentNode.baseTask.m_strTaskname + string.Empty + minStr + ":" + secondStr + "\n[ffffff]" + currentNode.baseTask.m_strTaskname;

            //主线任务下 通缉移动进度位置
            TaskManageNode mainTaskNode = _gameSocket.taskCon.taskList[0];
            // While the main quest is in an active state it occupies row 0, so the wanted text
            // goes to row 1.
            if (mainTaskNode.nState == QUESTSTATUS.CAN_ACCEPT || mainTaskNode.nState == QUESTSTATUS.ACCEPTED || mainTaskNode.nState == QUESTSTATUS.COMPLETED)
            {
                mainWantedIndex = 1;
            }

            string mayNameStr = "MainPanel(Clone)/M_TopLeft/MainPanel_QuestShow/MainPanelQuestListpanel/MainPanelQuestList";
            Transform mainTasktran = MainScript.GetAnchor.transform.Find(mayNameStr);
            // Returning here skips the decrement below, so the countdown only advances while the
            // main-panel list exists.
            if (mainTasktran == null)
            {
                return;
            }

            mainTasktran.Find("MainPanel_Quest" + mainWantedIndex + "/Info").GetComponentInChildren<UILabel>().text = strTaskInfo;

            surWantedTime--;
        }
    }

    //检测过去有没有标签
    private void WantedPromptState(int index, int state)
    {
        // State 0 moves the stamp off-screen, 1 shows the win stamp and 2 the fail stamp; other
        // values leave it unchanged.
        GameObject btnIcon = WantedMove.Find("WantedItem" + index + "/result").gameObject;

        if (state == 0)
        {
            btnIcon.transform.localPosition = new Vector3(0.0f, 2000, 0.0f);
        }
        else if (state == 1)
        {
            btnIcon.transform.localPosition = new Vector3(-310.0f, -19, -2.0f);
            btnIcon.GetComponent<UISprite>().spriteName = "stamp_win";
        }
        else if (state == 2)
        {
            btnIcon.transform.localPosition = new Vector3(-310.0f, -19, -2.0f);
            btnIcon.GetComponent<UISprite>().spriteName = "stamp_fall";
        }
    }
    //得到通缉任务的奖励
    private int[] GetWantedRew(int color)
    {
        // Rewards by colour tier, as { blood jade, practice, experience }. Practice is level *
        // colour * 6 for tier 1 and level * colour * 8 above it; experience is level * 115 times
        // 1, 2, 6, 12 or 15. At level 20, tier 3 gives { 2, 480, 13800 }. Any other colour gives
        // all zeros.
        int[] wantedReward = new int[3];

        switch (color)
        {

            case 1:
                //玄铁
                wantedReward[0] = 1;
                //历练
                wantedReward[1] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * color * 6;
                //经验
                wantedReward[2] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * 115 * 1;
                break;
            case 2:
                wantedReward[0] = 1;
                wantedReward[1] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * color * 8;
                //经验
                wantedReward[2] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * 115 * 2;
                break;
            case 3:
                //玄铁
                wantedReward[0] = 2;
                //历练
                wantedReward[1] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * color * 8;
                //经验
                wantedReward[2] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * 115 * 6;
                break;
            case 4:
                wantedReward[0] = 4;
                //历练
                wantedReward[1] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * color * 8;
                //经验
                wantedReward[2] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * 115 * 12;
                break;
            case 5:
                //玄铁
                wantedReward[0] = 8;
                //历练
                wantedReward[1] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * color * 8;
                //经验
                wantedReward[2] = _gameSocket.m_roleMessage.m_roleInfoNode.sLevel * 115 * 15;
                break;
        }
        return wantedReward;
    }
    //得到通缉任务的颜色
    private string[] GetBossColor(int color)
    {
        // Tiers 1 to 5 map to card sprite names; only element 0 is used by ShowWantedData. Other
        // colours leave both entries null.
        string[] strHead = new string[2];
        if (color == 1)
        {
            strHead[0] = "card_01";
            strHead[1] = "Card_green";
        }
        else if (color == 2)
        {
            strHead[0] = "card_02";
            strHead[1] = "Card_blue";
        }
        else if (color == 3)
        {
            strHead[0] = "card_03";
            strHead[1] = "Card_purple";
        }
        else if (color == 4)
        {
            strHead[0] = "card_04";
            strHead[1] = "Card_orange";
        }
        else if (color == 5)
        {
            strHead[0] = "card_05";
            strHead[1] = "Card_yellow";
        }
        return strHead;
    }
    /// <summary>
    /// 关闭通缉界面
    /// </summary>
    /// <param name="index"></param>
    public void Wanted_CloseBt_Event(int index)
    {
        // Destroys the board, unloads unused assets and forces a collection.
        if (m_WantedWindow != null)
        {
            Destroy(m_WantedWindow);
            m_WantedWindow = null;
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// 刷新通缉任务界面（包括各个中的按钮）
    /// </summary>
    /// <param name="index"></param>
    public void Wanted_UpdateBt_Event(int index)
    {
        // Clicks are ignored while the board's slide tween is running or while the board is
        // frozen.
        iTween itm = WantedMove != null ? WantedMove.GetComponent<iTween>() : null;
        if (itm && itm.isRunning)
        {
            Debug.LogWarning("wantedMove is moving ! OnClick is return for protection!");
            return;
        }

        if (_freezeWantedMove)
        {
            return;
        }

        // With under 5 gold, no free refreshes and no item 50006, the pay screen opens. A free
        // refresh or the item sends the refresh at once. Otherwise the player is asked to confirm
        // spending 5 when the tip is enabled, or the refresh is sent directly.
        if (_gameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] < 5
            && _gameSocket.taskCon.nWantedResCount <= 0 && _gameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50006) < 1)
        {

            MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
        }
        else if (_gameSocket.taskCon.nWantedResCount > 0 || _gameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50006) >= 1)
        {
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendWantedRefresh();
        }
        else if (showRefreshCollectTip)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否花费" + "[ffe600]" + 5 + "[ffffff]" + "钻石刷新通缉面板?", "SendWantedRefresh", true);
        }
        else
        {
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendWantedRefresh();
        }
    }

    public void ShowWantedBarResultStart()
    {
        _freezeWantedMove = false;
        Vector3 throwPointY = new Vector3(0, -460f, 0);
        // The target y of -460 is taken in this component's space and converted to world space for
        // iTween.
        throwPointY = transform.TransformPoint(throwPointY);
        m_WantedWindow.transform.Find("WantedPanel_CloseBt").GetComponent<BoxCollider>().enabled = false;
        // Three methods chain through iTween onComplete callbacks: slide out, then
        // ShowWantedBarResultContinue resets and refills the board and slides it back, then
        // ShowWantedBarResultFinish re-enables the close button disabled here.
        iTween.MoveTo(WantedMove.gameObject, iTween.Hash("y", throwPointY.y, "time", 0.5, "onComplete", "ShowWantedBarResultContinue", "onCompleteTarget", this.gameObject));
    }
    public void ShowWantedBarResultContinue()
    {
        // The board jumps above view before sliding back down, so the refilled data enters from
        // the top.
        WantedMove.transform.localPosition = new Vector3(0, 450, 0);

        //显示网络返回信息
        ShowWantedData();
        iTween.MoveTo(WantedMove.gameObject, iTween.Hash("y", 0, "time", 0.5, "onComplete", "ShowWantedBarResultFinish", "onCompleteTarget", this.gameObject));
    }


    public void ShowWantedBarResultFinish()
    {
        m_WantedWindow.transform.Find("WantedPanel_CloseBt").GetComponent<BoxCollider>().enabled = true;
    }
    //揭榜和放弃
    public void Wanted_AcceptBt_Event(int index)
    {
        Debug.Log("+++++++++++++按了通缉界面按钮");
        // Button indexes are 1-based, so index 1 is wantedInfo[0]. An untouched slot sends accept
        // for its quest id and an accepted slot sends abandon; other states do nothing.
        if (_gameSocket.taskCon.wantedInfo[index - 1].state == (int)WANTEDQUESTSTATE.NONE)
        {
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendAcceptTask(_gameSocket.taskCon.wantedInfo[index - 1].id, QUESTTYPE.WANTED);
        }
        else if (_gameSocket.taskCon.wantedInfo[index - 1].state == (int)WANTEDQUESTSTATE.ACCEPTED)
        {
            Debug.Log("++++++++++++++++放弃通缉任务");
            wantedFailIndex = index - 1;
            MainScript.GetAnchor.GetComponent<TaskHandle>().SendWantedfail(_gameSocket.taskCon.wantedInfo[index - 1].id);
        }

    }
    #endregion
    #region thuggery
    public void OpenThuggeryStartPanel()
    {
        if (null == m_NpcWindow)
        {
            m_NpcWindow = LoadResources.GetResourceObject("Windows/NpcPanel/NpcPanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_NpcWindow);
        }

        // The cipher start panel lives inside the NPC window, so the window is created first if
        // needed.
        m_ThuggeryWindow = m_NpcWindow.transform.Find("ThuggeryStartPanel").gameObject;

        m_ThuggeryWindow.gameObject.SetActive(true);
        m_ThuggeryWindow.SetActive(true);
        ShowThuggeryStartPanel();
        m_NpcWindow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_ThuggeryWindow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    }
    public void ShowThuggeryStartPanel()
    {
        TaskManageNode currentTaskNode = _gameSocket.taskCon.taskList[3];
        // The quest id must exist in the task table, or this lookup throws before the NPC check.
        BaseTaskTemplate currentTask = MainScript.GetDataBase.task[currentTaskNode.nid];

        if (!MainScript.GetDataBase.npc.ContainsKey(currentTaskNode.anhaoNpc))
        {
            Debug.LogError("配置表找不到NPC:" + currentTaskNode.anhaoNpc);
            return;
        }
        //任务 接取提示头像文字.
        BaseNpcTemplate npc = MainScript.GetDataBase.npc[currentTaskNode.anhaoNpc];
        m_NpcWindow.transform.FindChild("NpcName").GetComponent<UILabel>().text = npc.m_strName;
        m_NpcWindow.transform.FindChild("NpcIcon").GetComponent<UITexture>().material.mainTexture = Resources.Load("Texture/HalfBody/" + npc.m_halfBody) as Texture;
        string string1 = string.Empty;                                              //辨识信息
        string1 = "此次密函的关键,切记暗号: " + "[ff3232]\n" + THUGGERY_QUEST_SLOGAN[int.Parse(currentTaskNode.baseTask.m_strGetoption)]
                          + "[-]" + "报出暗号,便可在不惊动护法的情况下搞定" + "\n" + "[ff3232]" + currentTaskNode.baseTask.m_strTaskname;
        m_NpcWindow.transform.Find("NpcText").GetComponent<UILabel>().text = "        " + string1;            //XX到需要的对话文字

        // Same experience formula as the cipher case of ShowQuestPanelQuestReward: level * table
        // value + 4000, with 30 tokens.
        m_ThuggeryWindow.transform.Find("ExpValue").GetComponent<UILabel>().text = "经验: " + "[ffe600]" + (_gameSocket.m_roleMessage.m_roleInfoNode.sLevel * currentTask.m_nExperrew + 4000);
        m_ThuggeryWindow.transform.Find("TokValue").GetComponent<UILabel>().text = "魔龙之血: " + "[ffe600]" + 30;
    }
    #endregion
    #region the yizhan part
    public void MainPanel_TaskHide()
    {
        // Caches the main-panel transforms on first use, then flips bIsTask, which controls
        // whether the NPC task panel may open.
        if (mainPanel == null)
        {
            mainPanel = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform;
            MainPanel_QuestShow = mainPanel.FindChild("M_TopLeft/MainPanel_QuestShow");
        }
        if (bIsTask == true)
        {
            bIsTask = false;
        }
        else
        {
            bIsTask = true;
        }
    }
    public void autoPlayYiZhan()
    {
        int mapId = _gameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        // Scenes with id above 12 are refused, as are active idle auto-play and VIP levels below
        // 7.
        if (mapId > 12)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("活动地图无法做驿站任务", null, null);
            return;
        }

        if (MainScript.GetAnchor.GetComponent<UIOnline>().ifrun)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否停止挂机？", "OnlineMoveSelete", false);
            return;
        }


        int vipLevel = _gameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
        if (vipLevel < 7)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("VIP7以上可免费使用该功能", null, null);
            return;
        }

        // Repeated presses while already running do nothing; the quest window is closed once the
        // loops start.
        if (autoPlayYizhanFlag == false)
        {
            StartCoroutine("PlayYiZhan");
            autoLabelCount = 0;

            StartCoroutine(PlayAutoYizhanLabelShow());
            autoPlayYizhanFlag = true;
            Quest_CloseBt_Event(0);
        }
    }

    private IEnumerator PlayYiZhan()
    {
        // Every 2.5 s, unless a gather is running, the NPC window is destroyed and, outside battle
        // and map loading, button 6 is pressed to path to the post-station target.
        if (m_nCollectFlag == 0)
        {
            if (m_NpcWindow != null)
            {
                Destroy(m_NpcWindow);
                m_NpcWindow = null;
                LoadResources.UnloadUnusedAssets();
            }
            if (!BattleHandle.m_bBattleState && !GameSceneHandle.s_isLoadingMap)
            {
                Quest_OperateBt_Evetn(6);
                Debug.Log("Quest_OperateBt_Evetn 10");
            }
        }
        yield return new WaitForSeconds(2.5f);
        // Restarts itself by name, so stopAutoPlayYiZhan's StopCoroutine("PlayYiZhan") can end the
        // loop.
        StartCoroutine("PlayYiZhan");
    }

    public void stopAutoPlayYiZhan()
    {
        // Stops the loop, clears the flag, hides the running banner and cancels any gather or path
        // target.
        StopCoroutine("PlayYiZhan");
        autoPlayYizhanFlag = false;

        Transform mainPanelTran = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform;
        Transform LabelAll = mainPanelTran.FindChild("Middle/AutoYiZhanLabel");
        LabelAll.gameObject.SetActive(false);
        MainScript.GetAnchor.GetComponent<UITask>().CancelCollect();
    }

    public void stopAutoPlayYiZhanTips()
    {
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否停止自动跑驿站?", "stopAutoPlayYiZhan", "确认", "取消");
    }

    public void PlayAutoYiZhanLabel(bool flag)
    {
        Transform mainPanelTran = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform;
        Transform LabelAll = mainPanelTran.FindChild("Middle/AutoYiZhanLabel");
        // Only shows the banner; passing false leaves it as it is.
        if (flag)
        {
            LabelAll.gameObject.SetActive(true);
        }
    }


    private IEnumerator PlayAutoYizhanLabelShow()
    {
        Transform mainPanelTran = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform;
        Transform LabelAll = mainPanelTran.FindChild("Middle/AutoYiZhanLabel");
        LabelAll.gameObject.SetActive(true);
        // Cycles through banner labels 0 to 6: each one tweens forward for 0.4 s and back for 0.4
        // s, then has its tween disabled and its y reset to 0.
        int count = autoLabelCount % 7;
        Transform label = LabelAll.FindChild("label" + count);

        TweenPosition tp = label.GetComponent<TweenPosition>();
        label.GetComponent<TweenPosition>().enabled = true;
        float durationTime = 0.4f;
        tp.duration = durationTime;
        tp.Play(true);
        yield return new WaitForSeconds(durationTime);

        tp.Play(false);
        yield return new WaitForSeconds(durationTime);
        autoLabelCount++;
        Vector3 pos = new Vector3(label.localPosition.x, 0, 0);
        label.GetComponent<TweenPosition>().enabled = false;
        label.localPosition = pos;

        // Repeats while auto-run is on; once the flag clears it hides the banner and calls
        // stopAutoPlayYiZhan.
        if (autoPlayYizhanFlag)
        {
            StartCoroutine(PlayAutoYizhanLabelShow());
        }
        else
        {
            LabelAll.gameObject.SetActive(false);
            stopAutoPlayYiZhan();
        }
    }
    #endregion
    #region autoTask
    public void ClickAutoTaskBtn()
    {
        // Picks one quest to auto-path: a completed main quest first, then a completed first sub,
        // then the main quest if the role's level allows it, then the first sub, otherwise
        // nothing.
        StopCoroutine("AutoTask");
        bool mainFlag = false;
        bool subFlag = false;

        TaskManageNode mainTask = new TaskManageNode();
        TaskManageNode subTaskNode = new TaskManageNode();

        TaskManageNode mainTaskNode = _gameSocket.taskCon.taskList[0];
        if (!MainScript.GetDataBase.task.ContainsKey(mainTaskNode.nid))
        {
            Debug.LogWarning("没有该任务");
            return;
        }
        if (mainTaskNode.nState == QUESTSTATUS.COMPLETED)
        {
            mainFlag = true;

        }
        if (!mainFlag)
        {
            // Only the first sub quest is considered, and its id must exist in the task table.
            if (_gameSocket.taskCon.subTaskList.Count != 0)
            {
                subTaskNode = _gameSocket.taskCon.subTaskList[0];
                if (!MainScript.GetDataBase.task.ContainsKey(subTaskNode.nid))
                {
                    Debug.LogError("没有该任务");
                    StopCoroutine("AutoTask");
                    return;
                }
                if (subTaskNode.nState == QUESTSTATUS.COMPLETED)
                {
                    subFlag = true;
                }
            }
        }

        if (mainFlag)
        {
            mainTask = mainTaskNode;
        }
        else if (subFlag)
        {
            mainTask = subTaskNode;
        }
        else
        {
            // With nothing completed, an under-levelled main quest defers to the first sub quest
            // when one exists.
            int level = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
            if (level < mainTaskNode.baseTask.m_nTasklevel)
            {
                if (_gameSocket.taskCon.subTaskList.Count != 0)
                {
                    mainTask = subTaskNode;
                }
                else
                {
                    Debug.LogWarning("主线等级不够，没有支线任务，去打怪刷经验吧，孩纸");
                    return;
                }
            }
            else
            {
                mainTask = mainTaskNode;
            }
        }
        TaskFindTarget(mainTask);
    }



    private void TaskFindTarget(TaskManageNode taskNode)
    {
        Debug.LogWarning(taskNode.nid + "@@@@@" + taskNode.nState + "@@@@" + taskNode.baseTask.m_strTaskname + "@@@@" + taskNode.nTarType);
        // Targets are cleared first, so task types other than main and sub, and target kinds other
        // than dialog and kill, leave both at zero and AutoTask does nothing.
        m_targetMonsterId = 0;
        m_targetNpc = 0;


        if (taskNode.nType == QUESTTYPE.MAIN || taskNode.nType == QUESTTYPE.SUB)
        {
            BaseTaskTemplate task = MainScript.GetDataBase.task[taskNode.nid];

            if (taskNode.nState == QUESTSTATUS.CAN_ACCEPT)
            {
                // An acceptable quest targets its giver, an accepted dialog quest its dialog NPC,
                // an accepted kill quest its monster, and a completed quest its submit NPC.
                m_targetNpc = task.m_nGetnpc;
            }
            else if (taskNode.nState == QUESTSTATUS.ACCEPTED)
            {
                if (taskNode.nTarType == QUESTTARGETTYPE.DIALOG)
                {
                    m_targetNpc = task.m_nParone;
                }
                else if (taskNode.nTarType == QUESTTARGETTYPE.KILL_MONSTER)
                {
                    m_targetMonsterId = task.m_nPartwo;
                }
            }
            else if (taskNode.nState == QUESTSTATUS.COMPLETED)
            {
                m_targetNpc = task.m_nSubmitnpc;
            }
        }
        // Any previous auto-path run is stopped before the new one starts.
        StopCoroutine("AutoTask");
        StartCoroutine("AutoTask");
    }

    private IEnumerator AutoTask()
    {
        RoleInfoNode roleNode = _gameSocket.m_roleMessage.m_roleInfoNode;
        int sceneId = roleNode.nScenceID;
        // For an NPC in another scene, a scene switch is requested and the NPC dictionary cleared,
        // so the wait below only ends once the NPC has spawned in the new scene.
        if (m_targetNpc != 0)
        {
            if (MainScript.GetDataBase.npc[m_targetNpc].m_nScene != sceneId)
            {
                MainScript.GetAnchor.GetComponent<GameSceneHandle>().SendSwitchScene(MainScript.GetDataBase.npc[m_targetNpc].m_nScene);
                _roleHandle.m_dicNpcGo.Clear();
            }

            // Polls every frame until the target NPC's object is registered, then walks to it.
            while (!_roleHandle.m_dicNpcGo.ContainsKey(m_targetNpc))
            {
                yield return null;
            }
            Vector3 targetPos = _roleHandle.m_dicNpcGo[m_targetNpc].transform.position;
            _roleHandle.PlayerMove(targetPos, m_targetNpc);

        }
        else if (m_targetMonsterId != 0)
        {
            // The monster's scene is found by scanning scenes of type 1 for the monster id in
            // their monster list.
            int monsterSceneId = 0;
            bool isBreak = false;
            foreach (KeyValuePair<int, BaseSceneTemplate> tep in MainScript.GetDataBase.scene)
            {
                if (tep.Value.m_type == 1)          //玲珑塔类型=======
                {
                    // The inner break only leaves the id loop; the scan stops at the next type-1
                    // scene after a match.
                    if (isBreak)
                    {
                        break;
                    }
                    int[] monsterid = ConversionState.StringToConIntGround(tep.Value.m_strMonsterid);
                    if (monsterid == null)
                    {
                        continue;
                    }
                    for (int i = 0; i < monsterid.Length; ++i)
                    {
                        if (monsterid[i] == m_targetMonsterId)
                        {
                            monsterSceneId = tep.Value.m_nId;
                            isBreak = true;
                            break;
                        }
                    }
                }
            }
            // A monster not listed in any type-1 scene ends the run with an error log.
            if (monsterSceneId == 0)
            {
                Debug.LogError("场景id为0，请检查怪物表！！！");
                yield break;
            }

            // After switching scenes, waits half a second before polling for the marker object.
            if (sceneId != monsterSceneId)
            {
                MainScript.GetAnchor.GetComponent<GameSceneHandle>().SendSwitchScene(monsterSceneId);
                yield return new WaitForSeconds(0.5f);
            }
            // Polls every frame until an object named effect_30005 exists, then walks to it.
            while (GameObject.Find("effect_30005") == null)
            {
                yield return null;
            }
            Vector3 targetPos = GameObject.Find("effect_30005").transform.position;
            _roleHandle.PlayerMove(targetPos, 0);
            Vector3 playerV3 = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform.position;
            // If the player is already within 5 units of the marker, the instance window opens at
            // once.
            if (Math.Abs(Vector3.Distance(targetPos, playerV3)) < 5)
            {
                MainScript.GetAnchor.GetComponent<InstanceUI>().OpenWnd();
            }
        }
    }

    #endregion
}
