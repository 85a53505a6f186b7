/*
 * Drives a daily panel on the client: opening it sends a data request to the server, then loads or
 * reuses the panel object, brings it into view and enables its OK button. Server replies are read
 * from GameSocket's m_dailyMessage by ShowHuangjinwuData and ShowUseData, which fill the labels
 * and set the button state. The isFirst flag, set on each open, makes the next SetEffect call skip
 * the effects once. Both display paths can also write gold and coin totals back into the socket's
 * shared money map.
 */
using UnityEngine;
using System;

class UIDailyHuangjinwuHandle : MonoBehaviour
{
    public GameSocket m_GameSocket;
    public GameObject m_HuangjinwuWindow; //黄金屋UI实例
    /// <summary>
    /// Set true at the end of OpenHuangjinwuWindow and cleared by the next SetEffect, so the first
    /// data refresh after opening plays no effect.
    /// </summary>
    private bool isFirst = false;

    //--消息函数--
    void Start()
    {
        // The socket comes from MainScript here, so every send and display method depends on Start
        // having run first.
        m_GameSocket = MainScript.m_GameSocket;
    }

    //黄金屋界面打开函数
    public void OpenHuangjinwuWindow()
    {
        Debug.Log("发送黄金屋请求");
        // The request goes out before the window exists; Huangjinwu_Open_Event must run before
        // ShowHuangjinwu, which dereferences the window without a null check.
        SendHuangjinwuData();
        Huangjinwu_Open_Event();
        ShowHuangjinwu();
        isFirst = true;
    }

