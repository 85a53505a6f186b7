/*
 * Drives the client side of the idle-hunting feature ("惩奸"). OpenOnlineWindow builds or restores a
 * tier list, and OpenOnlinePlayWindow shows the chosen tier and asks the server to start through
 * OnlineHandle. Server replies come back through ReceiveData: an OnlineHandle reply flips the run
 * state in OnlineRunHandle, and reward replies add to the totals and item rows in UpdateOnline.
 * The flags ifrun, ifMin and ifCloseOnlinePlay, together with rewItemList, are shared by every
 * open, close and stop path. Start must run first, and OpenOnlineWindow must come before
 * OpenOnlinePlayWindow, because each caches references the later calls use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIOnline : MonoBehaviour
{
    //网络链接
    private GameSocket m_GameSocket;
    //挂机窗口
    public GameObject m_OnlineWindow;
    //挂机洗掉了所用到的窗口
    public GameObject m_OnlinePlayWindow;
    //挂机洗掉了所用到的窗口下的奖励窗口
    public GameObject OnlinePlayRew;
    //挂机窗口下的动画
    public GameObject m_Plan;
    //人物头像下方的动画掉
    public GameObject m_HeadPlan;

    //统计经验用的变量
    public int allExp = 0;
    //统计银两用的变量
    public int allCul = 0;
    //动画计数
    int planCount = 0;
    //是否已经开始挂机
    public bool ifrun = false;
    //是否已经缩小挂机界面
    public bool ifMin = false;
    //缩小后右下角消息提示的特效
    GameObject playOnlineEffect = null;
    public bool ifCloseOnlinePlay = false;

    string headStr = string.Empty;
    List<GameObject> rewItemList = new List<GameObject>();
    void Start()
    {
        // The socket is cached once here; every method that reads m_GameSocket assumes Start has
        // already run.
        m_GameSocket = MainScript.m_GameSocket;
    }

    /// <summary>
    /// 打开挂机界面
    /// </summary>
    public void OpenOnlineWindow()
    {
        //当前已经开启自动一战
        if (MainScript.GetAnchor.GetComponent<UITask>().autoPlayYizhanFlag)
        {
            // While auto-play is on, the window does not open; the user only gets the stop prompt.
            MainScript.GetAnchor.GetComponent<UITask>().stopAutoPlayYiZhanTips();

            return;
        }
        int senceId = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID; 
            
        //活动地图不让挂机
        if (senceId > 12)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("活动地图不能挂机", null, null);
            return;
        }
        // A minimized window still exists off-screen, so it is moved back instead of rebuilt,
        // which keeps the running session and its reward rows.
        if (ifMin)
        {
            //恢复挂机界面
            RevocerOnline();
            return;
        }
        // Stops the character and clears the task-find target so automatic task movement does not
        // continue while idling.
        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().StopMove(); //通知人物不动了
        //停止自动任务
        MainScript.GetAnchor.GetComponent<UITask>().m_nTaskFindTarger = 0;

        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50001", false, 1f);
        // The panel is instantiated only when the field is null, so later opens reuse it until
        // CloseOnlineWindow destroys it.
        if (null == m_OnlineWindow)
        {
            m_OnlineWindow = LoadResources.GetResourceObject("Windows/OnlinePanel", MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)"));
            m_OnlineWindow.transform.localPosition = new Vector3(0f, 0f, -10f);
            MainScript.SetCurOpenUI(null);
        }
        // The play subwindow is looked up again on every open and hidden so the tier list shows
        // first.
        m_OnlinePlayWindow = m_OnlineWindow.transform.FindChild("OnlinePlay").gameObject;
        m_OnlinePlayWindow.SetActive(false);
		int roleLevel = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
        Transform onlineList = m_OnlineWindow.transform.Find("OnLineList");
        // The role level picks which tier button becomes clickable. For example, level 50 falls in
        // 46–60, so the OnlineCase1 button gets sprite btn_01 and its collider enabled. Levels
        // outside all three ranges enable no button here.
        if(roleLevel >= 30 && roleLevel <= 45)
        {
            Debug.Log("符合等级");
            Transform temp = onlineList.transform.Find("OnlineCase0/RewItem/OnlineGoToButton");
            temp.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            temp.GetComponentInChildren<BoxCollider>().enabled = true;
        }else if(roleLevel >= 46 && roleLevel <= 60)
        {
            Transform temp = onlineList.transform.Find("OnlineCase1/RewItem/OnlineGoToButton");
            temp.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            temp.GetComponentInChildren<BoxCollider>().enabled = true;
        }
        else if(roleLevel >= 61 && roleLevel <= 100)
        {
            Transform temp = onlineList.transform.Find("OnlineCase2/RewItem/OnlineGoToButton");
            temp.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            temp.GetComponentInChildren<BoxCollider>().enabled = true;
        }
        ifrun = false;
        rewItemList.Clear();
    }

    /// <summary>
    /// 打开显示挂机内容的那个窗口
    /// </summary>
    /// <param name="index">挂机类型索引（1,2,3分别对应普通、中级、高级）</param>
    public void OpenOnlinePlayWindow(int index)
    {
        // Caches OnlinePlayRew, m_Plan and m_HeadPlan. ClearHandle, UpdateOnline and PlanHandle
        // need these, so this must run before InitOnlinePlayWindow.
        m_OnlinePlayWindow.SetActive(true);
        OnlinePlayRew = m_OnlinePlayWindow.transform.FindChild("OnlinePlayRew").gameObject;
        m_Plan = m_OnlinePlayWindow.transform.Find("OnlinePlayTitlePanel/Plan").gameObject;
        m_HeadPlan = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform.Find("HeadName(Clone)/Online/plan").gameObject;
        InitOnlinePlayWindow(index);
    }


    /// <summary>
    /// Disables reward dragging, resets totals and rows through ClearHandle, and sets texts by
    /// tier. An index other than 1–3 leaves the labels and headStr unchanged. It ends by sending
    /// the start request.
    /// </summary>
    public void InitOnlinePlayWindow(int index)
    {
        OnlinePlayRew.transform.Find("OnlineDrag").GetComponent<BoxCollider>().enabled = false;
        ifCloseOnlinePlay = false;
        ClearHandle();
        UILabel onlineName = m_OnlinePlayWindow.transform.Find("OnlinePlayBg/OnlinePlayName").GetComponent<UILabel>();

        UILabel infoLabel = m_OnlinePlayWindow.transform.Find("OnlinePlayTitlePanel/OnlinePlayInfo").GetComponent<UILabel>();
        switch (index)
        {
            case 1: onlineName.text = "普通惩奸"; infoLabel.text = "随机掉落物品：钱袋(小)、侠义丹材料"; headStr = "普通惩奸中"; break;
            case 2: onlineName.text = "中级惩奸"; infoLabel.text = "随机掉落物品：钱袋(中)、侠义丹材料、玄铁令"; headStr = "中级惩奸中"; break;
            case 3: onlineName.text = "高级惩奸"; infoLabel.text = "随机掉落物品：钱袋(大)、侠义丹材料、玄铁令、五彩石"; headStr = "高级惩奸中"; break;

        }
        OnlinePlayButtonHandle();
    }

    public void OnlinePlayButtonHandle()
    {
        ifCloseOnlinePlay = false;
        // Neither branch changes ifrun. The flag flips only when the server answers and
        // ReceiveData calls OnlineRunHandle. The confirm dialog calls StopOnlineRun by name.
        if (ifrun)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否停止惩奸", "StopOnlineRun", false);
        }
        else
        {
            MainScript.GetAnchor.GetComponent<OnlineHandle>().SendOnlineHandle(0);
        }
    }

    /// <summary>
    /// Also called by name from the confirmation dialogs; 1 is the stop code and 0 (sent above) is
    /// the start code.
    /// </summary>
    public void StopOnlineRun()
    {
        MainScript.GetAnchor.GetComponent<OnlineHandle>().SendOnlineHandle(1);
    }

    public void SendStopOnline()
    {
        Debug.Log("发送停止在线挂机操作请求");
        // Writes message code 41 with a single short of 1 directly to the socket; BeginWrite,
        // WriteShort, EndWrite and Send must run in this order.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), 41, 0);
        MainScript.m_GameSocket.m_SendCache.WriteShort(1);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Clears the run flag. Reward rows are destroyed and the subwindow hidden only when
    /// CloseOnlinePlayWindow requested the close, so stopping from the play button keeps the
    /// rewards visible.
    /// </summary>
    public void StopRunning()
    {
        ifrun = false;
        if (ifCloseOnlinePlay)
        {
            for (int i = 0; i < rewItemList.Count; i++)
            {
                Destroy(rewItemList[i]);
            }
            rewItemList.Clear();
            m_OnlinePlayWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null when the prefab under Effects/suyg is missing. Only the root and its direct
    /// children are moved to the UI layer; deeper descendants keep their layer.
    /// </summary>
    private GameObject LoadEffect(string effectName, Transform fatherObj)
    {
        GameObject obj = Resources.Load("Effects/suyg/" + effectName) as GameObject;
        if (null == obj)
        {
            Debug.LogError("特效加载失败: " + effectName);
            return null;
        }
        GameObject objInstantiatd = Instantiate(obj) as GameObject;
        objInstantiatd.transform.parent = fatherObj.transform;
        objInstantiatd.transform.localPosition = new Vector3(0, 0, -20);
        objInstantiatd.transform.localScale = new Vector3(1, 1, 1);
        // UI 特效统一放在UI层
        objInstantiatd.layer = LayerMask.NameToLayer("UI");
        for (int j = 0; j < objInstantiatd.transform.childCount; j++)
        {
            objInstantiatd.transform.GetChild(j).gameObject.layer = LayerMask.NameToLayer("UI");
        }
        return objInstantiatd;
    }

    public void PlayOnlineEffect()
    {
        Transform boardEffect = m_OnlinePlayWindow.transform.Find("OnlinePlayEffect");
    }

    /// <summary>
    /// Handles the server's start/stop reply. With no window, it only resets the state. When
    /// running, it stops, fully closes a minimized window and hides the head indicator.
    /// </summary>
    public void OnlineRunHandle()
    {
        if (m_OnlineWindow == null)
        {
            ifrun = false;
            rewItemList.Clear();
            return;
        }
        if (ifrun)
        {
            StopRunning();
            if (ifMin)
            {
                ifMin = false;
                CloseOnlineWindow();
            }
            MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform.Find("HeadName(Clone)/Online").gameObject.SetActive(false);
        }
        else
        {
            // ifrun must be set before StartRun, because PlayPlan exits at once while ifrun is
            // false.
            ifrun = true;
            StartRun();
            // Resets totals after the head label is set, so each session counts from zero.
            ClearHandle();
            PlayOnlineEffect();

        }
    }

    public void ClearHandle()
    {
        allExp = 0;
        allCul = 0;
        // Needs OnlinePlayRew already cached by OpenOnlinePlayWindow.
        m_OnlinePlayWindow.transform.Find("OnlinePlayTitlePanel/OnlinePlayTitleCount").GetComponent<UILabel>().text = "0";
        OnlinePlayRew.transform.Find("OnlinePlayRewCul").GetComponent<UILabel>().text = "0";
        OnlinePlayRew.transform.Find("OnlinePlayRewExp").GetComponent<UILabel>().text = "0";
        for (int i = 0; i < rewItemList.Count; i++)
        {
            Destroy(rewItemList[i]);
        }
        rewItemList.Clear();
    }

    public void StartRun()
    {
        // Restarting at 0 makes the first animation tick hide all dots.
        planCount = 0;
        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform.Find("HeadName(Clone)/Online").gameObject.SetActive(true);
        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform.Find("HeadName(Clone)/Online/OnlineLabel").GetComponent<UILabel>().text = headStr;
        // The animation starts only if the play window is active; an off-screen, minimized window
        // still counts as active.
        if (m_OnlinePlayWindow.activeSelf)
        {
            StartCoroutine(PlayPlan());
        }


    }

    /// <summary>
    /// Each tick runs PlanHandle and then starts a fresh copy of itself after 0.5 s. The checks at
    /// the top end the chain on the next tick after the window closes, hides or stops running.
    /// planCount 0,1,2,3 gives phases hide-all, plan1, plan2, plan3, so one cycle takes 2 seconds.
    /// </summary>
    IEnumerator PlayPlan()
    {
        if(m_OnlineWindow == null || !m_OnlinePlayWindow.activeSelf || !ifrun)
        {
            yield break;
        }
        PlanHandle();
        planCount++;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(PlayPlan());
    }

    /// <summary>
    /// 服务器返回各种奖励,更新挂机玩法界面显示
    /// </summary>
    public void UpdateOnline()
    {
        // A reward that arrives with no window makes the client ask the server to stop.
        if (m_OnlineWindow == null)
        {
			//奖励返回时找不到挂机界面，通知服务器客户端要停止挂机
			Debug.LogWarning("挂机界面已经关闭");
            MainScript.GetAnchor.GetComponent<OnlineHandle>().SendOnlineHandle(1);
            return;
        }
        // Rewards that arrive while the play window is hidden are dropped, not added to the
        // totals.
        if (!m_OnlinePlayWindow.activeSelf)
        {
            return;
        }
        OnlineType onlineType = m_GameSocket.m_OnlineMessage.onlineInfo;
        // Experience and silver are summed since the last ClearHandle, but the time label shows
        // the server value as sent.
        allExp += onlineType.onlineExp;
        allCul += onlineType.onlineCul;
        m_OnlinePlayWindow.transform.Find("OnlinePlayTitlePanel/OnlinePlayTitleCount").GetComponent<UILabel>().text = onlineType.onlineTime.ToString();
        OnlinePlayRew.transform.Find("OnlinePlayRewExp").GetComponent<UILabel>().text = allExp.ToString();
        OnlinePlayRew.transform.FindChild("OnlinePlayRewCul").GetComponent<UILabel>().text = allCul.ToString();
        Transform scrollview = OnlinePlayRew.transform.Find("OnlineDrag/OnlineMove");
        // Only an itemCount of exactly 1 adds a row. An unknown item id returns early and skips
        // the drag toggle below.
        if (onlineType.itemCount == 1)
        {
            if (!MainScript.GetDataBase.item.ContainsKey(onlineType.itemId))
            {
                return;
            }
            BaseItemTemplate itemCfg = MainScript.GetDataBase.item[onlineType.itemId];
            GameObject rewItem = LoadResources.GetResourceObject("Windows/OnlinePlayRewItem", scrollview);
            rewItemList.Add(rewItem);
            rewItem.GetComponentInChildren<UISprite>().spriteName = itemCfg.m_strIcon;
            rewItem.GetComponentInChildren<UILabel>().text = itemCfg.m_strName;
            //根据轨迹物体的个数重现设置位置
            scrollview.GetComponent<UIGrid>().Reposition();

            onlineType.itemCount = 0;
        }
        // Four rows fit without dragging. The fifth row enables the drag collider and shows the
        // drag hint.
        if(rewItemList.Count <= 4)
        {
            OnlinePlayRew.transform.Find("OnlineDrag").GetComponent<BoxCollider>().enabled = false;
            m_OnlinePlayWindow.transform.Find("DragFlag").gameObject.SetActive(false);
        }
        else
        {
            OnlinePlayRew.transform.Find("OnlineDrag").GetComponent<BoxCollider>().enabled = true;
            m_OnlinePlayWindow.transform.Find("DragFlag").gameObject.SetActive(true);
        }
    }

    public void PlanHandle()
    {
        GameObject playerMine = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine;
        // Unity's overloaded bool check also catches a destroyed player object.
        if (!playerMine)
        {
            return;
        }
        if (!m_HeadPlan)
        {
            // The head indicator is found again if the cached one was destroyed, for example when
            // the head UI was rebuilt.
            m_HeadPlan = playerMine.transform.Find("HeadName(Clone)/Online/plan").gameObject;
        }
        // For example, planCount 6 gives phase 2, which shows plan2 in both the window and the
        // head indicator. plan1 stays visible from phase 1 until phase 0 hides everything. Missing
        // children are skipped.
        int index = planCount % 4;
        Transform plan1 = m_Plan.transform.FindChild("plan1");
        Transform plan2 = m_Plan.transform.FindChild("plan2");
        Transform plan3 = m_Plan.transform.FindChild("plan3");
        Transform plan1_1 = m_HeadPlan.transform.FindChild("plan1");
        Transform plan2_1 = m_HeadPlan.transform.FindChild("plan2");
        Transform plan3_1 = m_HeadPlan.transform.FindChild("plan3");
        switch (index)
        {
            case 0:
                if (plan1)
                {
                    plan1.gameObject.SetActive(false);
                }
                if (plan2)
                {
                    plan2.gameObject.SetActive(false);
                }
                if (plan3)
                {
                    plan3.gameObject.SetActive(false);
                }
                if (plan1_1)
                {
                    plan1_1.gameObject.SetActive(false);
                }
                if (plan2_1)
                {
                    plan2_1.gameObject.SetActive(false);
                }
                if (plan3_1)
                {
                    plan3_1.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (plan1)
                {
                    plan1.gameObject.SetActive(true);
                }
                if (plan1_1)
                {
                    plan1_1.gameObject.SetActive(true);
                }

                break;
            case 2:
                if (plan2)
                {
                    plan2.gameObject.SetActive(true);
                }
                if (plan2_1)
                {
                    plan2_1.gameObject.SetActive(true);
                }
                break;
            case 3:
                if (plan3)
                {
                    plan3.gameObject.SetActive(true);
                }
                if (plan3_1)
                {
                    plan3_1.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// 关闭挂机窗口
    /// </summary>
    public void CloseOnlineWindow()
    {
        // Nulling the field matters because other methods use null to mean the window is closed.
        // Unused assets are then unloaded and garbage is collected.
        Destroy(m_OnlineWindow);
        m_OnlineWindow = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50001", false, 1f);
    }

    /// <summary>
    /// 关闭挂机掉落物信息显示界面
    /// </summary>
    public void CloseOnlinePlayWindow()
    {
        // While running, closing only sets the flag and asks for confirmation. The actual hiding
        // happens in StopRunning after the server confirms.
        if (ifrun)
        {
            ifCloseOnlinePlay = true;
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否停止惩奸", "StopOnlineRun", false);
        }
        else
        {
            for (int i = 0; i < rewItemList.Count; i++)
            {
                Destroy(rewItemList[i]);
            }
            rewItemList.Clear();
            m_OnlinePlayWindow.SetActive(false);
        }
        // A minimized window is destroyed right away, whichever branch ran above.
        if (ifMin)
        {
            ifMin = false;
            Destroy(m_OnlineWindow);
            m_OnlineWindow = null;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    //点击右方关闭按钮事件
    public void CheckCloseOnlinePlayWindow()
    {
        Debug.Log("guangbi guaji jiemian le ");
        // While idle, the button closes the window. While running, it only minimizes, so the
        // session goes on. When already minimized, it does nothing.
        if (m_OnlineWindow != null && !ifrun && !ifMin)
        {
            CloseOnlineWindow();
        }
        else if (m_OnlineWindow != null && ifrun && !ifMin)
        {
            MinOnline();
        }
    }

    public void MinOnline()
    {
        if (m_OnlineWindow != null)
        {
            // The window is moved off-screen instead of deactivated, so activeSelf stays true and
            // the animation and reward updates continue.
            m_OnlineWindow.transform.localPosition = new Vector3(3000f, 0f, 0f);
            ifMin = true;
        }
    }

    public void RevocerOnline()
    {
        if (m_OnlineWindow != null)
        {
            // Restores the same position used when the window was created.
            m_OnlineWindow.transform.localPosition = new Vector3(0f, 0f, -10f);
            ifMin = false;
        }
    }
    /// <summary>
    /// 挂机状态下点击移动界面触发消息
    /// </summary>
    public void OnlineMove()
    {
        // The dialog calls OnlineMoveSelete by name when the user confirms.
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否停止挂机?", "OnlineMoveSelete", false);
    }

    /// <summary>
    /// 选择"是"后调用的方法
    /// </summary>
    public void OnlineMoveSelete()
    {
        StopOnlineRun();
    }
    //统一接收处理的函数
    public void ReceiveData(ReceiveState state)
    {
        // Any other state is ignored by this component.
        switch (state)
        {
            case ReceiveState.OnlineRew:
                UpdateOnline();
                break;
            case ReceiveState.OnlineHandle:
                OnlineRunHandle();
                break;
        }
    }
}
