/*
 * Runs the ship-run panel. It loads the window and asks the server for the current run through
 * ShipGameHandle. Each reply that reaches ReceiveData goes to UpdateData, which reads
 * m_GameSocket.m_shipMessage.shipInfo and redraws the buttons, labels, rewards and countdown from
 * it. While a run is active, Update moves and rocks the ship sprite along a 600-second course
 * taken from the server's remaining time. m_bIsOpenTz and m_bIsOpenHs track two optional
 * sub-panels, the multiplier dice panel and the river-god sacrifice panel, so UpdateData can
 * refresh them too. InitView must run before the timer can draw, because UpdateTimer uses m_ship
 * and only InitView assigns it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//漕运
public class UIShipGame : MonoBehaviour
{
    /// <summary>
    /// Taken from MainScript in Start. Every read of server state and every request goes through
    /// it.
    /// </summary>
    private GameSocket m_GameSocket;
    public GameObject m_View;

    private GameObject m_ship;
    private GameObject m_TzPanel;
    private GameObject m_HsPanel;

    //漕运
    private float m_floatTime;						//漕运已进行时间
    /// <summary>
    /// Seconds left in the current run. UpdateData copies it from shipInfo.surTime and UpdateTimer
    /// counts it down every frame.
    /// </summary>
    private float surTime;
    /// <summary>
    /// 0 while m_shipRo is rising and 1 while it is falling. UpdateTimer flips it once m_shipRo
    /// passes +1 or -1.
    /// </summary>
    private int m_nShipState = 0;				//漕运状态标志
    /// <summary>
    /// Z-axis tilt of the ship in degrees, applied by UpdateTimer.
    /// </summary>
    private float m_shipRo;			//漕运船偏移量
    private bool m_bIsOpenHs = false;		//河神是否打开
    /// <summary>
    /// UpdateData sets this true whenever the sacrifice button must be locked: already sacrificed,
    /// run started, or the 30 worshippers reached. It is not only set after a sacrifice.
    /// UpdateHsView reads it.
    /// </summary>
    private bool m_bIsSacrifice = false;	//是否祭拜河神
    /// <summary>
    /// Dice effect instance that OpenShipCarryRateHandler creates and parents to m_TzPanel.
    /// </summary>
    private GameObject m_objShiZi;
    /// <summary>
    /// Current multiplier, from 1 to 6. It picks the face angle from varrRate at index nRateCurrent
    /// - 1.
    /// </summary>
    int nRateCurrent = 1;

    bool m_bIsOpenTz = false;					//亭长倍数是否打开
    bool m_bIsStart = false;						//是否开始
    /// <summary>
    /// UpdateData sets this true whenever it locks the multiplier button. That includes a started
    /// run or three runs used, not only a multiplier of 6.
    /// </summary>
    bool m_bIsRateSix = false;					//倍数是否达到6
    public GameObject m_ChooseTipWindow;			//漕运统一提示窗口

    ShipInfoType shipInfo;            //漕运信息

    /// <summary>
    /// Resting Euler angles of the die, one per face. Entry k-1 is shown for multiplier k, so every
    /// lookup needs a multiplier from 1 to 6.
    /// </summary>
    Vector3[] varrRate = new Vector3[6]  { 
		new Vector3(320f, 198f, 70f), 
		new Vector3(330f, 354f, 280f), 
		new Vector3(10f, 268f, 257f), 
		new Vector3(0f, 237f, 163f), 
		new Vector3(286f, 335f, 11f), 
		new Vector3(313f, 341f, 93f) };
	private bool iffirs =true;
    void Awake()
    {
    }
    // Use this for initialization
    private void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
    }

    // Update is called once per frame
    private void Update()
    {
        // m_View is null before InitView and after ShipCarry_CloseHandler, so the timer only runs
        // while the panel exists.
        if (null == m_View)
            return;

        UpdateTimer();
    }
   
    public void UpdateTimer()
    {
        // Before a run starts, the countdown is blank and the ship is parked at its start point
        // (-390, 60).
        if (!m_bIsStart)
        {
            m_View.transform.Find("ShipCarryPanel_time").GetComponent<UILabel>().text = string.Empty;
            m_ship.transform.localPosition = new Vector3(-390, 60, 0);
            return;
        }
        // Once the countdown reaches zero, the label clears and the ship stays where it last moved
        // until a server reply changes state.
        if (surTime <= 0)
        {
            m_View.transform.Find("ShipCarryPanel_time").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            if (!this.enabled)
                this.enabled = true;

            // Example: surTime 125.7 gives totalSec 125, totalMin 2 and a remainder of 5, shown as
            // 02:05. hourLeft holds the leftover seconds.
            int totalSec = (int)surTime;

            long totalMin = totalSec / 60;
            long hourLeft = totalSec - totalMin * 60;

            string strTotalMin = string.Empty;
            if (totalMin < 10)
                strTotalMin = "0" + totalMin;
            else
                strTotalMin = string.Empty + totalMin;

            string strHourLeft = string.Empty;
            if (hourLeft < 10)
                strHourLeft = "0" + hourLeft;
            else
                strHourLeft = string.Empty + hourLeft;

            m_View.transform.Find("ShipCarryPanel_time").GetComponent<UILabel>().text = "剩余时间 " + strTotalMin + ":" + strHourLeft;

            // Elapsed seconds, taking a full run as 600 seconds. It is worked out before deltaTime
            // is subtracted, so it trails the countdown by one frame.
            m_floatTime = 600.0f - surTime;
            surTime -= UnityEngine.Time.deltaTime;

            // Linear path: x goes from -390 to 400 and y from 60 to 30 as elapsed time goes from 0
            // to 600. At 300 seconds elapsed the ship sits at (5, 45).
            m_ship.transform.localPosition = new Vector3(-390 + 790 * m_floatTime / 600.0f, 60 - 30 * m_floatTime / 600.0f, 0);
            if (m_nShipState == 0)
            {
                // The tilt moves 0.03 degrees per frame, not per second, so one swing from -1 to
                // +1 takes about 67 frames whatever the frame rate.
                m_shipRo += 0.03f;
                if (1 < m_shipRo)
                {
                    m_nShipState = 1;
                }
            }
            else if (m_nShipState == 1)
            {
                m_shipRo -= 0.03f;
                if (-1 > m_shipRo)
                {
                    m_nShipState = 0;
                }
            }

            // Only the z angle changes, so the ship rocks in the UI plane.
            m_ship.transform.localRotation = Quaternion.Euler(0, 0, m_shipRo);
        }
    }

    //界面打开
    public void ShipCarry_OpenHandler()
    {
        this.enabled = true;
        InitView();
          
        // The panel is drawn before any server data exists. The reply comes back through
        // ReceiveData, which calls UpdateData to fill it in.
        MainScript.GetAnchor.GetComponent<ShipGameHandle>().SendOpenShip();
    }

    //初始化界面
    public void InitView()
    {
        m_bIsOpenTz = false;
        m_bIsOpenHs = false;
        m_bIsStart = false;
        m_bIsRateSix = false;
        m_bIsSacrifice = false;

        if (null == m_View)
        {
            m_View = LoadResources.GetResourceObject("Windows/ShipCarryPanel/ShipCarryPanel", MainScript.GetAnchor.transform);
        }
        MainScript.SetCurOpenUI(m_View);

        m_View.transform.localPosition = Vector3.zero;

        m_ship = m_View.transform.Find("ShipCarryPanel_ship").gameObject;
        
        this.enabled = true;
    }

    //根据服务器数据刷新界面
    public void UpdateData()
    {
        // Takes the socket's latest ship message; every branch below reads from this shipInfo.
        shipInfo = m_GameSocket.m_shipMessage.shipInfo;
        Debug.Log(shipInfo.ifRun);
        
        // Three runs are allowed per count, so a count of 1 shows 2 remaining.
        m_View.transform.Find("ShipCarryPanel_Label_SurplusTime").GetComponent<UILabel>().text = "剩余次数:" + "[ffe600] " + (3 - shipInfo.count);
        //开漕，完成 按钮控制
        GameObject btnStart = m_View.transform.Find("ShipCarryPanel_btn03").gameObject;
        // ifRun 0 means no run is in progress; any other value is treated as running.
        if (0 == shipInfo.ifRun)				//未开始
        {
            m_floatTime = 0;
            m_bIsStart = false;
            Transform transStartLabelChild = btnStart.transform.Find("Label");
            transStartLabelChild.GetComponent<UILabel>().text = "开始漕运";
            // With three runs used, the start button loses its collider so clicks are ignored. It
            // also shows btn_02, the sprite used for every locked button here.
            if (3 <= shipInfo.count)
            {
                btnStart.GetComponent<BoxCollider>().enabled = false;
                Transform transBgChild = btnStart.transform.Find("Background");
                transBgChild.GetComponent<UISprite>().spriteName = "btn_02";
            }
            else
            {
                btnStart.GetComponent<BoxCollider>().enabled = true;
                Transform transBgChild = btnStart.transform.Find("Background");
                transBgChild.GetComponent<UISprite>().spriteName = "btn_01";
            }
        }
        else										//已开始
        {
            // During a run the same button becomes the quick-finish button. ShipCarryStartHandler
            // branches on m_bIsStart to tell the two uses apart.
            m_bIsStart = true;
            Transform transStartLabelChild = btnStart.transform.Find("Label");
            transStartLabelChild.GetComponent<UILabel>().text = "马上完成";
        }

        //祭拜按钮控制
        GameObject btnShenSheShou = m_View.transform.Find("ShipCarryPanel_btn02").gameObject;
        // Sacrifice is open only if the player has not sacrificed yet, no run is in progress, and
        // fewer than 30 worshippers have been counted.
        if (0 == shipInfo.ifBaiJi && false == m_bIsStart && 30 - shipInfo.nJiBaiCount > 0)
        {
            m_bIsSacrifice = false;
            btnShenSheShou.GetComponent<BoxCollider>().enabled = true;
            Transform transChild = btnShenSheShou.transform.Find("Background");
            transChild.GetComponent<UISprite>().spriteName = "btn_01";
        }
        else
        {
            m_bIsSacrifice = true;
            btnShenSheShou.GetComponent<BoxCollider>().enabled = false;
            Transform transChild = btnShenSheShou.transform.Find("Background");
            transChild.GetComponent<UISprite>().spriteName = "btn_02";
        }

        //亭长信息
        bool bIsAction = false;							//是否激活
        Transform transTz = m_View.transform.Find("TingZhangInfo");
        // Fills tingzhangItem1 through tingzhangItemN for the N reported holders. It expects
        // shipInfo.tingzhang to hold at least tingzhangNum entries and the panel to have that many
        // items.
        for (int i = 0; i < shipInfo.tingzhangNum; i++)
        {
            Transform transIndex = transTz.Find("tingzhangItem" + (i + 1));
            transIndex.Find("flag").gameObject.SetActive(true);
            transIndex.Find("rewBox").gameObject.SetActive(false);
            transIndex.Find("tingzhangname").gameObject.SetActive(true);
            transIndex.Find("tingzhangname").GetComponentInChildren<UILabel>().text = shipInfo.tingzhang[i].name;
        }
        // In this view the protection counts as active only at exactly five holders.
        if (5 == shipInfo.tingzhangNum)
        {
            bIsAction = true;
        }
        if (false == bIsAction)
        {
            m_View.transform.Find("ShipCarryPanel_Label_tz").GetComponent<UILabel>().text = "[ff3232]亭长庇护\n(未激活)[-]";
        }
        else
        {
            m_View.transform.Find("ShipCarryPanel_Label_tz").GetComponent<UILabel>().text = "亭长庇护\n(已激活)[-]";
        }

        //河神庇护
        if (30 > shipInfo.nJiBaiCount)
        {
            m_View.transform.Find("ShipCarryPanel_Label_hs").GetComponent<UILabel>().text = "[ff3232]河神庇护\n(未激活)[-]";
        }
        else
        {
            m_View.transform.Find("ShipCarryPanel_Label_hs").GetComponent<UILabel>().text = "河神庇护\n(已激活)[-]";
        }
        
        //漕运基础及额外收获
        m_View.transform.Find("ShipCarryPanel_Label_exp").GetComponent<UILabel>().text = shipInfo.addExp.ToString();
        m_View.transform.Find("ShipCarryPanel_Label_silver").GetComponent<UILabel>().text = shipInfo.addSilver.ToString();

        m_View.transform.Find("ShipCarryPanel_Label_exp_01").GetComponent<UILabel>().text = shipInfo.rewExp.ToString();

        m_View.transform.Find("ShipCarryPanel_Label_silver_01").GetComponent<UILabel>().text = shipInfo.rewSilver.ToString();
        

        //倍数
        GameObject btnZanting = m_View.transform.Find("ShipCarryPanel_btn01").gameObject;
        // Rerolling is open only below multiplier 6, before a run starts, and while fewer than
        // three runs are used.
        if (shipInfo.rewMultiple < 6 && false == m_bIsStart && 3 > shipInfo.count)
        {
            m_bIsRateSix = false;
            btnZanting.GetComponent<BoxCollider>().enabled = true;
            Transform transChild = btnZanting.transform.Find("Background");
            transChild.GetComponent<UISprite>().spriteName = "btn_01";
        }
        else
        {
            m_bIsRateSix = true;
            btnZanting.GetComponent<BoxCollider>().enabled = false;
            Transform transChild = btnZanting.transform.Find("Background");
            transChild.GetComponent<UISprite>().spriteName = "btn_02";
        }
        
        
        //timer

        surTime = shipInfo.surTime;
        // The countdown is reloaded from the server on every reply and drawn at once, so the label
        // does not wait for the next frame.
        UpdateTimer();


        // With the dice panel open, a reply is treated as a reroll result. The reroll button stays
        // locked, the die snaps to the new face, and then it spins back onto it.
        if (true == m_bIsOpenTz)
        {
            Transform transOpenStart = m_TzPanel.transform.Find("ShipCarryPanel_tip2_btn");
            transOpenStart.GetComponent<BoxCollider>().enabled = false;


            // A multiplier of 0 is shown as face 1.
            nRateCurrent = (0 == shipInfo.rewMultiple) ? 1 : shipInfo.rewMultiple;
            m_objShiZi.transform.localRotation = Quaternion.Euler(varrRate[nRateCurrent - 1].x, varrRate[nRateCurrent - 1].y, varrRate[nRateCurrent - 1].z);
            iTween.Stop(m_objShiZi);
            // 1800, 720 and 1800 are whole multiples of 360, so the die spins several turns and
            // stops on the same face as varrRate. The 1.5-second tween matches the wait in
            // WaitForShiZi.
            iTween.RotateTo(m_objShiZi, iTween.Hash("islocal", true, "rotation", new Vector3(1800, 720, 1800) + varrRate[nRateCurrent - 1], "time", 1.5f));
            // Started by name so that CloseShipCarryRateHandler can stop it with StopCoroutine
            // using the same name.
            StartCoroutine("WaitForShiZi");
        }


        if (true == m_bIsOpenHs)
        {
            UpdateHsView();
        }
    }

    /// <summary>
    /// Same spin as the end of UpdateData, but it uses rewMultiple without mapping 0 to 1, so it
    /// needs a multiplier from 1 to 6.
    /// </summary>
    public void PlayShiZi()
    {
        if (true == m_bIsOpenTz)
        {
            shipInfo = m_GameSocket.m_shipMessage.shipInfo;
            nRateCurrent = shipInfo.rewMultiple;
            m_objShiZi.transform.localRotation = Quaternion.Euler(varrRate[nRateCurrent - 1].x, varrRate[nRateCurrent - 1].y, varrRate[nRateCurrent - 1].z);
            //timeline 动画
            {
                Transform transOpenStart = m_TzPanel.transform.Find("ShipCarryPanel_tip2_btn");
                transOpenStart.GetComponent<BoxCollider>().enabled = false;
                iTween.Stop(m_objShiZi);
                iTween.RotateTo(m_objShiZi, iTween.Hash("islocal", true, "rotation", new Vector3(1800, 720, 1800) + varrRate[nRateCurrent - 1], "time", 1.5f));
                StartCoroutine("WaitForShiZi");
            }
        }
    }

    /// <summary>
    /// Waits out the 1.5-second spin, then UpdateTzView unlocks the reroll button and redraws the
    /// panel.
    /// </summary>
    IEnumerator WaitForShiZi()
    {
        yield return new WaitForSeconds(1.5f);
        UpdateTzView();
    }


    //河神庇护 信息
    private void UpdateHsView()
    {
        string strInfo = string.Empty;
        shipInfo = m_GameSocket.m_shipMessage.shipInfo;
        Debug.Log("河神庇护人数" + shipInfo.nJiBaiCount);
        // Example: 24 worshippers gives nNeed 6, shown as six still needed. At 30 or more nNeed is
        // not positive and the active text is shown instead.
        int nNeed = 30 - shipInfo.nJiBaiCount;
        if (0 < nNeed)
        {
            strInfo += "[dc0000]未激活: [河神庇护]" + "\n还差: " + "[FFE600]" + nNeed + "人" + "[-]";
        }
        else
        {
            strInfo += "[008000]已激活: [河神庇护]" + "[-]";
        }
        m_HsPanel.transform.Find("ShipCarryPanel_tip_Label_text").GetComponent<UILabel>().text = strInfo;

        //祭拜按钮
        GameObject btnSS = m_HsPanel.transform.Find("ShipCarryPanel_tip_btn").gameObject;
        // Mirrors m_bIsSacrifice, which only UpdateData sets, so a server reply must have been
        // handled first.
        if (false == m_bIsSacrifice)
        {
            btnSS.GetComponent<BoxCollider>().enabled = true;
            Transform transChild = btnSS.transform.Find("Background");
            transChild.GetComponent<UISprite>().spriteName = "btn_01";
        }
        else
        {
            btnSS.GetComponent<BoxCollider>().enabled = false;
            Transform transChild = btnSS.transform.Find("Background");
            transChild.GetComponent<UISprite>().spriteName = "btn_02";
        }
    }

    //关闭 骰子判断
    private void CloseShipCarryRateHandler()
    {
        // Stopped before the destroy so the pending UpdateTzView does not run for a panel that is
        // being closed.
        StopCoroutine("WaitForShiZi");
        m_bIsOpenTz = false;
        GameObject.Destroy(m_TzPanel);
    }

    //界面关闭
    public void ShipCarry_CloseHandler()
    {
        // Restores the music listed in the database entry for the player's current scene.
        int nCurScene = m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
        BaseSceneTemplate baseScene = MainScript.GetDataBase.scene[nCurScene];
        MainScript.GetAnchor.GetComponent<MusicManager>().Play(baseScene.m_strMusic, true);
        GameObject.Destroy(m_View);

        // Clearing m_View stops Update's timer, and the next InitView loads the prefab fresh.
        m_View = null;
        m_ship = null;
        // Unloads assets left unreferenced by the destroyed panel, then forces a collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //打开骰子
    private void OpenShipCarryRateHandler()
    {
        if (null == m_TzPanel)
        {
            // Loaded under m_View, so the dice panel is destroyed along with the main panel.
            m_TzPanel = LoadResources.GetResourceObject("Windows/ShipCarryPanel/ShipCarryPanel_tip2", m_View.transform);
        }
        // A z of -20 puts the sub-panel in front of the main panel.
        m_TzPanel.transform.localPosition = new Vector3(0, 0, -20);

        // A new die is created on every open and parented to the panel, so destroying the panel
        // destroys the die too.
        m_objShiZi = Instantiate(Resources.Load("Effects/effect_40048_1", typeof(GameObject))) as GameObject;
        m_objShiZi.transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer("UI");
        m_objShiZi.transform.parent = m_TzPanel.transform;
        m_objShiZi.transform.localScale = new Vector3(1, 1, 1);
        m_objShiZi.transform.localPosition = new Vector3(180, 110, -90);
        // The effect's own curve animation is switched off, so only the rotations set here and by
        // iTween move the die.
        m_objShiZi.GetComponentInChildren<NcCurveAnimation>().enabled = false;
        // Reads the shipInfo stored by UpdateData, so a server reply must have arrived before this
        // panel is opened.
        if (0 == shipInfo.rewMultiple)
        {
            nRateCurrent = 1;
        }
        else
        {
            nRateCurrent = shipInfo.rewMultiple;
        }
        m_objShiZi.transform.localRotation = Quaternion.Euler(varrRate[nRateCurrent - 1].x, varrRate[nRateCurrent - 1].y, varrRate[nRateCurrent - 1].z);


        m_bIsOpenTz = true;
        UpdateTzView();
    }

    //刷新亭长界面
    private void UpdateTzView()
    {
        // Reached from WaitForShiZi, which can fire after the panel is gone; that case is only
        // logged.
        if (null == m_TzPanel)
        {
            Debug.LogError("界面不在");
            return;
        }
        shipInfo = m_GameSocket.m_shipMessage.shipInfo;

        Transform transOpenStart = m_TzPanel.transform.Find("ShipCarryPanel_tip2_btn");
        // Unlocks the reroll button after a spin. The multiplier block below may lock it again.
        transOpenStart.GetComponent<BoxCollider>().enabled = true;



        string strInfo = "全服漕运: 获得额外经验奖励\n激活后：持续当天24:00\n";
        bool bIsAction = false;							//是否激活
        // Here five or more holders count as active.
        if (5 <= shipInfo.tingzhangNum)
        {
            bIsAction = true;
        }
        if (true == bIsAction)
        {
            strInfo += "\n\n[32b432]已激活: [亭长庇护][-]";
        }
        else
        {
            // Example: tingzhangNum 3 shows two holders missing and two chests.
            strInfo += "[ff3232]未激活: [亭长庇护] " + "\n还差亭长: " + (5 - shipInfo.tingzhangNum) + "人[ffffff]" + "\n骰子倍数到[ffe600]6[ffffff], 即可成为亭长\n                 [fb95ff]【亭长宝箱】*" + (5 - shipInfo.tingzhangNum);
        }
        m_TzPanel.transform.Find("ShipCarryPanel_tip_Label_text").GetComponent<UILabel>().text = strInfo;
        m_TzPanel.transform.Find("ShipCarryPanel_tip_label_exp").GetComponent<UILabel>().text = shipInfo.rewExp.ToString();
        m_TzPanel.transform.Find("ShipCarryPanel_tip_label_silver").GetComponent<UILabel>().text = shipInfo.rewSilver.ToString();
       
        
      
        //倍数
        GameObject GobSSBtn = m_TzPanel.transform.Find("ShipCarryPanel_tip2_btn").gameObject;
        // Follows the flags that UpdateData set, so the dice panel agrees with the main panel's
        // multiplier button.
        if (false == m_bIsRateSix && false == m_bIsStart)
        {
            GobSSBtn.GetComponent<BoxCollider>().enabled = true;
            Transform transChild = GobSSBtn.transform.Find("Background");
            transChild.GetComponent<UISprite>().spriteName = "btn_01";
        }
        else
        {
            GobSSBtn.GetComponent<BoxCollider>().enabled = false;
            Transform transChild = GobSSBtn.transform.Find("Background");
            transChild.GetComponent<UISprite>().spriteName = "btn_02";
        }

        //开始按钮
        GameObject btnStart = m_TzPanel.transform.Find("ShipCarryPanel_tip2_btn02").gameObject;
        if (!m_bIsStart)
        {
            Transform transStartLabelChild = btnStart.transform.Find("Label");
            transStartLabelChild.GetComponent<UILabel>().text = "开始漕运";
        }
        else
        {
            Transform transStartLabelChild = btnStart.transform.Find("Label");
            transStartLabelChild.GetComponent<UILabel>().text = "马上完成";
        }



    }

    //亭长，刷新倍数
    private void ShipCarryResfishHandler()
    {
        // A reroll needs at least 10 gold. The button stays locked until the reply reaches
        // UpdateData, whose spin and WaitForShiZi lead back to UpdateTzView.
        if (10 <= m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD])
        {
            MainScript.GetAnchor.GetComponent<ShipGameHandle>().SendShipRaeshTime();
            Transform transOpenStart = m_TzPanel.transform.Find("ShipCarryPanel_tip2_btn");
            transOpenStart.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
        }
    }

    //河神庇护 界面
    private void OpenShipCarrySecrificeHandler()
    {
        if (null == m_HsPanel)
        {
            // Loaded under m_View, like the dice panel, and placed at the same depth.
            m_HsPanel = LoadResources.GetResourceObject("Windows/ShipCarryPanel/ShipCarryPanel_tip", m_View.transform);
        }

        m_HsPanel.transform.localPosition = new Vector3(0, 0, -20);
        // With this set, every later UpdateData also refreshes the sacrifice panel.
        m_bIsOpenHs = true;

        UpdateHsView();
    }

    //河神庇护 界面
    private void CloseShipCarrySecrificeHandler()
    {
        m_bIsOpenHs = false;
        // Unlike the dice panel, the reference is also set to null here, so the next open reloads
        // the prefab.
        GameObject.Destroy(m_HsPanel);
        m_HsPanel = null;
    }

    //开始漕运
    private void ShipCarryStartHandler()
    {
        // Starting a run also closes the dice panel, since UpdateTzView locks rerolls once a run
        // has started.
        if (false == m_bIsStart)
        {
            MainScript.GetAnchor.GetComponent<ShipGameHandle>().SendShipRun();
            if (true == m_bIsOpenTz)
            {
                CloseShipCarryRateHandler();
            }
        }
        else
        {
            // Cost is one per started minute left plus one. Example: m_floatTime 130 leaves 470
            // seconds; 470 / 60 truncates to 7, so the price is 8.
            int nNeedTime = (int)((600 - m_floatTime) / 60) + 1;
            

            // Passes the name of ShipCarryFinshing as a string, together with the confirm and
            // cancel captions.
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否花费" + nNeedTime + "钻石，\n马上完成漕运?","ShipCarryFinshing", "确认", "取消");
        }
    }

    //使用钻石 快速完成漕运
    public void ShipCarryFinshing()
    {
        Debug.Log("快速完成漕运任务");
        // Recomputed from the current m_floatTime, which has grown while the prompt was open, so
        // it can be lower than the quoted price. The gold check is only made here; the finish
        // request carries no amount.
        int nNeedTime = (int)((600 - m_floatTime) / 60) + 1;
        if (m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] >= nNeedTime)
        {
            ShipFinishRun();
        }
        else
        {
            MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
        }

    }

    //显示确认窗口
    public void ShowChooseTipWindow(string strInfo)
    {
        if (null == m_ChooseTipWindow)
        {
            // Loaded once under the anchor and then reused; ShipChooseTipWindow_No hides it rather
            // than destroying it.
            m_ChooseTipWindow = LoadResources.GetResourceObject("Windows/Daily/ShipTipPanel", MainScript.GetAnchor.transform);
        }

        // A z of -50 puts it in front of both sub-panels, which sit at -20.
        m_ChooseTipWindow.transform.localPosition = new Vector3(0, 0, -50);
        m_ChooseTipWindow.transform.Find("ChooseTipPanel_Label").GetComponent<UILabel>().text = strInfo;
        
    }
    //关闭确认窗口
    private void ShipChooseTipWindow_No()
    {
        if (null != m_ChooseTipWindow)
        {
            // Hidden by moving it far off to x 20000 so the next ShowChooseTipWindow can reuse it.
            m_ChooseTipWindow.transform.localPosition = new Vector3(20000, 0, 0);
        }
    }

    //祭拜 按钮
    public void ShipCarrySecrificeHandler()
    {
        Debug.Log("祭拜河神");
        // Uses the shipInfo from the last UpdateData. A sacrifice needs at least 2 gold; otherwise
        // the payment view opens.
        if (shipInfo.ifBaiJi == 0)
        {
            if (2 <= m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD])
            {
                MainScript.GetAnchor.GetComponent<ShipGameHandle>().SendHeShen();
            }
            else
            {
                MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
            }
        }
        else
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("您已经祭拜过河神 ! ", null, null);
        }
    }

    //完成漕运
    public void ShipFinishRun()
    {
        // The prompt is hidden before the finish request is sent.
        ShipChooseTipWindow_No();
        MainScript.GetAnchor.GetComponent<ShipGameHandle>().SendShipFinishRun();

    }

    //接受数据响应
    public void ReceiveData(ReceiveState state)
    {
        // ShipFinish is the only reply that checks for a live view and an active object, because
        // UpdateData reads m_View. Other listed replies expect the panel to be open, and unlisted
        // states are ignored.
        switch (state)
        {

            case ReceiveState.ShipInfo:
            case ReceiveState.ShipHeShen:
            case ReceiveState.ShipRun:
            case ReceiveState.ShipFastRun:
            case ReceiveState.ShipReashTime:
                UpdateData();
                break;
            case ReceiveState.ShipFinish:
                if (m_View != null && this.gameObject.activeSelf)
                {
                    UpdateData();
                }
                break;
        }
    }
}
