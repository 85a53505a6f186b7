/*
 * Runs a ranking window with five lists: three player rankings (Grade, Sword, Rich) and two school
 * rankings (SchoolBattle, SchoolAll). Opening it clears old rows, checks the role level, loads the
 * window, hooks each list's drag-finished event to a paging method, shows tab 1 and sends a
 * request. ReceiveData routes the reply to PaiHang_GradeResponse or PaiHang_SchoolResponse, which
 * build the first page of up to 20 rows. Each later drag builds the next 20 rows, reusing pooled
 * row objects by index. All tabs share one paging cursor, curFreshIdx, which each tab event resets
 * to that tab's pool size.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PaiHangHandle : MonoBehaviour
{
    /// <summary>
    /// Page size for both the first screen and each drag page. It is also used as the minimum role
    /// level for opening the window and as the fallback capacity returned by getMaxNumByLv.
    /// </summary>
    private const int ONE_TIME_NEW = 20;    // 分批加载
    /// <summary>
    /// Used only as the starting value of curFreshIdx. Because paging needs curFreshIdx to be below
    /// the list count, drags before any response or tab event do nothing unless a list holds more
    /// than 100 entries.
    /// </summary>
    private const int MAX_COUNT = 100;    // 最大值
    private const int ONE_ITEM_HEIHT = 50;  //! 单个条目的高度
    /// <summary>
    /// Vertical step between rows. Row i sits at BEGIN_Y - ITEM_HEIGHT * i, so row 0 is at y 140,
    /// row 1 at 90, row 3 at -10 and row 20 at -860.
    /// </summary>
    private const int ITEM_HEIGHT = 50;    // 一条的高度
    /// <summary>
    /// Local y of row 0 inside its list panel. Every row builder in this class places rows from
    /// this value downward.
    /// </summary>
    private const int BEGIN_Y = 140;    // 起始位置

    /// <summary>
    /// Window instance loaded by backToRank. Every FindChild path below is relative to it, so
    /// methods that touch the UI must not run after RankList_Close_Event has set it to null.
    /// </summary>
    private GameObject m_paihangWindow;

    //! 等级列表
    private Transform GradeListPanel;
    /// <summary>
    /// Pool of built Grade rows, indexed by row position. Builders refill entry i for row i and
    /// append only when i reaches the pool size, so the pool grows contiguously from 0.
    /// clearAllData destroys and empties it.
    /// </summary>
    private List<GameObject> m_Grade_ClearList = new List<GameObject>();
    //! 宝剑列表
    private Transform SwordListPanel;
    /// <summary>
    /// Pool of built Sword rows. It follows the same index-equals-row rule as the Grade pool.
    /// </summary>
    private List<GameObject> m_Sword_ClearList = new List<GameObject>();
    //! 富豪列表
    private Transform RichListPanel;
    /// <summary>
    /// Pool of built Rich rows. It follows the same index-equals-row rule as the Grade pool.
    /// </summary>
    private List<GameObject> m_Rich_ClearList = new List<GameObject>();

    //! 公会战力
    private Transform SchoolBattleListPanel;
    /// <summary>
    /// Pool of built SchoolBattle rows. Its Count also tells School_Battle_Event whether this tab
    /// still has to be built from cached data.
    /// </summary>
    private List<GameObject> m_SchoolBattle_ClearList = new List<GameObject>();
    //！ 公会总和
    private Transform SchoolAllListPanel;
    /// <summary>
    /// Pool of built SchoolAll rows. School_All_Event uses its Count the same way.
    /// </summary>
    private List<GameObject> m_SchoolAll_ClearList = new List<GameObject>();

    /// <summary>
    /// Current tab, 1 to 5. RankUIShow sets it on every tab change, and PaiHang_GradeResponse
    /// overwrites it with the type in the reply. showSelectedState, showPlayerDetail and
    /// PaiHang_SchoolResponse branch on it.
    /// </summary>
    private short nType;
    /// <summary>
    /// Length reported by the last player-ranking reply. The first page of a player list is capped
    /// at min(20, sResLen).
    /// </summary>
    private short sResLen;      //!< 容器的实际大小
    /// <summary>
    /// Count of whichever school list was built last, by CreateSchoolBattleList or
    /// CreateSchoolAllList. Both school paging methods use it as their upper bound.
    /// </summary>
    private short sResLenSchool;    //!< 公会容器的实际大小

    /// <summary>
    /// Sorted player lists from the server. Null means not fetched yet, which makes the tab events
    /// send a request; clearAllData sets them back to null.
    /// </summary>
    private List<RankNode> gradeList;
    private List<RankNode> swordList;
    private List<RankNode> richList;

    /// <summary>
    /// Shared paging cursor: one past the last row built for the visible tab. Create methods set it
    /// to the first-page size, paging methods add 20, and tab events set it to the chosen tab's
    /// pool count.
    /// </summary>
    private int curFreshIdx = MAX_COUNT;

    #region IAPIHandle接口
    /// <summary>
    /// Every request and every response path below goes through this socket and its m_SendCache and
    /// message objects.
    /// </summary>
    public GameSocket m_GameSocket;

    /// <summary>
    /// Copies the socket reference from MainScript. Request and response methods read m_GameSocket,
    /// so they rely on Start having run first.
    /// </summary>
    private void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
    }
    #endregion

    #region  排行榜

    #region 请求数据 和 接受数据 以及释放资源

    //! 显示排行榜界面
    private void backToRank(short idx)
    {
        // Destroys leftover rows and resets cached data before the level check. Even a rejected
        // open therefore leaves the pools empty, and the next tab event fetches fresh data.
        clearAllData();
        RoleInfoNode roleNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        Debug.Log("roleNode.sLevel : ===" + roleNode.sLevel);
        // ONE_TIME_NEW doubles as the level gate. A role at level 19 gets the floating tip and no
        // window is loaded; level 20 and above continue.
        if (roleNode.sLevel < ONE_TIME_NEW)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("排行榜20级开放", new Vector3(0f, 0f, -.1f));
            return;
        }

        //! 加载窗口
        m_paihangWindow = LoadResources.GetResourceObject("Windows/PaiHang/RankListPanel", MainScript.GetAnchor.transform);

        //! 设置排行榜拖拽按钮事件
        GradeListPanel = m_paihangWindow.transform.FindChild("GradePanel/GradeListPanel");
        // Each list's UIDraggablePanel calls its paging method when a drag ends. The panel and
        // component are checked for null, so a missing child only disables paging for that list
        // instead of stopping the open.
        if (GradeListPanel != null)
        {
            UIDraggablePanel drag = GradeListPanel.transform.GetComponent<UIDraggablePanel>();
            if (drag != null)
                drag.onDragFinished += freshGradePane;
        }
        SwordListPanel = m_paihangWindow.transform.FindChild("SwordPanel/SwordListPanel");
        if (SwordListPanel != null)
        {
            UIDraggablePanel drag = SwordListPanel.transform.GetComponent<UIDraggablePanel>();
            if (drag != null)
                drag.onDragFinished += freshSwordPane;
        }
        RichListPanel = m_paihangWindow.transform.FindChild("RichPanel/RichListPanel");
        if (RichListPanel != null)
        {
            UIDraggablePanel drag = RichListPanel.transform.GetComponent<UIDraggablePanel>();
            if (drag != null)
                drag.onDragFinished += freshRichPanel;
        }

        //! 公会战力
        SchoolBattleListPanel = m_paihangWindow.transform.FindChild("SchoolBattlePanel/SchoolBattlePanelList");
        // The school panels use the child name pattern "...PanelList", unlike the player panels'
        // "...ListPanel". The paging methods look up the same paths.
        if (SchoolBattleListPanel != null)
        {
            UIDraggablePanel drag = SchoolBattleListPanel.transform.GetComponent<UIDraggablePanel>();
            if (drag != null)
                drag.onDragFinished += freshSchoolBattlePane;
        }
        //! 公会总
        SchoolAllListPanel = m_paihangWindow.transform.FindChild("SchoolAllPanel/SchoolAllPanelList");
        if (SchoolAllListPanel != null)
        {
            UIDraggablePanel drag = SchoolAllListPanel.transform.GetComponent<UIDraggablePanel>();
            if (drag != null)
                drag.onDragFinished += freshSchoolAllPane;
        }

        // The window is registered as the open UI first. RankUIShow then sets nType and the
        // visible panel before the request goes out, so the panel is already in place when the
        // reply builds rows into it.
        MainScript.SetCurOpenUI(m_paihangWindow);
        RankUIShow(idx);
        PaiHangBang_Request(idx);
    }

    //! 排行榜列表 
    public void RankList_Beg_Event()
    {
        UnityEngine.Debug.Log("点击排行榜");
        // The list button always opens on tab 1, which shows Grade and requests the Grade list.
        backToRank(1);
    }

    //! 排行榜列表 滑动
    private void freshGradePane()
    {
        // Drag events can still reach this handler while another tab is visible. Because
        // curFreshIdx belongs to the visible tab, the method returns when this list is hidden.
        if (GradeListPanel != null && !GradeListPanel.gameObject.activeSelf)    //!< 只在列表显示的时候才处理
            return;

        // Nothing happens before gradeList arrives or once the cursor has passed the end. Example
        // with 45 entries: after the first page the cursor is 20. The first drag builds rows 20–39
        // and leaves the cursor at 40, the second builds 40–44 and leaves it at 60, and later
        // drags stop here.
        if (gradeList != null && curFreshIdx < gradeList.Count)
        {
            // Rows below the pool size already exist and are only refilled. Rows at or above it
            // are instantiated and appended.
            int clearCount = 0;
            if (m_Grade_ClearList != null)
                clearCount = m_Grade_ClearList.Count;

            // The cursor moves forward before the page is built, so the page covers [curFreshIdx -
            // 20, min(curFreshIdx, gradeList.Count)).
            curFreshIdx += ONE_TIME_NEW;
            //! 防止count小于curFreshIdx导致的索引越界
            int oneTimeMaxCount = Math.Min(curFreshIdx, gradeList.Count);
            // The page start, curFreshIdx - 20, is negative only if the cursor was negative before
            // the step. In that case the method returns without building anything.
            if (curFreshIdx - ONE_TIME_NEW < 0)
                return;

            // Looks up the same child path as GradeListPanel. New rows are parented to it.
            Transform listAnchor = m_paihangWindow.transform.FindChild("GradePanel/GradeListPanel");

            GameObject gradeItem = null;
            //！ 顺序 1 2 等级最高  前三换背景
            GameObject gradePrefab = Resources.Load("Windows/PaiHang/GradeList") as GameObject;

            // The prefab is loaded on every drag. If it is missing, the cursor has already
            // advanced, so that page is passed over.
            if (gradePrefab != null)
            {
                for (int i = curFreshIdx - ONE_TIME_NEW; i < oneTimeMaxCount; ++i)
                {
                    // Appending keeps pool index equal to row index only while each page starts
                    // exactly at the pool size. The tab events ensure this by resetting the cursor
                    // to the pool count.
                    if (i >= clearCount)
                    {
                        gradeItem = Instantiate(gradePrefab) as GameObject;
                        gradeItem.transform.parent = listAnchor;
                        // New rows are placed by their list index, for example row 25 at y 140 -
                        // 50 * 25 = -1110.
                        gradeItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                        gradeItem.transform.localScale = Vector3.one;
                        // Even rows lose their background UISprite component and odd rows keep it,
                        // which alternates the row backgrounds.
                        if (i % 2 == 0)
                        {
                            Destroy(gradeItem.transform.FindChild("background").GetComponent<UISprite>());
                        }
                        m_Grade_ClearList.Add(gradeItem);
                    }
                    else
                    {
                        gradeItem = m_Grade_ClearList[i];
                    }

                    if (gradeItem != null)
                    {
                        // The row's own index lets showSelectedState find it in m_Grade_ClearList.
                        // The look button's index carries the role id that showPlayerDetail sends.
                        gradeItem.transform.GetComponent<UIGameButtonMessage>().index = i;
                        // The row name is "GradeList" plus the role id, the same pattern
                        // showPlayerDetail searches for.
                        gradeItem.name = "GradeList" + gradeList[i].nId;
                        gradeItem.transform.FindChild("lookBtn").GetComponent<UIGameButtonMessage>().index = gradeList[i].nId;
                        // The viewer's own row is wrapped in the [ffe600]…[-] markup and loses its
                        // look button; other rows get plain text. This page has no i < 3 case,
                        // since pages reached by dragging start at index 20 or later after a first
                        // page.
                        if (gradeList[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                        {
                            gradeItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "[ffe600]" + gradeList[i].nRank + "[-]";
                            gradeItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + gradeList[i].nName + "[-]";
                            // ConversionState.GetRoleJob turns the nProfession code into the text
                            // shown.
                            gradeItem.transform.FindChild("profession").GetComponent<UILabel>().text = "[ffe600]" + ConversionState.GetRoleJob(gradeList[i].nProfession) + "[-]";
                            gradeItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "[ffe600]" + gradeList[i].nLevel + "[-]";
                            gradeItem.transform.FindChild("lookBtn").gameObject.SetActive(false);
                        }
                        else
                        {
                            gradeItem.transform.FindChild("Rank").GetComponent<UILabel>().text = Convert.ToString(gradeList[i].nRank);
                            gradeItem.transform.FindChild("Name").GetComponent<UILabel>().text = gradeList[i].nName;
                            gradeItem.transform.FindChild("profession").GetComponent<UILabel>().text = ConversionState.GetRoleJob(gradeList[i].nProfession);
                            gradeItem.transform.FindChild("Grade").GetComponent<UILabel>().text = Convert.ToString(gradeList[i].nLevel);
                        }
                    }
                }
            }
        }
    }
    //! 宝剑排行榜 滑动
    private void freshSwordPane()
    {
        // Same visibility rule as the Grade handler: a hidden Sword list must not consume the
        // shared cursor.
        if (SwordListPanel != null && !SwordListPanel.gameObject.activeSelf)    //!< 只在列表显示的时候才处理
            return;

        // Same paging steps and 20-row page arithmetic as freshGradePane, bounded by
        // swordList.Count.
        if (swordList != null && curFreshIdx < swordList.Count)
        {
            int clearCount = 0;
            if (m_Sword_ClearList != null)
                clearCount = m_Sword_ClearList.Count;

            curFreshIdx += ONE_TIME_NEW;
            //! 防止count小于curFreshIdx导致的索引越界
            int oneTimeMaxCount = Math.Min(curFreshIdx, swordList.Count);
            if (curFreshIdx - ONE_TIME_NEW < 0)
                return;

            Transform listAnchor = m_paihangWindow.transform.FindChild("SwordPanel/SwordListPanel");

            // SwordObj is assigned only by CreateSwordList. This tab therefore pages only after
            // its first page has been built, and not after RankList_Close_Event clears the
            // reference.
            if (SwordObj != null)
            {
                GameObject sordItem = null;
                for (int i = curFreshIdx - ONE_TIME_NEW; i < oneTimeMaxCount; ++i)
                {
                    if (i >= clearCount)
                    {
                        sordItem = Instantiate(SwordObj) as GameObject;
                        sordItem.transform.parent = listAnchor;
                        sordItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                        sordItem.transform.localScale = Vector3.one;
                        // Even-indexed rows drop their background sprite, the same striping rule
                        // as the other lists.
                        if (i % 2 == 0)
                        {
                            Destroy(sordItem.transform.FindChild("background").GetComponent<UISprite>());
                        }
                        m_Sword_ClearList.Add(sordItem);
                    }
                    else
                    {
                        sordItem = m_Sword_ClearList[i];
                    }

                    if (sordItem != null)
                    {
                        // Each row is named "SwordList" plus the role id. Its index and
                        // look-button id are set the same way as on Grade rows.
                        sordItem.name = "SwordList" + swordList[i].nId;
                        sordItem.transform.GetComponent<UIGameButtonMessage>().index = i;
                        sordItem.transform.FindChild("lookBtn").GetComponent<UIGameButtonMessage>().index = swordList[i].nId;
                        if (swordList[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                        {
                            // The rank label is coloured through GameColor.GetColorStr with
                            // GameColor.YELLOW, while the other three labels use the inline
                            // [ffe600]…[-] wrapper.
                            sordItem.transform.FindChild("Rank").GetComponent<UILabel>().text = GameColor.GetColorStr("" + swordList[i].nRank, GameColor.YELLOW);
                            sordItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + swordList[i].nName + "[-]";
                            sordItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "[ffe600]" + swordList[i].nLevel + "[-]";
                            sordItem.transform.FindChild("Sword").GetComponent<UILabel>().text = "[ffe600]" + swordList[i].nRankValue + "[-]";
                            // Hides the look button on the viewer's own row, which leaves only
                            // other players viewable.
                            sordItem.transform.FindChild("lookBtn").gameObject.SetActive(false);
                        }
                        else
                        {
                            sordItem.transform.FindChild("Rank").GetComponent<UILabel>().text = Convert.ToString(swordList[i].nRank);
                            sordItem.transform.FindChild("Name").GetComponent<UILabel>().text = swordList[i].nName;
                            sordItem.transform.FindChild("Grade").GetComponent<UILabel>().text = Convert.ToString(swordList[i].nLevel);
                            sordItem.transform.FindChild("Sword").GetComponent<UILabel>().text = Convert.ToString(swordList[i].nRankValue);
                        }
                    }
                }
            }
        }
    }
    //! 富豪排行榜 滑动
    private void freshRichPanel()
    {
        // Same visibility rule: a hidden Rich list returns without touching the cursor.
        if (RichListPanel != null && !RichListPanel.gameObject.activeSelf)    //!< 只在列表显示的时候才处理
            return;

        // Same 20-row paging as freshGradePane, bounded by richList.Count.
        if (richList != null && curFreshIdx < richList.Count)
        {
            int clearCount = 0;
            if (m_Rich_ClearList != null)
                clearCount = m_Rich_ClearList.Count;

            curFreshIdx += ONE_TIME_NEW;
            //! 防止count小于curFreshIdx导致的索引越界
            int oneTimeMaxCount = Math.Min(curFreshIdx, richList.Count);
            if (curFreshIdx - ONE_TIME_NEW < 0)
                return;

            // The Rich prefab is loaded on each drag into a local variable; the RichObj field is
            // not used for this.
            GameObject richPrefab = Resources.Load("Windows/PaiHang/RichList") as GameObject;
            if (richPrefab != null)
            {
                Transform listAnchor = m_paihangWindow.transform.FindChild("RichPanel/RichListPanel");

                GameObject richItem = null;
                for (int i = curFreshIdx - ONE_TIME_NEW; i < oneTimeMaxCount; ++i)
                {
                    if (i >= clearCount)
                    {
                        richItem = Instantiate(richPrefab) as GameObject;
                        richItem.transform.parent = listAnchor;
                        richItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                        richItem.transform.localScale = Vector3.one;
                        // Even rows drop the background sprite, matching the striping of the first
                        // page.
                        if (i % 2 == 0)
                        {
                            Destroy(richItem.transform.FindChild("background").GetComponent<UISprite>());
                        }
                        m_Rich_ClearList.Add(richItem);
                    }
                    else
                    {
                        richItem = m_Rich_ClearList[i];
                    }

                    if (richItem != null)
                    {
                        richItem.name = "RichList" + richList[i].nId;
                        richItem.transform.GetComponent<UIGameButtonMessage>().index = i;
                        richItem.transform.FindChild("lookBtn").GetComponent<UIGameButtonMessage>().index = richList[i].nId;
                        // The own-row check compares the entry id with the viewer's nRoleID. A
                        // match gets the markup and a hidden look button.
                        if (richList[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                        {
                            richItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "[ffe600]" + richList[i].nRank + "[-]";
                            richItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + richList[i].nName + "[-]";
                            richItem.transform.FindChild("Rich").GetComponent<UILabel>().text = "[ffe600]" + richList[i].nRankValue + "[-]";
                            richItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "[ffe600]" + richList[i].nLevel + "[-]";
                            richItem.transform.FindChild("lookBtn").gameObject.SetActive(false);
                        }
                        else
                        {
                            richItem.transform.FindChild("Rank").GetComponent<UILabel>().text = Convert.ToString(richList[i].nRank);
                            richItem.transform.FindChild("Name").GetComponent<UILabel>().text = richList[i].nName;
                            richItem.transform.FindChild("Rich").GetComponent<UILabel>().text = Convert.ToString(richList[i].nRankValue);
                            richItem.transform.FindChild("Grade").GetComponent<UILabel>().text = Convert.ToString(richList[i].nLevel);
                        }
                    }
                }
            }
        }
    }

    //! 公会战力排行 滑动
    private void freshSchoolBattlePane()
    {
        // Same visibility rule for the SchoolBattle list.
        if (SchoolBattleListPanel != null && !SchoolBattleListPanel.gameObject.activeSelf)    //!< 只在列表显示的时候才处理
            return;

        // The school paging methods do not check a list for null. They rely on sResLenSchool,
        // which stays 0 until a school list is built, so this condition fails for any non-negative
        // cursor until then.
        if (curFreshIdx < sResLenSchool)
        {
            int clearCount = 0;
            if (m_SchoolBattle_ClearList != null)
                clearCount = m_SchoolBattle_ClearList.Count;

            curFreshIdx += ONE_TIME_NEW;
            //! 防止count小于curFreshIdx导致的索引越界
            int oneTimeMaxCount = Math.Min(curFreshIdx, sResLenSchool);
            if (curFreshIdx - ONE_TIME_NEW < 0)
                return;

            Transform listAnchor = m_paihangWindow.transform.FindChild("SchoolBattlePanel/SchoolBattlePanelList");

            GameObject schoolBattleItem = null;
            // SchoolBattleObj is set by CreateSchoolBattleList, so paging waits for that first
            // build.
            if (SchoolBattleObj != null)
            {
                // Rows index straight into the socket's SchoolBattleList, while the loop bound
                // comes from sResLenSchool. That value holds the count of whichever school list
                // was built last.
                List<SchoolRank.SchoolRankInfo> tempSchoolBattleList = m_GameSocket.m_PaiHangMessage.m_SchoolRank.SchoolBattleList;
                for (int i = curFreshIdx - ONE_TIME_NEW; i < oneTimeMaxCount; ++i)
                {
                    if (i >= clearCount)
                    {
                        schoolBattleItem = Instantiate(SchoolBattleObj) as GameObject;
                        schoolBattleItem.transform.parent = listAnchor;
                        schoolBattleItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                        schoolBattleItem.transform.localScale = Vector3.one;
                        // Even rows drop the background sprite, as in every other list.
                        if (i % 2 == 0)
                        {
                            Destroy(schoolBattleItem.transform.FindChild("background").GetComponent<UISprite>());
                        }
                        m_SchoolBattle_ClearList.Add(schoolBattleItem);
                    }
                    else
                    {
                        schoolBattleItem = m_SchoolBattle_ClearList[i];
                    }

                    if (schoolBattleItem != null)
                    {
                        // The row is named "SchoolBattle" plus the school name. School rows get no
                        // look-button id, and this method sets no row index.
                        schoolBattleItem.name = "SchoolBattle" + tempSchoolBattleList[i].schoolName;
                        // The highlight compares school ids with the viewer's SchoolId rather than
                        // the role id.
                        if (tempSchoolBattleList[i].schoolId == m_GameSocket.m_roleMessage.m_roleInfoNode.SchoolId)
                        {
                            schoolBattleItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "[ffe600]" + tempSchoolBattleList[i].rank + "[-]";
                            schoolBattleItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + tempSchoolBattleList[i].schoolName + "[-]";
                            // The member column reads "count/capacity" with the capacity from
                            // getMaxNumByLv. For example, 12 members at a level with no table
                            // entry shows "12/20".
                            schoolBattleItem.transform.FindChild("num").GetComponent<UILabel>().text = "[ffe600]" + tempSchoolBattleList[i].schoolNum + "/" + getMaxNumByLv(tempSchoolBattleList[i].schoolLv) + "[-]";
                            schoolBattleItem.transform.FindChild("battle").GetComponent<UILabel>().text = "[ffe600]" + tempSchoolBattleList[i].schoolBattle + "[-]";
                        }
                        else
                        {
                            schoolBattleItem.transform.FindChild("Rank").GetComponent<UILabel>().text = Convert.ToString(tempSchoolBattleList[i].rank);
                            schoolBattleItem.transform.FindChild("Name").GetComponent<UILabel>().text = tempSchoolBattleList[i].schoolName;
                            schoolBattleItem.transform.FindChild("num").GetComponent<UILabel>().text = Convert.ToString(tempSchoolBattleList[i].schoolNum) + "/" + getMaxNumByLv(tempSchoolBattleList[i].schoolLv);
                            schoolBattleItem.transform.FindChild("battle").GetComponent<UILabel>().text = Convert.ToString(tempSchoolBattleList[i].schoolBattle);
                        }
                    }
                }
            }
        }
    }

    //! 公会总和 滑动
    private void freshSchoolAllPane()
    {
        // Same visibility rule for the SchoolAll list.
        if (SchoolAllListPanel != null && !SchoolAllListPanel.gameObject.activeSelf)    //!< 只在列表显示的时候才处理
            return;

        // Bounded by the shared sResLenSchool, exactly like the SchoolBattle paging.
        if (curFreshIdx < sResLenSchool)
        {
            int clearCount = 0;
            if (m_SchoolAll_ClearList != null)
                clearCount = m_SchoolAll_ClearList.Count;

            curFreshIdx += ONE_TIME_NEW;
            //! 防止count小于curFreshIdx导致的索引越界
            int oneTimeMaxCount = Math.Min(curFreshIdx, sResLenSchool);
            if (curFreshIdx - ONE_TIME_NEW < 0)
                return;

            Transform listAnchor = m_paihangWindow.transform.FindChild("SchoolAllPanel/SchoolAllPanelList");

            GameObject schoolAllItem = null;
            // SchoolAllObj is set by CreateSchoolAllList, so this tab pages only after its first
            // build.
            if (SchoolAllObj != null)
            {
                // Rows are read from the socket's SchoolAllList, indexed by the same row positions
                // as the pool.
                List<SchoolRank.SchoolRankInfo> tempSchoolAllList = m_GameSocket.m_PaiHangMessage.m_SchoolRank.SchoolAllList;
                for (int i = curFreshIdx - ONE_TIME_NEW; i < oneTimeMaxCount; ++i)
                {
                    if (i >= clearCount)
                    {
                        schoolAllItem = Instantiate(SchoolAllObj) as GameObject;
                        schoolAllItem.transform.parent = listAnchor;
                        schoolAllItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                        schoolAllItem.transform.localScale = Vector3.one;
                        if (i % 2 == 0)
                        {
                            Destroy(schoolAllItem.transform.FindChild("background").GetComponent<UISprite>());
                        }
                        m_SchoolAll_ClearList.Add(schoolAllItem);
                    }
                    else
                    {
                        schoolAllItem = m_SchoolAll_ClearList[i];
                    }

                    if (schoolAllItem != null)
                    {
                        // Sets the row index as the player lists do, although showSelectedState
                        // handles only tabs 1 to 3.
                        schoolAllItem.transform.GetComponent<UIGameButtonMessage>().index = i;
                        schoolAllItem.name = "SchoolAll" + tempSchoolAllList[i].schoolName;
                        // Writes each row's master value to the log as it is filled.
                        Debug.Log("master name:" + tempSchoolAllList[i].master);
                        // A matching SchoolId gets the markup on rank, name, master and total;
                        // other rows show plain values.
                        if (tempSchoolAllList[i].schoolId == m_GameSocket.m_roleMessage.m_roleInfoNode.SchoolId)
                        {
                            schoolAllItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "[ffe600]" + tempSchoolAllList[i].rank + "[-]";
                            schoolAllItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + tempSchoolAllList[i].schoolName + "[-]";
                            schoolAllItem.transform.FindChild("master").GetComponent<UILabel>().text = "[ffe600]" + tempSchoolAllList[i].master + "[-]";
                            schoolAllItem.transform.FindChild("all").GetComponent<UILabel>().text = "[ffe600]" + tempSchoolAllList[i].schoolAll + "[-]";
                        }
                        else
                        {
                            schoolAllItem.transform.FindChild("Rank").GetComponent<UILabel>().text = Convert.ToString(tempSchoolAllList[i].rank);
                            schoolAllItem.transform.FindChild("Name").GetComponent<UILabel>().text = tempSchoolAllList[i].schoolName;
                            schoolAllItem.transform.FindChild("master").GetComponent<UILabel>().text = tempSchoolAllList[i].master;
                            schoolAllItem.transform.FindChild("all").GetComponent<UILabel>().text = Convert.ToString(tempSchoolAllList[i].schoolAll);
                        }
                    }
                }
            }
        }
    }


    //! 排行榜等级按钮事件
    public void Grade_Beg_Event(int nIndex)
    {
        // The cursor may still hold another tab's position. Setting it to this pool's count makes
        // the next drag continue right after the Grade rows that already exist.
        if (m_Grade_ClearList != null)
        {
            curFreshIdx = m_Grade_ClearList.Count;
        }
        // Shows the Grade panel and sets nType to 1 before any request is sent.
        RankUIShow(1);
        // A cached list means its rows are already built, so only the panel is switched. A request
        // goes out only when clearAllData or a fresh open has left gradeList null.
        if (gradeList != null)         //一排行榜列表更新
            return;
        PaiHangBang_Request(1);        //!< 向服务端请求
    }

    //! 宝剑排行
    public void Sword_Beg_Event(int nIndex)
    {
        // Same cursor reset as the Grade tab, using the Sword pool count.
        if (m_Sword_ClearList != null)
        {
            curFreshIdx = m_Sword_ClearList.Count;
        }
        // Shows the Sword panel and sets nType to 2. The request below only runs while swordList
        // is still null.
        RankUIShow(2);
        if (swordList != null)         //一排行榜列表更新
            return;
        PaiHangBang_Request(2);        //!< 向服务端请求
    }

    //! 富豪排行
    public void Rich_Beg_Event(int nIndex)
    {
        // Same cursor reset, using the Rich pool count.
        if (m_Rich_ClearList != null)
        {
            curFreshIdx = m_Rich_ClearList.Count;
        }
        // Shows the Rich panel and sets nType to 3. The request below only runs while richList is
        // still null.
        RankUIShow(3);
        if (richList != null)         //一排行榜列表更新
            return;
        PaiHangBang_Request(3);        //!< 向服务端请求
    }

    //! 公会战力排行
    public void School_Battle_Event(int nIndex)
    {
        // Same cursor reset, using the SchoolBattle pool count.
        if (m_SchoolBattle_ClearList != null)
        {
            curFreshIdx = m_SchoolBattle_ClearList.Count;
        }
        RankUIShow(4);
        // clearAllData sets m_numLenght to 0, and 0 here means no school data is loaded. The
        // request then fetches it, and PaiHang_SchoolResponse builds whichever school tab nType
        // names when the reply arrives.
        if (m_GameSocket.m_PaiHangMessage.m_SchoolRank.m_numLenght == 0)
        {
            SchoolRank_Request();
        }
        else
        {
            // Data is already cached but this tab has no rows yet, for example after viewing
            // SchoolAll first. The list is built from the socket data without another request.
            if (m_SchoolBattle_ClearList.Count == 0)
                CreateSchoolBattleList();
        }
    }

    //! 公会总综合
    public void School_All_Event(int nIndex)
    {
        // Same cursor reset, using the SchoolAll pool count.
        if (m_SchoolAll_ClearList != null)
        {
            curFreshIdx = m_SchoolAll_ClearList.Count;
        }
        RankUIShow(5);
        // Shares the m_numLenght check with the SchoolBattle tab, so one request covers both
        // school tabs.
        if (m_GameSocket.m_PaiHangMessage.m_SchoolRank.m_numLenght == 0)
        {
            SchoolRank_Request();
        }
        else
        {
            // Builds SchoolAll rows from cached data the first time this tab is shown after the
            // data has arrived.
            if (m_SchoolAll_ClearList.Count == 0)
                CreateSchoolAllList();
        }
    }



    //! 显示当前选中列表条目
    public void showSelectedState(int idx)
    {
        // idx is the row position stored in a row's UIGameButtonMessage.index. Only the three
        // player tabs are handled, and an index at or past the pool size is ignored.
        if (nType == 1)     //! 等级排行榜
        {
            if (m_Grade_ClearList != null && m_Grade_ClearList.Count > idx)
            {
                // Turns on the row's selectBg child. This method never turns one off.
                m_Grade_ClearList[idx].transform.FindChild("selectBg").gameObject.SetActive(true);
            }
        }

        else if (nType == 2)        //！宝剑排行榜
        {
            if (m_Sword_ClearList != null && m_Sword_ClearList.Count > idx)
            {
                m_Sword_ClearList[idx].transform.FindChild("selectBg").gameObject.SetActive(true);
            }
        }

        else if (nType == 3)        //！富豪排行榜
        {
            if (m_Rich_ClearList != null && m_Rich_ClearList.Count > idx)
            {
                m_Rich_ClearList[idx].transform.FindChild("selectBg").gameObject.SetActive(true);
            }
        }
    }

    //！点击查看按钮 请求玩家详细信息
    public void showPlayerDetail(int nid)
    {
        // Branches on the current tab to look up the row named with the requested id. The request
        // sent below is the same for every tab.
        if (nType == 1)
        {
            if (m_Grade_ClearList != null)
            {
                GameObject tempobj = m_Grade_ClearList.Find((GameObject item) =>
                {
                    return item.name == "GradeList" + nid;
                });
            }
        }
        else if (nType == 2)
        {
            if (m_Sword_ClearList != null)
            {
                GameObject tempobj = m_Sword_ClearList.Find((GameObject item) =>
                {
                    return item.name == "SwordList" + nid;
                });
            }
        }


        else if (nType == 3)
        {

            if (m_Rich_ClearList != null)
            {
                GameObject tempobj = m_Rich_ClearList.Find((GameObject item) =>
                {
                    return item.name == "RichList" + nid;
                });
            }
        }

        // Sends one int, the role id carried by the row's look button, under REQUEST_ROLE_INFO and
        // CS_RoleInfo_View. It follows the same BeginWrite, write, EndWrite, Send sequence as the
        // other requests here.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (short)RequestState.REQUEST_ROLE_INFO, CS_PackNameId.CS_RoleInfo_View);
        m_GameSocket.m_SendCache.WriteInt(nid);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    //！ 排行榜数据请求
    public void PaiHangBang_Request(short type)
    {
        // The payload is one short: the ranking type. PaiHang_GradeResponse reads types 1, 2 and 3
        // back from the reply's nType.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), (short)RequestState.REQUEST_GETPAIHANG, CS_PackNameId.CS_RankLst_Read);
        m_GameSocket.m_SendCache.WriteShort(type);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    //! 公会排行榜请求
    public void SchoolRank_Request()
    {
        // Carries no payload. The reply is handled by PaiHang_SchoolResponse, and both school tabs
        // read their lists from m_SchoolRank.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (short)RequestState.REQUEST_GETPAIHANG, CS_PackNameId.CS_SchoolRankLst_Read);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }


    //! 等级排行榜 响应数据
    public void PaiHang_GradeResponse()
    {
        // The cursor is zeroed first; whichever Create method runs below sets it to the first-page
        // size.
        curFreshIdx = 0;
        PaiHangNode m_PaiHang = m_GameSocket.m_PaiHangMessage.m_PaiHang;
        sResLen = m_PaiHang.sResLen;               //!< 最大值
        // nType now follows the reply rather than the tab that was clicked, and later
        // tab-dependent methods use this value.
        nType = m_PaiHang.nType;    //!< 排行的类型


        switch (nType)
        {
            case 1:     //!< 等级排行榜请求响应
                gradeList = m_PaiHang.levelList;
                // Sorted in place with a RankNode instance as the comparer, so row order is
                // whatever RankNode's comparison defines. gradeList refers to the same list object
                // as m_PaiHang.levelList, so both see the sorted order.
                gradeList.Sort(new RankNode());
                CreateGradeList(gradeList, m_PaiHang);
                break;
            case 2:
                swordList = m_PaiHang.swordList;
                // Assigned before CreateSwordList runs, because that method reads the swordList
                // field rather than its list argument.
                swordList.Sort(new RankNode());
                CreateSwordList(swordList, m_PaiHang);
                break;
            case 3:
                richList = m_PaiHang.richList;
                // Assigned before CreateRichList runs, because that method reads the richList
                // field rather than its list argument.
                richList.Sort(new RankNode());
                CreateRichList(richList, m_PaiHang);
                break;

        }
    }

    //! 公会排行
    public void PaiHang_SchoolResponse()
    {
        // Zeroes the cursor; the chosen Create method then sets it to the first-page size.
        curFreshIdx = 0;
        // Any nType other than 4, including 5, builds the SchoolAll list.
        if (nType == 4)
        {
            CreateSchoolBattleList();
        }
        else
        {
            CreateSchoolAllList();
        }
    }

    /// <summary>
    /// Builds the first Grade page from the sorted list and the reply header. It fills the own-rank
    /// and own-value labels, creates or refills rows 0 to min(20, sResLen) - 1, and sets the cursor
    /// to that count so dragging continues after it.
    /// </summary>
    public void CreateGradeList(List<RankNode> ranklistTemp, PaiHangNode node)
    {
        int clearCount = 0;
        if (m_Grade_ClearList != null)
            clearCount = m_Grade_ClearList.Count;
        //！ 顺序 1 2 等级最高  前三换背景
        GameObject gradePrefab = Resources.Load("Windows/PaiHang/GradeList") as GameObject;
        sResLen = node.sResLen;

        //! 补充自己排名信息到 UI列表
        if (node.nMyRank == 0)
        {
            // A rank of 0 shows the "未进榜" text instead of a number.
            m_paihangWindow.transform.FindChild("GradePanel/MyRankValue").GetComponent<UILabel>().text = "未进榜";
        }
        else
        {
            m_paihangWindow.transform.FindChild("GradePanel/MyRankValue").GetComponent<UILabel>().text = node.nMyRank.ToString();
        }
        // nMyValue is cast to int and formatted by RegularizationValue from the main interface
        // handle.
        m_paihangWindow.transform.FindChild("GradePanel/ItemsValue").GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue((int)node.nMyValue);
        Transform listAnchor = m_paihangWindow.transform.FindChild("GradePanel/GradeListPanel");

        //! 只显示1屏的数据
        int maxCount = Math.Min(ONE_TIME_NEW, (int)sResLen);
        // With sResLen 7 this builds 7 rows and leaves the cursor at 7; with 60 it builds 20 and
        // leaves it at 20. Rows index the list directly, so the list must hold at least this many
        // entries.
        curFreshIdx = maxCount;

        GameObject gradeItem = null;
        for (int i = 0; i < maxCount; ++i)
        {
            // Rows already in the pool are refilled in place; new ones are instantiated,
            // positioned by index and appended.
            if (i >= clearCount)
            {
                gradeItem = Instantiate(gradePrefab) as GameObject;
                gradeItem.transform.parent = listAnchor;
                gradeItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                gradeItem.transform.localScale = Vector3.one;
                // Even rows lose the background sprite, the striping used on every page.
                if (i % 2 == 0)
                {
                    Destroy(gradeItem.transform.FindChild("background").GetComponent<UISprite>());
                }
                m_Grade_ClearList.Add(gradeItem);
            }
            else
            {
                gradeItem = m_Grade_ClearList[i];
            }

            if (gradeItem != null)
            {
                // Row name, row index and look-button id are set here; showPlayerDetail and
                // showSelectedState rely on them.
                gradeItem.name = "GradeList" + ranklistTemp[i].nId;
                gradeItem.transform.GetComponent<UIGameButtonMessage>().index = i;
                gradeItem.transform.FindChild("lookBtn").GetComponent<UIGameButtonMessage>().index = ranklistTemp[i].nId;
                // The first three positions of the sorted list and the viewer's own row get the
                // markup. Only the own row loses its look button. "First three" is list position
                // 0–2, not the nRank value.
                if (i < 3 || ranklistTemp[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                {
                    gradeItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "[ffe600]" + (ranklistTemp[i].nRank) + "[-]";
                    gradeItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + ranklistTemp[i].nName + "[-]";
                    gradeItem.transform.FindChild("profession").GetComponent<UILabel>().text = "[ffe600]" + ConversionState.GetRoleJob(ranklistTemp[i].nProfession) + "[-]";
                    gradeItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "[ffe600]" + (ranklistTemp[i].nLevel) + "[-]";
                    if (ranklistTemp[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                    {
                        gradeItem.transform.FindChild("lookBtn").gameObject.SetActive(false);
                    }

                }
                else
                {
                    // Plain rows build their text by concatenating with an empty string instead of
                    // Convert.ToString.
                    gradeItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "" + (ranklistTemp[i].nRank);
                    gradeItem.transform.FindChild("Name").GetComponent<UILabel>().text = "" + ranklistTemp[i].nName;
                    gradeItem.transform.FindChild("profession").GetComponent<UILabel>().text = "" + ConversionState.GetRoleJob(ranklistTemp[i].nProfession);
                    gradeItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "" + ranklistTemp[i].nLevel;
                }
            }
        }
    }

    //!!！ 显示宝剑排行榜
    public void CreateSwordList(List<RankNode> ranklistTemp, PaiHangNode node)
    {
        // The pool size splits refilled rows from rows that must be instantiated.
        int clearCount = 0;
        if (m_Sword_ClearList != null)
            clearCount = m_Sword_ClearList.Count;

        // Cached in the SwordObj field so freshSwordPane can instantiate later pages from it.
        SwordObj = Resources.Load("Windows/PaiHang/SwordList") as GameObject;
        //! 补充自己排名信息到 UI列表
        if (node.nMyRank == 0)
        {
            m_paihangWindow.transform.FindChild("SwordPanel/MyRankValue").GetComponent<UILabel>().text = "未进榜";
        }
        else
        {
            m_paihangWindow.transform.FindChild("SwordPanel/MyRankValue").GetComponent<UILabel>().text = node.nMyRank.ToString();
        }
        // sResLen is stored again from this header; the first page is capped by it.
        sResLen = node.sResLen;
        m_paihangWindow.transform.FindChild("SwordPanel/ItemsValue").GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue((int)node.nMyValue);
        Transform listAnchor = m_paihangWindow.transform.FindChild("SwordPanel/SwordListPanel");

        //! 只显示1屏的数据
        int maxCount = Math.Min(ONE_TIME_NEW, (int)sResLen);
        // The first page holds min(20, sResLen) rows, and the cursor marks where dragging
        // continues.
        curFreshIdx = maxCount;

        GameObject sordItem = null;
        for (int i = 0; i < maxCount; ++i)
        {
            if (i >= clearCount)
            {
                sordItem = Instantiate(SwordObj) as GameObject;
                sordItem.transform.parent = listAnchor;
                sordItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                sordItem.transform.localScale = Vector3.one;
                if (i % 2 == 0)
                {
                    Destroy(sordItem.transform.FindChild("background").GetComponent<UISprite>());
                }
                m_Sword_ClearList.Add(sordItem);
            }
            else
            {
                sordItem = m_Sword_ClearList[i];
            }

            if (sordItem != null)
            {
                // Rows read the swordList field, not ranklistTemp. PaiHang_GradeResponse assigns
                // the same sorted list to that field before calling this method.
                sordItem.name = "SwordList" + swordList[i].nId;
                sordItem.transform.GetComponent<UIGameButtonMessage>().index = i;
                sordItem.transform.FindChild("lookBtn").GetComponent<UIGameButtonMessage>().index = swordList[i].nId;
                // List positions 0–2 and the viewer's own row are highlighted; only the own row
                // hides its look button.
                if (i < 3 || swordList[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                {
                    sordItem.transform.FindChild("Rank").GetComponent<UILabel>().text = GameColor.GetColorStr("" + swordList[i].nRank, GameColor.YELLOW);
                    sordItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + swordList[i].nName + "[-]";
                    sordItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "[ffe600]" + swordList[i].nLevel + "[-]";
                    sordItem.transform.FindChild("Sword").GetComponent<UILabel>().text = "[ffe600]" + swordList[i].nRankValue + "[-]";
                    if (swordList[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                    {
                        sordItem.transform.FindChild("lookBtn").gameObject.SetActive(false);
                    }

                }
                else
                {
                    sordItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "" + swordList[i].nRank;
                    sordItem.transform.FindChild("Name").GetComponent<UILabel>().text = "" + swordList[i].nName;
                    sordItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "" + swordList[i].nLevel;
                    sordItem.transform.FindChild("Sword").GetComponent<UILabel>().text = "" + swordList[i].nRankValue;
                }
            }
        }


    }

    //! 显示富豪排行榜
    public void CreateRichList(List<RankNode> ranklistTemp, PaiHangNode node)
    {
        // The pool size splits refilled rows from rows that must be instantiated.
        int clearCount = 0;
        if (m_Rich_ClearList != null)
            clearCount = m_Rich_ClearList.Count;

        // The Rich prefab goes into a local variable; freshRichPanel loads its own copy for later
        // pages.
        GameObject richPrefab = Resources.Load("Windows/PaiHang/RichList") as GameObject;
        //! 补充自己排名信息到 UI列表
        if (node.nMyRank == 0)
        {
            m_paihangWindow.transform.FindChild("RichPanel/MyRankValue").GetComponent<UILabel>().text = "未进榜";
        }
        else
        {
            m_paihangWindow.transform.FindChild("RichPanel/MyRankValue").GetComponent<UILabel>().text = node.nMyRank.ToString();
        }
        // The viewer's own value is formatted by RegularizationValue, as on the other player tabs.
        m_paihangWindow.transform.FindChild("RichPanel/ItemsValue").GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue((int)node.nMyValue);
        sResLen = node.sResLen;
        Transform listAnchor = m_paihangWindow.transform.FindChild("RichPanel/RichListPanel");

        //! 只显示1屏的数据
        int maxCount = Math.Min(ONE_TIME_NEW, (int)sResLen);
        // The cursor is set to the first-page size, min(20, sResLen).
        curFreshIdx = maxCount;

        GameObject richItem = null;
        for (int i = 0; i < maxCount; ++i)
        {
            if (i >= clearCount)
            {
                richItem = Instantiate(richPrefab) as GameObject;
                richItem.transform.parent = listAnchor;
                richItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                richItem.transform.localScale = Vector3.one;
                if (i % 2 == 0)
                {
                    Destroy(richItem.transform.FindChild("background").GetComponent<UISprite>());
                }
                m_Rich_ClearList.Add(richItem);
            }
            else
            {
                richItem = m_Rich_ClearList[i];
            }

            if (richItem != null)
            {
                // Rows read the richList field, which PaiHang_GradeResponse assigns before this
                // call.
                richItem.name = "RichList" + richList[i].nId;
                richItem.transform.GetComponent<UIGameButtonMessage>().index = i;
                richItem.transform.FindChild("lookBtn").GetComponent<UIGameButtonMessage>().index = richList[i].nId;
                // List positions 0–2 and the viewer's own row are highlighted; only the own row
                // hides its look button.
                if (i < 3 || richList[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                {
                    richItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "[ffe600]" + richList[i].nRank + "[-]";
                    richItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + richList[i].nName + "[-]";
                    richItem.transform.FindChild("Rich").GetComponent<UILabel>().text = "[ffe600]" + richList[i].nRankValue + "[-]";
                    richItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "[ffe600]" + richList[i].nLevel + "[-]";
                    if (richList[i].nId == m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID)
                    {
                        richItem.transform.FindChild("lookBtn").gameObject.SetActive(false);
                    }

                }
                else
                {
                    richItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "" + richList[i].nRank;
                    richItem.transform.FindChild("Name").GetComponent<UILabel>().text = "" + richList[i].nName;
                    richItem.transform.FindChild("Rich").GetComponent<UILabel>().text = "" + richList[i].nRankValue;
                    richItem.transform.FindChild("Grade").GetComponent<UILabel>().text = "" + richList[i].nLevel;
                }
            }
        }
    }

    //! 显示公会战力排行榜
    public void CreateSchoolBattleList()
    {
        // The pool size splits refilled rows from rows that must be instantiated.
        int clearCount = 0;
        if (m_SchoolBattle_ClearList != null)
            clearCount = m_SchoolBattle_ClearList.Count;

        SchoolRank node = m_GameSocket.m_PaiHangMessage.m_SchoolRank;
        // Builds only when the socket holds a school rank object. Otherwise labels, pool and
        // cursor stay unchanged.
        if (node != null)
        {
            List<SchoolRank.SchoolRankInfo> schoolBattleList = m_GameSocket.m_PaiHangMessage.m_SchoolRank.SchoolBattleList;
            // The list Count is cast to short and becomes the bound that both school paging
            // methods use.
            sResLenSchool = (short)schoolBattleList.Count;

            // Cached in the field so freshSchoolBattlePane can instantiate further pages.
            SchoolBattleObj = Resources.Load("Windows/PaiHang/SchoolBattleList") as GameObject;
            //! 补充自己公会排名信息到 UI列表
            if (node.m_schoolBattleRank == 0)
            {
                // A rank of 0 has two cases: SchoolId 0 shows the "无公会" text, and any other
                // SchoolId shows "未进榜".
                if (m_GameSocket.m_roleMessage.m_roleInfoNode.SchoolId == 0)
                {
                    m_paihangWindow.transform.FindChild("SchoolBattlePanel/MyRankValue").GetComponent<UILabel>().text = "无公会";
                }
                else
                {
                    m_paihangWindow.transform.FindChild("SchoolBattlePanel/MyRankValue").GetComponent<UILabel>().text = "未进榜"; ;
                }
            }
            else
            {
                m_paihangWindow.transform.FindChild("SchoolBattlePanel/MyRankValue").GetComponent<UILabel>().text = node.m_schoolBattleRank.ToString();
            }

            Transform listAnchor = m_paihangWindow.transform.FindChild("SchoolBattlePanel/SchoolBattlePanelList");

            //! 只显示1屏的数据
            int maxCount = Math.Min(ONE_TIME_NEW, (int)sResLenSchool);
            // The first page is min(20, list count) rows, and the cursor is set to match.
            curFreshIdx = maxCount;

            GameObject schoolBattleItem = null;
            for (int i = 0; i < maxCount; ++i)
            {
                if (i >= clearCount)
                {
                    schoolBattleItem = Instantiate(SchoolBattleObj) as GameObject;
                    schoolBattleItem.transform.parent = listAnchor;
                    schoolBattleItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                    schoolBattleItem.transform.localScale = Vector3.one;
                    if (i % 2 == 0)
                    {
                        // Even rows drop the background sprite, the same striping as on later
                        // pages.
                        Destroy(schoolBattleItem.transform.FindChild("background").GetComponent<UISprite>());
                    }
                    m_SchoolBattle_ClearList.Add(schoolBattleItem);
                }
                else
                {
                    schoolBattleItem = m_SchoolBattle_ClearList[i];
                }

                if (schoolBattleItem != null)
                {
                    // First-page rows are named "BattleList" plus the school name, while
                    // freshSchoolBattlePane names its rows "SchoolBattle" plus the name.
                    // showPlayerDetail searches only the player-row names.
                    schoolBattleItem.name = "BattleList" + schoolBattleList[i].schoolName;
                    // List positions 0–2 and the viewer's own school are highlighted; school rows
                    // have no look button to hide.
                    if (i < 3 || schoolBattleList[i].schoolId == m_GameSocket.m_roleMessage.m_roleInfoNode.SchoolId)
                    {
                        schoolBattleItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "[ffe600]" + schoolBattleList[i].rank + "[-]";
                        schoolBattleItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + schoolBattleList[i].schoolName + "[-]";
                        // The member column is "count/capacity" with the capacity from
                        // getMaxNumByLv, the same format used by later pages.
                        schoolBattleItem.transform.FindChild("num").GetComponent<UILabel>().text = "[ffe600]" + schoolBattleList[i].schoolNum + "/" + getMaxNumByLv(schoolBattleList[i].schoolLv) + "[-]";
                        schoolBattleItem.transform.FindChild("battle").GetComponent<UILabel>().text = "[ffe600]" + schoolBattleList[i].schoolBattle + "[-]";

                    }
                    else
                    {
                        schoolBattleItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "" + schoolBattleList[i].rank;
                        schoolBattleItem.transform.FindChild("Name").GetComponent<UILabel>().text = "" + schoolBattleList[i].schoolName;
                        schoolBattleItem.transform.FindChild("num").GetComponent<UILabel>().text = "" + schoolBattleList[i].schoolNum + "/" + getMaxNumByLv(schoolBattleList[i].schoolLv);
                        schoolBattleItem.transform.FindChild("battle").GetComponent<UILabel>().text = "" + schoolBattleList[i].schoolBattle;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the member capacity for a school level: the first schoolBuildingList entry with m_lv
    /// equal to lv and m_buildingid 1 gives m_maxpepole cast to short. With no table or no matching
    /// entry it returns 20, so a level missing from the table shows "/20".
    /// </summary>
    private short getMaxNumByLv(short lv)
    {
        if (MainScript.GetDataBase.schoolBuildingList != null)
        {
            BaseSchoolBuildingTemplate m = MainScript.GetDataBase.schoolBuildingList.Find((BaseSchoolBuildingTemplate item) =>
            {
                return item.m_lv == lv && item.m_buildingid == 1;
            });

            if (m != null)
                return (short)m.m_maxpepole;
        }
        return ONE_TIME_NEW;
    }

    //! 显示公会总综合
    public void CreateSchoolAllList()
    {
        // The pool size splits refilled rows from rows that must be instantiated.
        int clearCount = 0;
        if (m_SchoolAll_ClearList != null)
            clearCount = m_SchoolAll_ClearList.Count;

        SchoolRank node = m_GameSocket.m_PaiHangMessage.m_SchoolRank;
        // Builds only when the socket holds a school rank object.
        if (node != null)
        {
            List<SchoolRank.SchoolRankInfo> schoolAllList = m_GameSocket.m_PaiHangMessage.m_SchoolRank.SchoolAllList;
            // Overwrites sResLenSchool with this list's count, which also becomes the bound for
            // SchoolBattle paging.
            sResLenSchool = (short)schoolAllList.Count;

            // Cached in the field so freshSchoolAllPane can instantiate further pages.
            SchoolAllObj = Resources.Load("Windows/PaiHang/SchoolAllList") as GameObject;
            //! 补充自己公会排名信息到 UI列表
            if (node.m_schoolAllRank == 0)
            {
                // A rank of 0 shows "无公会" when the viewer's SchoolId is 0, and "未进榜" otherwise.
                if (m_GameSocket.m_roleMessage.m_roleInfoNode.SchoolId == 0)
                {
                    m_paihangWindow.transform.FindChild("SchoolAllPanel/MyRankValue").GetComponent<UILabel>().text = "无公会";
                }
                else
                {
                    m_paihangWindow.transform.FindChild("SchoolAllPanel/MyRankValue").GetComponent<UILabel>().text = "未进榜"; ;
                }
            }
            else
            {
                m_paihangWindow.transform.FindChild("SchoolAllPanel/MyRankValue").GetComponent<UILabel>().text = node.m_schoolAllRank.ToString();
            }

            Transform listAnchor = m_paihangWindow.transform.FindChild("SchoolAllPanel/SchoolAllPanelList");

            //! 只显示1屏的数据
            int maxCount = Math.Min(ONE_TIME_NEW, (int)sResLenSchool);
            // The cursor is set to the first-page size, min(20, list count).
            curFreshIdx = maxCount;

            GameObject schoolAllItem = null;
            for (int i = 0; i < maxCount; ++i)
            {
                if (i >= clearCount)
                {
                    schoolAllItem = Instantiate(SchoolAllObj) as GameObject;
                    schoolAllItem.transform.parent = listAnchor;
                    schoolAllItem.transform.localPosition = new Vector3(0f, BEGIN_Y - ITEM_HEIGHT * i, 0f);
                    schoolAllItem.transform.localScale = Vector3.one;
                    if (i % 2 == 0)
                    {
                        Destroy(schoolAllItem.transform.FindChild("background").GetComponent<UISprite>());
                    }
                    m_SchoolAll_ClearList.Add(schoolAllItem);
                }
                else
                {
                    schoolAllItem = m_SchoolAll_ClearList[i];
                }

                if (schoolAllItem != null)
                {
                    // First-page rows are named "allList" plus the school name, while later pages
                    // use "SchoolAll" plus the name.
                    schoolAllItem.name = "allList" + schoolAllList[i].schoolName;
                    // List positions 0–2 and the viewer's own school get the markup on all four
                    // labels.
                    if (i < 3 || schoolAllList[i].schoolId == m_GameSocket.m_roleMessage.m_roleInfoNode.SchoolId)
                    {
                        schoolAllItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "[ffe600]" + schoolAllList[i].rank + "[-]";
                        schoolAllItem.transform.FindChild("Name").GetComponent<UILabel>().text = "[ffe600]" + schoolAllList[i].schoolName + "[-]";
                        schoolAllItem.transform.FindChild("master").GetComponent<UILabel>().text = "[ffe600]" + schoolAllList[i].master + "[-]";
                        schoolAllItem.transform.FindChild("all").GetComponent<UILabel>().text = "[ffe600]" + schoolAllList[i].schoolAll + "[-]";

                    }
                    else
                    {
                        schoolAllItem.transform.FindChild("Rank").GetComponent<UILabel>().text = "" + schoolAllList[i].rank;
                        schoolAllItem.transform.FindChild("Name").GetComponent<UILabel>().text = "" + schoolAllList[i].schoolName;
                        schoolAllItem.transform.FindChild("master").GetComponent<UILabel>().text = "" + schoolAllList[i].master;
                        schoolAllItem.transform.FindChild("all").GetComponent<UILabel>().text = "" + schoolAllList[i].schoolAll;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches the visible tab. It records index in nType, moves the window to z -1, activates one
    /// of the five panels and deactivates the rest, then places the active panel at y 0 (Grade,
    /// Rich) or y -42.5 (Sword and both school panels). Values outside 1 to 5 change only nType and
    /// the window z.
    /// </summary>
    public void RankUIShow(int index)
    {
        nType = (short)index;
        // Each FindChild result is dereferenced with .gameObject at once, so every panel path must
        // exist in the loaded window before the null checks below are reached.
        GameObject GradeObject = m_paihangWindow.transform.FindChild("GradePanel").gameObject;
        GameObject SwordObject = m_paihangWindow.transform.FindChild("SwordPanel").gameObject;
        GameObject RichObject = m_paihangWindow.transform.FindChild("RichPanel").gameObject;
        // These locals hide the SchoolBattleObj and SchoolAllObj prefab fields inside this method,
        // so the cached prefabs are not touched here.
        GameObject SchoolBattleObj = m_paihangWindow.transform.FindChild("SchoolBattlePanel").gameObject;
        GameObject SchoolAllObj = m_paihangWindow.transform.FindChild("SchoolAllPanel").gameObject;
        // Pulls the whole window to z -1 while a tab is shown; RankList_Close_Event sets it back
        // to 0 before destroying it.
        m_paihangWindow.transform.localPosition = new Vector3(0f, 0f, -1f);
        if (index == 1)
        {
            if (SwordObject != null)
            {
                SwordObject.SetActive(false);
            }
            if (RichObject != null)
            {
                RichObject.SetActive(false);
            }

            if (SchoolBattleObj != null)
            {
                SchoolBattleObj.SetActive(false);
            }

            if (SchoolAllObj != null)
            {
                SchoolAllObj.SetActive(false);
            }

            if (GradeObject != null)
            {
                GradeObject.SetActive(true);
            }
            GradeObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        if (index == 2)
        {
            if (SwordObject != null)
            {
                SwordObject.SetActive(true);
            }
            if (RichObject != null)
            {
                RichObject.SetActive(false);
            }
            if (GradeObject != null)
            {
                GradeObject.SetActive(false);
            }

            if (SchoolBattleObj != null)
            {
                SchoolBattleObj.SetActive(false);
            }
            if (SchoolAllObj != null)
            {
                SchoolAllObj.SetActive(false);
            }
            SwordObject.transform.localPosition = new Vector3(0f, -42.5f, 0f);
        }
        if (index == 3)
        {
            if (SchoolBattleObj != null)
            {
                SchoolBattleObj.SetActive(false);
            }
            if (SchoolAllObj != null)
            {
                SchoolAllObj.SetActive(false);
            }
            if (SwordObject != null)
            {
                SwordObject.SetActive(false);
            }

            if (RichObject != null)
            {
                RichObject.SetActive(true);
            }
            if (GradeObject != null)
            {
                GradeObject.SetActive(false);
            }
            RichObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        if (index == 4)
        {
            if (SchoolBattleObj != null)
            {
                SchoolBattleObj.SetActive(true);
            }
            if (SchoolAllObj != null)
            {
                SchoolAllObj.SetActive(false);
            }
            if (SwordObject != null)
            {
                SwordObject.SetActive(false);
            }
            if (RichObject != null)
            {
                RichObject.SetActive(false);
            }
            if (GradeObject != null)
            {
                GradeObject.SetActive(false);
            }
            SchoolBattleObj.transform.localPosition = new Vector3(0f, -42.5f, 0f);
        }
        if (index == 5)
        {
            if (SchoolBattleObj != null)
            {
                SchoolBattleObj.SetActive(false);
            }
            if (SchoolAllObj != null)
            {
                SchoolAllObj.SetActive(true);
            }
            if (SwordObject != null)
            {
                SwordObject.SetActive(false);
            }
            if (RichObject != null)
            {
                RichObject.SetActive(false);
            }
            if (GradeObject != null)
            {
                GradeObject.SetActive(false);
            }
            SchoolAllObj.transform.localPosition = new Vector3(0f, -42.5f, 0f);
        }



    }
    //! 清除数据
    private void clearAllData()
    {
        // DestroyImmediate removes each row at once rather than at frame end, so the pools can be
        // emptied and rebuilt within the same frame.
        if (m_Grade_ClearList != null)
        {
            for (int i = 0; i < m_Grade_ClearList.Count; ++i)
            {
                DestroyImmediate(m_Grade_ClearList[i]);
            }
            m_Grade_ClearList.Clear();
        }
        if (m_Sword_ClearList != null)
        {
            for (int i = 0; i < m_Sword_ClearList.Count; ++i)
            {
                DestroyImmediate(m_Sword_ClearList[i]);
            }
            m_Sword_ClearList.Clear();
        }

        if (m_Rich_ClearList != null)
        {
            for (int i = 0; i < m_Rich_ClearList.Count; ++i)
            {
                DestroyImmediate(m_Rich_ClearList[i]);
            }
            m_Rich_ClearList.Clear();
        }

        if (m_SchoolBattle_ClearList != null)
        {
            for (int i = 0; i < m_SchoolBattle_ClearList.Count; ++i)
            {
                DestroyImmediate(m_SchoolBattle_ClearList[i]);
            }
            m_SchoolBattle_ClearList.Clear();
        }

        if (m_SchoolAll_ClearList != null)
        {
            for (int i = 0; i < m_SchoolAll_ClearList.Count; ++i)
            {
                DestroyImmediate(m_SchoolAll_ClearList[i]);
            }
            m_SchoolAll_ClearList.Clear();
        }

        // Nulling the player lists and zeroing m_numLenght makes every tab event request its data
        // again. curFreshIdx, sResLen and sResLenSchool keep their values.
        gradeList = null;
        swordList = null;
        richList = null;
        m_GameSocket.m_PaiHangMessage.m_SchoolRank.m_numLenght = 0;

    }

    /// <summary>
    /// Row prefab for the Sword tab, set by CreateSwordList and read by freshSwordPane.
    /// RankList_Close_Event clears it.
    /// </summary>
    private UnityEngine.Object SwordObj;


    private UnityEngine.Object RichObj;
    /// <summary>
    /// Row prefabs for the two school tabs, set by the school Create methods and read by the school
    /// paging methods.
    /// </summary>
    private UnityEngine.Object SchoolBattleObj;
    private UnityEngine.Object SchoolAllObj;
    //! 关闭排行榜
    public void RankList_Close_Event()
    {
        // Rows and cached data are destroyed before the window itself, so no pooled row outlives
        // its parent list.
        clearAllData();
        RichObj = null;
        SwordObj = null;

        // Restores the window's z before it is handed to LoadResources.DestoryObject.
        m_paihangWindow.transform.localPosition = new Vector3(0f, 0f, 0f);
        LoadResources.DestoryObject(m_paihangWindow);
        // After this, any method that uses FindChild on the window fails until backToRank loads a
        // new one.
        m_paihangWindow = null;
        // Runs after the window and the Sword prefab reference are dropped, so Unity can unload
        // assets nothing refers to. GC.Collect then forces a managed collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        // Plays the "sound_50002" effect once at volume 1 through the anchor's MusicManager.
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1f);

    }

    #endregion

    #endregion

    #region 数据接受处理
    /// <summary>
    /// Routes replies by state to the PaiHangHandle component on MainScript.GetAnchor rather than
    /// to this instance directly. States other than the two rank states are ignored.
    /// </summary>
    public void ReceiveData(ReceiveState state)
    {
        switch (state)
        {
            case ReceiveState.GradeRank:
                MainScript.GetAnchor.GetComponent<PaiHangHandle>().PaiHang_GradeResponse();
                break;
            case ReceiveState.SchoolRank:
                MainScript.GetAnchor.GetComponent<PaiHangHandle>().PaiHang_SchoolResponse();
                break;
            default:
                break;
        }
    }
    #endregion
}
