using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works alongside other handlers found as components on MainScript.GetAnchor; the festival
/// dispatcher below also reaches this type's update methods through that anchor rather than through
/// this.
/// </summary>
public class UIGameBeginHandle : MonoBehaviour
{
    #region variable
    /// <summary>
    /// Sprites for the selected and unselected tab button, shared by the begin window's and the
    /// activity window's left columns.
    /// </summary>
    private const string BTN_SPRITE_SEL = "btnl_01";
    private const string BTN_SPRITE_UNSEL = "btnl_02";
    private const string BTN_SPRITE_CHARGE = "btn_recharge"; // 首次（累计）充值
    private const string BTN_SPRITE_REC_ON = "new_btn_rec1"; // 领取奖励
    private const string BTN_SPRITE_REC_OFF = "new_btn_rec2"; // 已领取奖励
    private const string BTN_SPRITE_LIST_ON = "list_pt"; // 领取奖励
    private const string BTN_SPRITE_LIST_OFF = "list_bg"; // 已领取奖励
    private const string NUM_PREFIX = "noround_0"; // 锁着的号码
    private const string PANEL_STYLE = "PanelStyle";
    /// <summary>
    /// Serves two roles: the number of reward slots each GetRewardItemInfo overload fills, and the
    /// length an item string from the begin table must exceed to count as a real reward, so strings
    /// of six characters or fewer are treated as empty.
    /// </summary>
    private const int NULL_ITEM_LEN = 6;
    /// <summary>
    /// Number of tabs in the begin window; ToBtnIndex accepts positions 0 to MAX_BTN_NUM-1 and
    /// FirstOKBtn scans the same range.
    /// </summary>
    private const int MAX_BTN_NUM = 7; // 左边按钮数
    private const int MAX_LOGIN_NUM = 7; // 累计登陆数
    /// <summary>
    /// Reward panels are searched for children Item1 to Item6, matching the six-entry arrays built
    /// by GetRewardItemInfo.
    /// </summary>
    private const int MAX_ITEM_NUM = 6; // 物品数
    /// <summary>
    /// Login day i (1 to 7) reads its rewards from begin table key i + 10, so the days map to keys
    /// 11 to 17.
    /// </summary>
    private const int LOGIN_START_ID = 11; // 累计登陆的开始ID
    private const int ACTIVE_START_ID = 18; // 圣诞活动的开始ID
    private const int ACTIVE_NUM = 8; // 圣诞活动按钮数量
    /// <summary>
    /// Besides the tier count, the value 10 is reused as a divisor: an activity style divided by it
    /// picks the panel template (style 42 uses Panel4), and GetNumArr splits numbers into base-10
    /// digits with it.
    /// </summary>
    private const int CHARGE_NUM = 10; // 充值按钮共10个
    /// <summary>
    /// Length of the digit array GetNumArr returns; numbers with more digits lose their highest
    /// ones.
    /// </summary>
    private const int MAX_GOLD_NUM = 5; // 充值数提示需要显示的最多按钮数
    /// <summary>
    /// Right-hand panels are named ITEM_NAME[tab] + "Panel", so this order fixes which panel each
    /// tab index opens; for example, tab 3 opens TotalChargePanel.
    /// </summary>
    private string[] ITEM_NAME = {"FirstCharge", "TotalLogin", "HeroRoad", "TotalCharge", "ActivitionCode", "Levelup", "Skill"};
    /// <summary>
    /// Indexed by an activity's sID to prefix each reward row's amount, so sID must lie between 0
    /// and 3; entry 0 adds no prefix.
    /// </summary>
    private string[] ACTIVE_NAME = { string.Empty, "累计充值", "单笔充值", "累计消费" };
    /// <summary>
    /// Maps a tab position to the status slot ActiveState reads. Tab 1 uses slot 4, the same
    /// beginInfoList entry UpdateTotalLogin reads; tab 2 uses slot 6, the growth-fund state; tab 4
    /// uses slot 5, which ActiveState reports as 0 whenever data exists; tabs 5 and 6 use slots 1
    /// and 2, as UpdateLevelup and UpdateSkill do.
    /// </summary>
    private int[] BTN_INDEX = {0, 4, 6, 3, 5, 1, 2}; // 按钮index
    /// <summary>
    /// Begin table keys of the ten cumulative-charge tiers, in ascending order. Row i of the charge
    /// list holds CHARGE_ARR[i]; UpdateTotalCharge compares these keys against claimed IDs with
    /// &lt; and &gt;, and UpdateChargeGoldLabel takes the last one as the top tier, so the order
    /// must stay ascending.
    /// </summary>
    private int[] CHARGE_ARR = { 4, 5, 6, 7, 8, 9, 10, 27, 28, 29 }; // 充值按钮index
    /// <summary>
    /// Left tab column and right panel container, cached from the begin window in OpenBeginWindow;
    /// the methods that use them need that call to have happened for the current window.
    /// </summary>
    private Transform m_leftPanel;
    private Transform m_rightPanel;
    /// <summary>
    /// Right panel currently on screen. Begin_LeftBtn_Event compares against it to skip redundant
    /// switches and moves it away when another tab is chosen; m_preLeftInfo is set to the matching
    /// left button.
    /// </summary>
    private Transform m_preLeftInfo;
    private Transform m_preRightInfo;
    /// <summary>
    /// Tab position shown when the window opens, taken from FirstOKBtn.
    /// </summary>
    private int m_startIndex;
    public GameSocket m_GameSocket;
    public DataBase m_DataBase;
    /// <summary>
    /// Open flags; Update clears each one once its window reference becomes null.
    /// </summary>
    public bool m_isBeginOpen = false;
    public bool m_isActiveOpen = false;
    /// <summary>
    /// Last reward ID passed to SendTotalCostReward.
    /// </summary>
    public short m_costRewardID = 0;
    public short m_chargeRewardID = 0;
    /// <summary>
    /// sID of the activity selected in the festival window, set by Active_LeftBtn_Event and sent as
    /// the first field of SendGetActiveReward.
    /// </summary>
    public short m_activeID = 0;
    private GameObject m_beginWindow;
    private GameObject m_activeWindow;
    /// <summary>
    /// Whether HeroRoadBuy_Event asks for confirmation. It turns false for the rest of this
    /// component's life once the user ticks the dialog's checkbox.
    /// </summary>
    private bool showBuyHeroRoadTip = true;

    #endregion variable

    #region unity功能函数

    // Use this for initialization
    void Start()
    {
        // Every send and every read of server state below goes through these two references, so
        // the handlers assume Start has already run.
        m_GameSocket = MainScript.m_GameSocket;
        m_DataBase = MainScript.GetDataBase;
    }

    // Update is called once per frame
    void Update()
    {
        // Close events destroy the windows and null the fields. A window destroyed some other way
        // also compares equal to null under Unity's object equality, so either path clears the
        // flag on the next frame.
        if (m_beginWindow == null)
        {
            m_isBeginOpen = false;
        }
        if (m_activeWindow == null)
        {
            m_isActiveOpen = false;
        }
    }

    #endregion unity功能函数

    #region Get folk

    /// <summary>
    /// Called when the begin-event data arrives. With a loaded window it caches the two panels,
    /// orders the tabs, builds the charge rows and growth-fund rows, then fills and shows the start
    /// tab. The rows must exist before UpdateRightInfo, because the update methods look them up by
    /// name. Without a window, only the main-screen tip is updated.
    /// </summary>
    public void OpenBeginWindow()
    {
        m_startIndex = FirstOKBtn();
        Debug.Log("start index:" + m_startIndex);
        if (m_beginWindow != null)
        {
            m_leftPanel = m_beginWindow.transform.FindChild("LeftPanel");
            m_rightPanel = m_beginWindow.transform.FindChild("RightPanel");
            m_preLeftInfo = GetInfoByIndex(m_leftPanel, m_startIndex, true);
            // Cleared so Begin_LeftBtn_Event sees a different panel and actually switches to the
            // start tab.
            m_preRightInfo = null;
            m_isBeginOpen = true;
            UpdateLeftChild();
            LoadTotalChargeItem();
            // LoadHeroRoadItem contains no yield return, so StartCoroutine runs its whole body
            // here before the next line, and the rows are in place for UpdateRightInfo.
            StartCoroutine(LoadHeroRoadItem());
            UpdateRightInfo(m_startIndex);
            Begin_LeftBtn_Event(m_startIndex);
        }
        // The tip is lit if any entry in the server list is claimable (sState 1), including
        // entries not tied to a visible tab; a null list leaves the tip as it was.
        List<BeginInfo> beginList = m_GameSocket.m_beginMsg.m_beginAllInfo.beginInfoList;
        BeginInfo newBegin = null;
        if (beginList != null)
        {
            newBegin = beginList.Find(delegate(BeginInfo item)
            {
                return item.sState == 1;
            });
            if (newBegin != null)
            {
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowNewBeginTips(true);
            }
            else
            {
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowNewBeginTips(false);
            }
        }
    }

    /// <summary>
    /// 更新左边按钮选中状态
    /// </summary>
    private void UpdateLeftInfo(int index)
    {
        // Tabs are matched to the index by the digit in the child's name, so a child named
        // 3TotalChargeBtn is selected for index 3. Hidden tabs are skipped, and every visible
        // label is reset to yellow before the pulse state is refreshed.
        for (int i = 0; i < m_leftPanel.childCount; ++i )
        {
            Transform child = m_leftPanel.GetChild(i);
            if (child != null && child.gameObject.activeSelf)
            {
                UISprite btnSprite = child.FindChild("Btn").GetComponent<UISprite>();
                UILabel btnLabel = child.FindChild("Panel/Label").GetComponent<UILabel>();
                btnLabel.color = GameColor.BTN_YELLOW;
                if (child.name.Contains(index.ToString()))
                {
                    btnSprite.spriteName = BTN_SPRITE_SEL;
                }
                else
                {
                    btnSprite.spriteName = BTN_SPRITE_UNSEL;
                }
            }
        }
        updateLeftEffect();
    }

