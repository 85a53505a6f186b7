/*
 * Drives the panel for the BlackAndWhite mode. LoadBlackAndWhite creates the panel prefab, caches
 * its child transforms and starts the countdown. After that, ReceiveData turns each ReceiveState
 * into a refresh that copies m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo into those
 * cached labels. Three coroutines keep restarting themselves: UpdateTime ticks each second,
 * CheckMapping checks the player's position every half second, and BlackCheackBattle runs every
 * two seconds. Each one restarts through the string form of StartCoroutine so that StopCoroutine
 * with the same name can end it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBlackAndWhite : MonoBehaviour {
    /// <summary>
    /// Taken from MainScript in Start, so no other method may run before Start.
    /// </summary>
    private GameSocket m_GameSocket = null;
    public GameObject m_blackAndWhitePanel=null;
    public Transform blackAndWhiteXuanZhan = null;
    public Transform blackAndWhiteInfoPanel = null;
    public Transform blackAndWhiteLabel = null;
    public Transform blackAndWhiteMyInfoPanel = null;
    public Transform blackAndWhiteSettle = null;
    public Transform mappingLabel = null;

    /// <summary>
    /// The countdown label that UpdateTime writes to each second.
    /// </summary>
    public UILabel SurTimeObj = null;
    //UpdateTime的开关
    public bool startFlag = false;
    /// <summary>
    /// CheckMapping tests the position only while this is true. Within this class it is only ever
    /// set to true: on load when the state is 2, in StartBlackAndWhite, and after a battle ends.
    /// </summary>
    public bool checkFlag = false;
    /// <summary>
    /// Toggled by XuanzhanBtHandle, and reset to false on load.
    /// </summary>
    public bool xuanzhanShow = false;
    //地图里显示
    public bool mappingFlag = false;
    public Transform mainPanel=null;
    /// <summary>
    /// When false, UpdateTime still reschedules itself but leaves the label and nResidue alone.
    /// </summary>
    public bool timeFlag = false;
    /// <summary>
    /// Seconds left in the countdown. It is reloaded from blackAndWhiteInfo.surTime on load and on
    /// several updates, and set to 0 when the end state arrives.
    /// </summary>
    public int nResidue = 0;
    /// <summary>
    /// Prevents a second BlackCheackBattle chain from being started while one is already running.
    /// </summary>
    public bool blackFlag = false;
    /// <summary>
    /// The enemy rows created by UpdateXuanZhan, kept here so that DelateXuanZhan can destroy them
    /// before the next rebuild.
    /// </summary>
    public List<GameObject> playerList = new List<GameObject>();

    void Start() {
        m_GameSocket = MainScript.m_GameSocket;
    }
    /// <summary>
    /// 取消积分界面
    /// </summary>
    public void MoveOutIcon()
    {
        Debug.LogWarning("==============================================");
        // An x of 20000 moves M_TopRight far outside the visible area. MoveInIcon has no body, so
        // closing the panel does not bring it back.
        Vector3 tempPos = new Vector3( 20000f , -80f,0);
        mainPanel.Find("M_TopRight").localPosition = tempPos;
        mainPanel.Find("M_TopLeft/MainPanel_QuestShow").localPosition = new Vector3(-60f, 12f, 0f);
    }
    /// <summary>
    /// 移出积分界面
    /// </summary>
    public void MoveInIcon()
    {
        
    }

    //============检测战斗效果
    /// <summary>
    /// 开始检测战斗恢复显示
    /// </summary>
    public void StartBlackCheackBattle()
    {
        // The string overload is used here because StopCoroutine(string) stops only coroutines
        // that were started by name.
        if ( !blackFlag ) {
            blackFlag = true;
            StartCoroutine( "BlackCheackBattle" );
        }
    }
    /// <summary>
    /// 结束战斗恢复显示检测
    /// </summary>
    public void StopBlackCheackBattle()
    {
        if (blackFlag) {
            StopCoroutine("BlackCheackBattle");
            blackFlag = false;
        }
    }

    /// <summary>
    /// 循环检测战斗结构 
    /// </summary>
    /// <returns></returns>
    private IEnumerator BlackCheackBattle() {
        yield return new WaitForSeconds(2f);
        Debug.Log("黑白决战斗检查");
        // This runs on every tick, so m_GameSocket and its role info must already exist.
        int sceneID = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        //如果是黑白决的战斗 并且战斗结束 并且界面没有显示遮罩
        if(sceneID >= 20 && sceneID <= 22 && BattleHandle.m_bEndBattle && MainScript.GetAnchor.GetComponent<BattleHandle>().m_gBattleUI==null) {
        }
        // Starting again by name, instead of looping, keeps the chain stoppable from
        // StopBlackCheackBattle.
        StartCoroutine("BlackCheackBattle");

    }

    //============检测战斗效果


    //============黑白决UI开启关闭
    /// <summary>
    /// 打开黑白决UI
    /// </summary>
    public void LoadBlackAndWhite() {
        // This lookup and the battle check run on every call, including when the panel already
        // exists.
        mainPanel = MainScript.GetAnchor.transform.Find("MainPanel(Clone)");
        StartBlackCheackBattle();
        if ( m_blackAndWhitePanel == null ) {
            m_blackAndWhitePanel = LoadResources.GetResourceObject("Windows/DayPanel/BlackAndWhitePanel", MainScript.GetAnchor.transform);
            // A state of 2 enables the zone check right away, whether the panel is new or already
            // loaded.
            if ( m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo.state == 2 ) {
                checkFlag = true;
            }
        } else {
            Debug.LogError("黑白决界面已经存在");
            // When the panel is already loaded, only the icons and checkFlag are updated. The
            // early return skips re-caching the transforms and restarting UpdateTime.
            MoveOutIcon();
            if ( m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo.state == 2 ) {
                checkFlag = true;
            }
            return;
        }
        // Every update method below reads these cached transforms, so they are only valid after
        // this first load.
        SurTimeObj = m_blackAndWhitePanel.transform.Find("BlackAndWhiteInfoPanel/BlackAndWhiteInfo/SurTime").GetComponent<UILabel>();
        blackAndWhiteXuanZhan = m_blackAndWhitePanel.transform.Find("BlackAndWhiteXuanZhanPanel");
        blackAndWhiteInfoPanel = m_blackAndWhitePanel.transform.Find("BlackAndWhiteInfoPanel");
        blackAndWhiteMyInfoPanel = blackAndWhiteInfoPanel.transform.Find("BlackAndWhitemyInfo");
        blackAndWhiteSettle = m_blackAndWhitePanel.transform.Find("BlackAndWhiteSettle");
        blackAndWhiteLabel = blackAndWhiteInfoPanel.transform.Find("BlackAndWhiteInfo");
        mappingLabel = m_blackAndWhitePanel.transform.Find("mappingLabel");
        //传报界面置入后面
        blackAndWhiteXuanZhan.localPosition = new Vector3( 0f,2000f,0f);

        nResidue = m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo.surTime;

        xuanzhanShow = false;

        MoveOutIcon();

        timeFlag = true;
        StartCoroutine( "UpdateTime" );
        //真实位置
        blackAndWhiteXuanZhan.localPosition = new Vector3(-UIGameMainInterfaceHandle.m_uiWidth / 2f + 90f, 2000f, 0f);

        // Assigning parent keeps the world position, so localPosition is reset afterwards to put
        // the panel at MainPanel's origin.
        m_blackAndWhitePanel.transform.parent = mainPanel;
        m_blackAndWhitePanel.transform.localPosition = new Vector3( 0f , 0f ,0f );
    }
    /// <summary>
    /// 开始黑白决UI
    /// </summary>
    public void StartBlackAndWhite()
    {
        // This needs blackAndWhiteLabel, so LoadBlackAndWhite must have completed first. Each call
        // starts another CheckMapping chain.
        checkFlag = true;
        mappingFlag = false;
        startFlag = true;
        StartCoroutine("CheckMapping");
        blackAndWhiteLabel.FindChild("TimeTips").GetComponent<UILabel>().text = "剩余时间";
        blackAndWhiteLabel.Find("WhitePlayerNum").gameObject.SetActive(true);
        blackAndWhiteLabel.Find("BlackPlayerNum").gameObject.SetActive(true);
    }

    //============黑白决UI开启关闭
    //计时
    IEnumerator UpdateTime() {
        yield return new WaitForSeconds(1f);
        if ( timeFlag ) {
            // Hours are discarded before formatting. For example, 125 gives "02:05", and 3725 also
            // gives "02:05".
            string time = string.Format("{0:00}:{1:00}" , nResidue % 3600/60 ,  nResidue % 3600%60);
            SurTimeObj.text = time;
            nResidue--;
            if( nResidue <= 0)
                SurTimeObj.text = "00:00";
        }
        // The coroutine reschedules itself whether or not timeFlag is set. Only
        // BlackAndWhiteExitHandle stops it.
        StartCoroutine("UpdateTime");
    }
    //触发地图
    IEnumerator CheckMapping()
    {
        yield return new WaitForSeconds(0.5f);
        if (startFlag) {
            if ( checkFlag ) {

                Vector3 pos = Vector3.zero;
                // If the player object does not exist yet, this tick retries and exits without
                // touching mappingFlag.
                if ( MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine!=null)
                {
                    pos = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine.transform.position;

                }else {
                    Debug.LogError("人物还没加载出来");
                    StartCoroutine("CheckMapping");
                    yield break;
                }
                //非光环状态
                if ( !mappingFlag ) {
                    //玩家在传送地图里
                    if (pos.x >= 703 && pos.x <= 1696 && pos.y >= 5025 && pos.y <= 5618)
                    {
                        mappingLabel.gameObject.SetActive(true);
                        mappingFlag = true;
                        Debug.LogWarning("-------------------------------------------------------发送匹配消息");
                        MainScript.GetAnchor.GetComponent<BlackAndWhiteHandle>().SendBlackAndWhiteChange(1);
                        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.BLACKANDWHITE;
                    }
                } else {
                    // While mappingFlag is set, nothing happens as long as the player stays
                    // inside. Leaving the zone hides the label and sends
                    // SendBlackAndWhiteChange(0) once.
                    if (pos.x >= 703 && pos.x <= 1696 && pos.y >= 5025 && pos.y <= 5618) {

                    } else {
                        mappingLabel.gameObject.SetActive(false);
                        mappingFlag = false;
                        Debug.LogWarning("--------------------------------------------------------取消匹配消息");
                        MainScript.GetAnchor.GetComponent<BlackAndWhiteHandle>().SendBlackAndWhiteChange(0);
                    }
                }
               
            }
            // The next tick is scheduled only while startFlag is true, so clearing startFlag ends
            // the loop within half a second.
            StartCoroutine("CheckMapping");
        }
    }

    public void BlackAndWhiteExitHandle()
    {
        // Stops the countdown and zone loops but not BlackCheackBattle, which has its own stop
        // method.
        StopCoroutine("CheckMapping");
        StopCoroutine("UpdateTime");
    }
    //战斗胜利处理
    public void BattleEndWin()
    {
        Debug.LogWarning("胜利处理");
        // After a win, mappingFlag is left unchanged, so a player who is still in the zone does
        // not trigger another enter request.
        StartCoroutine(BattleWinEnd());
    }

    IEnumerator BattleWinEnd() {
        yield return new WaitForSeconds(2f);
        checkFlag = true;
    }

    //战斗失败处理
    public void BattleEndFail()
    {
        Debug.LogWarning("失败处理");
        StartCoroutine(BattleFailEnd());
    }

    IEnumerator BattleFailEnd() {
        // The label is hidden at once. Clearing mappingFlag one second later means the next
        // CheckMapping tick sends a new enter request if the player is still inside.
        mappingLabel.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        mappingFlag = false;
        checkFlag = true;
    }


    //============宣战============
    //宣战按钮处理
    public void XuanzhanBtHandle()
    {
        // Hiding moves the panel back to its off-screen position. Showing only sets the flag and
        // leaves the position as it is.
        if ( xuanzhanShow ) {
            blackAndWhiteXuanZhan.localPosition = new Vector3( -UIGameMainInterfaceHandle.m_uiWidth / 2f + 90f , 2000f , 0f );
            xuanzhanShow = false;
        } else {
            xuanzhanShow = true;
        }

    }


    //更新宣战信息
    public void UpdateXuanZhan()
    {
        // The old rows are destroyed first, so repeated updates do not stack up. The collider is
        // enabled only when there is at least one enemy.
        DelateXuanZhan();
        BlackAndWhiteType tempInfo = m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo;
        if ( tempInfo.playerEnemy.Length > 0 ) {
            ((BoxCollider)blackAndWhiteXuanZhan.Find( "BlackAndWhiteXuanZhanMove").GetComponent<BoxCollider>()).enabled = true;
        } else {
            ((BoxCollider)blackAndWhiteXuanZhan.Find("BlackAndWhiteXuanZhanMove").GetComponent<BoxCollider>()).enabled = false;
        }
        Transform parent = blackAndWhiteXuanZhan.Find("BlackAndWhiteXuanZhanMove/BlackAndWhiteXuanZhanDrag");
        for ( int i = 0 ; i < tempInfo.playerEnemy.Length ; i++ ) {
            GameObject tempNode = LoadResources.GetResourceObject( "Windows/DayPanel/BlackAndWhiteXuanZhanPlayer", parent );
            playerList.Add( tempNode );
            // Each row sits 72 units below the one before it, so the third row (i = 2) is at y
            // -144. A z of -3 places the rows in front of their parent.
            tempNode.transform.localPosition = new Vector3( 0 , i * -72 , -3 );
            tempNode.transform.Find("PlayerButton").GetComponent<UIGameButtonMessage>().index= tempInfo.playerEnemy[i].playerId;
            UISprite sp = tempNode.transform.Find("PlayerHead").GetComponent<UISprite>();
            // For example, a career of 3 gives the sprite name "head3001".
            sp.spriteName = "head" + tempInfo.playerEnemy[i].playCareer + "001";
            tempNode.transform.Find("PlayerLv").GetComponent<UILabel>().text = "LV." + tempInfo.playerEnemy[i].playLevel.ToString();
            tempNode.transform.Find("PlayerName").GetComponent<UILabel>().text = tempInfo.playerEnemy[i].playName;
        }
    }
    //删除传报信息
    public void DelateXuanZhan()
    {

        // Destroy takes effect at the end of the frame. The list is cleared at once, so new rows
        // can be added right away.
        foreach (GameObject node in playerList) {
            Destroy(node);
        }
        playerList.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    //============宣战===========

    public void UpdatePlayerNum()
    {
        // This returns quietly when no panel is loaded, because the cached labels would be stale.
        if (m_blackAndWhitePanel == null) {
            return;
        }
        BlackAndWhiteType tempInfo = m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo;
        blackAndWhiteLabel.Find("WhitePlayerNum").GetComponent<UILabel>().text = tempInfo.whiteNum.ToString();
        blackAndWhiteLabel.Find("BlackPlayerNum").GetComponent<UILabel>().text = tempInfo.blackNum.ToString();
    }
    public void UpdateNum()
    {
       StartCoroutine(updateNum());
    }
    IEnumerator updateNum() {
        yield return new WaitForSeconds(1f);
       UpdatePlayerNum();
    }
    //更新积分
    public void UpdatePlayerJifen()
    {
        if (m_blackAndWhitePanel == null) {
            return;
        }
        // Scores update immediately, and the player counts refresh one second later through
        // UpdateNum.
        BlackAndWhiteType tempInfo = m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo;
        blackAndWhiteLabel.Find("WhiteJifen").GetComponent<UILabel>().text = tempInfo.whiteJifen.ToString(); 
        blackAndWhiteLabel.Find("BlackJifen").GetComponent<UILabel>().text = tempInfo.blackJifen.ToString();
        UpdateColor(tempInfo);
        UpdateNum();
    }

    //更新我的战绩
    public void UpdateMyWin()
    {
        if (m_blackAndWhitePanel == null) {
            return;
        }
        BlackAndWhiteType tempInfo = m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo;
        blackAndWhiteMyInfoPanel.Find("myWin").GetComponent<UILabel>().text = tempInfo.myWin.ToString();
        blackAndWhiteMyInfoPanel.Find("doubleWin").GetComponent<UILabel>().text = tempInfo.doubleWin.ToString();
    }
    //更新时间
    public void UpdateTim()
    {
        BlackAndWhiteType tempInfo = m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo;
        // Jumps the running countdown to the server's remaining time. UpdateColor returns early if
        // there is no panel.
        nResidue = tempInfo.surTime;
        UpdateColor(tempInfo);
    }
    //更新黑白方颜色
    public void UpdateColor(BlackAndWhiteType blackAndWhiteInfo)
    {
        if (m_blackAndWhitePanel == null) {
            return;
        }
        Transform flagobjc = blackAndWhiteMyInfoPanel.Find("FlagLogo");
        // A color of 1 selects the first title and a flag y of -75. Any other value selects the
        // second title and a y of -118.
        if ( blackAndWhiteInfo.color == 1 ) {

            blackAndWhiteXuanZhan.Find("BlackAndWhiteXuanZhanTitle").GetComponent<UILabel>().text = "黑方宣战高手";
            flagobjc.localPosition = new Vector3( -385f , -75f , 0f );
        } else {

            blackAndWhiteXuanZhan.Find("BlackAndWhiteXuanZhanTitle").GetComponent<UILabel>().text = "白方宣战高手";
            flagobjc.localPosition = new Vector3( -385f , -118f , 0f );
        }
    }

    public void UpdateTimeWait() {
        StartCoroutine(updateTime());
    }

    IEnumerator updateTime() {
        yield return new WaitForSeconds(1f);
        UpdateTim();
    }


    //==========================显示战报
    public void UpdateAll(  )
    {
        StartCoroutine(UpdateAllWaitOr());
    }

    IEnumerator UpdateAllWaitOr() {
        // If the labels are not cached yet, it waits 0.5 seconds and starts again, which adds
        // another 1.5 seconds, so each retry takes 2 seconds in total.
        yield return new WaitForSeconds(1.5f);
        if ( blackAndWhiteLabel == null ) {
            Debug.LogError("黑白决界面还没加载完成");
            yield return new WaitForSeconds( 0.5f );
            StartCoroutine(UpdateAllWaitOr());
            yield break;
        }
        UpdateAllWait();
    }

    public void UpdateAllWait() {
        BlackAndWhiteType tempInfo = m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo;
        
        blackAndWhiteLabel.Find("WhitePlayerNum").GetComponent<UILabel>().text = tempInfo.whiteNum.ToString();
        blackAndWhiteLabel.Find("BlackPlayerNum").GetComponent<UILabel>().text = tempInfo.blackNum.ToString();
        blackAndWhiteLabel.Find("WhiteJifen").GetComponent<UILabel>().text = tempInfo.whiteJifen.ToString(); ;
        blackAndWhiteLabel.Find("BlackJifen").GetComponent<UILabel>().text = tempInfo.blackJifen.ToString();
        blackAndWhiteMyInfoPanel.Find("myWin").GetComponent<UILabel>().text = tempInfo.myWin.ToString();
        blackAndWhiteMyInfoPanel.Find("doubleWin").GetComponent<UILabel>().text = tempInfo.doubleWin.ToString();

        // State 2 also starts the zone loop through StartBlackAndWhite. Any other state refreshes
        // only the figures.
        nResidue = tempInfo.surTime;
        if ( tempInfo.state == 2 ) {
            blackAndWhiteLabel.Find("WhitePlayerNum").gameObject.SetActive(true);
            blackAndWhiteLabel.Find("BlackPlayerNum").gameObject.SetActive(true);
            StartBlackAndWhite();
        }
        UpdateColor(tempInfo);
    }


    public void UISettle()
    {
        if (blackAndWhiteLabel == null) {
            Debug.LogError("黑白决界面还没加载完成");
            return;
        }
        BlackAndWhiteSettle tempInfo = m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteSettle;
        // The settle panel is moved to the origin with z -5 so it appears in front of the other
        // panels.
        blackAndWhiteSettle.localPosition = new Vector3( 0 , 0 , -5);
        Transform panel = blackAndWhiteSettle.FindChild("SettleLabel");

        string str = string.Empty;
        // Win values 0, 1 and 2 map to the three labels. Any other value leaves str empty.
        switch(tempInfo.win) {
            case 0:
                str = "黑方";
                break;
            case 1:
                str = "白方";
                break;
            case 2:
                str = "平局";
                break;
        }
        panel.FindChild("WinLabel").GetComponent<UILabel>().text = "胜利方:"+str;
        panel.FindChild("yueli").GetComponent<UILabel>().text = tempInfo.yueli.ToString();
        panel.FindChild("yinliang").GetComponent<UILabel>().text = tempInfo.yinliang.ToString();
        panel.FindChild("heibai").GetComponent<UILabel>().text = tempInfo.heibai.ToString();
    }
    //============黑白决UI开启关闭
    /// <summary>
    /// 关闭黑白决
    /// </summary>
    public void CloseBlackAndWhite()
    {
        // The battle check is stopped even when there is no panel. Clearing startFlag later in
        // this method lets the CheckMapping chain end on its next tick.
        StopBlackCheackBattle();
        if (m_blackAndWhitePanel == null) {
            return;
        }
        Destroy( m_blackAndWhitePanel );
        m_blackAndWhitePanel = null;

        startFlag = false;
        MoveInIcon();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //退出按钮处理
    public void ExitBlackAndWhite()
    {
        // Only sends the exit request. It does not remove the panel.
        MainScript.GetAnchor.GetComponent<BlackAndWhiteHandle>().SendBlackAndWhiteExit();
    }

    //判断角色是否在黑白决里面
    public bool CheckBlackAndWorld()
    {
        int sceneID = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        // Scenes 20 to 22 inclusive count as the mode's map. IfInBlackAndWhiteMap and
        // BlackCheackBattle use the same range.
        if ( sceneID >= 20 && sceneID <= 22 ) {
            return true;
        } else {
            return false;
        }
    }

    //判断是否在黑白决地图里
    public bool IfInBlackAndWhiteMap(int sceneId)
    {
        if ( sceneId >= 20 && sceneId <= 22 ) {
            return true;
        } else {
            return false;
        }
    }

    public void ReceiveData(ReceiveState state)
    {
        // States that are not listed are ignored. On Start, the time is reloaded one second later
        // while the zone loop begins immediately.
        switch ( state ) {
            case ReceiveState.BlackAndWhiteInto:
                BlackAndWhiteType temInfo = MainScript.m_GameSocket.m_BlackAndWhiteMessage.blackAndWhiteInfo;
                UpdateColor(temInfo);
                break;
            case ReceiveState.BlackAndWhiteState:
                UpdateMyWin();
                break;
            case ReceiveState.BlackAndWhiteUpdateTime:
                UpdateTimeWait();
                break;
            case ReceiveState.BlackAndWhiteStart:
                UpdateTimeWait();
                StartBlackAndWhite();
                break;
            case ReceiveState.BlackAndWhiteXuanZhan:
                UpdateXuanZhan();
                break;
            case ReceiveState.BlackAndWhiteJifen:
                UpdatePlayerJifen();
                break;
            case ReceiveState.BlackAndWhitePlayerNum:
                UpdateNum();
                break;
            case ReceiveState.BlackAndWhiteEnd:
                UpdatePlayerJifen();
                // Zeroing nResidue makes the next UpdateTime tick show 00:00.
                nResidue = 0;
                break;
            case ReceiveState.BlackAndWhiteWin:
                UpdateMyWin();
                break;
            case ReceiveState.BlackAndWhiteLink:
                UpdateAll();
                break;
            case ReceiveState.BlackAndWhiteSellet:
                UISettle();
                break;
            case ReceiveState.DailyOn:
                // The coroutine belongs to another component but runs on this MonoBehaviour, so it
                // stops if this object is disabled or destroyed.
                StartCoroutine( MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().DailyOn_Event() );
                break;
        }
    }

}
