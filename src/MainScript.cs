/*
 * Persistent root script that finds the UI anchor (UICamera/Anchor) at start and attaches or
 * strips the set of feature components on it when play begins or ends. It tracks three static
 * layers of open UI (current window, a sub-window and a detail view) and queues replaced windows
 * in _removeList so Update destroys them on the next frame. It also owns the game socket, whether
 * to reuse it on reconnect, the heartbeat and watchdog coroutines, and the return-to-login
 * cleanup. Start must have run before any static UI method, because they all go through GetAnchor.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Timers;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;

/// <summary>
/// 游戏主脚本
/// </summary>
public class MainScript : MonoBehaviour
{
    /// <summary>
    /// 游戏心跳挡
    /// </summary>
    public static float m_GameTimeHeartbeat = 0;

    /// <summary>
    /// Cached instance, filled on the first GetInstance read.
    /// </summary>
    private static MainScript m_MainScript;
    private static DataBase m_DataBase;
    /// <summary>
    /// Created by IntoGameServer; until then Update does nothing.
    /// </summary>
    public static GameSocket m_GameSocket;
    public static LoginSocket m_LoginSocket;
    /// <summary>
    /// Set once in Start; nearly every method here reads components from it.
    /// </summary>
    public static GameObject GetAnchor;
    /// <summary>
    /// The main window; SetCurOpenUI replaces it and the detail and sub-window methods hide,
    /// restore or destroy it.
    /// </summary>
    public static GameObject m_CurOpenUI;
    private static GameObject m_secondOpenUI;
    private static GameObject m_OtherDetailUI;
    /// <summary>
    /// Windows waiting to be destroyed; Update drains and clears it each frame, but only while
    /// m_GameSocket is not null.
    /// </summary>
    private static List<GameObject> _removeList = new List<GameObject>();
    /// <summary>
    /// Where the current window sat before OpenOtherDetailView moved it off-screen;
    /// closeOtherDetailView puts it back here.
    /// </summary>
    private static Vector3 curOpenPos = Vector3.zero;
    /// <summary>
    /// Set true by LoginBreakLine and false by GameBreakLine and GameMessageBreakLine.
    /// </summary>
    public static bool m_IsBreakLine = false;
    
    /// <summary>
    /// want to add new type of sdk?plz add to this enum...
    /// </summary>
    public static PlatformSdk m_PlatformSdk = PlatformSdk.PPSdk;


	/// <summary>
	/// When false, CheckIsShowUiPart returns at once and no unlockable part is shown or hidden.
	/// </summary>
	public static bool  m_isUiLock = true;
    /// <summary>
    /// 获取MainScript
    /// </summary>
    /// <value>The get instance.</value>
    public static MainScript GetInstance
    {
        get
        {
            // Unity's null comparison is also true for a destroyed object, so the lookup is
            // repeated if the cached component was destroyed.
            if (m_MainScript == null)
            {
                m_MainScript = GameObject.Find("System").GetComponent<MainScript>();
            }
            return m_MainScript;
        }
    }

    /// <summary>
    /// 获取数据库
    /// </summary>
    /// <value>The get data base.</value>
    public static DataBase GetDataBase
    {
        get
        {
            if (m_DataBase == null)
            {
                // Looked up on the SceneRoot object on first use and cached like GetInstance.
                m_DataBase = GameObject.Find("SceneRoot").GetComponent<DataBase>();
            }
            return m_DataBase;
        }
    }

    private void Awake()
    {
        // Keeps this object and its child anchor, with all attached components, alive across scene
        // loads.
        DontDestroyOnLoad(this.gameObject);

    }

    /// <summary>
    /// 游戏心跳时间
    /// </summary>
    public int m_GameTimeHeartbeatTime = 60;

    private void Start()
    {
        // Stops the device screen from dimming or sleeping during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GetAnchor = transform.FindChild("UICamera/Anchor").gameObject;
        if (GetAnchor != null)
        {
            // The prompt handler is added only if absent, because SetCurOpenUI calls it on every
            // window change.
            if (GetAnchor.GetComponent<UIGamePromptHandle>() == null)
            {
                GetAnchor.AddComponent<UIGamePromptHandle>();
            }
        }

        // Lets Update and the coroutines keep running while the app is not focused.
        Application.runInBackground = true;
        m_GameTimeHeartbeat = Time.time;

        UIGameNoviceGuide.InitData();
    }
	  

    /// <summary>
    /// 游戏界面添加组件事件
    /// </summary>
    public void Main_AddComponent()
    {
        // GameRoleInfoHandle serves as the marker that the whole set is already attached, so a
        // second call adds nothing; because Destroy takes effect only at the end of the frame,
        // calling this in the same frame as Main_RemoveComponent also adds nothing.
        if (GetAnchor.GetComponent<GameRoleInfoHandle>() != null)
			return;
        GetAnchor.AddComponent<GameRoleInfoHandle>();
        GetAnchor.AddComponent<GameSceneHandle>();
        GetAnchor.AddComponent<UIGameMainInterfaceHandle>();
        GetAnchor.AddComponent<UIGameStrengthenHandle>();
        GetAnchor.AddComponent<UIGameMoveHandle>();
        GetAnchor.AddComponent<UITask>();
        GetAnchor.AddComponent<TaskHandle>();
        GetAnchor.AddComponent<UiMap>();
        GetAnchor.AddComponent<UIShipGame>();
        GetAnchor.AddComponent<ShipGameHandle>();
        GetAnchor.AddComponent<DailyHandle>();
        GetAnchor.AddComponent<HuaShanHandle>();
        GetAnchor.AddComponent<UIGameDailyHandle>();
        GetAnchor.AddComponent<UIGameHookHandle>();
        GetAnchor.AddComponent<UIOnline>();
        GetAnchor.AddComponent<OnlineHandle>();
        GetAnchor.AddComponent<BattleHandle>();
        GetAnchor.AddComponent<UIHuaShan>();
        GetAnchor.AddComponent<UIBlackAndWhite>();
        GetAnchor.AddComponent<BlackAndWhiteHandle>();
        GetAnchor.AddComponent<UIMagic>();
        GetAnchor.AddComponent<MagicHandle>();
        GetAnchor.AddComponent<UIGameWorldBossHandle>();
        GetAnchor.AddComponent<WorldBossHandle>();
		GetAnchor.AddComponent<UIGameBagHandle>();
        GetAnchor.AddComponent<RolePropertyHandle>();
        GetAnchor.AddComponent<UIGamePartnerHandle>();
        GetAnchor.AddComponent<UIDailyKnifeHandle>();
        GetAnchor.AddComponent<UIDailyHuangjinwuHandle>();
        GetAnchor.AddComponent<JiangHuChallengeHandle>();
        GetAnchor.AddComponent<UIGameShopHandle>();
        GetAnchor.AddComponent<UIGameVipHandle>();
        GetAnchor.AddComponent<LoginRewardsHandle>();
        GetAnchor.AddComponent<EmailHandle>();
        GetAnchor.AddComponent<HoleAdventureHandle>();
        GetAnchor.AddComponent<UIGameChatHandle>();
        GetAnchor.AddComponent<AntiAddictionHandle>();
        GetAnchor.AddComponent<UIGameSettingHandle>();
        GetAnchor.AddComponent<UIHaoYouHandle>();
		GetAnchor.AddComponent<UIGameBeginHandle>();
        GetAnchor.AddComponent<PaiHangHandle>();
        GetAnchor.AddComponent<UIGameAchievementHandle>();
        GetAnchor.AddComponent<DrawUI>();
        GetAnchor.AddComponent<InstanceUI>();
        GetAnchor.AddComponent<EliteInstanceUI>();
        // These two are added only when missing, unlike the rest, which rely on the marker check
        // at the top.
        if (GetAnchor.GetComponent<UIGameRaidHandle>() == null)
        {
            GetAnchor.AddComponent<UIGameRaidHandle>();
        }
        GetAnchor.AddComponent<UIHuntingHandle>();
        GetAnchor.AddComponent<ChosePayHandle>();
        GetAnchor.AddComponent<FuncitonExplainHandle>();
        GetAnchor.AddComponent<SmashEggHandle>();
        GetAnchor.AddComponent<CollectRewardHandle>();
        GetAnchor.AddComponent<ChristmasBossHeadHandle>();
        GetAnchor.AddComponent<Secrethandle>();
        GetAnchor.AddComponent<SchoolMainPanelHandle>();
        GetAnchor.AddComponent<GuildSkillHandle>();
        GetAnchor.AddComponent<GuildbossHandle>();
        GetAnchor.AddComponent<NianShouHandle>();
        GetAnchor.AddComponent<UISchoolFightHandle>();
        GetAnchor.AddComponent<GuildWorshipHandle>();
        GetAnchor.AddComponent<RenameHandle>();
        GetAnchor.AddComponent<UISchoolLesson>();
        GetAnchor.AddComponent<SchoolLessonHandle>();
        if(GetAnchor.GetComponent<UpdateAncHandle>()==null)
        GetAnchor.AddComponent<UpdateAncHandle>();
        GetAnchor.AddComponent<MountHandle>();
        GetAnchor.AddComponent<HeroRoadHandle>();
        GetAnchor.AddComponent<ConnectUI>();
        
    }

    /// <summary>
    /// 游戏界面移除组件事件
    /// </summary>
    public void Main_RemoveComponent()
    {
        // Prompt messages are cleared first, then each feature component is destroyed at the end
        // of the frame; UIGamePromptHandle, added in Start, is not removed.
        PromptMessage.ClearMessage();
        Destroy(GetAnchor.GetComponent<UIGameMainInterfaceHandle>());
        Destroy(GetAnchor.GetComponent<GameRoleInfoHandle>());
        Destroy(GetAnchor.GetComponent<GameSceneHandle>());
        Destroy(GetAnchor.GetComponent<UIGameStrengthenHandle>());
        Destroy(GetAnchor.GetComponent<UIGameMoveHandle>());
        Destroy(GetAnchor.GetComponent<UITask>());
        Destroy(GetAnchor.GetComponent<TaskHandle>());
        Destroy(GetAnchor.GetComponent<UiMap>());
        Destroy(GetAnchor.GetComponent<UIShipGame>());
        Destroy(GetAnchor.GetComponent<ShipGameHandle>());
        Destroy(GetAnchor.GetComponent<DailyHandle>());
        Destroy(GetAnchor.GetComponent<HuaShanHandle>());
        Destroy(GetAnchor.GetComponent<UIGameDailyHandle>());
        Destroy(GetAnchor.GetComponent<UIGameHookHandle>());
        Destroy(GetAnchor.GetComponent<UIOnline>());
        Destroy(GetAnchor.GetComponent<OnlineHandle>());
        Destroy(GetAnchor.GetComponent<BattleHandle>());
        Destroy(GetAnchor.GetComponent<UIHuaShan>());
        Destroy(GetAnchor.GetComponent<UIBlackAndWhite>());
        Destroy(GetAnchor.GetComponent<BlackAndWhiteHandle>());
        Destroy(GetAnchor.GetComponent<UIMagic>());
        Destroy(GetAnchor.GetComponent<UIGameAchievementHandle>());
        Destroy(GetAnchor.GetComponent<DrawUI>());
        Destroy(GetAnchor.GetComponent<InstanceUI>());
        Destroy(GetAnchor.GetComponent<EliteInstanceUI>());
        Destroy(GetAnchor.GetComponent<PaiHangHandle>());
        Destroy(GetAnchor.GetComponent<UIGameBeginHandle>());
        Destroy(GetAnchor.GetComponent<UIHaoYouHandle>());
        Destroy(GetAnchor.GetComponent<UIGameSettingHandle>());
        Destroy(GetAnchor.GetComponent<AntiAddictionHandle>());
        Destroy(GetAnchor.GetComponent<UIGameChatHandle>());
        Destroy(GetAnchor.GetComponent<HoleAdventureHandle>());
        Destroy(GetAnchor.GetComponent<EmailHandle>());
        Destroy(GetAnchor.GetComponent<LoginRewardsHandle>());
        Destroy(GetAnchor.GetComponent<UIGameVipHandle>());
        Destroy(GetAnchor.GetComponent<UIGameShopHandle>());
        Destroy(GetAnchor.GetComponent<JiangHuChallengeHandle>());
        Destroy(GetAnchor.GetComponent<UIDailyHuangjinwuHandle>());
        Destroy(GetAnchor.GetComponent<UIDailyKnifeHandle>());
        Destroy(GetAnchor.GetComponent<UIGamePartnerHandle>());
        Destroy(GetAnchor.GetComponent<RolePropertyHandle>());
		Destroy(GetAnchor.GetComponent<UIGameBagHandle>());
        Destroy(GetAnchor.GetComponent<WorldBossHandle>());
        Destroy(GetAnchor.GetComponent<UIGameWorldBossHandle>());
        Destroy(GetAnchor.GetComponent<MagicHandle>());
        Destroy(GetAnchor.GetComponent<UIHuntingHandle>());
        Destroy(GetAnchor.GetComponent<ChosePayHandle>());
        Destroy(GetAnchor.GetComponent<UIGameRaidHandle>());
        Destroy(GetAnchor.GetComponent<FuncitonExplainHandle>());
        Destroy(GetAnchor.GetComponent<SmashEggHandle>());
        Destroy(GetAnchor.GetComponent<ChristmasBossHeadHandle>());
        Destroy(GetAnchor.GetComponent<Secrethandle>());
        Destroy(GetAnchor.GetComponent<CollectRewardHandle>());
        Destroy(GetAnchor.GetComponent<SchoolMainPanelHandle>());
        Destroy(GetAnchor.GetComponent<GuildbossHandle>());
        Destroy(GetAnchor.GetComponent<GuildSkillHandle>());
        Destroy(GetAnchor.GetComponent<NianShouHandle>());
        Destroy(GetAnchor.GetComponent<UISchoolFightHandle>());
        Destroy(GetAnchor.GetComponent<GuildWorshipHandle>());
        Destroy(GetAnchor.GetComponent<RenameHandle>());
        Destroy(GetAnchor.GetComponent<UISchoolLesson>());
        Destroy(GetAnchor.GetComponent<SchoolLessonHandle>());
        Destroy(GetAnchor.GetComponent<UpdateAncHandle>());
        Destroy(GetAnchor.GetComponent<MountHandle>());
        Destroy(GetAnchor.GetComponent<HeroRoadHandle>());
        Destroy(GetAnchor.GetComponent<ConnectUI>());
    }

    /// <summary>
    /// 当玩家关闭进程时强制断开游戏连接
    /// </summary>
    private void OnApplicationQuit()
    {
        // Closes the game socket when the process exits.
        if (m_GameSocket != null)
        {
            m_GameSocket.Close();
        }
    }
    /// <summary>
    /// 判断是否有网络连接
    /// </summary>
    /// <returns><c>true</c>, if inter was ised, <c>false</c> otherwise.</returns>
    public bool IsInter()
    {
        // Only NotReachable counts as offline; carrier data and local network both return true.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        return true;
    }

    private void Update()
    {
        if(m_GameSocket == null)
        {
            return;
        }

        // Per-frame socket work comes first, then the windows queued on the previous frame are
        // destroyed.
        m_GameSocket.UpdateTime();

        foreach (var sendGameObject in _removeList)
        {
            LoadResources.DestoryObject(sendGameObject);
        }
        _removeList.Clear();
    }
    /// <summary>
    /// 游戏界面打开记录和关闭记录
    /// </summary>
    /// <param name="gObject">当前打开的UI对象</param>
    public static void SetCurOpenUI(GameObject gObject)
    {
		// Any open choose-tip dialog is dismissed before the window change.
		GetAnchor.GetComponent<UIGamePromptHandle>().ChooseTipWindow_No();
        // In battle, all three layers are queued and the new window becomes current with no close
        // handling and no unlock check.
        if (BattleHandle.m_bBattleState)
        {
            if (m_CurOpenUI != null)
            {
                _removeList.Add(m_CurOpenUI);
            }
            if (m_secondOpenUI != null)
            {
                _removeList.Add(m_secondOpenUI);
            }
            if (m_OtherDetailUI != null)
            {
                _removeList.Add(m_OtherDetailUI);
            }
            m_CurOpenUI = gObject;
            return;
        }
        if (m_CurOpenUI != null)
        {
            if (gObject != null)
            {
                // A name match keeps the current window, e.g. current "OnlinePanel(Clone)" and a
                // new object named "OnlinePanel" or "OnlinePanel(Clone)" returns with nothing
                // queued.
                if (m_CurOpenUI.name.Contains(gObject.name))
                {
                    return;
                }
                else
                {
                    //做UI具体的关闭操作
                    CloseUIHandle();
                }
            }
            // Queued rather than destroyed, so it disappears on the next Update; passing null
            // queues it without running CloseUIHandle.
            _removeList.Add(m_CurOpenUI);
        }
        if (m_secondOpenUI != null)
        {
            _removeList.Add(m_secondOpenUI);
        }
        if (m_OtherDetailUI != null)
        {
            _removeList.Add(m_OtherDetailUI);
        }
        m_CurOpenUI = gObject;
        // After every non-battle change, unlockable UI parts are refreshed from the current task.
        CheckIsShowUiPart(gObject);
    }

    //存储打开的(UI上的详细信息)
    public static void OpenOtherDetailView(GameObject gObject)
    {
        Debug.Log("BattleHandle.m_bBattleState:" + BattleHandle.m_bBattleState);
        // In battle, the current window is destroyed at once and the detail view is not recorded.
        if (BattleHandle.m_bBattleState)
        {
            if (m_CurOpenUI != null)
            {
                LoadResources.DestoryObject(m_CurOpenUI);
            }
            return;
        }
        if (m_CurOpenUI != null)
        {
            // The position is saved only when the window is not already parked, so opening a
            // second detail view keeps the real position rather than (0, 3000, 0).
            if (m_CurOpenUI.transform.localPosition != new Vector3(0f, 3000f, 0f))
            {
                curOpenPos = m_CurOpenUI.transform.localPosition;
            }
            // The current window is moved out of view rather than deactivated, so its state is
            // kept for closeOtherDetailView.
            m_CurOpenUI.transform.localPosition = new Vector3(0f, 3000f, 0f);
        }
        // Opening a different detail view destroys the previous one; passing the same object again
        // keeps it.
        if (m_OtherDetailUI != null && m_OtherDetailUI != gObject)
        {
            LoadResources.DestoryObject(m_OtherDetailUI);
        }
        m_OtherDetailUI = gObject;
    }

    //关闭打开的(UI上的详细信息)
    public static void closeOtherDetailView()
    {
        if (BattleHandle.m_bBattleState)
        {
            if (m_CurOpenUI != null)
            {
                LoadResources.DestoryObject(m_CurOpenUI);
            }
            return;
        }
        if (m_CurOpenUI != null)
        {
            // Puts the main window back where OpenOtherDetailView found it.
            m_CurOpenUI.transform.localPosition = curOpenPos;
        }
        if (m_OtherDetailUI != null)
        {
            LoadResources.DestoryObject(m_OtherDetailUI);
        }
    }
    //关闭当前打开的界面里的子界面
    public static void closeSecondOpenUIView()
    {
        // In battle, this destroys the main window, not the sub-window.
        if (BattleHandle.m_bBattleState)
        {
            if (m_CurOpenUI != null)
            {
                LoadResources.DestoryObject(m_CurOpenUI);
            }
            return;
        }
        if (m_secondOpenUI != null)
        {
            LoadResources.DestoryObject(m_secondOpenUI);
        }
    }
    //子界面，如watterfall下的Bag等
    public static void OpenSecondOpenUIView(GameObject gObject)
    {
        if (BattleHandle.m_bBattleState)
        {
            if (m_CurOpenUI != null)
            {
                LoadResources.DestoryObject(m_CurOpenUI);
            }
            return;
        }
        // The previous sub-window is not destroyed here; SetCurOpenUI queues it or CloseUI
        // destroys it.
        m_secondOpenUI = gObject;
    }
    /// <summary>
    /// UI关闭的特殊处理
    /// </summary>
    public static void CloseUIHandle()
    {
        // Precondition: m_CurOpenUI is not null, which SetCurOpenUI checks before calling; names
        // are compared with Unity's "(Clone)" suffix, and any other window needs no special
        // handling.
        if (m_CurOpenUI.name.Equals("OnlinePanel(Clone)"))
        {
            Debug.LogWarning("挂机界面断开");
            // Leaving the online panel tells the server to stop the online session.
            MainScript.GetAnchor.GetComponent<UIOnline>().SendStopOnline();
        }
        else if (m_CurOpenUI.name.Equals("RaidPanel(Clone)"))
        {
            Debug.LogWarning("副本界面被强制关闭，初始化参数");
            // Leaving the raid panel resets the raid handler's parameters.
            MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().InitPara();
        }
    }

    /// <summary>
    /// 关闭所有界面
    /// </summary>
    public static void CloseUI()
    {
        // Unlike SetCurOpenUI, all three layers are destroyed directly rather than queued.
        if (m_CurOpenUI != null)
        {
            LoadResources.DestoryObject(m_CurOpenUI);
        }
        if (m_secondOpenUI != null)
        {
            LoadResources.DestoryObject(m_secondOpenUI);
        }

        if (m_OtherDetailUI != null)
        {
            LoadResources.DestoryObject(m_OtherDetailUI);
        }
    }

    #region 连接游戏服务器
    /// <summary>
    /// False makes the next IntoGameServer build a new GameSocket; true reuses the existing one for
    /// a reconnect, and ReturnLoginUI sets it back to false.
    /// </summary>
    bool isBrke = false;
    /// <summary>
    /// 连接游戏服务器
    /// </summary>
    public void IntoGameServer(string szIp, int nPort)
    {
        Debug.Log("尝试连接游戏服务器");
        // Address and port are stored statically before Create or LoginConnect runs.
        GameSocket.m_szIp = szIp;
        GameSocket.m_nPort = nPort;
        if (!isBrke)
        {
            m_GameSocket = new GameSocket();
            m_GameSocket.Create();
        }
        // Both a new and a reused socket connect through LoginConnect.
        m_GameSocket.LoginConnect();
        isBrke = true; //重连 
    }
    #endregion
	
	/// <summary>
	/// 退出到登录界面
	/// </summary>
	public IEnumerator  ReturnPCLoginUI()
	{
		//清除玩家缓存
		if (GetAnchor.GetComponent<GameRoleInfoHandle>() != null)
		{
			// The cleanup runs only when the game components exist; it also needs GameLoginHandle
			// on the anchor, which Main_AddComponent does not add.
			GetAnchor.GetComponent<GameLoginHandle>().setM_nChooseSever();
            //清空游戏状态
            BattleHandle.m_bBattleState = false;
		    //清空转菊花队列
		    ReceiveTest.m_stateQueue.Clear();
            GetAnchor.GetComponent<GameRoleInfoHandle>().ClearScenceNpcPlayer();
            GetAnchor.GetComponent<BattleHandle>().ClearAllBattleMemory();
            GetAnchor.GetComponent<TaskHandle>().DeleteAllTaskNpcAndMonster();
            GetAnchor.GetComponent<UISchoolFightHandle>().DeleteEffectAndHealthBar();
            GetAnchor.GetComponent<UISchoolLesson>().ClearBuffEffect();
            UIGameNoviceGuide.InitData ();
			//隐藏已开的窗口
			for (int i = 0; i < GetAnchor.transform.childCount; i++)
			{
			    // Destroy takes effect only at the end of the frame, so childCount and the child
			    // indices stay valid during this loop; only the prompt panel is kept.
			    Transform childNode = GetAnchor.transform.GetChild(i);
			    if (childNode.name == "PromptPanel(Clone)")
			    {
			        continue;
			    }
                Destroy(childNode.gameObject);
			}

			// Both sockets are closed before the login panel is built.
			if (m_GameSocket != null)
			{
				m_GameSocket.Close ();
			}
			if(m_LoginSocket!=null)
			{
			    m_LoginSocket.Close();
			}

            var temp = LoadResources.GetResourceObject("Windows/LoginPanel", GetAnchor.transform);
            // The name is set to "LoginPanel" without the "(Clone)" suffix.
            temp.name = "LoginPanel";
            
            // The feature components are stripped 0.2 seconds after the windows were destroyed and
            // the login panel was created.
            yield return new WaitForSeconds(0.2f);
			Main_RemoveComponent();
		}
		Debug.Log ("初始化数据");
		// Runs whether or not any cleanup happened above.
		GetAnchor.transform.GetComponent<GameLoginHandle> ().InitDate ();
	}

    /// <summary>
    /// 返回登录界面
    /// </summary>
    public void ReturnLoginUI()
    {
        GetAnchor.GetComponent<MusicManager>().Stop();
        // The coroutine runs synchronously up to its first yield, so the sockets are closed and
        // the windows destroyed before the reconnect flag and scene-link flag below are reset.
        StartCoroutine(ReturnPCLoginUI());
        isBrke = false;//重连
		GameSocket.m_IsLinkScenc = false;
    }
	
	/// <summary>
	/// 登陆服务器 断开连接 
	/// </summary>
	/// <returns>The break line.</returns>
	public IEnumerator LoginBreakLine()
	{
		// Stops the login socket thread flag, reconnects, waits 0.1 seconds, then sends the
		// break-line login message, in that order.
		Debug.Log ("================");
        m_IsBreakLine = true;
        LoginSocket.m_bThreadFlag = false;
        yield return m_LoginSocket.BreakLine();
	    yield return new WaitForSeconds(0.1f);
	
		yield return m_LoginSocket.SendBreakLineLoginMessage ();
	}
	
    /// <summary>
    /// 断开与游戏服务器的链接
    /// </summary>
    /// <returns>The break line.</returns>
    public void GameBreakLine()
    {
        // The flag is cleared here and again inside the coroutine.
        m_IsBreakLine = false;
        StartCoroutine(GameMessageBreakLine());
		
      
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    /// <returns>The break line.</returns>
    public IEnumerator GameMessageBreakLine()
    {
        m_IsBreakLine = false;
        // The socket reconnects first; the 0.1-second pause gives it time before Connected is
        // checked.
        yield return m_GameSocket.BreakLine();
	    yield return new WaitForSeconds(0.1f);

        // If still unconnected, a fresh copy of this coroutine starts after 0.3 seconds and this
        // one goes on to the flag lines below without waiting; retries go on as long as the socket
        // stays unconnected.
        if (!m_GameSocket.m_Socket.Connected)
        {
            yield return new WaitForSeconds(0.3f);
            StartCoroutine(GameMessageBreakLine());
        }
        else
        {
            //重连发送断线协议
            yield return m_GameSocket.SendBreakLineGameServerMessage();
        }
		LoginSocket.m_bThreadFlag = false;
		GameSocket.m_IsLinkScenc = true;
    }
	
    //发送心跳协议
    void SendHeartbeat()
    {
        // A message is framed with these three header values, closed with nothing written in
        // between, and sent at once.
        m_GameSocket.m_SendCache.BeginWrite(12, 10, 6);
        m_GameSocket.m_SendCache.EndWrite();

        m_GameSocket.Send();   
    }
	
	public void ClearAllScene ()
	{
		GetAnchor.GetComponent<ChristmasBossHeadHandle>().HideChristmasBossView();
	}
	
	/// <summary>
	/// For each unlock entry whose tagged object is found, the object is shown when the first
	/// task's nid is greater than the entry's m_taskId, e.g. nid 105 against 100 shows it and nid
	/// 100 against 100 hides it. FindWithTag returns only active objects, so an object hidden here
	/// is skipped on later calls. taskList must hold at least one task.
	/// </summary>
	public static void CheckIsShowUiPart(GameObject ui)
	{
		if(!m_isUiLock)
			return ;
		GameObject box=null;
		int id=0;
			foreach(KeyValuePair<int, BaseUiUnlockTemplate> kvp in GetDataBase.uiUnlock)
		{
			if(GameObject.FindWithTag(kvp.Value.m_tag)==null)
		  		continue;		
			box =GameObject.FindWithTag(kvp.Value.m_tag);
			id=kvp.Value.m_taskId;
			if(m_GameSocket.taskCon.taskList[0].nid>id)
			{
				box.SetActive(true);
			}
			else{
				box.SetActive(false);
			}
		}
	}
	
    public void StartIEnumerator()
    {
        // Both are started by name so that ReStartAgainLogin can stop the watchdog by the same
        // name.
        StartCoroutine("StartSendHeartbeat");
        StartCoroutine("StartAgainLogin");
    }

    IEnumerator StartSendHeartbeat()
    {
        // Sends one heartbeat at once, then every m_GameTimeHeartbeatTime seconds (60 by default);
        // nothing in this class stops it.
        while (true)
        {
            SendHeartbeat();
            yield return new WaitForSeconds(m_GameTimeHeartbeatTime);
        }
    }

    IEnumerator StartAgainLogin()
    {
        // Watchdog: with the default of 60 it logs after 300 seconds unless ReStartAgainLogin
        // restarts the countdown first.
        yield return new WaitForSeconds(5* m_GameTimeHeartbeatTime);
        Debug.LogError("重新登录！！！");
    }

    public void ReStartAgainLogin()
    {
        StopCoroutine("StartAgainLogin");
        StartCoroutine("StartAgainLogin");
    }
}
