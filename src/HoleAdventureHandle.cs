/*
 * Runs the cave-adventure board screen. The player rolls a die or leaps to a chosen node, the
 * character moves along a route, and the event on the landing node runs: a reward, a battle, a
 * slot machine, a map reset or a move into a six-node side map. Each action sends a request with
 * command 36 and its own sub-code through the shared GameSocket. ReceiveData then sends the reply
 * to the matching handler, which reads the reply node the socket has filled. All of these share
 * the static gate isDealWith, which blocks clicks while a throw is in progress, and the two
 * node-to-event dictionaries built from the cave table.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 古洞奇遇处理
/// </summary>
public class HoleAdventureHandle : MonoBehaviour
{
    /// <summary>
    /// 事件字典
    /// </summary>
    private Dictionary<int, int> listEdisonEvent = new Dictionary<int, int>();

    /// <summary>
    /// 子事件字典
    /// </summary>
    private Dictionary<int, int> listEdisonEvent_Child = new Dictionary<int, int>();

    /// <summary>
    /// 色子位置集合
    /// </summary>
    private Vector3[] vSaiZiPos;

    /// <summary>
    /// 事件图标集合
    /// </summary>
    private Dictionary<int, string> listEventIcons = new Dictionary<int, string>();

    /// <summary>
    /// Npc头像图集合
    /// </summary>
    private Dictionary<int, string> NpcListIcon = new Dictionary<int, string>();

    /// <summary>
    /// Npc名字集合
    /// </summary>
    private Dictionary<int, string> strListName = new Dictionary<int, string>();

    /// <summary>
    /// Npc名字结束语集合
    /// </summary>
    private Dictionary<int, string> strListNameDescribe = new Dictionary<int, string>();

    /// <summary>
    /// Lookup table keyed by int; nothing in the methods shown here reads or writes it.
    /// </summary>
    private Dictionary<int, int> MonsterList = new Dictionary<int, int>();

    /// <summary>
    /// 点击选择的值
    /// </summary>
    private int m_nChooseNum;

    /// <summary>
    /// 倒计时时间
    /// </summary>
    private int nCountdownTime;

    /// <summary>
    /// 还可以投掷的次数
    /// </summary>
    private int nAvailableNumber;

    /// <summary>
    /// 是否可以点击
    /// </summary>
    public static bool isDealWith = true;

    /// <summary>
    /// 是否开始协程
    /// </summary>
    public static bool isSpaceWalk = false;

    /// <summary>
    /// 老虎机开启
    /// </summary>
    private bool isStop = false;

    /// <summary>
    /// 是否双倍
    /// </summary>
    private bool isDouble = false;

    /// <summary>
    /// 是否购买次数达到上限
    /// </summary>
    private bool isBuyTop = false;

    /// <summary>
    /// 角色的位置
    /// </summary>
    private int m_nRoleLocation;

    /// <summary>
    /// 网络类
    /// </summary>
    private GameSocket m_GameSocket;
    /// <summary>
    /// 数据类
    /// </summary>
    private DataBase m_DataBase;
    /// <summary>
    /// 是否在子地图
    /// </summary>
    private bool m_isInChildMap = false;

    /// <summary>
    /// 古洞奇遇界面动态加载
    /// </summary>
    public GameObject m_HoldAdventureWindow;

    /// <summary>
    /// Set by StartCollaborative so that only one SetTime countdown chain runs; InitHoleData clears
    /// it so the next opening starts a new chain.
    /// </summary>
    public bool isCollaborative = false;
    /// <summary>
    /// Effect object inside the slot-machine panel, looked up again on every window load because
    /// the window is destroyed when closed; DoubleReward turns it on when the doubled values are
    /// revealed.
    /// </summary>
    public GameObject m_DoubleEffect;

    /// <summary>
    /// Fills the lookup tables the event handlers read. It runs once per component, so these keys
    /// are never added twice; the Add calls would throw on a second run.
    /// </summary>
    void Start()
    {
        // Caches the shared socket and data tables; every request and response method below
        // depends on these two references.
        m_GameSocket = MainScript.m_GameSocket;
        m_DataBase = MainScript.GetDataBase;
        // Euler angles for each die face, indexed by thrown value minus one: a throw of 4 uses
        // index 3. SetSaiZiPlay snaps the die's child to the angle when the spin ends.
        vSaiZiPos = new Vector3[]{
            new Vector3(35,100,190),         //1
            new Vector3(-8,180,140),        //2
            new Vector3(145,260,70),        //3
            new Vector3(008,004,140),        //4
            new Vector3(43,-260,105),      //5
            new Vector3(45,-100,160),     //6
        };

        // Monster ids 1 to 6 all map to the same name; SetHoldAdventurePanelAwardShowsPanel reads
        // this table together with strListNameDescribe, so both must hold the same keys.
        strListName.Add(1, "雷神托尔");
        strListName.Add(2, "雷神托尔");
        strListName.Add(3, "雷神托尔");
        strListName.Add(4, "雷神托尔");
        strListName.Add(5, "雷神托尔");
        strListName.Add(6, "雷神托尔");
        // Closing line shown under the name on the award panel, keyed by the same monster ids 1 to
        // 6.
        strListNameDescribe.Add(1, "看你底子不错，就把我的力量分给你一点吧。你可要好好使用，别坏了我的名号噢！");
        strListNameDescribe.Add(2, "看你底子不错，就把我的力量分给你一点吧。你可要好好使用，别坏了我的名号噢！");
        strListNameDescribe.Add(3, "看你底子不错，就把我的力量分给你一点吧。你可要好好使用，别坏了我的名号噢！");
        strListNameDescribe.Add(4, "看你底子不错，就把我的力量分给你一点吧。你可要好好使用，别坏了我的名号噢！");
        strListNameDescribe.Add(5, "看你底子不错，就把我的力量分给你一点吧。你可要好好使用，别坏了我的名号噢！");
        strListNameDescribe.Add(6, "看你底子不错，就把我的力量分给你一点吧。你可要好好使用，别坏了我的名号噢！");

        // Head image per monster id, passed to ReplaceImages in event 1; a monsterId outside 1 to
        // 6 would throw KeyNotFoundException there.
        NpcListIcon.Add(1, "Thor_h");
        NpcListIcon.Add(2, "Thor_h");
        NpcListIcon.Add(3, "Thor_h");
        NpcListIcon.Add(4, "Thor_h");
        NpcListIcon.Add(5, "Thor_h");
        NpcListIcon.Add(6, "Thor_h");
        // Event icons must exist before SetAllEventIcons or SetAllChildEventIcons looks up sprite
        // names by event id.
        initAllEventIcons();
    }

    /// <summary>
    /// 初始化事件列表
    /// </summary>
    public void SetAllEvent()
    {
        // Parses the route for the current routeId into node index to event id for the 12 main-map
        // nodes. Callers must clear listEdisonEvent first, because Add throws on an existing key;
        // InitHoleData and ResetMapResponse do that.
        string[] strRouteList = getRouteList();
        // Only the first 12 entries are used; a route string with fewer entries throws
        // IndexOutOfRangeException, and a non-numeric entry makes Int32.Parse throw
        // FormatException.
        for (int i = 0; i < 12; i++)
        {
            // Keys are node indices 0 to 11, matching the child names "Event/0" to "Event/11" that
            // the icon, move and effect code look up.
            listEdisonEvent.Add(i, Int32.Parse(strRouteList[i]));
        }
    }

    /// <summary>
    /// 通过路线表获得路线表字符数组
    /// </summary>
    /// <returns></returns>
    public string[] getRouteList()
    {
        // routeId comes from the open response and is replaced by ResetMapResponse after a reset,
        // so this always reads the route of the current board.
        HoleAdventureNode node =  m_GameSocket.m_holeAdventureMessage.m_HoleAdventure;
        // cave is indexed by routeId here and by child map id in GetChileRouteList, so both kinds
        // of id share one table.
        string strRouteList = m_DataBase.cave[node.routeId].m_strPos;
        Debug.Log("路线id为  ： " + node.routeId);
        // Strips the brackets and splits on the full-width comma '，', not the ASCII comma:
        // "[1，4，2]" becomes "1", "4", "2".
        strRouteList = strRouteList.Replace("[", string.Empty);
        strRouteList = strRouteList.Replace("]", string.Empty);
        Debug.Log("获得路线路线列表   " + strRouteList);
        // An ASCII comma in the table would leave the whole list as one element, so Int32.Parse in
        // SetAllEvent would fail.
        string[] strList = strRouteList.Split(new char[] { '，' });
        return strList;
    }

    /// <summary>
    /// 设置子事件列表
    /// </summary>
    /// <param name="id"></param>
    public void SetChildEvent(int id)
    {
        // Builds the side-map event table for map id; only the first six entries are used, keyed 0
        // to 5 to match "Event_Child/0" to "Event_Child/5".
        string[] strRouteList = GetChileRouteList(id);

        // A new dictionary replaces the old one, so earlier keys cannot collide with the Add calls
        // below.
        listEdisonEvent_Child = new Dictionary<int, int>();

        for (int i = 0; i < 6; i++)
        {
            listEdisonEvent_Child.Add(i, Int32.Parse(strRouteList[i]));
        }
    }

    /// <summary>
    /// 通过路线表获得路线表字符数组     子表
    /// </summary>
    /// <returns></returns>
    public string[] GetChileRouteList(int id)
    {
        // Same parsing as getRouteList but for a given cave id instead of the current routeId; the
        // entries are expected to be side-map event ids 6 to 10.
        string strRouteList = m_DataBase.cave[id].m_strPos;
        strRouteList = strRouteList.Replace("[", string.Empty);
        strRouteList = strRouteList.Replace("]", string.Empty);
        Debug.Log("获得 子 路线路线列表   " + strRouteList);
        string[] strList = strRouteList.Split(new char[] { '，' });
        return strList;
    }

    /// <summary>
    /// 初始化所有事件图标集合
    /// </summary>
    public void initAllEventIcons()
    {
        // Event id to sprite name. Ids 0 to 5 are main-map events and 6 to 10 side-map events, as
        // the PopEvents and PopEvents_Child switches show. Any other id throws
        // KeyNotFoundException in the icon setters.
        listEventIcons.Add(0,   "goods_00");
        listEventIcons.Add(1,  "goods_01");
        listEventIcons.Add(2,   "goods_02");
        listEventIcons.Add(3,    "goods_03");
        listEventIcons.Add(4,   "goods_04");
        listEventIcons.Add(5,    "goods_05");

        listEventIcons.Add(6,    "goods_06");
        listEventIcons.Add(7,    "goods_07");
        listEventIcons.Add(8,   "goods_08");
        listEventIcons.Add(9,   "goods_09");
        listEventIcons.Add(10,   "goods_10");
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="gObject"></param>
    void HoleAdventure_CloseButton_Event(GameObject gObject)
    {
        // Hides the parent of the clicked button, so the button must be a direct child of the
        // panel it closes.
        gObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭Main的界面
    /// </summary>
    void HoleAdventure_CloseMainUI_Event()
    {
        // Switches the music back to the current scene's track before the window is torn down.
        int nSceneID = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        BaseSceneTemplate scene = MainScript.GetDataBase.scene[nSceneID];
        MainScript.GetAnchor.GetComponent<MusicManager>().Play(scene.m_strMusic, true);
        // Resets the flags and stops every coroutine of this component before the window is
        // destroyed, so no countdown or move coroutine touches the destroyed window.
        InitHoleData();
        m_HoldAdventureWindow.SetActive(false);
        // The window is rebuilt from resources by ShowHoldAdventureDate the next time it opens;
        // setting the field to null is what triggers that reload.
        UnityEngine.Object.Destroy(m_HoldAdventureWindow);
        m_HoldAdventureWindow = null;
        // Frees assets that were used only by the destroyed window.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false);
    }

    /// <summary>
    /// 居中点击第2个按钮
    /// </summary>
    /// <param name="gObject"></param>
    void HoleAdventure_UseEdisionSaiZi_Event(GameObject gObject)
    {
            // Throw button. The isDealWith gate allows one throw at a time; it is set back to true
            // by PopEvents, PopEvents_Child or a failure reply in Plug_Response_Event.
            if (isDealWith)
            {
                isDealWith = false;//投掷次数是否进行数据处理
                // Operation 1 throws on the main map and 3 on the side map; -1 means no target
                // node.
                if (!m_isInChildMap)
                {
                    Plug_Request_Event(1, -1);
                }
                else
                {
                    Plug_Request_Event(3, -1);
                }
                // Hides the click blocker until the landing event has run; PopEvents and
                // PopEvents_Child turn it back on.
                m_HoldAdventureWindow.transform.FindChild("BG/ClickBg").gameObject.SetActive(false);
            }
    }

    /// <summary>
    /// 点击Edison按钮     非战斗请求
    /// </summary>
    /// <param name="gObject"></param>
    void HoleAdventure_UseEdisonButton_Event(GameObject gObject)
    {
        // Leap button: moves straight to the node stored in m_nChooseNum by
        // HoleAdventure_ShowEdisonButton_Event; m_nChooseNum starts at 0 when no node has been
        // picked.
        if (isDealWith)
        {
            // VIP level 2 or higher is checked here on the client; the server can still refuse
            // with reply type 3 in Plug_Response_Event.
            if (m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel >= 2)
            {
                isDealWith = false;//投掷次数是否进行数据处理
                isSpaceWalk = true;//协程状态
                // isSpaceWalk stays true until the first SetRotation step or a failure reply, and
                // node clicks are ignored while it is set.
                Plug_Request_Event(2, m_nChooseNum);
            }
            else
            {
                string[] strTip = { "Vip大于等于2才能使用信仰之跃" };
                StartCoroutine(SetWorldMoveTip(strTip, m_HoldAdventureWindow.transform));
            }
        }
    }

    /// <summary>
    /// 显示Edison的随机画面
    /// </summary>
    /// <param name="gObject"></param>
    void HoleAdventure_ShowEdisonButton_Event(GameObject gObject)
    {
        // Node click handler: ignored while a throw or leap is being processed.
        if (isDealWith == false || isSpaceWalk == true)//是否还在进行投掷  或者 子->主  创建子对象的过程
        {
            return;
        }
        // The node's GameObject name is its index, so a non-numeric name would make
        // Convert.ToInt32 throw.
        int nNum = Convert.ToInt32(gObject.name);

        // Node 0 shows the reward text stored under caveReward[0] as a floating tip, using the
        // node index directly instead of the node's event id.
        if (nNum == 0)
        {
            // Unlike the other nodes, this text is not passed through GetTextWithNewLine.
            string[] strTip = { m_DataBase.caveReward[nNum].m_strReward };
            StartCoroutine(SetWorldMoveTip(strTip, m_HoldAdventureWindow.transform));
            return;
        }

        // Nodes under Event_Child cannot be leap targets, so the choice is rejected before
        // m_nChooseNum changes.
        if (gObject.transform.parent.transform.name == "Event_Child")
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("此处地势狭窄，无法施展[信仰之跃]", new Vector3(0, 0, -0.1f));
            return;
        }

        // Stored for a later leap request, even though the next check may return early.
        m_nChooseNum = nNum;
        // Clicking the node the character already stands on does nothing.
        if (m_nChooseNum == m_nRoleLocation)
        {
            return;
        }

        // Opens the instruction panel and fills its Reward label with the reward text for the
        // event on that node.
        GameObject gWords = ShowInstruction(true).transform.FindChild("Reward").gameObject;

        // Looks up the event id on the node and then its reward text: a node holding event 4 shows
        // caveReward[4].
        int id = listEdisonEvent[nNum];
        string strText = string.Empty;
        strText = ConversionState.GetTextWithNewLine(m_DataBase.caveReward[id].m_strReward);
        gWords.GetComponent<UILabel>().text = strText;
    }

    /// <summary>
    /// 显示古洞奇遇说明文字
    /// </summary>
    /// <param name="isShow"></param>
    /// <returns></returns>
    public GameObject ShowInstruction(bool isShow)
    {
        // The panel is found by path inside the window, so m_HoldAdventureWindow must be loaded;
        // Plug_Response_Event calls this with false to hide it on every throw reply.
        GameObject gWords = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelInstructions").gameObject;
        gWords.SetActive(isShow);
        return gWords;
    }

    /// <summary>
    /// 更新可用次数
    /// </summary>
    private void UpdateDate(int nUseNum, int nTime)
    {
        // Refreshes the throw-count label and, when nTime is non-zero, the countdown, then makes
        // sure the countdown chain is running.
        Debug.Log("isCollaborative:" + isCollaborative);
        UpdateUseNum(nUseNum);
        // A time of 0 leaves the running countdown unchanged, so a reply without a time does not
        // reset the timer.
        if (nTime != 0)
        {
            nCountdownTime = nTime;
        }
        // nAvailableNumber is copied here and only compared in SetTime.
        nAvailableNumber = nUseNum;
        // StartCollaborative starts SetTime only once per opening, so repeated calls do not start
        // extra countdown chains.
        StartCollaborative();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator SetTime(UILabel uText)
    {
        // Each tick restarts this coroutine after one second, so the chain runs until
        // StopAllCoroutines in InitHoleData or until the window is gone.
        if (m_HoldAdventureWindow == null)
        {
            yield break;
        }
        // At zero the timer label is swapped for the stopped label.
        if (nCountdownTime == 0)
        {
            m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(false);
            m_HoldAdventureWindow.transform.FindChild("strTime").gameObject.SetActive(false);
            m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(true);

            if (nAvailableNumber < 24)
            {
            }
        }
        else if (nCountdownTime > 0)
        {
            // Seconds are shown as minutes and seconds: 125 becomes TimeSpan 00:02:05, shown with
            // Minutes 2 and Seconds 5.
            TimeSpan ts = new TimeSpan(0, 0, nCountdownTime);
            uText.text = ts.Minutes + "分" + ts.Seconds + "秒";
            m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(true);
        }
        // The count keeps dropping after reaching zero; values below zero fall through both
        // branches and change nothing on screen.
        nCountdownTime--;
        yield return new WaitForSeconds(1f);
        // Starts the next tick as a new coroutine instead of looping, so each tick is a separate
        // coroutine instance.
        StartCoroutine(SetTime(uText));
    }

    /// <summary>
    /// 更新使用次数
    /// </summary>
    /// <param name="nUseNum"></param>
    private void UpdateUseNum(int nUseNum)
    {
        // GameObject.Find searches the whole scene by name and only returns active objects, so the
        // count label must be active when this runs.
        GameObject.Find("HoldAdventureUseNum").GetComponent<UILabel>().text = nUseNum.ToString();
    }

    /// <summary>
    /// 更新玩家VIP身份与次数
    /// </summary>
    private IEnumerator UpdateVIPDate(int use)
    {
        // Waits half a second before reading the VIP level and updating the panels.
        yield return new WaitForSeconds(0.5f);
        int nvip = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
        Debug.Log("vip:" + nvip);
        // VIP 0 or 1 shows the non-VIP panel; any other level shows the leap-use counter.
        if (nvip == 0 || nvip == 1)
        {
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelNotVip").gameObject.SetActive(true);
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelVip").gameObject.SetActive(false);
        }
        else
        {
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelNotVip").gameObject.SetActive(false);
            GameObject gv = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelVip").gameObject;
            gv.SetActive(true);
            // The denominator depends on VIP level: level 2 shows "/1", level 3 "/3", any other
            // level "/5"; for example use 2 at VIP 3 shows "2/3".
            string sNum = use.ToString() + "/1";
            if (nvip == 2)
            {
                sNum = use.ToString() + "/1";
            }
            else if (nvip == 3)
            {
                sNum = use.ToString() + "/3";
            }
            else
            {
                sNum = use.ToString() + "/5";
            }
            gv.transform.FindChild("Num").GetComponent<UILabel>().text = sNum;
            gv.transform.FindChild("vip").GetComponent<UILabel>().text = "Vip" + nvip;
        }
    }

    /// <summary>
    /// 触发的事件
    /// </summary>
    /// <param name="nRoleLocation">落点</param>
    /// <param name="fTime"></param>
    /// <param name="nPath">路程</param>
    void Triggerevents(short nRoleLocation, float fTime, short[] nPath,int operation)
    {
        // Operations 1 (throw) and 2 (leap) land on the main map; 3 lands on the side map and uses
        // the side-map table.
        if (operation == 1 || operation == 2)
        {
            if (listEdisonEvent.ContainsKey(nRoleLocation))
            {
                StartCoroutine(PopEvents(nRoleLocation, fTime, nPath,operation));
            }
            else
            {
                Debug.LogError("主地图触发事件错误:nRoleLocation" + nRoleLocation);
            }
        }
        // A landing node missing from the chosen table only logs an error; no event coroutine
        // starts.
        if (operation == 3)
        {
            if (listEdisonEvent_Child.ContainsKey(nRoleLocation))
            {
                StartCoroutine(PopEvents_Child(nRoleLocation, fTime, nPath, operation));
            }
            else
            {
                Debug.LogError("子地图触发事件错误:nRoleLocation" + nRoleLocation);
            }
        }
    }

    /// <summary>
    /// 角色停止移动时播放的动画
    /// </summary>
    /// <param name="fTime"></param>
    /// <returns></returns>
    IEnumerator PopEvents(short nNum, float fTime, short[] nPath, int operation)
    {
        // fTime comes from Plug_Response_Sucess and covers the die spin and the step-by-step move,
        // so the event plays only after the character has arrived.
        yield return new WaitForSeconds(fTime);//等待角色移动时间

        // Waits for the landing effect, which takes 0.9 seconds, before the event panel appears.
        yield return StartCoroutine(PlayEffect(nPath, operation));

        HoleAdventureThrowReqNode throwNode = m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow;

        // Turns the click blocker hidden by the throw button back on.
        m_HoldAdventureWindow.transform.FindChild("BG/ClickBg").gameObject.SetActive(true);

        Debug.Log("动画播放完成后， 停止的格子为（0-11） ：" + nNum + "  对应事件  ： " + listEdisonEvent[nNum]);
        // Runs the main-map event on the landing node. The throw reply node was filled by the
        // socket, and after a reset ResetMapResponse overwrites its reward fields.
        switch (listEdisonEvent[nNum])
        {
            // Event 0 is the start node: the reset request sent from MoveToPos has already rebuilt
            // the board, and the new throw count comes from the reset reply.
            case 0:
                Debug.Log("重置所有地图");
                Debug.Log("重置地图成功后   可以投掷的次数为  ： " + m_GameSocket.m_holeAdventureMessage.m_HoleAdventureOrigin.sCount);
                UpdateUseNum(m_GameSocket.m_holeAdventureMessage.m_HoleAdventureOrigin.sCount);
                // Claims event 0 at single rate (1 means not doubled, as in GetRewardRequest).
                GetRewardRequest(0,1);
                // At 24 or more throws the countdown is set to zero, so the next SetTime tick
                // shows the stopped label.
                if (m_GameSocket.m_holeAdventureMessage.m_HoleAdventureOrigin.sCount >= 24)
                {
                    nCountdownTime = 0;
                }
                break;
            // Event 1 shows the award panel with the resource amount and the monster's head and
            // text, then claims the reward.
            case 1:
                Debug.Log("获得大量阅历");
                GameObject gAwardShows = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelAwardShowsPanel").gameObject;
                gAwardShows.SetActive(true);
                SetHoldAdventurePanelAwardShowsPanel(nNum);
                // The amount label is only filled when the reply holds exactly one resource;
                // otherwise it keeps its earlier text.
                if (throwNode.sResourceLen == 1)
                {
                    gAwardShows.transform.FindChild("Award/num").GetComponent<UILabel>().text = throwNode.resourceList[0].nResourceNum.ToString();
                }
                // monsterId must be a key of NpcListIcon (1 to 6); any other value throws
                // KeyNotFoundException.
                int nNpc = throwNode.monsterId;
                Debug.Log("投掷之后获得的名师id为  ： " + nNpc);
                ReplaceImages(gAwardShows.transform.FindChild("Head"), NpcListIcon[nNpc]);
                GetRewardRequest((short)listEdisonEvent[nNum], 1);
                break;
            // Event 2 starts a battle against the monster from the reply and closes this window;
            // AfterHoleBattle reopens it afterwards.
            case 2://小试身手
                Debug.Log("小试身手  战斗请求");
                int monsterId = throwNode.monsterId;
                Debug.Log("小试身手的怪物id为  ： " + monsterId);
                MainScript.GetAnchor.GetComponent<BattleHandle>().SendHoleBattleRequest(monsterId, BattleComeFormType.GUDONGQIYU);
                // InitHoleData, reached through the close call, stops all coroutines of this
                // component and sets isDealWith back to true.
                HoleAdventure_CloseMainUI_Event();
                break;
            // Event 3 opens the slot-machine panel with the stop button showing and the collect
            // button hidden; the reward is claimed later by DoubleRewardGet.
            case 3:
                Debug.Log("韦爵爷的老虎机");
                GameObject gDoubleReward = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward").gameObject;
                gDoubleReward.SetActive(true);
                m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardGet").gameObject.SetActive(false);
                m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStop").gameObject.SetActive(true);
                gDoubleReward.transform.FindChild("DoubleRewardStop/Background").GetComponent<UISprite>().spriteName = "btn_01";
                // The three slots are the first resource amount and two item counts. Two items
                // fill both item slots in order.
                if (throwNode.sItemLen == 2)
                {
                        SetDoubleReward(throwNode.resourceList[0].nResourceNum, throwNode.itemList[0].sItemNum, throwNode.itemList[1].sItemNum);
                }
                else if (throwNode.sItemLen == 1)
                {
                    // With one item, item id 50026 goes in the second slot and any other id in the
                    // third; the empty slot shows 0.
                    if (throwNode.itemList[0].nItemId == 50026)
                    {
                        SetDoubleReward(throwNode.resourceList[0].nResourceNum, throwNode.itemList[0].sItemNum, 0);
                    }
                    else
                    {
                        SetDoubleReward(throwNode.resourceList[0].nResourceNum, 0, throwNode.itemList[0].sItemNum);
                    }
                }
				else
				{
					// With no items both item slots show 0; resourceList[0] is still read here.
					SetDoubleReward(throwNode.resourceList[0].nResourceNum, 0, 0);
				}
                ReplaceImages(gDoubleReward.transform.FindChild("Head"), "Loki_h");
                break;
            // Event 4 needs no panel; it only claims the reward.
            case 4:
                Debug.Log("获得大量宝石");
                GetRewardRequest((short)listEdisonEvent[nNum], 1);
                break;
            // Event 5 reuses monsterId as the side-map id: non-zero moves into that map at node 0,
            // zero shows an empty-result message on the award panel.
            case 5:
                Debug.Log("进入财宝密室");
                Debug.Log("子地图的id为  ： " + throwNode.monsterId);
                // Moves into the side map and claims the event 5 reward.
                if(throwNode.monsterId != 0)
                {
                    StartCoroutine(Event_Five_Dispose(throwNode.monsterId, 0));
                    GetRewardRequest((short)listEdisonEvent[nNum], 1);
                }
                else
                {
                 // The award panel's amount row is hidden and its labels are overwritten for the
                 // empty result.
                 GameObject Tip = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelAwardShowsPanel").gameObject;
                 Tip.SetActive(true);
                 Tip.transform.FindChild("Award").gameObject.SetActive(false);
                 Tip.transform.FindChild("Name1").GetComponent<UILabel>().text = string.Empty;
                 Tip.transform.FindChild("Name0").GetComponent<UILabel>().text = "艾吉奥";
                 Tip.transform.FindChild("strTitle").GetComponent<UILabel>().text = "哎呀~运气真不好，什么都没有找到，白跑了一趟！";
                 ReplaceImages(Tip.transform.FindChild("Head"), "Ezio_h");
                }
                break;
        }

        // A short pause before new throws are allowed; event 2 has already reset the flag through
        // InitHoleData.
        yield return new WaitForSeconds(0.2f);
        isDealWith = true;
    }

    /// <summary>
    /// 角色停止移动时播放的动画   子地图
    /// </summary>
    /// <param name="fTime"></param>
    /// <returns></returns>
    IEnumerator PopEvents_Child(short nNum, float fTime, short[] nPath, int operation)
    {
        // Same timing as PopEvents: the wait covers the spin and the steps, then the landing
        // effect plays.
        yield return new WaitForSeconds(fTime);//等待角色移动时间

        yield return StartCoroutine(PlayEffect(nPath, operation));

        m_HoldAdventureWindow.transform.FindChild("BG/ClickBg").gameObject.SetActive(true);

        // Only event 10, the exit, changes the screen here; events 6 to 9 only log, and their
        // rewards come from the claim below.
        Debug.Log("动画播放完成后， 停止的格子为（0-11） ：" + nNum + "  对应事件  ： " + listEdisonEvent_Child[nNum]);
        // Side-map event ids 6 to 10; the event id is always claimed at single rate after the
        // switch.
        switch (listEdisonEvent_Child[nNum])
        {
            case 6:
                Debug.Log("金山");
                break;
            case 7:
                Debug.Log("银山");
                break;
            case 8:
                Debug.Log("财宝堆");
                break;
            case 9:
                Debug.Log("财宝箱");
                break;
            case 10:
                Debug.Log("财宝密室出口");
                StartCoroutine(Event_Five_Finsh());
                break;
        }
        // Runs for every side-map event, including the exit.
        GetRewardRequest((short)listEdisonEvent_Child[nNum], 1);
        // Unlike PopEvents, the gate opens at once here, with no 0.2 second pause.
        isDealWith = true;
    }

    /// <summary>
    /// 赋值奖励奖励面板
    /// </summary>
    private void SetHoldAdventurePanelAwardShowsPanel(int nNum)
    {
        // Fills the award panel labels from monsterId in the throw reply; the nNum argument is not
        // read.
        int monsterId = m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.monsterId;
        // Monster ids outside the name table leave the labels as they were.
        if (!strListName.ContainsKey(monsterId))
        {
            return;
        }
        string strName = strListName[monsterId];
        string strWord = strListNameDescribe[monsterId];
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelAwardShowsPanel/Name0").GetComponent<UILabel>().text = strName;
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelAwardShowsPanel/Name1").GetComponent<UILabel>().text = "奇遇" + strName + "获得奖励:";
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelAwardShowsPanel/strTitle").GetComponent<UILabel>().text = strWord;
    }

    /// <summary>
    /// 进入财宝密室
    /// </summary>
    /// <param name="nPos"></param>
    /// <returns></returns>
    IEnumerator Event_Five_Dispose(int id, int pos)
    {
        // nPos is the node the character starts on in the side map: 0 when entering through event
        // 5, or the saved childPos when the window opens while already inside.
        Debug.Log("开始处理事件5   子地图的id为  ：  " + id);
        m_isInChildMap = true;

        // SetChildEvent assigns a new dictionary right after this anyway.
        listEdisonEvent_Child.Clear();
        SetChildEvent(id);
        SetAllChildEventIcons();

        Debug.Log("进入子地图 移动主地图");
        // Both map containers play their position tweens forward together to slide the side map
        // in; Event_Five_Finsh plays them backward.
        TweenPosition MainPosition = m_HoldAdventureWindow.transform.FindChild("Event").GetComponent<TweenPosition>();
        MainPosition.Play(true);

        Debug.Log("进入子地图 移动子地图");
        TweenPosition ChildPosition = m_HoldAdventureWindow.transform.FindChild("Event_Child").GetComponent<TweenPosition>();
        ChildPosition.Play(true);

        // Waits for the 0.51 second slide before placing the character; the window can be
        // destroyed during this wait.
        yield return new WaitForSeconds(0.51f);
        if (m_HoldAdventureWindow == null)
        {
            yield break;
        }
        Debug.Log("进入子地图 开始移动人物");
        TweenPosition RolePosition = m_HoldAdventureWindow.transform.FindChild("Role").GetComponent<TweenPosition>();
        RolePosition.enabled = true;
        // The character jumps to the fixed start point and then tweens to the side-map node named
        // by pos.
        RolePosition.transform.localPosition = new Vector3(-430, -45, 0);
        RolePosition.from = new Vector3(-430, -45, 0);
        // Child nodes are named by index, so pos must be between 0 and 5.
        RolePosition.to = m_HoldAdventureWindow.transform.FindChild("Event_Child/" + pos).transform.localPosition;
    }

    /// <summary>
    /// 离开财宝密室
    /// </summary>
    IEnumerator Event_Five_Finsh()
    {
        // Reverses the slide from Event_Five_Dispose and moves the character back to its saved
        // main-map node.
        Debug.Log("离开子地图 移动主地图");
        TweenPosition MainPosition = m_HoldAdventureWindow.transform.FindChild("Event").GetComponent<TweenPosition>();
        MainPosition.Play(false);

        Debug.Log("离开子地图 移动子地图");
        TweenPosition ChildPosition = m_HoldAdventureWindow.transform.FindChild("Event_Child").GetComponent<TweenPosition>();
        ChildPosition.Play(false);

        // Same 0.51 second wait as entering, so the character moves only after the maps have slid
        // back.
        yield return new WaitForSeconds(0.51f);
        if (m_HoldAdventureWindow == null)
        {
            yield break;
        }
        Debug.Log("离开子地图 开始移动人物");
        TweenPosition RolePosition = m_HoldAdventureWindow.transform.FindChild("Role").GetComponent<TweenPosition>();
        RolePosition.enabled = true;
        // The character jumps to a fixed point, then tweens to the node in m_nRoleLocation, which
        // side-map moves do not change.
        RolePosition.transform.localPosition = new Vector3(0, -25, 0);
        RolePosition.from = new Vector3(0, -25, 0);
        Debug.LogWarning("主地图的位置为 ： " + m_nRoleLocation);
        // m_nRoleLocation is the main-map node stored by MoveToPos, the leap reply or the open
        // reply before the side map was entered.
        RolePosition.to = m_HoldAdventureWindow.transform.FindChild("Event/" + m_nRoleLocation).transform.localPosition;
        // Cleared only after the move, so throws during the wait are still sent as side-map throws
        // (operation 3).
        m_isInChildMap = false;
    }

    /// <summary>
    /// 战斗之后弹出界面从寄
    /// </summary>
    public void AfterHoleBattle()
    {
        // Called after a battle started from event 2: reopens the screen through the daily handler
        // and clears the battle source.
        Debug.Log("战斗结束处理!!!!");
        // Index 10 is the same daily entry whose music SetHoleMusic plays.
        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().Day_EnterBt_Event(10);
        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.NONE;
    }

    /// <summary>
    /// 设置双倍物品奖励
    /// </summary>
    private void SetDoubleReward(int item1, int item2, int item3)
    {
        // Labels for the three slots, used both for the rolling numbers and the final values.
        UILabel uSilver = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardList/1/Label").GetComponent<UILabel>();
        UILabel uSoul = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardList/2/Label").GetComponent<UILabel>();
        UILabel uCurrency = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardList/3/Label").GetComponent<UILabel>();
        GameObject gChoose = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStr/Choose").gameObject;

        // Clears the double mark and makes it clickable again for this spin.
        gChoose.GetComponent<UISprite>().enabled = false;
        gChoose.GetComponent<BoxCollider>().enabled = true;

        // isStop must be false before the spin starts, or DoubleReward shows the final values at
        // once.
        isStop = false;
        // fTime starts at 0 and grows by 0.1 per tick; the spin stops when DoubleRewardStop or a
        // successful reward reply sets isStop.
        StartCoroutine(DoubleReward(0,item1,item2,item3, uSilver, uSoul, uCurrency));
    }

    /// <summary>
    /// 老虎机转动   与固定结果
    /// </summary>
    IEnumerator DoubleReward(float fTime, int item1, int item2, int item3, UILabel u1, UILabel u2, UILabel u3)
    {
        // Once stopped, shows the real counts; when doubled, it first shows the base counts, plays
        // the double effect for 1.2 seconds, then shows each count times two (x5 becomes x10).
        if (isStop)
        {
            Debug.Log("停止转动的时候   是否是双倍 ： " + isDouble);
            // The doubling here only changes the labels; the doubled claim goes to the server as a
            // flag in DoubleRewardGet.
            if (!isDouble)
            {
                Debug.Log("不是双倍   3个道具个数为  ： " + item1 + "  ,  " + item2 + "  ,  " + item3);
                u1.text = "x" + item1;
                u2.text = "x" + item2;
                u3.text = "x" + item3;
            }
            else
            {
                Debug.Log("是双倍   3个道具个数为  ： " + item1*2 + "  ,  " + item2 * 2 + "  ,  " + item3 * 2);
                u1.text = "x" + item1;
                u2.text = "x" + item2;
                u3.text = "x" + item3;
                // m_DoubleEffect is found when the window loads; it is not turned off again in
                // this method.
                m_DoubleEffect.SetActive(true);
                // Keeps the base values visible for 1.2 seconds before switching to the doubled
                // values.
                yield return new WaitForSeconds(1.2f);
                u1.text = "x" + item1 * 2;
                u2.text = "x" + item2 * 2;
                u3.text = "x" + item3 * 2;
            }
            yield break;
        }
        // Each tick, 0.1 seconds apart, shows random values: 0 to 20 for the first two slots and 0
        // to 3 for the third, since Random.Range with int arguments excludes the upper bound.
        yield return new WaitForSeconds(0.1f);
        fTime += 0.1f;
        // These random values are for display only; the real counts are passed in unchanged.
        u1.text =  "x" + UnityEngine.Random.Range(0, 21).ToString();
        u2.text =  "x" + UnityEngine.Random.Range(0, 21).ToString();
        u3.text =  "x" + UnityEngine.Random.Range(0, 4).ToString();
        // Each tick starts the next tick as a new coroutine, so stopping depends only on isStop.
        StartCoroutine(DoubleReward(fTime, item1, item2, item3, u1, u2, u3));
    }

    /// <summary>
    /// 停止转动
    /// </summary>
    /// <param name="gObject"></param>
    void DoubleRewardStop(GameObject gObject)
    {

        // Stop button: swaps the stop button for the collect button once, then sets isStop so the
        // next tick shows the final values.
        Debug.Log("老虎机滚动停止！！");
        // A second press only sets isStop again; the buttons are not swapped twice.
        if (!isStop)
        {
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStop").gameObject.SetActive(false);
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardGet").gameObject.SetActive(true);
        }
        // Also set by a successful reward reply in GetRewardResponse.
        isStop = true;
    }

    /// <summary>
    /// 领取双倍奖励
    /// </summary>
    void DoubleRewardGet()
    {
        // Claims event 3 at rate 2 when the double mark is on and rate 1 otherwise, then resets
        // the buttons and hides the panel for the next visit.
        if (isDouble)
        {
            GetRewardRequest(3, 2);
        }
        else
        {
            GetRewardRequest(3, 1);
        }
        // The collect button is hidden and the stop button shown so that the panel opens in
        // spinning state next time.
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardGet").gameObject.SetActive(false);
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStop").gameObject.SetActive(true);
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward").gameObject.SetActive(false);
    }

    /// <summary>
    /// 双倍奖励
    /// </summary>
    void ClickDouble(GameObject gObject)
    {
        // The double mark can only be toggled while the player has at least 20 gold; with less,
        // the payment screen opens.
        if (m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] >= 20)
        {
            // Toggling is locked once the spin has stopped, so the shown result and the flag sent
            // by DoubleRewardGet match.
            if (!isStop)
            {
                isDouble = !isDouble;
                gObject.GetComponent<UISprite>().enabled = isDouble;
            }
        }
        else
        {
            // The payment screen opens whether or not the spin has stopped.
            MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
        }
    }

    /// <summary>
    /// 点击钻石消除时间
    /// </summary>
    void ClickRemoveTime_Event()
    {
        // Shows the confirm dialog with the diamond cost for skipping the countdown.
        GameObject gTip = m_HoldAdventureWindow.transform.FindChild("TipInfo").gameObject;

        gTip.SetActive(true);
        // Cost is seconds divided by 120 in whole numbers, plus one when that is above 1, else 1:
        // 300 s gives 2, so 3 diamonds; 200 s gives 1, so 1 diamond.
        gTip.transform.FindChild("strText").GetComponent<UILabel>().text = "你愿意花费" + ((int)(nCountdownTime / 120) > 1 ? (int)(nCountdownTime / 120) + 1 : 1).ToString() + "钻石来消除冷却时间";
    }

    /// <summary>
    /// 钻石消除时间请求
    /// </summary>
    void RemoveTime_Request(GameObject o)
    {
        // The dialog closes for either button; only the button named buttonYes sends the request.
        m_HoldAdventureWindow.transform.FindChild("TipInfo").gameObject.SetActive(false);
        // Sub-code 3 with no body; the reply comes back as HoleRemoveTime and is handled by
        // RemoveTime_Event.
        if (o.name == "buttonYes")
        {
            Debug.Log("花费钻石消除时间请求");
            // Every request here starts BeginWrite with command 36 and a sub-code, then EndWrite,
            // then Send.
            m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(), 36, 3);
            m_GameSocket.m_SendCache.EndWrite();
            m_GameSocket.Send();
            Debug.Log("数据发送成功");
        }
    }
    /// <summary>
    /// 时间结束请求
    /// </summary>
    void TimeEnd_Request()
    {
        Debug.Log("时间结束请求");
        // Sub-code 4 with no body; the reply arrives as TimeEnd and is handled by TimeEnd_Event.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(), 36, 4);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    /// <summary>
    /// 钻石消除时间   服务返回
    /// </summary>
    public void RemoveTime_Event()
    {
        // Reads the reply node filled by the socket for the timer-skip request.
        HoleAdventureRemoveTimeReqNode removeTime = m_GameSocket.m_holeAdventureMessage.m_HoldAdventureRemoveTime;
        Debug.Log("nType:" +removeTime.nType);
        Debug.Log("可投掷次数  ： " + removeTime.nThrowCount);
        Debug.Log("返回的时间段为 ： " + removeTime.nAddCountTime);
        // nType 0 is success; 1 and 2 only log; 3 means the purchase limit is reached.
        switch (removeTime.nType)
        {
            case 0:
                UpdateUseNum(removeTime.nThrowCount);
                // With 24 or more throws the timer is stopped and set to -1, so SetTime shows
                // nothing more.
                if (removeTime.nThrowCount >= 24)
                {
                    m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(false);
                    m_HoldAdventureWindow.transform.FindChild("strTime").gameObject.SetActive(false);
                    m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(true);
                    // -1 makes SetTime skip both its zero and its positive branch.
                    nCountdownTime = -1;
                }
                else
                {
                    // A positive server time resets the countdown to one less than the server
                    // value: 600 becomes 599.
                    if (removeTime.nAddCountTime > 0)
                    {
                        // A time of 0 or less leaves the current countdown as it was.
                        nCountdownTime = removeTime.nAddCountTime - 1;
                    }
                    m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(true);
                    m_HoldAdventureWindow.transform.FindChild("strTime").gameObject.SetActive(true);
                    m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(false);
                }
                break;
            case 1:
                Debug.Log("失败");
                break;
            case 2:
                Debug.Log("钻石不足");
                break;
            case 3:
                Debug.Log("购买次数已达上限");
                // Records that the purchase limit was reached, then shows or hides the timer by
                // the 24-throw threshold.
                isBuyTop = true;
                if (removeTime.nThrowCount < 24)
                {
                    m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(true);
                }
                else
                {
                    m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 时间结束  服务返回
    /// </summary>
    public void TimeEnd_Event()
    {
        // This reply can arrive while the window is closed, in which case it is only logged.
        if (m_HoldAdventureWindow != null)
        {
            HoleAdventureTimeEndNode timeEnd = m_GameSocket.m_holeAdventureMessage.m_HoldAdventureTimeEnd;
            Debug.Log("nType:" + timeEnd.nType);
            Debug.Log("可投掷次数  ： " + timeEnd.nThrowCount);
            UpdateUseNum(timeEnd.nThrowCount);
            // Only nType 0 changes the timer; the throw count label is updated before the switch
            // for every type.
            switch (timeEnd.nType)
            {
                case 0:
                    if (timeEnd.nThrowCount >= 24)
                    {
                        m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(false);
                        m_HoldAdventureWindow.transform.FindChild("strTime").gameObject.SetActive(false);
                        m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(true);
                    }
                    else
                    {
                        // Same rule as RemoveTime_Event: a positive time is stored as one less
                        // than the server value.
                        if (timeEnd.nAddCountTime > 0)
                        {
                            nCountdownTime = timeEnd.nAddCountTime - 1;
                        }
                        m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(true);
                        m_HoldAdventureWindow.transform.FindChild("strTime").gameObject.SetActive(true);
                        m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(false);
                    }
                    break;
                case 1:
                    break;
                case 2:
                    break;
            }
        }
        else
        {
            Debug.LogWarning("古洞界面还未打开");
        }
    }

    /// <summary>
    /// 修改物品贴图与物品名字
    /// </summary>
    /// <param name="listItem"></param>
    /// <param name="spriteName"></param>
    /// <param name="name"></param>
    public void SetItemTexture(List<GameObject> listItem, string[] spriteName, string[] name)
    {
        // Sets each item's sprite, and optionally its name label; spriteName must have at least as
        // many entries as listItem.
        if (listItem.Count < 0)
        {
            return;
        }
        // Names are applied by index into listItem, so name must not be longer than listItem.
        for (int i = 0; i < listItem.Count; ++i)
        {
            // A null sprite name takes the atlas from the first item's bg0 sprite and shows the
            // silver icon.
            if (spriteName[i] == null)
            {
                // listItem[0] supplies the atlas for every null entry, so the list must not be
                // empty when a null is present.
                UIAtlas uAtlas = listItem[0].transform.FindChild("bg0").GetComponent<UISprite>().atlas;
                UISprite sSprite = listItem[i].transform.FindChild("item").GetComponent<UISprite>();
                sSprite.atlas = uAtlas;
                sSprite.spriteName = "icn_silver";
            }
            else
            {
                listItem[i].transform.FindChild("item").GetComponent<UISprite>().spriteName = spriteName[i];
            }
        }
        // An empty string hides the name label instead of setting its text.
        if (name != null)
        {
            for (int i = 0; i < name.Length; ++i)
            {
                // Compared with string.Empty, so a null entry is not hidden but set as the label's
                // text.
                if (name[i] == string.Empty)
                {
                    listItem[i].transform.FindChild("name").GetComponent<UILabel>().enabled = false;
                }
                else
                {
                    listItem[i].transform.FindChild("name").GetComponent<UILabel>().text = name[i];
                }
            }
        }
    }

    /// <summary>
    /// Same as the three-argument version without changing any names.
    /// </summary>
    public void SetItemTexture(List<GameObject> listItem, string[] spriteName)
    {
        SetItemTexture(listItem, spriteName, null);
    }

    /// <summary>
    /// 初始化古洞奇遇数据
    /// </summary>
    public void InitHoleData()
    {
        // Stops every coroutine on this component, including the countdown, slot machine and move
        // chains, then resets the tables and flags to their start values.
        StopAllCoroutines();
        listEdisonEvent.Clear();
        listEdisonEvent_Child.Clear();
        isCollaborative = false;
        // isDealWith and isSpaceWalk are static, so this reset also affects every other instance
        // of this component.
        isDealWith = true;
        isSpaceWalk = false;
        isDouble = false;
        m_isInChildMap = false;
    }

    /// <summary>
    /// 点击古洞奇遇添加
    /// </summary>
    public void HoldAdventure_Open_Event()
    {
        // Runs before the request so that SetAllEvent can add into an empty table when the reply
        // arrives.
        InitHoleData();
        // Stops the daily handler's movement before the open request is sent.
        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().StopMove();
        Debug.Log("古洞奇遇发送数据");
        // Sub-code 1 with no body; the reply is handled by HoldAdventure_Open_Response through
        // ReceiveData.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(), 36, 1);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    /// <summary>
    /// 关闭古洞奇遇界面
    /// </summary>
    void HoldAdventure_Close_Event()
    {
        // Moves the window off-screen before destroying it; unlike HoleAdventure_CloseMainUI_Event
        // it neither calls InitHoleData nor changes the music.
        m_HoldAdventureWindow.transform.localPosition = new Vector3(2000, 0, 0);
        UnityEngine.Object.Destroy(m_HoldAdventureWindow);
        m_HoldAdventureWindow = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// 古洞奇遇初始化返回
    /// </summary>
    public void HoldAdventure_Open_Response()
    {
        // nType 0 builds the window; nType 1 only shows a floating failure tip.
        HoleAdventureNode holeNode = m_GameSocket.m_holeAdventureMessage.m_HoleAdventure;
        Debug.Log("打开界面返回状态为  ： " + holeNode.nType);
        // Any other nType does nothing.
        switch (holeNode.nType)
        {
            case 0:
                {
                    ShowHoldAdventureDate();
                }
                break;
            case 1:
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("古洞奇遇打开失败", new Vector3(0, 0, -0.1f));
                break;
        }
    }

    /// <summary>
    /// Plays the music of daily entry 10 as a looping track.
    /// </summary>
    public void SetHoleMusic()
    {
        // The same daily index is used by AfterHoleBattle to reopen this screen.
        string strMusic = MainScript.GetDataBase.daily[10].m_strMusic;//音乐
        MainScript.GetAnchor.GetComponent<MusicManager>().Play(strMusic, true);
    }

    /// <summary>
    /// 古洞奇遇初始化返回
    /// </summary>
    public void ShowHoldAdventureDate()
    {
        Debug.Log("开始初始化古洞奇遇界面");
        // The window is loaded from resources only when it is not already present; closing sets
        // the field to null, so each new opening loads it again.
        if(m_HoldAdventureWindow == null)
        {
            m_HoldAdventureWindow = LoadResources.GetResourceObject("Windows/HoldAdventurePanel", MainScript.GetAnchor.transform);
        }

        // Registers the window as the currently open UI.
        MainScript.SetCurOpenUI(m_HoldAdventureWindow);
        // Found again on every load because the old reference pointed into the destroyed window.
        m_DoubleEffect = m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleEffect").gameObject;
        SetHoleMusic();

        HoleAdventureNode holeNode = m_GameSocket.m_holeAdventureMessage.m_HoleAdventure;

        Debug.Log("初始化子物体");
        
        // Hides all sub-panels and parks the landing effect off-screen before the board is filled.
        ShowHoldAdventure_Open();

        Debug.Log("初始化所有事件");
        // Needs listEdisonEvent to be empty; HoldAdventure_Open_Event clears it through
        // InitHoleData before the request.
        SetAllEvent();
        SetAllEventIcons();

        Debug.Log("人物的位置   : " + holeNode.nRoleLocation + "   剩余的投掷次数为  ： " + holeNode.nThrowCount);
        Debug.Log("剩余的时间为 ： " + holeNode.nAddCountTime);
        // Sets the throw count and countdown, and starts the countdown chain if it is not already
        // running.
        UpdateDate(holeNode.nThrowCount, holeNode.nAddCountTime);

        // nWalkedCount is shown as the number of leaps used against the VIP limit.
        StartCoroutine(UpdateVIPDate(holeNode.nWalkedCount));

        // At 24 or more throws the timer labels are swapped for the stopped label; otherwise only
        // the stopped label is hidden.
        if (holeNode.nThrowCount >= 24)
        {
            m_HoldAdventureWindow.transform.FindChild("strTime").gameObject.SetActive(false);
            m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(true);
            m_HoldAdventureWindow.transform.FindChild("ShowTime").gameObject.SetActive(false);
        }
        else
        {
            m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(false);
        }

    
            // Saved before a possible side-map entry so that Event_Five_Finsh can later return the
            // character to this node.
            m_nRoleLocation = holeNode.nRoleLocation;
            int nChild = holeNode.childId;
            int nPos = holeNode.childPos;
            Debug.Log("子地图id为  ： " + nChild);
            // childId 0 means the character is on the main map and is placed on its node at once;
            // any other value opens that side map at childPos.
            if (nChild == 0)
            {
                m_HoldAdventureWindow.transform.FindChild("Role").localPosition = m_HoldAdventureWindow.transform.FindChild("Event/" + holeNode.nRoleLocation.ToString()).localPosition;
            }
            else
            {
                // Set here as well as inside Event_Five_Dispose, so a throw made during the slide
                // is already sent as operation 3.
                m_isInChildMap = true;
                StartCoroutine(Event_Five_Dispose(nChild, nPos));
            }
    
    }

    /// <summary>
    /// 开始初始化子物体
    /// </summary>
    private void ShowHoldAdventure_Open()
    {
        // Activates the window and hides every sub-panel, so a reused window starts from the same
        // state as a new one.
        m_HoldAdventureWindow.SetActive(true);
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelAwardShowsPanel").gameObject.SetActive(false);
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelInstructions").gameObject.SetActive(false);
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward").gameObject.SetActive(false);
        m_HoldAdventureWindow.transform.FindChild("TipInfo").gameObject.SetActive(false);
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelVip").gameObject.SetActive(false);
        m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelNotVip").gameObject.SetActive(false);
        // x = 2000 is the parked position used for the landing effect when it is not playing;
        // PlayEffect moves it to the landing node.
        m_HoldAdventureWindow.transform.FindChild("effect_40041").localPosition = new Vector3(2000, 0, 0);
        // Enables the landing effect for 0.7 seconds while it is off-screen.
        StartCoroutine(PlayEffectTest());

        // Moves the window to the origin, bringing it back from the off-screen position used by
        // HoldAdventure_Close_Event.
        m_HoldAdventureWindow.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 设置Edison图片和事件图标
    /// </summary>
    public void SetAllEventIcons()
    {
        // Node i gets the icon of its event id: a node with event 3 gets "goods_03".
        // MakePixelPerfect resizes the sprite to its image size.
        for (int i = 0; i < listEdisonEvent.Count; i++)
        {
            // Node indices must run from 0 with no gaps, since the loop uses Count as the upper
            // bound.
            m_HoldAdventureWindow.transform.FindChild("Event/" + i).GetComponent<UISprite>().spriteName = listEventIcons[listEdisonEvent[i]];
            m_HoldAdventureWindow.transform.FindChild("Event/" + i).GetComponent<UISprite>().MakePixelPerfect();
        }
    }

    /// <summary>
    /// 设置地图图标位置初始化
    /// </summary>
    public IEnumerator SetInitEventPos()
    {
        // Waits 0.1 seconds, sets the icons, then plays every node tween forward.
        yield return new WaitForSeconds(0.1f);

        SetAllEventIcons();

        for (int i = 0; i < listEdisonEvent.Count; i++)
        {
            m_HoldAdventureWindow.transform.FindChild("Event/" + i).GetComponent<TweenPosition>().Play(true);
        }
    }

    /// <summary>
    /// 设置地图图标位置
    /// </summary>
    public IEnumerator SetAllEventPos()
    {
        // Icons are swapped while hidden: the nodes tween forward, the icons change after 0.51
        // seconds, then the nodes tween back; ResetMapResponse uses this after a reset.
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < listEdisonEvent.Count; i++)
        {
            m_HoldAdventureWindow.transform.FindChild("Event/" + i).GetComponent<TweenPosition>().Play(true);
        }
        // 0.51 seconds is just longer than the slide, as in the side-map enter and exit.
        yield return new WaitForSeconds(0.51f);
        SetAllEventIcons();

        for (int i = 0; i < listEdisonEvent.Count; i++)
        {
            // Playing backward returns the nodes to their starting positions with the new icons.
            m_HoldAdventureWindow.transform.FindChild("Event/" + i).GetComponent<TweenPosition>().Play(false);
        } 
    }

    /// <summary>
    /// 重置地图图标位置
    /// </summary>
    public void InitAllEventPos()
    {
        // Puts every main-map node back at the same local point.
        for (int i = 0; i < listEdisonEvent.Count; i++)
        {
            m_HoldAdventureWindow.transform.FindChild("Event/" + i).transform.localPosition = new Vector3(0, -25, 0);
        }
    }

    /// <summary>
    /// 设置子地图图标位置
    /// </summary>
    public void SetAllChildEventIcons()
    {
        // Side-map nodes only get their sprite; unlike the main map, they are not resized with
        // MakePixelPerfect.
        for (int i = 0; i < listEdisonEvent_Child.Count; i++)
        {
            m_HoldAdventureWindow.transform.FindChild("Event_Child/" + i).GetComponent<UISprite>().spriteName = listEventIcons[listEdisonEvent_Child[i]];
        }  
    }

    /// <summary>
    /// 投掷请求
    /// </summary>
    public void Plug_Request_Event(int nOperateReq,int nWalkedLocatione)
    {
        // Body is two shorts: the operation (1 throw, 2 leap, 3 side-map throw) and the target
        // node, -1 when there is none.
        Debug.Log("开始发送投掷请求   请求的操作为(1.投掷  2.凌波  3.子地图投掷)  ： "+ (short)nOperateReq);
        Debug.Log("指定的地点为  ： " + (short)nWalkedLocatione);
        // Sub-code 2; the reply arrives as HoleThrow and is handled by Plug_Response_Event.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2, 0), 36, 2);
        // Values are cast to short, so the order of the two writes is the order of the body.
        m_GameSocket.m_SendCache.WriteShort((short)nOperateReq);
        m_GameSocket.m_SendCache.WriteShort((short)nWalkedLocatione);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    /// <summary>
    /// 色子返回
    /// </summary>
    public void Plug_Response_Event()
    {
        // Reads the throw reply filled by the socket. Only type 0 goes on to movement; every
        // failure type reopens the gate and clears the leap flag so the player can act again.
        HoleAdventureThrowReqNode throwReq = m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow;//引用

        Debug.Log("nType:"+(int)throwReq.nType);
        // The node-info panel is hidden for every reply type.
        ShowInstruction(false);
        // Types 1 to 5 are failures: 2 is too few throws, 3 is the leap limit or a VIP level that
        // is too low, 4 is a leap back to a visited node, 5 is too little bag space.
        switch (throwReq.nType)
        {
            case 0:
                Plug_Response_Sucess();
                break;
            // Type 1 only reopens the gate, with no message.
            case 1:
                Debug.Log("摇色子失败");
                isDealWith = true;
                isSpaceWalk = false;
                break;
            case 2:
                isDealWith = true;
                isSpaceWalk = false;
                Debug.Log("投掷次数不够 VIP可获更多次数");
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("投掷次数不够 VIP可获更多次数", new Vector3(0, 0, -0.1f));
                break;
            // The tip depends on the local VIP level: 1 or lower gets the VIP-2 notice, higher
            // levels get the used-up notice.
            case 3:
                int nvip = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;//本级vip
                string[] strText = { "成为VIP既可以使用信仰之跃" };
                if (nvip <= 1)
                {
                    strText[0] = "[ff0000]成为vip2即可使用信仰之跃[-]"; 
                }
                else
                {
                    strText[0] = "[ff0000]本级vip可用次数已完[-]";
                }
                StartCoroutine(SetWorldMoveTip(strText, m_HoldAdventureWindow.transform));
                isDealWith = true;
                isSpaceWalk = false;
                break;
            // Type 4 explains that a leap cannot go back along the path already walked.
            case 4:
                string[] strMoveBack = { "往事已矣，不能施展[信仰之跃]回到已经走过的路" };
                StartCoroutine(SetWorldMoveTip(strMoveBack, m_HoldAdventureWindow.transform));
                isDealWith = true;
                isSpaceWalk = false;
                break;
            // Type 5 reopens the gate and only logs; no tip is shown.
            case 5:
                isDealWith = true;
                isSpaceWalk = false;
                Debug.Log("包裹空间不足");
                break;
        }
    }

    /// <summary>
    /// 摇色子成功
    /// </summary>
    public void Plug_Response_Sucess()
    {
        // Plays the throw or leap and works out how long to wait, then hands the landing node and
        // route to Triggerevents.
        HoleAdventureThrowReqNode throwReq = m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow;//引用
        
        float fTime = 0;
        // Six-slot route; -1 marks an unused slot, as MoveToPos and PlayEffect expect.
        short[] nRoute = new short[6];
        Debug.Log("当前的操作为  ： " + throwReq.nOperateRes);
        // nOperateRes echoes the requested operation: 1 main throw, 2 leap, 3 side-map throw.
        switch (throwReq.nOperateRes)
        {
            case 1://投掷
                Debug.Log("投掷的点数  throwReq.nThrowNumber   :   " + throwReq.nThrowNumber 
                    +"\nthrowReq.nAddCountTime   ：   " + throwReq.nAddCountTime);
                Debug.Log("投掷之后角色位置为  ： " + throwReq.nRoleLocation);
                Debug.Log("投掷之后的怪物id为  ： " + throwReq.monsterId);
                // The server route lists each node passed, -1 for unused slots; nRoute is the same
                // array reference, not a copy.
                nRoute = throwReq.nRoleRoutes;
                Debug.Log("更新界面数据");
                // Updates the throw count and countdown from the reply before the animation
                // starts.
                UpdateDate(throwReq.nThrowCount,throwReq.nAddCountTime);
                Debug.Log("播放色子动画");
                //投掷返回1-6    数组角标0-5
                SetSaiZiPlayAnimation(vSaiZiPos[throwReq.nThrowNumber-1],"Effect",1.5f);

                // Logs the first six route entries, so the route must have at least six.
                for (int i = 0; i < 6;++i)
                {
                    Debug.Log(throwReq.nRoleRoutes[i]);
                }
                // Move starts after 1.5 seconds, the same as the die spin time, so the character
                // moves once the die has stopped.
                Role_Move_Event(throwReq.nRoleRoutes, 1.5f, throwReq.nOperateRes);

                // Counts the steps to size the wait: each node counts 1, and node 0 counts 3
                // because MoveToPos adds a 0.7 second pause there for the reset.
                int count = 0;
                for (int i = 0; i < throwReq.nRoleRoutes.Length; ++i)
                {
                    if(throwReq.nRoleRoutes[i] == -1)
                    {
                        continue;
                    }
                    count++;
                    // Example route 10, 11, 0, 1, -1, -1 gives 2 + 3 + 1 = 6 steps.
                    if (throwReq.nRoleRoutes[i] == 0)//每当触发重金转盘的时候 计时器加2秒    
                    {
                        count += 2;
                    }
                }

                // Wait = 0.5 s per step + 2.5 s: 6 steps give 5.5 s; route 3, 4, 5, 6, -1, -1
                // gives 4.5 s.
                fTime = 0.5f * count + 2.5f;
                // Also toggles the timer label: at 24 or more throws the countdown label hides and
                // the stopped label shows.
                if (throwReq.nThrowCount >= 24)
                {
                    m_HoldAdventureWindow.transform.FindChild("strTime").gameObject.SetActive(false);
                    m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(true);
                }
                else
                {
                m_HoldAdventureWindow.transform.FindChild("strTime").gameObject.SetActive(true);
                m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(false);
                }
                break;
            // A leap has no die: the route holds only the target node so PlayEffect and PopEvents
            // find it as the landing node.
            case 2://凌波
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("[信仰之跃]施展中~", new Vector3(0, 0, -0.1f));
                // Slots 1 to 5 are set to -1 so the other code treats them as unused.
                nRoute[0] = throwReq.nRoleLocation;
                for (int i = 1; i < 6; ++i)
                {
                    nRoute[i] = -1;
                }

                Debug.Log("信仰之跃之后的角色位置为  ： " + throwReq.nRoleLocation);
                // Saved here because MoveToPos, which sets it for throws, is not used for a leap.
                m_nRoleLocation = throwReq.nRoleLocation;
                Debug.Log("凌波之后事件需要的id为    ： " + throwReq.monsterId);
                // Refreshes the leaps-used count from the reply.
                StartCoroutine(UpdateVIPDate(m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.nWalkedCount));
                // Spins the character and then tweens it to the target; the throw count and time
                // arguments are passed but not used by Edison_Event.
                Edison_Event(throwReq.nRoleLocation, throwReq.nThrowCount, throwReq.nAddCountTime);
                // Fixed 2.5 seconds cover the spin: 12 steps of 0.05 seconds plus a 1.5 second
                // pause is 2.1 seconds.
                fTime = 2.5f;
                break;
            // Side-map throw: the same as case 1, but m_nRoleLocation is not changed, so the
            // main-map node is kept for the return trip.
            case 3:
                Debug.Log("投掷的点数    throwReq.nThrowNumber   :   " + throwReq.nThrowNumber);
                Debug.Log("投掷之后角色位置为  ： " + throwReq.nRoleLocation);
                nRoute = throwReq.nRoleRoutes;
                Debug.Log("更新界面数据");
                UpdateDate(throwReq.nThrowCount, throwReq.nAddCountTime);
                Debug.Log("播放色子动画");
                //投掷返回1-6    数组角标0-5
                SetSaiZiPlayAnimation(vSaiZiPos[throwReq.nThrowNumber - 1], "Effect", 1.5f);

                for (int i = 0; i < 6; ++i)
                {
                    Debug.Log(throwReq.nRoleRoutes[i]);
                }
                Role_Move_Event(throwReq.nRoleRoutes, 1.5f, throwReq.nOperateRes);
                // Counts steps up to and including the first node 5; steps after node 5 are not
                // counted.
                int nTime = 0;
                for (int i = 0; i < throwReq.nRoleRoutes.Length; ++i)
                {
                    if(throwReq.nRoleRoutes[i] == -1)
                    {
                        continue;
                    }
                    nTime++;
                    // Route 3, 4, 5, -1, -1, -1 gives 3 steps, so the wait is 0.5 × 3 + 2.5 = 4 s.
                    if (throwReq.nRoleRoutes[i] == 5)
                    {
                        break;
                    }
                }
                // Side-map steps have no 0.7 second pause, so every step counts as 1.
                fTime = 0.5f * nTime + 2.5f;
                if (throwReq.nThrowCount >= 24)
                {
                    m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(true);
                }
                else
                {
                    m_HoldAdventureWindow.transform.FindChild("StopTime").gameObject.SetActive(false);
                }
                break;
        }
        // nRoleLocation from the reply is the landing node; Triggerevents checks it against the
        // table for the operation.
        Triggerevents(throwReq.nRoleLocation, fTime, nRoute, throwReq.nOperateRes);
    }

    /// <summary>
    /// 角色移动效果
    /// </summary>
    /// <param name="nPath"></param>
    private void Role_Move_Event(short[] nPath, float waitTime, int operation)
    {
        // Runs MoveToPos as a coroutine so the caller goes on without waiting.
        StartCoroutine(MoveToPos(nPath, waitTime, operation));
    }

    /// <summary>
    /// Edison效果
    /// </summary>
    private void Edison_Event(int nPos, int nUseNum, int nTime)
    {
        // Only nPos is used; the count and time arguments are ignored.
        EdisionMoveToPos(nPos);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="gObject"></param>
    void CloseButton(GameObject gObject)
    {
        // Same as HoleAdventure_CloseButton_Event: hides the parent of the clicked button.
        gObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 人物移动协成
    /// </summary>
    /// <param name="nPath">走过的路</param>
    /// <param name="waitTime">投掷走完某一步的时间</param>
    /// <param name="operation">区分投掷或者凌波</param>
    /// <returns></returns>
    public IEnumerator MoveToPos(short[] nPath, float waitTime, int operation)
    {
        // Both references point to the same Role child, one as its tween and one as its
        // GameObject.
        TweenPosition RolePosition = m_HoldAdventureWindow.transform.FindChild("Role").GetComponent<TweenPosition>();
        GameObject Role = m_HoldAdventureWindow.transform.FindChild("Role").gameObject;
        // Waits for the die spin before moving, and checks afterwards that the window was not
        // destroyed during the wait.
        yield return new WaitForSeconds(waitTime);
        if (m_HoldAdventureWindow == null)
        {
            yield break;
        }
        // Main-map throw: m_nRoleLocation first becomes the last non -1 route entry, then the
        // character steps one node every 0.5 seconds.
        if (operation == 1)
        {
            int count = 0;
            // For route 10, 11, 0, 1, -1, -1 the saved location is 1.
            foreach (int index in nPath)
            {
                if (index == -1)
                {
                    continue;
                }
                count = index;
                m_nRoleLocation = count;
            }
            // Each step retargets the same tween from the current position, so the tween at each
            // 0.5 second step only needs to reach its node before the next one.
            for (int i = 0; i < nPath.Length; ++i)
            {
                if (nPath[i] == -1)
                {
                    continue;
                }
                Debug.Log("路过的位置  ： " +  nPath[i]);
                yield return new WaitForSeconds(0.5f);
                RolePosition.enabled = true;
                RolePosition.from = Role.transform.localPosition;
                // The target is the node tween's from value, its resting spot, not its current
                // position, because a node may still be sliding during a reset.
                RolePosition.to = m_HoldAdventureWindow.transform.FindChild("Event/" + nPath[i].ToString()).GetComponent<UIGameTweenPosition>().from;
                // Passing node 0 asks the server to reset the board and waits an extra 0.7
                // seconds; Plug_Response_Sucess counts this node as 3 steps for the same reason.
                if (nPath[i] == 0)//走到起点的时候 发送重置地图请求
                {
                    ResetMapRequest();
                    yield return new WaitForSeconds(0.7f);
                }
            }
        }
        // Side-map throw: the same stepping, aimed at each child node's current position, with no
        // reset and no saved location.
        if (operation == 3)
        {
            for (int i = 0; i < nPath.Length; ++i)
            {
                if (nPath[i] == -1)
                {
                    continue;
                }
                Debug.Log("路过的位置  ： " + nPath[i]);
                yield return new WaitForSeconds(0.5f);
                RolePosition.enabled = true;
                RolePosition.from = Role.transform.localPosition;
                // Side-map node names are indices 0 to 5, so route entries must be in that range.
                RolePosition.to = m_HoldAdventureWindow.transform.FindChild("Event_Child/" + nPath[i].ToString()).transform.localPosition;
            }
        }
    }

    /// <summary>
    /// 重置地图请求
    /// </summary>
    public void ResetMapRequest()
    {
        // Sub-code 5 with no body; the reply arrives as HoleOrigin and is handled by
        // ResetMapResponse.
        Debug.Log("古洞奇遇  重置地图  发送数据");
        // Sent from inside MoveToPos while the character is still walking.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(), 36, 5);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    /// <summary>
    /// 重置地图返回
    /// </summary>
    public void ResetMapResponse()
    {
        // sState 0 means the reset was accepted; any other value only logs.
        HoleAdventureOriginNode orginNode = m_GameSocket.m_holeAdventureMessage.m_HoleAdventureOrigin;//引用
        
        int nResult = orginNode.sState;
        // The throw reply is rewritten from the reset reply so that PopEvents, which runs later,
        // reads the post-reset monster and rewards.
        if (nResult == 0)
        {
            Debug.Log("重置地图成功");
            // Writing the new route id first is what makes SetAllEvent, through getRouteList, read
            // the new route.
            m_GameSocket.m_holeAdventureMessage.m_HoleAdventure.routeId = orginNode.sRouteId;
            // Cleared first because SetAllEvent adds with Add, which throws on an existing key.
            listEdisonEvent.Clear();
            SetAllEvent();
            // Swaps the icons while the nodes are hidden, using the new table.
            StartCoroutine(SetAllEventPos());
            // The monster id and list lengths are copied as well, so events 1, 2, 3 and 5 read the
            // reset values.
            m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.monsterId = orginNode.monsterId;
            m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.sResourceLen = orginNode.sResourceLen;
            m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.sItemLen = orginNode.sItemLen;
            // New arrays with the reset reply's lengths; each entry is a new object with its type
            // or id and count copied.
            m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.resourceList = new HoleAdventureThrowReqNode.ResourceLenList[(int)orginNode.sResourceLen];
            for (int i = 0; i < orginNode.sResourceLen; ++i)
            {
                m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.resourceList[i] = new HoleAdventureThrowReqNode.ResourceLenList();
                m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.resourceList[i].sResourceType = orginNode.resourceList[i].sResourceType;
                m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.resourceList[i].nResourceNum = orginNode.resourceList[i].nResourceNum;
            }
            m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.itemList = new HoleAdventureThrowReqNode.ItemLenList[(int)orginNode.sItemLen];
            for (int i = 0; i < orginNode.sItemLen; ++i)
            {
                m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.itemList[i] = new HoleAdventureThrowReqNode.ItemLenList();
                m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.itemList[i].nItemId = orginNode.itemList[i].nItemId;
                m_GameSocket.m_holeAdventureMessage.m_HoldAdventureThrow.itemList[i].sItemNum = orginNode.itemList[i].sItemNum;
            }
        }
        else
        {
            Debug.Log("重置地图失败");
        }
    }

    /// <summary>
    /// 人物移动效果
    /// </summary>
    /// <param name="role"></param>
    /// <param name="nPos"></param>
    void MoveToPos(Transform role, int nPos)
    {
        // Tweens the role from where it stands to main-map node nPos; called by SetRotation after
        // the leap spin.
        Debug.Log("凌波的位置为  ： "+nPos);
        TweenPosition RolePosition = role.GetComponent<TweenPosition>();
        RolePosition.enabled = true;
        RolePosition.from = RolePosition.transform.localPosition;
        // The target is the node's current local position, not its tween's from value as in the
        // coroutine overload.
        RolePosition.to = m_HoldAdventureWindow.transform.FindChild("Event/" + nPos.ToString()).localPosition; 
    }

    /// <summary>
    /// 色子旋转
    /// </summary>
    /// <param name="vPos"></param>
    public void SetSaiZiPlayAnimation(Vector3 vPos, string sObject, float fTime)
    {
        // Runs SetSaiZiPlay so the caller does not wait for the die.
        StartCoroutine(SetSaiZiPlay(vPos, sObject, fTime));
    }

    /// <summary>
    /// Plays the die for fTime seconds, then disables the effect and snaps the die to the face
    /// angle, so it always rests on the thrown value whatever the spin did.
    /// </summary>
    private IEnumerator SetSaiZiPlay(Vector3 vPos, string sObject, float fTime)
    {
        // sObject names the die object in the window; Plug_Response_Sucess passes "Effect".
        EffectHandler eff = m_HoldAdventureWindow.transform.FindChild(sObject).GetComponent<EffectHandler>();
        eff.enabled = true;
        Transform t = eff.transform.GetChild(0);
        t.GetComponent<NcCurveAnimation>().enabled = true;
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50005", false);
        // During the wait the curve animation rotates the die; disabling it afterwards stops the
        // motion before the angle is set.
        yield return new WaitForSeconds(fTime);
        eff.enabled = false;
        t.GetComponent<NcCurveAnimation>().enabled = false;
        // localEulerAngles takes degrees, so vSaiZiPos holds angles, not positions.
        t.localEulerAngles = vPos;
        Debug.Log(t.name + "==" + t.localRotation.x + "===" + t.localRotation.y + "==" + t.localRotation.z);
    }

    /// <summary>
    /// Edision动画接口
    /// </summary>
    public void EdisionMoveToPos(int nPos)
    {
        // The Role's tween is found only to get its transform; SetRotation works on that
        // transform.
        TweenPosition RolePosition = m_HoldAdventureWindow.transform.FindChild("Role").GetComponent<TweenPosition>();
        StartCoroutine(SetRotation(RolePosition.transform, nPos, 0));
    }

    /// <summary>
    /// Spins the role about z by 30 degrees every 0.05 seconds; each step starts the next as a new
    /// coroutine.
    /// </summary>
    private IEnumerator SetRotation(Transform role, int nPos, int nRotationZ)
    {
        yield return new WaitForSeconds(0.05f);
        // Steps go 30, 60 … 330, and at 360 the rotation is reset to zero: 12 ticks, 0.6 seconds
        // in total.
        nRotationZ += 30;
        Vector3 vPos = role.eulerAngles;
        vPos.z = nRotationZ;
        // Cleared on the first step, which lets node clicks through again once the leap has
        // started moving.
        isSpaceWalk = false;

        // Only the z value changes; x and y keep the role's current world angles.
        if (nRotationZ < 360)
        {
            role.eulerAngles = vPos;
            StartCoroutine(SetRotation(role, nPos, nRotationZ));
        }
        else
        {
            // After the full turn it waits 1.5 seconds, then tweens to the target node with the
            // MoveToPos overload.
            role.eulerAngles = Vector3.zero;
            yield return new WaitForSeconds(1.5f);
            MoveToPos(role, nPos);
        }
    }

    /// <summary>
    /// 开启协作显示倒计时
    /// </summary>
    public void StartCollaborative()
    {
        // Only the first call per opening starts the countdown chain; InitHoleData clears the
        // flag.
        if (!isCollaborative)
        {
            isCollaborative = true;
            Transform t = m_HoldAdventureWindow.transform.FindChild("ShowTime");
            t.gameObject.SetActive(true);
            UILabel uText = t.GetComponent<UILabel>();
            StartCoroutine(SetTime(uText));
        }
    }

    /// <summary>
    /// Loads the named half-body image into the UITexture on the given transform.
    /// </summary>
    private void ReplaceImages(Transform tReceive, string sIconName)
    {
        UITexture head = tReceive.GetComponent<UITexture>();
        StaticTool.SetHalfBody( head, sIconName,false);
    }

    /// <summary>
    /// Shows each tip in turn: a clone of GonsWords floats up 150 units over 0.5 seconds and is
    /// destroyed after 0.8 seconds, so several tips never overlap.
    /// </summary>
    private IEnumerator SetWorldMoveTip(string[] sTip, Transform tParent)
    {
        Transform t = m_HoldAdventureWindow.transform.FindChild("GonsWords");
        // Each tip gets its own clone, placed under tParent and scaled to 28.
        GameObject[] groud = new GameObject[sTip.Length];
        for (int i = 0; i < sTip.Length; ++i)
        {
            groud[i] = Instantiate(t.gameObject) as GameObject;
            groud[i].transform.parent = tParent;
            groud[i].transform.localPosition = Vector3.zero;
            // The scale is set by hand on each clone.
            groud[i].transform.localScale = new Vector3(28, 28, 1);
            groud[i].GetComponent<UILabel>().text = sTip[i];
            // A new TweenPosition is added to each clone and destroyed with it.
            TweenPosition tp = groud[i].AddComponent<TweenPosition>();
            tp.enabled = true;
            tp.duration = 0.5f;
            tp.from = new Vector3(0, 0, -10);
            tp.to = new Vector3(0, 150, -10);
            // The next tip is created only after this one is destroyed.
            yield return new WaitForSeconds(0.8f);
            Destroy(groud[i]);
        }
    }

    /// <summary>
    /// 特效集
    /// </summary>
    /// <param name="nPath"></param>
    /// <param name="operation"></param>
    /// <returns></returns>
    private IEnumerator PlayEffect(short[] nPath, int operation)
    {
        // The landing node is the last non -1 route entry; nNum counts the entries but is not used
        // afterwards.
        Transform tf = m_HoldAdventureWindow.transform.FindChild("effect_40041");
        int count = 0;
        int nNum = 0;
        // For route 3, 4, 5, -1, -1, -1 the landing node is 5.
        foreach (int index in nPath)
        {
            if (index == -1)
            {
                continue;
            }
            count = index;
            nNum++;     
        }
        Debug.Log("投掷或者凌波之后的位置为  ： " +count);
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50011", false);
        StartCoroutine(RoleEffect(count));
        // The effect is placed 75 units below the landing node and 30 in front, on the main map
        // for operations 1 and 2 and on the side map for 3.
        if (operation == 1 || operation == 2)
        {
            tf.localPosition = m_HoldAdventureWindow.transform.FindChild("Event/" + count.ToString()).localPosition + new Vector3(0, -75, -30);
        }
        else if (operation == 3)
        {
            tf.localPosition = m_HoldAdventureWindow.transform.FindChild("Event_Child/" + count.ToString()).localPosition + new Vector3(0, -75, -30);
        }
        // Runs for 0.9 seconds, then goes back to its parked spot 2000 units to the right and is
        // disabled.
        tf.GetComponent<EffectHandler>().enabled = true;

        // The window can be destroyed during this wait, hence the null check before the effect is
        // moved back.
        yield return new WaitForSeconds(0.9f);
        if (m_HoldAdventureWindow == null)
        {
            yield break;
        }
        // Same parked spot used by ShowHoldAdventure_Open.
        tf.localPosition = new Vector3(2000, 0, 0);
        tf.GetComponent<EffectHandler>().enabled = false; 
    }

    /// <summary>
    /// Shows a mood face on the role for 0.75 seconds, chosen by the event id at pos in the
    /// main-map table.
    /// </summary>
    private IEnumerator RoleEffect(int pos)
    {
        GameObject roleFace = m_HoldAdventureWindow.transform.FindChild("Role/Face").gameObject;
        roleFace.SetActive(true);
        // Events 1 to 3 show mood_01; 4 and 6 to 9 show mood_02; 0 and 5 show mood_03; 10 and
        // unknown ids keep the last sprite.
        switch (listEdisonEvent[pos])
        {
            case 1:
            case 2:
            case 3:
                 roleFace.GetComponent<UISprite>().spriteName = "mood_01";
                 break;
            case 4:
            case 6:
            case 7:
            case 8:
            case 9:
                 roleFace.GetComponent<UISprite>().spriteName = "mood_02";
                 break;
            case 0:
            case 5:
                 roleFace.GetComponent<UISprite>().spriteName = "mood_03";
                 break;
        }
        // The face is turned off again after 0.75 seconds.
        yield return new WaitForSeconds(0.75f);
        roleFace.SetActive(false);
    }

    /// <summary>
    /// Enables the landing effect for 0.7 seconds at its parked spot; ShowHoldAdventure_Open starts
    /// this on every opening.
    /// </summary>
    private IEnumerator PlayEffectTest()
    {
        Transform tf = m_HoldAdventureWindow.transform.FindChild("effect_40041");
        tf.GetComponent<EffectHandler>().enabled = true;
        yield return new WaitForSeconds(0.7f);
        tf.GetComponent<EffectHandler>().enabled = false;
    }

    /// <summary>
    /// 请求领取双倍奖励
    /// </summary>
    /// <param name="eventId"></param>
    public void GetRewardRequest(short eventId, short isDouble)
    {
        // Body is two shorts: the event id and the rate, 1 for single and 2 for double. The reply
        // comes as HoleGetReward.
        Debug.Log("开始发送奖励请求");
        // Sub-code 6, used for every reward claim, not only the slot machine.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2, 0), 36, 6);
        m_GameSocket.m_SendCache.WriteShort(eventId);
        Debug.Log("领取奖励  id为  ： " + eventId);
        m_GameSocket.m_SendCache.WriteShort(isDouble);
        Debug.Log("是否为双倍（1不是双倍   2是双倍）  ： " + isDouble);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    /// <summary>
    /// Handles every reward reply, so the slot-machine panel's buttons and flags are updated after
    /// any claim, even when that panel is hidden.
    /// </summary>
    public void GetRewardResponse()
    {
        GetRewardNode getReward = m_GameSocket.m_holeAdventureMessage.m_GetReward;
        int result = getReward.sState;
        Debug.Log("领取奖励的状态为  ： " + result);
        // sState 1 is failure: the stop button is enabled again and the double mark and flag are
        // cleared so the player can retry.
        if (result == 1)
        {
            Debug.Log("领取奖励失败！");
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStop/Background").GetComponent<UISprite>().spriteName = "btn_01";
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStop").GetComponent<BoxCollider>().enabled = true;
            isDouble = false;
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStr/Choose").GetComponent<UISprite>().enabled = false;
        }
        else
        {
            // Any other state is success: the spin is stopped, the collect button is shown and the
            // double flag is cleared.
            Debug.Log("领取成功");
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStop/Background").GetComponent<UISprite>().spriteName = "btn_02";
            // Setting isStop ends a DoubleReward chain that may still be running.
            isStop = true;
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardStop").gameObject.SetActive(false);
            m_HoldAdventureWindow.transform.FindChild("HoldAdventurePanelDoubleReward/DoubleRewardGet").gameObject.SetActive(true);
            isDouble = false;
        }
    }

    /// <summary>
    /// Entry point for socket replies: each state calls the handler for its sub-code, reading the
    /// reply node the socket has already filled.
    /// </summary>
    public void ReceiveData(ReceiveState state)
    {
        switch(state)
        {
            case ReceiveState.HoleInit:
                HoldAdventure_Open_Response();
                break;
            case ReceiveState.HoleThrow:
                Plug_Response_Event();
                break;
            case ReceiveState.HoleRemoveTime:
                RemoveTime_Event();
                break;
            case ReceiveState.HoleOrigin:
                ResetMapResponse();
                break;
            case ReceiveState.HoleGetReward:
                GetRewardResponse();
                break;
            case ReceiveState.TimeEnd:
                // The time-end reply is sent to the HoleAdventureHandle on the anchor object, not
                // necessarily this instance.
                MainScript.GetAnchor.GetComponent<HoleAdventureHandle>().TimeEnd_Event();
                break;
        }
    }
}