    /// <summary>
    /// 更新左边按钮列表
    /// </summary>
    private void UpdateLeftChild()
    {
        // Lays out the visible tabs in tab-number order. For each number i it takes the first
        // child whose name contains i, hides it when its mapped state is 2 (claimed), and
        // otherwise stacks it 120 units below the previous visible tab, starting at y 218.
        // Example: with tab 0 claimed, tab 1 sits at y 218 and tab 2 at y 98.
        int curY = 0;
        int len = m_leftPanel.childCount;
        // 根据按钮的点领取奖励的状态对应左边按钮的位置
        for (int i = 0; i < len; ++i)
        {
            for (int j = 0; j < len; ++j)
            {
                Transform child = m_leftPanel.GetChild(j);
                if (child != null && child.name.Contains(i.ToString()))
                {
                    int index = ToBtnIndex(i);
                    if (ActiveState(index) != 2)
                    {
                        child.gameObject.SetActive(true);
                        child.localPosition = new Vector3(-380, 218 - curY * 120, -2);
                        ++curY;
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }
                    break;
                }
            }
        }
        // Scrolls the tab list back to its start after repositioning, so no stale drag offset
        // remains.
        m_leftPanel.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    /// <summary>
    /// Returns the first tab position whose mapped state is not claimed. Tab 4 maps to slot 5,
    /// which ActiveState reports as 0 whenever data exists, so the scan stops by position 4 at the
    /// latest; the fallback 3 is reached only when m_beginAllInfo is null.
    /// </summary>
    private int FirstOKBtn()
    {
        for (int i = 0; i < MAX_BTN_NUM; ++i)
        {
            int index = ToBtnIndex(i);
            if (ActiveState(index) != 2)
            {
                return i;
            }
        }
        return 3;
    }

    /// <summary>
    /// Makes each visible tab pulse when its state is 1 (ready to claim) and stops the pulse
    /// otherwise, then lights the main-screen tip if any visible tab pulses. The tab position is
    /// read from the first character of the child's name, so left button names must start with a
    /// digit.
    /// </summary>
    private void updateLeftEffect()
    {
        BeginInfo info = null;
        int index = 0;
        int active = 0;
        bool bOpenTip = false;
        for (int i = 0; i < m_leftPanel.childCount; ++i)
        {
            Transform child = m_leftPanel.GetChild(i);
            if (child != null && child.gameObject.activeSelf)
            {
                UISprite btnSprite = child.FindChild("Btn").GetComponent<UISprite>();
                Transform panel = child.FindChild("Panel");
                index = int.Parse(child.name.Substring(0, 1));
                index = ToBtnIndex(index);
                active = ActiveState(index);
                if (active != 1)
                {
                    // Disabling the tween freezes the scale wherever the animation stopped, so the
                    // image and label scales are put back to 70 and 26 by hand.
                    panel.GetComponent<TweenScale>().enabled = false;
                    panel.FindChild("Image").localScale = new Vector3(70, 70, 1);
                    panel.FindChild("Label").localScale = new Vector3(26, 26, 1);
                }
                else
                {
                    panel.GetComponent<TweenScale>().enabled = true;
                    bOpenTip = true;
                }
            }
        }
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowNewBeginTips(bOpenTip);
    }

    /// <summary>
    /// 按钮状态，0-未完成 1-完成待领取 2-已领取
    /// </summary>
    /// <param name="index">左边标签index从0开始</param>
    private int ActiveState(int index)
    {
        // Slot 5 is decided here on the client, and slot 6 comes from the growth-fund message.
        // Other slots index beginInfoList directly, so the list needs at least five entries, since
        // slot 4 is read. With no data at all it reports 2, which hides tabs.
        BeginAllInfo beginInfo = m_GameSocket.m_beginMsg.m_beginAllInfo;
        if (beginInfo == null)
        {
            return 2;
        }
        else if (index == 5) // 冲级大礼是客户端判断的
        {
            return 0;
        }
        else if (index == 6) // 成长基金
        {
            return m_GameSocket.m_heroRoadMsg.m_infoNode.State();
        }
        return beginInfo.beginInfoList[index].sState;
    }

    /// <summary>
    /// Out-of-range positions fall back to slot 0, so ToBtnIndex(7) reads the first-charge state.
    /// </summary>
    private int ToBtnIndex(int activeID)
    {
        if (activeID < 0 || activeID > MAX_BTN_NUM-1)
        {
            return 0;
        }
        return BTN_INDEX[activeID];
    }

    /// <summary>
    /// Dispatches on tab position to the update method for that panel; position 4 only clears the
    /// activation code input. An empty server list stops here with a warning before any panel is
    /// touched.
    /// </summary>
    private void UpdateRightInfo(int index)
    {
        List<BeginInfo> beginList = m_GameSocket.m_beginMsg.m_beginAllInfo.beginInfoList;
        if (beginList.Count == 0)
        {
            Debug.LogWarning("没有开服活动信息！");
            return;
        }
        // 首充礼
        if (index == 0) 
        {
            UpdateFirstCharge();
        }
        // 累计登录
        else if (index == 1)
        {
            UpdateTotalLogin();
        }
        // 神兵天将
        else if (index == 2)
        {
            UpdateHeroRoad();
        }
        // 累计充值
        else if (index == 3)
        {
            UpdateTotalCharge();
        }
        // 激活码
        else if (index == 4)
        {
            showActivitionCodePane();
        }
        // 冲级礼
        else if (index == 5)
        {
            UpdateLevelup();
        }
        // 招式大全
        else if (index == 6)
        {
            UpdateSkill();
        }
        Debug.LogWarning("update index:" + index);
    }

    /// <summary>
    /// Uses beginInfoList[2] for the claim button and begin table key 3 for the items. It shows a
    /// period of six days from the event start: 60*60*24*6 = 518400 seconds added to nStartTime.
    /// The claim button is clickable only in state 1.
    /// </summary>
    public void UpdateSkill()
    {
        Transform rightChild = GetInfoByIndex(m_rightPanel, 6, false);
        Transform btn = rightChild.FindChild("Btn");
        BeginInfo infoNode = m_GameSocket.m_beginMsg.m_beginAllInfo.beginInfoList[2];
        if (infoNode.sState == 1)
        {
            btn.GetComponent<UISprite>().spriteName = BTN_SPRITE_REC_ON;
            btn.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = BTN_SPRITE_REC_OFF;
            btn.GetComponent<BoxCollider>().enabled = false;
        }
        Transform trans = rightChild.FindChild("ItemPanel");
        string[] items = GetRewardItemInfo(MainScript.GetDataBase.begin[3]);
        SetRewardItemPanel(trans, items, false);
        Transform infoPanel = rightChild.FindChild("InfoPanel");
        Transform labTime = infoPanel.FindChild("Label2");
        int startTime = m_GameSocket.m_beginMsg.m_beginAllInfo.nStartTime;
        int endTime = startTime + 60 * 60 * 24 * 6;
        SetActivityTimeLabel(labTime, startTime, endTime);
        updateLeftEffect();
    }

    /// <summary>
    /// Returns early if OpenBeginWindow has not yet cached the right panel. Once bBuy is 1, the buy
    /// button is greyed and disabled; no branch here re-enables it.
    /// </summary>
    public void UpdateHeroRoad()
    {
        if (m_rightPanel == null)
        {
            return;
        }
        Transform rightChild = GetInfoByIndex(m_rightPanel, 2, false);
        byte buyState = m_GameSocket.m_heroRoadMsg.m_infoNode.bBuy;
        if (buyState == 1)
        {
            Transform btn = rightChild.FindChild("Btn");
            if (btn != null)
            {
                btn.GetComponent<BoxCollider>().enabled = false;
                btn.FindChild("Label").GetComponent<UILabel>().color = Color.gray;
                btn.FindChild("Sprite").GetComponent<UISprite>().spriteName = "btn_02";
            }
        }
        // Row i of the list is matched to child HeroRoadItem i, as named by LoadHeroRoadItem, and
        // rows missing from the panel are skipped. Row states are 1 claimable, 0 not reached and 2
        // claimed.
        int bestIndex = -1;
        List<HeroRoadNode> list = m_GameSocket.m_heroRoadMsg.m_infoNode.infoList;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform btn = rightChild.FindChild("InfoPanel/HeroRoadItem" + i + "/Btn");
            if (btn == null)
            {
                continue;
            }
            HeroRoadNode node = list[i];
            if (node.bState == 1)
            {
                if (bestIndex == -1)
                {
                    bestIndex = i;
                }
                btn.FindChild("Label").GetComponent<UILabel>().text = "领取奖励";
                btn.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_YELLOW;
                btn.FindChild("Sprite").GetComponent<UISprite>().spriteName = "btn_01";
                btn.GetComponent<BoxCollider>().enabled = true;
            }
            else if (node.bState == 0)
            {
                btn.FindChild("Label").GetComponent<UILabel>().text = "未领取";
                btn.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_DARK;
                btn.FindChild("Sprite").GetComponent<UISprite>().spriteName = "btn_02";
                btn.GetComponent<BoxCollider>().enabled = false;
            }
            else if (node.bState == 2)
            {
                btn.FindChild("Label").GetComponent<UILabel>().text = "已领取";
                btn.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_DARK;
                btn.FindChild("Sprite").GetComponent<UISprite>().spriteName = "btn_02";
                btn.GetComponent<BoxCollider>().enabled = false;
            }
        }
        rightChild.FindChild("InfoPanel").GetComponent<UIDraggablePanel>().ResetPosition();
        // Scrolls so the first claimable row is near the top, at 110 units per row to match the
        // spacing in LoadHeroRoadItem: bestIndex 3 moves by 330. Row 0, or no claimable row, keeps
        // the reset position.
        if (bestIndex > 0)
        {
            rightChild.FindChild("InfoPanel").GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, bestIndex * 110, 0));
        }

        updateLeftEffect();
    }

    /// <summary>
    /// Builds the ten charge tier rows under TotalChargePanel/InfoPanel. Rows are named CostItem0
    /// to CostItem9 and placed 134 units apart, from y 398 (i = 0) down to y -808 (i = 9). Each
    /// reward button carries the tier key and the handler name Begin_RewardTotalCharge_Event. Tiers
    /// missing from the begin table keep the prefab's default contents.
    /// </summary>
    private void LoadTotalChargeItem()
    {
        if (m_beginWindow == null)
        {
            return;
        }
        Transform infoPanel = m_beginWindow.transform.FindChild("RightPanel/TotalChargePanel/InfoPanel");
        GameObject resObj = Resources.Load("Windows/BeginPanel/CostItem") as GameObject;
        for (int i = 0; i < CHARGE_NUM; ++i)
        {
            GameObject obj = Instantiate(resObj) as GameObject;
            // The layer is set on the root and its direct children only; deeper descendants keep
            // the prefab's layer.
            obj.layer = 8;
            for (int j = 0; j < obj.transform.childCount; j++)
            {
                obj.transform.GetChild(j).gameObject.layer = 8;
            }
            int index = CHARGE_ARR[i];
            obj.name = "CostItem" + i;
            obj.transform.parent = infoPanel;
            obj.transform.localPosition = new Vector3(113.2f, 134 * (CHARGE_NUM - i) - 942, -2);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.FindChild("Reward").GetComponent<UIGameButtonMessage>().index = index;
            obj.transform.FindChild("Reward").GetComponent<UIGameButtonMessage>().functionName = "Begin_RewardTotalCharge_Event";
            if (m_DataBase.begin.ContainsKey(index))
            {
                BaseBeginTemplate info = m_DataBase.begin[index];
                string[] items = GetRewardItemInfo(info);
                SetRewardItemPanel(obj.transform, items, false);
                Transform label = obj.transform.FindChild("LabelName");
                if (label != null)
                {
                    // The caption is the template name followed by its top-up amount and the
                    // diamond suffix.
                    label.GetComponent<UILabel>().text = info.m_strName + info.m_nTopup + " 钻石";
                }
            } 
        }
    }

    /// <summary>
    /// Builds one row per growth-fund level, unless the panel already has children, in which case
    /// it only refreshes them. Rows are 110 units apart, with the top one at y 110*num - 840, so
    /// with 8 levels they run from y 40 down to y -730.
    /// </summary>
    private IEnumerator LoadHeroRoadItem()
    {
        if (m_beginWindow == null)
        {
            yield break;
        }
        HeroRoadInfo info = m_GameSocket.m_heroRoadMsg.m_infoNode;
        int num = info.infoList.Count;
        int level = 0;
        int gold = 0;
        Transform infoPanel = m_beginWindow.transform.FindChild("RightPanel/HeroRoadPanel/InfoPanel");
        if (infoPanel.childCount > 0)
        {
            UpdateHeroRoad();
            yield break;
        }
        GameObject resObj = Resources.Load("Windows/BeginPanel/HeroRoadItem") as GameObject;
        for (int i = 0; i < num; ++i)
        {
            GameObject obj = Instantiate(resObj) as GameObject;
            obj.layer = 8;
            for (int j = 0; j < obj.transform.childCount; j++)
            {
                obj.transform.GetChild(j).gameObject.layer = 8;
            }
            obj.name = "HeroRoadItem" + i;
            obj.transform.parent = infoPanel;
            obj.transform.localPosition = new Vector3(113.2f, 110 * (num - i)-840, -2);
            obj.transform.localScale = new Vector3(1, 1, 1);
            // The row button's index is the level itself, which HeroRoadGetReward_Event later
            // sends as the reward key.
            obj.transform.FindChild("Btn").GetComponent<UIGameButtonMessage>().index = info.infoList[i].sLevel;
            level = info.infoList[i].sLevel;
            gold = info.infoList[i].nGold;
            UILabel label = obj.transform.FindChild("InfoPanel/Label").GetComponent<UILabel>();
            label.text = level + "级成长基金";
            label = obj.transform.FindChild("ItemPanel/Label").GetComponent<UILabel>();
            label.text = gold.ToString();
            label = obj.transform.FindChild("LabelDetail").GetComponent<UILabel>();
            label.text = "达到[ffe600]" + level + "[-]即可领取[ffe600]" + gold + "钻石[-]";
        }
        yield break;
    }

    /// <summary>
    /// Restyles the ten tier buttons from the highest claimed key (sChargeIndex) and the current
    /// tier (beginInfoList[3]); when that tier is already claimed, its sID replaces the claimed
    /// key. Example: sChargeIndex 6 and sID 9 in state 1 give keys 4 to 6 claimed, 7 and 8 greyed,
    /// 9 clickable, and 10, 27, 28 and 29 not yet reached.
    /// </summary>
    public void UpdateTotalCharge()
    {
        int index = m_GameSocket.m_beginMsg.m_beginAllInfo.sChargeIndex;
        BeginInfo infoNode = m_GameSocket.m_beginMsg.m_beginAllInfo.beginInfoList[3];
        if (infoNode.sState == 2)
        {
            index = infoNode.sID;
        }
        UpdateChargeGoldLabel();
        Debug.LogError("infoID:" + infoNode.sID);
        Transform parentTrans = m_beginWindow.transform.FindChild("RightPanel/TotalChargePanel/InfoPanel");
        for (int i = 0; i < CHARGE_NUM; ++i)
        {
            Transform trans = parentTrans.FindChild("CostItem" + i + "/Reward");
            int itemIndex = CHARGE_ARR[i];
            if (itemIndex <= index || (itemIndex == infoNode.sID && infoNode.sState == 2)) // state=2 已领取
            {
                trans.GetComponent<BoxCollider>().enabled = false;
                trans.FindChild("Bg").GetComponent<UISprite>().spriteName = "btn_02";
                trans.FindChild("Label").GetComponent<UILabel>().text = "已领取";
                trans.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_DARK;
            }
            else if (itemIndex > index && itemIndex < infoNode.sID)
            {
                trans.GetComponent<BoxCollider>().enabled = false;
                trans.FindChild("Bg").GetComponent<UISprite>().spriteName = "btn_02";
                trans.FindChild("Label").GetComponent<UILabel>().text = "一键领取";
                trans.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_DARK;
            }
            else if (itemIndex == infoNode.sID && infoNode.sState == 1) // state=0 未初始化；state=1 可领取
            {
                trans.GetComponent<BoxCollider>().enabled = true;
                trans.FindChild("Bg").GetComponent<UISprite>().spriteName = "btn_01";
                trans.FindChild("Label").GetComponent<UILabel>().text = "一键领取";
                trans.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_YELLOW;
            }
            else
            {
                trans.GetComponent<BoxCollider>().enabled = false;
                trans.FindChild("Bg").GetComponent<UISprite>().spriteName = "btn_02";
                trans.FindChild("Label").GetComponent<UILabel>().text = "未领取";
                trans.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_DARK;
            }
        }
        // The charge tab's pulse is stopped and its scales restored first; updateLeftEffect then
        // re-enables the pulse if the tab's state is still 1.
        Transform leftChild = m_beginWindow.transform.FindChild("LeftPanel/3TotalChargeBtn/Panel");
        if (leftChild != null && leftChild.gameObject.activeSelf)
        {
            leftChild.GetComponent<TweenScale>().enabled = false;
            leftChild.FindChild("Image").localScale = new Vector3(70, 70, 1);
            leftChild.FindChild("Label").localScale = new Vector3(26, 26, 1);
        }
        updateLeftEffect();
    }

    /// <summary>
    /// Shows progress toward the next tier. The total starts as the top tier's top-up and is
    /// lowered to the first tier, in CHARGE_ARR order, whose top-up exceeds the player's total
    /// charge. Example with tiers of 100 and 500: 150 charged gives slider 0.3 and label 150/500.
    /// Once every tier is passed, the total stays at the top tier's amount.
    /// </summary>
    public void UpdateChargeGoldLabel()
    {
        if (m_beginWindow == null)
        {
            return;
        }
        int total =m_DataBase.begin[CHARGE_ARR[CHARGE_NUM-1]].m_nTopup;
        int curGold = m_GameSocket.m_beginMsg.m_beginAllInfo.nTotalCharge;
        for (int i = 0; i < CHARGE_NUM; ++i)
        {
            int itemIndex = CHARGE_ARR[i];
            if (m_DataBase.begin.ContainsKey(itemIndex))
            {
                BaseBeginTemplate info = m_DataBase.begin[itemIndex];
                if (curGold < info.m_nTopup)
                {
                    total = info.m_nTopup;
                    break;
                }
            }
        }
        Transform perentTrans = m_beginWindow.transform.FindChild("RightPanel/TotalChargePanel");
        if (perentTrans != null)
        {
            Transform slider = perentTrans.FindChild("GoldInfo");
            if (slider != null)
            {
                slider.GetComponent<UISlider>().sliderValue = (float)curGold / (float)total;
            }
            Transform label = perentTrans.FindChild("LabelGold");
            if (label != null)
            {
                label.GetComponent<UILabel>().text = curGold + "/" + total;
            }
        }
    }

    /// <summary>
    /// Splits num into decimal digits, least significant first, with -1 in unused slots: 1234 gives
    /// {4,3,2,1,-1}. The do-while runs at least once, so 0 gives {0,-1,-1,-1,-1}. From six digits
    /// on, the highest digits are dropped, so 123456 gives {6,5,4,3,2}.
    /// </summary>
    private int[] GetNumArr(int num)
    {
        int[] arr = new int[MAX_GOLD_NUM] { -1, -1, -1, -1, -1 };
        int newValue = num;
        int index = 0;
        do
        {
            arr[index] = newValue % CHARGE_NUM;
            newValue = newValue / CHARGE_NUM;
            ++index;
        } while (newValue != 0 && index < MAX_GOLD_NUM);
        return arr;
    }

    /// <summary>
    /// Day i uses begin table key i + 10 and children named with i (InfoPanel i, SpClickReward i,
    /// SpRewarded i). Days before the current day (sID) show as claimed, the current day follows
    /// its state, and later days are locked. Example: sID 13 in state 1 gives days 1 and 2 claimed,
    /// day 3 clickable and days 4 to 7 locked. Days without a table key are left untouched.
    /// </summary>
    public void UpdateTotalLogin()
    {
        BeginInfo infoNode = m_GameSocket.m_beginMsg.m_beginAllInfo.beginInfoList[4];
        Transform rightChild = GetInfoByIndex(m_rightPanel, 1, false);
        for (int i = 1; i <= MAX_LOGIN_NUM; ++i)
        {
            int nKey = i + LOGIN_START_ID - 1;
            if (!MainScript.GetDataBase.begin.ContainsKey(nKey))
            {
                continue;
            }

            Transform itemTrans = rightChild.FindChild("ItemInfoPanel" + i);
            Transform infoPanel = rightChild.FindChild("InfoPanel" + i);
            string[] items = GetRewardItemInfo(MainScript.GetDataBase.begin[nKey]);
            SetRewardItemPanel(infoPanel, items, false);
            if (nKey < infoNode.sID) // 已全部领取
            {
                rightChild.FindChild("SpClickReward" + i).gameObject.SetActive(false);
                rightChild.FindChild("SpRewarded" + i).gameObject.SetActive(true);
                Transform sButton = infoPanel.FindChild("Bg");
                sButton.GetComponent<UISprite>().spriteName = BTN_SPRITE_LIST_OFF;
                sButton.GetComponent<BoxCollider>().enabled = false;
            }
            else if (nKey == infoNode.sID)
            {
                if (infoNode.sState == 1) // 可领取
                {
                    rightChild.FindChild("SpClickReward" + i).gameObject.SetActive(true);
                    rightChild.FindChild("SpRewarded" + i).gameObject.SetActive(false);
                    Transform sButton = infoPanel.FindChild("Bg");
                    sButton.GetComponent<UISprite>().spriteName = BTN_SPRITE_LIST_ON;
                    sButton.GetComponent<BoxCollider>().enabled = true;
                    sButton.GetComponent<BoxCollider>().center = new Vector3(0, 0, -1);
                }
                else // 不可领取或已领取
                {
                    rightChild.FindChild("SpClickReward" + i).gameObject.SetActive(false);
                    // Only state 2 shows the claimed mark on the current day; state 0 shows
                    // neither mark.
                    bool bShowIcon = (infoNode.sState == 2) ? true : false; // state=2 已领取
                    rightChild.FindChild("SpRewarded" + i).gameObject.SetActive(bShowIcon);
                    Transform sButton = infoPanel.FindChild("Bg");
                    sButton.GetComponent<UISprite>().spriteName = BTN_SPRITE_LIST_OFF;
                    sButton.GetComponent<BoxCollider>().enabled = false;
                }
            }
            else if (nKey > infoNode.sID)
            {
                rightChild.FindChild("SpClickReward" + i).gameObject.SetActive(false);
                rightChild.FindChild("SpRewarded" + i).gameObject.SetActive(false);
                Transform sButton = infoPanel.FindChild("Bg");
                sButton.GetComponent<UISprite>().spriteName = BTN_SPRITE_LIST_OFF;
                sButton.GetComponent<BoxCollider>().enabled = false;
            }
        }
        updateLeftEffect();
    }

    /// <summary>
    /// Reacts to the activation code result. Codes 0 and 5 (granted to the bag or the mail) and 1
    /// (wrong code) clear the input, while codes 2 to 4 keep it. Other codes show no message, but
    /// every path greys the OK button for two seconds.
    /// </summary>
    public void exchageActivitionResult()
    {
        byte resCode = m_GameSocket.m_beginMsg.m_activationCode.resultCode;
        if (resCode == 0)
        {
            // 奖励已经发到背包
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("礼包已发放，请客官查看背包", new Vector3(0, 0, -1));

            UILabel labelObj=null;
            GameObject obj = GameObject.Find("ActivationCodePanelLabel");
            if (obj != null)
            {
                labelObj = obj.GetComponent<UILabel>();
                if (labelObj != null)
                {
                    labelObj.text = string.Empty;
                }
            }
        }
        else if (resCode == 1)
        {
            // 激活码错误
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("激活码错误，请重新输入", new Vector3(0, 0, -1));

            UILabel labelObj = null;
            GameObject obj = GameObject.Find("ActivationCodePanelLabel");
            if (obj != null)
            {
                labelObj = obj.GetComponent<UILabel>();
                if (labelObj != null)
                {
                    labelObj.text = string.Empty;
                }
            }
        }
        else if (resCode == 2)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("客官，您已经试过一次啦，不要太贪心哦", new Vector3(0, 0, -1));
        }
        else if (resCode == 3)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("客官，礼包已经到手啦，不要太贪心哦", new Vector3(0, 0, -1));
        }
        else if (resCode == 4)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("该激活码已被使用", new Vector3(0, 0, -1));
        }
        else if (resCode == 5)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("礼包已发放，请客官查看邮件", new Vector3(0, 0, -1));

            UILabel labelObj = null;
            GameObject obj = GameObject.Find("ActivationCodePanelLabel");
            if (obj != null)
            {
                labelObj = obj.GetComponent<UILabel>();
                if (labelObj != null)
                {
                    labelObj.text = string.Empty;
                }
            }
        }
        enabledNoCode();
    }
    /// <summary>
    /// Only the OK button's sprite changes; its collider is untouched. Invoke calls abledCanCode by
    /// name two seconds later to restore the normal sprite.
    /// </summary>
    void enabledNoCode() {

        GameObject obj = GameObject.Find("ActivationCodePanelOkButton");
        if (obj != null)
        {
            obj.transform.FindChild("Sprite (dice_Bg)").GetComponent<UISprite>().spriteName = "btn_02";
        }
        this.Invoke("abledCanCode", 2);
    }
    /// <summary>
    /// Restores the OK button's normal sprite if the button can still be found by name.
    /// </summary>
    void abledCanCode() {
        GameObject obj = GameObject.Find("ActivationCodePanelOkButton");
        if (obj != null)
        {
            obj.transform.FindChild("Sprite (dice_Bg)").GetComponent<UISprite>().spriteName = "btn_01";
        }
    }
    /// <summary>
    /// The input label is found by scene-wide name. GameObject.Find only returns active objects, so
    /// nothing happens while the label is inactive.
    /// </summary>
    void showActivitionCodePane()
    {
        UILabel labelObj = null;
        GameObject obj = GameObject.Find("ActivationCodePanelLabel");
        if (obj != null)
        {
            labelObj = obj.GetComponent<UILabel>();
            if (labelObj != null)
            {
                labelObj.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Sends the typed code as a string in a GS_BEGIN request; an empty label shows a prompt and
    /// sends nothing. The length passed to BeginWrite is the code's UTF-8 byte count plus 14, and
    /// the same byte count is handed to WriteString.
    /// </summary>
    void ActivationCode_Ok_Event(int index)
    {
        UILabel labelObj = null;
        GameObject obj = GameObject.Find("ActivationCodePanelLabel");
        if (obj != null)
        {
            labelObj = obj.GetComponent<UILabel>();
        }
        if (labelObj != null)
        {
            string strText = labelObj.text;

            if (string.IsNullOrEmpty(strText))
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("请您输入激活码", new Vector3(0, 0, -1));
                return;
            }

            short byteCount = (short)System.Text.Encoding.UTF8.GetByteCount(strText);
            m_GameSocket.m_SendCache.BeginWrite((short)(byteCount + 14), (int)PROTOCOL_TYPE.GS_BEGIN, (int)BEGIN_PROTOCOL.CB_EXCHAGE_ACTIVATION_CODE);
            m_GameSocket.m_SendCache.WriteString(strText, byteCount);
            m_GameSocket.m_SendCache.EndWrite();
            m_GameSocket.Send();
        }
    }

    /// <summary>
    /// Follows the same pattern as UpdateSkill, using beginInfoList[1] for the button (clickable
    /// only in state 1), begin table key 2 for the items, and the same six-day period.
    /// </summary>
    public void UpdateLevelup()
    {
        Transform parent = GetInfoByIndex(m_rightPanel, 5, false);
        Transform btn = parent.FindChild("Btn");
        BeginInfo info = m_GameSocket.m_beginMsg.m_beginAllInfo.beginInfoList[1];
        if (info.sState == 1) // 领取奖励
        {
            btn.GetComponent<UISprite>().spriteName = BTN_SPRITE_REC_ON;
            btn.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = BTN_SPRITE_REC_OFF;
            btn.GetComponent<BoxCollider>().enabled = false;
        }
        Transform infoPanel = parent.FindChild("InfoPanel");
        Transform labTime = infoPanel.FindChild("Label2");
        int startTime = m_GameSocket.m_beginMsg.m_beginAllInfo.nStartTime;
        int endTime = startTime + 60 * 60 * 24 * 6;
        SetActivityTimeLabel(labTime, startTime, endTime);
        string[] items = GetRewardItemInfo(MainScript.GetDataBase.begin[2]);
        Transform trans = parent.FindChild("ItemPanel");
        SetRewardItemPanel(trans, items,false);
        updateLeftEffect();
    }

    /// <summary>
    /// Chooses between the charge button (state 0) and the claim button (clickable in state 1,
    /// greyed in state 2); other state values leave both as they were. Items come from begin table
    /// key 1, and these are the only reward slots drawn with the highlight effect.
    /// </summary>
    public void UpdateFirstCharge()
    {
        Transform parent = GetInfoByIndex(m_rightPanel, 0, false);
        Transform firstChargeBtn = parent.FindChild("BtnCharge");
        Transform rewardBtn = parent.FindChild("BtnReward");
        BeginInfo info = m_GameSocket.m_beginMsg.m_beginAllInfo.beginInfoList[0];
        if (info.sState == 0) // 显示首冲
        {
            firstChargeBtn.gameObject.SetActive(true);
            rewardBtn.gameObject.SetActive(false);
        }
        else if (info.sState == 1) // 领取奖励
        {
            firstChargeBtn.gameObject.SetActive(false);
            rewardBtn.gameObject.SetActive(true);
            rewardBtn.GetComponent<UISprite>().spriteName = BTN_SPRITE_REC_ON;
            rewardBtn.GetComponent<BoxCollider>().enabled = true;
        }
        else if (info.sState == 2) // 已领取奖励
        {
            firstChargeBtn.gameObject.SetActive(false);
            rewardBtn.gameObject.SetActive(true);
            rewardBtn.GetComponent<UISprite>().spriteName = BTN_SPRITE_REC_OFF;
            rewardBtn.GetComponent<BoxCollider>().enabled = false;
        }
        string[] items = GetRewardItemInfo(MainScript.GetDataBase.begin[1]);
        Transform trans = parent.FindChild("ItemPanel");
        SetRewardItemPanel(trans, items,true);
        updateLeftEffect();
    }

    /// <summary>
    /// 设置活动时间9
    /// </summary>
    /// <param name="transTime">时间标签</param>
    private void SetActivityTimeLabel(Transform transTime, int startTime, int endTime)
    {
        // Writes start~end in yyyy.MM.dd HH:mm form from two Unix timestamps converted by
        // ConversionState.FROM_UNIXTIME. A null label only logs a warning.
        if (transTime == null)
        {
            Debug.LogWarning("活动时间label为空!");
            return;
        }
        UILabel label = transTime.GetComponent<UILabel>();
        string text = string.Empty;
        // 开始时间
        DateTime dTime = ConversionState.FROM_UNIXTIME(startTime);
        text += dTime.ToString("yyyy.MM.dd HH:mm");
        // 结束时间
        text += "~";
        dTime = ConversionState.FROM_UNIXTIME(endTime);
        text += dTime.ToString("yyyy.MM.dd HH:mm");
        label.text = text;
    }

    /// <summary>
    /// 设置奖励物品信息
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="strItem">物品信息数组[物品id，数量]</param>
    private void SetRewardItemPanel(Transform parent, string[] strItem, bool bShowEffect)
    {
        // Fills slots Item1 to Item6 from strItem[0] to strItem[5], so the array needs at least
        // six entries. Each entry is parsed into [amount or ID, code], and an empty entry or a
        // leading 0 hides the slot. Codes -1, -2, -3 and -8 draw fixed icons; any other code means
        // the first number is an item ID and the second its quantity.
        for (int i = 1; i <= MAX_ITEM_NUM; ++i)
        {
            Transform item = parent.FindChild("Item" + i);
            if (item == null)
            {
                continue;
            }
            if (strItem[i-1].Length == 0)
            {
                item.gameObject.SetActive(false);
            }
            else
            {
                int[] nInfo = ConversionState.StringToConIntGround(strItem[i-1]);
                if (nInfo.Length == 0 || (nInfo.Length > 0 && nInfo[0] == 0))
                {
                    item.gameObject.SetActive(false);
                }
                else
                {
                    string sIcon = string.Empty;
                    if (nInfo[1] == -1) // 水晶
                    {
                        item.GetComponentInChildren<UISprite>().spriteName = "icn_gold";
                        item.GetComponentInChildren<UILabel>().text = nInfo[0].ToString();
                        if (item.GetComponent<UIGameButtonMessage>() != null)
                        {
                            // Index 0 makes ItemShow ignore a click on currency icons.
                            item.GetComponent<UIGameButtonMessage>().index = 0;
                        }
                    }
                    else if (nInfo[1] == -2) // 银两
                    {
                        item.GetComponentInChildren<UISprite>().spriteName = "icon_mon";
                        // Silver and experience are shown in units of ten thousand with integer
                        // division, so 50000 shows 5W and 5000 shows 0W.
                        item.GetComponentInChildren<UILabel>().text = (nInfo[0] / 10000) + "W";
                        if (item.GetComponent<UIGameButtonMessage>() != null)
                        {
                            item.GetComponent<UIGameButtonMessage>().index = 0;
                        }
                    }
                    else if (nInfo[1] == -3) // 经验
                    {
                        item.GetComponentInChildren<UISprite>().spriteName = "icon_exp";
                        item.GetComponentInChildren<UILabel>().text = (nInfo[0] / 10000) + "W";
                        if (item.GetComponent<UIGameButtonMessage>() != null)
                        {
                            item.GetComponent<UIGameButtonMessage>().index = 0;
                        }
                    }
                    else if (nInfo[1] == -8) // 伙伴
                    {
                        string resName = (nInfo[0] == 1070005) ? "icn_partner_01" : "icn_partner_02";
                        item.GetComponentInChildren<UISprite>().spriteName = resName;
                        item.GetComponentInChildren<UILabel>().text = string.Empty;
                        if (item.GetComponent<UIGameButtonMessage>() != null)
                        {
                            // Partner slots get index -2 or -1, which ItemShow turns into the two
                            // built-in partner tips; the icon choice uses the same ID test.
                            item.GetComponent<UIGameButtonMessage>().index = (nInfo[0] == 1070005) ? (-2) : (-1);
                        }
                    }
                    else
                    {
                        // An ID absent from the item table leaves the sprite name empty and the
                        // button index unchanged from the prefab.
                        if (MainScript.GetDataBase.item.ContainsKey(nInfo[0]))
                        {
                            sIcon = MainScript.GetDataBase.item[nInfo[0]].m_strIcon;
                            if (item.GetComponent<UIGameButtonMessage>() != null)
                            {
                                item.GetComponent<UIGameButtonMessage>().index = nInfo[0];
                            }
                        }
                        item.GetComponentInChildren<UISprite>().spriteName = sIcon;
                        // A quantity of 1 is drawn without a number.
                        string qty = (nInfo[1] == 1) ? string.Empty : nInfo[1].ToString();
                        item.GetComponentInChildren<UILabel>().text = qty;
                    }
                    // ShowEffect skips items that already carry the effect, so repeated refreshes
                    // do not stack it.
                    if (bShowEffect)
                    {
                        ShowEffect(item);
                    }
                }
            }       
        }
    }

    /// <summary>
    /// Packs a begin template's rewards into six slots in a fixed order: gold, silver, experience,
    /// item strings 1 to 5, then partner. Amounts become "[amount，code]" with a full-width comma
    /// and the codes -1, -2, -3 and -8 that SetRewardItemPanel recognises; item strings are copied
    /// as they are, and unused slots stay empty. Templates must yield at most six entries, since
    /// the array has six slots and a seventh write throws IndexOutOfRangeException.
    /// </summary>
    private string[] GetRewardItemInfo(BaseBeginTemplate tpBegin)
    {
        string[] itemArr = new string[NULL_ITEM_LEN] {string.Empty, string.Empty,string.Empty, string.Empty, 
            string.Empty, string.Empty };
        int index = 0;
        if (tpBegin.m_nGold != 0)
        {
            itemArr[index++] = "[" + tpBegin.m_nGold.ToString() + "，-1]";
        }
        if (tpBegin.m_nSilver != 0)
        {
            itemArr[index++] = "[" + tpBegin.m_nSilver.ToString() + "，-2]";
        }
        if (tpBegin.m_nExp != 0)
        {
            itemArr[index++] = "[" + tpBegin.m_nExp.ToString() + "，-3]";
        }
        if (tpBegin.m_strItem1.Length > NULL_ITEM_LEN)
        {
            itemArr[index++] = tpBegin.m_strItem1;
        }
        if (tpBegin.m_strItem2.Length > NULL_ITEM_LEN)
        {
            itemArr[index++] = tpBegin.m_strItem2;
        }
        if (tpBegin.m_strItem3.Length > NULL_ITEM_LEN)
        {
            itemArr[index++] = tpBegin.m_strItem3;
        }
        if (tpBegin.m_strItem4.Length > NULL_ITEM_LEN)
        {
            itemArr[index++] = tpBegin.m_strItem4;
        }
        if (tpBegin.m_strItem5.Length > NULL_ITEM_LEN)
        {
            itemArr[index++] = tpBegin.m_strItem5;
        }
        if (tpBegin.m_nPartnerID != 0)
        {
            itemArr[index++] = "[" + tpBegin.m_nPartnerID.ToString() + "，-8]";
        }
        return itemArr;
    }

    /// <summary>
    /// Uses the same slot format for an activity reward: up to six currency amounts with codes -1
    /// to -6, then items as "[ID，count]". The six currency writes can fill but never overrun the
    /// array, and items beyond the sixth slot or null items are skipped.
    /// </summary>
    private string[] GetRewardItemInfo(ActiveReward reward)
    {
        string[] itemArr = new string[NULL_ITEM_LEN] {string.Empty, string.Empty,string.Empty, string.Empty, 
            string.Empty, string.Empty };
        int index = 0;
        if (reward.nGold != 0)
        {
            itemArr[index++] = "[" + reward.nGold + "，-1]";
        }
        if (reward.nSilver != 0)
        {
            itemArr[index++] = "[" + reward.nSilver + "，-2]";
        }
        if (reward.nXiuwei != 0)
        {
            itemArr[index++] = "[" + reward.nXiuwei + "，-3]";
        }
        if (reward.nLilian != 0)
        {
            itemArr[index++] = "[" + reward.nLilian + "，-4]";
        }
        if (reward.sBW != 0)
        {
            itemArr[index++] = "[" + reward.sBW + "，-5]";
        }
        if (reward.sJH != 0)
        {
            itemArr[index++] = "[" + reward.sJH + "，-6]";
        }
        for (int i=0; i<reward.items.Count; ++i)
        {
            ActiveItem item = reward.items[i];
            if (index < NULL_ITEM_LEN && item != null)
            {
                itemArr[index++] = "[" + item.nID + "，" + item.sNum + "]";
            }
        }
        return itemArr;
    }

    /// <summary>
    /// Returns null when the parent is null or the index is outside 0 to childCount-1. Left lookups
    /// take the first child whose name contains the index digits; right lookups take the child
    /// named from ITEM_NAME, so index 3 gives TotalChargePanel.
    /// </summary>
    private Transform GetInfoByIndex(Transform parent, int index, bool bLeft)
    {
        Transform child = null;
        if (parent == null || index < 0 || index >= parent.childCount)
        {
            return child;
        }
        if (bLeft)
        {
            int count = parent.childCount;
            for (int i = 0; i < count; ++i)
            {
                child = parent.GetChild(i);
                if (child.name.Contains(index.ToString()))
                {
                    return child;
                }
            }
        }
        else
        {
            child = parent.FindChild(ITEM_NAME[index] + "Panel");
        }
        return child;
    }

    #endregion Get folk

    #region 事件处理函数

    /// <summary>
    /// Destroys the begin window and frees unused assets, and Update clears m_isBeginOpen on the
    /// next frame. The sound plays even when no window was open.
    /// </summary>
    public void Begin_CloseWnd_Event(int index)
    {
        if (m_beginWindow)
        {
            DestroyObject(m_beginWindow);
            m_beginWindow = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1.0f);
    }

    /// <summary>
    /// Switches the right side to the panel for a tab. Nothing happens when that panel is already
    /// shown, so clicking the current tab does not refresh it. The old panel is moved to x 3000
    /// rather than deactivated.
    /// </summary>
    public void Begin_LeftBtn_Event(int index)
    {
        Transform child = GetInfoByIndex(m_rightPanel, index, false);
        if (m_preRightInfo != child)
        {
            UpdateLeftInfo(index);
            UpdateRightInfo(index);
            m_preLeftInfo = GetInfoByIndex(m_leftPanel, index, true);
            if (m_preRightInfo != null)
            {
                m_preRightInfo.localPosition = new Vector3(3000, 0, child.localPosition.z);
            }
            child.localPosition = new Vector3(0, 0, child.localPosition.z);
            m_preRightInfo = child;
        }
    }

    /// <summary>
    /// The tab index is ignored; the payment chooser on the anchor is opened.
    /// </summary>
    public void Begin_Charge_Event(int index)
    {
        MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
    }

    /// <summary>
    /// Claim requests carry no body, and the display changes only when the server reply arrives
    /// through ReceiveData. The button index is only logged.
    /// </summary>
    public void Begin_RewardFirstCharge_Event(int index)
    {
        Debug.Log("首充奖励index:" + index);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)PROTOCOL_TYPE.GS_BEGIN, 
            (int)BEGIN_PROTOCOL.CB_GET_TOTAL_CHARGE_FIRST);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void Begin_RewardLevelup_Event(int index)
    {
        Debug.Log("冲级奖励index:" + index);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)PROTOCOL_TYPE.GS_BEGIN,
           (int)BEGIN_PROTOCOL.CB_GET_LEVEL_UP);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void Begin_RewardSkill_Event(int index)
    {
        Debug.Log("招式收集index:" + index);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)PROTOCOL_TYPE.GS_BEGIN,
            (int)BEGIN_PROTOCOL.CB_GET_COLLECT_TILE);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// The tier key on the pressed button is only logged; the request itself names no tier.
    /// </summary>
    public void Begin_RewardTotalCharge_Event(int index)
    {
        Debug.Log("累计充值index:" + index);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)PROTOCOL_TYPE.GS_BEGIN,
            (int)BEGIN_PROTOCOL.CB_GET_TOTAL_CHARGE);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    public void Begin_RewardLogin_Event(int index)
    {
        Debug.Log("累计登录index:" + index);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)PROTOCOL_TYPE.GS_BEGIN,
            (int)BEGIN_PROTOCOL.CB_GET_TOTAL_LOGIN);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 点击成长基金购买按钮
    /// </summary>
    public void HeroRoadBuy_Event(int index)
    {
        // Until the user opts out, a confirmation dialog is shown with ComfirmHeroRoadBuy_Event
        // passed by name as its callback; after that, the purchase is sent straight away.
        if (showBuyHeroRoadTip)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("购买需要1000钻石，是否购买？", "ComfirmHeroRoadBuy_Event", true);
        }
        else
        {
            ComfirmHeroRoadBuy_Event();
        }
    }
    /// <summary>
    /// Reads the dialog's shared checkbox flag and stops future confirmations when it is set, sends
    /// the purchase, then clears the flag so the next dialog starts unticked.
    /// </summary>
    private void ComfirmHeroRoadBuy_Event()
    {
        if (UIGamePromptHandle.m_ChooseTipWindow_checked)
        {
            showBuyHeroRoadTip = false;
        }
        MainScript.GetAnchor.GetComponent<HeroRoadHandle>().SendHeroRoadBuy();
        UIGamePromptHandle.m_ChooseTipWindow_checked = false;
    }

    /// <summary>
    /// 点击成长基金领取按钮
    /// </summary>
    public void HeroRoadGetReward_Event(int index)
    {
        // index is the level stored on the row button by LoadHeroRoadItem, narrowed to short.
        Debug.Log("reward index:" + index);
        MainScript.GetAnchor.GetComponent<HeroRoadHandle>().SendHeroRoadGetReward((short)index);
    }

    /// <summary>
    /// The first call loads the window under the anchor and registers it as the open UI. Both paths
    /// then request the data, whose reply reaches OpenBeginWindow through ReceiveData.
    /// </summary>
    public void SendGetBeginInfo()
    {
        if (m_beginWindow == null)
        {
            m_beginWindow = LoadResources.GetResourceObject("Windows/BeginPanel/BeginPanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_beginWindow);
            questBeginInfo();
        }
        else
        {
            Debug.Log("发送获取开服活动信息state:");
            questBeginInfo();
        }
    }

    /// <summary>
    /// Sends the empty GS_BEGIN info request that SendGetBeginInfo relies on.
    /// </summary>
    public void questBeginInfo() {
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)PROTOCOL_TYPE.GS_BEGIN, (int)BEGIN_PROTOCOL.CB_GET_BEGIN_INFO);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Adds the item highlight effect under parent once. Unity names instantiated copies with a
    /// (Clone) suffix, which still contains the resource name, so the check above finds an earlier
    /// copy. Only the effect's direct children get layer 8.
    /// </summary>
    public void ShowEffect(Transform parent)
    {
        string resName = "effect_40063";
        int layer = 8;
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            if (child && child.name.Contains(resName))
            {
                return;
            }
        }
        GameObject resObj = Resources.Load("Effects/suyg/" + resName) as GameObject;
        if (resObj != null)
        {
            GameObject obj = Instantiate(resObj) as GameObject;
            for (int j = 0; j < obj.transform.childCount; j++)
            {
                obj.transform.GetChild(j).gameObject.layer = layer;
            }
            obj.transform.parent = parent;
            obj.transform.localPosition = new Vector3(0, 0, -2);
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Shows a tip for a reward icon. Index 0 (currency) shows nothing, and -1 and -2 show fixed
    /// partner descriptions with three and two stars lit. Any other value is looked up in the item
    /// table for name, icon, use level, two tip lines and sale price, where a price of 0 shows a
    /// not-for-sale line. Colours use bracketed hex tags closed by [-].
    /// </summary>
    public void ItemShow(int id)
    {
        Debug.Log("道具id为  ： " + id);
        if (id == 0) 
        {
            return;
        }
        if (id == -1)
        {
            string name = "[fb95ff]东方教主";
            string icon = "icn_partner_02";
            string tips = "[-]伙伴星级：\n[-]伙伴技能：[ffe600]伤害+晕眩\n[-]伙伴介绍：[ffe600]日月神教教主，武功盖世！";
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowTipWindow(name, icon, tips);
            GameObject wnd = MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().m_TipWindow;
            wnd.transform.FindChild("Stars/star1").gameObject.SetActive(true);
            wnd.transform.FindChild("Stars/star2").gameObject.SetActive(true);
            wnd.transform.FindChild("Stars/star3").gameObject.SetActive(true);
        }
        else if (id == -2)
        {
            string name = "[00dfff]周芷偌";
            string icon = "icn_partner_01";
            string tips = "[-]伙伴星级：\n[-]伙伴技能：[ffe600]伤害+吸血\n[-]伙伴介绍：[ffe600]本性善良，冰雪聪明！";
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowTipWindow(name, icon, tips);
            GameObject wnd = MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().m_TipWindow;
            wnd.transform.FindChild("Stars/star1").gameObject.SetActive(true);
            wnd.transform.FindChild("Stars/star2").gameObject.SetActive(true);
            wnd.transform.FindChild("Stars/star3").gameObject.SetActive(false);
        }
        else
        {
            string name = m_DataBase.item[id].m_strName;
            string icon = m_DataBase.item[id].m_strIcon;
            int Salep = m_DataBase.item[id].m_nSalep;
            string color = string.Empty;
            if (Salep == 0)
            {
                color = "[ff3232]不可出售";
            }
            else
            {
                color = "[-]出售价格：[ffe600]" + Salep;
            }
            string tips = "[-]使用等级：[ffe600]" + m_DataBase.item[id].m_nUseLv + "\n[-]道具效果：[-]" + m_DataBase.item[id].m_strTips1 + "\n[-]道具获得：[-]" + m_DataBase.item[id].m_strTips2 + "\n" + color;
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowTipWindow(name, icon, tips);
            GameObject wnd = MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().m_TipWindow;
            wnd.transform.FindChild("Stars/star1").gameObject.SetActive(false);
            wnd.transform.FindChild("Stars/star2").gameObject.SetActive(false);
            wnd.transform.FindChild("Stars/star3").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the activity window on first use and marks it open. Every call requests all activity
    /// data, whose reply is handled by UpdateActiveInfo.
    /// </summary>
    public void OpenActivePanel()
    {
        if (m_activeWindow == null)
        {
            m_activeWindow = LoadResources.GetResourceObject("Windows/BeginPanel/ActivePanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_activeWindow);
            m_isActiveOpen = true;
            SendGetAllActiveInfo();
        }
        else
        {
            SendGetAllActiveInfo();
        }
    }

    /// <summary>
    /// Builds the activity window from the server list. For each of the first bNum activities it
    /// clones the template LeftPanel/Btn into a tab named Btn + sStyle, and clones
    /// RightPanel/Panel(sStyle / 10) into PanelStyle + sStyle. Example: style 42 clones Panel4 and
    /// is filled as a reward list. Tabs are placed 123 units apart from y 218, and at the end the
    /// first activity is selected.
    /// </summary>
    public void UpdateActiveInfo()
    {
        if (m_activeWindow == null)
        {
            return;
        }
        ActiveAllInfo activeInfo = m_GameSocket.m_FestivalMessage.m_activeAllInfo;
        int infoNum = activeInfo.bNum;
        Transform parentPanel = m_activeWindow.transform.FindChild("RightPanel");
        Transform btnPanel = m_activeWindow.transform.FindChild("LeftPanel");
        int curLine = 0;
        for (int i = 0; i < infoNum; ++i)
        {
            ActiveInfo info = activeInfo.infoList[i];
            int resIndex = info.sStyle / CHARGE_NUM; // 每10个一个模版
            Transform orginPanel = parentPanel.FindChild("Panel" + resIndex);
            Transform orginBtn = btnPanel.FindChild("Btn");
            // A style without a template is skipped entirely, so it gets neither a tab nor a panel
            // and does not advance the tab row.
            if (orginPanel == null || orginBtn == null)
            {
                Debug.LogError("orginPanel is null:" + info.sStyle);
                continue;
            }
            GameObject btnObj = Instantiate(orginBtn.gameObject) as GameObject;
            if (btnObj != null)
            {
                //活动Btn：按钮名称
                btnObj.transform.FindChild("Panel/Label").GetComponent<UILabel>().text = info.strName;
                btnObj.transform.FindChild("Panel").GetComponent<TweenScale>().enabled = false;
                btnObj.GetComponent<UIGameButtonMessage>().index = info.sStyle;
                btnObj.transform.parent = btnPanel;
                btnObj.name = "Btn" + info.sStyle;

                btnObj.transform.localScale = Vector3.one;
                btnObj.transform.localPosition = new Vector3(-380, 218 - curLine * 123, -5);
            }
            ++curLine;
            Debug.Log("i:" + curLine + " style:" + info.sStyle);
            GameObject obj = Instantiate(orginPanel.gameObject) as GameObject;
            obj.transform.parent = parentPanel ;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(0, 0, -10);
            obj.name = PANEL_STYLE + info.sStyle;
            int type = info.sStyle / CHARGE_NUM;
            if (type == 1) // 纯文字
            {
                string strInfo = info.strInfo;
                obj.transform.FindChild("Label").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(strInfo);
            }
            else if (type == 2) // 纯图片
            {
                string strInfo = info.strInfo;
                obj.transform.FindChild("Label").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(strInfo);
                UITexture tex = obj.transform.FindChild("Texture").GetComponent<UITexture>();
                // Style groups 2 and 3 load their texture from Resources under UI/begin, named by
                // the style number. When it is missing, the panel has already been cloned and is
                // left without its texture.
                Texture2D texObj = Resources.Load("UI/begin/" + info.sStyle, typeof(Texture2D)) as Texture2D;
                if (texObj == null)
                {
                    Debug.LogError("cannot find texture:UI/begin/" + info.sStyle);
                    continue;
                }
                tex.mainTexture = texObj;
            }
            else if (type == 3) // 文字+图片+按钮
            {
                UITexture tex = obj.transform.FindChild("Texture").GetComponent<UITexture>();
                Texture2D texObj = Resources.Load("UI/begin/" + info.sStyle, typeof(Texture2D)) as Texture2D;
                if (texObj == null)
                {
                    Debug.LogError("cannot find texture:UI/begin/" + info.sStyle);
                    continue;
                }
                tex.mainTexture = texObj;
            }
            else if (type == 4) // 带奖励列表
            {
                SetActiveReward(obj.transform.FindChild("InfoPanel"), info);
            }
        }
        if (activeInfo.bNum > 0)
        {
            Active_LeftBtn_Event(activeInfo.infoList[0].sStyle);
        }
    }

    /// <summary>
    /// Builds one row per reward from the CostItem prefab, 134 units apart from y -250 downward.
    /// With more than one reward, each button sends its 1-based row number through
    /// SendGetActiveReward; a single reward hides the button. Afterwards the list scrolls to the
    /// first reward in state 0, the claimable state, and then the time, title and buttons are
    /// filled.
    /// </summary>
    private void SetActiveReward(Transform panel, ActiveInfo info)
    {
        GameObject resObj = Resources.Load("Windows/BeginPanel/CostItem") as GameObject;
        int num = info.rewards.Count;
        GameObject obj = null;
        for (int i = 0; i < num; ++i)
        {
            obj = Instantiate(resObj) as GameObject;
            obj.layer = 8;
            for (int j = 0; j < obj.transform.childCount; j++)
            {
                obj.transform.GetChild(j).gameObject.layer = 8;
            }
            obj.name = "CostItem" + i;
            obj.transform.parent = panel;
            obj.transform.localPosition = new Vector3(113.2f, -250 - 134 * i, -2);
            obj.transform.localScale = new Vector3(1, 1, 1);
            Transform rewardChild = obj.transform.FindChild("Reward");
            if (num == 1) // 只有一个奖励就不显示按钮
            {
                rewardChild.gameObject.SetActive(false);
            }
            else
            {
                rewardChild.GetComponent<UIGameButtonMessage>().index = i + 1; // index从1开始
                rewardChild.GetComponent<UIGameButtonMessage>().functionName = "SendGetActiveReward";
            }
            string[] items = GetRewardItemInfo(info.rewards[i]);
            SetRewardItemPanel(obj.transform, items, false);
            Transform label = obj.transform.FindChild("LabelName");
            if (label != null && label.gameObject.activeSelf) // 非纯文字信息，显示累计xxx
            {
                // The row caption is the ACTIVE_NAME prefix for the activity's sID, the row's
                // amount and the diamond suffix; prefabs with the label inactive keep it hidden.
                label.GetComponent<UILabel>().text = ACTIVE_NAME[(int)info.sID] + info.rewards[i].nMoney + "钻石";
            }
        }

        // 重置位置
        panel.GetComponent<UIDraggablePanel>().ResetPosition();
        // 整理出第一个不可领取的奖励作为滚动默认位置
        int index = CalcRewardIndex(info);
        // Example: reward states {2, 2, 0, 1} give index 2 and a 268-unit scroll.
        panel.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, index * 134, 0));

        Transform labelTime = panel.parent.FindChild("LabelTime");
        if (labelTime != null)
        {
            SetActivityTimeLabel(labelTime, info.nStartTime, info.nEndTime);
        }
        Transform labelName = panel.parent.FindChild("LabelName");
        if (labelName != null)
        {
            // bType 0 shows the activity name as a title, and bType 1 hides it. Other values leave
            // the label as cloned.
            if (info.bType == 0) // 单笔
            {
                labelName.gameObject.SetActive(true);
                labelName.GetComponent<UILabel>().text = info.strName + "：";
            }
            else if (info.bType == 1) // 累计
            {
                labelName.gameObject.SetActive(false);
            }
        }
        UpdateActiveReward(panel, info);
    }

    /// <summary>
    /// Returns the first reward in state 0, which UpdateActiveReward treats as claimable. A null
    /// info, or no such reward, gives 0, the top of the list.
    /// </summary>
    private int CalcRewardIndex(ActiveInfo info)
    {
        int index = 0;
        if (info == null)
        {
            return index;
        }
        for (int i=0; i<info.rewards.Count; ++i)
        {
            ActiveReward reward = info.rewards[i];
            if (reward != null && reward.bState == 0)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Same teardown as Begin_CloseWnd_Event, for the activity window and its open flag.
    /// </summary>
    public void Active_CloseWnd_Event(int index)
    {
        if (m_activeWindow)
        {
            DestroyObject(m_activeWindow);
            m_activeWindow = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1.0f);
    }

    /// <summary>
    /// Activity rewards use their own state codes: 2 claimed, 0 claimable, 1 not reached, unlike
    /// the begin list, where 1 means claimable. Rows are looked up as CostItem i, matching
    /// SetActiveReward, and missing rows are skipped.
    /// </summary>
    public void UpdateActiveReward(Transform parent, ActiveInfo info)
    {
        if (m_activeWindow == null || parent == null)
        {
            return;
        }
        // The progress labels live on the panel that contains the reward list.
        UpdateTotalCostGoldLabel(parent.parent, info);
        for (int i=0; i<info.rewards.Count; ++i)
        {
            Transform child = parent.FindChild("CostItem" + i + "/Reward");
            if (child == null)
            {
                continue;
            }
            ActiveReward reward = info.rewards[i];
            if (reward.bState == 2) // 已领取
            {
                child.GetComponent<BoxCollider>().enabled = false;
                child.FindChild("Bg").GetComponent<UISprite>().spriteName = "btn_02";
                child.FindChild("Label").GetComponent<UILabel>().text = "已领取";
                child.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_DARK;
            }
            else if (reward.bState == 0)
            {
                child.GetComponent<BoxCollider>().enabled = true;
                child.FindChild("Bg").GetComponent<UISprite>().spriteName = "btn_01";
                child.FindChild("Label").GetComponent<UILabel>().text = "领取奖励";
                child.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_YELLOW;
            }
            else if (reward.bState == 1)
            {
                child.GetComponent<BoxCollider>().enabled = false;
                child.FindChild("Bg").GetComponent<UISprite>().spriteName = "btn_02";
                child.FindChild("Label").GetComponent<UILabel>().text = "未领取";
                child.FindChild("Label").GetComponent<UILabel>().color = GameColor.BTN_DARK;
            }
        }
    }

    /// <summary>
    /// Refreshes the buttons of every reward-list activity (style group 4) after a claim, finding
    /// each list by the names UpdateActiveInfo gave the cloned panels.
    /// </summary>
    private void UpdateAllReward()
    {
        if (m_activeWindow == null)
        {
            return;
        }
        Debug.Log("+++++++++更新奖励道具领取");
        Transform parent = null;
        ActiveAllInfo allActive = m_GameSocket.m_FestivalMessage.m_activeAllInfo;
        int count = allActive.infoList.Count;
        for (int i = 0; i < count; ++i)
        {
            ActiveInfo info = allActive.infoList[i];
            if (info.sStyle / CHARGE_NUM == 4)
            {
                parent = m_activeWindow.transform.FindChild("RightPanel/PanelStyle" + info.sStyle + "/InfoPanel");
                Debug.Log("parentPanel" + parent);
                if (parent != null)
                {
                    UpdateActiveReward(parent, info);
                }
            }
        }
    }

    /// <summary>
    /// Shows progress for activities with bType 0. The total starts at the last reward's amount
    /// (rewards[bRewardLen - 1], so bRewardLen must be at least 1) and drops to the first amount
    /// above nChargeNum. Example: amounts 100, 300 and 600 with 250 charged give slider 0.833 and
    /// 250/300. bType 1 hides the slider, and the info and rule texts are set for both.
    /// </summary>
    public void UpdateTotalCostGoldLabel(Transform parent, ActiveInfo info)
    {
        if (m_activeWindow == null || parent == null)
        {
            return;
        }
        int total = info.rewards[info.bRewardLen - 1].nMoney;
        int cur = info.nChargeNum;
        for (int i=0; i<info.rewards.Count; ++i)
        {
            ActiveReward reward =  info.rewards[i];
            if (cur < reward.nMoney)
            {
                total = reward.nMoney;
                break;
            }
        }
        Transform slider = parent.FindChild("GoldInfo");
        if (slider != null)
        {
            if (info.bType == 0) // 单笔
            {
                slider.gameObject.SetActive(true);
                slider.GetComponent<UISlider>().sliderValue = (float)cur / (float) total;
                slider.FindChild("LabelGold").GetComponent<UILabel>().text = cur + "/" + total;
            }
            else if (info.bType == 1) // 累计
            {
                slider.gameObject.SetActive(false);
            }
        }
        Transform label = parent.FindChild("LabelInfo2");
        if (label != null)
        {
            label.GetComponent<UILabel>().text = info.strInfo;
        }
        Transform rule = parent.FindChild("LabelRule2");
        if (rule != null)
        {
            rule.GetComponent<UILabel>().text = info.strRule;
        }
    }

    /// <summary>
    /// Selects an activity by style number. The matching activity's sID becomes m_activeID, which
    /// is kept unchanged when no activity has that style. Right panels whose name contains the
    /// number move to the origin and all others to y -10000, and the tab sprites switch the same
    /// way. Matching is by substring of the style number in PanelStyle + sStyle and Btn + sStyle.
    /// </summary>
    public void Active_LeftBtn_Event(int index)
    {
        if(m_activeWindow ==null) return;

        ActiveAllInfo activeInfo = m_GameSocket.m_FestivalMessage.m_activeAllInfo;

        int bakNum = index;

        ActiveInfo curActInfo = activeInfo.infoList.Find(delegate(ActiveInfo item)
        {
            return item.sStyle == bakNum;
        });
        if(curActInfo !=null){
            m_activeID  = curActInfo.sID;
        }
        Transform rightChild = m_activeWindow.transform.FindChild("RightPanel");
        Transform leftChild = m_activeWindow.transform.FindChild("LeftPanel");
        int count = rightChild.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = rightChild.GetChild(i);
            if (child != null)
            {
                if (child.name.Contains(index.ToString()))
                {
                    child.localPosition = new Vector3(0, 0, -10);
                }
                else
                {
                    child.localPosition = new Vector3(0, -10000, -10);
                }
            }
        }
        count = leftChild.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = leftChild.GetChild(i);
            if (child != null)
            {
                if (child.name.Contains(index.ToString()))
                {
                    child.FindChild("Btn").GetComponent<UISprite>().spriteName = BTN_SPRITE_SEL;
                }
                else
                {
                    child.FindChild("Btn").GetComponent<UISprite>().spriteName = BTN_SPRITE_UNSEL;
                }
            }
        }
    }

    /// <summary>
    /// Requests festival cost data; a TotalCostInfo reply rebuilds the activity window through
    /// UpdateActiveInfo.
    /// </summary>
    public void SendTotalCostInfo()
    {
        Debug.Log("发送 圣诞消费信息");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)PROTOCOL_TYPE.GS_FESTIVAL,
            (int)FESTIVAL_PROTOCOL.CB_GET_TOTAL_COST_INFO);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void SendTotalCostReward(int rewardID)
    {
        // Stores the ID, then sends it as the request's single short field.
        m_costRewardID = (short)rewardID;
        Debug.Log("发送 圣诞消费奖励领取:" + rewardID);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0),(int)PROTOCOL_TYPE.GS_FESTIVAL,
            (int)FESTIVAL_PROTOCOL.CB_GET_TOTAL_COST_REWARD);
        m_GameSocket.m_SendCache.WriteShort((short)rewardID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void SendGetAllActiveInfo()
    {
        Debug.Log("发送获取所有消费活动信息");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)PROTOCOL_TYPE.GS_FESTIVAL,
            (int)FESTIVAL_PROTOCOL.CB_GET_ALL_ACTIVE_INFO);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// The body is two shorts: the selected activity's sID from m_activeID, then the 1-based reward
    /// row set in SetActiveReward. A claim reply arrives as ActiveGetReward and refreshes the rows
    /// through UpdateAllReward.
    /// </summary>
    public void SendGetActiveReward(int index)
    {
        Debug.Log("发送获取消费活动奖励:" + m_activeID + " index:" + index);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2, 0), (int)PROTOCOL_TYPE.GS_FESTIVAL,
            (int)FESTIVAL_PROTOCOL.GC_GET_ACTIVE_REWARD);
        m_GameSocket.m_SendCache.WriteShort(m_activeID);
        m_GameSocket.m_SendCache.WriteShort((short)index);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    #endregion 事件处理函数

    #region 网络协议

    /// <summary>
    /// Routes begin-event replies to the method that redraws the affected panel. NewBegin only
    /// lights the main-screen tip, BeginAllInfo rebuilds the whole window, and unlisted states are
    /// ignored.
    /// </summary>
    public void ReceiveData(ReceiveState state)
    {
        switch (state)
        {
            case ReceiveState.NewBegin:
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowNewBeginTips(true);
                break;
            case ReceiveState.BeginAllInfo:
                OpenBeginWindow();
                break;
            case ReceiveState.BeginFirstCharge:
                this.UpdateFirstCharge();
                break;
            case ReceiveState.BeginLevelup:
                this.UpdateLevelup();
                break;
            case ReceiveState.BeginSkill:
                this.UpdateSkill();
                break;
            case ReceiveState.BeginTotalCharge:
                this.UpdateTotalCharge();
                break;
            case ReceiveState.BeginTotalLogin:
                this.UpdateTotalLogin();
                break;
            case ReceiveState.ExchangeActivationCode:
                this.exchageActivitionResult();
                break;
        }
        return;
    }

    /// <summary>
    /// Routes festival replies, and several states have empty cases. Both TotalCostInfo and
    /// ActiveAllInfo rebuild the activity window, and the window updates go through the component
    /// found on MainScript.GetAnchor rather than through this instance.
    /// </summary>
    public void ReceiveFestivalData(ReceiveState state)
    {
        switch (state)
        {
            case ReceiveState.FestivalGetReward:
                break;
            case ReceiveState.startSmashEgg:
                MainScript.GetAnchor.GetComponent<SmashEggHandle>().startGame();
                break;
            case ReceiveState.smashOneEgg:
                MainScript.GetAnchor.GetComponent<SmashEggHandle>().brokeEggReturn();
                break;
            case ReceiveState.smashEggEnd:
                MainScript.GetAnchor.GetComponent<SmashEggHandle>().BrokedEggEnd();
                break;
            case ReceiveState.TotalCostInfo:
                MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().UpdateActiveInfo();
                break;
            case ReceiveState.TotalCostReward:
                break;
            case ReceiveState.TotalCostPush:
                StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().OpenFestivalActivity());
                break;
            case ReceiveState.Is_Get_Reward:
                MainScript.GetAnchor.GetComponent<CollectRewardHandle>().OpenCollectWindow(CollectRewardHandle.ACTIVE_REWARD);// 打开奖励领取
                break;
            case ReceiveState.SpringRewardPush:
                break;
            case ReceiveState.SpringGetReward:
                break;
            case ReceiveState.SpringActiveEnd:
                break;
            case ReceiveState.ActiveAllInfo:
                MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().UpdateActiveInfo();
                break;
            case ReceiveState.ActiveGetReward:
                Debug.Log("todo update reward");
                MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().UpdateAllReward();
                break;
        }
        return;
    }

    #endregion 网络协议
}