    private void Huangjinwu_Close_Event()
    {
        // Destroy is deferred to the end of the frame, so the window is first moved off-screen to
        // hide it at once; clearing the field makes the next open load a fresh instance.
        m_HuangjinwuWindow.transform.localPosition = new Vector3(2000, 0, 0);
        UnityEngine.Object.Destroy(m_HuangjinwuWindow);
        m_HuangjinwuWindow = null;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    private void ShowHuangjinwu()
    {
        if (!m_HuangjinwuWindow.activeSelf)
        {
            m_HuangjinwuWindow.SetActive(true);
        }
        // Moves the panel back from any off-screen position; the z of -1 puts it in front of the
        // anchor plane.
        m_HuangjinwuWindow.transform.localPosition = new Vector3(0, 0, -1);
        HuangjinwuUseBtn(true);
    }

    /// <summary>
    /// The collider controls whether the button takes clicks, and the sprite shows the state:
    /// "btn_03" when enabled, "btn_02" when disabled. If no window is loaded, the call does
    /// nothing.
    /// </summary>
    private void HuangjinwuUseBtn(bool bEnable)
    {
        if (m_HuangjinwuWindow == null)
        {
            return;
        }

        GameObject okBtn = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanel/OKButton").gameObject;
        okBtn.GetComponent<BoxCollider>().enabled = bEnable;
        if (!bEnable)
        {
            okBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_02";
        }
        else
        {
            okBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_03";
        }
    }

    //加载黄金屋窗口
    public void Huangjinwu_Open_Event()
    {
        if (null == m_HuangjinwuWindow)
        {
            // Loads the prefab under the main anchor only when no instance exists; otherwise the
            // existing window is reused and just marked as the current UI.
            m_HuangjinwuWindow = LoadResources.GetResourceObject("Windows/DayPanel/HuangjinwuPanel", MainScript.GetAnchor.transform);
        }
        MainScript.SetCurOpenUI(m_HuangjinwuWindow);
    }

    //请求使用黄金屋
    private void Huangjinwu_Use_Event()
    {
        Debug.Log("发送黄金屋消息");
        Transform okBtn = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanel/OKButton");
        okBtn.GetComponent<BoxCollider>().enabled = false;
         //发送黄金屋协议
        SendHuangjinwuUse();
    }

    /// <summary>
    /// Passing zero for both totals means the labels show the cached money values and the money map
    /// is left unchanged.
    /// </summary>
    private void ShowDataInfo(int nCanUseCount, int nUseCount, int nSilver, int sGold, int nVip)
    {
        ShowDataInfo(nCanUseCount,nUseCount, nSilver, sGold, nVip,0, 0);
    }

    private void ShowDataInfo(int nCanUseCount, int nUseCount, int nSilver, int sGold, int nVip,
                              int allSilver, int allGold)
    {
        GameObject writeaccessNum = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/writeaccessNum").gameObject;
        GameObject writecanNum = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/writecanNum").gameObject;
        GameObject writecantNum = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/writecantNum").gameObject;
        GameObject writeconsumptionNum = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/writeconsumptionNum").gameObject;
        GameObject vipText = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/writeVip").gameObject;
        GameObject nowUseNum = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/writeVipUseNum").gameObject;
        GameObject allGoldText = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/allGold").gameObject;
        GameObject allSilverText = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/allSilver").gameObject;

        if (writeaccessNum == null || writecanNum == null || writecantNum == null || writeconsumptionNum == null
            || vipText == null || nowUseNum == null || allGoldText==null || allSilverText==null) 
        {
            Debug.LogError("find HuangjinwuPanel date is null");
            return;
        }

        // The writecanNum label gets the first argument, which both callers fill with sMaxCount,
        // not the remaining count.
        writecanNum.GetComponent<UILabel>().text = nCanUseCount.ToString();
        writecantNum.GetComponent<UILabel>().text = nUseCount.ToString();
        writeaccessNum.GetComponent<UILabel>().text = nSilver.ToString();
        writeconsumptionNum.GetComponent<UILabel>().text = sGold.ToString();
        // Below VIP 10 the panel shows the next level and its allowance, e.g. nVip 3 shows "VIP4"
        // and CalcUseNum(4) followed by "次"; at 10 or above the VIP row is hidden.
        if (nVip < 10)
        {
            vipText.GetComponent<UILabel>().text = "VIP"+(nVip + 1).ToString();
            nowUseNum.GetComponent<UILabel>().text = CalcUseNum(nVip+1)+"次";
        }
        else
        {
            m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelFixed/world_vip").gameObject.SetActive(false);
            m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/writeVip").gameObject.SetActive(false);
            m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanelChange/writeVipUseNum").gameObject.SetActive(false);
        }
        // Zero means "not supplied": the cached gold is shown. A nonzero value is shown and also
        // stored in moneyMap, so a true total of zero always falls back to the cached value.
        if (allGold == 0)
        {
            int myGold = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
            allGoldText.GetComponent<UILabel>().text = myGold.ToString();
        }
        else
        {
            allGoldText.GetComponent<UILabel>().text = allGold.ToString();
            m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] = allGold;
        }
        if (allSilver==0)
        {
            int myCoin = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];
            allSilverText.GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue(myCoin);
        }
        else
        {
            allSilverText.GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue(allSilver);
            m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN] = allSilver;
        }
    }

    /// <summary>
    /// Returns 0 when the VIP table has no row for the level, e.g. a level beyond the table.
    /// </summary>
    private int CalcUseNum(int vipLevel)
    {
        int num = 0;
        if (MainScript.GetDataBase.vip.ContainsKey(vipLevel))
        {
            num = MainScript.GetDataBase.vip[vipLevel].m_nGoldHouse;
        }
        return num;
    }

    //显示黄金屋逛窗口数据
    public void ShowHuangjinwuData()
    {
        // A reply can arrive after the window is closed; in that case it is ignored.
        if (m_HuangjinwuWindow == null)
        {
            return;
        }
        Debug.Log("ShowHuangjinwuData");
        //播放特效
        SetEffect();

        ShowHuangjinwu();
        HuangjinwuData data = m_GameSocket.m_dailyMessage.m_huangjinwuData;
        // Remaining uses is max minus used, e.g. max 5 and cur 5 gives 0, which disables the OK
        // button below.
        short nCanUseCount = (short)(data.sMaxCount - data.sCurCount);
        short nCanTUseCount = data.sCurCount;      //已经使用的次数
        int nConsumption = data.sGoldConsume;
        int nVip = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
        Debug.Log("我的vip等级:" + nVip);
        ShowDataInfo((int)data.sMaxCount, (int)nCanTUseCount, (int)data.nSilverAcquire, (int)nConsumption,nVip);

        Transform okBtn = m_HuangjinwuWindow.transform.FindChild("HuangjinwuPanel/OKButton");
        // The collider is turned on here, and HuangjinwuUseBtn then sets the final enabled state
        // from the remaining count.
        okBtn.GetComponent<BoxCollider>().enabled = true;

        HuangjinwuUseBtn((nCanUseCount == 0) ? false : true);
    }

    /// <summary>
    /// Result codes from the use reply: 1 means the use limit is reached, 2 means there is not
    /// enough money, and 0 means success. Any other value only re-enables the button.
    /// </summary>
    const int INT_USE_ERROR_NO_MAX_COUNT = 1;
    const int INT_USE_ERROR_NO_MONEY = 2;
    public void ShowUseData()
    {
        int nResult = m_GameSocket.m_dailyMessage.m_huangjinwuUse.sResult;
        // Re-enables the button that Huangjinwu_Use_Event disabled, whatever the result; the
        // success branch may disable it again when no uses remain.
        HuangjinwuUseBtn(true);
        Debug.Log("hunagjinwu Use  nType:" + nResult);
        if (nResult == INT_USE_ERROR_NO_MAX_COUNT)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("已达到使用次数上限", new Vector3(0, 0, -0.1f));
        }
        else if (nResult == INT_USE_ERROR_NO_MONEY)
        {
            MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
        }
        else if (nResult == 0 && m_HuangjinwuWindow != null)
        {
            //播放特效
            SetEffect();
            HuangjinwuData data = m_GameSocket.m_dailyMessage.m_huangjinwuData;
            short nTotalCount = (short)(data.sMaxCount - data.sCurCount);
            int nSilver = data.nSilverAcquire;
            // On success the current money map values are passed in as totals, so nonzero ones are
            // written back to the map unchanged.
            int allSilver = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];                    
            int nConsumpion = data.sGoldConsume;
            int allGold = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];                     
            short nCantUse = data.sCurCount;
            int nVip =m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
            ShowDataInfo((int)data.sMaxCount, (int)nCantUse, nSilver, nConsumpion,nVip,allSilver,allGold);
            HuangjinwuUseBtn((nTotalCount == 0) ? false : true);
        }
    }

    private void SetEffect()
    {
        // The first call after an open returns here without showing the effects.
        if (isFirst)
        {
            isFirst = false;
            return;
        }
        Transform fog = m_HuangjinwuWindow.transform.FindChild("QiYuanShu_TeXiao01");
        Transform go = m_HuangjinwuWindow.transform.FindChild("QiYuanShu_TeXiao03");
        fog.gameObject.SetActive(true);
        go.gameObject.SetActive(true);
        fog.GetComponent<EffectHandler>().enabled = false;
        // Each EffectHandler is disabled and re-enabled in the same call, so Unity invokes its
        // OnDisable and OnEnable callbacks if it defines them.
        fog.GetComponent<EffectHandler>().enabled = true;
        go.GetComponent<EffectHandler>().enabled = false;
        go.GetComponent<EffectHandler>().enabled = true;
    }

    /*
     * 功能函数
     */

    private void SendHuangjinwuData()
    {
        // The payload is only the role ID; this message and the use message differ only in the
        // last header value (20 versus 21).
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 33, 20);
        m_GameSocket.m_SendCache.WriteInt(m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    private void SendHuangjinwuUse()
    {
        // The reply is not awaited here; ShowUseData reads the result from m_dailyMessage when it
        // is called.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 33, 21);
        m_GameSocket.m_SendCache.WriteInt(m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
}
