/*
 * Drives the in-game main HUD. It builds the main panel prefab once, fills it with role, currency
 * and VIP data from the cached socket messages, and then reacts to calls from other handlers on
 * the shared anchor object and to network notices routed through ReceiveData. Bottom-right and
 * top-right function buttons are switched on from database rows or unlock events. They are laid
 * out by writing position or tween targets, and revealed either by the menu toggle or by a fly-in
 * animation that first shows an unlock tip panel. Nearly every method reaches into the panel by
 * child path under m_MainWindow, so LoadMainPlane must have run first. Coroutines handle the timed
 * parts: the chat ticker, the scene name banner, the buff strip and several polling retries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

// 游戏主页面脚本
public class UIGameMainInterfaceHandle : MonoBehaviour
{
    /// <summary>
    /// Upper bound and default id for SetMainPanel: any id above it, or 0, is replaced by this
    /// value before the mainbutton table lookup. UnlockUI has a parameter with the same name that
    /// hides this constant inside that method.
    /// </summary>
    public const int taskId = 100083;
    /// <summary>
    /// How many of the most recent chat entries the bottom-left ticker shows. Both ticker
    /// coroutines take the last this-many entries when the list holds at least that many.
    /// </summary>
    const int MAX_CHAT_INFO = 2;
    /// <summary>
    /// Bottom-right buttons are named MainPanel_btn_0 to MainPanel_btn_10. Loops that walk them
    /// stop below this count.
    /// </summary>
    const int MAX_BOMRIGHT_BTN = 11;

    /// <summary>
    /// Assigned by LoadMainPlane through initViewData. Most methods below index into it by child
    /// path, so they need it set; a few return early while it is null.
    /// </summary>
    public GameObject m_MainWindow = null;   // 创建的游戏主界面功能窗口对象
    /// <summary>
    /// Component on the loaded panel; its m_listUnLockUI list is copied into _unlockBtn by
    /// LoadMainPlane.
    /// </summary>
    public MainUI m_mainUI;  

    /// <summary>
    /// Scene name banner created by ShowSceneName. OutSceneName destroys it after two seconds and
    /// clears this field.
    /// </summary>
    public GameObject m_SceneWindow = null;  //场景窗口
    /// <summary>
    /// Whether the bottom menu is expanded. Main_PanelBt_Event flips it and picks the tween
    /// direction from the new value. initViewData(int,int) reads it to decide whether to expand the
    /// menu before an icon flies in.
    /// </summary>
    public bool m_isShowMenu = false;       // 是否显示功能窗口
    public bool m_isInitMenu = false;

    /// <summary>
    /// Static, so one value is shared by every instance; initViewData sets it true when the panel
    /// is first built.
    /// </summary>
    public static bool m_IsOnLine = false;

    /// <summary>
    /// Unlock tip panel. ShowNewIconPanel loads it on demand, and initViewData(int,int) destroys it
    /// and sets this back to null at its end.
    /// </summary>
    public GameObject m_NewIconTipPanel = null;              //新功能开启提示面板

    /// <summary>
    /// Static reference UI size, set to 960 by 640 in Awake.
    /// </summary>
    public static float m_uiHeight;
    public static float m_uiWidth;
    /// <summary>
    /// Display names for unlock tips. Keys 0 to 10 are bottom-right button indexes; keys 51 to 58
    /// are top-right button indexes plus 50.
    /// </summary>
    public Dictionary<int, string> nameDic = new Dictionary<int, string>();
    /// <summary>
    /// Time_Label under M_TopLeft; Update rewrites its text every frame while the main window
    /// exists.
    /// </summary>
    public Transform TimeLabel = null;

    private GameSocket m_GameSocket;  //socket的本地缓存数据
    private DataBase m_DataBase;
    private GameRoleInfoHandle _roleHandle;

    /// <summary>
    /// Unlockable buttons keyed by GameObject name, filled once in LoadMainPlane; two entries with
    /// the same name would make Dictionary.Add throw.
    /// </summary>
    private Dictionary<string, GameObject> _unlockBtn = new Dictionary<string, GameObject>();

    /// <summary>
    /// Tip icons under keys 1 to 4 (friend bubble, chat, invite, system). SortBubble and
    /// MainBubbleSort lay them out left to right in this key order.
    /// </summary>
    public Dictionary<int, GameObject> bubbleDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Last role level seen by UpdateRoleInfo. The starting -1 means nothing is recorded yet, so
    /// the first refresh never counts as a level up.
    /// </summary>
    private int levelRecord = -1;


    #region 初始化函数
    /// <summary>
    /// Caches the socket data and database from MainScript before Start or any other method of this
    /// component reads them.
    /// </summary>
    void Awake()
    {
        m_GameSocket = MainScript.m_GameSocket;
        m_DataBase = MainScript.GetDataBase;
        m_uiHeight = 640;
        m_uiWidth = 960;
    }
    // Use this for initialization
    void Start()
    {
        // nameDic is filled with Add, so this must run only once per instance or the duplicate
        // keys would throw ArgumentException.
        initName();
        _roleHandle = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>();
    }

    private void initName()
    {
        nameDic.Add(0, "公会");
        nameDic.Add(1, "好友");
        nameDic.Add(2, "伙伴");
        nameDic.Add(3, "强化");
        nameDic.Add(4, "技能");
        nameDic.Add(5, "天赋");
        nameDic.Add(6, "背包");
        nameDic.Add(7, "人物");
        nameDic.Add(8, "设置");
        nameDic.Add(9, "地图");
        nameDic.Add(10, "任务");
        nameDic.Add(51, "商城");
        nameDic.Add(52, "日常");
        nameDic.Add(53, "神之试炼");
        nameDic.Add(54, "竞技场");
        nameDic.Add(55, "礼包");
        nameDic.Add(56, "排行榜");
        nameDic.Add(57, "副本");
        nameDic.Add(58, "抽卡");

    }

    // Update is called once per frame
    void Update()
    {
        // All clock and marker work waits until the main panel exists.
        if (m_MainWindow != null)
        {
            if (TimeLabel != null)
            {
                // The minute is padded to two digits but the hour is not: five past nine shows
                // 9:05, half past two in the afternoon shows 14:30.
                string minute = DateTime.Now.Minute.ToString();
                if (minute.Length == 1)
                {
                    minute = "0" + minute;
                }
                TimeLabel.GetComponent<UILabel>().text = DateTime.Now.Hour + ":" + minute;
            }
            // The new-skill marker follows button 5 with the same offset of 40 right and 50 up as
            // the Operate markers. Running this every frame keeps it attached while the button
            // tweens.
            if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_5") != null && m_MainWindow.transform.FindChild("M_BottomRight/newskill") != null)
            {
                GameObject tempObj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_5").gameObject;
                m_MainWindow.transform.FindChild("M_BottomRight/newskill").transform.localPosition = new Vector3(tempObj.transform.localPosition.x + 40f, tempObj.transform.localPosition.y + 50f, 0);
            }
            // Each Operate marker is moved to 40 right and 50 above its button every frame, but
            // only while both are active. The pairs here are Operate1 with btn_5, Operate0 with
            // btn_4, Operate2 with btn_6, Operate3 with btn_3 and Operate4 with btn_1.
            if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_5").gameObject.activeSelf && m_MainWindow.transform.FindChild("M_BottomRight/Operate1").gameObject.activeSelf)
            {
                GameObject tempObj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_5").gameObject;
                m_MainWindow.transform.FindChild("M_BottomRight/Operate1").transform.localPosition = new Vector3(tempObj.transform.localPosition.x + 40f, tempObj.transform.localPosition.y + 50f, 0);
            }
            if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_4").gameObject.activeSelf && m_MainWindow.transform.FindChild("M_BottomRight/Operate0").gameObject.activeSelf)
            {
                GameObject tempObj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_4").gameObject;
                m_MainWindow.transform.FindChild("M_BottomRight/Operate0").transform.localPosition = new Vector3(tempObj.transform.localPosition.x + 40f, tempObj.transform.localPosition.y + 50f, 0);
            }
            if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_6").gameObject.activeSelf && m_MainWindow.transform.FindChild("M_BottomRight/Operate2").gameObject.activeSelf)
            {
                GameObject tempObj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_6").gameObject;
                m_MainWindow.transform.FindChild("M_BottomRight/Operate2").transform.localPosition = new Vector3(tempObj.transform.localPosition.x + 40f, tempObj.transform.localPosition.y + 50f, 0);
            }
            if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_3").gameObject.activeSelf && m_MainWindow.transform.FindChild("M_BottomRight/Operate3").gameObject.activeSelf)
            {
                GameObject tempObj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_3").gameObject;
                m_MainWindow.transform.FindChild("M_BottomRight/Operate3").transform.localPosition = new Vector3(tempObj.transform.localPosition.x + 40f, tempObj.transform.localPosition.y + 50f, 0);
            }
            if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_1").gameObject.activeSelf && m_MainWindow.transform.FindChild("M_BottomRight/Operate4").gameObject.activeSelf)
            {
                GameObject tempObj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_1").gameObject;
                m_MainWindow.transform.FindChild("M_BottomRight/Operate4").transform.localPosition = new Vector3(tempObj.transform.localPosition.x + 40f, tempObj.transform.localPosition.y + 50f, 0);
            }
        }
    }
    #endregion

    #region 加载UI主界面加载控制
    // 加载主面板
    public IEnumerator LoadMainPlane()
    {
        Debug.Log("加载主界面");
        // A second call does not reload the prefab; it only refreshes role data and the
        // scene-dependent UI. This also keeps initViewData and the _unlockBtn fill from running
        // twice and throwing on duplicate keys.
        if (m_MainWindow != null)
        {
            UpdateRoleInfo();            
            MainPanelChange();
            yield break;
        }
        // The prefab is parented to the anchor. initViewData then finds children through the path
        // MainPanel(Clone), so it relies on the instance having that name.
        m_MainWindow = LoadResources.GetResourceObject("Windows/MainPanel", MainScript.GetAnchor.transform);
        m_mainUI = m_MainWindow.GetComponent<MainUI>();                

        initViewData(m_MainWindow);
        
        foreach (GameObject obj in m_mainUI.m_listUnLockUI)
        {
            // Keys are GameObject names; UnlockUI compares the database m_mainBtns string against
            // them.
            _unlockBtn.Add(obj.gameObject.name, obj.gameObject);
        }

        MainScript.CheckIsShowUiPart(m_MainWindow);

        // Yields one frame, so a caller that yields on this coroutine resumes only after the panel
        // is built.
        yield return null;
    }
    
    private void initViewData(GameObject oo)
    {
        m_MainWindow = oo;
        m_MainWindow.transform.localPosition = new Vector3(0, 0, 20);
        // The same call MainPanelChange makes for town scenes; MoveOutIcon sets mode 2 instead.
        StaticTool.SetMainUI(1);

        TimeLabel = m_MainWindow.transform.FindChild("M_TopLeft/Time_Label");
        // The letter icon is hidden by alpha 0 and its collider is disabled, so it can neither be
        // seen nor clicked.
        MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").GetComponent<UIWidget>().alpha = 0;
        MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").GetComponent<BoxCollider>().enabled = false;
        m_IsOnLine = true;

        // The buff strip starts hidden; BuffWaitShow turns it on when the battle message lists
        // buffs.
        m_MainWindow.transform.FindChild("M_TopLeft/Buff").gameObject.SetActive(false);

        GameObject bubbleTip = MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/Middle/FriendTip/bubbleTip").gameObject;
        GameObject chatTip = MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/Middle/FriendTip/chatTip").gameObject;
        GameObject inviteTip = MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/Middle/MainPanel_inviteIcon").gameObject;
        GameObject systemTip = MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/Middle/MainPanel_systemTipIcon").gameObject;

        // Keys 1 to 4 fix the left-to-right order used by MainBubbleSort. Add throws if this
        // method runs a second time on the same instance.
        bubbleDic.Add(1, bubbleTip);
        bubbleDic.Add(2, chatTip);
        bubbleDic.Add(3, inviteTip);
        bubbleDic.Add(4, systemTip);

        // Role data is refreshed after the bubbles are registered. MainPanelChange runs last and
        // applies the UI for the current scene.
        UpdateRoleInfo();
        MainPanelChange();
    }
    #endregion

    #region 主界面功能按钮的开启关闭控制
    /// <summary>
    /// 设置主界面功能按钮，参数为0显示全部按钮
    /// </summary>
    public void SetMainPanel(int id)
    {
        // Example: 0 and 200000 both become 100083. Ids from 1 to 100083 pass unchanged and may
        // still be missing from the table, in which case only a warning is logged.
        if (id > taskId || id == 0)
        {
            id = taskId;
        }

        if (m_DataBase.mainbutton.ContainsKey(id))
        {
            // A row stores button lists such as [1，3，5]. The brackets are stripped and the
            // full-width comma ， splits the rest, giving the tokens 1, 3 and 5.
            string downState = m_DataBase.mainbutton[id].m_buttonDown;
            downState = downState.Replace("[", string.Empty);
            downState = downState.Replace("]", string.Empty);

            string topState = m_DataBase.mainbutton[id].m_buttonUp;
            topState = topState.Replace("[", string.Empty);
            topState = topState.Replace("]", string.Empty);

            //下
            if (downState != string.Empty)
            {
                // Only the full-width comma counts as a separator. Text with an ASCII comma stays
                // a single token and is used whole as one button suffix.
                if (downState.IndexOf("，") > -1)
                {
                    string[] downArr = downState.Split('，');
                    SetButtonDownState(downArr);
                }
                else
                {
                    string[] downArr = new string[1];
                    downArr[0] = downState;
                    Debug.Log("下部分新按钮有  ： " + downArr[0]);
                    SetButtonDownState(downArr);
                }
            }
            // Layout runs even when the list is empty, so buttons switched on earlier are
            // repositioned. This method only ever switches buttons on, never off.
            SetButtonDownPosition();

            //上
            if (topState != string.Empty)
            {
                // Same parsing as the bottom list; the tokens name top-right buttons.
                if (topState.IndexOf("，") > -1)
                {
                    string[] topArr = topState.Split('，');
                    Debug.Log("上部分新按钮有  ： " + topState);
                    SetButtonTopState(topArr);
                }
                else
                {
                    string[] topArr = new string[1];
                    topArr[0] = topState;
                    Debug.Log("上部分新按钮有  ： " + topArr[0]);
                    SetButtonTopState(topArr);
                }
            }
            // Top layout writes localPosition directly, so these buttons jump to their places at
            // once.
            SetButtonTopPosition();
        }
        else
        {
            Debug.LogWarning("id错误   id为  ： " + id);
        }


    }
    /// <summary>
    /// 下部分克修真界面开启状态设置
    /// </summary>
    /// <param name="down"> 要开启的按钮下标</param>
    public void SetButtonDownState(string[] down)
    {
        // Tokens are appended to the child name as text, so each must match an existing suffix
        // exactly.
        for (int i = 0; i < down.Length; i++)
        {
            m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_" + down[i]).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Only writes each active button's TweenPosition target; the buttons move when
    /// Main_PanelBt_Event or MoveOpenIcon plays a tween. Buttons 0 to 7 form a row going left: the
    /// first active one gets x -145, the second -225, each next one 80 further. Buttons 8 to 10
    /// form a column at x -60: the first active one gets y 155, then 235, then 315. Inactive
    /// buttons leave no gap.
    /// </summary>
    public void SetButtonDownPosition()
    {
        GameObject obj;
        int count = 0;

        for (int i = 0; i < 8; i++)
        {
            obj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_" + i).gameObject;
            if (obj.activeSelf)
            {
                count++;
                obj.GetComponent<TweenPosition>().to = new Vector3(-65 - count * 80, 60f, 0f);
            }
        }

        // The count restarts for the column. Unlike the row it is incremented after use, so the
        // first column button sits at offset 0.
        count = 0;
        for (int i = 8; i < MAX_BOMRIGHT_BTN; i++)
        {
            obj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_" + i).gameObject;
            if (obj.activeSelf)
            {
                obj.GetComponent<TweenPosition>().to = new Vector3(-60f, 155 + 80 * count, 0f);
                count++;
            }
        }
    }

    /// <summary>
    /// 上部分主界面开启状态设置
    /// </summary>
    /// <param name="top"> 要开启的按钮下标</param>
    public void SetButtonTopState(string[] top)
    {
        for (int i = 0; i < top.Length; i++)
        {
            // int.Parse throws FormatException on a token that is not a whole number.
            m_MainWindow.transform.FindChild("M_TopRight/MainPanel_Top_btn_" + int.Parse(top[i])).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Places the active buttons MainPanel_Top_btn_1 up to index childCount minus 1, so every such
    /// index must name an existing child. The first five active buttons form a row at y -60 with x
    /// -184, -264 and so on to -504. The sixth and later ones go to a second row at y -150,
    /// starting again at -184. Unlike the bottom layout it sets localPosition directly as well as
    /// the tween ends.
    /// </summary>
    public void SetButtonTopPosition()
    {
        GameObject top = m_MainWindow.transform.FindChild("M_TopRight").gameObject;
        GameObject obj = null;

        int count = 0;
        int Column = 0;

        for (int i = 1; i < top.transform.childCount; i++)
        {            
            obj = m_MainWindow.transform.FindChild("M_TopRight/MainPanel_Top_btn_" + i).gameObject;
            if (obj.activeSelf)
            {
                count++;
                if (count >= 6)
                {
                    Column++;
                    obj.transform.localPosition = new Vector3(-104 - Column * 80, -150f, 0f);
                    obj.GetComponent<TweenPosition>().from = new Vector3(-104 - Column * 80, -150f, 0f);
                    obj.GetComponent<TweenPosition>().to = new Vector3(-104 - Column * 80, -150f, 0f);
                }
                else
                {
                    obj.transform.localPosition = new Vector3(-104 - count * 80, -60f, 0f);
                    // Column is still 0 in the first row, so every first-row button's tween starts
                    // from (-104, -150) and playing it slides the button up to its place.
                    obj.GetComponent<TweenPosition>().from = new Vector3(-104 - Column * 80, -150f, 0f);
                    obj.GetComponent<TweenPosition>().to = new Vector3(-104 - count * 80, -60f, 0f);
                }
            }
        }
    }

    #endregion

    #region 移动图标
    /// <summary>
    /// Flies a newly opened button into place. type 2 is a bottom-right button and type 1 a
    /// top-right one; any other value skips straight to the final wait. The unlock tip panel runs
    /// to completion first. The icon then appears at a far corner, and a temporary
    /// UIGameTweenPosition carries it to the target worked out by the layout method. The tween's
    /// finish message removes those temporary components.
    /// </summary>
    public IEnumerator MoveOpenIcon(int index, int type)
    {
        Debug.LogWarning("开放的功能按钮为:" + index + " tpye:" + type);
        if (type == 2)
        {
            yield return StartCoroutine(ShowNewIconPanel(index, type));

            GameObject openIcon = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_" + index).gameObject;
            // The start point is set before SetButtonDownPosition, which only changes tween
            // targets and never moves the button itself.
            openIcon.transform.localPosition = new Vector3(-660, 340, 0);
            openIcon.SetActive(true);
            SetButtonDownPosition();

            // A separate UIGameTweenPosition is added so the button's own TweenPosition, used when
            // the menu opens and closes, keeps its from and to. It stays disabled until Play is
            // called.
            openIcon.AddComponent<UIGameTweenPosition>();
            openIcon.GetComponent<UIGameTweenPosition>().enabled = false;
            openIcon.GetComponent<UIGameTweenPosition>().from = new Vector3(-660, 340f, 0f);
            openIcon.GetComponent<UIGameTweenPosition>().to = openIcon.GetComponent<TweenPosition>().to;
            openIcon.GetComponent<UIGameTweenPosition>().Play(true);

            // Only active buttons with a higher index shift, because inserting a button moves just
            // the ones after it in the layout. They slide from where they are now to their new
            // targets.
            for (int i = 0; i < MAX_BOMRIGHT_BTN; i++)
            {
                if (i > index)
                {
                    GameObject other = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_" + i).gameObject;
                    if (other.activeSelf)
                    {
                        Debug.LogWarning("有功能图标需要移动   该图标为 ： " + i);
                        other.AddComponent<UIGameTweenPosition>();
                        other.GetComponent<UIGameTweenPosition>().enabled = false;
                        other.GetComponent<UIGameTweenPosition>().from = other.transform.localPosition;
                        other.GetComponent<UIGameTweenPosition>().to = other.GetComponent<TweenPosition>().to;
                        other.GetComponent<UIGameTweenPosition>().Play(true);
                    }
                }
            }


            // The finish message goes to the anchor object, which carries this handler, and calls
            // DeleteAllMoveScript there.
            openIcon.GetComponent<UIGameTweenPosition>().eventReceiver = MainScript.GetAnchor;
            openIcon.GetComponent<UIGameTweenPosition>().callWhenFinished = "DeleteAllMoveScript";
        }
        else if (type == 1)
        {
            yield return StartCoroutine(ShowNewIconPanel(index, type));

            GameObject topIcon = m_MainWindow.transform.FindChild("M_TopRight/MainPanel_Top_btn_" + index).gameObject;

            topIcon.SetActive(true);
            SetButtonTopPosition();
            // For a top icon the layout runs first and sets its localPosition. This line then
            // moves it back to the start point, so the tween still flies it in.
            topIcon.transform.localPosition = new Vector3(-660, -390, 0);
            topIcon.AddComponent<UIGameTweenPosition>();
            topIcon.GetComponent<UIGameTweenPosition>().enabled = false;
            topIcon.GetComponent<UIGameTweenPosition>().from = new Vector3(-660, -390f, 0f);
            topIcon.GetComponent<UIGameTweenPosition>().to = topIcon.GetComponent<TweenPosition>().to;
            topIcon.GetComponent<UIGameTweenPosition>().Play(true);
            topIcon.GetComponent<UIGameTweenPosition>().eventReceiver = MainScript.GetAnchor;
            topIcon.GetComponent<UIGameTweenPosition>().callWhenFinished = "DeleteAllMoveScript";
        }
        // After the fly-in, top layout runs again whatever the type, snapping top buttons to their
        // final places.
        yield return new WaitForSeconds(1.2f);
        SetButtonTopPosition();
    }

    /// <summary>
    /// Removes the temporary tween components so the next MoveOpenIcon can add fresh ones;
    /// otherwise GetComponent would keep returning the older one. It covers bottom buttons 0 to 10
    /// and top buttons 1 to 4.
    /// </summary>
    public void DeleteAllMoveScript()
    {
        for (int i = 0; i < MAX_BOMRIGHT_BTN; i++)
        {
            GameObject obj = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_" + i).gameObject;
            if (obj.GetComponent<UIGameTweenPosition>() != null)
            {
                Destroy(obj.GetComponent<UIGameTweenPosition>());
            }
        }
        for (int i = 1; i < 5; i++)
        {
            GameObject obj = m_MainWindow.transform.FindChild("M_TopRight/MainPanel_Top_btn_" + i).gameObject;
            if (obj.GetComponent<UIGameTweenPosition>() != null)
            {
                Destroy(obj.GetComponent<UIGameTweenPosition>());
            }
        }
    }


    /// <summary>
    /// Loads the unlock tip panel only if none exists, then waits for initViewData(int,int), which
    /// shows the panel for about two seconds and destroys it.
    /// </summary>
    public IEnumerator ShowNewIconPanel(int index, int type)
    {
        Debug.LogWarning("显示新功能按钮的面板  index为  ： " + index);
        if (null == m_NewIconTipPanel)
        {
            m_NewIconTipPanel = LoadResources.GetResourceObject("Windows/MainPanel/MainUnlockPanel", MainScript.GetAnchor.transform);
            yield return StartCoroutine(initViewData(index, type));
        }
        else
        {
            yield return StartCoroutine(initViewData(index, type));
        }                
    }
    private IEnumerator initViewData(int index, int type)
    {
        m_NewIconTipPanel.transform.localPosition = new Vector3(0, 0, -20);
        if (type == 2)
        {
            m_NewIconTipPanel.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_" + index).GetComponent<UISprite>().spriteName;
            // Bottom buttons use their index as the nameDic key. A missing key throws
            // KeyNotFoundException.
            m_NewIconTipPanel.transform.FindChild("Name").GetComponent<UILabel>().text = nameDic[index];
            // If the menu is collapsed, this waits 1.6 s, expands the menu and then waits 0.4 s
            // for the tween. That adds up to the same 2 s as the other branch, and the target
            // button is visible when the icon flies in.
            if (m_isShowMenu == false)
            {
                Debug.LogWarning("按钮没有展开，先展开按钮");
                yield return new WaitForSeconds(1.6f);
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Main_PanelBt_Event();
                yield return new WaitForSeconds(0.4f);
            }
            else
            {
                Debug.LogWarning("按钮已经展开，等待");
                yield return new WaitForSeconds(2.0f);
            }
        }
        else if (type == 1)
        {
            m_NewIconTipPanel.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_MainWindow.transform.FindChild("M_TopRight/MainPanel_Top_btn_" + index).GetComponent<UISprite>().spriteName;
            // Top-right names are stored under index plus 50, so top button 1 reads key 51.
            m_NewIconTipPanel.transform.FindChild("Name").GetComponent<UILabel>().text = nameDic[index + 50];
            yield return new WaitForSeconds(2.0f);
        }
        
        // The panel is moved off-screen because Destroy only takes effect at the end of the frame,
        // so it disappears at once. The field is cleared so the next ShowNewIconPanel loads a new
        // panel.
        m_NewIconTipPanel.transform.localPosition = new Vector3(0, 2000, 0);
        Destroy(m_NewIconTipPanel);
        m_NewIconTipPanel = null;

    }
    #endregion

    #region 菜单按钮点击事件
    /// <summary>
    /// Toggles the bottom menu. The new m_isShowMenu value decides whether the left group, both
    /// open-button rotations and every TweenPosition under M_BottomRight play forward or in
    /// reverse.
    /// </summary>
    public void Main_PanelBt_Event()
    {
        PlayMainPanelAudio();

        m_isShowMenu = !m_isShowMenu;
        Debug.Log("是否显示菜单   m_isShowMenu   ： " + m_isShowMenu);

        TweenPosition LeftTween = m_MainWindow.transform.FindChild("M_BottomLeft").GetComponent<TweenPosition>();
        // GetComponentsInChildren without includeInactive returns only components on active
        // objects, so hidden buttons are not tweened.
        TweenPosition[] rightTween = m_MainWindow.transform.FindChild("M_BottomRight").GetComponentsInChildren<TweenPosition>();
        TweenRotation bgRotation = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_open02").GetComponent<TweenRotation>();
        TweenRotation bgRotation1 = m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_open03").GetComponent<TweenRotation>();
        if (m_isShowMenu)
        {
            LeftTween.Play(true);
            bgRotation1.Play(true);
            bgRotation.Play(true);
            for (int i = 0; i < rightTween.Length; i++)
            {
                rightTween[i].Play(true);
            }
        }
        else
        {
            LeftTween.Play(false);
            bgRotation1.Play(false);
            bgRotation.Play(false);
            for (int i = 0; i < rightTween.Length; i++)
            {
                rightTween[i].Play(false);
            }
        }
    }
    #endregion

    #region 主界面UI数据更新
    // 更新用户信息
    public void UpdateRoleInfo()
    {
        // Returns without effect if the panel has not been built yet.
        if (m_MainWindow == null)
        {
            return;
        }

        GameObject roleIcon = m_MainWindow.transform.FindChild("M_TopLeft/MainPanel_head").gameObject;
        if (roleIcon == null)
        {
            return;
        }
        RoleInfoNode roleInfoNode = m_GameSocket.m_roleMessage.m_roleInfoNode;
        MoneyInfoNode moneyInfoNode = m_GameSocket.m_itemMessage.m_moneyInfoNode;
        UISprite icon = roleIcon.GetComponent<UISprite>();
        // The head sprite name is built from the profession; for example, profession 2 gives
        // head2001.
        icon.spriteName = "head" + roleInfoNode.sProfession + "001";

        UILabel roleLevelLabel = m_MainWindow.transform.FindChild("M_TopLeft/MainPanel_level_Label").GetComponent<UILabel>();
        roleLevelLabel.text = roleInfoNode.sLevel.ToString();

        //等级变化，重新计算启民先锋的任务进度
        if (levelRecord > 0 && roleInfoNode.sLevel > levelRecord)
        {
            // Reached only when an earlier call recorded a level above 0 and the level has risen
            // since, for example from 20 to 21.
            Debug.LogWarning("人物升级了");
            PlayUpEffect();
            MainScript.GetAnchor.GetComponent<UITask>().UpdateMainPanelMainQuest();
        }

        // Recorded after the check, so the next call compares against this call's level.
        levelRecord = roleInfoNode.sLevel;

        short tempVip = roleInfoNode.sVipLevel;
        UISprite iconl = m_MainWindow.transform.FindChild("M_TopLeft/MainPanel_vip_Spriet/MainPanel_vip_Spriet1").GetComponent<UISprite>();
        UISprite iconr = m_MainWindow.transform.FindChild("M_TopLeft/MainPanel_vip_Spriet/MainPanel_vip_Spriet2").GetComponent<UISprite>();
        // From VIP 10 upward two digit sprites are used: VIP 12 gives main_vip1 on the left and
        // main_vip2 on the right. Below 10 the right sprite is disabled and the left one is
        // centred.
        if (tempVip >= 10)
        {
            iconl.transform.localPosition = new Vector3(-13, 0, 0);
            iconr.transform.localPosition = new Vector3(9, 0, 0);
            iconr.enabled = true;
            iconl.spriteName = string.Format("main_vip{0}", 1);
            iconr.spriteName = string.Format("main_vip{0}", (tempVip - 10).ToString());
        }
        else
        {
            iconl.transform.localPosition = new Vector3(0, 0, 0);
            iconr.enabled = false;
            iconl.spriteName = string.Format("main_vip{0}", tempVip);
        }

        UILabel fightingLabel = m_MainWindow.transform.FindChild("M_TopLeft/MainPanel_fiting_Label").GetComponent<UILabel>();
        fightingLabel.text = roleInfoNode.nFighting.ToString();

        UILabel moneyLabel = m_MainWindow.transform.FindChild("M_TopLeft/money/MainPanel_money_Label").GetComponent<UILabel>();
        // The moneyMap indexer is used directly, so every money type read here must be present in
        // the map.
        moneyLabel.text = moneyInfoNode.moneyMap[MoneyType.MT_COIN].ToString();

        UILabel goldLabel = m_MainWindow.transform.FindChild("M_TopLeft/gold/MainPanel_gold_Label").GetComponent<UILabel>();
        goldLabel.text = moneyInfoNode.moneyMap[MoneyType.MT_GOLD].ToString();

        UILabel rolenameLabel = m_MainWindow.transform.FindChild("M_TopLeft/MainPanel_name_Label").GetComponent<UILabel>();
        rolenameLabel.text = roleInfoNode.sRoleName;

        UIFilledSprite expBar = m_MainWindow.transform.FindChild("M_TopLeft/MainPanel_exp").GetComponent<UIFilledSprite>();
        // The bar shows the MT_SPRITE value against 120. The value is cast to float first, so 60
        // gives 0.5 rather than integer 0. The label below prints the same value as n/120.
        expBar.fillAmount = (float)m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_SPRITE] / 120;

        UILabel tiliNum = m_MainWindow.transform.Find("M_TopLeft/MainPanel_tiLi_Label").GetComponent<UILabel>();
        tiliNum.text = string.Format("{0}/120", m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_SPRITE]);

    }

    #endregion

    #region 升级特效
    public void PlayUpEffect()
    {
        // The effect is parented to the player's object, turned 90 degrees on Y and destroyed
        // after 1.5 s. The sound plays only when the effect loaded.
        Transform anchor = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform;
        GameObject effect = LoadResources.GetResourceObject("Effects/suyg/effect_40001",anchor);
        if (effect!=null)
        {
            MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_500021",false,1f);
            effect.transform.eulerAngles = new Vector3(0, 90f, 0f);
            Destroy(effect, 1.5f);
        }
    }
    #endregion

    #region 别的控制
    //显示场景名称
    public void ShowSceneName()
    {
        m_SceneWindow = LoadResources.GetResourceObject("Windows/TipPanel/SceneNamePanel", MainScript.GetAnchor.transform);
        // The banner text comes from the scene table, looked up by the role's current scene id.
        m_SceneWindow.transform.FindChild("Label").GetComponent<UILabel>().text = m_DataBase.scene[m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID].m_showname;
        StartCoroutine(OutSceneName());
    }
    public IEnumerator OutSceneName()
    {
        // Plays the fade forward, then destroys the banner two seconds later and clears the field.
        m_SceneWindow.GetComponent<TweenAlpha>().Play(true);
        yield return new WaitForSeconds(2f);
        Destroy(m_SceneWindow);
        m_SceneWindow = null;
    }

    // 主面板改变
    public void MainPanelChange()
    {
        // Reaches the panel through the anchor's handler component and resets it to the position
        // initViewData uses.
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform.localPosition = new Vector3(0, 0, 20);
        RoleInfoNode roleInfo = m_GameSocket.m_roleMessage.m_roleInfoNode;

        Debug.Log("sceneID" + roleInfo.nScenceID);
        switch (roleInfo.nScenceID)
        {
            // Scene 19 shows the world boss UI and closes other UI. Every other scene tears down
            // the world boss UI, then makes the raid boss panel and the black-and-white state
            // match the new scene.
            case 19:
                MainScript.GetAnchor.GetComponent<UIGameWorldBossHandle>().WorldBossUI();
                MainScript.CloseUI();
                break;
            default:
                MainScript.GetAnchor.GetComponent<UIGameWorldBossHandle>().WorldBoss_Close_Event();
                UIGameRaidHandle raid = MainScript.GetAnchor.GetComponent<UIGameRaidHandle>();
                // Raid maps get a boss panel for this scene; on other maps an existing boss head
                // window is removed.
                if (raid.IsRiadMap()) StartCoroutine(raid.CreateBossPanel(roleInfo.nScenceID)); else if (raid.m_BossHeadWindow != null) raid.DeleteBossPanel();
                UIBlackAndWhite blackAndWhite = MainScript.GetAnchor.GetComponent<UIBlackAndWhite>();
                if (!blackAndWhite.IfInBlackAndWhiteMap(roleInfo.nScenceID)) blackAndWhite.CloseBlackAndWhite();
                // Town scenes (scene type 1) use main UI mode 1. Other scenes go through
                // MoveOutIcon, which switches to mode 2 only when the top-right group exists.
                bool isTown = IsTown();
                if (isTown)
                {
                    StaticTool.SetMainUI(1);
                }
                else
                {
                    MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().MoveOutIcon();
                }
                break;
        }
    }

    // 显示上滚动聊天信息
    public void ShowChatInfo(int type)
    {
        // StopCoroutine with a string only stops coroutines started with the same string, which is
        // why both tickers are started by name below. Stopping first means each new message
        // restarts the ten-second display.
        StopCoroutine("ChatMessage");
        StopCoroutine("SchoolChatMessage");
        if (m_MainWindow == null)
        {
            return;
        }

        if (m_MainWindow != null)
        {
            Transform upChatInfo = m_MainWindow.transform.FindChild("M_BottomLeft/ChatContent/Info");
            if (upChatInfo != null)
            {
                // Resets the label to its start position before a new ticker run.
                upChatInfo.localPosition = new Vector3(100, 8, -1);
                // 播放滚动消息
                if (type == 1)
                {
                    // type 1 shows the world list; any other value shows the school list.
                    StartCoroutine("ChatMessage");
                }
                else
                {
                    StartCoroutine("SchoolChatMessage");
                }
            }
        }

    }
    #region 世界聊天信息
    public IEnumerator ChatMessage()
    {
        GameObject mainChatInfoObj = m_MainWindow.transform.FindChild("M_BottomLeft/ChatContent/Info").gameObject;
        TweenAlpha InfoBg = m_MainWindow.transform.FindChild("M_BottomLeft/ChatContent/InfoBg").GetComponent<TweenAlpha>();
        TweenAlpha Info = mainChatInfoObj.GetComponent<TweenAlpha>();
        UILabel label = mainChatInfoObj.GetComponent<UILabel>();

        string temp = string.Empty;
        ChatInfoNode[] infoList = PromptMessage.m_worldChatList.ToArray();
        // With at least two entries, index points at the second to last: five entries give index
        // 3, so entries 3 and 4 are shown. With fewer than two, all entries are shown, and an
        // empty list leaves the label blank.
        if (infoList.Length >= MAX_CHAT_INFO)
        {
            int index = PromptMessage.m_worldChatList.Count - MAX_CHAT_INFO;

            for (int i = 0; i < MAX_CHAT_INFO; i++)   //最多两行
            {
                ChatInfoNode node = infoList[index + i];

                // sResult 0 is a world message and 3 a 门派 message, both shown with the sender
                // name. Any other value is shown as a system line with the message text only.
                if (node.sResult == 0)
                {
                    temp += GameColor.ColorStrBlue("[世界]" + node.strName + ":" + node.strMsg) + "\n";
                }
                else if (node.sResult == 3)  //门派
                {
                    temp += GameColor.ColorStrBlue("[门派]" + node.strName + ":" + node.strMsg) + "\n";
                }
                else
                {
                    temp += GameColor.ColorStrYellow("[系统]" + node.strMsg) + "\n";
                }
            }
        }
        else
        {
            foreach (ChatInfoNode node in PromptMessage.m_worldChatList)
            {
                if (node.sResult == 0)
                {
                    temp += GameColor.ColorStrBlue("[世界]" + node.strName + ":" + node.strMsg) + "\n";
                }
                else if (node.sResult == 3)  //门派
                {
                    temp += GameColor.ColorStrBlue("[门派]" + node.strName + ":" + node.strMsg) + "\n";
                }
                else
                {
                    temp += GameColor.ColorStrYellow("[系统]" + node.strMsg) + "\n";
                }
            }
        }
        label.text = temp;
        
            // A short pause follows setting the text. The alpha tweens are then played backward,
            // held for ten seconds and played forward again.
            yield return new WaitForSeconds(0.01f);
            InfoBg.Play(false);
            Info.Play(false);
            yield return new WaitForSeconds(10.0f);

            InfoBg.Play(true);
            Info.Play(true);
    }
    #endregion
    #region 帮派聊天信息
    /// <summary>
    /// Works like ChatMessage but over the school list, with one extra case: sResult 4 is a yellow
    /// 门派 line without a sender name.
    /// </summary>
    public IEnumerator SchoolChatMessage()
    {
        GameObject mainChatInfoObj = m_MainWindow.transform.FindChild("M_BottomLeft/ChatContent/Info").gameObject;
        TweenAlpha InfoBg = m_MainWindow.transform.FindChild("M_BottomLeft/ChatContent/InfoBg").GetComponent<TweenAlpha>();
        TweenAlpha Info = mainChatInfoObj.GetComponent<TweenAlpha>();
        UILabel label = mainChatInfoObj.GetComponent<UILabel>();

        string temp = string.Empty;
        ChatInfoNode[] infoList = PromptMessage.m_schoolChatList.ToArray();
        if (infoList.Length >= MAX_CHAT_INFO)
        {
            // Same last-two selection as the world ticker: three entries give index 1, so entries
            // 1 and 2 are shown.
            int index = PromptMessage.m_schoolChatList.Count - MAX_CHAT_INFO;

            for (int i = 0; i < MAX_CHAT_INFO; i++)   //最多两行
            {
                ChatInfoNode node = infoList[index + i];

                if (node.sResult == 0)
                {
                    temp += GameColor.ColorStrBlue("[世界]" + node.strName + ":" + node.strMsg) + "\n";
                }
                else if (node.sResult == 3)  //门派
                {
                    temp += GameColor.ColorStrBlue("[门派]" + node.strName + ":" + node.strMsg) + "\n";
                }
                else if (node.sResult == 4)
                {
                    temp += GameColor.ColorStrYellow("[门派]" + node.strMsg) + "\n";
                }
                else
                {
                    temp += GameColor.ColorStrYellow("[系统]" + node.strMsg) + "\n";
                }
            }
        }
        else
        {
            foreach (ChatInfoNode node in PromptMessage.m_schoolChatList)
            {
                if (node.sResult == 0)
                {
                    temp += GameColor.ColorStrBlue("[世界]" + node.strName + ":" + node.strMsg) + "\n";
                }
                else if (node.sResult == 3)  //门派
                {
                    temp += GameColor.ColorStrGreen("[门派]" + node.strName + ":" + node.strMsg) + "\n";
                }
                else if (node.sResult == 4)
                {
                    temp += GameColor.ColorStrYellow("[门派]" + node.strMsg) + "\n";
                }
                else
                {
                    temp += GameColor.ColorStrYellow("[系统]" + node.strMsg) + "\n";
                }
            }
        }
        label.text = temp;
        yield return new WaitForSeconds(0.01f);
        InfoBg.Play(false);
        Info.Play(false);
        yield return new WaitForSeconds(10.0f);

        InfoBg.Play(true);
        Info.Play(true);
    }
    #endregion

    //操作推送
    public void showNewOprTips()
    {
        Debug.LogWarning("后端推送新操作，显示或者隐藏按钮！");
        // The node is dequeued before the window check, so a notice that arrives before the panel
        // exists is consumed and dropped. Dequeue on an empty queue throws
        // InvalidOperationException.
        NewOperateNode Operate = m_GameSocket.m_MainInterfaceMessage.m_OperateQueue.Dequeue();
        int state = Operate.state;
        int type = Operate.type;
        Debug.Log("类型为(0装备 1招式 2内功 3伙伴 4坐骑)  ： " + type + "   状态为(0要显示  1不显示)  ： " + state);

        if (m_MainWindow == null)
        {
            return;
        }
        // Marker Operate{type} is changed only when its button is active: types 0 and 4 check
        // btn_4, type 1 btn_5, type 2 btn_6 and type 3 btn_1. state 0 shows the marker and any
        // other value hides it.
        GameObject Tipaction = m_MainWindow.transform.FindChild("M_BottomRight/Operate" + type).gameObject;
        switch (type)
        {
            case 0:
                if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_4").gameObject.activeSelf)
                {
                    if (state == 0)
                    {
                        Tipaction.SetActive(true);
                    }
                    else
                    {
                        Tipaction.SetActive(false);
                    }
                }
                break;
            case 1:
                if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_5").gameObject.activeSelf)
                {
                    if (state == 0)
                    {
                        Tipaction.SetActive(true);
                    }
                    else
                    {
                        Tipaction.SetActive(false);
                    }
                }
                break;
            case 2:
                if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_6").gameObject.activeSelf)
                {
                    if (state == 0)
                    {
                        Tipaction.SetActive(true);
                    }
                    else
                    {
                        Tipaction.SetActive(false);
                    }
                }
                break;
            case 3:
                if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_1").gameObject.activeSelf)
                {
                    if (state == 0)
                    {
                        Tipaction.SetActive(true);
                    }
                    else
                    {
                        Tipaction.SetActive(false);
                    }
                }
                break;
            case 4:
                if (m_MainWindow.transform.FindChild("M_BottomRight/MainPanel_btn_4").gameObject.activeSelf)
                {
                    if (state == 0)
                    {
                        Tipaction.SetActive(true);
                    }
                    else
                    {
                        Tipaction.SetActive(false);
                    }
                }
                break;

        }
    }

    /// <summary>
    /// Forwards to the prompt handler, once the panel exists, to show or close the pack tip.
    /// </summary>
    public void ShowNewBeginTips(bool bShow)
    {
        if (m_MainWindow == null)
        {
            return;
        }
        if (bShow)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPackTip();
        }
        else
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ClosePackTip();
        }
    }

    /// <summary>
    /// Returns false without changing the mode when the panel or its top-right group is missing.
    /// </summary>
    public bool MoveOutIcon()
    {
        if (m_MainWindow == null || m_MainWindow.transform.FindChild("M_TopRight") == null)
        {
            return false;
        }
        StaticTool.SetMainUI(2);
        return true;
    }
    #endregion

    #region 点击事件
    /// <summary>
    /// 人物头像
    /// </summary>
    public void Role_Event()
    {
        PlayMainPanelAudio();
        // Requests equipment data, opens the property window and sends the clothes info, in that
        // order.
        MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle>().EquipInitRequest();
        MainScript.GetAnchor.GetComponent<RolePropertyHandle>().OpenPropertyWindow(true);
        MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().SendClothesInfo();
        Debug.Log("点击了头像！");
    }

    //资源添加按钮
    public void OpenVipView()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了vip！");
        MainScript.GetAnchor.GetComponent<UIGameVipHandle>().OpenVipWindowReq();
    }
    // 邮件事件点击
    public void Main_Email_Event() //打开邮件界面
    {
        PlayMainPanelAudio();
        MainScript.GetAnchor.GetComponent<ConnectUI>().OpenUI();
        Debug.Log("点击了邮件按钮！");
        MainScript.GetAnchor.GetComponent<EmailHandle>().EmailListRequest();
    }
    // 聊天界面
    public void Chat_Open_Event()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了聊天按钮");
        MainScript.GetAnchor.GetComponent<UIGameChatHandle>().OpenChatWindow();
    }

    // 自动任务
    public void MainAutoBtn()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了自动任务按钮!");
        // Collapses the bottom menu before auto-task starts.
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().CloseMainBtn();
        MainScript.GetAnchor.GetComponent<UITask>().ClickAutoTaskBtn();
    }

    // 商城界面
    public void Main_ShopBt_Event() //打开商城界面
    {
        PlayMainPanelAudio();
        Debug.Log("点击了商城按钮！");
        MainScript.GetAnchor.GetComponent<UIGameShopHandle>().OpenShopWindow(1);
    }

    // 点击日常活动界面
    public void Main_DayBt_Event(int index)  //打开日常活动界面
    {
        PlayMainPanelAudio();
        MainScript.GetAnchor.GetComponent<ConnectUI>().OpenUI();
        Debug.Log("点击了日常活动按钮！");
        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().OpenDailyWindow(index);
    }
    // 神之试炼界面
    public void OpenSecretWindow()
    {
        Debug.Log("点击了神之试炼按钮");
        MainScript.GetAnchor.GetComponent<Secrethandle>().OpenSecretEvent();
    }

    public void OpenJJC()
    {
        MainScript.GetAnchor.GetComponent<UIHuaShan>().HuaShan_OpenHandler();
    }
    public void OpenStartServerReq()
    {
    }
    /// <summary>
    /// 副本
    /// </summary>
    public void OpenRaidWindow()
    {      
        // While the auto-play flag is set, a click only stops auto play and does not open the
        // window.
        if(MainScript.GetAnchor.GetComponent<UITask>().autoPlayYizhanFlag == true)
        {            
            MainScript.GetAnchor.GetComponent<UITask>().stopAutoPlayYiZhanTips();
            return;
        }
        
        PlayMainPanelAudio();
        // Level gate: below 35 a floating tip is shown and the method returns.
        if (m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel < 35)// 35级
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("35级才能开启副本！", new Vector3(0, 0, -1));
            return;
        }
        // While online auto play is running, the player is asked whether to stop it; the answer is
        // handled by OnlineMoveSelete.
        if (MainScript.GetAnchor.GetComponent<UIOnline>().ifrun)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("停止挂机才可进行[32b432]日常活动[ffffff]与[32b432]副本\n[ffffff]是否停止挂机？", "OnlineMoveSelete", false);
            return;
        }
        Debug.Log("点击副本按钮");
        MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().OpenRaidWindowRequest();
    }

    public void OpenDrawUI()
    {
        PlayMainPanelAudio();
        Debug.Log("点击抽奖按钮");
        MainScript.GetAnchor.GetComponent<DrawUI>().OpenDrawWnd();    
    }

    public void OpenEliteInstanceUI()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了副本按钮！");

        MainScript.GetAnchor.GetComponent<EliteInstanceUI>().OpenWnd();
    }

    // 任务界面
    public void Main_QuestBt_Event()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了任务按钮！");
        MainScript.GetAnchor.GetComponent<UITask>().Open_TaskWindow(0);
    }

    // 设置界面
    public void Main_MenuBt_Event()
    {
        PlayMainPanelAudio();
        MainScript.GetAnchor.GetComponent<UIGameSettingHandle>().OpenSettingWindow();
        Debug.Log("点击了菜单按钮！");
    }

    // 好友界面
    public void Main_FriendBt_Event()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了好友按钮！");
        MainScript.GetAnchor.GetComponent<UIHaoYouHandle>().HaoYouListReuqest();
    }

    // 伙伴界面
    public void Main_PartnerBt_Event()
    {
        PlayMainPanelAudio();
        MainScript.GetAnchor.GetComponent<ConnectUI>().OpenUI();
        Debug.Log("点击了伙伴按钮！");
        MainScript.GetAnchor.GetComponent<UIGamePartnerHandle>().m_openWndType = 0;
        MainScript.GetAnchor.GetComponent<UIGamePartnerHandle>().SendGetPartnerInfo();
        // Opening the partner window clears its Operate3 marker.
        m_MainWindow.transform.FindChild("M_BottomRight/Operate3").gameObject.SetActive(false);

    }

    // 强化界面
    public void Main_StrengthenBt_Event(int index)
    {
        PlayMainPanelAudio();
        Debug.Log("点击了装备强化，宝石合成按钮！");
        MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle>().OpenStrengthenWindow(0);
        // Opening the strengthen window clears its Operate0 marker.
        m_MainWindow.transform.FindChild("M_BottomRight/Operate0").gameObject.SetActive(false);
    }

    // 技能
    public void Main_SkillBt_Event(int index)
    {
        PlayMainPanelAudio();
        Debug.Log("点击了招式按钮！");
        MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().OpenSkillWindow(index);
        // Clears Operate1 and, if it exists, the new-skill marker that Update keeps beside button
        // 5.
        m_MainWindow.transform.FindChild("M_BottomRight/Operate1").gameObject.SetActive(false);
        if (m_MainWindow.transform.FindChild("M_BottomRight/newskill") != null)
        {
            m_MainWindow.transform.FindChild("M_BottomRight/newskill").gameObject.SetActive(false);
        }
    }

    // 天赋
    public void Main_MagicBt_Event()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了内功按钮！");
        MainScript.GetAnchor.GetComponent<UIMagic>().Main_Open();
        // Opening the magic window clears its Operate2 marker.
        m_MainWindow.transform.FindChild("M_BottomRight/Operate2").gameObject.SetActive(false);
    }

    // 背包
    public void Main_BagBt_Event()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了背包按钮！");
        StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameBagHandle>().OpenWindow(0));
    }

    public void Main_MapBt_Event()
    {
        PlayMainPanelAudio();
        Debug.Log("点击打开地图按钮");
        MainScript.GetAnchor.GetComponent<UiMap>().ShowMapPanelHandler();
    }

    // 防沉迷按钮
    public void AntiAddiction_Event()
    {
        PlayMainPanelAudio();
        Debug.Log("点击了防沉迷按钮");
        MainScript.GetAnchor.GetComponent<AntiAddictionHandle>().AntiAddictionWriteInfo();
    }

    // 成就按钮
    public void OpenAchieveWindow(int index)
    {
        PlayMainPanelAudio();
        Debug.Log("点击成就按钮");
        MainScript.GetAnchor.GetComponent<UIGameAchievementHandle>().OpenAchivementWnd();
    }

    //帮派
    public void OpenSchoolView(int index)
    {
        // Same auto-play check as OpenRaidWindow: a click while the flag is set only stops auto
        // play.
        if(MainScript.GetAnchor.GetComponent<UITask>().autoPlayYizhanFlag == true)
        {            
            MainScript.GetAnchor.GetComponent<UITask>().stopAutoPlayYiZhanTips();
            return;
        }
        
        Debug.Log("点击帮派按钮");
        PlayMainPanelAudio();    
        MainScript.GetAnchor.GetComponent<SchoolMainPanelHandle>().OpenSchoolMainWindow();
    }
    // 坐骑相关
    public void OpenMountWindow_Event()
    {
        MainScript.GetAnchor.GetComponent<MountHandle>().OpenMountWindow();
        // Opening the mount window clears its Operate4 marker.
        m_MainWindow.transform.FindChild("M_BottomRight/Operate4").gameObject.SetActive(false);
    }

    //节日活动
    public void ClickFestivalActivity()
    {        
        MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().OpenActivePanel();
    }
    public IEnumerator OpenFestivalActivity()
    {        
        yield break;
    }
    public void HideFestivalActivity()
    {
        if (m_MainWindow == null)
        {
            return;
        }
    }

    public IEnumerator AntiAddiction_State(bool isShow)
    {        
        // Polls every 0.2 s until the AntiAddiction node exists under the panel, and each retry
        // starts a new coroutine. There is no retry limit, so polling continues for as long as the
        // panel is absent.
        if (MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/AntiAddiction") != null)
        {
            if (isShow)
            {
                MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/AntiAddiction").gameObject.SetActive(true);
            }
            else
            {
                MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/AntiAddiction").gameObject.SetActive(false);
            }
        }
        else 
        {
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(AntiAddiction_State(isShow));
            yield break;
        }
    }

    public void PlayMainPanelAudio()
    {
        // Shared click sound, played by most main panel button handlers.
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50001", false, 1.0f);
    }

    void LoadDeafAsset()
    {

    }

    public void SetGolbalBuff()
    {        
        StartCoroutine(BuffWaitShow());       
    }

    IEnumerator BuffWaitShow()
    {
        // Waits one second, then every 0.2 s while a map is loading, so the icons are set after
        // the new scene is ready.
        yield return new WaitForSeconds(1);

        while (GameSceneHandle.s_isLoadingMap)
        {
            yield return new WaitForSeconds(0.2f);
        }


        if (m_MainWindow != null && m_GameSocket!=null)
        {
            // Each buff id is looked up in the buff table and its icon is written to slot
            // buffItem{i}. The slots from count up to 3 are hidden, so the strip has four slots,
            // buffItem0 to buffItem3.
            int[] buffList = m_GameSocket.m_battleMessage.m_BuffList;
            int buffLen = buffList.Length;

            int count = 0;
            if (buffLen > 0)
            {
               
                Transform buffTran = m_MainWindow.transform.FindChild("M_TopLeft/Buff");
                buffTran.gameObject.SetActive(true);
                for (int i = 0; i < buffLen; i++)
                {
                    BaseBuffTemplate buff = MainScript.GetDataBase.buff[buffList[i]];
                    buffTran.FindChild("buffItem" + i).gameObject.SetActive(true);
                    buffTran.FindChild("buffItem" + i).GetComponent<UISprite>().spriteName = buff.m_strIcon;
                    count++;
                }
                //多余的隐藏
                for (int i = count; i < 4; i++)
                {
                    buffTran.FindChild("buffItem" + i).gameObject.SetActive(false);                   
                }
            }
            else
            {                
                m_MainWindow.transform.FindChild("M_TopLeft/Buff").gameObject.SetActive(false);
            }
        }
        
    }

    public void BuffHide()
    {
        if (m_MainWindow != null && m_GameSocket != null)
        {
            // Hides the whole buff strip when both the panel and the socket cache are present.
            m_MainWindow.transform.FindChild("M_TopLeft/Buff").gameObject.SetActive(false);
        }
    }
    #endregion 界面表现

    #region 主界面推送
    public void GuideBegin()
    {
        // Consumes one push node. A tips value of 0 passes true to the guide coroutine, anything
        // else passes false.
        ActivePushNode node = m_GameSocket.m_MainInterfaceMessage.activePushQueue.Dequeue();
        if (node.daliyTips == 0)
        {
            StartCoroutine(DaliyGuideBegin(true));
        }
        else
        {
            StartCoroutine(DaliyGuideBegin(false));
        }

        if (node.rainTips == 0)
        {
            StartCoroutine(RainGuideBegin(true));
        }
        else
        {
            StartCoroutine(RainGuideBegin(false));
        }
    }
    IEnumerator DaliyGuideBegin(bool flag)
    {
        // Retries once a second until the main window exists, and then ends without further
        // action.
        if (m_MainWindow != null)
        {            
        }
        else
        {
            yield return new WaitForSeconds(1);
            StartCoroutine(DaliyGuideBegin(flag));
        }
    }
    IEnumerator RainGuideBegin(bool flag)
    {
        // Below level 35 it ends at once without retrying.
        if (m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel < 35)
        {
            yield break;
        }

        if (m_MainWindow != null)
        {
        }
        else
        {
            yield return new WaitForSeconds(1);
            StartCoroutine(RainGuideBegin(flag));
        }
    }
    #endregion

    #region 气泡排列
    public void SortBubble()
    {
        Debug.Log("排列气泡");
        int count = 0;
        // Counts the active tip icons and picks x positions centred on 0 and spaced 70 apart: one
        // at 0, two at -35 and 35, three at -70, 0 and 70, four from -105 to 105.
        for (int i = 1; i <= 4; i++)
        {
            GameObject tempObj = bubbleDic[i];

            if (tempObj.activeSelf) count++;
        }
        Debug.Log("气泡排列  count ： " + count);
        // With a count of 0 this empty array is kept and MainBubbleSort places nothing.
        int[] pos = new int[count];
        switch (count)
        {
            case 1:
                pos = new int[1] { 0 };
                break;
            case 2:
                pos = new int[2] { -35, 35 };
                break;
            case 3:
                pos = new int[3] { -70, 0, 70 };
                break;
            case 4:
                pos = new int[4] { -105, -35, 35, 105 };
                break;
        }
        MainBubbleSort(count, pos);
    }
    private void MainBubbleSort(int count, int[] bublePos)
    {
        // Positions go to active icons in key order 1 to 4, all at y -150. For example, with icons
        // 1, 3 and 4 active, icon 1 goes to -70, icon 3 to 0 and icon 4 to 70. The keys must run
        // from 1 to bubbleDic.Count without gaps.
        float averLen = 280.0f / (count + 1);
        int i = 0;
        for (int j = 1; j <= bubbleDic.Count; j++)
        {
            if (bubbleDic[j].activeSelf)
            {
                i++;
                bubbleDic[j].transform.localPosition = new Vector3(bublePos[i - 1], -150, 0);
            }
        }
    }

    /// <summary>
    /// 传入一个数值  规则化  万亿
    /// </summary>
    /// <returns></returns>
    public string RegularizationValue(int value)
    {
        // Examples: 99999 stays 99999; 123456 is 12.3456 万, rounded to 12.35万; 2345678 gives
        // 234.6万; 12345678 gives 1235万; 123456789 gives 1.235亿. Values from 1000000000 upward use
        // the same 亿 rule. Negative values fall into the first case and are printed unchanged. The
        // division is done in float, so only about seven significant digits survive before
        // rounding.
        string _s = string.Empty;
        if (value < 100000)//小于10万
        {
            _s = value.ToString();
            return _s;
        }
        if (value >= 100000 && value < 1000000)//小于100万
        {
            double num = System.Math.Round(value / 10000.0f, 2);
            _s = num + "万";
            return _s;
        }
        if (value >= 1000000 && value < 10000000)//小于1000万
        {
            double num = System.Math.Round(value / 10000.0f, 1);
            _s = num + "万";
            return _s;
        }
        if (value >= 10000000 && value < 100000000)//小于1亿
        {
            double num = System.Math.Round(value / 10000.0f, 0);
            _s = num + "万";
            return _s;
        }
        if (value >= 100000000 && value < 1000000000)//小于10亿
        {
            double num = System.Math.Round(value / 100000000.0f, 3);
            _s = num + "亿";
            return _s;
        }
        //大于10亿
        double num1 = System.Math.Round(value / 100000000.0f, 3);
        _s = num1 + "亿";
        return _s;
    }
    #endregion

    // 是否是城镇
    private bool IsTown()
    {
        RoleInfoNode roleInfo = m_GameSocket.m_roleMessage.m_roleInfoNode;
        int sceneId = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        // Looks up the current scene in the scene table; scene type 1 counts as a town.
        BaseSceneTemplate scene = MainScript.GetDataBase.scene[sceneId];

        if (scene.m_type == 1)
        {
            return true;
        }
        return false;
    }

    public void CloseMainBtn()
    {
        // Sets the flag to shown so that the toggle in Main_PanelBt_Event flips it to hidden and
        // plays the close tweens, whatever the menu state was.
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_isShowMenu = true;
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Main_PanelBt_Event();
    }

    #region 解锁ui
    public void UnlockUI(int taskId)
    {        
        string name = string.Empty;
        // Scans every uiUnlock row for the given task id; if several rows match, the last one seen
        // wins. No matching row, or a name not registered in _unlockBtn, changes nothing.
        foreach (KeyValuePair<int, BaseUiUnlockTemplate> curent in MainScript.GetDataBase.uiUnlock)
        {
            if (curent.Value.m_taskId == taskId)
            {
                name = curent.Value.m_mainBtns;
            }
        }
        if (name == string.Empty)
        {
            return;
        }
        foreach (KeyValuePair<string, GameObject> btn in _unlockBtn)
        {
            if (btn.Key == name)
            {
                btn.Value.SetActive(true);
            }
        }
    }    
    #endregion

    #region 接收数据
    public void ReceiveData(ReceiveState state)
    {
        // Entry point for network notices. Each NewOperate or ActivePush call consumes exactly one
        // node from its queue, so calls must match queued items one to one. Any other state is
        // ignored.
        switch (state)
        {
            case ReceiveState.NewOperate:
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().showNewOprTips();
                break;
            case ReceiveState.ActivePush:
                MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().GuideBegin();
                break;
        }
    }
    #endregion
}
