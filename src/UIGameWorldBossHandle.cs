/*
 * Runs the world boss screen. WorldBossUI builds the current-boss and buff panels once, caches the
 * labels and sprites that later refreshes write into, starts the countdown and starts a search of
 * the scene for the boss NPC. Server updates arrive through ReceiveData, which sends them to the
 * current-data refresh, the settlement view, the ready countdown or the buff display. Update
 * counts nResidue down once a second while timeFlag is set, and IsShowBoss shows or hides the boss
 * NPC and door collider according to isShowBoss. Panels are hidden by moving them off-screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIGameWorldBossHandle:MonoBehaviour
{
    private GameSocket m_GameSocket = null;
    private Camera m_SceneCamera = null;

    public Transform mainPanel = null;
    private GameObject m_WorldBossCurrent = null;
    private GameObject m_WorldBossAdds = null;
    private GameObject m_WorldBossAdd = null;
    private GameObject m_WorldBossResult = null;
    private GameObject m_TopLeft = null;
    private GameObject m_MiddleRight = null;

    private GameObject WorldBossRank = null;
    private GameObject WorldBossCurrentUpRight = null;
    private Transform WorldBossCurrentPlayinfo = null;

    public int nWorldBossBuyCount = 0;
    private UIFilledSprite nWBossCurrentReward = null;
    private UILabel nWBossCurrentSliver = null;
    private UILabel nWBossCurrentHurt = null;
    private UIFilledSprite nWBossCurrentBlood = null;
    private UILabel nWBossCurrentTime = null;
    private UILabel nWBossCurrentRankMyName = null;
    private UILabel nWBossCurrentRankMyPosition = null;
    private UILabel nWBossCurrentRankMyValue = null;
    private UILabel nWroldBossCurrentBossName = null;
    private UISprite BOSSHead = null;
    private UILabel BOSSLV = null;
    private UILabel BossHpLabel = null;

    private BoxCollider WBNatrueUpButton = null;
    private UISprite WBNatrueUpButtonBac = null;
    /// <summary>
    /// Records which of the two x positions WorldBoss_TaskHandler last gave the ranking panel; it
    /// is true after a move to -987.6.
    /// </summary>
    private bool nIsTask = true;
    private UILabel WBTimeLabel = null;
    private UILabel WBAddLabel = null;
    /// <summary>
    /// Seconds left on the countdown. The server's nLeftTime sets it, and Update decrements it.
    /// </summary>
    private int nResidue = 0;
    /// <summary>
    /// Zero until the first WorldBossCurrentData after WorldBossUI, which does its one-time setup
    /// and then sets it to 1.
    /// </summary>
    private int nMaster = 0;
    private float m_nTimeCount = 0f;
    public bool timeFlag=false;



    private int nOne = 0;
    private int nTwo = 0;
    private int nThree = 0;
    private int ntemp = 0;

    /// <summary>
    /// The state IsShowBoss applies to the boss NPC and door collider once it has found them.
    /// </summary>
    bool isShowBoss = false;
    GameObject _goBoss = null;
    BoxCollider _box = null;


    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;       
    }

    void Update()
    {
        if (timeFlag)
        {
            // Frame times are summed here so the body below runs about once a second. The reset to
            // zero drops whatever went past one second.
            m_nTimeCount += Time.deltaTime;
            if (m_nTimeCount <= 1)
            {
                return;
            }
            m_nTimeCount = 0;
            // Minutes and seconds with the hours dropped: 125 gives 02:05, and so does 3725. The
            // value is shown before it is decremented, so 1 shows 00:01 and the next tick shows
            // 00:00.
            string strs = string.Format("{0:00}:{1:00}", (nResidue % 3600 / 60), ((nResidue % 3600) % 60));
            WBTimeLabel.text = strs;
            nResidue--;
            // timeFlag stays set after zero, so this branch runs every second from then on and
            // keeps the label at 00:00.
            if (nResidue <= 0)
            {
                if (ntemp != 2)
                {
                    ntemp = 1;
                }
                WBTimeLabel.text = "00:00";

                // When the countdown ends, the boss NPC and the door collider are turned off. Both
                // are found by IsShowBoss, which hides them once found if they are not found yet.
                isShowBoss = false;
                if (_goBoss != null) _goBoss.SetActive(false);
                if (_box != null) _box.enabled = false;
       
            }
        }


    }

    public void WorldBoss_Close_Event()
    {
        // Does nothing while no panel exists. The countdown stops before the panels are destroyed,
        // so Update no longer writes to their label. Clearing both fields makes WorldBossUI load
        // new panels next time.
        if (m_WorldBossCurrent == null)
        {
            return;
        }

        timeFlag = false;
        Destroy(m_WorldBossCurrent);
        m_WorldBossCurrent = null;

        Destroy(m_WorldBossAdds);
        m_WorldBossAdds = null;
        Resources.UnloadUnusedAssets();
        GC.Collect();


    }

    public void WorldBoss_Exit()
    {
    }

    public void WorldBossRank_Close_Event()
    {
        // Moves the result panel 1000 units up to hide it. WorldBossRankData brings it back at z
        // -5.
        m_WorldBossResult.transform.localPosition = new Vector3(0, 1000, 0f);
    }

    /// <summary>
    /// 刷新结算界面的数据
    /// </summary>
    public void WorldBossRankData()
    {
        // The open UI is closed even when the result panel is missing and the method returns
        // early. The third and fourth reward rows appear only when their amounts are positive.
        // Rank 0 gets a fixed title; any other rank is appended after the [ffe600] colour tag.
        MainScript.CloseUI();
        if (m_WorldBossResult == null)
        {
            Debug.LogError("界面已经关闭");
            return;
        }

        UILabel worldResultExp = m_WorldBossResult.transform.Find("WorldResult_exp/WorldResult_expValue").GetComponent<UILabel>();
        UILabel worldResultSliverOne = m_WorldBossResult.transform.Find("WorldResult_silOne/WorldResult_silValue1").GetComponent<UILabel>();
        UISprite worldResultItemIconThree = m_WorldBossResult.transform.Find("WorldResult_silThree/WorldResult_silIcn3").GetComponent<UISprite>();
        UILabel worldResultItemNameThree = m_WorldBossResult.transform.Find("WorldResult_silThree/WorldResult_silName3").GetComponent<UILabel>();
        UILabel worldResultItemNumThree = m_WorldBossResult.transform.Find("WorldResult_silThree/WorldResult_silValue3").GetComponent<UILabel>();
        UISprite worldResultItemIconFour = m_WorldBossResult.transform.Find("WorldResult_silFour/WorldResult_silIcn4").GetComponent<UISprite>();
        UILabel worldResultItemNameFour = m_WorldBossResult.transform.Find("WorldResult_silFour/WorldResult_silName4").GetComponent<UILabel>();
        UILabel worldResultItemNumFour = m_WorldBossResult.transform.Find("WorldResult_silFour/WorldResult_silValue4").GetComponent<UILabel>();

        UILabel headLabel = m_WorldBossResult.transform.Find("title").GetComponent<UILabel>();
        WorldBossSettle settle =  m_GameSocket.m_WorldBossMessage.worldBossSettle;

        worldResultExp.text = settle.exp.ToString();
        worldResultSliverOne.text = settle.nSliver.ToString();
        if (settle.targetRew <= 0)
        {
            worldResultItemIconThree.enabled = false;
            worldResultItemNameThree.enabled = false;
            worldResultItemNumThree.enabled = false;
        }
        else
        {
            worldResultItemIconThree.enabled = true;
            worldResultItemNameThree.enabled = true;
            worldResultItemNumThree.enabled = true;
            worldResultItemNumThree.text = settle.targetRew.ToString();
        }

        if (settle.lastHitRew <= 0)
        {
            worldResultItemIconFour.enabled = false;
            worldResultItemNameFour.enabled = false;
            worldResultItemNumFour.enabled = false;
        }
        else
        {
            worldResultItemIconFour.enabled = true;
            worldResultItemNameFour.enabled =true;
            worldResultItemNumFour.enabled = true;
            worldResultItemNumFour.text = settle.lastHitRew.ToString();
        }

        m_WorldBossResult.transform.localPosition = new Vector3(0, 0, -5f);
        if (settle.settleRank == 0)
        {
            headLabel.text = "本次活动未进前5";
        }
        else
        {
            headLabel.text = "本次活动排名第[ffe600]" + settle.settleRank;
        }
    }
    public void ExitWorldBoss()
    {
        MainScript.GetAnchor.GetComponent<GameSceneHandle>().SendSwitchScene(1001);
    }
    /// <summary>
    /// 派生出来的UI界面
    /// </summary>
    public void WorldBossUI()
    {
        Debug.Log("WorldBossUI");
        // The anchors come from the main window, so the main interface must have built
        // m_MainWindow before this runs.
        mainPanel = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform;
        m_TopLeft = mainPanel.Find("M_TopLeft").gameObject;
        m_MiddleRight = mainPanel.Find("WorldBossTopRight").gameObject;
        StaticTool.SetMainUI(3);
        // Resetting nMaster makes the next WorldBossCurrentData redo its one-time stage label and
        // boss reveal.
        nMaster = 0;
        //左侧面板当前世界BOSS和内部界面：排名、结算、购买BUFF
        if (m_WorldBossCurrent == null)
        {
            // Each panel loads only when its field is null, so calling WorldBossUI again keeps the
            // existing panels.
            m_WorldBossCurrent = LoadResources.GetResourceObject("Windows/WorldBossCurrent", MainScript.GetAnchor.transform);
            m_WorldBossCurrent.transform.parent = m_MiddleRight.transform;
            m_WorldBossCurrent.transform.localPosition = new Vector3(0, 0, -1f);
        }
        //右上角界面：玩家增益BUFF
        if (m_WorldBossAdds == null)
        {
            m_WorldBossAdds = LoadResources.GetResourceObject("Windows/WorldBossAdds", MainScript.GetAnchor.transform);
            m_WorldBossAdds.transform.parent = m_TopLeft.transform;
            m_WorldBossAdds.transform.localPosition = new Vector3(500, -380, -1f);
        }
        //右上角界面：增益详情
        m_WorldBossAdd = m_WorldBossAdds.transform.Find("WorldBossAdd").gameObject;
        //世界BOSS结束后结算界面。
        m_WorldBossResult = m_WorldBossCurrent.transform.Find("WorldBossResult").gameObject;

        //当前界面-右下角界面：排名
       
        WorldBossRank = m_WorldBossAdds.transform.Find("WorldBossCurrent_Rank").gameObject;
        //当前界面-右上角界面：时间、血量
        WorldBossCurrentUpRight = m_WorldBossCurrent.transform.Find("WorldBossCurrent_UpRight").gameObject;


        // The ranking and reward widgets are found under the buff panel. Time, blood and boss
        // details come from the current panel's upper-right group. nWBossCurrentTime and
        // WBTimeLabel end up pointing at the same label.
        nWorldBossBuyCount = 0;
        nWBossCurrentReward = WorldBossRank.transform.Find("WorldBossCurrent_DownRight/WorldBossCurrent_Reward").GetComponent<UIFilledSprite>();
        nWBossCurrentSliver = WorldBossRank.transform.Find("WorldBossCurrent_DownRight/WorldBossCurrent_Sliver").GetComponent<UILabel>();
        nWBossCurrentHurt = WorldBossRank.transform.Find("WorldBossCurrent_DownRight/WorldBossCurrent_HurtLabel").GetComponent<UILabel>();
        nWBossCurrentTime = WorldBossCurrentUpRight.transform.Find("WorldBossCurrent_TimeLabel").GetComponent<UILabel>();
        Transform tInfo = WorldBossRank.transform.Find("WorldBossCurrent_RankMy");
        nWBossCurrentRankMyName = tInfo.Find("MyName").GetComponent<UILabel>();
        nWBossCurrentRankMyPosition = tInfo.Find("MyPosition").GetComponent<UILabel>();
        nWBossCurrentRankMyValue = tInfo.Find("MyValue").GetComponent<UILabel>();


        WBNatrueUpButton = m_WorldBossAdds.transform.Find("WBNatrueUpButton").GetComponent<BoxCollider>();
        WBNatrueUpButtonBac = m_WorldBossAdds.transform.Find("WBNatrueUpButton/WBNatrueUpButtonBackground").GetComponent<UISprite>();
        WorldBossCurrentPlayinfo = WorldBossRank.transform.Find("WorldBossCurrentPlayinfo");
        WBTimeLabel = WorldBossCurrentUpRight.transform.Find("WorldBossCurrent_TimeLabel").GetComponent<UILabel>();
        WBAddLabel = m_WorldBossAdd.transform.Find("WorldBossAdd_Label").GetComponent<UILabel>();
        nWroldBossCurrentBossName = WorldBossCurrentUpRight.transform.Find("BOSSName").GetComponent<UILabel>();
        BOSSHead = WorldBossCurrentUpRight.transform.Find("BOSSHead").GetComponent<UISprite>();
        BossHpLabel = WorldBossCurrentUpRight.transform.Find("WorldBossHpLabel").GetComponent<UILabel>();
        
        BOSSLV = WorldBossCurrentUpRight.transform.Find("WorldBossCurrent_LvLabel").GetComponent<UILabel>();

        // Starting IsShowBoss by name lets WorldBossCurrentData stop it with the string overload
        // of StopCoroutine. In Unity that overload only stops coroutines started by name. With
        // isShowBoss false, this run hides the boss and door once they appear.
        timeFlag = true;
        isShowBoss = false;
        StartCoroutine("IsShowBoss");

    }
    /// <summary>
    /// 刷新BOSS头像和名字
    /// </summary>
    public void UpdateWorldBossHead()
    {
        StartCoroutine(UpdateWorldBossAddWait());
    }
   
    private IEnumerator UpdateWorldBossAddWait()
    {
        // Waits half a second for the panel to be built. Unlike WorldBossReadyTime, it does not
        // retry if the panel is still missing. Only the two boss ids below update the name, head
        // sprite and level text.
        yield return new WaitForSeconds(0.5f);
        if (WorldBossCurrentUpRight == null)
        {
            Debug.LogError("世界BOSS界面还没加载完成");
            yield break;
        }
        WordBossType wordBossInfo = m_GameSocket.m_WorldBossMessage.wordBossInfo;
        Debug.LogWarning("wordBossInfo.BossId+" + wordBossInfo.BossId);
        if (wordBossInfo.BossId == 1054001)
        {
            Debug.LogWarning("世界BOSS1");
            BaseMonsterTemplate info = MainScript.GetDataBase.monster[wordBossInfo.BossId];
            nWroldBossCurrentBossName.text = info.m_strName;
            BOSSHead.spriteName = info.m_strHead;
            BOSSLV.text = "60";
        }
        else if (wordBossInfo.BossId == 1054002)
        {
            Debug.LogWarning("世界BOSS2");
            BaseMonsterTemplate info = MainScript.GetDataBase.monster[wordBossInfo.BossId];
            nWroldBossCurrentBossName.text = info.m_strName;
            BOSSHead.spriteName = info.m_strHead;
            BOSSLV.text = "60";
        }
    }
    /// <summary>
    /// 刷新当前界面的数据
    /// </summary>
    public void WorldBossCurrentData()
    {
        // Updates that arrive before WorldBossUI, or after the countdown stops or the panel
        // closes, are dropped.
        if (!timeFlag)
            return;
        if (m_WorldBossCurrent == null)
        {
            return;
        }
        WordBossType wordBossInfo = m_GameSocket.m_WorldBossMessage.wordBossInfo;

        // Each update replaces the local countdown with the server's remaining time, which
        // corrects any drift from Update.
        nResidue = wordBossInfo.nLeftTime;

        Debug.LogError(wordBossInfo.nBossBlood+"@@@@@@@@@@@@@"+wordBossInfo.nBossBloodMax);
        //BOSS血条和血条显示文本
        float hpbar = (float)wordBossInfo.nBossBlood / (float)wordBossInfo.nBossBloodMax;
        // Boss blood as a percentage with two decimals, for example 3000 of 12000 gives 25.00%.
        BossHpLabel.text = (hpbar *100f).ToString("0.00")+"%";

        //伤害百分比
        //玩家自己的数据
        nWBossCurrentRankMyName.text = "[-]" + m_GameSocket.m_roleMessage.m_roleInfoNode.sRoleName + "[-]";
        // The player's share is measured against max blood. A positive share below 0.0001 is shown
        // as 0.01%, and zero or negative damage shows 0.00%. A zero max leaves the label
        // unchanged.
        if (wordBossInfo.nBossBloodMax != 0)
        {
            float myhpbar = (float)wordBossInfo.nDamage / (float)wordBossInfo.nBossBloodMax;
            if (wordBossInfo.nDamage > 0)
            {
                if (myhpbar > 0.0001)
                {
                    nWBossCurrentRankMyValue.text = "[-]" + (myhpbar*100f).ToString("0.00") + "%[-]";
                }
                else
                {
                    nWBossCurrentRankMyValue.text = "[-]0.01%[-]";
                }

            }
            else
            {
                nWBossCurrentRankMyValue.text = "[-]0.00%[-]";
            }

        }
        Debug.Log("nDa:" + wordBossInfo.nDamage);
        Debug.Log("nBos:" + wordBossInfo.nBossBloodMax);
        string nameInfo = string.Empty;
        string hpInfo = string.Empty;
       
        // Builds one line per rank entry, numbered from 1, with every share floored at 0.01% even
        // when damage is zero. The two strings grow in step, so names and percentages line up.
        for (int i = 0; i < wordBossInfo.nWorldBossRankNode.Length; i++)
        {
            nameInfo =nameInfo + (i + 1) + "  " + wordBossInfo.nWorldBossRankNode[i].playerName + "\n";
            float hpBar = (float)wordBossInfo.nWorldBossRankNode[i].nDamage / (float)wordBossInfo.nBossBloodMax;
            if (hpBar < 0.0001)
            {
                hpBar = 0.0001f;
            }
            hpInfo = hpInfo + (hpBar * 100f).ToString("0.00") + "%\n";
            
        }

        WorldBossCurrentPlayinfo.Find("pelyerInfo").GetComponent<UILabel>().text = nameInfo;
        WorldBossCurrentPlayinfo.Find("percent").GetComponent<UILabel>().text = hpInfo;
     
        nWBossCurrentSliver.text = "[-]金币：" + wordBossInfo.nSliver + "[-]";
        // Each bar covers a quarter of max blood. Bar i is full when blood is above
        // 0.25·(i+1)·max; otherwise it shows the part above 0.25·i·max. With max 1000 and blood
        // 600, bars 0 and 1 are full and bar 2 gets (600-500)/250 = 0.4.
        for (int i = 0; i < 4; i++)
        {
            nWBossCurrentBlood = WorldBossCurrentUpRight.transform.Find("WorldBossCurrent_BloodValue" + i).GetComponent<UIFilledSprite>();
            if (wordBossInfo.nBossBlood > (0.25f * (i + 1) * wordBossInfo.nBossBloodMax))
            {
                nWBossCurrentBlood.fillAmount = 1;
            }
            else
            {
                nWBossCurrentBlood.fillAmount = (wordBossInfo.nBossBlood - 0.25f * i * wordBossInfo.nBossBloodMax) / (wordBossInfo.nBossBloodMax * 0.25f);
            }
        }
        Debug.Log("nBossBlood:" +wordBossInfo.nBossBlood);
        //计算奖励界面的进度条
        if (wordBossInfo.nDamage < 50000)
        {
            nWBossCurrentSliver.text = "[-]金币：" + 30000 + "[-]";
            nWBossCurrentReward.fillAmount = (float)wordBossInfo.nDamage / 50000;
            nWBossCurrentHurt.text = "[-]" + wordBossInfo.nDamage + "/50000[-]";
        }
        if (wordBossInfo.nDamage < 100000 && wordBossInfo.nDamage >= 50000)
        {
            nWBossCurrentSliver.text = "[-]金币：" + 60000 + "[-]";
            nWBossCurrentReward.fillAmount = (float)wordBossInfo.nDamage / 100000;
            nWBossCurrentHurt.text = "[-]" + wordBossInfo.nDamage + "/100000[-]";
        }
        if (wordBossInfo.nDamage < 150000 && wordBossInfo.nDamage >= 100000)
        {
            nWBossCurrentSliver.text = "[-]金币：" + 120000 + "[-]";
            nWBossCurrentReward.fillAmount = (float)wordBossInfo.nDamage / 150000;
            nWBossCurrentHurt.text = "[-]" + wordBossInfo.nDamage + "/150000[-]";
        }
        if (wordBossInfo.nDamage >= 150000)
        {
            nWBossCurrentSliver.text = "[-]金币：" + 120000 + "[-]";
            nWBossCurrentReward.fillAmount = 1;
            nWBossCurrentHurt.text = "[-]" + 150000 + "/150000[-]";
        }
        // Both panels return on screen with every update, which undoes any earlier off-screen
        // hide.
        m_WorldBossCurrent.transform.localPosition = new Vector3(0, 0, -1f);
        m_WorldBossAdds.transform.localPosition = new Vector3(500, -380, -1f);
        if (wordBossInfo.BossId == 1054001)
        {
            BaseMonsterTemplate info = MainScript.GetDataBase.monster[wordBossInfo.BossId];
            nWroldBossCurrentBossName.text = info.m_strName;
            BOSSHead.spriteName = info.m_strHead;
            BOSSLV.text = "60";
        }
        else if (wordBossInfo.BossId == 1054002)
        {
            BaseMonsterTemplate info = MainScript.GetDataBase.monster[wordBossInfo.BossId];
            nWroldBossCurrentBossName.text = info.m_strName;
            BOSSHead.spriteName = info.m_strHead;
            BOSSLV.text = "60";
        }
        // Runs once per WorldBossUI. It replaces the ready-phase stage text and marks the boss as
        // shown. IsShowBoss is restarted because an earlier run may already have finished after
        // applying false.
        if (nMaster == 0)
        {
            nMaster = 1;
            Debug.Log("goodHour");
            WorldBossCurrentUpRight.transform.Find("worldBossStage").GetComponent<UILabel>().text = "剩余时间:";
            if (!isShowBoss)
            {
                isShowBoss = true;
                StopCoroutine("IsShowBoss");
                StartCoroutine("IsShowBoss");
            }
            
        }

        
    }

    /// <summary>
    /// 刷新BUFF增益购买个数
    /// </summary>

    public void WorldBossAddChange()
    {
        // At 20 or more purchases the button is disabled, its background switches to the _g sprite
        // and the detail panel is hidden. Below that the label shows the count times 5, so 3
        // purchases read +15%.
        if (nWorldBossBuyCount >= 20)
        {
            WBNatrueUpButton.enabled = false;
            WBNatrueUpButtonBac.spriteName = "bubg_01_g";
            m_WorldBossAdd.transform.localPosition = new Vector3(0, 1000, 0);
        }
        else
        {
            WBNatrueUpButton.enabled = true;
            WBNatrueUpButtonBac.spriteName = "bubg_01";
            WBAddLabel.text = "全属性+" + (nWorldBossBuyCount * 5) + "%";
        }
    }

    public void WorldBossNatureUp(int index)
    {
        m_WorldBossAdd.transform.localPosition = new Vector3(0, 55, -10);
        updateBossBuffInfo();
    }

    public void updateBossBuffInfo()
    {
        // A level above 0 shows that template's note; otherwise the label shows 0%. At level 10 or
        // more the offer is cleared and BuffUp is disabled. Below 10, the template for buffId + 1
        // supplies the next price and note, so the table must hold levels up to 10.
        int buffId = m_GameSocket.m_WorldBossMessage.wordBossInfo.buffBuy;
        Debug.LogWarning("buffBuy" + buffId);
        if (buffId > 0)
        {
            BaseBossBuffTemplate buff = MainScript.GetDataBase.bossBuff[buffId];
            WBAddLabel.text = "全属性+" + buff.m_nNote + "%";
        }
        else
        {
            WBAddLabel.text = "全属性+0%";
        }
        UILabel infoTxt =m_WorldBossAdd.transform.FindChild("BuffBuyInfo").GetComponent<UILabel>();
        if (buffId >= 10)
        {
            infoTxt.text = "";
            m_WorldBossAdd.transform.FindChild("BuffUp").GetComponentInChildren<UISprite>().spriteName = "btn_02";
            m_WorldBossAdd.transform.FindChild("BuffUp").GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            BaseBossBuffTemplate nextBuff = MainScript.GetDataBase.bossBuff[buffId+1];
            infoTxt.text = "花费" + nextBuff.m_nPrice + "钻石全属性+" + nextBuff.m_nNote + "%,是否购买？";
        }
    }
    public void WorldBossNatureUpYes()
    {
        // This only sends the purchase. The shown level changes when a WORLDBOSSBUFF state reaches
        // ReceiveData.
        MainScript.GetAnchor.GetComponent<WorldBossHandle>().SendWorldBossBonuses();
    }

    private IEnumerator BuffUpButtonHandle()
    {
        // Blocks repeated clicks by disabling the BuffUp collider for one second.
        BoxCollider buttonCollider = m_WorldBossAdd.transform.FindChild("BuffUp").GetComponent<BoxCollider>();
        buttonCollider.enabled = false;
        yield return new WaitForSeconds(1f);
        //打开按钮监听
        buttonCollider.enabled = true;
    }
    public void WorldBossNatureUpNo()
    {
        m_WorldBossAdd.transform.localPosition = new Vector3(0, 1000, -1);
    }
    //世界界面内部界面切换  
    private void WorldBoss_TaskHandler()
    {
        // Swaps the ranking panel between x -987.6 and x -1192.
        if (!nIsTask)
        {
            WorldBossRank.transform.localPosition = new Vector3(-987.6f, -14f, 0f);
            nIsTask = true;
        }
        else
        {
            WorldBossRank.transform.localPosition = new Vector3(-1192f, -14f, 0f);
            nIsTask = false;
        }

    }

    public void WorldBosssReadyWait()
    {
        StartCoroutine(WorldBossReadyTime());
    }

    private IEnumerator WorldBossReadyTime()
    {
        // Retries every half second until the upper-right panel exists. The countdown is started
        // after that check, so Update only uses WBTimeLabel once the panel is built.
        yield return new WaitForSeconds(0.5f);
        // The remaining time is read before the null check, so each retry picks up the latest
        // value.
        nResidue = m_GameSocket.m_WorldBossMessage.wordBossInfo.nLeftTime;
        if (WorldBossCurrentUpRight == null)
        {
            StartCoroutine(WorldBossReadyTime());
            yield break;
        }
        timeFlag = true;
        WorldBossCurrentUpRight.transform.Find("worldBossStage").GetComponent<UILabel>().text = "准备阶段:";
     
    }

    public bool IfInWorldBossMap(int sceneId)
    {
        // Only scene id 19 counts as the world boss map.
        if (sceneId == 19)
        {
            return true;
        }
        
        return false;
        
    }

    public void SendBattleWorldBoss(int id)
    {
        GameSocket socket = MainScript.m_GameSocket;
        // Writes a header sized by GetByteLenght(TYPE.INT) with codes 20 and 1, followed by two
        // ints: the id and 0. It uses MainScript's socket directly instead of the cached field.
        socket.m_SendCache.BeginWrite(socket.GetByteLenght(TYPE.INT), 20, 1);
        socket.m_SendCache.WriteInt(id);
        socket.m_SendCache.WriteInt(0);
        socket.m_SendCache.EndWrite();
        socket.Send();
    }

    private IEnumerator IsShowBoss()
    {
        // Each 0.2-second pass looks up both the NPC and the door. The state applied is isShowBoss
        // at the moment the search ends, so a later change needs this coroutine restarted.
        while (_goBoss == null)
        {
            _goBoss = GameObject.Find("Scene/Logic/Npc/NpcPosition01");
            _box = GameObject.Find("effect_30005/Door").GetComponent<BoxCollider>();
            yield return new WaitForSeconds(0.2f);
        }
        _goBoss.SetActive(isShowBoss);
        _box.enabled = isShowBoss;
        yield return null;
    }


    public void ReceiveData(ReceiveState state)
    {
        // The info and player-info states refresh the same view; any state not listed here is
        // ignored.
        switch (state)
        {
            case ReceiveState.WORLDBOSSINFO:
                WorldBossCurrentData();
                break;
            case ReceiveState.WORLDBOSSPLAYERINFO:
                WorldBossCurrentData();
                break;
            case ReceiveState.WORLDBOSSSETTLE:
                WorldBossRankData();
                break;
            case ReceiveState.WORLDBOSSREADY:
                WorldBosssReadyWait();
                break;
            case ReceiveState.WORLDBOSSBUFF:
                updateBossBuffInfo();
                break;
            case ReceiveState.TIPS:
                MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().TipsHandle();
                break;
        }
    }
}
