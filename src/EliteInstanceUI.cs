/*
 * Builds and drives a paged window listing the monsters of scene 999, with up to eight per page
 * and three panel frames that are reused to show pages. OpenWnd loads the panel, parses the
 * monster id list, wires the buttons and calls InitializeFbDate, which builds the page dots, picks
 * the starting page and fills the frames through SetFbMonster. Clicking an unlocked icon stores
 * the monster id in BattleHandle.m_targetId and opens a detail sub-window, whose fight button
 * sends that id to BattleHandle. Energy (MT_SPRITE) is shown, checked against 12 before the detail
 * opens, and can be bought through OnClickBuyTiLiBtn. _nowPage, _monsterid and _currentIndex are
 * shared by all page and slot math, and a non-null _instanceUI means the window is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class EliteInstanceUI : MonoBehaviour  {

    /// <summary>
    /// Taken from MainScript in Start and read for money, role level, VIP level and energy-purchase
    /// counts.
    /// </summary>
    GameSocket _GameSocket;
    public GameObject _instanceUI;
    public static int _mapid = 0;
    /// <summary>
    /// One dot sprite per page, where index i stands for page i+1. The first dot comes from the
    /// prefab and the others are clones made in InitializeFbDate.
    /// </summary>
    List<UISprite> _listDian = new List<UISprite>();
    GameObject _monsterUI;
    /// <summary>
    /// Monster ids in display order. Slot k (1 to 8) on page p maps to index (p-1)*8 + k-1.
    /// </summary>
    int[] _monsterid;
    int _monsterPage = 0;
    UIMove _uiMove = null;
    UILabel _energyLabel;
    UILabel _fightLabel;
    /// <summary>
    /// Progress index taken from the scene info. Monsters with a higher index are drawn locked, and
    /// the one at this index gets the highlight.
    /// </summary>
    int _currentIndex;

    /// <summary>
    /// 当前页数
    /// </summary>
    int _nowPage = 1;

    void Start()
    {
        _GameSocket = MainScript.m_GameSocket;
    }

    public void OpenWnd()
    {
        // The window is built only when none exists, so calling this while it is open does
        // nothing.
        if (_instanceUI == null)
        {
            // With no scene info the index stays 0, which leaves only the first monster unlocked.
            MonsterManager.SceneInfo mi = MonsterManager.GetScene(999);
            _currentIndex = 0;
            if (mi != null)
            {
                _currentIndex = mi.MonsterIndex;
            }
            _instanceUI = LoadResources.GetResourceObject("Windows/InstancePanel/EliteInstancePanel", MainScript.GetAnchor.transform);
            UIEventListener.Get(_instanceUI.transform.FindChild("CloseBtn").gameObject).onClick += _closeWnd;
            MainScript.SetCurOpenUI(_instanceUI);
            BaseSceneTemplate sceneTemplate = MainScript.GetDataBase.scene[999];
            MonsterManager.SceneInfo info = MonsterManager.GetScene(999);
            _monsterid = ConversionState.StringToConIntGround(sceneTemplate.m_strMonsterid);
            _monsterUI = _instanceUI.transform.FindChild("EliteMonster").gameObject;
            // Kept hidden until a monster is clicked. The handlers below act on this sub-window.
            _monsterUI.SetActive(false);
            UIEventListener.Get(_monsterUI.transform.FindChild("CloseBtn").gameObject).onClick += _closeSubWnd;
            UIEventListener.Get(_monsterUI.transform.FindChild("FightBtn").gameObject).onClick += _fight;
            _energyLabel = _monsterUI.transform.FindChild("EnergyLabel").GetComponent<UILabel>();
            _fightLabel = _monsterUI.transform.FindChild("FightLabel").GetComponent<UILabel>();
            // Must come after _monsterid and _instanceUI are set, because the paging setup reads
            // both.
            InitializeFbDate();
            SetTiLi();
        }
    }

    void _closeSubWnd(GameObject go)
    {
        _monsterUI.SetActive(false);
    }

    void _fight(GameObject go)
    {
        // Fights whatever id was last stored by _onClickMonster or EliteInstanceGuidance.
        Debug.Log(" Monster ID : " + BattleHandle.m_targetId.ToString());
        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.Monster;
        MainScript.GetAnchor.GetComponent<BattleHandle>().SendEnterRaid2(BattleHandle.m_targetId);
    }

    void InitializeFbDate()
    {
        _nowPage = 1;
        _uiMove = _instanceUI.transform.Find("SelectMove").GetComponent<UIMove>();
        // Ceiling of count/8. For example, 17 ids give 16/8+1 = 3 pages and 8 ids give 1 page. An
        // empty list still gives 1 page, because -1/8 truncates to 0.
        _uiMove.m_nPageCount = (_monsterid.Length - 1) / 8 + 1;

        GameObject go = _instanceUI.transform.Find("PageDianList/dian00").gameObject;
        Transform tf = _instanceUI.transform.Find("PageDianList");
        _listDian.Clear();
        _listDian.Add(go.GetComponent<UISprite>());
        // Clones one dot for each extra page and places them 17 units apart along x.
        for (int i = 1; i < _uiMove.m_nPageCount; i++)
        {
            GameObject obj = Instantiate(go) as GameObject;
            obj.name = "dian0" + i;
            obj.transform.parent = tf;
            obj.transform.localPosition = new Vector3(17*i, 0, 0);
            obj.GetComponent<UISprite>().MakePixelPerfect();
            _listDian.Add(obj.GetComponent<UISprite>());
        }
        Vector3 offset = _instanceUI.transform.Find("PageDianList").localPosition;
        _instanceUI.transform.Find("PageDianList").localPosition = new Vector3(offset.x - StaticTool.ListOffset(go.transform.localScale.x, 2, _uiMove.m_nPageCount), offset.y, offset.z);

        // Starts on the page that holds the UITask target monster. If several ids match, the last
        // one wins; if none matches, the page stays 1. For example, a match at index 9 gives page
        // 2.
        for (int i = 0; i < _monsterid.Length; i++)
        {
            int monomonsterid = MainScript.GetAnchor.GetComponent<UITask>().m_targetMonsterId;
            if (_monsterid[i] == monomonsterid)
            {
                _nowPage = i / 8 + 1;
            }
        }
        SetDianL();

        // GetMovePos returns a string whose first three characters are digits, and each digit is a
        // frame number stored in m_nMoveIndex. On the last page of more than two pages, the
        // position of page-2 is used. For example, page 3 of 3 calls GetMovePos(1).
        string pagestr = string.Empty;
        if (_nowPage == _uiMove.m_nPageCount && _nowPage - 1 > 1)
        {
            pagestr = _uiMove.GetMovePos(_nowPage - 2);
        }
        else
        {
            pagestr = _uiMove.GetMovePos(_nowPage - 1);
        }
        for (int i = 0; i < 3; i++)
        {
            _uiMove.m_nMoveIndex[i] = int.Parse(pagestr.Substring(i, 1));
        }

        // With three pages or fewer, frame i shows page i+1 and frames beyond the page count are
        // hidden.
        if (_uiMove.m_nPageCount <= 3)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i + 1 > _uiMove.m_nPageCount)
                {
                    _instanceUI.transform.Find("SelectMove/SelectMovePanel/PanelFrame" + i).gameObject.SetActive(false);
                }
                else
                {
                    SetFbMonster(i, i + 1);
                }
            }
        }
        else
        {
            // With more than three pages, the three frames show consecutive pages that include the
            // current one. The window starts at page 1, ends at the last page, or else is centred.
            // For example, page 4 of 6 fills pages 3, 4 and 5.
            if (_nowPage == 1)
            {
                SetFbMonster(_uiMove.m_nMoveIndex[0], _nowPage);
                SetFbMonster(_uiMove.m_nMoveIndex[1], _nowPage + 1);
                SetFbMonster(_uiMove.m_nMoveIndex[2], _nowPage + 2);
            }
            else
            {
                if (_uiMove.m_nPageCount == _nowPage)
                {
                    SetFbMonster(_uiMove.m_nMoveIndex[2], _nowPage);
                    SetFbMonster(_uiMove.m_nMoveIndex[1], _nowPage - 1);
                    SetFbMonster(_uiMove.m_nMoveIndex[0], _nowPage - 2);
                }
                else
                {
                    SetFbMonster(_uiMove.m_nMoveIndex[1], _nowPage);
                    SetFbMonster(_uiMove.m_nMoveIndex[0], _nowPage - 1);
                    SetFbMonster(_uiMove.m_nMoveIndex[2], _nowPage + 1);
                }
            }
        }

        // Page 1 keeps the default scroll, frame positions and current frame.
        if (_nowPage - 1 == 0)
            return;

        _uiMove.m_nCurrentPanel = _nowPage;
        // Each page is 700 units wide. The content moves left while the clip window moves right,
        // so page 3 gives position -1400 and clip x 1400.
        _uiMove.m_GameObj.transform.localPosition = new Vector3(-(_nowPage - 1) * 700, 0, 0);
        _uiMove.m_Panel.clipRange = new Vector4((_nowPage - 1) * 700, 0, 664, 530);
        for (int i = 0; i < 3; i++)
        {
            if (_uiMove.m_nPageCount <= 3)
            {
                // With three pages or fewer, the frames sit at 0, 700 and 1400, one for each page.
                _instanceUI.transform.Find("SelectMove/SelectMovePanel/PanelFrame" + _uiMove.m_nMoveIndex[i]).transform.localPosition = new Vector3((i * 700), 0, 0);
            }
            else
            {
                if (_nowPage - 1 > 0 && _nowPage - 1 != _uiMove.m_nPageCount - 1)
                {
                    // For a middle page the first frame sits one page back. For example, _nowPage
                    // 4 places the frames at 1400, 2100 and 2800, which are pages 3 to 5.
                    _instanceUI.transform.Find("SelectMove/SelectMovePanel/PanelFrame" + _uiMove.m_nMoveIndex[i]).transform.localPosition = new Vector3(((_nowPage - 1 - 1 + i) * 700), 0, 0);
                }
                else
                {
                    // On the last page the frames end at that page. For example, _nowPage 6 gives
                    // 2100, 2800 and 3500, which are pages 4 to 6.
                    _instanceUI.transform.Find("SelectMove/SelectMovePanel/PanelFrame" + _uiMove.m_nMoveIndex[i]).transform.localPosition = new Vector3(((_nowPage - 1 - 2 + i) * 700), 0, 0);
                }
            }
        }

        // Records which frame holds the current page: the third on the last page, otherwise the
        // middle one.
        if (_nowPage - 1 == 0)
        {
            _uiMove.m_nCurrentGameObject = _uiMove.m_nMoveIndex[0];
        }
        else if (_nowPage == _uiMove.m_nPageCount)
        {
            _uiMove.m_nCurrentGameObject = _uiMove.m_nMoveIndex[2];
        }
        else
        {
            _uiMove.m_nCurrentGameObject = _uiMove.m_nMoveIndex[1];
        }
    }

    void _onClickMonster(GameObject go)
    {
        // The purchase prompt does not end the click, and the code below still runs.
        if (_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_SPRITE] < 12)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("体力不足,花费40钻石购买", "购买", OnClickBuyTiLiBtn);
        }

        int index = 0;
        // The slot number is read from the icon's parent name, which is 1 to 8 as looked up in
        // SetFbMonster. A non-numeric name ignores the click.
        if (!int.TryParse(go.transform.parent.name, out index))
        {
            return;
        }

        // For example, page 2, slot 3 gives 8 + 3 - 1 = 10. The result depends on _nowPage
        // matching the frame that was clicked.
        int currentIndex = (_nowPage - 1) * 8 + index - 1;

        BattleHandle.m_targetId = _monsterid[currentIndex];
        ShowMonsterInfo(BattleHandle.m_targetId);
    }

    /// <summary>
    /// Ids missing from the monster table are ignored. The level gate comes before any display.
    /// </summary>
    private void ShowMonsterInfo(int monster)
    {
        if (!MainScript.GetDataBase.monster.ContainsKey(monster))
        {
            return;
        }

        BaseMonsterTemplate monstertemplate = MainScript.GetDataBase.monster[monster];
        if (_GameSocket.m_roleMessage.m_roleInfoNode.sLevel < monstertemplate.m_nLevelLimit)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("等级不够，需要等级" + monstertemplate.m_nLevelLimit + "级", null, null);
            return;
        }

        // Visibility depends on the fixed threshold of 12, not on the monster's own m_nSprite. The
        // labels below are filled even when the sub-window stays hidden.
        if (_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_SPRITE] < 12)
        {
            _monsterUI.SetActive(false);
        }

        if (_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_SPRITE] >= 12)
        {
            _monsterUI.SetActive(true);
        }

        _fightLabel.text = "推荐战力：" + monstertemplate.m_nRecommendFight;
        _energyLabel.text = "消耗体力：" + monstertemplate.m_nSprite;

        MonsterManager.MonsterInfo info = MonsterManager.GetMonster(monster);

        GameObject obj = _monsterUI.transform.FindChild("Obtain").gameObject;
        // The Obtain marker shows only when MonsterManager has a record for this monster.
        obj.SetActive(info != null);

        string[] firstArr = ConversionState.StringToStringList(monstertemplate.m_strFirstItemlist);
        string[] normalArr = ConversionState.StringToStringList(monstertemplate.m_strItemlist);

        Transform firstTrans = _monsterUI.transform.FindChild("First");
        Transform oddsTrans = _monsterUI.transform.FindChild("Odds");

        // Fills two rows of four boxes. First-clear box 1 always shows gold, and boxes 2 to 4 come
        // from firstArr entries 0 to 2. Odds boxes 1 to 4 come from normalArr entries 0 to 3. Each
        // entry parses to an item id and a count, and a box whose item id is unknown stays hidden.
        for (int i = 0; i < 4; i++)
        {
            Transform boxTrans = firstTrans.FindChild("First" + (i + 1));
            UISprite iconSprite = boxTrans.FindChild("Icon").GetComponent<UISprite>();
            UILabel numLabel = boxTrans.FindChild("num").GetComponent<UILabel>();
            boxTrans.gameObject.SetActive(false);
            if (i == 0)
            {
                boxTrans.gameObject.SetActive(true);
                numLabel.text = monstertemplate.m_nFirstGold.ToString();
            }
            else if (i < firstArr.Length + 1)
            {
                int[] arr = ConversionState.StringToConIntGround2(firstArr[i - 1]);
                if (MainScript.GetDataBase.item.ContainsKey(arr[0]))
                {
                    BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[arr[0]];
                    iconSprite.spriteName = itemTemplate.m_strIcon;
                    numLabel.text = arr[1].ToString();
                    boxTrans.gameObject.SetActive(true);
                }
            }

            Transform oddBoxTrans = oddsTrans.FindChild("Odds" + (i + 1));
            UISprite oddIconSprite = oddBoxTrans.FindChild("Icon").GetComponent<UISprite>();
            UILabel oddNumLabel = oddBoxTrans.FindChild("num").GetComponent<UILabel>();
            oddBoxTrans.gameObject.SetActive(false);
            if (i < normalArr.Length)
            {
                int[] arr = ConversionState.StringToConIntGround2(normalArr[i]);
                if (MainScript.GetDataBase.item.ContainsKey(arr[0]))
                {
                    BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[arr[0]];
                    oddIconSprite.spriteName = itemTemplate.m_strIcon;
                    oddNumLabel.text = arr[1].ToString();
                    oddBoxTrans.gameObject.SetActive(true);
                }
            }
        }
    }

    void _closeWnd(GameObject go)
    {
        CloseWnd();
    }

    /// <summary>
    /// Destroying the window and setting the field to null lets the next OpenWnd rebuild
    /// everything, and makes UpdateSpirit a no-op.
    /// </summary>
    public void CloseWnd()
    {
        if (_instanceUI != null)
        {
            Destroy(_instanceUI);
            _instanceUI = null;
        }
    }

    /// <summary>
    /// The first character is a direction digit and the rest is a frame index. Direction 0 fills
    /// that frame with the next page and any other digit fills it with the previous page. For
    /// example, "02" loads page _nowPage+1 into frame 2.
    /// </summary>
    void ShowEliteInstancePagingDate(string str)
    {
        int index = int.Parse(str.Substring(0, 1));
        int id = int.Parse(str.Substring(1, str.Length - 1));
        if (index == 0)
        {
            SetFbMonster(id, _nowPage + 1);
        }
        else
        {
            SetFbMonster(id, _nowPage - 1);
        }
    }

    /// <summary>
    /// Sets the current page, updates the dots and moves the clip window to that page's 700-unit
    /// offset.
    /// </summary>
    void ShowEliteInstancePage(int currentPanel)
    {
        Debug.LogWarning("currentPanel:" + currentPanel);
        _nowPage = currentPanel;
        SetDianL();
        _uiMove.m_Panel.clipRange = new Vector4((_nowPage - 1) * 700, 0, 700, 530);
    }

    /// <summary>
    /// Fills one frame (index) with the monsters of one page. All eight slots are hidden first,
    /// filling stops at the end of the id list, and monsters unknown to the table leave their slot
    /// hidden.
    /// </summary>
    void SetFbMonster(int index, int page)
    {
        GameObject panelFrameObj = _instanceUI.transform.FindChild("SelectMove/SelectMovePanel/PanelFrame" + index).gameObject;
        for (int i = 0; i < 8; i++)
        {
            panelFrameObj.transform.FindChild("GameObject/" + (i + 1)).gameObject.SetActive(false);
        }

        for (int i = 0; i < 8; i++)
        {
            int monsterIndex = 8 * (page - 1) + i;
            if (monsterIndex >= _monsterid.Length)
                break;

            if (!MainScript.GetDataBase.monster.ContainsKey(_monsterid[monsterIndex]))
            {
                continue;
            }
            Transform frameTrans = panelFrameObj.transform.FindChild("GameObject/" + (i + 1));
            frameTrans.gameObject.SetActive(true);
            BaseMonsterTemplate monster = MainScript.GetDataBase.monster[_monsterid[monsterIndex]];
            GameObject lj_icon = panelFrameObj.transform.FindChild("GameObject/" + (i + 1) + "/Icon").gameObject;
            UIEventListener.Get(lj_icon).onClick += _onClickMonster;
            UISprite lj_icon_sprite = lj_icon.GetComponent<UISprite>();
            if (lj_icon_sprite == null)
                continue;

            GameObject lockObj = panelFrameObj.transform.FindChild("GameObject/" + (i + 1) + "/Lock").gameObject;
            if (lockObj == null)
                continue;

            // Monsters beyond the progress index show the lock in place of the icon, so they
            // cannot be clicked.
            if (monsterIndex > _currentIndex)
            {
                lockObj.SetActive(true);
                lj_icon.gameObject.SetActive(false);
            }
            else
            {
                lockObj.SetActive(false);
                lj_icon.gameObject.SetActive(true);
            }

            lj_icon_sprite.spriteName = monster.m_strHead;
            lj_icon_sprite.color = Color.white;

            GameObject lj_label = panelFrameObj.transform.FindChild("GameObject/" + (i + 1) + "/Label").gameObject;
            UILabel lj_label_label = lj_label.GetComponent<UILabel>();
            if (lj_label_label == null)
                continue;
            lj_label_label.text = monster.m_strName;

            GameObject lj_killLabel = panelFrameObj.transform.FindChild("GameObject/" + (i + 1) + "/KillLabel").gameObject;
            UILabel lj_killLabel_killLabel = lj_killLabel.GetComponent<UILabel>();
            if (lj_killLabel_killLabel == null)
                continue;
            MonsterManager.MonsterInfo info = MonsterManager.GetMonster(_monsterid[monsterIndex]);
            if (info != null)
            {
                // Shows the kill count against a fixed 3, and 0 when there is no record.
                lj_killLabel_killLabel.text = info.Kill + " / 3";
            }
            else
            {
                lj_killLabel_killLabel.text = "0 / 3";
            }

            int monomonsterid = MainScript.GetAnchor.GetComponent<UITask>().m_targetMonsterId;
            UISprite selectSprite = panelFrameObj.transform.FindChild("GameObject/" + (i + 1) + "/SelectSprite").GetComponent<UISprite>();
            selectSprite.enabled = false;

            GameObject fubenquan = panelFrameObj.transform.FindChild("GameObject/" + (i + 1) + "/FuBenQuan").gameObject;
            fubenquan.SetActive(false);
            // The monster at the progress index gets the selection sprite and marker, and the
            // UITask target is reset to 0.
            if (_currentIndex == monsterIndex)
            {
                selectSprite.enabled = true;
                fubenquan.SetActive(true);
                MainScript.GetAnchor.GetComponent<UITask>().m_targetMonsterId = 0;
            }
        }
    }

    /// <summary>
    /// The dot for the current page gets pio_01 and every other dot gets pio_02.
    /// </summary>
    void SetDianL()
    {
        for (int i = 0; i < _listDian.Count; i++)
        {
            if (_nowPage - 1 == i)
            {
                _listDian[i].spriteName = "pio_01";
            }
            else
            {
                _listDian[i].spriteName = "pio_02";
            }
        }
    }

    /// <summary>
    /// Shows current energy over a fixed 120.
    /// </summary>
    void SetTiLi()
    {
        UILabel tiliLabel = _instanceUI.transform.Find("TiLiLabel").GetComponent<UILabel>();
        tiliLabel.text = string.Format("{0}/120", _GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_SPRITE]);
    }

    /// <summary>
    /// Refreshes the energy label while the window is open and does nothing when it is closed.
    /// </summary>
    public void UpdateSpirit()
    {
        if (_instanceUI == null)
        {
            return;
        }
        SetTiLi();
    }

    /// <summary>
    /// Targets the first monster and opens its detail. This needs the window to be open so that
    /// _monsterid and the sub-window exist.
    /// </summary>
    public void EliteInstanceGuidance()
    {
        BattleHandle.m_targetId = _monsterid[0];
        ShowMonsterInfo(BattleHandle.m_targetId);
    }

    /// <summary>
    /// Enters a battle with the stored target id, the same as the fight button.
    /// </summary>
    public void EliteInstanceGuidance02()
    {
        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.Monster;
        MainScript.GetAnchor.GetComponent<BattleHandle>().SendEnterRaid2(BattleHandle.m_targetId);
    }

    /// <summary>
    /// Stops when today's purchase count has reached the VIP tier's limit. The cost is taken from
    /// the first buySpirit entry, in enumeration order, whose m_count is at least the purchase
    /// count. For example, with 3 purchases and entries of count 2 and then 5, the cost is the
    /// second entry's m_rmb. If no entry matches, the cost stays 0. The buy request is sent only
    /// after the price is confirmed.
    /// </summary>
    public void OnClickBuyTiLiBtn()
    {
        int buyCount = _GameSocket.m_shopMessage.m_buySpiritCount;//购买次数
        int currentVip = _GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;

        BaseVipTemplate vt = MainScript.GetDataBase.vip[currentVip];
        Debug.LogError(buyCount);
        if (buyCount >= vt.m_spirit)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("今日购买次数已用完，更多购买次数请升级VIP", "充值", OpenVip);
            return;
        }

        int cost = 0;
        int currentGold = _GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
        foreach (var info in MainScript.GetDataBase.buySpirit)
        {
            if (buyCount <= info.Value.m_count)
            {
                cost = info.Value.m_rmb;
                break;
            }
        }
        if (cost > currentGold)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("钻石不足，无法购买！充值可获得更多钻石！", "充值", new UIGamePromptHandle.OkCallBack(OpenVip));
            return;
        }

        string buyStr = string.Format("花费{0}钻购买120点体力？", cost);
        MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow(buyStr, "确定", SendBuySpirit);
    }

    void OpenVip()
    {
        MainScript.GetAnchor.GetComponent<UIGameVipHandle>().OpenVipWindowReq();
    }

    /// <summary>
    /// Writes a message header with a zero-length body and the codes 17 and 3, then sends it.
    /// Energy is not changed here, and the label refreshes through UpdateSpirit.
    /// </summary>
    void SendBuySpirit()
    {
        MainScript.m_GameSocket.m_SendCache.BeginWrite(MainScript.m_GameSocket.GetByteLenght(0, 0), 17, 3);
        MainScript.m_GameSocket.m_SendCache.EndWrite();
        MainScript.m_GameSocket.Send();
    }
}
