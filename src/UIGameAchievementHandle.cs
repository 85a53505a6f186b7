/*
 * Drives the achievement and title window. Opening it sends a request to the server. Replies
 * arrive through ReceiveData, which dispatches to the update methods; they build the UI from the
 * message data on m_GameSocket and the template tables in MainScript.GetDataBase. The achievement
 * page has a left column of eight main-type rows that expand into sub-type rows, and a right
 * column listing the achievements of the chosen sub-type. The title page lists owned titles, a
 * track of level-up titles and the stats of the next level-up title. UpdateAchieve must run before
 * the button handlers, because it finds the panels they move; hidden panels are parked at y = 3000
 * rather than deactivated.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Client;

public class UIGameAchievementHandle : MonoBehaviour
{
    /// <summary>
    /// Sizes both m_atlasPath and m_arrAtlas; GetIconAtlas only produces indices 0 to 3 into them.
    /// </summary>
    private const int MAX_ATLAS_NUM = 4;                //图集数量
    /// <summary>
    /// Assigned to the direct children of each list row built with Instantiate in this class: title
    /// rows, main-type rows, sub-type rows and achievement rows.
    /// </summary>
    private const int UI_LAYER = 8;                     //控件Layer值

    /// <summary>
    /// Also the threshold in Achive_LeftBtn_Event: values below 8 are 0-based main-type row
    /// indices, and larger values are encoded as type * 100 + subType.
    /// </summary>
    private const int MAX_ACHIEVE_TYPE = 8;             //成就类型数量
    /// <summary>
    /// With START_LEVELUP_ID 11001 the level-up series runs from 11001 to 11020. UpdateTitleLevel
    /// puts slots 1–10 in Frame0 and 11–20 in Frame1.
    /// </summary>
    private int MAX_ACHIEVE_LEVEL = 20;                 //称号等级数量
    /// <summary>
    /// The arrays from GetTitleAttr and GetTitleAttrDiff use this length, and their indices line up
    /// with the STR_ATTR entries.
    /// </summary>
    private const int MAX_ATTR_NUM = 10;                //角色属性

    /// <summary>
    /// 称号ID起始值
    /// </summary>
    private int START_LEVELUP_ID = 11001;

    /// <summary>
    /// 新成就飘动提示
    /// </summary>
    private const string ACHIEVE_NEW = "AchieveNew";

    /// <summary>
    /// Socket通信
    /// </summary>
    public GameSocket m_GameSocket;

    /// <summary>
    /// 成就/称号窗口
    /// </summary>
    public GameObject m_achievementWnd;

    /// <summary>
    /// 称号窗口
    /// </summary>
    private Transform m_titlePanel;

    /// <summary>
    /// 称号窗口-左侧列表
    /// </summary>
    private Transform m_titleListPanel;

    /// <summary>
    /// 成就窗口-移动区域-左侧
    /// </summary>
    private Transform m_achieveMoveLeft;
    /// <summary>
    /// 成就窗口-移动区域-右侧
    /// </summary>
    private Transform m_achieveMoveRight;

    /// <summary>
    /// 成就图集-多个
    /// </summary>
    private static UIAtlas[] m_arrAtlas;

    /// <summary>
    /// 选定查看的成就ID
    /// </summary>
    public static int s_openAchieveID = 0;

    /// <summary>
    /// 图集路径
    /// </summary>
    private string[] m_atlasPath;

    /// <summary>
    /// 图标名称，固定值
    /// </summary>
    private string[] m_achieveType;

    /// <summary>
    /// 左侧主类型
    /// </summary>
    private bool m_bLeftOpen;
    /// <summary>
    /// 右侧当前选中的成就列表
    /// </summary>
    private List<BaseAchievementTemplate> m_listAchieve;

    /// <summary>
    /// 记录左侧主类型顺序
    /// </summary>
    private int m_preLeftIndex;

    /// <summary>
    /// 当前选中的称号ID
    /// </summary>
    private int m_preTitleID;

    /// <summary>
    /// 单个角色属性字符串
    /// </summary>
    private string[] STR_ATTR;

    /// <summary>
    /// 按钮状态标记，默认同一时间只能打开一个Panel显示
    /// </summary>
    private int m_btnState;          // 0-显示AchieveMove 1-显示TitlePanel

    /// <summary>
    /// 切换按钮
    /// </summary>
    private Transform _btnPanel;

    void Start()
    {
        // Every send and every received message in this class goes through this socket's caches
        // and message objects.
        this.m_GameSocket = MainScript.m_GameSocket;

        // Order matters: GetIconAtlas returns 0 as the default, 1 for "pnrskill" icons, 2 for
        // "acticn" icons, and 3 for "icon_1"/"icon_2" icons.
        m_atlasPath = new string[MAX_ATLAS_NUM] {
            "UI/Good/GoodAtlasNew",
            "UI/skillicon/SkillIconAtlas_New",
            "New_Daily",
            "UI/Equip/New_Equip",
        };
        // Labels in display order; main-type row i shows entry i and stands for achievement type i
        // + 1 in the template table.
        m_achieveType = new string[MAX_ACHIEVE_TYPE] {
            "杂闻",
            "武学",
            "任务",
            "战斗",
            "伙伴",
            "日常",
            "排行榜",
            "副本",
        };
        // Same order as the fields copied by GetTitleAttr, so index 2 labels m_nAttack and index 9
        // labels m_nToughNum.
        STR_ATTR = new string[MAX_ATTR_NUM] {
            "生命",
            "内力",
            "攻击",
            "防御",
            "命中",
            "闪避",
            "暴击",
            "格挡",
            "穿透",
            "坚韧",
        };
        // Shared output of GetAchieveList that LoadAchieveInfo reads, so each load must be
        // preceded by a list rebuild for the same type.
        m_listAchieve = new List<BaseAchievementTemplate>();
    }

    /// <summary>
    /// 打开成就窗口
    /// </summary>
    public void OpenAchivementWnd()
    {
        // The window is created once and kept until closed. Both branches reset to the achievement
        // tab and request data. The contents are filled later, when the AchieveAll reply reaches
        // UpdateAchieve.
        if (m_achievementWnd == null)
        {
            m_achievementWnd = LoadResources.GetResourceObject("Windows/AchievePanel/AchievePanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_achievementWnd);

            m_btnState = 0;
            SendGetAchivementInfo();
        }
        else
        {
            m_btnState = 0;
            SendGetAchivementInfo();
        }
    }

    /// <summary>
    /// 更新收到的成就信息
    /// </summary>
    public void UpdateAchieve()
    {
        // A reply can arrive after the window was closed; with no window there is nothing to fill.
        if (m_achievementWnd == null)
        {
            return;
        }

        m_titlePanel = m_achievementWnd.transform.FindChild("TitlePanel");
        m_titleListPanel = m_titlePanel.FindChild("LeftPanel");
        // The title page starts parked at y = 3000, which matches m_btnState 0 set when the window
        // was opened.
        m_titlePanel.localPosition = new Vector3(0.0f, 3000.0f, 0.0f);

        m_achieveMoveLeft = m_achievementWnd.transform.FindChild("AchieveMoveLeft");
        m_achieveMoveRight = m_achievementWnd.transform.FindChild("AchieveMoveRight");

        UpdateMoney();
        // Reset here so the first UpdateTypeParent call leaves the chosen type expanded, whichever
        // branch it takes.
        m_bLeftOpen = false;

        // Builds the preselection. A known ID with type 3 and sub-type 2 gives 302, which
        // Achive_LeftBtn_Event decodes back to type 3, sub-type 2. Sub-type 0, including an
        // unknown ID for which GetAchieveType returns zeros, gives 0: the first main type with
        // sub-type 1.
        int[] nums = GetAchieveType(UIGameAchievementHandle.s_openAchieveID);
        int typeIndex = (nums[0] == 0 ? 0 : nums[0]);
        int subSelectedIndex = nums[1] == 0 ? 0 : typeIndex * 100 + nums[1];  // 子类型以1*100为底
        // LoadAtlas returns at once if the static atlas array is still loaded from earlier.
        LoadAtlas();        // 先加载图集，再加载图集上的动态图片
        LoadParentType(typeIndex);

        Achive_LeftBtn_Event(subSelectedIndex);
        LoadTitleInfo();
        UpdateTitleLevel();
        // The equipped title becomes the initial selection, so its row is highlighted and its
        // Equip button is disabled by UpdateTitleList.
        m_preTitleID = this.m_GameSocket.m_roleMessage.m_roleInfoNode.nTitleID;
        UpdateTitleAttr(m_preTitleID);
        UpdateTitleList(m_preTitleID);

        // Cleared so that a later open without a chosen achievement starts at the first type.
        UIGameAchievementHandle.s_openAchieveID = 0;
    }

    /// <summary>
    /// 更新银两显示
    /// </summary>
    public void UpdateMoney()
    {
        if (m_achievementWnd)
        {
            Transform t = m_achievementWnd.transform.FindChild("BgPanel");
            // Shows the reputation balance, the currency whose per-title price UpdateTitleLevel
            // writes into LabelCost.
            int num = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_REPUTATION];
            t.FindChild("MoneyNum").GetComponent<UILabel>().text = num.ToString();
        }
    }

    /// <summary>
    /// 关闭成就窗口
    /// </summary>
    /// <param name="index"></param>
    public void Achive_CloseBtn_Event(int index)
    {
        if (m_achievementWnd)
        {
            // The atlas array is static; clearing it makes the next LoadAtlas or GetIconAtlas call
            // load the prefabs again.
            m_arrAtlas = null;
            if (m_achieveMoveLeft != null)
            {
                LoadResources.DestoryObject(m_achieveMoveLeft.gameObject);
            }
            if (m_achieveMoveRight != null)
            {
                LoadResources.DestoryObject(m_achieveMoveRight.gameObject);
            }
            // Cleared so that UpdateSubSelectedState's null check holds, and the next
            // UpdateAchieve looks the panels up again from the new window.
            m_achieveMoveLeft = null;
            m_achieveMoveRight = null;
            m_titlePanel = null;
            m_titleListPanel = null;
            LoadResources.DestoryObject(m_achievementWnd);
            m_achievementWnd = null;
        }
        // The close sound plays even when no window was open.
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50001", false);
    }

    /// <summary>
    /// 进入成就界面
    /// </summary>
    /// <param name="index"></param>
    public void Achive_AchiveBtn_Event(int index)
    {
        // Already on the achievement tab, so repeated clicks do nothing.
        if (m_btnState == 0)
        {
            return;
        }

        m_btnState = 0;
        // Brings both scroll areas back from y = 3000 to the x and y they were hidden at in
        // Achive_TitleBtn_Event, then parks the title page off screen.
        m_achieveMoveLeft.localPosition = new Vector3(-399.3f, -38.1f, 0.0f);
        m_achieveMoveRight.localPosition = new Vector3(106.1f, -38.1f, 0.0f);
        // The title list scroll is reset so it reopens at its top.
        m_titlePanel.FindChild("LeftPanel").GetComponent<UIDraggablePanel>().ResetPosition();
        m_titlePanel.localPosition = new Vector3(0.0f, 3000.0f, -1.0f);

        Transform t = _btnPanel;
        // "mbtnbg_01" marks the active tab and "mbtnbg_02" the inactive one.
        t.FindChild("AchieveBtn").GetComponent<UISprite>().spriteName = "mbtnbg_01";
        t.FindChild("TitleBtn").GetComponent<UISprite>().spriteName = "mbtnbg_02";
        t.FindChild("AchieveLabel").GetComponent<UILabel>().color = GameColor.BTN_YELLOW;
        t.FindChild("TitleLabel").GetComponent<UILabel>().color = GameColor.BTN_YELLOW;
    }
    /// <summary>
    /// 与称号界面的切换按钮
    /// </summary>
    /// <param name="index"></param>
    public void Achive_TitleBtn_Event(int index)
    {
        // Already on the title tab, so repeated clicks do nothing.
        if (m_btnState == 1)
        {
            return;
        }

        m_btnState = 1;
        // Scroll positions are reset before the panels are moved off screen, so the achievement
        // lists reopen at their top.
        m_achieveMoveLeft.GetComponent<UIDraggablePanel>().ResetPosition();
        m_achieveMoveRight.GetComponent<UIDraggablePanel>().ResetPosition();
        m_achieveMoveLeft.localPosition = new Vector3(-399.3f, 3000.0f, 0.0f);
        m_achieveMoveRight.localPosition = new Vector3(106.1f, 3000.0f, 0.0f);
        m_titlePanel.localPosition = new Vector3(0.0f, 0.0f, -1.0f);


        Transform t = _btnPanel;
        t.FindChild("AchieveBtn").GetComponent<UISprite>().spriteName = "mbtnbg_02";
        t.FindChild("TitleBtn").GetComponent<UISprite>().spriteName = "mbtnbg_01";
        t.FindChild("AchieveLabel").GetComponent<UILabel>().color = GameColor.BTN_YELLOW;
        t.FindChild("TitleLabel").GetComponent<UILabel>().color = GameColor.BTN_YELLOW;


    }
    /// <summary>
    /// 称号界面，装备称号的按钮
    /// </summary>
    /// <param name="index"></param>
    public void Achive_EquipTitle_Event(int index)
    {
        // Equips the row last clicked (m_preTitleID), not the button's index; the server's reply
        // is handled in UpdateEquip.
        Debug.Log("装备称号按钮" + m_preTitleID);
        SendEquipTitle(m_preTitleID);
    }
    /// <summary>
    /// 称号界面，称号升级按钮
    /// </summary>
    /// <param name="index"></param>
    public void Achive_LevelupTitle_Event(int index)
    {
        Debug.Log("升级称号按钮:" + index);
        // The ID from GetIDCanLevelup is passed on. SendAchieveLevelup requests that ID + 1, and
        // refuses IDs at or past the end of the series.
        int current = this.m_GameSocket.m_achievementMsg.GetIDCanLevelup();
        SendAchieveLevelup(current);
    }

    /// <summary>
    /// 加载已经获得的称号列表
    /// </summary>
    private void LoadTitleInfo()
    {
        // Rows are named TitleItem0, TitleItem1 and so on, in ascending ID order, counting only
        // titles found in the table. UpdateTitleList finds each row by rebuilding the same sorted
        // list and skipping the same IDs.
        int equipedTitleID = m_GameSocket.m_roleMessage.m_roleInfoNode.nTitleID;        // 当前装备的称号
        List<int> list = new List<int>();
        list.AddRange(m_GameSocket.m_achievementMsg.m_allInfo.arrTitleID);
        list.Sort(CompTitleByID);

        Debug.Log("equipTitleID:" + equipedTitleID);
        GameObject titleItemPrefab = Resources.Load("Windows/AchievePanel/TitleItem") as GameObject;
        int addNum = 0;             // 在称号区域添加的称号数量

        // 加载已经获得的称号
        for (int i = 0; i < list.Count; i++)
        {
            int titleID = list[i];
            if (!MainScript.GetDataBase.title.ContainsKey(titleID))
            {
                Debug.LogWarning("未找到称号id:" + titleID);
                continue;
            }

            GameObject titleItem = Instantiate(titleItemPrefab) as GameObject;
            for (int n = 0; n < titleItem.transform.childCount; n++)
            {
                titleItem.transform.GetChild(n).gameObject.layer = UI_LAYER;
            }
            titleItem.GetComponent<UIGameButtonMessage>().index = titleID;

            titleItem.name = "TitleItem" + addNum;
            Transform item = titleItem.transform;
            item.parent = m_titleListPanel;
            // Rows are 85 units apart starting at y = 225: row 0 at 225, row 2 at 55.
            item.localPosition = new Vector3(0, 225 - addNum * 85, -1);
            item.localScale = Vector3.one;

            BaseTitleTemplate tpTitle = MainScript.GetDataBase.title[titleID];
            bool isSelected = titleID == equipedTitleID ? true : false;
            
            UILabel label = item.FindChild("Label").GetComponent<UILabel>();
            // A name containing the digit '0' is displayed as the placeholder "<空>" instead.
            label.text = tpTitle.m_strName.Contains("0") ? "<空>" : tpTitle.m_strName;
            label.color = GameColor.BTN_YELLOW;
            // The initial highlight and equipped marker both follow the equipped title;
            // UpdateTitleList later separates selection from equipped state.
            item.FindChild("SpBg").GetComponent<UISprite>().spriteName = isSelected ? "btnl_01" : "btnl_02";
            item.FindChild("SpEquiped").gameObject.SetActive(isSelected);

            // UpdateTitleList later shows the Equip button only on whichever row is selected.
            if (addNum != 0)     // 默认称号不需要装备功能
            {
                item.FindChild("Equip").gameObject.SetActive(false);     // 默认不显示，按照切换的称号大小来判断
            }

            addNum++;
        }

        // The scroll position is reset only after all rows exist, so the list opens at its top.
        m_titleListPanel.GetComponent<UIDraggablePanel>().ResetPosition();
    }
    /// <summary>
    /// 获取已获得的称号列表
    /// </summary>
    /// <returns></returns>
    private List<int> GetTitleList()
    {
        // Must match LoadTitleInfo's list and sort, because UpdateTitleList maps the n-th valid ID
        // to the row named TitleItem n.
        List<int> list = new List<int>();
        list.AddRange(m_GameSocket.m_achievementMsg.m_allInfo.arrTitleID);
        list.Sort(CompTitleByID);
        return list;
    }
    /// <summary>
    /// [称号界面]选中左边列表的某个称号行后，更新状态
    /// </summary>
    private void UpdateTitleList(int selectedTitleID)
    {
        // The highlight and the visible Equip button follow selectedTitleID, while the equipped
        // marker follows the role's title, so the two can sit on different rows.
        int equipedTitleID = m_GameSocket.m_roleMessage.m_roleInfoNode.nTitleID;        // 当前装备的称号
        List<int> list = GetTitleList();

        int index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            int titleID = list[i];
            if (!MainScript.GetDataBase.title.ContainsKey(titleID))
            {
                Debug.LogWarning("未找到称号id:" + titleID);
                continue;
            }

            // The counter advances only for rows that are found, keeping it in step with the names
            // given in LoadTitleInfo.
            Transform titleItem = m_titleListPanel.FindChild("TitleItem" + index);
            if (titleItem == null)
            {
                continue;
            }
            bool isSelected = titleID == selectedTitleID ? true : false;
            UILabel label = titleItem.FindChild("Label").GetComponent<UILabel>();
            // Row text colour comes from the title's value level through GameColor.GetRefineColor.
            label.color = GameColor.GetRefineColor(MainScript.GetDataBase.title[titleID].m_nValueLevel);
            titleItem.FindChild("SpBg").GetComponent<UISprite>().spriteName = isSelected ? "btnl_01" : "btnl_02";
            titleItem.FindChild("SpEquiped").gameObject.SetActive(titleID == equipedTitleID ? true : false);

            titleItem.FindChild("Equip/Label").GetComponent<UILabel>().color = GameColor.BTN_YELLOW;
            // The Equip button is disabled and darkened only when the selected row is already the
            // equipped title. Any other selected row gets a clickable white button.
            if (isSelected && titleID == equipedTitleID)
            {
                titleItem.FindChild("Equip").GetComponent<BoxCollider>().enabled = false;
                titleItem.FindChild("Equip/Sprite").GetComponent<UISprite>().color = GameColor.BTN_DARK;
            }
            else
            {
                titleItem.FindChild("Equip").GetComponent<BoxCollider>().enabled = true;
                titleItem.FindChild("Equip/Sprite").GetComponent<UISprite>().color = Color.white;
            }

            titleItem.FindChild("Equip").gameObject.SetActive(isSelected);
            index++;
        }
    }

    /// <summary>
    /// 更新称号升级了之后的左侧列表控件
    /// </summary>
    private void UpdateLevelupTitleList()
    {
        // After a level-up, row TitleItem0 is rewritten with the new level-up title's name, colour
        // and button index. Clicking it therefore selects the new ID. Only the first matching row
        // is changed, and the loop stops there.
        int currentLevel = m_GameSocket.m_achievementMsg.GetIDCanLevelup();
        for (int i = 0; i < m_titleListPanel.childCount; i++)
        {
            Transform t = m_titleListPanel.GetChild(i);
            if (t.name.Contains("TitleItem0"))
            {
                if (MainScript.GetDataBase.title.ContainsKey(currentLevel))
                {
                    BaseTitleTemplate tpTitle = MainScript.GetDataBase.title[currentLevel];
                    t.FindChild("Label").GetComponent<UILabel>().text = tpTitle.m_strName;
                    t.FindChild("Label").GetComponent<UILabel>().color = GameColor.GetRefineColor(tpTitle.m_nValueLevel);
                    t.GetComponent<UIGameButtonMessage>().index = currentLevel;     // 称号ID
                }
                break;
            }
        }
    }
    /// <summary>
    /// [称号界面]加载当前称号ID对应的属性跟升级消耗:只有当前可升级ID才需要函数调用
    /// </summary>
    private void UpdateTitleAttr(int selectedTitleID)
    {
        // Shows the stats of the title that GetIDCanLevelup currently returns.
        Transform actionPanel = m_titlePanel.FindChild("ActionPanel");
        Transform levelupPanel = actionPanel.FindChild("LevelupPanel");

        int currentLevel = m_GameSocket.m_achievementMsg.GetIDCanLevelup();
        if (MainScript.GetDataBase.title.ContainsKey(currentLevel))
        {
            BaseTitleTemplate tpTitle = MainScript.GetDataBase.title[currentLevel];
            int[] nAttr = GetTitleAttr(tpTitle);

            // Label1–Label5 are cleared first so that lines from an earlier title don't remain.
            for (int i = 1; i <= 5; i++)
            {
                levelupPanel.FindChild("Label" + i).GetComponent<UILabel>().text = string.Empty;
            }
            int index = 0;
            // Nonzero stats are packed into consecutive labels in STR_ATTR order. Stats {120, 0,
            // 30, 0, …} fill Label1 with the HP entry plus a yellow "+120", and Label2 with the
            // attack entry plus "+30".
            for (int i = 0; i < MAX_ATTR_NUM; i++)
            {
                if (nAttr[i] != 0)
                {
                    string str = STR_ATTR[i] + GameColor.ColorStrYellow("+" + nAttr[i]);
                    levelupPanel.FindChild("Label" + (index + 1)).GetComponent<UILabel>().text = str;
                    index++;
                }
            }
        }
        // With 11001 and 20 the last title is 11020. At that ID the button shows the max-level
        // text, switches sprite, and has its collider disabled so it can't be pressed.
        if (currentLevel == START_LEVELUP_ID + MAX_ACHIEVE_LEVEL - 1)
        {
            levelupPanel.FindChild("LevelupBtn/Label").GetComponent<UILabel>().text = "已满级";
            levelupPanel.FindChild("LevelupBtn/Sprite").GetComponent<UISprite>().spriteName = "achieve_btn_02";
            levelupPanel.FindChild("LevelupBtn/Sprite").GetComponent<BoxCollider>().enabled = false;
        }
        levelupPanel.FindChild("Label6").GetComponent<UILabel>().text = string.Empty;
        levelupPanel.FindChild("Label7").GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// 获取两个称号对象之间的属性差
    /// </summary>
    /// <param name="tpTitle1">大编号的称号</param>
    /// <param name="tpTitle2">小编号的称号</param>
    /// <returns></returns>
    private int[] GetTitleAttrDiff(BaseTitleTemplate tpTitle1, BaseTitleTemplate tpTitle2)
    {
        // Element-wise tpTitle1 minus tpTitle2 in STR_ATTR order; for example, HP 300 against 200
        // gives diff[0] = 100. A null on either side returns ten zeros.
        int[] diff = new int[MAX_ATTR_NUM];
        if (tpTitle1 == null || tpTitle2 == null)
        {
            return diff;
        }

        diff[0] = tpTitle1.m_nHpMax - tpTitle2.m_nHpMax;
        diff[1] = tpTitle1.m_nManaMax - tpTitle2.m_nManaMax;
        diff[2] = tpTitle1.m_nAttack - tpTitle2.m_nAttack;
        diff[3] = tpTitle1.m_nDefense - tpTitle2.m_nDefense;
        diff[4] = tpTitle1.m_nHitNum - tpTitle2.m_nHitNum;
        diff[5] = tpTitle1.m_nDodgeNum - tpTitle2.m_nDodgeNum;
        diff[6] = tpTitle1.m_nCriticalNum - tpTitle2.m_nCriticalNum;
        diff[7] = tpTitle1.m_nParryNum - tpTitle2.m_nParryNum;
        diff[8] = tpTitle1.m_nStrikeNum - tpTitle2.m_nStrikeNum;
        diff[9] = tpTitle1.m_nToughNum - tpTitle2.m_nToughNum;

        return diff;
    }

    /// <summary>
    /// 获得称号对象的属性
    /// </summary>
    /// <param name="tpTitle">称号</param>
    /// <returns></returns>
    private int[] GetTitleAttr(BaseTitleTemplate tpTitle)
    {
        // Raw stats in STR_ATTR order. A null template gives ten zeros, which UpdateTitleAttr
        // renders as no lines.
        int[] diff = new int[MAX_ATTR_NUM];
        if (tpTitle == null)
        {
            return diff;
        }

        diff[0] = tpTitle.m_nHpMax;
        diff[1] = tpTitle.m_nManaMax;
        diff[2] = tpTitle.m_nAttack;
        diff[3] = tpTitle.m_nDefense;
        diff[4] = tpTitle.m_nHitNum;
        diff[5] = tpTitle.m_nDodgeNum;
        diff[6] = tpTitle.m_nCriticalNum;
        diff[7] = tpTitle.m_nParryNum;
        diff[8] = tpTitle.m_nStrikeNum;
        diff[9] = tpTitle.m_nToughNum;

        return diff;
    }
    /// <summary>
    /// 更新称号界面的可升级状态图片
    /// </summary>
    private void UpdateTitleLevel()
    {
        // Walks the whole title table and colours each slot on the level track: white when reached
        // (currentLevel >= ID), dark or gray otherwise. With currentLevel 11005, slots 11001–11005
        // are lit and 11006 onward are not.
        int currentLevel = m_GameSocket.m_achievementMsg.GetIDCanLevelup();

        foreach (KeyValuePair<int, BaseTitleTemplate> p in MainScript.GetDataBase.title)
        {
            if (p.Value == null)
            {
                continue;
            }

            // Only IDs whose first digit equals that of START_LEVELUP_ID ('1') are treated as
            // level-up titles; all others are skipped.
            string tmp = p.Value.m_nId.ToString();
            if (tmp.Length > 0 && tmp[0] != START_LEVELUP_ID.ToString()[0])
            {
                continue;
            }

            int currentID = p.Value.m_nId;
            // The slot comes from the last two digits: 11007 goes to Frame0/Title7 and 11013 to
            // Frame1/Title13. MAX_ATTR_NUM (10) is the split point, and an ID like 11000 gets no
            // slot.
            int index = currentID % 100;
            Transform frames = m_titlePanel.FindChild("TitlePanelFrames");
            Transform frame0 = frames.FindChild("Frame0");
            Transform frame1 = frames.FindChild("Frame1");

            Transform t = null;
            if (index > 0 && index <= MAX_ATTR_NUM)
            {
                t = frame0.FindChild("Title" + index);
            }
            else if (index > MAX_ATTR_NUM && index <= MAX_ACHIEVE_LEVEL)
            {
                t = frame1.FindChild("Title" + index);
            }
            else
            {
                continue;
            }

            bool isFinish = currentLevel >= currentID ? true : false;
            Transform labelName = t.FindChild("LabelName");
            string lsName = string.Empty;
            // Each character is followed by a newline, so the name reads vertically.
            for (int i = 0; i < p.Value.m_strName.Length;i++ )
            {
                lsName += p.Value.m_strName[i] +"\n";
            }
                labelName.localPosition = new Vector3(labelName.localPosition.x, labelName.localPosition.y, -3);
                labelName.GetComponent<UILabel>().text = lsName;
                labelName.GetComponent<UILabel>().color = isFinish ? GameColor.WHITE : GameColor.BTN_DARK;
                Color32 c = isFinish ? Color.white : Color.gray;
                t.FindChild("SpLine").GetComponent<UISprite>().color = c;
                t.FindChild("SpPoint").GetComponent<UISprite>().color = c;
        }

        // LabelCost shows the reputation price of the next level-up title. It keeps its old text
        // when that ID is not in the table.
        if (MainScript.GetDataBase.title.ContainsKey(currentLevel))
        {
            BaseTitleTemplate tpTitle = MainScript.GetDataBase.title[currentLevel];
            UILabel LabelCost = m_titlePanel.FindChild("ActionPanel/LevelupPanel/LabelCost").GetComponent<UILabel>();
            LabelCost.text = tpTitle.m_nReputation.ToString();
        }
        
    }

    /// <summary>
    /// 成就界面左侧按钮回调
    /// </summary>
    /// <param name="index"></param>
    public void Achive_LeftBtn_Event(int index)
    {
        // 主类型按钮
        if (index < MAX_ACHIEVE_TYPE)
        {
            // Here index is a main-type row's 0-based index from LoadParentType. It opens type
            // index + 1 at sub-type 1.
            GetAchieveList(index + 1, 1);
            UpdateTypeParent(index);     // 1-8
            LoadAchieveInfo(1);
            UpdateSubSelectedState(1);
        }
        else
        {                // 子类型
            // Encoded values decode as 302 → type 3, sub-type 2. UpdateTypeParent takes the
            // 0-based row index, type - 1.
            int type = index / 100;
            int subType = index % 100;
            GetAchieveList(type, subType);
            UpdateTypeParent(type - 1);
            LoadAchieveInfo(subType);
        }
    }

    /// <summary>
    /// 左右成就界面左侧的子页按钮回调
    /// </summary>
    /// <param name="index"></param>
    public void Achive_LeftSubBtn_Event(int index)
    {
        Debug.Log("left sub btn:" + index);
        // LoadSubType gives sub-row i the index 100 * type + i, so index 302 is i = 2 and sub-type
        // 3. The type comes from the main row last opened.
        int subType = (index % 100 + 1);          // subType从1开始
        GetAchieveList(m_preLeftIndex + 1, subType);
        LoadAchieveInfo(subType);
        UpdateSubSelectedState(subType);
    }

    /// <summary>
    /// [称号界面]点击左侧列表的称号行后的事件
    /// </summary>
    /// <param name="index"></param>
    public void Achive_Title_Event(int index)        // 就是称号ID
    {
        // Here index is the title ID set on the row by LoadTitleInfo or UpdateLevelupTitleList. It
        // is stored afterwards so the Equip button acts on it.
        Debug.Log("称号id:" + index);
        UpdateTitleList(index);
        UpdateTitleAttr(index);
        m_preTitleID = index;
    }

    /// <summary>
    /// 获得指定大类型的完成数量
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int GetSubFinishNum(int type, int subType)
    {
        // Counts finished IDs from arrAchieveID whose template type and sub-type both match. IDs
        // missing from the table map to {0, 0} and are not counted for a real type.
        int num = 0;
        foreach (int nID in m_GameSocket.m_achievementMsg.m_allInfo.arrAchieveID)
        {
            int[] nums = GetAchieveType(nID);
            if (nums[0] == type && nums[1] == subType)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// 成就ID获得大类型跟子类型
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    private int[] GetAchieveType(int nID)
    {
        // An ID not found in the table yields {0, 0}.
        int[] nums = new int[2];
        if (MainScript.GetDataBase.achieve.ContainsKey(nID))
        {
            BaseAchievementTemplate tp = MainScript.GetDataBase.achieve[nID];
            nums[0] = tp.m_nType;
            nums[1] = tp.m_nSubType;
        }
        return nums;
    }

    /// <summary>
    /// 获取某个大类型的子类型数量
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int GetSubTypeNum(int type)
    {
        // Counts the distinct sub-type values of the type, ignoring templates with ID 0.
        // UpdateTypeParent uses this count as the size of the gap opened below an expanded row.
        List<int> list = new List<int>();
        foreach (KeyValuePair<int, BaseAchievementTemplate> p in MainScript.GetDataBase.achieve)
        {
            BaseAchievementTemplate tp = p.Value;
            if (tp.m_nId == 0)
            {
                continue;
            }
            if (tp.m_nType == type && !list.Contains(tp.m_nSubType))
            {
                list.Add(tp.m_nSubType);
            }
        }
        return list.Count;
    }

    /// <summary>
    /// 获取某个大类型的子类型名称列表
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private List<String> GetSubNameList(int type)
    {
        // Distinct names in table iteration order. LoadSubType treats the i-th name as sub-type i
        // + 1, so names must appear in sub-type order for labels and counts to match.
        List<String> list = new List<String>();
        foreach (KeyValuePair<int, BaseAchievementTemplate> p in MainScript.GetDataBase.achieve)
        {
            BaseAchievementTemplate tp = p.Value;
            if (tp.m_nId == 0)
            {
                continue;
            }
            if (tp.m_nType == type && !list.Contains(tp.m_strSubTypeName))
            {
                list.Add(tp.m_strSubTypeName);
            }
        }
        return list;
    }
    /// <summary>
    /// 获取指定类型和子类型的成就数量
    /// </summary>
    /// <param name="type"></param>
    /// <param name="subType"></param>
    /// <returns></returns>
    private int GetAchieveSubTypeNum(int type, int subType)
    {
        // Gives the total shown in each sub-row's "(finished/total)" label.
        int num = 0;
        foreach (KeyValuePair<int, BaseAchievementTemplate> p in MainScript.GetDataBase.achieve)
        {
            BaseAchievementTemplate tp = p.Value;
            if (tp.m_nId == 0)
            {
                continue;
            }
            if (tp.m_nType == type && tp.m_nSubType == subType)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// 根据类型和子类型获得右侧成就列表
    /// </summary>
    /// <param name="type"></param>
    /// <param name="subType"></param>
    private void GetAchieveList(int type, int subType)
    {
        // Rebuilt from scratch on each call, then sorted by ascending ID so the right column
        // follows ID order.
        m_listAchieve.Clear();
        foreach (KeyValuePair<int, BaseAchievementTemplate> p in MainScript.GetDataBase.achieve)
        {
            BaseAchievementTemplate tp = p.Value;
            if (tp.m_nId == 0)
            {
                continue;
            }
            if (tp.m_nType == type && tp.m_nSubType == subType)
            {
                m_listAchieve.Add(tp);
            }
        }
        m_listAchieve.Sort(CompAchieveByID);
    }

    /// <summary>
    /// 成就ID排序----比较函数
    /// </summary>
    /// <param name="a1"></param>
    /// <param name="a2"></param>
    /// <returns></returns>
    private static int CompAchieveByID(BaseAchievementTemplate a1, BaseAchievementTemplate a2)
    {              
        // Ascending ID order for List.Sort.
        return (a1.m_nId).CompareTo(a2.m_nId);
    }

    /// <summary>
    /// Ascending integer order for sorting owned title IDs.
    /// </summary>
    private static int CompTitleByID(int title1, int title2)
    {
        return (title1).CompareTo(title2);
    }

    /// <summary>
    /// 更新主类型的折叠状态
    /// </summary>
    /// <param name="index"></param>
    private void UpdateTypeParent(int index)
    {
        // The chosen row gets the "btnl_01" background and a possibly rotated arrow. All other
        // rows reset to the unrotated arrow and "btnl_02".
        for (int i = 0; i < MAX_ACHIEVE_TYPE; i++)
        {
            Transform t = m_achieveMoveLeft.FindChild("AchieveParent" + i);
            t.FindChild("LabelInfo").GetComponent<UILabel>().color = GameColor.YELLOW;     // 主按钮
            if (i == index)
            {
                float ry = m_bLeftOpen ? 0.0f : -90.0f;
                // The angle uses the state before the toggle below. Re-clicking an open row, which
                // is about to close, gets 0°; anything else gets -90°.
                if (m_preLeftIndex == index && m_bLeftOpen)     // 连续点击同一个主标签页，收缩箭头
                {
                    ry = 0.0f;
                }
                else
                {
                    ry = -90.0f;        // 新的按钮，显示默认图片
                }

                t.FindChild("SpDir").localRotation = Quaternion.AngleAxis(ry, Vector3.forward);
                t.FindChild("SpBg").GetComponent<UISprite>().spriteName = "btnl_01";
            }
            else
            {
                t.FindChild("SpDir").localRotation = Quaternion.identity;
                t.FindChild("SpBg").GetComponent<UISprite>().spriteName = "btnl_02";
            }
        }

        Transform parent = null;
        Transform preParent = null;
        // Sub-types of the chosen type (index + 1), each taking an 85-unit row below it when
        // expanded.
        int subNum = GetSubTypeNum(index + 1);
        // Same row clicked again: toggle between expanded and collapsed.
        if (m_preLeftIndex == index)
        {
            m_bLeftOpen = !m_bLeftOpen;
            parent = m_achieveMoveLeft.FindChild("AchieveParent" + index);
            if (m_bLeftOpen)
            {
                LoadSubType(index + 1, parent.localPosition.y);       // 子类型从1开始
                for (int i = index + 1; i < MAX_ACHIEVE_TYPE; i++)
                {
                    Transform t = m_achieveMoveLeft.FindChild("AchieveParent" + i);
                    // Rows below are pushed down past the sub-rows. With index 2 and 3 sub-types,
                    // row 3 moves to parentY - (1 + 3) * 85 = parentY - 340.
                    t.localPosition = new Vector3(0.0f, parent.localPosition.y - (i - index + subNum) * 85, -1);
                }
            }
            else
            {
                for (int i = index + 1; i < MAX_ACHIEVE_TYPE; i++)
                {
                    Debug.Log("parent Index:" + i);
                    Transform t = m_achieveMoveLeft.FindChild("AchieveParent" + i);
                    // Collapsing restores the regular spacing: row i sits at parentY - (i - index)
                    // * 85.
                    t.localPosition = new Vector3(0.0f, parent.localPosition.y - (i - index) * 85, -1);
                }
                DeleteSubType();
            }
        }
        else   // 不同子标签的切换
        {
            parent = m_achieveMoveLeft.FindChild("AchieveParent" + index);
            preParent = m_achieveMoveLeft.FindChild("AchieveParent" + m_preLeftIndex);
            int num = 0;
            if (m_bLeftOpen)
            {
                // 之前的小类型位置纠正
                if (m_preLeftIndex != MAX_ACHIEVE_TYPE - 1)
                {
                    for (int i = m_preLeftIndex + 1; i < MAX_ACHIEVE_TYPE; i++)
                    {
                        Transform t = m_achieveMoveLeft.FindChild("AchieveParent" + i);
                        t.localPosition = new Vector3(0.0f, preParent.localPosition.y - (num + 1) * 85, -1);
                        num++;
                    }
                }
                DeleteSubType();

                // 加载新的小类型
                LoadSubType(index + 1, parent.localPosition.y);
                num = 0;
                for (int i = index + 1; i < MAX_ACHIEVE_TYPE; i++)
                {
                    Transform t = m_achieveMoveLeft.FindChild("AchieveParent" + i);
                    t.localPosition = new Vector3(0.0f, parent.localPosition.y - (num + 1 + subNum) * 85, -1);
                    num++;
                }
            }
            else
            {
                // 新的小类型加载
                LoadSubType(index + 1, parent.localPosition.y);
                num = 0;
                for (int i = index + 1; i < MAX_ACHIEVE_TYPE; i++)
                {
                    Transform t = m_achieveMoveLeft.FindChild("AchieveParent" + i);
                    t.localPosition = new Vector3(0.0f, parent.localPosition.y - (num + 1 + subNum) * 85, -1);
                    num++;
                }
            }
            // After a switch to another row, that row is always left expanded.
            m_bLeftOpen = true;
        }
        // Kept 0-based, for toggle detection here and for the type used by
        // Achive_LeftSubBtn_Event.
        m_preLeftIndex = index;
    }

    /// <summary>
    /// 加载主类型
    /// </summary>
    /// <param name="index"></param>
    private void LoadParentType(int index)
    {
        // Builds eight rows 85 apart from y = 225. Button index i is 0-based, so
        // Achive_LeftBtn_Event receives 0–7.
        GameObject parentPrefab = Resources.Load("Windows/AchievePanel/AchieveParent") as GameObject;
        for (int i = 0; i < MAX_ACHIEVE_TYPE; i++)
        {
            GameObject parent = Instantiate(parentPrefab) as GameObject;
            for (int n = 0; n < parent.transform.childCount; n++)
            {
                parent.transform.GetChild(n).gameObject.layer = UI_LAYER;
            }
            parent.GetComponent<UIGameButtonMessage>().index = i;

            parent.name = "AchieveParent" + i;
            Transform t = parent.transform;
            t.parent = m_achieveMoveLeft;
            t.localPosition = new Vector3(0, 225 - i * 85, -1);
            t.localScale = Vector3.one;

            t.FindChild("LabelInfo").GetComponent<UILabel>().text = m_achieveType[i];
        }
        m_achieveMoveLeft.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    /// <summary>
    /// 删除所有成就子类型
    /// </summary>
    private void DeleteSubType()
    {
        // Matches any child whose name contains "Sub". Unity's Destroy takes effect at the end of
        // the frame, so childCount and child indices stay stable during the loop.
        for (int i = 0; i < m_achieveMoveLeft.childCount; i++)
        {
            Transform t = m_achieveMoveLeft.GetChild(i);
            if (t.name.Contains("Sub"))
            {
                Destroy(t.gameObject);
            }
        }
    }

    /// <summary>
    /// 加载子类型
    /// </summary>
    /// <param name="index"></param>
    private void LoadSubType(int type, float posY)
    {
        // Old sub-rows are removed first. Sub-row i goes to posY - (i + 1) * 85, directly under
        // its main row at posY.
        DeleteSubType();

        List<String> list = GetSubNameList(type);

        GameObject subPrefab = Resources.Load("Windows/AchievePanel/AchieveSub") as GameObject;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject sub = Instantiate(subPrefab) as GameObject;
            for (int n = 0; n < sub.transform.childCount; n++)
            {
                sub.transform.GetChild(n).gameObject.layer = UI_LAYER;
            }
            // Decoded by Achive_LeftSubBtn_Event as sub-type i + 1 of this type.
            sub.GetComponent<UIGameButtonMessage>().index = 100 * type + i;

            sub.name = "AchieveSub" + i;
            Transform t = sub.transform;
            t.parent = m_achieveMoveLeft;
            t.localPosition = new Vector3(0.0f, posY - (i + 1) * 85, -1);
            t.localScale = Vector3.one;

            int finishNum = 0;
            int totalNum = 0;
            finishNum = GetSubFinishNum(type, i + 1);
            totalNum = GetAchieveSubTypeNum(type, i + 1);
            t.FindChild("LabelName").GetComponent<UILabel>().text = list[i];     // 子类型按钮
            // Shows finished and total achievements, for example "(2/5)".
            t.FindChild("LabelNum").GetComponent<UILabel>().text = "(" + finishNum + "/" + totalNum + ")";     // 子类型按钮
            t.FindChild("SpSelected").gameObject.SetActive((i + 1) == type ? true : false);
        }
    }

    /// <summary>
    /// 更新左侧子按钮箭头方向,预留给回调函数使用：退出左侧时也需要使用
    /// </summary>
    /// <param name="subType">当前选中的子类型</param>
    private void UpdateSubSelectedState(int subType)
    {
        // Sub-row names end in their 0-based position, so "AchieveSub1" is sub-type 2. Only the
        // matching row shows SpSelected.
        if (m_achieveMoveLeft == null)
        {
            return;
        }
        for (int i = 0; i < m_achieveMoveLeft.childCount; i++)       // 未选中还原方向
        {
            Transform t = m_achieveMoveLeft.GetChild(i);
            if (t.name.Contains("AchieveSub"))
            {
                int n = int.Parse(t.name.Replace("AchieveSub", string.Empty));
                bool isSelected = (subType == (n + 1) ? true : false);
                t.FindChild("SpSelected").gameObject.SetActive(isSelected);
            }
        }
    }

    /// <summary>
    /// 添加指定成就列表
    /// </summary>
    /// <param name="achieveSubType"></param>
    private void LoadAchieveInfo(int achieveSubType)
    {
        // Old rows are destroyed (deferred to the end of the frame) before the new ones are added
        // at y = 215 - row * 112.
        m_achieveMoveRight.GetComponent<UIDraggablePanel>().ResetPosition();
        for (int i = 0; i < m_achieveMoveRight.childCount; i++)
        {
            Destroy(m_achieveMoveRight.GetChild(i).gameObject);
        }

        int nRow = 0;
        GameObject itemPrefab = Resources.Load("Windows/AchievePanel/AchieveItem") as GameObject;
        for (int i = 0; i < m_listAchieve.Count; i++)
        {
            BaseAchievementTemplate tpAchieve = m_listAchieve[i];
            // Templates with ID 0, or with a different sub-type from the one requested, get no
            // row.
            if (tpAchieve.m_nId == 0 || tpAchieve.m_nSubType != achieveSubType)
            {
                continue;
            }

            GameObject item = Instantiate(itemPrefab) as GameObject;
            for (int n = 0; n < item.transform.childCount; n++)
            {
                item.transform.GetChild(n).gameObject.layer = UI_LAYER;
            }
            // The row name carries the achievement ID.
            item.name = "AchieveItem" + m_listAchieve[i].m_nId;
            Transform t = item.transform;
            t.parent = m_achieveMoveRight;
            t.localPosition = new Vector3(-7, 215 - nRow * 112, -1);
            t.localScale = Vector3.one;

            // Finished state comes from the server data received with AchieveAll.
            bool isFinish = m_GameSocket.m_achievementMsg.m_allInfo.IsFinish(tpAchieve.m_nId);

            InitAchieveInfo(t, tpAchieve, isFinish);

            nRow++;
        }
    }

    /// <summary>
    /// 初始化某个成就项的信息
    /// </summary>
    /// <param name="transAchieve">父控件</param>
    /// <param name="tpAchieve">待添加的成就</param>
    /// <param name="isFinish">完成状态</param>
    private void InitAchieveInfo(Transform transAchieve, BaseAchievementTemplate tpAchieve, bool isFinish)
    {
        // Finished achievements are drawn white with a yellow title; unfinished ones are gray with
        // a dark title.
        Color c = isFinish ? Color.white : Color.gray;
        UILabel label;

        label = transAchieve.FindChild("LabelExInfo").GetComponent<UILabel>();
        string str = string.Empty;
        int titleID = tpAchieve.m_nTitleID;
        // The title-reward line appears only when the template names a nonzero title ID that
        // exists in the table; otherwise it is empty.
        if (titleID != 0 && MainScript.GetDataBase.title.ContainsKey(titleID))
        {
            str = "称号奖励：" + MainScript.GetDataBase.title[titleID].m_strName;
        }
        label.text = str;
        label.color = c;

        label = transAchieve.FindChild("LabelInfo").GetComponent<UILabel>();
        label.text = tpAchieve.m_strDesc;
        label.color = c;

        label = transAchieve.FindChild("LabelMoneyNum").GetComponent<UILabel>();
        label.text = tpAchieve.m_nReputation.ToString();
        label.color = c;

        label = transAchieve.FindChild("LabelTitle").GetComponent<UILabel>();
        label.text = tpAchieve.m_strName;
        label.color = isFinish ? GameColor.YELLOW : GameColor.BTN_DARK;

        // The atlas is chosen from the icon name, and the same name is used as the sprite name.
        UIAtlas atlas = GetIconAtlas(tpAchieve.m_strIcon);
        UISprite sp = transAchieve.FindChild("SpIcon").GetComponent<UISprite>();
        sp.atlas = atlas;
        sp.spriteName = tpAchieve.m_strIcon;
        sp.color = c;

        transAchieve.FindChild("SpFinish").gameObject.SetActive(isFinish);

        UISprite spNameBg = transAchieve.FindChild("SpNameBg").GetComponent<UISprite>();
        spNameBg.color = c;
    }

    /// <summary>
    /// 通过icon的名称判断是使用哪个图集
    /// </summary>
    /// <param name="iconName"></param>
    /// <returns></returns>
    private UIAtlas GetIconAtlas(string iconName)
    {
        // Examples: "icon_12" → 3 (contains "icon_1"), "icon_5" → 0, "icn_partner…" → 0, a name
        // containing "pnrskill" → 1, one containing "acticn" → 2, anything else → 0.
        int atlasIndex = 0;        // 默认图集
        if (iconName.Contains("icon_") || iconName.Contains("icn_partner"))
        {
            if (iconName.Contains("icon_1") || iconName.Contains("icon_2"))       // 也加载图集3
            {
                atlasIndex = 3;
            }
            else
            {
                atlasIndex = 0;
            }
        }
        else if (iconName.Contains("pnrskill"))
        {
            atlasIndex = 1;
        }
        else if (iconName.Contains("acticn"))
        {
            atlasIndex = 2;
        }

        // atlasIndex is 0–3 here. The atlases are loaded on demand when the static array is null,
        // for example when a popup appears after the window was closed.
        if (atlasIndex >= 0 && atlasIndex < MAX_ATLAS_NUM)
        {
            if (m_arrAtlas == null)
            {
                LoadAtlas();
            }
            return m_arrAtlas[atlasIndex];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 部分icon图标名称与现有图集图标不匹配，需转换并获取正确名称
    /// </summary>
    /// <param name="iconName"></param>
    /// <returns></returns>
    private string GetIconName(string iconName)
    {
        // Replaces the first three characters: "icn_partner5" becomes "icon" + "_partner5" =
        // "icon_partner5".
        string icName = iconName;
        if (iconName.Contains("icn_partner"))
        {
            icName = "icon" + iconName.Substring(3);
        }

        return icName;
    }

    /// <summary>
    /// 加载所有成就图集
    /// </summary>
    private void LoadAtlas()
    {
        // Loaded once into the static array, shared by all instances. Each path must name a prefab
        // carrying a UIAtlas component.
        if (m_arrAtlas != null)
        {
            return;
        }

        m_arrAtlas = new UIAtlas[MAX_ATLAS_NUM];
        for (int index = 0; index < MAX_ATLAS_NUM; index++)
        {
            GameObject prefab = Resources.Load(m_atlasPath[index], typeof(GameObject)) as GameObject;
            m_arrAtlas[index] = prefab.GetComponent<UIAtlas>();
        }
    }

    /// <summary>
    /// 游戏界面显示新成就
    /// </summary>
    public void ShowNewAchieve()
    {
        // No popup during battle. The ID comes from the most recent NewAchieve message.
        if(BattleHandle.m_bBattleState)
        {
            return;
        }
        int nAchieveID = m_GameSocket.m_achievementMsg.m_newInfo.nAchieveID;
        if (MainScript.GetDataBase.achieve.ContainsKey(nAchieveID))
        {
            Debug.Log("achieveID:" + nAchieveID);
            // The sound plays before the special-window check, so it is heard even when the popup
            // is suppressed.
            MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50012", false);
            BaseAchievementTemplate tpAchieve = MainScript.GetDataBase.achieve[nAchieveID];
            if (IsSpecialWndOpen())
            {
                return;
            }
            // Earlier popups move up 170 units before the new one is added, so they stack instead
            // of overlapping.
            ResetNewAchievePos();
            GameObject obj = LoadResources.GetResourceObject("Windows/AchievePanel/" + ACHIEVE_NEW, MainScript.GetAnchor.transform);
            // Named exactly so that the Contains(ACHIEVE_NEW) checks in ResetNewAchievePos and
            // DeleteNewAchieve find it.
            obj.name = ACHIEVE_NEW;
            obj.transform.FindChild("LabelTitle").GetComponent<UILabel>().text = tpAchieve.m_strName;
            UISprite sp = obj.transform.FindChild("SpIcon").GetComponent<UISprite>();
            sp.atlas = GetIconAtlas(tpAchieve.m_strIcon);
            sp.spriteName = tpAchieve.m_strIcon;
        }
    }
    /// <summary>
    /// 有新的成就出现时，将之前的新成就飘动下移
    /// </summary>
    private void ResetNewAchievePos()
    {
        // The child count is captured once, before the loop starts.
        for (int i = MainScript.GetAnchor.transform.childCount, j = 0; j < i; j++)
        {
            Transform t = MainScript.GetAnchor.transform.GetChild(j);
            if (t != null && t.name.Contains(ACHIEVE_NEW))
            {
                Vector3 v = t.localPosition;
                t.localPosition = new Vector3(v.x, v.y + 170, v.z);
            }
        }
    }
    /// <summary>
    /// 删除旧有的成就提示
    /// </summary>
    private void DeleteNewAchieve()
    {
        if (MainScript.GetAnchor == null)
        {
            return;
        }
        // Same name match as ResetNewAchievePos. Destroy is deferred to the end of the frame, so
        // the captured count stays valid.
        for (int i = MainScript.GetAnchor.transform.childCount, j = 0; j < i; j++)
        {
            Transform t = MainScript.GetAnchor.transform.GetChild(j);
            if (t.name.Contains(ACHIEVE_NEW))        // 之前添加的已成就提示
            {
                Destroy(t.gameObject);
            }
        }
    }


    /// <summary>
    /// 判断是否打开了其他窗口
    /// </summary>
    /// <returns></returns>
    private bool IsSpecialWndOpen()
    {
        // The popup is suppressed while any of these windows reports open; each flag is read from
        // its component on the UI anchor.
        if (MainScript.GetAnchor.GetComponent<UIGamePartnerHandle>().m_IsPanelOpen
            || MainScript.GetAnchor.GetComponent<UIDailyKnifeHandle>().m_IsOpen
            || MainScript.GetAnchor.GetComponent<LoginRewardsHandle>().m_isOpen
            || MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().m_isBeginOpen
            || MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().m_isActiveOpen)      // 非固定不常用窗口
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 称号装备完成通知服务端
    /// </summary>
    public void UpdateEquip()
    {
        // sResult 0 means success and 1 failure; other values are ignored. Setting it to -1 after
        // handling makes a repeated call do nothing.
        int resultState = m_GameSocket.m_achievementMsg.m_equipInfo.sResult;
        if (resultState == 0)
        {
            m_GameSocket.m_achievementMsg.m_equipInfo.sResult = -1;

            int equipedTitleID = m_GameSocket.m_achievementMsg.m_equipInfo.nTitleID;
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("装备称号成功", new Vector3(0, 0, -0.1f));

            // The local role copy is updated, so later title-list refreshes see the new equipped
            // title.
            m_GameSocket.m_roleMessage.m_roleInfoNode.nTitleID = equipedTitleID;
            m_preTitleID = equipedTitleID;
            Role play = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().play;
            // Also shows the new title on the player's character.
            MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().SetPlayRoleTitle(equipedTitleID, play);
            UpdateTitleList(m_preTitleID);
            UpdateTitleAttr(m_preTitleID);
        }
        else if (resultState == 1)
        {
            m_GameSocket.m_achievementMsg.m_equipInfo.sResult = -1;
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("装备称号失败", new Vector3(0, 0, -0.1f));
        }
    }

    /// <summary>
    /// 称号升级
    /// </summary>
    public void UpdateLevelup()
    {
        Debug.Log("称号升级:" + m_GameSocket.m_achievementMsg.m_levelupInfo.sResult);
        // Only result 0 refreshes. The level-up row, the track and the stats then read the new ID
        // from GetIDCanLevelup.
        if (m_GameSocket.m_achievementMsg.m_levelupInfo.sResult == 0)
        {
            UpdateLevelupTitleList();
            UpdateTitleLevel();
            UpdateTitleAttr(m_preTitleID);
        }
    }

    /// <summary>
    /// 新成就提示点击后打开成就窗口
    /// </summary>
    public void NewAchieve_Event()
    {
        // Reuses the normal open path, which resets to the achievement tab and requests fresh
        // data.
        OpenAchivementWnd();
    }

    /// <summary>
    /// 通知服务端获得成就信息
    /// </summary>
    public void SendGetAchivementInfo()
    {
        // Caches the tab-button panel used by the two tab handlers. The window must exist;
        // OpenAchivementWnd, the only caller here, creates it first.
        _btnPanel = m_achievementWnd.transform.FindChild("BtnPanel");

        // The request has an empty body (GetByteLenght(0)). The window is filled once AchieveAll
        // is received.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 27, 1);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 装备称号
    /// </summary>
    /// <param name="nTitleID"></param>
    public void SendEquipTitle(int nTitleID)
    {
        // The body is a single int, the title ID; the outcome is handled in UpdateEquip.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 27, 4);
        m_GameSocket.m_SendCache.WriteInt(nTitleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 升级称号
    /// </summary>
    /// <param name="titleID"></param>
    public void SendAchieveLevelup(int titleID)
    {
        // Requests the next ID, so 11005 becomes 11006. With 11001 and 20, IDs of 11021 or more
        // show a tip instead of being sent.
        int nTitleID = titleID + 1;
        if (titleID >= START_LEVELUP_ID + MAX_ACHIEVE_LEVEL)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("称号已升至最高级", new Vector3(0, 0, -0.1f));
            return;
        }

        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 27, 5);
        m_GameSocket.m_SendCache.WriteInt(nTitleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 查询指定ID是否处于当前可升级ID系列
    /// </summary>
    /// <param name="titleID"></param>
    /// <returns></returns>
    private bool IsIDCanLevelup(int titleID)
    {
        // Compares first characters only: 11005 → '1' → true, 2003 → '2' → false, and a negative
        // ID starts with '-' → false.
        string tmp = titleID.ToString();
        if (tmp.Length > 0 && tmp[0] == START_LEVELUP_ID.ToString()[0])
        {
            return true;
        }
        return false;
    }

    // 从服务端收到 
    public void ReceiveData(ReceiveState state)
    {
        // Dispatches to the UIGameAchievementHandle component on the UI anchor rather than to this
        // instance; other states are ignored.
        switch (state)
        {
            case ReceiveState.NewAchieve:
                {
                    MainScript.GetAnchor.GetComponent<UIGameAchievementHandle>().ShowNewAchieve();
                }
                break;
            case ReceiveState.AchieveAll:
                {
                    MainScript.GetAnchor.GetComponent<UIGameAchievementHandle>().UpdateAchieve();
                }
                break;
            case ReceiveState.TitleEquip:
                {
                    MainScript.GetAnchor.GetComponent<UIGameAchievementHandle>().UpdateEquip();
                }
                break;
            case ReceiveState.TitleLevelup:
                {
                    MainScript.GetAnchor.GetComponent<UIGameAchievementHandle>().UpdateLevelup();
                }
                break;
        }
    }
}
