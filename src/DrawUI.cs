/*
 * Drives the draw window: it opens the panel, asks the server for draw state over GameSocket,
 * turns each draw button into a request, and handles the replies. When a DrawInfo reply arrives,
 * ShowDrawInfo refreshes the free and paid labels and restarts the countdown coroutines. When a
 * successful item reply arrives, PlayDrawAnimation shakes the gem, lays out the drawn items and
 * runs DrawHero for each partner card. DrawHero waits for clicks through the _isClickNewPartner
 * flag, which OnClickGetNetPartner sets. OpenDrawWnd must run first, because replies that arrive
 * while the window is closed are ignored. The helper classes slide a see panel, hold the panel's
 * widget references, and toggle a collider by height.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DrawUI : MonoBehaviour 
{
    /// <summary>
    /// Seconds that must pass since the last free money draw before another one is free (600 s).
    /// ShowDrawInfo compares the server's m_lastFreeMoneyTime with it, and CountDown counts down
    /// the difference.
    /// </summary>
    private const float freeMoneyTimeSpacing = 600.0f;
    /// <summary>
    /// The same wait for the free paid-currency draw, 172800 s. ShowDrawInfo tests it with a strict
    /// greater-than, so a value of exactly 172800 still counts down.
    /// </summary>
    private const float freeRmbTimeSpacing = 172800.0f;
    /// <summary>
    /// Daily cap on free money draws; the label shows the remaining count, e.g. 3 used gives
    /// "7/10".
    /// </summary>
    private const int maxFreeMoneyDraw = 10;
    public GameSocket m_GameSocket;
    public GameObject m_drawWnd;
    public DrawMessage m_drawMessage;
    public DrawUIInfo m_drawUIInfo;
    private bool _isFreeMoneyDraw = false;
    private bool _isFreeRmbDraw = false;
    /// <summary>
    /// Button index of the last draw; ClickAgainDraw repeats it, and SetAgainDrawInfo picks costs,
    /// sprites and the effect from it.
    /// </summary>
    private int _drawIndex = 0;
    /// <summary>
    /// The one effect spawned by SetAgainDrawInfo, which destroys the previous one before creating
    /// the next.
    /// </summary>
    private GameObject _goEff = null;
    /// <summary>
    /// Partner id taken from m_listIsFullPartner for DrawHero to look up.
    /// </summary>
    private int _heroId = 0;
    /// <summary>
    /// Item cells made by ShowDrawResult; they are destroyed and the list cleared at the start of
    /// every reveal.
    /// </summary>
    private List<GameObject> _listItems = new List<GameObject>();
    /// <summary>
    /// Set by OnClickGetNetPartner; DrawHero polls it at each of its two click waits and resets it
    /// afterwards, so one click advances one step.
    /// </summary>
    private bool _isClickNewPartner = false;

    void Start () 
    {
        // Every Send method writes through this socket reference.
        m_GameSocket = MainScript.m_GameSocket;
	}
	
	void Update () 
    {
	
	}

    public void OpenDrawWnd()
    {
        // Loads the panel only once, so repeated calls while it is open do nothing. The message
        // object and widget references are taken before the info request, because ShowDrawInfo
        // reads both when the reply arrives.
        if (m_drawWnd == null)
        {
            m_drawWnd = LoadResources.GetResourceObject("Windows/DrawPanel/DrawPanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_drawWnd);
            m_drawMessage = m_GameSocket.m_drawMessage;
            m_drawUIInfo = m_drawWnd.GetComponent<DrawUIInfo>();
            SendGetDrawInfo();
        }
    }

    public void DrawUICloseBtn()
    {
        // The countdowns are stopped by name before the window is destroyed, since they write its
        // labels every second and then send another info request.
        StopCoroutine("CountDown");
        StopCoroutine("RmbCountDown");
        if (m_drawWnd != null)
        {
            Destroy(m_drawWnd);
            m_drawWnd = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50001");
    }

    /// <summary>
    /// 发送获得招唤信息
    /// </summary>
    public void SendGetDrawInfo()
    {
        // All draw requests use id 49 and differ by the third argument, 0 to 5. Requests with one
        // int payload pass 1 to GetByteLenght; this one has none.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 49, 0);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 发送充值抽卡请求
    /// </summary>
    public void SendFreeRmbDraw()
    {
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 49, 1);
        Debug.Log("@@@@@@@@@@@@@@@@@@@" + m_drawMessage.m_infoNode.m_isGuideFreeRmb);
        // The only payload is the guide flag from the latest draw info.
        m_GameSocket.m_SendCache.WriteInt(m_drawMessage.m_infoNode.m_isGuideFreeRmb);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 发送金钱抽卡请求
    /// </summary>
    public void SendFreeMoneyDraw()
    {
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 49, 2);
        Debug.Log("@@@@@@@@@@@@@@@@@@@" + m_drawMessage.m_infoNode.m_isGuideFreeMoney);
        m_GameSocket.m_SendCache.WriteInt(m_drawMessage.m_infoNode.m_isGuideFreeMoney);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void SendVipDraw()
    {
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 49, 3);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 发送非免费抽卡信息
    /// </summary>
    /// <param name="nId">招唤标志</param>
    public void SendNotFreeDraw(int nId)
    {
        // nId selects the paid draw kind; ClickDrawBtn passes values 1 to 6.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 49, 4);
        m_GameSocket.m_SendCache.WriteInt(nId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    public void SendGetVipDrawInfo()
    {
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 49, 5); 
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }


    /// <summary>
    /// 每个按钮的判断
    /// </summary>
    /// <param name="index">Index.</param>
    public void ClickDrawBtn(int index)
    {        
        // Stored before sending so that the reveal and the again button match this button. Index 1
        // sends the free money draw when available, otherwise kind 1. Index 2 sends kind 2. Index
        // 3 sends the free paid-currency draw when available, otherwise kind 5 or 3. Index 4 sends
        // kind 6 or 4. Index 5 sends the VIP draw. Any other index sends nothing.
        _drawIndex = index;
        
        if (index == 1)
        {
            if (_isFreeMoneyDraw)
            {
                SendFreeMoneyDraw();
            }
            else
            {
                SendNotFreeDraw(1);
            }
        }
        else if (index == 2)
        {
            SendNotFreeDraw(2);
        }
        else if (index == 3)
        {
            if(_isFreeRmbDraw)
            {
                SendFreeRmbDraw();
            }
            else if (m_drawMessage.m_infoNode.m_alreadyOnlyRmb == 0)
            {
                // Flag 0 sends kind 5 and flag 1 sends kind 3; any other flag value sends no
                // request.
                SendNotFreeDraw(5);
            }
            else if(m_drawMessage.m_infoNode.m_alreadyOnlyRmb == 1)
            {
                SendNotFreeDraw(3);
            }
        }
        else if (index == 4)
        {            
            if (m_drawMessage.m_infoNode.m_alreadyTenRmb == 0)
            {
                // Flag 0 sends kind 6 and flag 1 sends kind 4; any other value sends nothing.
                SendNotFreeDraw(6);
            }
            else if (m_drawMessage.m_infoNode.m_alreadyTenRmb == 1)
            {
                SendNotFreeDraw(4);
            }
        }
        else if (index == 5)
        {
            SendVipDraw();
        }
    }

    public void ClickAgainDraw()
    {        
        // The free-or-paid choice is evaluated again against the flags from the most recent info
        // refresh.
        ClickDrawBtn(_drawIndex);
    }

    /// <summary>
    /// 接收信息
    /// </summary>
    /// <param name="state">State.</param>
    public void ReceiveData(ReceiveState state)
    {
        // DrawInfo refreshes the labels. DrawItemInfo with result 1 starts the reveal; any other
        // result shows a prompt. All other states are ignored.
        switch (state)
        {
            case ReceiveState.DrawInfo:
            {                
                ShowDrawInfo();
            }
            break;

            case ReceiveState.DrawItemInfo:
            {
                if (m_drawMessage.m_result == 1)
                {
                    StartCoroutine(PlayDrawAnimation());
                    // The reveal coroutine first yields a frame, so this info request goes out
                    // before any animation step, and its reply refreshes the free counters.
                    SendGetDrawInfo();
                }
                else
                {
                    ShowErrorInfo();
                }
            }
            break;

            default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// 显示错误信息
    /// </summary>
    private void ShowErrorInfo()
    {
        Debug.LogError("error Id:" + m_drawMessage.m_result);
        // Uses the cue table's message for the result code, or the bare number when the code is
        // not in the table.
        if (MainScript.GetDataBase.cue.ContainsKey(m_drawMessage.m_result))
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow(MainScript.GetDataBase.cue[m_drawMessage.m_result].m_strMsg, null, null);
        }
        else
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow(m_drawMessage.m_result.ToString(), null, null);
        }
    }

    /// <summary>
    /// 显示抽卡信息
    /// </summary>
    private void ShowDrawInfo()
    {
        //抽卡面板还未打开
        if (m_drawWnd == null)
        {
            // A reply that arrives after DrawUICloseBtn is dropped, because the labels belonged to
            // the destroyed window.
            return;
        }
        //金钱消耗类型
        //1    -   一次
        //10   -   十次       
        if (m_drawMessage.m_infoNode.m_todayFreeMoneyNum >= maxFreeMoneyDraw)
        {
            StopCoroutine("CountDown");            
            m_drawUIInfo.m_labMoneyDrawDes.text = "今日免费次数已用完";
            m_drawUIInfo.m_labMoneyDrawDes2.text = "今日免费次数已用完";
            m_drawUIInfo.m_labMoneyDrawCost.text = "20000";
            m_drawUIInfo.m_labMoneyDrawCost2.text = "20000";
            _isFreeMoneyDraw = false;
        }
        else if((m_drawMessage.m_infoNode.m_lastFreeMoneyTime >= freeMoneyTimeSpacing) && 
            (m_drawMessage.m_infoNode.m_todayFreeMoneyNum < maxFreeMoneyDraw))//正常的可免费抽卡的情况
        {
            StopCoroutine("CountDown");
            m_drawUIInfo.m_labMoneyDrawDes.text = string.Format("免费次数 {0}/{1}", maxFreeMoneyDraw - m_drawMessage.m_infoNode.m_todayFreeMoneyNum, maxFreeMoneyDraw);
            m_drawUIInfo.m_labMoneyDrawDes2.text = string.Format("免费次数 {0}/{1}", maxFreeMoneyDraw - m_drawMessage.m_infoNode.m_todayFreeMoneyNum, maxFreeMoneyDraw);
            m_drawUIInfo.m_labMoneyDrawCost.text = "免费";
            m_drawUIInfo.m_labMoneyDrawCost2.text = "免费";
            _isFreeMoneyDraw = true;
        }
        else if (m_drawMessage.m_infoNode.m_lastFreeMoneyTime < freeMoneyTimeSpacing
            && m_drawMessage.m_infoNode.m_todayFreeMoneyNum < maxFreeMoneyDraw) 
        //计时，需要开协程  这个协程里计时结束后，要免费 并重新请求抽卡信息 刷新（有特效）
        {
            StopCoroutine("CountDown");
            // Stopping before starting keeps a single countdown running even when info replies
            // arrive repeatedly.
            StartCoroutine("CountDown");
            m_drawUIInfo.m_labMoneyDrawCost.text = "20000";
            m_drawUIInfo.m_labMoneyDrawCost2.text = "20000";
            _isFreeMoneyDraw = false;
        }

        //钻石类型
        //1        -   一次
        //10       -   十次
        if (m_drawMessage.m_infoNode.m_lastFreeRmbTime > freeRmbTimeSpacing)
        {
            StopCoroutine("RmbCountDown");
            m_drawUIInfo.m_labRmbDrawDes.text = "免费";
            m_drawUIInfo.m_labRmbDrawDes2.text = "免费";
            m_drawUIInfo.m_labRmbDrawCost.text = "免费";
            m_drawUIInfo.m_labRmbDrawCost2.text = "免费";
            _isFreeRmbDraw = true;
        }
        else 
        {
            StopCoroutine("RmbCountDown");
            StartCoroutine("RmbCountDown");
            m_drawUIInfo.m_labRmbDrawCost.text = "288";
            m_drawUIInfo.m_labRmbDrawCost2.text = "288";
            _isFreeRmbDraw = false;
        }
    }

    /// <summary>
    /// 金钱免费倒计时协程
    /// </summary>
    /// <returns>The down.</returns>
    private IEnumerator CountDown()
    {
        // Remaining seconds, lowered by one after each one-second wait. Example: 590 s elapsed
        // gives 10 s, so ten label updates, then an info request whose reply lets ShowDrawInfo
        // choose the next state.
        float time = freeMoneyTimeSpacing - m_drawMessage.m_infoNode.m_lastFreeMoneyTime;
        while (time > 0)
        {
            string strTime = StaticTool.SecondToTime(time);
            m_drawUIInfo.m_labMoneyDrawDes.text = string.Format("{0} 后免费", strTime);
            m_drawUIInfo.m_labMoneyDrawDes2.text = string.Format("{0} 后免费", strTime);
            yield return new WaitForSeconds(1.0f);
            time--;            
        }
        SendGetDrawInfo();
        yield return null;
    }

    /// <summary>
    /// 钻石免费倒计时协程
    /// </summary>
    /// <returns>The down.</returns>
    private IEnumerator RmbCountDown()
    {
        // Same as CountDown with the 172800 s wait; e.g. 172000 s elapsed leaves 800 label
        // updates.
        float time = freeRmbTimeSpacing - m_drawMessage.m_infoNode.m_lastFreeRmbTime;
        while (time > 0)
        {
            string strTime = StaticTool.SecondToTime(time);
            m_drawUIInfo.m_labRmbDrawDes.text = string.Format("{0} 后免费", strTime);
            m_drawUIInfo.m_labRmbDrawDes2.text = string.Format("{0} 后免费", strTime);
            yield return new WaitForSeconds(1.0f);
            time--;
        }
        SendGetDrawInfo();
        yield return null;
    }

    private IEnumerator PlayDrawAnimation()
    {
        // One frame passes first, so ReceiveData's info request is sent before the panel is reset.
        yield return null;
        //变化界面显示  准备开始动画
        SetAgainDrawInfo();
        GameObject go = m_drawUIInfo.m_goBaoShi;
        // The gem is enlarged, then jumps 15 times to random points every 0.1 s (about 1.5 s).
        // Each jump starts from its current position; the int Random.Range gives -20 to 19.
        go.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        TweenPosition tp = go.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = go.AddComponent<TweenPosition>();
        }
        tp.duration = 0.5f;
        tp.enabled = true;
        for (int i = 0; i < 15; i++)
        {
            tp.Reset();
            tp.from = go.transform.localPosition;
            tp.to = new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), 0);
            yield return new WaitForSeconds(0.1f);
        }
        //显示动画由大到小+转到底部
        tp.Reset();
        // Final move to (0,130) while TweenScale shrinks the gem from 1 to 0.8 over 0.5 s.
        tp.from = go.transform.localPosition;
        tp.to = new Vector3(0, 130, 0);

        TweenScale ts = go.GetComponent<TweenScale>();
        if (ts == null)
        {
            ts = go.AddComponent<TweenScale>();
        }
        ts.enabled = true;
        ts.Reset();
        ts.duration = 0.5f;
        ts.from = Vector3.one;
        ts.to = new Vector3(0.8f, 0.8f, 0.8f);

        // Waits for every item and any hero reveal before showing the after group and re-enabling
        // the again collider.
        yield return StartCoroutine(ShowDrawResult());

        //播放完结，开始显示抽卡结果
        //底下的倍数和钻石符号开始出现，然后点击抽卡按钮或关闭按钮可以恢复
        m_drawUIInfo.m_goAnimationAfter.SetActive(true);
        m_drawUIInfo.m_againButtonBox.enabled = true;

        yield return null;
    }

    private void SetAgainDrawInfo()
    {
        // Shows the item area and hides the after group. The again collider is disabled so it
        // can't be clicked mid-animation. Old cells and the effect are then removed.
        m_drawUIInfo.m_goShowItem.SetActive(true);
        m_drawUIInfo.m_goAnimationBegin.SetActive(true);
        m_drawUIInfo.m_goAnimationAfter.SetActive(false);
        m_drawUIInfo.m_againButtonBox.enabled = false;
        foreach (GameObject go in _listItems)
        {
            Destroy(go);
        }
        _listItems.Clear();

        if (_goEff != null)
        {
            Destroy(_goEff);
        }
        string strEffName = string.Empty;
        // Each index sets the list position, the again cost text, the currency sprite, the gem
        // sprite and the effect name. Indices 1, 3 and 5 put the list at (0,-40); 2 and 4 put it
        // at (-240,25).
        if (_drawIndex == 1)
        {
            m_drawUIInfo.m_itemsList.transform.localPosition = new Vector3(0, -40, 0);
            m_drawUIInfo.m_labAgainDrawCost.text = string.Format("{0}", 20000);
            m_drawUIInfo.m_spriteAgainCostType.spriteName = "icn_silver";
            m_drawUIInfo.m_spriteAgainCostType.MakePixelPerfect();
            m_drawUIInfo.m_spriteAgainIcon.spriteName = "draw_gem01";
            m_drawUIInfo.m_spriteAgainIcon.MakePixelPerfect();
            strEffName = "draw_eff03";
        }
        else if (_drawIndex == 2)
        {
            m_drawUIInfo.m_itemsList.transform.localPosition = new Vector3(-240, 25, 0);
            m_drawUIInfo.m_labAgainDrawCost.text = string.Format("{0}", 188880);
            m_drawUIInfo.m_spriteAgainCostType.spriteName = "icn_silver";
            m_drawUIInfo.m_spriteAgainCostType.MakePixelPerfect();
            m_drawUIInfo.m_spriteAgainIcon.spriteName = "draw_gem01";
            m_drawUIInfo.m_spriteAgainIcon.MakePixelPerfect();
            strEffName = "draw_eff03";
        }
        else if (_drawIndex == 3)
        {
            m_drawUIInfo.m_itemsList.transform.localPosition = new Vector3(0, -40, 0);
            m_drawUIInfo.m_labAgainDrawCost.text = string.Format("{0}", 288);
            m_drawUIInfo.m_spriteAgainCostType.spriteName = "icn_gold";
            m_drawUIInfo.m_spriteAgainCostType.MakePixelPerfect();
            m_drawUIInfo.m_spriteAgainIcon.spriteName = "draw_gem02";
            m_drawUIInfo.m_spriteAgainIcon.MakePixelPerfect();
            strEffName = "draw_eff04";
        }
        else if (_drawIndex == 4)
        {
            m_drawUIInfo.m_itemsList.transform.localPosition = new Vector3(-240, 25, 0);
            m_drawUIInfo.m_labAgainDrawCost.text = string.Format("{0}", 2592);
            m_drawUIInfo.m_spriteAgainCostType.spriteName = "icn_gold";
            m_drawUIInfo.m_spriteAgainCostType.MakePixelPerfect();
            m_drawUIInfo.m_spriteAgainIcon.spriteName = "draw_gem02";
            m_drawUIInfo.m_spriteAgainIcon.MakePixelPerfect();
            strEffName = "draw_eff04";
        }
        else if (_drawIndex == 5)
        {
            m_drawUIInfo.m_itemsList.transform.localPosition = new Vector3(0, -40, 0);
            m_drawUIInfo.m_labAgainDrawCost.text = string.Format("{0}", 400);
            m_drawUIInfo.m_spriteAgainCostType.spriteName = "icn_gold";
            m_drawUIInfo.m_spriteAgainCostType.MakePixelPerfect();
            m_drawUIInfo.m_spriteAgainIcon.spriteName = "draw_gem03";
            m_drawUIInfo.m_spriteAgainIcon.MakePixelPerfect();
            strEffName = "draw_eff05";
        }

        // The effect is created under the effect parent at z -1 with unit scale.
        _goEff = LoadResources.GetResourceObject(string.Format("Effects/suyg/{0}", strEffName), m_drawUIInfo.m_goEffParent.transform, 
                                                 new Vector3(0, 0, -1), Vector3.one);
    }

    private IEnumerator ShowDrawResult()
    {
        // m_listItemId, m_listIsFullPartner and m_listItemCount are read at the same index. A
        // nonzero partner entry is used as the hero id, and its DrawHero reveal finishes before
        // that item's cell appears.
        for (int i = 0; i < m_drawMessage.m_listItemId.Count; i++)
        {   
            Debug.LogWarning(m_drawMessage.m_listItemId[i] + "######");
            BaseItemTemplate itemInfo = MainScript.GetDataBase.item[m_drawMessage.m_listItemId[i]];
            //卡牌
            if (m_drawMessage.m_listIsFullPartner[i] != 0)
            {   
                _heroId = m_drawMessage.m_listIsFullPartner[i];
                // The item's m_nGetPartner being nonzero chooses the new-partner panel; zero
                // chooses the already-owned text.
                yield return StartCoroutine(DrawHero(itemInfo.m_nGetPartner == 0 ? false : true));
            }
            ItemInfo info = InstantiateGameObject(m_drawUIInfo.m_goItemInfo.gameObject, m_drawUIInfo.m_itemsList).GetComponent<ItemInfo>();
            info.SetData(m_drawMessage.m_listItemId[i], m_drawMessage.m_listItemCount[i]);
            // The first five cells form a row at x = 120*i, and later ones go 110 lower, e.g. i =
            // 7 gives (240,-110).
            info.transform.localPosition = i < 5 
                                            ? new Vector3(120 * i, 0, 0) 
                                            : new Vector3(120 * (i - 5), -110, 0);
            _listItems.Add(info.gameObject);
            // 0.2 s pause between cells.
            yield return new WaitForSeconds(0.2f);
        }

        yield return null;
    }

    private IEnumerator DrawHero(bool isHave)
    {
        yield return null;
        // Shows the hero panel, hides both result panels, and disables the click collider until
        // the card has settled.
        m_drawUIInfo.m_goHero.SetActive(true);
        m_drawUIInfo.m_goNewPartner.SetActive(false);
        m_drawUIInfo.m_goNotNewPartner.SetActive(false);
        m_drawUIInfo.m_clickGetNewPartner.enabled = false;
        GameObject eff = LoadResources.GetResourceObject(string.Format("Effects/suyg/draw_eff06", _heroId), m_drawUIInfo.m_tranShowEff);
        Debug.LogWarning(_heroId);
        BasePartnerTemplate partnerInfo = MainScript.GetDataBase.partner[_heroId];
        //名字
        m_drawUIInfo.m_labPartnerName.text = partnerInfo.m_strName;
        //半身像
        m_drawUIInfo.m_textureHeroIcon = StaticTool.SetHalfBody(m_drawUIInfo.m_textureHeroIcon, partnerInfo.m_halfBody);

        //将星数量
        for (int i = 0; i < m_drawUIInfo.m_listStart.Count; i++)
        {
            // Enables the first m_nQuality stars; e.g. quality 3 lights stars 0 to 2.
            if (i < partnerInfo.m_nQuality)
            {
                m_drawUIInfo.m_listStart[i].enabled = true;
            }
            else
            {
                m_drawUIInfo.m_listStart[i].enabled = false;
            }
        }
        Vector3 v3 = m_drawUIInfo.m_goListStartPostion.transform.localPosition;
        // Moves the star row left by the ListOffset for this quality; v3 is kept so that the
        // cleanup can restore the row for the next hero.
        m_drawUIInfo.m_goListStartPostion.transform.localPosition = new Vector3(v3.x - StaticTool.ListOffset(m_drawUIInfo.m_listStart[0].gameObject.transform.localScale.x, 2, partnerInfo.m_nQuality),
                                                                      v3.y, v3.z);
        //卡牌显示与旋转
        GameObject kaPai = m_drawUIInfo.m_goKaPai;
        TweenScale ts = kaPai.GetComponent<TweenScale>();
        if (ts == null)
        {
            ts = kaPai.AddComponent<TweenScale>();
        }

        ts.enabled = true;
        ts.Reset();
        ts.from = new Vector3(0.5f, 0.5f, 0.5f);
        // The card grows from 0.5 to 1.3 while rotating toward -180 over 0.4 s; after one second,
        // the loop keeps the scale tween running until 1.3 is reached.
        ts.to = new Vector3(1.3f, 1.3f, 1.3f);

        TweenRotation tr = kaPai.GetComponent<TweenRotation>();
        if (tr == null)
        {
            tr = kaPai.AddComponent<TweenRotation>();
        }
        tr.enabled = true;
        tr.Reset();
        tr.from = Vector3.zero;
        tr.to = new Vector3(0, 0, -180);
        tr.duration = 0.4f;
        yield return new WaitForSeconds(1.0f);
        //没放大完继续放
        while (kaPai.transform.localScale.x < 1.3f)
        {
            ts.enabled = true;
            yield return null;
        }
        //光晕淡化
        TweenAlpha ta = m_drawUIInfo.m_spriteBianGuang.GetComponent<TweenAlpha>();
        if (ta == null)
        {
            ta = m_drawUIInfo.m_spriteBianGuang.gameObject.AddComponent<TweenAlpha>();
        }
        ta.enabled = true;
        ta.Reset();
        ta.from = 1.0f;
        ta.to = 0;
        ta.duration = 1.0f;

        //旋转角度达到
        while (kaPai.transform.localRotation.z <= 0)
        {
            yield return null;
        }
        ts.enabled = false;
        tr.enabled = false;
        kaPai.transform.localPosition = Vector3.zero;
        kaPai.transform.localRotation = Quaternion.identity;
        //提示玩家点击继续
        m_drawUIInfo.m_clickGetNewPartner.enabled = true;
        while (_isClickNewPartner == false)
        {
            yield return null;
        }
        _isClickNewPartner = false;
        //快速返回
        ts.from = new Vector3(1.3f, 1.3f, 1.3f);
        ts.to = Vector3.one;
        ts.enabled = true;
        ts.Reset();
        yield return new WaitForSeconds(0.2f);
        // Shrinks back to 1 at 0.5 s per pass, after a 0.2 s delay.
        while (kaPai.transform.localScale.x > 1f)
        {   
            ts.enabled = true;
            ts.duration = 0.5f;
            yield return null; 
        }
        //是否取得新卡牌的力流界面
        if (isHave == false)
        {//老卡牌
            m_drawUIInfo.m_goNotNewPartner.SetActive(true);
            string str = string.Format("已拥有此英雄，{0}星卡牌转化为灵魂石{1}个", partnerInfo.m_nQuality, partnerInfo.m_convert);
            m_drawUIInfo.m_labHaveNewHeroName.text = str;
        }
        else
        {//新卡牌
            m_drawUIInfo.m_goNewPartner.SetActive(true);
            m_drawUIInfo.m_labNewHeroName.text = partnerInfo.m_strName;
        }
        //玩家再次点击
        while (_isClickNewPartner == false)
        {
            yield return null;
        }
        _isClickNewPartner = false;
        //光环效果重置
        ta.enabled = false;
        m_drawUIInfo.m_spriteBianGuang.alpha = 1;
        Destroy(eff);
        m_drawUIInfo.m_goListStartPostion.transform.localPosition = v3;
        m_drawUIInfo.m_goHero.SetActive(false);

        yield return null;
    }

    private void CloseShowDrawResult()
    {
        m_drawUIInfo.m_goShowItem.SetActive(false);
    }

    /// <summary>
    /// 实例化预制物体
    /// </summary>
    private GameObject InstantiateGameObject(GameObject go, GameObject parent)
    {
        // The clone is parented under the list, and its local scale is then reset to one.
        GameObject o = Instantiate(go) as GameObject;
        o.transform.parent = parent.transform;
        o.transform.localScale = Vector3.one;
        return o;
    }


    public void OnClickGetNetPartner()
    {
        // Releases whichever click wait DrawHero is in.
        _isClickNewPartner = true;
    }

    private void ClickSeeBtn(int index)
    {
        // The path is built from index, e.g. 2 gives "ZhaoHuan02/SeePanel/See/Up/CheckBtn".
        DrawUIClickSeeBtn seeBtn = m_drawWnd.transform.Find("ZhaoHuan0" + index + "/SeePanel/See/Up/CheckBtn").GetComponent<DrawUIClickSeeBtn>();
        seeBtn.TurnPage();
    }
}


public class DrawUIClickSeeBtn : MonoBehaviour
{
    public TweenPosition m_tweenPosition;
    public int index = 0;

    void OnClick()
    {
        TurnPage();
    }
  
    public void TurnPage()
    {
        // Index 0 slides the panel from 0 up to 415, index 1 slides it back, and other values do
        // nothing. from and to are set before Reset so the tween restarts from the new start.
        if (index == 0)
        {
            m_tweenPosition.enabled = true;
            m_tweenPosition.from = Vector3.zero;
            m_tweenPosition.to = new Vector3(0, 415, 0);
            m_tweenPosition.Reset();
        }
        else if (index == 1)
        {
            m_tweenPosition.enabled = true;
            m_tweenPosition.to = Vector3.zero;
            m_tweenPosition.from = new Vector3(0, 415, 0);
            m_tweenPosition.Reset();
        }
    }
}


public class DrawUIInfo : MonoBehaviour
{
    public ItemInfo m_goItemInfo;

    public UILabel m_labMoneyDrawDes;
    public UILabel m_labMoneyDrawCost;
    public UILabel m_labMoneyDrawDes2;
    public UILabel m_labMoneyDrawCost2;

    public GameObject m_goShowItem;
    public GameObject m_itemsList;
    public UILabel m_labAgainDrawCost;
    public UISprite m_spriteAgainCostType;
    public UISprite m_spriteAgainIcon;

    public UILabel m_labRmbDrawDes;
    public UILabel m_labRmbDrawCost;
    public UILabel m_labRmbDrawDes2;
    public UILabel m_labRmbDrawCost2;

    public GameObject m_goBaoShi;
    public GameObject m_goAnimationAfter;
    public GameObject m_goAnimationBegin;
    public GameObject m_goEffParent;
    public BoxCollider m_againButtonBox;

    public GameObject m_goHero;
    public GameObject m_goKaPai;
    public List<UISprite> m_listStart = new List<UISprite>();
    public GameObject m_goListStartPostion;
    public UISprite m_spriteBianGuang;
    public UITexture m_textureHeroIcon;
    public UILabel m_labPartnerName;
    public GameObject m_goNewPartner;
    public UILabel m_labNewHeroName;
    public Transform m_tranShowEff;
    public BoxCollider m_clickGetNewPartner;

    public GameObject m_goNotNewPartner;
    public UILabel m_labHaveNewHeroName;

    /// <summary>
    /// Static, so any code can read it: it is set in Awake and cleared in OnDestroy of a panel
    /// instance.
    /// </summary>
    public static bool m_isDrawing = false;

    

    void Awake()
    {
        m_isDrawing = true;
    }

    void OnDestroy()
    {
        m_isDrawing = false;
    }
}

public class DrawUIRollPanel : MonoBehaviour
{
    public BoxCollider bc;

    void Update()
    {
        //界面拖下来
        if (gameObject.transform.localPosition.y < 415)
        {           
            bc.enabled = false;
        }
        else
        {
            bc.enabled = true;
        }
    }
}
