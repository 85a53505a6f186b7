/*
 * Drives the client side of multiplayer dungeons: a selection panel that lists dungeons by
 * template id and difficulty, a four-slot team room with invites, recruiting, locking and chat, a
 * boss health bar and timer during the fight, a result screen with card flips, and a revive
 * prompt. Requests go out through GameSocket's send cache in the order BeginWrite, payload writes,
 * EndWrite, Send. Replies come in through ReceiveData and ReceiveSceneData, which route each
 * ReceiveState to a handler that reads the matching node from m_RaidMessage or another socket
 * message. m_raidId is the state most steps share: even ids are normal difficulty, the odd id one
 * above is hard, and isHard is kept in step with that parity. Many flows are coroutines that
 * restart themselves after a short wait, either to tick a countdown once per second or to poll
 * until a window exists or the battle has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
/// <summary>
/// Ui game raid handle.
/// @desc 多人副本逻辑 ， 协议参见（组队副本相关协议_v1.5）
/// </summary>
public class UIGameRaidHandle : MonoBehaviour
{
    /// <summary>
    /// Taken from MainScript in Start; every request in this class is written through its
    /// m_SendCache, and every reply handler reads its node from this socket's message objects.
    /// </summary>
    private GameSocket m_GameSocket;
    /// <summary>
    /// Table access taken from MainScript; instance is keyed by dungeon template id, while item and
    /// monster are indexed by item and monster ids.
    /// </summary>
    private DataBase m_DataBase;
    /// <summary>
    /// Dungeon panel, created on demand in OpenRaidWindowRequest and destroyed in CloseRaidPanel;
    /// several team handlers test it for null to decide whether panel UI should be touched at all.
    /// </summary>
    public GameObject m_raidWindow;
    /// <summary>
    /// Accept/decline panel for an invite, created in ShowJoinChoosePanel and destroyed in
    /// CloseJoinPanel.
    /// </summary>
    public GameObject m_joinChooseWindow;
    /// <summary>
    /// Revive prompt, created by BattleFail_Event and destroyed by CloseResurgenceWindow or after a
    /// choice is sent.
    /// </summary>
    public GameObject m_resurgenceWindow;
    /// <summary>
    /// Result panel, created in Account_Event and destroyed by CloseAccount_Event, which also runs
    /// when the flip timer reaches zero.
    /// </summary>
    public GameObject m_accountWindow;
    public GameObject mainPanel;
    /// <summary>
    /// Boss head panel under the main window's WorldBossTopRight node; created by CreateBossPanel
    /// and destroyed by DeleteBossPanel.
    /// </summary>
    public GameObject m_BossHeadWindow;
    /// <summary>
    /// Panel shown by BossTimeEnd when the boss timer runs out; destroyed by CloseBossTimeEnd.
    /// </summary>
    public GameObject m_BossTimeEndWindow;
    /// <summary>
    /// Child groups of m_raidWindow filled by GetAllChild; these sub-panels are shown by moving
    /// them to y 0 and hidden by moving them to y 2000 rather than by deactivating them.
    /// </summary>
    public GameObject Main;
    public GameObject Hard;
    public GameObject Normal;
    public GameObject MapTexture;
    public GameObject Invite;
    public GameObject Team;
    public GameObject BOSSHead;
    public GameObject BOSSLevel;
    public GameObject BOSSName;
    public GameObject LastTimeValue;
    /// <summary>
    /// The four boss health segments, each standing for one quarter of total health;
    /// UpdateBossPanel looks them up again by name instead of using these fields.
    /// </summary>
    public GameObject Current_BloodValue0;
    public GameObject Current_BloodValue1;
    public GameObject Current_BloodValue2;
    public GameObject Current_BloodValue3;
    /// <summary>
    /// The m_raid identifier.   副本模板id
    /// </summary>
    public int m_raidId=24;
    public int m_raidIndex = 0;//左侧按钮的偏移量
    /// <summary>
    /// Static, so one value is shared across instances; SetTeamPanel copies it into m_raidId before
    /// drawing a team, replacing whatever was selected in the panel.
    /// </summary>
    public static int m_sceneId;    //Account界面需要显示的副本id
    public  bool isHard = false;    //当前是否选中的困难
    public bool isLeader = false;   //当前角色是否是队长
    /// <summary>
    /// Pending invites in arrival order; ClickInviteObj always reads index 0, so the oldest invite
    /// is shown first.
    /// </summary>
    ArrayList  m_inviteList;   //副本邀请列表
    /// <summary>
    /// Invite whose join panel is currently showing; JoinEvent reads its team id when the player
    /// answers.
    /// </summary>
    GetInviteNode m_currentInviteNode;  //当前点击的项
    GameObject inviteObj;   //邀请列表图标

    /// <summary>
    /// Seconds before TeamEnterCountDown sends the enter request; StopTeamEnter puts it back to 5.
    /// </summary>
    public int m_enterCountDown = 5;    //副本开启倒计时
    /// <summary>
    /// Reset to 9999 each time the panel opens and overwritten by boss info; any value above 1 lets
    /// BattleFail_Event open the revive window.
    /// </summary>
    public int m_bossLastTime = 9999;   //boss剩余时间
    /// <summary>
    /// Recruit cooldown in seconds, set to 15 by Recruit_Event and counted down by RaidSetTime;
    /// while above zero the release button is drawn disabled.
    /// </summary>
    int m_chatColdDown = 0;//发布聊天冷却时间
    /// <summary>
    /// Counted down by SetProtectTime; while it is above zero the local Role keeps isDead set to
    /// true.
    /// </summary>
    int m_protectTime;//复活无敌时间
    /// <summary>
    /// Seconds left to flip cards; ReceiveSceneData sets it to 45 on a score message and
    /// SetRewardLastTime closes the result panel when it hits zero.
    /// </summary>
    public int m_rewardTime;  //翻牌剩余时间
    /// <summary>
    /// Cards revealed so far on the result screen; compared with m_rewardAllCount in
    /// ShowCardMessage, and both go back to 0 in CloseAccount_Event.
    /// </summary>
    int m_rewardCount = 0;    //奖励的次数计数
    /// <summary>
    /// Number of cards expected: the score message's bCount, doubled for grade 1.
    /// </summary>
    int m_rewardAllCount = 0;    //奖励列表的总个数
    /// <summary>
    /// Defines if is open
    /// @desc 避免点开打开界面按钮之后的面板没有显示出来，再点击多个面板的情况
    /// </summary>
    public bool isApplyOpen = false;
    /// <summary>
    /// Defines if is no response.
    /// @desc 避免面板点开/关闭后未收到服务器信息
    /// </summary>
    bool isApplyResponse = false;
    /// <summary>
    /// Set once this client has created or joined a team; it lets SetTeamPanel draw the team even
    /// if the open-panel reply has not yet set isApplyResponse.
    /// </summary>
    bool isCreateTeam = false;   //是否已经创建队伍(战斗结束回到面板的时候考虑定时)
    /// <summary>
    /// Loaded once in Start and cloned by showRaidChat for each chat line that has no existing item
    /// to reuse.
    /// </summary>
    GameObject m_chatItem;  //副本聊天item的prefab
    /// <summary>
    /// The local player's object; BattleFail_Event and SetProtectTime switch isDead on its Role
    /// component.
    /// </summary>
    GameObject mine;
    // Use this for initialization
    void Start()
    {
        // Caches shared services. m_raidId keeps its field default of 24 until SetRaidId runs one
        // second later through Invoke and replaces it with the level-based template.
        m_GameSocket = MainScript.m_GameSocket;
        m_DataBase = MainScript.GetDataBase;
        mine = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine;
        Invoke("SetRaidId",1f);
        m_chatItem = Resources.Load("Windows/Raid/Chatprefab") as GameObject;
    }
    private void SetRaidId()
    {
        // Same level lookup that InitPara uses when the panel is closed, so both paths start from
        // the same default dungeon.
        m_raidId=GetRaidWithLevel();
    }
    //获取组件
    public void GetAllChild()
    {
        // Every path is resolved under m_raidWindow, so this has to run after the panel prefab is
        // loaded; the handlers that touch Main, Hard, Normal, Team and Invite use these
        // references.
        Main=m_raidWindow.transform.FindChild("Main").gameObject;
        Hard=m_raidWindow.transform.FindChild("Hard").gameObject;
        Normal=m_raidWindow.transform.FindChild("Normal").gameObject;
        MapTexture=m_raidWindow.transform.FindChild("Main/MapTexture").gameObject;
        Invite=m_raidWindow.transform.FindChild("Invite").gameObject;
        Team=m_raidWindow.transform.FindChild("Team").gameObject;
    }
    /// <summary>
    /// Checks the player if is in the raid map
    /// @desc    适应不同副本
    /// </summary>
    /// <returns><c>true</c>, if is in the riad map, <c>false</c> otherwise.</returns>
    public bool IsRiadMap()
    {
        // A scene id counts as a dungeon map when it lies in 24 to 33 or in 40 to 45, both
        // inclusive; for example 41 returns true and 34 returns false.
        RoleInfoNode node = m_GameSocket.m_roleMessage.m_roleInfoNode;
        int mapId = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        if ((mapId >= 24 && mapId <= 33) || (mapId >= 40 && mapId <= 45))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Gets the raid with level.    根据人物等级设置初始副本模板
    /// </summary>
    /// <returns>The raid with level.</returns>
    public int GetRaidWithLevel()
    {
        // 24 is the fallback, so levels below 35 or above 100 also get 24. Each five-level band
        // maps to an even, normal-difficulty template: level 47 falls in 45 to 49 and gets 28, and
        // level 62 gets 40. From 35 to 59 the ids step by 2 from 24; from 60 they continue at 40.
        int templateId = 24;
        RoleInfoNode node = m_GameSocket.m_roleMessage.m_roleInfoNode;
        int level = node.sLevel;
        if (level >= 35 && level < 40)
        {
            templateId = 24;
        }
        else if(level >= 40 && level < 45)
        {
            templateId = 26;
        }
        else if (level >= 45 && level < 50)
        {
            templateId = 28;
        }
        else if (level >= 50 && level < 55)
        {
            templateId = 30; 
        }
        else if (level >= 55 && level < 60)
        {
            templateId = 32; 
        }
        else if (level >= 60 && level < 65)
        {
            templateId = 40;
        }
        else if (level >= 65 && level < 70)
        {
            templateId = 42;
        }
        else if (level >= 70 && level <= 100)
        {
            templateId = 44;
        }
        return templateId;
    }
    #region 界面打开/关闭/奖励列表显示/初始化显示面板（通用的逻辑）/唯一变量释放
    /// <summary>
    /// Opens the riad window request.打开副本窗口请求
    /// </summary>
    public void OpenRaidWindowRequest()
    {
        // Stops daily-task movement first. isApplyOpen blocks repeated opens until InitPara clears
        // it on close, and isApplyResponse is cleared so SetTeamPanel keeps retrying until
        // OpenRaidWindowResponse has run.
        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().StopMove();
        Debug.LogWarning("打开副本界面请求");
        if (isApplyOpen)
            return;
        isApplyResponse = false;
        isApplyOpen = true;
        isHard = false;       //初始设置为普通难度
        mainPanel = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow;
        // The prefab is instantiated only when no panel exists, so repeated requests while it is
        // open reuse the same window.
        if (m_raidWindow == null)
        {
            m_raidWindow = LoadResources.GetResourceObject("Windows/Raid/RaidPanel", MainScript.GetAnchor.transform);
            m_raidWindow.transform.localPosition = new Vector3(0, 0, -13);    //调整窗口的位置   
            MainScript.SetCurOpenUI(m_raidWindow);  //设置为当前打开UI
        }
        // Order matters: children must be found before CreateRaidList builds buttons under Main
        // and before the reply handler touches Main, Normal, Hard and Team.
        GetAllChild();   //获取组件
        CreateRaidList();   //初始化左侧按钮列表
        OpenRiadEvent_Request();
    }
    /// <summary>
    /// Opens the riad event_ request.打开副本界面请求
    /// </summary>
    public void OpenRiadEvent_Request()
    {
        // Sends a header with no payload; the panel contents are filled later by
        // OpenRaidWindowResponse.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 29, 3);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
     /// <summary>
     /// Opens the raid window response.打开副本窗口返回，
     /// </summary>
    public void OpenRaidWindowResponse()
    {
        Debug.Log("打开界面返回");
        Debug.Log("打开副本界面  副本模板id为  ： " + m_raidId);
        // isHard has to match the id's parity before SelectRaid runs, because SelectRaid adds 1 to
        // the normalized id when isHard is true. Example: m_raidId 27 sets isHard, SelectRaid
        // turns 27 into 26 to find the button and back into 27 for the data lookups.
        if (m_raidId % 2 == 0)  //偶数模板id为普通副本
        {
            isHard = false;  //初始设置为普通难度
        }
        else //奇数为困难副本
        {
            isHard = true;  //初始设置为困难难度
        }
        SelectRaid(m_raidId);   //设置当前选中副本
        // The difficulty click moves the matching sub-panel into view and repeats the reward list
        // and remaining-count setup for that mode.
        if (m_raidId % 2 == 0)  //偶数模板id为普通副本
        {
            ClickNormalButton();
        }
        else //奇数为困难副本
        {
            ClickHardButton();
        }
        // The boss timer value goes back to its resting value while the player is in the panel.
        m_bossLastTime = 9999;
        Debug.LogWarning("打开界面是否返回  ： "+isApplyResponse);
        // From here on SetTeamPanel may consume team list messages; before this point it keeps
        // retrying.
        isApplyResponse = true;
        Debug.LogWarning("打开界面是否返回  ： " + isApplyResponse);
        // Chat from an earlier team session is dropped whenever the panel is freshly answered.
        PromptMessage.m_raidChatList.Clear();
    }
    /// <summary>
    /// Creates the raid list.  根据数据库副本列表创建按钮列表
    /// </summary>
    private void CreateRaidList()
    {
        // Only even template ids get a button, so each dungeon appears once under its normal id.
        // Buttons stack 100 units apart from y 237 in the order the table's Keys enumerate: the
        // third button sits at 237 - 200 = 37.
        int offsetY=0;
        int level = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
        GameObject CheckButtons = m_raidWindow.transform.FindChild("Main/CheckButton_Raid").gameObject;
        foreach (int key_value in m_DataBase.instance.Keys)  //此处的Key_value即为副本模板id
        {
            if(key_value%2==0)  //只取副本模板中普通难度副本
            {
                int index=key_value;
                string raidName=m_DataBase.instance[key_value].m_sName;
                int needlevel=m_DataBase.instance[key_value].m_nLv;
                string colorName=string.Empty;
                GameObject obj=LoadResources.GetResourceObject("Windows/Raid/Raid",MainScript.GetAnchor.transform);
                obj.transform.parent=CheckButtons.transform;  //设置父节点

                obj.transform.localPosition=new Vector3(0,237-offsetY*100,-1);   //设置坐标
                // The name 'Raid' plus the template id is how SelectRaid later finds and checks
                // this button.
                obj.transform.name="Raid" + key_value;    //为prefab物体重命名，方便查找
                obj.GetComponent<UICheckbox>().startsChecked = false;    //设置按钮默认状态

                // Entries above the player's level keep collider and checkbox enabled just like
                // reachable ones; only the color tag and sprites differ, so they can still be
                // selected.
                if (level >= needlevel)   //等级达到要求
                {
                    colorName="[e0be61]";   //金色
                    obj.GetComponent<BoxCollider>().enabled=true;
                    obj.GetComponent<UICheckbox>().enabled = true;
                    obj.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btnl_02";
                    obj.transform.FindChild("Checkmark").GetComponent<UISprite>().spriteName = "btnl_01";
                }
                else //等级不足
                {
                    colorName="[969696]";  //灰色
                    obj.GetComponent<BoxCollider>().enabled=true;
                    obj.GetComponent<UICheckbox>().enabled = true;
                    obj.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btnl_03";
                    obj.transform.FindChild("Checkmark").GetComponent<UISprite>().spriteName = "btnl_03";
                }
                obj.transform.FindChild("Name").GetComponent<UILabel>().text=colorName+raidName;   //设置副本名称
                obj.transform.FindChild("Level").GetComponent<UILabel>().text =colorName+"Lv."+needlevel;   //设置副本等级
                //设置事件
                obj.GetComponent<UIGameButtonMessage>().index = key_value;
                // Sharing one radioButtonRoot makes all dungeon buttons behave as a single-choice
                // group.
                obj.GetComponent<UICheckbox>().radioButtonRoot = CheckButtons.transform;
                offsetY++;
            }
        }
    }
    /// <summary>
    /// Inits the reward list.   初始化左下角奖励列表
    /// </summary>
    public void InitRewardList()
    {
        // Rebuilds the reward strip for the current m_raidId: old items are removed, the filtered
        // ids fill the four fixed icons Item1 to Item4 under Main, then one prefab per id is laid
        // out under Team's ItemList.
        GameObject parent = Team.transform.FindChild("ItemList").gameObject;
        ClearRewardList(parent);   //清空按钮列表   

        List<int> rewardList = caculateItemList();    //获取奖励物品列表
        // Indices 0 to 3 are read unconditionally, so the table row must yield at least four ids
        // above 1000 or the list indexer throws.
        for (int j = 1; j <= 4; j++)
        {
            Main.transform.FindChild("Item" + j).GetComponent<UISprite>().spriteName = "icon_" + rewardList[j-1].ToString();
            Main.transform.FindChild("Item" + j).GetComponent<UIGameButtonMessage>().index = rewardList[j-1];
        }
        Debug.LogWarning("设置奖励列表，列表长度为  ： "+rewardList.Count);
        for (int i = 0; i < rewardList.Count; i++)
        {
            // Named ItemPrefab plus its position so ClearRewardList can find it again; items sit
            // 100 units apart from x -200, so the fifth lands at x 200.
            GameObject item = LoadResources.GetResourceObject("Windows/Raid/ItemPrefab", MainScript.GetAnchor.transform);
            item.transform.name = "ItemPrefab" + i;
            item.transform.parent = parent.transform;  //设置父节点
            item.GetComponent<UISprite>().spriteName = "icon_" + rewardList[i].ToString();
            item.GetComponent<UISprite>().MakePixelPerfect();
            item.transform.localPosition = new Vector3(-200 + i * 100, 0, -1);   //设置坐标
            item.GetComponent<UIGameButtonMessage>().index = rewardList[i];
        }
    }
    /// <summary>
    /// Clears the reward list.
    /// </summary>
    /// <param name="parent">Parent.</param>
    public void ClearRewardList(GameObject parent)
    {
        // Children are looked up by the names ItemPrefab0 upward, so this matches lists built by
        // InitRewardList. Unity defers Destroy to the end of the frame, so childCount does not
        // shrink while the loop runs.
        if (parent.transform.childCount != 0)
        {
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                GameObject item = parent.transform.FindChild("ItemPrefab" + i).gameObject;  //获取item
                Destroy(item);   //销毁item
            }
        }
    }
    /// <summary>
    /// Caculates the item list.计算奖励物品列表
    /// @desc副本表中的奖励物品列表要筛选一下，筛去表中为0的物品
    /// </summary>
    /// <returns>The item list.</returns>
    public List<int> caculateItemList()
    {
        // Strips square and curly brackets, then splits on the full-width comma '，', not on ','.
        // Example: '[1001，0，2005]' yields '1001', '0' and '2005'; the 0 fails the > 1000 test,
        // leaving 1001 and 2005. int.Parse throws on any piece that is not a plain number,
        // including one with spaces around a separator that int.Parse does not accept.
        string a = m_DataBase.instance[m_raidId].m_sPropss;
        a = a.Replace("[", string.Empty);
        a = a.Replace("]", string.Empty);
        a = a.Replace("{", string.Empty);
        a = a.Replace("}", string.Empty);
        string[] array = a.Split('，');
        List<int> list = new List<int>();
        for(int i=0;i<array.Length;i++)
        {
            int tempId = int.Parse(array[i]);
            if(tempId>1000)
            {
                list.Add(tempId);
            }
        }
        return list;
    }
    /// <summary>
    /// Raids the item click.奖励列表物品点击
    /// </summary>
    /// <param name="id">Identifier.</param>
    private void RaidItemClick(int id)
    {
        // Builds an item tip from the item table: use level, two description texts and the sale
        // line; a sale price of 0 shows the not-for-sale text instead of a price.
        Debug.Log("当前点击物品的id为  " + id);
        string itemName = m_DataBase.item[id].m_strName;
        string icon = m_DataBase.item[id].m_strIcon;
        int salePrice = m_DataBase.item[id].m_nSalep;
        string sSale = string.Empty;
        if(salePrice==0)
        {
            sSale = "[ff3232]不可出售";
        }
        else
        {
            sSale = "[-]出售价格：[ffe600]" + salePrice;
        }
        string tips = "[-]使用等级：[ffe600]" +m_DataBase.item[id].m_nUseLv+"\n[-]道具效果："+"[-]"+m_DataBase.item[id].m_strTips1+
            "\n[-]道具获得："+"[-]"+m_DataBase.item[id].m_strTips2+"\n"+sSale;
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowTipWindow(itemName, icon, tips);
    }
    /// <summary>
    /// Inits the para.  初始重要一些参数  相当于析构函数
    /// </summary>
    public void InitPara()
    {
        // Clears the flags that gate reopening and team drawing and recomputes m_raidId from the
        // level, so the next open starts on the default dungeon again.
        isLeader = false;
        isApplyOpen = false;
        isCreateTeam = false;
        isApplyResponse = false;
        m_raidId = GetRaidWithLevel();    //重置副本模板id
    }
    /// <summary>
    ///  Closes the raid panel.
    /// </summary>
    public void CloseRaidPanel()
    {
        // After destroying the panel, unused assets are unloaded and a full collection is forced,
        // the same pair the other window-destroying methods here use.
        if (m_raidWindow != null)
        {
            Destroy(m_raidWindow);
            m_raidWindow=null;
        }
        InitPara();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1);
    }
    /// <summary>
    /// Clicks the normal button. 点击普通难度
    /// </summary>
    public void ClickNormalButton()
    {
        //设置按钮状态                    
        Normal.transform.localPosition = new Vector3(0, 0, 0);
        // Normal is moved to y 0 and Hard to y 2000, which is how this panel swaps sub-views.
        Hard.transform.localPosition = new Vector3(0, 2000, 0);
        this.Main.transform.FindChild("CheckButton_Difficulty/Normal").GetComponent<UICheckbox>().isChecked = true;  //设置CheckButton_Difficulty控件状态
        isHard = false;   //当前是否选中油困难
        //设置副本id
        if (m_raidId % 2 != 0)  //偶数模板id为普通副本
        {
            // Hard ids are odd, so subtracting 1 gives the normal id: 27 becomes 26; an even id is
            // left as is.
            m_raidId--;
        }
        Debug.Log("点击普通   当前副本的模板id为  ： " + m_raidId);
        //设置右侧信息面板，设置普通难度的相关信息
        InitRewardList();//设置奖励列表 
        // Runs after the id change, so both the rewards and the remaining count are read for the
        // normal id.
        SetRiadCount();
    }
    /// <summary>
    /// Clicks the hard button. 点击困难难度
    /// </summary>
    public void ClickHardButton()
    {
        //设置按钮状态                    
        Hard.transform.localPosition = new Vector3(0, 0, 0);
        Normal.transform.localPosition = new Vector3(0, 2000, 0);
        this.Main.transform.FindChild("CheckButton_Difficulty/Hard").GetComponent<UICheckbox>().isChecked = true;  //设置CheckButton_Difficulty控件状态
        isHard = true;   //当前是否选中油困难
        //设置副本id
        if (m_raidId % 2 == 0)  //偶数模板id为普通副本
        {
            // The hard id is the normal id plus 1: 26 becomes 27; an odd id is left as is.
            m_raidId++;
        }
        Debug.Log("点击困难   当前副本的模板id为  ： " + m_raidId);
        //设置右侧信息面板，设置困难难度的相关信息
        InitRewardList();//设置奖励列表
        SetRiadCount();
    }
    /// <summary>
    /// Select the raid  右侧button选中状态   /右侧地图信息
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void SelectRaid(int id)
    {
        //根据副本id转为普通副本id
        if(id%2!=0)
        {
            // Normalized to the even id because only normal ids have buttons (Raid26, not Raid27);
            // the id is raised again below when isHard is set.
            id--;
        }
        //设置按钮状态
        this.Main.transform.FindChild("CheckButton_Raid/Raid" + id).GetComponent<UICheckbox>().isChecked = true;
        //spring panel定位
        if (id > 40)  //6个按钮显示一页,防止显示出现bug
        {
            // For ids above 40 the list is scrolled: offset is half the table size minus 6 visible
            // buttons, moved 90 units per step. With 16 table rows the offset is 16 / 2 - 6 = 2
            // and the panel moves by 180.
            int offset = m_DataBase.instance.Count / 2 - 6;      //偏移值，100是一个button的宽度 
            this.Main.transform.FindChild("CheckButton_Raid").GetComponent<UIDraggablePanel>().ResetPosition();
            this.Main.transform.FindChild("CheckButton_Raid").GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, offset * 90, 0));
        }
        //设置副本Id
        if (isHard)  //选团为困难难度，需要+1，右侧的副本信息表中的都是困难难度的副本id
        {
            // Hard mode restores the odd id, so m_raidId always follows the difficulty currently
            // selected.
            id++;
        }
        m_raidId = id;
        Debug.Log("点击左侧按钮   副本的id为  ： " + m_raidId);
        //设置小地图贴图
        string mapName = m_DataBase.instance[m_raidId].m_sSmallmap;
        Debug.Log("小地图的名称为  ： "+mapName);
        UITexture mapTexture = m_raidWindow.transform.Find("Main/MapTexture").GetComponent<UITexture>();
        // Loads Map/MimiMap/<name> as a Texture2D from Resources. The z change below is relative,
        // so each call moves the texture another 0.1 toward negative z.
        mapTexture.material.mainTexture = Resources.Load("Map/MimiMap/" + mapName, typeof(Texture2D)) as Texture2D;//主角地图
        mapTexture.transform.localPosition = mapTexture.transform.localPosition + new Vector3(0, 0, -0.1f);
        Team.transform.FindChild("RaidName").GetComponent<UILabel>().text =m_DataBase.instance[m_raidId].m_sName;
        //设置奖励列表
        InitRewardList();
        SetRiadCount();
    }
    /// <summary>
    /// Sets the riad count.设置副本剩余次数
    /// </summary>
    public void SetRiadCount()
    {
        // Looks for m_raidId in the server's raid list. On a match the label shows the node's
        // shared bHardCount or bNormalCount, not a per-raid value, and the action buttons are
        // enabled; with no match the labels show the locked text and the buttons are disabled. A
        // match is possible only for the id of the current difficulty.
        RaidListNode node=m_GameSocket.m_RaidMessage.m_RaidListNode;
        bool isFind = false;
        Debug.Log("设置副本次数  ，列表长度为  ： "+node.bRaidLen);
        for (int i = 0; i < node.bRaidLen;i++)
        {
            if(m_raidId==node.raidList[i].nRiadId)
            {
                if (isHard)   //困难
                {
                    Hard.transform.FindChild("residue_value").GetComponent<UILabel>().text = node.bHardCount.ToString();   //设置困难副本的剩余次数
                    Team.transform.FindChild("residue_value").GetComponent<UILabel>().text = node.bHardCount.ToString();    //设置困难副本的剩余次数
                    Debug.LogWarning("副本id为  ： "+m_raidId+"  剩余次数为  ： "+node.bHardCount.ToString());
                    SetHardButtonState(true);
                }
                else   //普通
                {
                    Normal.transform.FindChild("residue_value").GetComponent<UILabel>().text = node.bNormalCount.ToString();   //设置普通副本剩余次数
                    Debug.LogWarning("副本id为  ： "+m_raidId+"  剩余次数为  ： "+node.bNormalCount.ToString());
                    SetNormalButtonState(true);
                }
                isFind = true;
            }
        }
        if(!isFind)   //没有找到，初始为尚未解锁
        {
             if (isHard)   //困难
             {
                Hard.transform.FindChild("residue_value").GetComponent<UILabel>().text = "[ff3232]尚未解锁";   //设置困难副本的剩余次数
                Team.transform.FindChild("residue_value").GetComponent<UILabel>().text = "[ff3232]尚未解锁";    //设置困难副本的剩余次数
                SetHardButtonState(false);
             }
             else   //普通
             {
                Normal.transform.FindChild("residue_value").GetComponent<UILabel>().text = "[ff3232]尚未解锁";   //设置普通副本剩余次数
                SetNormalButtonState(false);
             }
        }
    }
    /// <summary>
    /// Sets the hard button state.设置困难模式下界面的按钮状态
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
    public void SetHardButtonState(bool state)
    {
        // true enables the colliders and normal sprites on create and quick-join; false turns the
        // colliders off so clicks are ignored and greys the labels. The requirement line is
        // colored only in the enabled state.
        GameObject createButton = Hard.transform.FindChild("CreateButton").gameObject;
        GameObject fastButton = Hard.transform.FindChild("JoinButton").gameObject;
        if (state)
        {
            //设置创建队伍按钮
            createButton.GetComponent<BoxCollider>().enabled = true;
            createButton.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            createButton.GetComponentInChildren<UILabel>().text = "[-]创建队伍";
            //设置快速加入按钮
            fastButton.GetComponent<BoxCollider>().enabled = true;
            fastButton.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            fastButton.GetComponentInChildren<UILabel>().text = "[-]快速加入";
            //设置需求条件
            Hard.transform.FindChild("needCondition_value").GetComponent<UILabel>().text = "[32b432]通关普通难度";
        }
        else
        {
            createButton.GetComponent<BoxCollider>().enabled = false;
            createButton.GetComponentInChildren<UISprite>().spriteName = "btn_02";
            createButton.GetComponentInChildren<UILabel>().text = "[969696]创建队伍";
            fastButton.GetComponent<BoxCollider>().enabled = false;
            fastButton.GetComponentInChildren<UISprite>().spriteName = "btn_02";
            fastButton.GetComponentInChildren<UILabel>().text ="[969696]快速加入";
            Hard.transform.FindChild("needCondition_value").GetComponent<UILabel>().text = "[-]通关普通难度";
        }
    }
    /// <summary>
    /// Sets the normal button state.  设置普通模式下界面的按钮状态
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
    public void SetNormalButtonState(bool state)
    {
        // Same pattern as SetHardButtonState for the single enter button of normal difficulty.
        GameObject startButton= Normal.transform.FindChild("StartButton").gameObject;
        if (state)
        {
            startButton.GetComponent<BoxCollider>().enabled = true;
            startButton.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            startButton.GetComponentInChildren<UILabel>().text = "[-]进入副本";
        }
        else
        {
            startButton.GetComponent<BoxCollider>().enabled = false;
            startButton.GetComponentInChildren<UISprite>().spriteName = "btn_02";
            startButton.GetComponentInChildren<UILabel>().text = "[969696]进入副本";
        }
    }
    /// <summary>
    /// Rias the open_ event.   副本解锁事件  做成系统提示（eg.xx副本开启）
    /// </summary>
    public void RiadOpen_Event()
    {
        Debug.Log("副本解锁事件！！");
        // Only reads and logs the unlocked id; no UI changes here.
        RaidOpenNode node = m_GameSocket.m_RaidMessage.m_RaidOpenNode;
        int raidId = node.nRiadId;
        Debug.LogWarning("副本id为 ： "+raidId);
    }
    /// <summary>
    /// Enters the raid_ event.  进入副本事件
    /// </summary>
    public void EnterRaid_Event()
    {
        //发送进入副本请求
        RoleInfoNode node = m_GameSocket.m_roleMessage.m_roleInfoNode;
        // Client-side gate on the selected dungeon's required level; only when it passes is the
        // enter request sent. TeamEnter_Event and the countdown send the same request without this
        // check.
        int playerLevel = node.sLevel;
        int needLevel = m_DataBase.instance[m_raidId].m_nLv;
        if (playerLevel < needLevel)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("等级不足无法进入副本",new Vector3(0,0,-1)); 
            return;
        }
        RaidEnterRequest();
    }
    public void TeamEnter_Event()
    {
        // Sends the enter request without the level check done by EnterRaid_Event.
        RaidEnterRequest();
    }
    public void RaidEnterRequest()
    {
        // Payload is m_raidId written as a short, while the team requests write it as an int.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0), 29, 1);
        Debug.LogWarning("副本id为  ： "+(short)m_raidId);
        m_GameSocket.m_SendCache.WriteShort((short)m_raidId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    public IEnumerator TeamEnterCountDown()
    {
        // 倒计时五秒，若没有准备发送进入副本请求
        if(m_enterCountDown<=0)
        {
            m_enterCountDown=0;
            RaidEnterRequest();
            yield break;
        }
        Debug.LogWarning("多人副本开启倒计时 ： "+m_enterCountDown);
        yield return new WaitForSeconds(1);
        m_enterCountDown--;    //每个1秒减一
        StartCoroutine("TeamEnterCountDown");
    }
    public void StopTeamEnter()
    {
        // Stopping by name works because the countdown restarts itself by name; the counter
        // returns to 5 for the next round.
        StopCoroutine("TeamEnterCountDown");
        m_enterCountDown = 5;
    }
    /// <summary>
    /// Creates the boss panel.生成BOSS血条
    /// </summary>
    /// <param name="raidId">Raid identifier.</param>
    public IEnumerator CreateBossPanel(int raidId)
    {
        // Polls every 0.5 s until the main window exists. An unknown raid id stops before the boss
        // panel is created; an unknown boss id stops after it is created but before it is filled.
        // Otherwise the panel goes under WorldBossTopRight at x -280 and gets head, level and name
        // from the monster table.
        if (MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow!=null)
        {
            if (!m_DataBase.instance.ContainsKey(raidId))
            {
                Debug.Log("副本id  不存在！");
                yield break;
            }
            if (m_BossHeadWindow == null)
            {
                m_BossHeadWindow = LoadResources.GetResourceObject("Windows/Raid/BossHeadPanel", MainScript.GetAnchor.transform);
                mainPanel = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow;
                m_BossHeadWindow.transform.parent=mainPanel.transform.FindChild("WorldBossTopRight");
                m_BossHeadWindow.transform.localPosition = new Vector3(-280, 0, -1);
            }
            MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().MoveOutIcon();
            // Square brackets are removed before parsing, so only a single number may remain;
            // anything else makes int.Parse throw.
            string BossId = m_DataBase.instance[raidId].m_nBoss;   //获取bossid
            BossId = BossId.Replace("[", string.Empty);
            BossId = BossId.Replace("]", string.Empty);
            Debug.Log("初始化boss信息   当前的副本id为  ： " + raidId + "  bossid为  ： " + BossId);
            int bossId = int.Parse(BossId);
            if (!m_DataBase.monster.ContainsKey(bossId))
            {
                Debug.Log("boss id  不存在！");
                yield break;
            }
            //初始化窗口元素
            BOSSHead = m_BossHeadWindow.transform.FindChild("BOSSHead").gameObject;
            BOSSLevel = m_BossHeadWindow.transform.FindChild("BOSSLevel").gameObject;
            BOSSName = m_BossHeadWindow.transform.FindChild("BOSSName").gameObject;
            LastTimeValue = m_BossHeadWindow.transform.FindChild("LastTimeValue").gameObject;
            Current_BloodValue0 = m_BossHeadWindow.transform.FindChild("Current_BloodValue0").gameObject;
            Current_BloodValue1 = m_BossHeadWindow.transform.FindChild("Current_BloodValue1").gameObject;
            Current_BloodValue2 = m_BossHeadWindow.transform.FindChild("Current_BloodValue2").gameObject;
            Current_BloodValue3 = m_BossHeadWindow.transform.FindChild("Current_BloodValue3").gameObject;
            //根据表内信息设置BOSS头像
            BOSSHead.GetComponent<UISprite>().spriteName = m_DataBase.monster[bossId].m_strHead;
            BOSSHead.GetComponent<UISprite>().MakePixelPerfect();
            //根据表内信息设置BOSS等级
            BOSSLevel.GetComponent<UILabel>().text = m_DataBase.monster[bossId].m_nLevel.ToString();
            //根据表内信息设置BOSS姓名
            BOSSName.GetComponent<UILabel>().text = m_DataBase.monster[bossId].m_strName;
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(CreateBossPanel(raidId));
    }
    /// <summary>
    /// Updates the boss panel.更新BOSS面板  包括BOSS血量刷新及剩余时间的设定
    /// </summary>
    public void UpdateBossPanel()
    {
        Debug.LogWarning("更新boss信息");
        //初始窗口移动到初始显示位置
        if(m_BossHeadWindow!=null)
        {
            // Moves the head panel from x -280, where CreateBossPanel put it, to x -730.
            m_BossHeadWindow.transform.localPosition = new Vector3(-730, 0, -1);
        }
        RaidBossInfoNode node = m_GameSocket.m_RaidMessage.m_RaidBossInfoNode;
        int allBlood = node.nAllBlood;
        int currentBlood = node.nNowBlood;
        int lastTime = node.nLastTime;
        Debug.LogWarning("总血量 ： " + allBlood + "  当前血量 ： " + currentBlood + "  剩余时间  ： "+lastTime);
        m_bossLastTime = lastTime;

        // A zero time starts the end-of-time sequence, which itself waits until the battle is
        // over.
        if(lastTime==0)
        {
            StartCoroutine(BossTimeEnd());
        }

        // Stopped first so only one per-second timer is active; both calls use the name, which
        // StopCoroutine(string) requires.
        StopCoroutine("SetBossLastTime");
        StartCoroutine("SetBossLastTime");
        if (m_BossHeadWindow == null)
            return;
        // Four segments each cover one quarter of allBlood. With allBlood 1000 and currentBlood
        // 600, segments 0 and 1 are full since 600 > 250 and 600 > 500, and segment 2 gets (600 -
        // 500) / 250 = 0.4. The 0.25f factors make the division float, not integer.
        for (int i = 0; i < 4;i++)
        {
            UIFilledSprite blood = m_BossHeadWindow.transform.FindChild("Current_BloodValue" + i).GetComponent<UIFilledSprite>();
            if(currentBlood>0.25f*(i+1)*allBlood)
            {
                blood.fillAmount=1;
            }
            else
            {
                blood.fillAmount=(currentBlood-0.25f*i*allBlood)/(allBlood*0.25f);
            }
        }
    }
    /// <summary>
    /// Sets the boss last time.  设置游戏界面boss剩余时间显示
    /// </summary>
    /// <returns>The boss last time.</returns>
    public IEnumerator SetBossLastTime()
    {
        // Decrements before display, so a server time of 30 first shows 29; at 0 it stops without
        // writing the label. Needs LastTimeValue from CreateBossPanel.
        m_bossLastTime--;
        if(m_bossLastTime<=0)
        {
            m_bossLastTime=0;
            yield break;
        }
        LastTimeValue.GetComponent<UILabel>().text = m_bossLastTime.ToString();
        yield return new WaitForSeconds(1);
        StartCoroutine("SetBossLastTime");
    }
    /// <summary>
    /// Bosses the time end.  Boss时间剩余为0的时候
    /// 等战斗结束后，关闭复活面板，显示黑幕及boss名称，点击退出副本
    /// </summary>
    /// <returns>The time end.</returns>
    public IEnumerator BossTimeEnd()
    {
        //等到战斗结束之后
        if (!BattleHandle.m_bBattleState)
        {
            // Reached only once BattleHandle.m_bBattleState is false; until then the coroutine
            // reruns every 0.2 s. It closes the revive window and shows the time-end panel with
            // the boss name for the current m_raidId.
            Debug.LogWarning("时间结束，展示黑幕，点击退出副本");
            //清除复活面板
            CloseResurgenceWindow();
            if (m_BossTimeEndWindow == null)
            {
                m_BossTimeEndWindow = LoadResources.GetResourceObject("Windows/Raid/BossTimeEndPanel", MainScript.GetAnchor.transform);
                m_BossTimeEndWindow.transform.localPosition = new Vector3(0, 0, -10);
            }
            //显示boss的名字
            string BossId = m_DataBase.instance[m_raidId].m_nBoss;   //获取bossid
            // Same bracket stripping as CreateBossPanel; here the boss id is not checked against
            // monster before the name lookup.
            BossId = BossId.Replace("[", string.Empty);
            BossId = BossId.Replace("]", string.Empty);
            int bossId = int.Parse(BossId);
            m_BossTimeEndWindow.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.monster[bossId].m_strName;
            yield break;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(BossTimeEnd());
    }
    /// <summary>
    /// Shoulds the boss panel.
    /// 挑战个人副本模式下  Boss出现的显示
    /// </summary>
    public IEnumerator SoloBossPanel()
    {
        // Polls every 0.2 s until the head panel exists, then moves it into view, hides the
        // countdown label and replaces the description with the boss-appeared text.
        Debug.LogWarning("单人boss出现");
        if (m_BossHeadWindow != null)
        {
            m_BossHeadWindow.transform.localPosition = new Vector3(-730, 0, -1);
            LastTimeValue.SetActive(false);
            m_BossHeadWindow.transform.FindChild("LastTimeDes").GetComponent<UILabel>().text = "BOSS已出现";
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(SoloBossPanel());
        }
    }
    public void DeleteBossPanel()
    {
        // The name-based stop ends the per-second boss timer before the panel it writes to is
        // destroyed; SetMainUI(1) then shows the main interface again.
        StopCoroutine("SetBossLastTime");
        if (m_BossHeadWindow != null)
        {
            Destroy(m_BossHeadWindow);
            m_BossHeadWindow = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        StaticTool.SetMainUI(1);     //设置主界面所有可见
    }
    #endregion
    #region 组队相关
        #region 创建队伍相关
    /// <summary>
    /// Creates the team. 创建队伍
    /// </summary>
    public void CreateTeam_Event()
    {
        // Sends m_raidId as an int with group 28, code 0; the server's answer is handled by
        // CreateTeamResponse.
        Debug.Log("点击了创建队伍按钮");
        Debug.Log("当前副本的模板id为 ： "+m_raidId);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 28, 0);
        m_GameSocket.m_SendCache.WriteInt(m_raidId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    /// <summary>
    /// Creates the team response. 创建对该副本的队伍返回协议
    /// @desc 本条协议由客户端发送创建队伍协议后服务器返回
    /// @作用：是否能创建队伍  包括
    /// 1 副本等级不符合要求    result=3  
    /// 2 副本的次数已经用完    result=4   
    /// </summary>
    public void CreateTeamResponse()
    {
        // Only result 1 changes state; codes 0, 2, 3 and 4 are only logged and any other value is
        // ignored.
        int result=m_GameSocket.m_RaidMessage.m_CreateTeamNode.bResult;
        Debug.Log("创建队伍返回  状态为  ： "+result);
        switch(result)
        {
            case 0:  //未知错误
                Debug.Log("创建队伍失败(未知错误)");
                break;
            case 1:   //成功
                CreateTeamSucess();
                Debug.Log("创建队伍成功");
                break;
            case 2: //玩家已经在队伍中
                Debug.Log("玩家已经在队伍中");
                break;
            case 3:  //副本id错误
                Debug.Log("副本id错误(尚未解锁))");
                break;
            case 4:  //当前副本剩余次数不足
                Debug.Log("该副本可挑战次数已用完");
                break;
        }
    }
    /// <summary>
    /// Teams the interface.
    /// 打开队伍界面
    /// </summary>
    public IEnumerator TeamInterface()
    {
        // Moves Main, Normal and Hard to y 2000 and Team to y 0; the single yield makes it usable
        // with yield return in SetTeamPanel.
        this.Main.transform.localPosition = new Vector3(0, 2000, 0);
        Normal.transform.localPosition = new Vector3(0, 2000, 0);
        Hard.transform.localPosition = new Vector3(0, 2000, 0);
        Team.transform.localPosition = new Vector3(0, 0, 0);
        yield return null;
    }
    /// <summary>
    /// Creates the team sucess. 设置创建队伍成功界面
    /// </summary>
    public void CreateTeamSucess()
    {
        // Setting isApplyResponse and isCreateTeam lets the next team list message draw at once in
        // SetTeamPanel; chat items from an earlier team are removed.
        StartCoroutine(TeamInterface());
        isApplyResponse = true;
        isCreateTeam = true;
        InitChatPanel();
    }
        #endregion
        #region 加入队伍相关 （队员显示列表/锁定列表）
    /// <summary>
    /// Sets the team panel.
    /// @作用  
    /// 1 打开组队界面  包括玩家自己创建/加入队伍/(停掉打开界面按钮的延时，不考虑该情况)
    /// 2 根据协议刷新信息，  设置队伍列表 （满足条件：收到队伍信息时，服务器已经返回   或者点击按钮创建队伍/加入队伍等待伺服发送开启界面返回）
    /// </summary>
    public IEnumerator SetTeamPanel()
    {
        // The result panel and revive window are closed first so the team view is not drawn
        // underneath them.
        if (m_accountWindow != null)    //结算界面未关闭直接点击【在组一次】bug
        {
            CloseAccount_Event();
        }
        if (m_resurgenceWindow != null)
        {
            CloseResurgenceWindow();
        }
        if(BattleHandle.m_bBattleState)
        {
            // In battle the coroutine ends without dequeuing, so the team list message stays in
            // m_teamListQueue for a later call.
            yield break;
        }
        // The dungeon id comes from the static m_sceneId and overrides the one selected in the
        // panel.
        m_raidId = m_sceneId;

        Debug.LogWarning("收到队员信息   此时是否返回  ： " + isApplyResponse+"   isCreateTeam  ：  " + isCreateTeam);
        // Draws only when the open-panel reply has been handled or a team was created or joined
        // here; otherwise control falls to the retry path below.
        if ((isApplyResponse&&MainScript.GetAnchor.GetComponent<UIGameRaidHandle>() != null) ||isCreateTeam)  //打开开始窗口之后打开队伍窗口，因为显示的时候打开面板被释放掉，因此不显示
        {
            // Each draw consumes exactly one queued team list; JudgePrepare later reads
            // m_TeamListNode, a separate field of the same message object.
            TeamListNode node = m_GameSocket.m_RaidMessage.m_teamListQueue.Dequeue();
            RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;

            yield return StartCoroutine(TeamInterface());  //跳转到队伍界面
            int roleId = roleInfoNode.nRoleID;
            Debug.Log("自己的id为  ： " + roleId);
            int leaderId = node.nLeaderId;
            int lockLen = node.bLockLen;   //锁定列表个数
            int teamLen = node.teamLen;    //队伍列表个数
            Debug.Log("刷新队伍面板   锁定个数为  ： " + lockLen + "   队友个数为  ： " + teamLen);
            Debug.Log("队长id为  ： "+leaderId);
            // The leader gets the start button, everyone else the ready button; isLeader set here
            // is what InitTeammate and setTeammate read.
            if(roleId==leaderId)     //队长id
            {
                isLeader = true;
                Team.transform.FindChild("StartButton").gameObject.SetActive(true);
                Team.transform.FindChild("PrepareButton").gameObject.SetActive(false);
            }
            else
            {
                isLeader = false;
                Team.transform.FindChild("StartButton").gameObject.SetActive(false);
                Team.transform.FindChild("PrepareButton").gameObject.SetActive(true);
            }
            Debug.Log("刷新队伍之前先先删除所有的模型，并初始化每个角色的控件");
            //首先将所有角色的控件初始化
            yield return StartCoroutine(InitTeammate());
            //再设置队友ui
            for (int i = 0; i < teamLen; i++)
            {
                // Slots were reset by InitTeammate just before; each member now fills the slot
                // named by its bIndex (Role1 to Role4), not by its list position.
                TeammateNode teamNode = node.teammateList[i];
                int index = teamNode.bIndex;
                StartCoroutine(setTeammate(index,teamNode,leaderId));
            }
            //设置锁定位置
            for (int j = 0; j < lockLen; j++)
            {
                // Locked slot indices from the same message are drawn with SetLock after all
                // members.
                int index = node.lockList[j].bIndex;
                SetLock(index);
            }
            JudgePrepare();
            yield break;
        }
        // Retry path: the handler is added to the anchor if missing, the open-panel request is
        // sent, and the whole method runs again after 0.2 s. While isApplyOpen is set,
        // OpenRaidWindowRequest returns early, so the retries do not reload the panel.
        if(MainScript.GetAnchor.GetComponent<UIGameRaidHandle>()==null)
        {
           MainScript.GetAnchor.AddComponent<UIGameRaidHandle>();
        }
        OpenRaidWindowRequest();  //发送打开界面请求
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(SetTeamPanel());
    }
    public void JudgePrepare()
    {
        // Counts members of m_TeamListNode with bPrepare 1, across every listed member. For the
        // leader, Start is enabled only when the count equals teamLen: with 3 members and 2 ready
        // it stays grey with its collider off. Non-leaders see no change.
        TeamListNode node = m_GameSocket.m_RaidMessage.m_TeamListNode;
        int TeamLen = node.teamLen;
        int prepareNum = 0;
        for (int i = 0; i < TeamLen;i++)
        {
            if(node.teammateList[i].bPrepare==1)
            {
                prepareNum++;
            }
        }
        Debug.LogWarning("准备人数变更  人数为： "+prepareNum);
        if(isLeader)
        {
            if(prepareNum==TeamLen)
            {
                Team.transform.FindChild("StartButton").GetComponentInChildren<UISprite>().spriteName = "btn_01";
                Team.transform.FindChild("StartButton").GetComponent<BoxCollider>().enabled=true;
            }
            else
            {
                Team.transform.FindChild("StartButton").GetComponentInChildren<UISprite>().spriteName = "btn_02";
                Team.transform.FindChild("StartButton").GetComponent<BoxCollider>().enabled = false;
            }
        } 
    }
    public IEnumerator InitTeammate()
    {
        // Returns all four slots to the empty state: model removed, invite button shown, lock
        // button only for the leader, everything else hidden. The closing 0.1 s wait delays
        // SetTeamPanel, which yields on this coroutine before filling slots.
        for(int i=1;i<=4;i++)
        {
            GameObject currentRole = Team.transform.FindChild("Role" + i).gameObject;
            if (currentRole.transform.FindChild("raidRole") != null)
            {
                Debug.LogWarning("角色" + i + " 下有模型！");
                Destroy(currentRole.transform.FindChild("raidRole").gameObject);
            }
            currentRole.transform.FindChild("InviteButton").gameObject.SetActive(true);
            currentRole.transform.FindChild("KickButton").gameObject.SetActive(false);
            currentRole.transform.FindChild("Leader").gameObject.SetActive(false);
            if (isLeader)
            {
                currentRole.transform.FindChild("LockButton").gameObject.SetActive(true);
            }
            else
            {
                currentRole.transform.FindChild("LockButton").gameObject.SetActive(false);
            }
            currentRole.transform.FindChild("RoleMessage").gameObject.SetActive(false);
            currentRole.transform.FindChild("LockIcon").gameObject.SetActive(false);
            currentRole.transform.FindChild("Name").gameObject.SetActive(false);
            currentRole.transform.FindChild("Level").gameObject.SetActive(false);
            currentRole.transform.FindChild("none").gameObject.SetActive(true);  //添加
            currentRole.transform.FindChild("Prepare").gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
    }
    public void ClearAllModel()
    {
        // Removes the preview models named raidRole from all four slots, but only while the panel
        // is open.
        if (m_raidWindow != null)    //多人副本界面添加队员时候    先删除僵尸模型
        {
            for (int i = 1; i <= 4; i++)
            {
                GameObject currentRole = Team.transform.FindChild("Role" + i).gameObject;
                if (currentRole.transform.FindChild("raidRole") != null)
                {
                    Destroy(currentRole.transform.FindChild("raidRole").gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Sends the given player id with group 13, code 30; nothing is read back in this class.
    /// </summary>
    public void ShowOtherPlayer(int id)
    {
        //发送aoi广播
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 13, 30);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    public IEnumerator setTeammate(int index , TeammateNode teamNode,int leaderId)
    {
        // Fills one slot from a TeammateNode: name and level shown, leader mark for the leader's
        // slot, kick button only when the local player leads and the slot is someone else's, and
        // the profile button with that player's id for other members.
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        Debug.Log("当前设置的队员位置为  ： "+index);
        GameObject role = Team.transform.FindChild("Role" + index).gameObject;
        //设置ui元素
        role.transform.FindChild("none").gameObject.SetActive(false);
        role.transform.FindChild("LockButton").gameObject.SetActive(false);
        role.transform.FindChild("InviteButton").gameObject.SetActive(false);
        role.transform.FindChild("LockIcon").gameObject.SetActive(false);
        role.transform.FindChild("Name").gameObject.SetActive(true);
        role.transform.FindChild("Level").gameObject.SetActive(true);
        if (leaderId==teamNode.nId)      //设置队长标志
        {
            role.transform.FindChild("Leader").gameObject.SetActive(true);
            role.transform.FindChild("KickButton").gameObject.SetActive(false);
        }
        else
        {
            role.transform.FindChild("Leader").gameObject.SetActive(false);
            if (isLeader)    //当前角色是队长
            {
                role.transform.FindChild("KickButton").gameObject.SetActive(true);
            }
            else
            {
                role.transform.FindChild("KickButton").gameObject.SetActive(false);
                role.transform.FindChild("LockButton").gameObject.SetActive(false);
            }
        }
        if(roleInfoNode.nRoleID==teamNode.nId)   //当前为登陆角色 小头像事件为空
        {
            role.transform.FindChild("RoleMessage").gameObject.SetActive(false);
            if (!isLeader)   //不是队长
            {
                // For the local non-leader the ready button shows the opposite action: index 1
                // means the next click sends ready, index 0 sends cancel, the same flip
                // Prepare_Event performs.
                if(teamNode.bPrepare==0)    //还未准备
                {
                    Team.transform.FindChild("PrepareButton").GetComponentInChildren<UILabel>().text = "准备";
                    Team.transform.FindChild("PrepareButton").GetComponent<UIGameButtonMessage>().index = 1;
                }
                else
                {
                    Team.transform.FindChild("PrepareButton").GetComponentInChildren<UILabel>().text = "撤销";
                    Team.transform.FindChild("PrepareButton").GetComponent<UIGameButtonMessage>().index = 0;
                }
            }
        }
        else    //是其他角色
        {
            role.transform.FindChild("RoleMessage").gameObject.SetActive(true);
            role.transform.FindChild("RoleMessage").GetComponent<UIGameButtonMessage>().index = teamNode.nId;
        }
        //设置是否为准备状态 
        if (teamNode.bPrepare==0)   //未准备
        {
            role.transform.FindChild("Prepare").gameObject.SetActive(false);
        }
        else            //已经准备
        {
            role.transform.FindChild("Prepare").gameObject.SetActive(true);
        }

        //设置角色是原型
        int clothId=teamNode.nClothId;   //衣服Id
        // The model path comes from the clothing id; it sits under the slot at (0, -90, -50),
        // scaled 320 and turned 180 degrees. The name raidRole is what InitTeammate and
        // ClearAllModel look for.
        string strModel = MainScript.GetAnchor.GetComponent<RolePropertyHandle>().modelPath(clothId);      //获得原型的路径
        GameObject roleModel = LoadResources.GetResourceObject(strModel, role.transform, new Vector3(0, -90, -50),
            new Vector3(320, 320, 320), new Vector3(0, 180, 0));
        roleModel.tag = "raidRole";  
        roleModel.transform.name = "raidRole";
        //设置显示层
        for (int i = 0; i < roleModel.transform.childCount; i++)
        {
            // Only direct children get layer 8; deeper descendants keep their own layer.
            roleModel.transform.GetChild(i).gameObject.layer = 8;
        }
        //武器显示问题修改  把武器类别转换为武器id
        int weaponId = teamNode.nWeapon;   //先取出服务器返回的武器类别
        // The weapon is loaded from profession and the server's weapon value onto the same model,
        // also on layer 8.
        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LoadWeapon(teamNode.profession, weaponId,roleModel, 8);
        PlayerShowQueued(roleModel, "ATK1", "idle01");  //播放人物动画
        //设置姓名以及id等
        role.transform.FindChild("Name").GetComponent<UILabel>().text=teamNode.sName;     //设置姓名
        role.transform.FindChild("Level").GetComponent<UILabel>().text = "Lv.[ffe600]"+teamNode.level.ToString();   //设置等级
        yield return null;
    }
    /// <summary>
    /// Checks the weapon.    根据职业等级 判断武器等级 默认取最好的武器
    /// </summary>
    /// <returns>The weapon.</returns>
    /// <param name="career">Career.</param>
    public int CheckWeapon(short career)
    {
        // Maps careers 1 to 4 to one fixed weapon id each; any other value returns 0.
        int weaponId=0;
        switch(career)
        {
            case 1:
                weaponId = 110009;//大剑
                break;
            case 2:
                weaponId = 120009;//双拳
                break;
            case 3:
                weaponId = 130009;//法杖
                break;
            case 4:
                weaponId = 140009;//双剑
                break;
        }
        return weaponId;
    }
    /// <summary>
    /// Player show queued. 在3D预览窗口中播放人物的动作
    /// </summary>
    /// <param name="model">Model.</param>
    private void PlayerShowQueued(GameObject model, string action1, string action2)
    {
        // Plays action2 and then sets its AnimationState to loop, so the preview keeps repeating
        // that clip.
        Animation ani = model.GetComponent<Animation>();
        ani.Play(action2);
        ani[action2].wrapMode = WrapMode.Loop;
    }
    /// <summary>
    /// Sets the lock. 设置包括玩家自己创建/加入队伍某个空位锁定状态 （选中空位返回协议/服务器响应其他玩家选择空位返回协议均要执行改函数）
    /// </summary>
    /// <param name="index">Index.</param>
    public void SetLock(int index)
    {
        // Hides every control of the slot and shows only the lock icon; called for the lock list
        // in SetTeamPanel and for lock messages in SetLockList.
        Debug.Log("当前设置位置为 : "+index);
        GameObject role = Team.transform.FindChild("Role" + index).gameObject;
        //设置ui元素
        role.transform.FindChild("none").gameObject.SetActive(false);
        role.transform.FindChild("LockButton").gameObject.SetActive(false);
        role.transform.FindChild("InviteButton").gameObject.SetActive(false);
        role.transform.FindChild("Name").gameObject.SetActive(false);
        role.transform.FindChild("Level").gameObject.SetActive(false);
        role.transform.FindChild("Leader").gameObject.SetActive(false);
        role.transform.FindChild("KickButton").gameObject.SetActive(false);
        role.transform.FindChild("RoleMessage").gameObject.SetActive(false);
        role.transform.FindChild("LockIcon").gameObject.SetActive(true);
    }
    /// <summary>
    /// Sets the unlock. 设置包括玩家自己创建/加入队伍某个空位解锁状态 
    /// </summary>
    /// <param name="index">Index.</param>
    public void SetUnlock(int index)
    {
        // Returns a slot to the empty state like InitTeammate does, with the lock button visible
        // only to the leader.
        Debug.Log("当前设置位置为 : " + index);
        GameObject role = Team.transform.FindChild("Role" + index).gameObject;
        //设置ui元素
        role.transform.FindChild("InviteButton").gameObject.SetActive(true);
        role.transform.FindChild("KickButton").gameObject.SetActive(false);
        role.transform.FindChild("Leader").gameObject.SetActive(false);
        if (isLeader)
        {
            role.transform.FindChild("LockButton").gameObject.SetActive(true);
        }
        else
        {
            role.transform.FindChild("LockButton").gameObject.SetActive(false);
        }
        role.transform.FindChild("LockIcon").gameObject.SetActive(false);
        role.transform.FindChild("Name").gameObject.SetActive(false);
        role.transform.FindChild("Level").gameObject.SetActive(false);
        role.transform.FindChild("none").gameObject.SetActive(true);  //添加
        role.transform.FindChild("RoleMessage").gameObject.SetActive(false);
    }
    #endregion
        #region 准备/取消按钮协议时序
    /// <summary>
    /// Prepares the event. 点击了准备（0为取消1为准备）按钮
    /// </summary>
    public void Prepare_Event(int state)
    {
        // Sends the chosen state as one byte (0 cancel, 1 ready), then flips the button so the
        // next click sends the other value.
        Debug.Log("点击了准备按钮！");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0,0), 28, 16);
        m_GameSocket.m_SendCache.WriteByte((byte)state);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
        if(state==0)
        {
            Team.transform.FindChild("PrepareButton").GetComponentInChildren<UILabel>().text = "准备";
            Team.transform.FindChild("PrepareButton").GetComponent<UIGameButtonMessage>().index =1;
        }
        else
        {
            Team.transform.FindChild("PrepareButton").GetComponentInChildren<UILabel>().text = "撤销";
            Team.transform.FindChild("PrepareButton").GetComponent<UIGameButtonMessage>().index =0;
        }
    }
    /// <summary>
    /// Sets the prepare state. 设置准备状态（0未准备，1准备）
    /// @desc  刷新队伍状态
    /// </summary>
    public void SetPrepareState()
    {
        // Consumes one queued prepare change and writes it into m_TeamListNode for the member with
        // that bIndex, so JudgePrepare, which reads that node, counts the new state. The slot's
        // ready icon is updated by the same index.
        PrepareNode nodeOne=m_GameSocket.m_RaidMessage.m_PrepareNodeList.Dequeue();
        TeamListNode nodeTwo = m_GameSocket.m_RaidMessage.m_TeamListNode;
        int state = nodeOne.state;
        int index = nodeOne.index;
        int teamLen = nodeTwo.teamLen;
        Debug.Log("设置准备状态  state为(0未准备  1准备) ： " + state + "   index 为 ： " + index);
        for(int i=0;i<teamLen;i++)
        {
            if(index==nodeTwo.teammateList[i].bIndex)
            {
                nodeTwo.teammateList[i].bPrepare = (byte)state;
            }
        }
        GameObject role = Team.transform.FindChild("Role" + index).gameObject;
        if (state == 0)    
        {
            role.transform.FindChild("Prepare").gameObject.SetActive(false);
        }
        else            
        {
            role.transform.FindChild("Prepare").gameObject.SetActive(true);
        }
        JudgePrepare();
    }
        #endregion
        #region 快速加入队伍
    /// <summary>
    /// Fast find team event. 点击快速加入按钮
    /// </summary>
    public void FastFindTeam_Event()
    {
        // Same payload as CreateTeam_Event with code 1; the server picks the team and the answer
        // arrives in FastEnterTeamReturn.
        Debug.Log("点击了快速加入按钮");
        Debug.Log("当前副本的模板id为 ： " + m_raidId);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 28, 1);
        m_GameSocket.m_SendCache.WriteInt(m_raidId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    /// <summary>
    /// Fast enter team return. 快速加入队伍返回
    /// </summary>
    public void FastEnterTeamReturn()
    {
        // Only result 1 switches to the team view; codes 0 and 2 to 8 are logged and other values
        // ignored.
        FastEnterNode node = m_GameSocket.m_RaidMessage.m_FastEnterNode;
        int state = node.bResult;
        switch (state)
        {
            case 0:   //加入失败
                Debug.Log("加入队伍失败");
                break;
            case 1:
                Debug.Log("成功加入队伍");
                FastEnterTeamSucess();
                break;
            case 2:
                Debug.Log("队伍不存在");
                break;
            case 3:
                Debug.Log("队伍已在副本中");
                break;
            case 4:
                Debug.Log("玩家尚未开启该副本");
                break;
            case 5:
                Debug.Log("队伍人数已满");
                break;
            case 6:
                Debug.Log("今日可挑战次数已用完");
                break;
            case 7:
                Debug.Log("玩家已经在队伍中");
                break;
            case 8:
                Debug.Log("当前没有空闲队伍");
                break;
        }
    }
    /// <summary>
    /// Fast enter team sucess. 快速加入成功，切换到队伍界面
    /// </summary>
    public void FastEnterTeamSucess()
    {
        // Same effect as CreateTeamSucess: team view shown, old chat removed, and both flags set
        // so the next team list is drawn at once.
        StartCoroutine(TeamInterface());
        InitChatPanel();
        isApplyResponse = true;
        isCreateTeam = true;
    }
        #endregion
        #region 创建/加入队伍中聊天相关
    public void InitChatPanel()
    {
        // Destroys chat items named Chatprefab0 up to childCount - 1 under Team's Chat/Content,
        // which matches the contiguous names showRaidChat gives them. Nothing happens while the
        // panel is closed.
        if(m_raidWindow!=null)
        {
            //初始化聊天文本
            GameObject Content = Team.transform.FindChild("Chat/Content").gameObject;
            int count = Content.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject ChatItem = Content.transform.FindChild("Chatprefab" + i).gameObject;
                Destroy(ChatItem);                                                                                     //删除item
            }
        }
    }
        #endregion
        # region 副本聊天显示相关
    /// <summary>
    /// Raids the chat_ event. 队伍聊天发送信息
    /// </summary>
    public void RaidChat_Event()
    {
        // 先检查输入是否合法，再把信息发送到服务端
        UILabel inputLabel = Team.transform.FindChild("Chat/Input/Label").GetComponent<UILabel>();
        // TrimEnd removes only trailing spaces, so all-space input becomes empty and is rejected.
        // The input field is cleared before the text is filtered through GetValidWords and sent.
        string msg = inputLabel.text;
        msg = msg.TrimEnd(' ');//整体限制消息不能全为空格
        if (msg.Length == 0)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("输入内容不能为空", new Vector3(0, 0, -0.1f));
            return;
        }
        inputLabel.text = string.Empty;
        msg = ConversionState.GetValidWords(msg);
        SendRaidChatMsg(msg);
    }
    /// <summary>
    /// Sends the raid chat message.  发送组队聊天信息  广播
    /// </summary>
    /// <param name="msg">Message.</param>
    public void SendRaidChatMsg(string msg)
    {
        // Length is the UTF-8 byte count, not the character count: two CJK characters give 6
        // bytes. It is cast to short and also sizes the packet as len + 14.
        short len = (short)(Encoding.UTF8.GetByteCount(msg));
        Debug.Log("发送数据:[" + msg + "] 长度:" + len);
        m_GameSocket.m_SendCache.BeginWrite(len + 14, 11, 3);
        m_GameSocket.m_SendCache.WriteString(msg, len);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("发送成功");

    }
    public void showRaidChat()
    {
        // Redraws the whole chat list from PromptMessage.m_raidChatList every call. Existing
        // Chatprefab items are reused by index and missing ones cloned from m_chatItem, so the
        // list only grows in item count until InitChatPanel clears it.
        Debug.LogWarning("开始显示聊天信息");
        if (m_raidWindow == null)
            return;
        GameObject Content = Team.transform.FindChild("Chat/Content").gameObject;
        if (Content == null)
            return;
        string currentmessage = string.Empty;   //每条聊天信息
        int count = 0;         //第几条聊天信息
        int offsetX = 0;         // 每行偏移值
        int lineNumber = 0;    //总行数
        int lineCount = 0;       //每条聊天信息的行数
        RaidChatInfoNode[] node = PromptMessage.m_raidChatList.ToArray();
        Debug.LogWarning("副本聊天信息长度为  ： "+node.Length);
        for (int i = 0; i < node.Length; i++)
        {
            RaidChatInfoNode chatNode = node[i];
            //创建聊天信息文本
            GameObject ChatItem;
            if (Content.transform.FindChild("Chatprefab" + count) == null)
            {
                ChatItem = (GameObject)Instantiate(m_chatItem);
            }
            else
            {
                ChatItem = Content.transform.FindChild("Chatprefab" + count).gameObject;
            }
            Debug.LogWarning("第 ["+i+"] 条信息为  ： "+chatNode.strMsg);
            for(int j=0;j< ChatItem.transform.childCount; j++)
            {
                ChatItem.transform.GetChild(j).gameObject.layer = 8;
            }
            ChatItem.transform.name = "Chatprefab" + count;
            ChatItem.transform.parent = Content.transform;  //设置父节点
            //设置坐标
            Transform lastItem = Content.transform.FindChild("Chatprefab" + (count - 1));
            // Each message moves 40 down from the previous one, plus 40 for every extra line the
            // previous message wrapped to. Example: first line y = 310 - 40 = 270; if that message
            // wrapped to 2 lines, the second gets offset 40 + 40 + 40 = 120 and y 190.
            offsetX += 40;
            //设置聊天信息文本
            currentmessage = "[00dfff]" + chatNode.strName + ":[-]" + chatNode.strMsg;
            ChatItem.GetComponent<UILabel>().text = currentmessage;
            //获取上一条聊天信息的行数
            int lineLastItem = 1;
            int lineCurrentItem = 1;
            if (lastItem != null)
            {
                //取上条信息
                string message = lastItem.GetComponent<UILabel>().processedText;
                Debug.LogWarning("上一条信息为Chatprefab" + (count - 1) + "  ： " + message);
                for (int j = 0; j < message.Length; j++)
                {
                    if (message[j] == '\n')
                    {
                        lineLastItem++;
                    }
                }
                Debug.LogWarning("上一句的聊天的行数  ： "+lineLastItem);
                offsetX += 40 * (lineLastItem-1);
            }
            ChatItem.transform.localPosition = new Vector3(-118, 310-offsetX, -2);   
            ChatItem.transform.localScale = new Vector3(25, 25, 1);

            // processedText holds the wrapped text, so counting newlines in it gives the displayed
            // line count; a message with two newlines counts as 3 lines.
            string currentMessage = ChatItem.GetComponent<UILabel>().processedText;
            for(int j=0;j<currentMessage.Length;j++)
            {
                if(currentMessage[j]=='\n')
                {
                     lineCurrentItem++;
                }
            }
            // lineCount accumulates 40 units of height per displayed line and only feeds the
            // scroll step below.
            lineCount+=40 * lineCurrentItem;
            Debug.LogWarning("当前的聊天的行数  ： "+lineCurrentItem);
            // The collider is 1.58 high per line with its center half that height below the top,
            // so a 2-line message gets size y 3.16 and center y -1.58.
            ChatItem.GetComponent<BoxCollider>().size =new Vector3(11.5f, 1.58f * lineCurrentItem, 0);
            ChatItem.GetComponent<BoxCollider>().center = new Vector3(5.75f,-1.58f*lineCurrentItem/2,1);
            count++;
            lineNumber+= lineCurrentItem;
        }
        //设置spring panel范围
        if (lineNumber > 11)
        {
            // Beyond 11 lines the content is scrolled by total height minus 460: with 12 one-line
            // messages lineCount is 480 and the panel moves by 20.
            int offsetY = lineCount - 460;
            Content.GetComponent<UIDraggablePanel>().ResetPosition();
            Content.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, offsetY, 0));
        }
    }
        #endregion
        #region 退出当前队伍相关
    /// <summary>
    /// Teams the back_ event.
    /// 点击返回之后返回初始界面，退队发送信息或者被踢出队伍/解散队伍执行该函数
    /// </summary>
    public void TeamBack_Event()
    {
        Debug.LogWarning("处理退队的数据");
        // Shared end of the leave, kick, dismiss and exit-reply paths: flags cleared, slots reset,
        // Main and Hard brought back with Team moved away, chat scroll reset and chat cleared.
        // With the panel closed only the flags and the chat list are reset.
        isLeader = false;
        isCreateTeam = false;
        if (m_raidWindow != null)
        {
            StartCoroutine(InitTeammate());   //初始化显示队伍
        }
        if(m_raidWindow!=null)
        {
            this.Main.transform.localPosition = new Vector3(0, 0, 0);
            Normal.transform.localPosition = new Vector3(0, 2000, 0);
            Hard.transform.localPosition = new Vector3(0, 0, 0);
            Team.transform.localPosition = new Vector3(0, 2000, 0);
        }
        if(m_raidWindow!=null)
        {
            GameObject Content = Team.transform.FindChild("Chat/Content").gameObject;
            Content.GetComponent<UIDraggablePanel>().ResetPosition();
            Content.GetComponent<UIPanel>().SetPanelClipingCenter(new Vector2(0,50));
            Content.transform.localPosition = Vector3.zero;
        }
        InitChatPanel();   //清除聊天信息
        PromptMessage.m_raidChatList.Clear();      //清空聊天列表
    }
        #endregion
        #region 邀请好友面板
    /// <summary>
    /// Teams the friends.邀请好友面板
    /// </summary>
    public void  FriendInviteRequest()
    {
        // Only the leader sees the release button and its description; FriendListResponse checks
        // that button's active state before updating it.
        Invite.SetActive(true);
        if(isLeader)
        {
            Invite.transform.FindChild("ReleaseButton").gameObject.SetActive(true);
            Invite.transform.FindChild("des").gameObject.SetActive(true);
        }
        else
        {
            Invite.transform.FindChild("ReleaseButton").gameObject.SetActive(false);
            Invite.transform.FindChild("des").gameObject.SetActive(false);
        }
        Debug.Log("申请好友列表");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 28, 7);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    public void CloseFriendList()
    {
        // Removes the friend items and hides the invite panel; the panel object itself is kept for
        // the next open.
        GameObject parent = Invite.transform.FindChild("FriendList").gameObject;
        ClearFriendList(parent);
        Invite.SetActive(false);
    }
    /// <summary>
    /// Friends the list response.  发送好友列表返回 
    /// 逻辑层按钮事件发送标志秒后禁用
    /// @逻辑处理：
    /// 1 创建当前好友列表
    /// </summary>
    public void FriendListResponse()
    {
        Debug.Log("申请好友列表返回！");
        // When the release button is visible it is drawn enabled or with the remaining cooldown,
        // depending on m_chatColdDown, before the list is built.
        FriendInviteListNode node = m_GameSocket.m_RaidMessage.m_FriendInviteListNode;
        Transform releaseButton = Invite.transform.FindChild("ReleaseButton");
        if(releaseButton.gameObject.activeSelf)
        {
            if (m_chatColdDown > 0)
            {
                StartCoroutine(setRecruitButtonState(false));
            }
            else
            {
               StartCoroutine(setRecruitButtonState(true));
            }
        }
        CreatInviteFriendList(node);    //创建可邀请的好友列表
    }
    /// <summary>
    /// Creats the friend list. 创建邀请好友列表
    /// </summary>
    public void CreatInviteFriendList(FriendInviteListNode node)
    {
        // One item per friend, named FriendPrefab plus its index and placed 70 units apart from y
        // 100, so the third sits at y -40.
        int FriendNum = node.friendLen;
        Debug.Log("符合条件的好友个数 ： " + FriendNum);
        GameObject friendItem = Resources.Load("Windows/Raid/FriendPrefab") as GameObject;
        GameObject parent = Invite.transform.FindChild("FriendList").gameObject;
        for (int i = 0; i < FriendNum; i++)
        {
            //创建好友条目
            GameObject friendPrefab = (GameObject)Instantiate(friendItem) as GameObject;
            friendPrefab.transform.name = "FriendPrefab" + i;
            //设置玩家名称
            friendPrefab.transform.FindChild("name").GetComponent<UILabel>().text = node.friendInviteList[i].name;
            //设置坐标
            friendPrefab.transform.parent = parent.transform;
            friendPrefab.transform.localPosition = new Vector3(0, 100-i * 70, 0);
            friendPrefab.transform.localScale = new Vector3(1, 1, 1);
            //给好友添加点击事件
            friendPrefab.GetComponent<UIGameButtonMessage>().index = i;
            // Every GameButtonTwo on the item also gets index i, so the select, unselect and click
            // handlers all address the same FriendPrefab entry and the same friendInviteList slot.
            GameButtonTwo[] gameButton = friendPrefab.GetComponents<GameButtonTwo>();
            foreach(GameButtonTwo a in gameButton)
            {
                a.index=i;
            }
        }
    }
    /// <summary>
    /// Clears the friend list.  清除好友列表
    /// </summary>
    /// <param name="parent">Parent.</param>
    public void ClearFriendList(GameObject parent)
    {
        // Matches items by the names FriendPrefab0 upward; Destroy is deferred to frame end, so
        // childCount stays fixed during the loop.
        int childCount=parent.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            GameObject item = parent.transform.FindChild("FriendPrefab" + i).gameObject;  //获取item
            Destroy(item);   //销毁item
        }
    }
    public void selectCurrentFriend(int index)
    {
        // Shows the select marker of the item at index; unselectCurrentFriend below hides the same
        // marker.
        GameObject curFriend = Invite.transform.FindChild("FriendList/FriendPrefab" + index + "/select").gameObject;
        curFriend.SetActive(true);
    }
    public void unselectCurrentFriend(int index)
    {
        GameObject curFriend = Invite.transform.FindChild("FriendList/FriendPrefab" + index + "/select").gameObject;
        curFriend.SetActive(false);
    }
    /// <summary>
    /// Friends the click.   好友列表点击
    /// </summary>
    /// <param name="index">Index.</param>
    public void FriendClick(int index)
    {
        // index is the list position set in CreatInviteFriendList, so it is valid only against the
        // same FriendInviteListNode. The item switches from its select marker to its state marker
        // before the request goes out.
        FriendInviteListNode node = m_GameSocket.m_RaidMessage.m_FriendInviteListNode;
        Debug.Log("点击的好友index为  ： "+index);
        int id = node.friendInviteList[index].nId;   //好友id
        Debug.Log("点击的好友id为  : "+id );
        //改变按钮状态
        GameObject curFriend = Invite.transform.FindChild("FriendList/FriendPrefab" + index+"/select").gameObject;
        curFriend.SetActive(false);
        GameObject curState = Invite.transform.FindChild("FriendList/FriendPrefab" + index + "/state").gameObject;
        curState.SetActive(true);
        //发送点击好友请求
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 28, 2);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    /// <summary>
    /// Inviteds the friend response. 邀请好友返回
    /// </summary>
    public void InviteFriendResponse()
    {
        // Only result 1 calls InviteFriendSucess, which just logs; codes 0 and 2 to 6 are logged
        // and other values ignored.
        InviteNode node=m_GameSocket.m_RaidMessage.m_InviteNode;
        int state = node.bResult;
        switch (state)
        {
            case 0:   //邀请失败(未知错误)
                Debug.Log("邀请好友失败");
                break;
            case 1:   //邀请成功
                Debug.Log("邀请好友成功");
                InviteFriendSucess();
                break;
            case 2:   //好友不在线
                Debug.Log("好友不在线");
                break;
            case 3:   //玩家没有组队
                Debug.Log("玩家没有组队");
                break;
            case 4:   //队伍人数已满
                Debug.Log("队伍人数已满");
                break;
            case 5:   //该好友已在队伍中
                Debug.Log("该好友已组队");
                break;
            case 6:   //该好友已经被邀请
                Debug.Log("该好友已经邀请过");
                break;
        } 
    }
    /// <summary>
    /// Inviteds the friend sucess.   邀请好友成功 ,做处理可以显示提示   或者被邀请人显示列表  面板空出来该邀请空位
    /// </summary>
    public void InviteFriendSucess()
    {
        Debug.Log("邀请好友成功！");
    }
    #endregion
        #region 被邀请面板
    /// <summary>
    /// Gets the invite_ event.
    /// </summary>
    public void GetInvite_Event()
    {
        // Moves one invite from the socket queue into m_inviteList; the list and the main-window
        // invite icon are set up on first use. The icon is shown and SortBubble called so it is
        // arranged with the other main-window bubbles.
        GetInviteNode node=(GetInviteNode)m_GameSocket.m_RaidMessage.m_InviteQueue.Dequeue();
        if(m_inviteList==null)
        {
            m_inviteList = new ArrayList();
            inviteObj = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform.FindChild("Middle/MainPanel_inviteIcon").gameObject;
        }
        m_inviteList.Add(node);
        inviteObj.SetActive(true);
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SortBubble();
    }
    /// <summary>
    /// Clicks the invite object.点击邀请框
    /// </summary>
    public void ClickInviteObj()
    {
        //当前挂机面板或者云游面板打开时，无法接受组队 弹出窗口 不能共存
            GameObject anchor = MainScript.GetAnchor;
            // Each blocked state shows a tip, closes any open join panel and returns, leaving the
            // invite in the list; the autoPlayYizhanFlag case only calls stopAutoPlayYiZhanTips.
            if(anchor.GetComponent<UITask>().autoPlayYizhanFlag)
            {                    
                anchor.GetComponent<UITask>().stopAutoPlayYiZhanTips();
                return;
            }
            //大逃杀地图无法组队
            if(anchor.GetComponent<UIHuntingHandle>().IsHuntingMap())
            {
                anchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("大逃杀地图无法组队",new Vector3(0,0,-1));
                CloseJoinPanel();
                return;
            }
            //黑白决中无法组队
            if(anchor.GetComponent<UIBlackAndWhite>().CheckBlackAndWorld())
            {
                anchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("黑白决中无法组队",new Vector3(0,0,-1));
                CloseJoinPanel();
                return;
            }
            //挂机状态无法组队
            if(anchor.GetComponent<UIOnline>().ifrun)
            {
                 anchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("挂机中无法组队",new Vector3(0,0,-1));
                CloseJoinPanel();
                return;
            }
            //打年兽中无法组队
            NianShouHandle nianShou = anchor.GetComponent<NianShouHandle>();
            if(nianShou.IsNianshouMap()&&nianShou.IsDistanceOK()&&nianShou.IsLevelOK())
            {
                anchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("打年兽中无法组队",new Vector3(0,0,-1));
                CloseJoinPanel();
                return;
            }  
            //门派驻地无法组队
            if(anchor.GetComponent<GuildbossHandle>().isInGuild())
            {
                anchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("门派驻地无法组队",new Vector3(0,0,-1));
                CloseJoinPanel();
                return;
            }
            //门派战中无法组队
            if(anchor.GetComponent<UISchoolFightHandle>().IsSchoolFightMap())
            {
                anchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("门派战无法组队",new Vector3(0,0,-1));
                CloseJoinPanel();
                return;
            }
        // Takes the oldest invite. One whose raid id is not in the table returns early without
        // being removed, so it stays first in the list.
        if (0 < m_inviteList.Count)
        {
            m_currentInviteNode=(GetInviteNode)m_inviteList[0];
            string name = m_currentInviteNode.sName;
            int teamId = m_currentInviteNode.nTeamId;
            int tempRaidId = m_currentInviteNode.nRaidId;
            if(!m_DataBase.instance.ContainsKey(tempRaidId))
            {
                return;
            }
            Debug.Log("队伍id为  ： "+teamId+"  邀请人姓名  ：  "+name+"  副本模板id  ：  "+tempRaidId);
            string info = "你的好友[ffe600]"+name+"[-]邀请你加入副本[ffe600]"+m_DataBase.instance[tempRaidId].m_sName;       
            ShowJoinChoosePanel(info);    //打开选择加入面板
            // Removed after its panel opens; when none are left the icon is hidden and the bubbles
            // sorted again.
            m_inviteList.RemoveAt(0);
            if(m_inviteList.Count==0)
            {
                inviteObj.SetActive(false);  
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SortBubble(); 
            }
        }
    }
    /// <summary>
    /// Shows the join choose panel. 邀请好友列表点击之后弹出界面
    /// </summary>
    /// <param name="info">Info.</param>
    public void ShowJoinChoosePanel(string info)
    {
        // Created once and reused; only the label text changes for each invite shown.
        if (m_joinChooseWindow == null)
        {
            m_joinChooseWindow = LoadResources.GetResourceObject("Windows/Raid/JoinPanel", MainScript.GetAnchor.transform);
            m_joinChooseWindow.transform.localPosition = new Vector3(0, 0, -20);    //调整窗口的位置   
            MainScript.SetCurOpenUI(m_joinChooseWindow);  //设置为当前打开UI
        }
        m_joinChooseWindow.transform.Find("ChooseTipPanel_Label").GetComponent<UILabel>().text=info;
    }
    /// <summary>
    /// Joins the event. 选择加入面板触发事件   同意/拒绝
    /// </summary>
    public void JoinEvent(int index)
    {
        Debug.Log("选择是否加入（是1否0）  ： "+index);
        // index 1 accepts and 0 declines; the team id comes from m_currentInviteNode, so
        // ClickInviteObj must have set it first. The panel closes right after sending.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0,1), 28, 3);
        m_GameSocket.m_SendCache.WriteInt(m_currentInviteNode.nTeamId);  //队伍Id
        m_GameSocket.m_SendCache.WriteByte((byte)index);    //是否同意
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
        CloseJoinPanel();
    }
    /// <summary>
    /// Closes the join panel. 关闭选择加入界面（接收/拒绝）
    /// </summary>
    public void CloseJoinPanel()
    {
        if (m_joinChooseWindow != null)
        {
            Destroy(m_joinChooseWindow);
            m_joinChooseWindow = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// Joins the response. 同意加入队伍返回   服务器发回一个队伍Id和队伍状态 0成功 1失败
    /// </summary>
    public void JoinResponse()
    {
        // Only state 1 calls JoinSucess, which logs; any other state leaves the UI unchanged.
        JoinTeamNode node=m_GameSocket.m_RaidMessage.m_JoinTeamNode;
        int state=node.bResult;
        int raidId = node.nRaidId;
        if(state==1)
        {
            JoinSucess(raidId);
        }
    }
    /// <summary>
    /// Joins the sucess. 加入队伍成功
    /// </summary>
    /// <param name="raidId">Raid identifier.</param>
    public void JoinSucess(int raidId)
    {
        Debug.Log("同意之后，成功加入队伍，开始打开面板");
        Debug.Log("同意加入队伍，副本的模板id为  ： " + raidId);
    }
    /// <summary>
    /// Kicks the out_ event. 踢出队伍（队长触发）
    /// </summary>
    /// <param name="index">Index.</param>
    public void KickOut_Event(int index)
    {
        Debug.Log("被踢的人的位置为  ： "+index);
        // Finds the member id for the slot index in m_TeamListNode; if no member has that bIndex
        // the id stays 0 and 0 is sent.
        TeamListNode node=m_GameSocket.m_RaidMessage.m_TeamListNode;
        int id = 0;
        for (int i = 0; i < node.teamLen;i++)
        {
            if(node.teammateList[i].bIndex==index)
            {
                id=node.teammateList[i].nId;
                Debug.Log("被T人的id为  ： "+id);
            }
        }
        //发送踢人请求
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 28, 4);
        m_GameSocket.m_SendCache.WriteInt(id);           //玩家id
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    /// <summary>
    /// Kicks the out response. 踢出队伍返回
    /// </summary>
    public void KickOutResponse()
    {
        // Only result 1 calls KickOutSucess, which logs; codes 0, 2 and 3 are logged and other
        // values ignored.
        KickNode node=m_GameSocket.m_RaidMessage.m_KickNode;
        int state = node.bResult;
        switch (state)
        {
            case 0:   //踢出失败 (未知错误)
                Debug.Log("踢出失败");
                break;
            case 1:   //成功
                Debug.Log("踢出成功");
                KickOutSucess();
                break;
            case 2:   //玩家不是队长
                Debug.Log("你不是队长");
                break;
            case 3:   //不能踢出自己
                Debug.Log("你不能踢出自己");
                break;
        }
    }
    /// <summary>
    /// Kicks the out sucess. 踢出队员成功  队员相关数据
    /// 返回队伍完全显示
    /// </summary>
    public void KickOutSucess()
    {
        Debug.Log("踢出队员成功！");
    }
    /// <summary>
    /// Outs the team_ event. 被踢出队伍函数（左侧模型清空）
    /// </summary>
    public void OutTeam_Event()
    {
        // Being removed from a team goes through the same reset as leaving voluntarily.
        Debug.Log("你已经被踢出队伍  ，造孽！");
        TeamBack_Event();
    }
        #endregion
        #region 招募队友
    /// <summary>
    /// Recruits the event. 点击招募队友按钮
    /// </summary>
    public void Recruit_Event()
    {
        // Starts a 15 s cooldown: RaidSetTime decrements at once, so the button first shows 14,
        // and it counts down once per second until the run that reaches 0 enables the button,
        // about 14 s after the click.
        Debug.Log("点击招募队友！");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 28, 6);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
        m_chatColdDown = 15;   //发布冷却15秒
        StartCoroutine("RaidSetTime");
        StartCoroutine(setRecruitButtonState(false));
    }
    /// <summary>
    ///冷却时间相关函数 
    /// </summary>
    /// <returns>The time.</returns>
    IEnumerator RaidSetTime()
    {
        // Decrements before checking, updates the disabled label each second, and restarts itself
        // by name until the counter reaches 0.
        m_chatColdDown--;
        Debug.LogWarning("发布倒计时  ： "+m_chatColdDown);
        if(m_chatColdDown<=0)
        {
            m_chatColdDown=0;
            Debug.LogWarning("发布倒计时已经结束！！");
            StartCoroutine(setRecruitButtonState(true));
            yield break;
        }
        StartCoroutine(setRecruitButtonState(false));
        yield return new WaitForSeconds(1);
        StartCoroutine("RaidSetTime");
    }
    public IEnumerator setRecruitButtonState(bool state)
    {
        // Does nothing when Invite is missing, has no ReleaseButton, or is inactive. The disabled
        // state shows the remaining cooldown in the label, for example '(14)'.
        if (Invite == null)
        {
            yield break;
        }
        Transform RecruitButton = Invite.transform.FindChild("ReleaseButton");
        if (RecruitButton == null || !Invite.activeSelf)
        {
            yield break;
        }
        BoxCollider btnCollider = RecruitButton.GetComponent<BoxCollider>();
        UILabel btnLabel= RecruitButton.GetComponentInChildren<UILabel>();
        UISprite btnSprite = RecruitButton.GetComponentInChildren<UISprite>();
        if (state)
        {
            btnCollider.enabled = true;
            btnSprite.spriteName = "btn_01";
            btnLabel.text = "[e0be61]发  布[-]";
        }
        else
        {
            btnCollider.enabled = false;
            btnSprite.spriteName = "btn_02";
            btnLabel.text = "[b3b3b3]发  布(" + m_chatColdDown + ")[-]";
        }
        yield return null;
    }
    /// <summary>
    /// Recruits the enter_ event. 点击招募面板中的条目查看队伍信息  点击加入队伍
    /// </summary>
    /// <param name="teamId">Team identifier.</param>
    public void RecruitEnter_Event(int teamId)
    {
        Debug.Log("通过招募  快速加入队伍");
            // Blocked while autoPlayYizhanFlag is set, the same check ClickInviteObj makes first;
            // otherwise the team id is sent with group 28, code 15.
            if(MainScript.GetAnchor.GetComponent<UITask>().autoPlayYizhanFlag)
            {                    
                MainScript.GetAnchor.GetComponent<UITask>().stopAutoPlayYiZhanTips();
                return;
            }
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 28, 15);
        m_GameSocket.m_SendCache.WriteInt(teamId);        //队伍Id
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    /// <summary>
    /// Recruits the enter response.
    /// </summary>
    public void RecruitEnterResponse()
    {
        // On result 1 the node's teamId is passed on and the chat window is closed; codes 0 and 2
        // to 8 are only logged.
        RecruitEnterNode node = m_GameSocket.m_RaidMessage.m_RecruitEnterNode;
        int state = node.bResult;
        switch (state)
        {
            case 0:   //加入失败
                Debug.Log("加入队伍失败");
                break;
            case 1:
                Debug.Log("成功加入队伍");
                RecruitEnterSucess( node.teamId );
                break;
            case 2:
                Debug.Log("队伍不存在");
                break;
            case 3:
                Debug.Log("队伍已在副本中");
                break;
            case 4:
                Debug.Log("玩家尚未开启该副本");
                break;
            case 5:
                Debug.Log("队伍人数已满");
                break;
            case 6:
                Debug.Log("今日可挑战次数已用完");
                break;
            case 7:
                Debug.Log("玩家已经在队伍中");
                break;
            case 8:
                Debug.Log("当前没有空闲队伍");
                break;
        }
    }
    /// <summary>
    /// Recruits the enter sucess.
    /// </summary>
    /// <param name="raidId">Raid identifier.</param>
    public void RecruitEnterSucess(int raidId)
    {
        Debug.Log("招募快速加入成功");
        MainScript.GetAnchor.GetComponent<UIGameChatHandle>().Chat_Close_Event();
    }
        #endregion
        #region 锁定/解锁队伍按钮
    /// <summary>
    /// Locks the place. 队长点击锁定
    /// </summary>
    /// <param name="index">Index.</param>
    public void LockPlace(int index)
    {
        Debug.Log("请求锁定的位置为  ： "+index);
        // Sends the slot index as one byte with code 8; the slot changes on screen only when the
        // lock list message arrives.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0,0), 28, 8);
        m_GameSocket.m_SendCache.WriteByte((byte)index);        //位置
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");

    }
    /// <summary>
    /// Locks the place response.    返回没有判断队长条件    策划定：队长可见锁定按钮
    /// </summary>
    public void LockPlaceResponse()
    {
        // Only result 1 calls LockPlaceSucess, which logs; the slot itself is redrawn by
        // SetLockList.
        LockNode node = m_GameSocket.m_RaidMessage.m_LockNode;
        int state = node.bResult;
        switch (state)
        {
            case 0:   //锁定位置失败
                Debug.Log("锁定位置失败");
                break;
            case 1:
                Debug.Log("锁定位置成功");
                LockPlaceSucess();
                break;
            case 2:
                Debug.Log("玩家没有组队");
                break;
            case 3:
                Debug.Log("玩家不是队长");
                break;
        }
    }
    /// <summary>
    /// Locks the place sucess.   队长自己锁定成功了处理函数
    /// </summary>
    public void LockPlaceSucess()
    {
        Debug.Log("锁定位置成功");
    }
    /// <summary>
    /// Sets the lock list. 收到锁定消息之后出来（所有玩家立即执行不在此判断队长）
    /// </summary>
    public IEnumerator SetLockList()
    {
        // Applied by every client regardless of leadership; after a one-frame yield, state 1 locks
        // the slot and any other value unlocks it.
        LockListNode node = m_GameSocket.m_RaidMessage.m_LockListNode;
        int index = node.bIndex;
        int state = node.bState;
        Debug.Log("刷新锁定位置列表  位置为 ： " + index + "  状态为(1锁定  0解锁)  ： " + state);
        yield return null;
        if (state == 1)
        {
            SetLock(index);
        }
        else
        {
            SetUnlock(index);
        }
    }
    /// <summary>
    /// Uns the lock place.队长点击解锁
    /// </summary>
    /// <param name="index">Index.</param>
    public void UnLockPlace(int index)
    {
        Debug.Log("请求解锁的位置为  ： " + index);
        // Same format as LockPlace with code 9.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0,0), 28, 9);
        m_GameSocket.m_SendCache.WriteByte((byte)index);        //位置
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    /// <summary>
    /// Uns the lock place response.  服务器返回队长解锁位置
    /// </summary>
    public void UnLockPlaceResponse()
    {
        UnLockNode node = m_GameSocket.m_RaidMessage.m_UnLockNode;
        int state = node.bResult;
        switch (state)
        {
            case 0:   //解锁位置失败
                Debug.Log("解锁位置失败");
                break;
            case 1:
                Debug.Log("解锁位置成功");
                UnLockPlaceSucess();
                break;
            case 2:
                Debug.Log("玩家没有组队");
                break;
            case 3:
                Debug.Log("玩家不是队长");
                break;
        }
    }
    /// <summary>
    /// Uns the lock place sucess.玩家解锁成功
    /// </summary>
    public void UnLockPlaceSucess()
    {
        Debug.Log("解锁位置成功");
    }
        #endregion
        #region 离开队伍
    /// <summary>
    /// Closes the team panel.调用关闭函数，点击关闭以及队伍执行完毕
    /// </summary>
    public void CloseTeamPanel()
    {
        //退队发送消息
        TeamListNode node = m_GameSocket.m_RaidMessage.m_TeamListNode;
        // Sends the exit with the team id and resets the UI at once through TeamBack_Event,
        // without waiting for ExitTeamResponse; a successful reply runs TeamBack_Event again.
        int teamId = node.nTeamId;
        Debug.Log("退出队伍，当前的队伍id为  ： "+teamId);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 28, 11);
        m_GameSocket.m_SendCache.WriteInt(teamId);        //队伍Id
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
        TeamBack_Event();
    }
    /// <summary>
    /// Exits the team response.退队
    /// </summary>
    public void ExitTeamResponse()
    {
        // Only result 1 resets the team UI; result 0 is logged.
        ExitTeamNode node = m_GameSocket.m_RaidMessage.m_ExitTeamNode;
        int state=node.bResult;
        switch(state)
        {
            case 0:   //退出队伍失败，没有该队伍
                Debug.Log("退出队伍失败(没有队伍)");
                break;
            case 1:   //退出成功
                Debug.Log("退出队伍成功");
                ExitTeamSucess();
                break;
        }
    }
    /// <summary>
    /// Exits the team sucess. 退出队伍成功  
    /// </summary>
    public void ExitTeamSucess()
    {
        TeamBack_Event();
    }
    /// <summary>
    /// Dismisses the team_ event.
    /// </summary>
    public void DismissTeam_Event()
    {
        TeamBack_Event();
    }
        #endregion
        #region 结算界面 
    /// <summary>
    /// Sets the reward last time.副本通过界面通关翻牌时间
    /// </summary>
    /// <returns>The reward get time.</returns>
    public IEnumerator SetRewardLastTime()
    {
        // Decrements before display, so starting from 45 the label first shows 44; at 0 the result
        // panel is closed. Restarts itself every second.
        m_rewardTime--;
        if (m_rewardTime <= 0)
        {
            m_rewardTime = 0;
            CloseAccount_Event();
            yield break;
        }
        setRewardGetTime();
        yield return new WaitForSeconds(1);
        StartCoroutine(SetRewardLastTime());
    }
    /// <summary>
    /// Sets the reward time.
    /// </summary>
    public void setRewardGetTime()
    {
        // Skips the update when the result panel is not open yet, which happens while
        // Account_Event waits for the battle to end.
        if (m_accountWindow == null)
        {
            return;
        }
        UILabel lastTime = m_accountWindow.transform.FindChild("ColdDown/LastTime").GetComponent<UILabel>();
        lastTime.text = m_rewardTime.ToString();
    }
    /// <summary>
    /// Account_s the event. 结算界面
    /// </summary>
    public IEnumerator Account_Event()
    {
        //等待战斗结束
        if (!BattleHandle.m_bBattleState)
        {
	            //关闭其他UI
	            MainScript.CloseUI();
	            // Reached only once BattleHandle.m_bBattleState is false; until then the coroutine
	            // reruns every 0.2 s. Other UI is closed and the boss bars emptied, which needs
	            // the boss head window, then the score node sets difficulty by parity, teammates,
	            // grade, experience and card count.
	            BossBloodEnd_Event();
	            //读取结算界面信息
	            RaidScoreNode scoreNode = m_GameSocket.m_RaidMessage.m_RaidScoreNode;
	            int raidId = scoreNode.nRiadId;
	            Debug.LogWarning("结算面板   副本的模板id为  ： "+raidId);
	            // Parity decides the mode: 26 is a normal clear and 27 a hard clear.
	            if (raidId % 2 == 0)  //偶数模板id为普通副本
	            {
		            isHard = false;  //初始设置为普通难度
	            }
	            else //奇数为困难副本
	            {
		            isHard = true;  //初始设置为困难难度
	            }
	            //设置结算界面
	            if (m_accountWindow == null)
	            {
		            m_accountWindow = LoadResources.GetResourceObject("Windows/Raid/AccountPanel", MainScript.GetAnchor.transform);
		            m_accountWindow.transform.localPosition = new Vector3(0, 0, -2);    //调整窗口的位置   
                    // The clearing step runs only for a newly created panel, before any of its
                    // content is set.
                    yield return StartCoroutine(InitAccountPanel());
	            }
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ChooseTipWindow_No();
	            //设置队友信息
	            GameObject Teammate = m_accountWindow.transform.FindChild("Teammate").gameObject;
	            // Normal clears hide teammates and use a 385-tall background; hard clears use 529
	            // and fill mate1, mate2 and so on in list order, storing each slot's bIndex for
	            // ClickApplyFriend.
	            if (!isHard)   //单人副本
	            {
		            Debug.LogWarning("普通难度通关");
		            Teammate.SetActive(false);
		            m_accountWindow.transform.FindChild("bg/bg").transform.localScale = new Vector3(970, 385, 1);
	            }
	            else
	            {
		            Debug.LogWarning("困难难度通关");
		            Teammate.SetActive(true);
		            m_accountWindow.transform.FindChild("bg/bg").transform.localScale = new Vector3(970, 529, 1);
		            TeamListNode node = m_GameSocket .m_RaidMessage.m_TeamListNode;
		            int teamLen = node.teamLen;
		            Debug.LogWarning("队友列表长度为  ： "+teamLen);
		            for (int i = 0; i < teamLen; i++)
		            {
			            GameObject currentTeammate = Teammate.transform.FindChild("mate" + (i+1)).gameObject;
			            currentTeammate.SetActive(true);
			            int index = node.teammateList[i].bIndex;
			            string name = node.teammateList[i].sName;
			            currentTeammate.GetComponent<BoxCollider>().enabled=true;   //开启碰撞
			            //设置头像
			            currentTeammate.transform.FindChild("head").GetComponent<UISprite>().spriteName = "head" + node.teammateList[i].profession + "001";//根据职业设定头像
			            currentTeammate.transform.FindChild("head").GetComponent<UISprite>().MakePixelPerfect();
			            //设置索引
			            currentTeammate.GetComponent<UIGameButtonMessage>().index = node.teammateList[i].bIndex;
			            Teammate.transform.FindChild("name" + (i + 1)).GetComponent<UILabel>().text = name;
		            }
	            }
	            //设置评级
	            int score = scoreNode.bGrade;
	            // An unknown raid id stops here, after teammates are shown but before grade,
	            // experience and card count are set.
	            if (!m_DataBase.instance.ContainsKey(raidId))
	            {
		            yield break;
	            }
	            int exp = m_DataBase.instance[raidId].m_nExp;
	            Debug.Log("原始exp为 ： "+exp);
	            string sScore = string.Empty;
	            // Grade scales the table exp: 1 by 1.5, 2 by 1.25, 3 by 1, 4 by 0.75, truncated by
	            // the int cast. Base 1000 with grade 2 gives 1250; base 333 with grade 4 gives
	            // 249.75, shown as 249. Other grades keep the base exp and an empty sprite name.
	            switch (score)
	            {
		            case 1:   //s
			            sScore = "s";
			            exp=(int)(exp*1.5f);
			            break;
		            case 2:   //a
			            sScore = "a";
			            exp=(int)(exp*1.25f);
			            break;
		            case 3:   //b
			            sScore = "b";
			            exp=(int)(exp*1f);
			            break;
		            case 4:   //c
			            sScore = "c";
			            exp=(int)(exp*0.75f);
			            break;
		        }
	            Debug.Log("通关的等级为  : " + sScore);
	            //翻牌次数
	            if(score==1)
	            {
		            // Grade 1 doubles the flip count: bCount 3 gives 6 cards, the total
		            // ShowCardMessage compares against.
		            m_rewardAllCount=2*scoreNode .bCount;
	            }
	            else
	            {
		            m_rewardAllCount=scoreNode .bCount;
	            }
	            //评级动画
	            GameObject Score = m_accountWindow.transform.FindChild("Score").gameObject;
	            Score.GetComponentInChildren<UISprite>().spriteName = sScore;
	            Score.GetComponentInChildren<UISprite>().MakePixelPerfect();
	            Score.GetComponentInChildren<UISprite>().enabled = true;
	            // A TweenScale is added and played once from 3x to 1x over 0.7 s; it is removed
	            // after the 1.2 s wait below, once the tween has finished.
	            Score.AddComponent<TweenScale>();
	            Score.GetComponent<TweenScale>().method = UITweener.Method.EaseIn;
	            Score.GetComponent<TweenScale>().style = UITweener.Style.Once;
	            Score.GetComponent<TweenScale>().duration = 0.7f;
	            Score.GetComponent<TweenScale>().from = new Vector3(3, 3, 3);
	            Score.GetComponent<TweenScale>().to = new Vector3(1, 1, 1);
	            Score.GetComponent<TweenScale>().Play(true);
	            //获得经验（动画）
	            Debug.Log("获得经验  :  " + exp);
	            // Runs alongside this coroutine, so the experience count-up and the grade
	            // animation play together.
	            StartCoroutine(setExp(exp));
	            yield return new WaitForSeconds(1.2f);
	            Destroy(Score.GetComponent<TweenScale>());
            yield break;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(Account_Event());
    }
    public void BossBloodEnd_Event()
    {
        Debug.Log("副本通关！boss血量掉光");
        // Sets all four segments to empty; m_BossHeadWindow must still exist when the result
        // arrives.
        for (int i = 0; i < 4; i++)
        {
            UIFilledSprite blood = m_BossHeadWindow.transform.FindChild("Current_BloodValue" + i).GetComponent<UIFilledSprite>();
            blood.fillAmount = 0;
        }
    }
    /// <summary>
    /// Sets the exp.  
    /// </summary>
    /// <returns>The exp.</returns>
    /// <param name="exp">Exp.</param>
    public IEnumerator setExp(int exp)
    {
        // Shows 0, 1000 up to 9000 at 0.1 s steps whatever exp is, then the real value, about one
        // second in total. Nothing happens if the panel is gone.
        if (m_accountWindow!=null)
        {
            GameObject Exp = m_accountWindow.transform.FindChild("Exp").gameObject;
            UILabel label = Exp.transform.FindChild("value").GetComponent<UILabel>();
            for (int i = 0; i < 10; i++)
            {
                label.text = (i * 1000).ToString();
                yield return new WaitForSeconds(0.1f);
            }
            label.text = exp.ToString();
        }

    }
    /// <summary>
    /// Inits the account panel. 清空结算界面组件
    /// </summary>
    /// <returns>The account panel.</returns>
    public IEnumerator InitAccountPanel()
    {
        // Empties the experience label and hides the grade sprite so neither shows stale values
        // before Account_Event fills them.
        m_accountWindow.transform.FindChild("Exp/value").GetComponent<UILabel>().text = string.Empty;
        m_accountWindow.transform.FindChild("Score").GetComponentInChildren<UISprite>().enabled = false;
        yield return null;
    }
    public void ClickApplyFriend(int index)
    {
        // Maps a slot index back to member id and name; if none matches, the friend request is
        // sent with id 0 and an empty name.
        TeamListNode node = m_GameSocket.m_RaidMessage.m_TeamListNode;
        int AppliedId=0;
        string name = string.Empty;
        //取出申请好友的id
        for (int i = 0; i < node.teamLen;i++)
        {
            if(index==node.teammateList[i].bIndex)
            {
                AppliedId=node.teammateList[i].nId;
                name=node.teammateList[i].sName;
                Debug.Log("申请好友的id为  ： "+AppliedId+"  昵称为  ： "+name);
            }
        }
        MainScript.GetAnchor.GetComponent<UIHaoYouHandle>().ApplyHaoYou_Request(AppliedId, name);
    }
    /// <summary>
    /// Clicks the card_ event. 点击翻牌
    /// </summary>
    /// <param name="index">Index.</param>
    public void ClickCard_Event(int index)
    {
        Debug.Log("点击的翻牌index为  ： "+index);
        // Sends the chosen card index as one byte with group 29, code 7; the revealed card arrives
        // later as a PassReward message.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0,0), 29, 7);
        m_GameSocket.m_SendCache.WriteByte((byte)index);        
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    public void ClickCardResponse()
    {
        // Only result 1 calls ClickCardSucess, which logs; other results change nothing.
        ClickCardNode node = m_GameSocket.m_RaidMessage.m_ClickCardNode;
        int state = node.bResult;
        Debug.LogWarning("翻牌的状态为  ： "+state);
        if(state==1)
        {
            ClickCardSucess();
        }
    }
    public void ClickCardSucess()
    {
        Debug.Log("翻牌成功");
    }
    /// <summary>
    /// Shows the card message.
    /// </summary>
    /// <returns>The card message.</returns>
    public IEnumerator ShowCardMessage()
    {
        // Waits in 0.2 s steps for the result panel, leaving the reward in m_RewardQueue until
        // then; each completed call dequeues exactly one reward.
        if(m_accountWindow!=null)
        {
            GameObject Other =m_accountWindow.transform.FindChild("Other").gameObject;
            GameObject Select = m_accountWindow.transform.FindChild("Select").gameObject;
            GameObject Teammate = m_accountWindow.transform.FindChild("Teammate").gameObject;
            PassRewardNode node = (PassRewardNode)m_GameSocket.m_RaidMessage.m_RewardQueue.Dequeue();
            int index = node.bIndex;
            string name = node.name;
            int goodId = node.nId;
            int count = node.bCount;
            Debug.Log("奖励位置 ： "+index+"  昵称 ： "+name+"  物品id为  ： "+goodId);

            RaidScoreNode scoreNode = m_GameSocket.m_RaidMessage.m_RaidScoreNode;
            m_rewardCount++;

            // When the last expected card arrives with at least 6 s left, the timer drops to 6,
            // which SetRewardLastTime shows as 5 on its next tick. Example: 2 cards expected, the
            // second arrives at 30 s left, and the panel closes about 6 s later.
            if(m_rewardCount==m_rewardAllCount&&m_rewardTime>=6)
            {
                m_rewardTime = 6;   //最后一张翻牌倒计时5秒
            }    
            //播放特效
            if(index<=4)   //队员
            {
                // Indices 1 to 4 address the Select row and higher ones the Other row; the effect
                // plays for 1.2 s before icon, name and count are filled in.
                Select.transform.FindChild("Item" + index+"/effect").gameObject.SetActive(true);
            }
            else
            {
                Other.transform.FindChild("Item" + index + "/effect").gameObject.SetActive(true);
            }
            MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50011", false, 1);
            yield return new WaitForSeconds(1.2f);
            if (index<=4)
            {
                Select.transform.FindChild("Item" + index+"/Icon").GetComponent<UISprite>().spriteName = "icon_" + goodId;
                Select.transform.FindChild("Item" + index + "/Label").GetComponent<UILabel>().text = name;
                Select.transform.FindChild("Item" + index + "/count").GetComponent<UILabel>().text = count.ToString();
            }
            else
            {
                Other.transform.FindChild("Item" + index + "/Icon").GetComponent<UISprite>().spriteName = "icon_" + goodId;
                Other.transform.FindChild("Item" + index + "/Label").GetComponent<UILabel>().text = name;
                Other.transform.FindChild("Item" + index + "/count").GetComponent<UILabel>().text = count.ToString();
            }

            yield break;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(ShowCardMessage());
    }
    /// <summary>
    /// Closes the account_ event. 关闭结算界面
    /// </summary>
    public void CloseAccount_Event()
    {
        Debug.Log("关闭结算界面");
        // Resets the card counters so the next result screen starts from zero.
        StopCoroutine("SetRewardLastTime");//关掉关闭结算界面事件
        m_rewardAllCount = 0;
        m_rewardCount = 0;
        if (m_accountWindow != null)
        {
            Destroy(m_accountWindow);
            m_accountWindow = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // Leftover rewards are discarded so they are not dequeued by a ShowCardMessage started for
        // a later result.
        m_GameSocket.m_RaidMessage.m_RewardQueue.Clear();
    }
    #endregion
        #region 退出当前副本相关
    /// <summary>
    /// Affirms the out the raid.弹出对话框确认退出副本
    /// </summary>
    public void AffirmOutTheRaid()
    {
        // The confirmation only appears outside battle; confirming calls OutTheRaid_Event by name.
        if (!BattleHandle.m_bBattleState)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否确定退出副本", "OutTheRaid_Event", false);
        }
    }
    /// <summary>
    /// Outs the raid.  退出副本
    /// </summary>
    public void OutTheRaid_Event()
    {
        // Sends the leave request with no payload, then removes the time-end panel if it is
        // showing.
        Debug.Log("退出副本");
        //发送退出副本协议
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 29, 2);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
        //释放boss时间到提示框
        CloseBossTimeEnd();
    }
    /// <summary>
    /// Closes the boss time end.
    /// </summary>
    public void CloseBossTimeEnd()
    {
        // Unloads and collects even when no panel existed.
        if (m_BossTimeEndWindow != null)
        {
            Destroy(m_BossTimeEndWindow);
            m_BossTimeEndWindow = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    #endregion
        #region 复活相关
    /// <summary>
    /// Battles the fail_ event.人物死亡事件，弹出对话框
    /// 1 boss剩余时间大于1    弹出复活界面
    /// 2 boss剩余时间不大于1   时间结束，不再弹出复活面板
    /// </summary>
    public void BattleFail_Event()
    {
        // With 1 s or less on the boss timer the player is only marked dead and no revive window
        // opens; otherwise mine is refreshed first and the window created if absent.
        if (m_bossLastTime <= 1)
        {
            mine.GetComponent<Role>().isDead=true;
            return;
        }
        mine = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine;
        mine.GetComponent<Role>().isDead=true;
        if (m_resurgenceWindow == null)
        {
            m_resurgenceWindow = LoadResources.GetResourceObject("Windows/Raid/ResurgencePanel", MainScript.GetAnchor.transform);
            m_resurgenceWindow.transform.localPosition = new Vector3(0,0,-20);    //调整窗口的位置   
            MainScript.SetCurOpenUI(m_resurgenceWindow);  //设置为当前打开UI
        }
    }
    /// <summary>
    /// Closes the resurgence window.
    /// </summary>
    public void CloseResurgenceWindow()
    {
        // Unloading and collection happen only when a window was actually destroyed.
        if (m_resurgenceWindow != null)
        {
            Destroy(m_resurgenceWindow);
            m_resurgenceWindow = null;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
    /// <summary>
    /// Resurgence_s the event.
    /// </summary>
    public void Resurgence_Event(int index)
    {
        // Sends the choice as one byte, 1 meaning revive, then closes the prompt whatever the
        // answer.
        Debug.Log("是否复活   1为同意复活 ！ ： "+index);
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0,0), 29, 5);
        m_GameSocket.m_SendCache.WriteByte((byte)index);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
        CloseResurgenceWindow();
    }
    public void ResurgenceResponse()
    {
        // Only state 1 calls ResurgenceSucess, which logs; the revive itself is not drawn here.
        ResurgenceNode node = m_GameSocket.m_RaidMessage.m_ResurgenceNode;
        int state=node.bResult;
        //1表示服务器收到响应信号
        if(state==1)
        {
            ResurgenceSucess();
        }
    }
    /// <summary>
    /// Resurgences the sucess.
    /// </summary>
    public void ResurgenceSucess()
    {
        Debug.Log("信春哥成功");
    }
    /// <summary>
    /// Sets the protect time.
    /// </summary>
    /// <returns>The protect time.</returns>
    public IEnumerator SetProtectTime()
    {
        // While m_protectTime is above 0 the player stays flagged dead, one second per step; at 0
        // the flag clears. Example: a value of 3 keeps isDead true for about three seconds.
        if (m_protectTime <=0)
        {
            m_protectTime = 0;
            mine.GetComponent<Role>().isDead=false;
            yield break;
        }
        mine.GetComponent<Role>().isDead=true;
        yield return new WaitForSeconds(1);
        m_protectTime--;
        StartCoroutine(SetProtectTime());
    }
    #endregion
        #region 改变怪物状态
    /// <summary>
    /// Sets the raid monster state.
    /// </summary>
    public void SetRaidMonsterState()
    {
        // Consumes one queued state change and applies it to every MonsterAI under SceneRoot with
        // that id; state 0 hides the combat logo and any other value shows it and sets state 1.
        MonsterStateNode node = m_GameSocket.m_sceneMessage.m_MonsterStateQueue.Dequeue();
        int  monsterId= node.nMonsterId;
        int state = node.bState;
        Debug.LogError("改变怪物状态  怪物id为  ： "+monsterId+"  状态为(0:Idle, 1:战斗中)  ： "+state);
        GameObject scene = GameObject.Find("SceneRoot");
        MonsterAI[] monsterList = scene.GetComponentsInChildren<MonsterAI>();
        foreach (MonsterAI v in monsterList)
        {
            if (v.MonsterId == monsterId)  //怪物id
            {
                if (state == 0)   //非战斗状态
                {
                    v.gameObject.transform.FindChild("HeadName(Clone)/MonsterStateLogo").gameObject.SetActive(false);
                    v.state = 0;
                }
                else              //战斗状态
                {
                    v.gameObject.transform.FindChild("HeadName(Clone)/MonsterStateLogo").gameObject.SetActive(true);
                    v.state = 1;
                }
            }
        }
    }
    #endregion
    #endregion
    /// <summary>
    /// Raids the on focus. 从后台返回游戏
    /// @data:2015/6/15
    /// @desc: android平台按多次返回到后台会出现数据紊乱的问题，改成点击返回键就会跳转到游戏了
    /// </summary>
    /// <param name="push">If set to <c>true</c> push.</param>
    public void OnApplicationPause(bool push)
    {
        // Unity calls this with true when the app goes to the background and false when it
        // returns. With the raid panel open either call leaves the team through CloseTeamPanel;
        // otherwise, only on return during battle, the game goes back to the login screen.
        if(m_raidWindow!=null)   //队伍界面中
        {
            CloseTeamPanel();
        }
        else if(BattleHandle.m_bBattleState && !push)  //战斗中
        {
            MainScript.GetInstance.ReturnLoginUI();
        }
    }
    /// <summary>
    /// Receives the data.接收非场景相关信息
    /// </summary>
    /// <param name="state">State.</param>
    public void ReceiveData(ReceiveState state)
    {
        // Routes each team-related ReceiveState to the handler on the anchor's UIGameRaidHandle
        // rather than to this instance. RaidTeamList clears leftover preview models before
        // starting the team redraw; RaidExitTeam has no action here.
        switch (state)
        {
            case ReceiveState.CreateTeam:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().CreateTeamResponse();
                break;
            case ReceiveState.FastEnter:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().FastEnterTeamReturn();
                break;
            case ReceiveState.RaidInvite:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().InviteFriendResponse();
                break;
            case ReceiveState.GetInvite:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().GetInvite_Event();
                break;
            case ReceiveState.JoinTeam:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().JoinResponse();
                break;
            case ReceiveState.RaidKick:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().KickOutResponse();
                break;
            case ReceiveState.RaidTeamList:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().ClearAllModel();//清除场景僵尸模型
                StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().SetTeamPanel());
                break;
            case ReceiveState.OutTeam:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().OutTeam_Event();
                break;
            case ReceiveState.RaidLock:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().LockPlaceResponse();
                break;
            case ReceiveState.RaidUnlock:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().UnLockPlaceResponse();
                break;
            case ReceiveState.RaidLockList:
                StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().SetLockList());
                break;
            case ReceiveState.RaidExitTeam:
                break;
            case ReceiveState.DismissTeam:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().DismissTeam_Event();
                break;
            case ReceiveState.FriendInviteList:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().FriendListResponse();
                break;
            case ReceiveState.RecruitEnter:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().RecruitEnterResponse();
                break;
            case ReceiveState.ChangePrepare:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().SetPrepareState();
                break;
        }
    }
    /// <summary>
    /// Receives the scene data.接收场景相关信息
    /// </summary>
    /// <param name="state">State.</param>
    public void ReceiveSceneData(ReceiveState state)
    {
        // RaidScore starts the result screen, sets the flip timer to 45 s and starts its countdown
        // at the same time, so the countdown runs even while Account_Event is still waiting for
        // the battle to end.
        switch (state)
        {
            case ReceiveState.RaidOpen:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().RiadOpen_Event();
                break;
            case ReceiveState.RaidScore:
                StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().Account_Event());
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().m_rewardTime = 45;
                StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().SetRewardLastTime());
                break;
            case ReceiveState.PassReward:
                StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().ShowCardMessage());
                break;
            case ReceiveState.RaidClickCard:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().ClickCardResponse();
                break;
            case ReceiveState.MonsterState:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().SetRaidMonsterState();
                break;
            case ReceiveState.Resurgence:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().ResurgenceResponse();
                break;
            case ReceiveState.BossInfo:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().UpdateBossPanel();
                break;
            case ReceiveState.OpenRiadWindow:
                MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().OpenRaidWindowResponse();
                break;
        }
    }
}
