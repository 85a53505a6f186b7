/*
 * Runs the partner panel of a Unity and NGUI game UI: it loads the panel prefab, builds a sorted
 * partner list and shows list rows, a summon view and four detail tabs (skill, training, intimacy
 * and star-up). GetSortedPartnerList puts partners ready to summon first, then owned partners with
 * fighters ahead of resting ones, then partners not yet summonable, and records the size of each
 * group. Button handlers check local conditions and write requests into the shared GameSocket send
 * cache. ReceiveData routes each server reply to a handler that reads the result node on
 * m_GameSocket.m_partnerMessage, patches the matching m_SortList entry and redraws. The handlers
 * share the selected index parOne, the group counts and eatDan, and UpdateGetPartnerInfo must open
 * the window and cache its child objects before any tab handler runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The selection is held as a position in m_SortList, not as an ID, so every re-sort has to be
/// followed by finding the partner again from its instance ID, which ProcBattle, ProcRest and
/// ProcInvite do.
/// </summary>
public class UIGamePartnerHandle : MonoBehaviour
{
    /// <summary>
    /// Layer given to every instantiated list row, its direct children and model meshes, so they
    /// draw on the same layer as the rest of the panel.
    /// </summary>
    private const int LAYER_UI = 8;
    /// <summary>
    /// Total dan count at full intimacy: GetEatDan adds 10 for level 2 and 30 for level 3, and the
    /// three bands hold 10, 20 and 30 dans, so 10 + 20 + 30 = 60.
    /// </summary>
    private const int MAX_DAN = 60;
    /// <summary>
    /// The battle count label writes the literal 5 rather than reading this constant.
    /// </summary>
    private const int MAX_BATTLE_PARTNER = 5;
    private const int DAN_TID = 50001;
    private const int TRAIN_SILVER = 150000;
    private const int TRAIN_GOLD_1 = 3;
    /// <summary>
    /// Besides the gold needed for high training, this value 10 also marks the end of the first
    /// intimacy band in GetEatDan, Partner_Close, Partner_ClosePrompt and GetTrainProperty.
    /// </summary>
    private const int TRAIN_GOLD_2 = 10;

    public GameSocket m_GameSocket;
    public PartnerUI m_partnerUI;

    /// <summary>
    /// Set to true when the window is created and cleared by Update once the window reference
    /// becomes null.
    /// </summary>
    public bool m_IsPanelOpen;
    /// <summary>
    /// When nonzero, UpdateGetPartnerInfo treats it as an item ID and selects the partner that item
    /// grants; it is not cleared here.
    /// </summary>
    public int m_openWndType;
    /// <summary>
    /// A value of 1 makes the next UpdateGetPartnerInfo open the intimacy tab; it is reset to 0
    /// after every such call.
    /// </summary>
    public int OpenType;

    public UIGamePartnerHandle()
    { 
    }

    //侠义丹的培育
    private GameObject m_partnerWindow, m_MsgPartnerWnd, PartnerInvite, PartnerInviteBagd, PartnerClose, PartnerInherit;
    private GameObject PartnerMain, PartnerTrain, PartnerMove, PartnerMovRa;
    private GameObject PartnerInhFlash, PartnerCloseHea, PartnerCloseBod, PartnerMovBoth, PartnerSkillLevelup;
	
	/// <summary>
	/// Chosen by Partner_Close, Partner_ListInvite and Partner_TrianWay_Event, and sent as the
	/// level argument of SendTrainPartner.
	/// </summary>
	short trainType = 1;//1 银，2 金，3黄金
    //侠义丹的培育 结束

    //share
    private GameObject m_Show, m_ShowOne;
    /// <summary>
    /// Resource path of the model now held in m_ShowOne; Partner_ModelOne compares against it so
    /// the same model is not loaded twice.
    /// </summary>
    private string         s_ShowOne;
    private GameObject  m_ShowTwo;
    private string         s_ShowTwo;
    /// <summary>
    /// parOne is the index of the selected partner in m_SortList and almost every handler reads
    /// m_SortList[parOne]; parTwo is the second partner of a star-up pair and becomes -1 when
    /// CalcPartnerCanInherit finds none.
    /// </summary>
    private int                   parOne, parTwo;
    /// <summary>
    /// Number of m_SortList entries with sInvited == 1; Partner_Chose_Event uses it with
    /// _readySummonNum to bound paging through owned partners.
    /// </summary>
    private int                   nInvited;
    /// <summary>
    /// Group sizes recorded by GetSortedPartnerList: indices below _readySummonNum are ready to
    /// summon and the next _haveSummonNum indices are owned partners.
    /// </summary>
    private int                   _haveSummonNum;
    private int                   _readySummonNum;
    /// <summary>
    /// Total dans eaten by the selected partner, recomputed by GetEatDan from intimacy level and
    /// sChivalrous; compared with 10, 30 and MAX_DAN in several places.
    /// </summary>
    private int                   eatDan;
    /// <summary>
    /// Bag count of item 60009, refreshed by Partner_Close and checked by
    /// Partner_CloseStarUpgrade_Event when auto buy is off.
    /// </summary>
    private int                   countDan;
    /// <summary>
    /// Number of partners both invited and fighting, shown as the count out of 5 on the list
    /// background.
    /// </summary>
    private int                   nOutStartPos;
    /// <summary>
    /// Auto buy toggle holding 0 or 1; OpenPartnerWindow resets it to 0 and Partner_Buy_Event flips
    /// it.
    /// </summary>
    private int                   nAutoBuy;
    /// <summary>
    /// Cursor of the cyclic search in CalcPartnerCanInherit; starting at -1 makes the first forward
    /// step look at index 0.
    /// </summary>
    private int                   m_preInheritIndex = -1;
    /// <summary>
    /// Tab reopened when an owned partner is picked: 0 skill, 1 training, 2 intimacy, 3 star-up.
    /// </summary>
    private int                   m_curMainIndex = 3;
	/// <summary>
	/// Per-attribute training cap, overwritten from the partner's quality by GetMaxTrainValue
	/// before Partner_Train or Partner_Inherit use it.
	/// </summary>
	int MAX_TRAIN_VALUE = 200;
    /// <summary>
    /// Set by Partner_Inherit and read by Partner_Inherit_Event to decide whether the star-up
    /// request is sent.
    /// </summary>
    private bool              _isEnoughChip;
    /// <summary>
    /// Index recorded when a star-up request is sent; UpdateGetPartnerInfo selects it again once
    /// the UpPartner reply has set _isUpStarResult.
    /// </summary>
    private int                   _upStarIndex;
    private bool              _isUpStarResult;
    private int[]                 sumBase = new int[5];
    /// <summary>
    /// Training deltas shown in the training tab, in the order vitality, health, strong, stamina,
    /// dexterity.
    /// </summary>
    private int[]                 propty = new int[5];
    //伙伴录入初始化
    public static int s_newPartnerID = 0;

    /// <summary>
    /// Static, so the list outlives the window and is shared by every instance of this component;
    /// positions change each time GetSortedPartnerList rebuilds it.
    /// </summary>
    private static List<PartnerNode> m_SortList = new List<PartnerNode>();

    /// <summary>
    /// Caches the socket; every Send method and most handlers use m_GameSocket, so they rely on
    /// Start having run.
    /// </summary>
    private void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
    }

    /// <summary>
    /// Polls each frame so the open flag follows the window's lifetime whichever handler destroys
    /// it.
    /// </summary>
    private void Update()
    {
        if (m_partnerWindow == null)
            m_IsPanelOpen = false;
    }

    /// <summary>
    /// Creates the main and unlock windows only when missing, but looks up the child panels on
    /// every call so the cached references always belong to the current window instance.
    /// </summary>
    private void OpenPartnerWindow()
    {
        if (m_partnerWindow == null)
        {
            m_partnerWindow = LoadResources.GetResourceObject("Windows/PartnerPanel/PartnerPanel_New", MainScript.GetAnchor.transform);
            m_partnerUI = m_partnerWindow.GetComponent<PartnerUI>();
            m_IsPanelOpen = true;
            MainScript.SetCurOpenUI(m_partnerWindow);
        }
        if (m_MsgPartnerWnd == null)
            m_MsgPartnerWnd = LoadResources.GetResourceObject("Windows/PartnerPanel/PartnerUnlockPanel", MainScript.GetAnchor.transform); 
        // Each opening starts with auto buy off and the star-up tab as the default tab.
        nAutoBuy = 0;

        m_curMainIndex = 3;
        // Parks the unlock window off screen at x = 2000 instead of hiding it.
        m_MsgPartnerWnd.transform.localPosition = new Vector3(2000, 0, 0);
        PartnerInvite = m_partnerWindow.transform.FindChild("ZhaoHuan").gameObject;
        PartnerInviteBagd = m_partnerWindow.transform.FindChild("PartnerInviteBackground").gameObject;
        PartnerClose = m_partnerWindow.transform.FindChild("PartnerClose").gameObject;
        PartnerInherit = m_partnerWindow.transform.FindChild("PartnerInherit").gameObject;
        PartnerMain = m_partnerWindow.transform.FindChild("PartnerMain").gameObject;
        PartnerTrain = m_partnerWindow.transform.FindChild("PartnerTrain").gameObject;
        PartnerMove = m_partnerWindow.transform.FindChild("PartnerMove").gameObject;
        PartnerMovRa = PartnerMove.transform.FindChild("MoveSkillLevelup").gameObject;
    }

    /// <summary>
    /// Rebuilds m_SortList from server data, counts the invited entries, then creates rows and
    /// refreshes them; the rows must exist first because UpdatePartnerList finds them by name.
    /// </summary>
    public void Partner_Initial_Data()
    {
        nInvited = 0;
        m_SortList = this.GetSortedPartnerList();
        for (int i = 0; i < m_SortList.Count; i++)
        {
            if (m_SortList[i].sInvited == 1)
            {
                nInvited++;
            }
        }
        Debug.Log("nSwash:" + nInvited + " partnerList:" + m_SortList.Count);
        nOutStartPos = GetBattlePartnerNum();
        LoadPartnerList();
        UpdatePartnerList();
    }

    /// <summary>
    /// Recounts and redraws without re-sorting, so it relies on the handler that ran before it to
    /// have rebuilt m_SortList if the order changed.
    /// </summary>
    private void UpdatePartnerData()
    {
        nInvited = 0;
        for (int i = 0; i < m_SortList.Count; i++)
        {
            if (m_SortList[i].sInvited == 1)
            {
                nInvited++;
            }
        }
        nOutStartPos = GetBattlePartnerNum();
        UpdatePartnerList();
    }

    /// <summary>
    /// Rows are created only while the panel has no children, so later calls leave the existing
    /// rows alone and UpdatePartnerList refreshes them through their PartnerItem names.
    /// </summary>
    private void LoadPartnerList()
    {
        Transform content = PartnerInviteBagd.transform.FindChild("PartnerPanel");
        if (content.childCount != 0)
        {
            return;
        }

        GameObject partnerItem = Resources.Load("Windows/PartnerPanel/PartnerItem") as GameObject;
        for (int i = 0; i < m_SortList.Count; i++)
        {
            GameObject item = Instantiate(partnerItem) as GameObject;
            // Only the row and its direct children get the UI layer; deeper descendants keep the
            // prefab's layers.
            item.layer = LAYER_UI;
            for (int j = 0; j < item.transform.childCount; j++)
            {
                item.transform.GetChild(j).gameObject.layer = LAYER_UI;
            }
            // The name carries the list index, which is how UpdatePartnerList finds the row again.
            item.name = "PartnerItem" + i;
            item.transform.parent = content;
            // Rows stack downward 90 units apart: row 0 sits at y = 180, row 2 at y = 0, row 4 at
            // y = -180.
            item.transform.localPosition = new Vector3(-64, 180 + i * -90, -2);
            item.transform.localScale = new Vector3(1, 1, 1);

            int tid = m_SortList[i].nTemplateID;
            // A row whose template is missing stays in the panel with its prefab defaults and no
            // button index set.
            if (!MainScript.GetDataBase.partner.ContainsKey(tid))
            {
                continue;
            }
            BasePartnerTemplate partnerTemplate = MainScript.GetDataBase.partner[tid];
            //设置名字按钮的信息
            Transform infoButton = item.transform.FindChild("InfoButton");

            //设置名字
            UILabel label = infoButton.FindChild("LabelName").GetComponent<UILabel>();
            label.text = partnerTemplate.m_strName;
            short invited = m_SortList[i].sInvited;
            // sInvited takes -1, 0 or 1 in this code; only -1 gets the dark label colour.
            label.color = invited == -1 ? GameColor.BTN_DARK : GameColor.BTN_YELLOW;
            //设置出战标记
            infoButton.FindChild("SpBattle").gameObject.SetActive(m_SortList[i].sIsFight == 1 ? true : false);
            //设置背景按钮
            string spName = invited == -1 ? "btnl_03" : "btnl_02";
            // The selected row gets its own background regardless of invite state.
            if (parOne == i)
                spName = "btnl_01";
            infoButton.FindChild("SpBg").GetComponent<UISprite>().spriteName = spName;
            //设置头像图标
            infoButton.FindChild("SpHead").GetComponent<UISprite>().spriteName = partnerTemplate.m_strNormalID;
            infoButton.FindChild("SpHead").GetComponent<UISprite>().color = invited == -1 ? Color.gray : Color.white;

            //设置可招募标记
            if (i < _readySummonNum)
            {
                infoButton.Find("Summon").gameObject.SetActive(true);
            }
            else
            {
                infoButton.Find("Summon").gameObject.SetActive(false);
            }

            // The button carries the list index, so clicks resolve to a position in m_SortList
            // rather than to a partner ID.
            infoButton.GetComponent<UIGameButtonMessage>().index = i;

            //一下设置星星
            Transform starPanel = item.transform.FindChild("StarPanel");
            int starNum = partnerTemplate.m_nQuality;
            // Five star slots are always visited; slots at or above the quality are hidden, so a
            // quality of 3 shows Star0 to Star2.
            for (int j = 0; j < 5; j++)
            {
                Transform star = starPanel.FindChild("Star" + j);
                star.gameObject.SetActive(j < starNum ? true : false);
                if (invited == -1)
                {
                    star.GetComponent<UISprite>().spriteName = "star_02";
                }
                else
                {
                    // Gray is applied for sInvited 0 but never set back to white here;
                    // UpdatePartnerList sets the colour in both cases.
                    if (invited == 0)
                    {
                        star.GetComponent<UISprite>().color = Color.gray;
                    }
                    star.GetComponent<UISprite>().spriteName = "star_01";
                }
            }
        }
    }

    /// <summary>
    /// Redraws the rows built by LoadPartnerList with the current data, with two differences: an
    /// uninvited entry gets the head_blank icon, and star colours are set for both invite states;
    /// the summon marker is not touched.
    /// </summary>
    private void UpdatePartnerList()
    {
        Transform content = PartnerInviteBagd.transform.FindChild("PartnerPanel");
        for (int i = 0; i < m_SortList.Count; i++)
        {

            int tid = m_SortList[i].nTemplateID;
            if (!MainScript.GetDataBase.partner.ContainsKey(tid))
            {
                continue;
            }

            // Assumes LoadPartnerList made a row for this index; if the list grew after the rows
            // were built, FindChild returns null here.
            Transform item = content.FindChild("PartnerItem" + i);
            BasePartnerTemplate partnerTemplate = MainScript.GetDataBase.partner[tid];

            //设置名字按钮的信息
            Transform infoButton = item.transform.FindChild("InfoButton");

            //设置名字
            UILabel label = infoButton.FindChild("LabelName").GetComponent<UILabel>();
            label.text = partnerTemplate.m_strName;
            short invited = m_SortList[i].sInvited;
            label.color = invited == -1 ? GameColor.BTN_DARK : GameColor.BTN_YELLOW;
            //设置出战标记
            infoButton.FindChild("SpBattle").gameObject.SetActive(m_SortList[i].sIsFight == 1 ? true : false);
            //设置背景按钮
            string spName = invited == -1 ? "btnl_03" : "btnl_02";
            if (parOne == i)
                spName = "btnl_01";

            infoButton.FindChild("SpBg").GetComponent<UISprite>().spriteName = spName;


            //设置头像图标
            string headIcon = invited == -1 ? "head_blank" : partnerTemplate.m_strNormalID;
            infoButton.FindChild("SpHead").GetComponent<UISprite>().spriteName = headIcon;
            infoButton.FindChild("SpHead").GetComponent<UISprite>().color = invited == -1 ? Color.gray : Color.white;

            infoButton.GetComponent<UIGameButtonMessage>().index = i;

            //一下设置星星
            Transform starPanel = item.transform.FindChild("StarPanel");
            int starNum = partnerTemplate.m_nQuality;
            for (int j = 0; j < 5; j++)
            {
                Transform star = starPanel.FindChild("Star" + j);
                star.gameObject.SetActive(j < starNum ? true : false);
                if (invited == -1)
                {
                    star.GetComponent<UISprite>().spriteName = "star_02";
                }
                else
                {
                    star.GetComponent<UISprite>().color = invited == 0 ? Color.gray : Color.white;
                    star.GetComponent<UISprite>().spriteName = "star_01";
                }
            }
        }
    }

    /// <summary>
    /// Sends a single intimacy step (type 0). With auto buy off at least one dan must be in the
    /// bag; with auto buy on the request goes out with auto set to 1 whatever the stock, and the
    /// server reply decides.
    /// </summary>
    public void Partner_CloseStarUpgrade_Event()
    {
        // Stops at 60 eaten dans, where all three intimacy bands are full.
        if (eatDan >= MAX_DAN)
        {
            Debug.Log("该伙伴亲密度已到最高级！");
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("该伙伴亲密度已到最高级！", new Vector3(0, 0, -0.1f));
            return;
        }
        if (nAutoBuy == 0)
        {
            if (countDan < 1)
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("侠义丹不足！", new Vector3(0, 0, -0.1f));
                return;
            }
            SendLevelupPartner(m_SortList[parOne].nInstanceID, 0);
        }
        else if (nAutoBuy == 1)
        {
            SendLevelupPartner(m_SortList[parOne].nInstanceID, 0, 1);
        }
    }

    /// <summary>
    /// Returns the buy price of item DAN_TID, or 0 when the item table has no such entry; both
    /// branches give m_nBuyp.
    /// </summary>
    private int GetDanPrice()
    {
        int nPrice = 0;
        if (MainScript.GetDataBase.item.ContainsKey(DAN_TID))
        {
            BaseItemTemplate item = MainScript.GetDataBase.item[DAN_TID];
            nPrice = item.m_nBuyp;
            if (item.m_nDiscount != 0)
            {
                nPrice = item.m_nBuyp;
            }
        }
        return nPrice;
    }

    /// <summary>
    /// One-key upgrade (type 1) passes the auto buy flag through and does no local dan check.
    /// </summary>
    public void Partner_CloseOneKeyUpgrade_Event()
    {
        if (eatDan >= MAX_DAN)
        {
            Debug.Log("该伙伴亲密度已到最高级！");
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("该伙伴亲密度已到最高级！", new Vector3(0, 0, -0.1f));
            return;
        }
        SendLevelupPartner(m_SortList[parOne].nInstanceID, 1, (short)nAutoBuy);
    }

    /// <summary>
    /// Only the gold-paid mode is checked locally: when it lacks funds the pay chooser opens and no
    /// request goes out, while modes 1 and 2 go straight to the server.
    /// </summary>
    public void Partner_TrianButton_Event()
    {
        if (trainType == 2)
        {
            int silver = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];//换成金币钱
        }
        else if (trainType == 3)
        {
            int gold = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];//换成元宝
            // Inside this branch trainType is 3, so needgold is always TRAIN_GOLD_2; with 7 gold,
            // 7 < 10 opens the pay chooser.
            int needgold = trainType == 2 ? TRAIN_GOLD_1 : TRAIN_GOLD_2;
            if (gold < needgold)
            {
                MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
                return;
            }
        }

        SendTrainPartner(m_SortList[parOne].nInstanceID, trainType);
    }

    /// <summary>
    /// The reply arrives as ReceiveState.SavePartner and is handled by ProcSave.
    /// </summary>
    public void Partner_TrianSave_Event()
    {
        SendSavePartner(m_SortList[parOne].nInstanceID);
    }

    /// <summary>
    /// Moves the window off screen before destroying it; Update clears m_IsPanelOpen on the next
    /// frame, and the next OpenPartnerWindow sets the tab back to 3.
    /// </summary>
    public void PartnerClose_Event()
    {
        m_curMainIndex = 0;
        m_partnerWindow.transform.localPosition = new Vector3(0.0f, 2000.0f, -5.0f);
        DestroyObject(m_partnerWindow);
        m_partnerWindow = null;

        // Releases assets the closed window held and forces a collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false);
    }

    /// <summary>
    /// Attaches each entry's template again; it indexes the table directly with no ContainsKey
    /// check, so a missing template ID throws.
    /// </summary>
    public void InitPartnerTemplate()
    {
        if (m_SortList != null)
        {
            foreach (PartnerNode node in m_SortList)
            {
                node.tpPartner = MainScript.GetDataBase.partner[node.nTemplateID];
            }
        }
    }

    /// <summary>
    /// Builds the display order: synthesized entries ready to summon, then owned server entries
    /// with fighters first, then synthesized entries still short of chips; each group is sorted
    /// with CompareByID. With 2 ready, 3 owned of which 1 fights, and 4 locked, indices 0-1 are
    /// ready, 2 is the fighter, 3-4 are resting, 5-8 are locked.
    /// </summary>
    public List<PartnerNode> GetSortedPartnerList()
    {
        List<PartnerNode> result = new List<PartnerNode>();
        List<PartnerNode> hasPartnerList = new List<PartnerNode>();
        List<PartnerNode> unSummonList = new List<PartnerNode>();
        List<PartnerNode> readySummonList = new List<PartnerNode>();
        PartnerInfoNode partnerInfo = m_GameSocket.m_partnerMessage.m_partnerInfoNode;
        List<int> haveGroup = new List<int>();
        // Only server entries with sInvited == 1 reach the result from this loop; their groups are
        // recorded so a summonable template from an owned group is not offered again.
        foreach (PartnerNode p0 in partnerInfo.arrPartner)
        {
                // Every server entry gets its template attached; a template ID missing from the
                // table throws here.
                p0.tpPartner = MainScript.GetDataBase.partner[p0.nTemplateID];

            if (p0.sInvited == 1)
            {
                // These are the same PartnerNode objects held in arrPartner, so later flag changes
                // on m_SortList entries are also seen by GetBattlePartnerNum and the next sort.
                hasPartnerList.Add(p0);
                haveGroup.Add(p0.tpPartner.m_nGroup);
            }
        }
        List<PartnerNode> hasPartnerInFight = new List<PartnerNode>();
        List<PartnerNode> hasPartnerNotInFight = new List<PartnerNode>();
        foreach (PartnerNode p in hasPartnerList)
        {
            if (p.sIsFight == 1)
            {
                hasPartnerInFight.Add(p);
            }
            else
            {
                hasPartnerNotInFight.Add(p);
            }
        }
        hasPartnerInFight.Sort(PartnerNode.CompareByID);
        hasPartnerNotInFight.Sort(PartnerNode.CompareByID);
        // Rebuilds the owned list so fighting partners come before resting ones.
        hasPartnerList.Clear();
        foreach (PartnerNode p in hasPartnerInFight)
        {
            hasPartnerList.Add(p);
        }
        foreach (PartnerNode p in hasPartnerNotInFight)
        {
            hasPartnerList.Add(p);
        }

        //存放所有可召唤伙伴
        Dictionary<int, BasePartnerTemplate> summonPartner = new Dictionary<int, BasePartnerTemplate>();
        // Keyed by group; if two templates with a nonzero m_nSummon share a group, Dictionary.Add
        // throws on the second.
        foreach (KeyValuePair<int, BasePartnerTemplate> kv in MainScript.GetDataBase.partner)
        {
            BasePartnerTemplate p = kv.Value;
            if (p.m_nSummon != 0)
            {
                summonPartner.Add(p.m_nGroup, p);
            }
        }
        BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
        foreach (KeyValuePair<int, BasePartnerTemplate> kv in summonPartner)
        {
            int id = kv.Value.m_nId;
            int group = kv.Value.m_nGroup;
            bool bhaveInGroup = false;
            foreach (int i in haveGroup)
            {
                if (group == i)
                {
                    bhaveInGroup = true;
                }
            }
            // A template is offered only when the server holds no partner for it and no owned
            // partner shares its group.
            if (!partnerInfo.ContainsPartner(id))
            {
                if (!bhaveInGroup)
                {
                    BasePartnerTemplate p = kv.Value;
                    // Synthesized nodes copy their stats from the template and get no nInstanceID
                    // here, which is what several handlers test to tell them from owned partners.
                    PartnerNode pn = new PartnerNode();
                    pn.nTemplateID = id;
                    pn.sQuality = (short)p.m_nQuality;
                    pn.sIntimacy = (short)p.m_nIntimacy;
                    pn.sTotalVitality = (short)p.m_nVitality;
                    pn.sTotalHealth = (short)p.m_nHealth;
                    pn.sTotalStrong = (short)p.m_nStrong;
                    pn.sTotalStamina = (short)p.m_nStamina;
                    pn.sTotalDexterity = (short)p.m_nDexterity;
                    pn.sSkillLevel = (short)p.m_nSkillLevel;
                    // Drops the first and last characters, splits on the full-width comma and
                    // picks the entry at the skill level; a value such as (3，7) becomes 3 and 7,
                    // and skill level 1 picks 7. A shorter list or a non-numeric entry throws.
                    string tempdan = p.m_strChivalrous.Substring(1, p.m_strChivalrous.Length - 2);
                    string[] tempdanArr = tempdan.Split('，');
                    pn.sChivalrous = short.Parse(tempdanArr[pn.sSkillLevel]);
                    pn.tpPartner = kv.Value;
                    int itemid = p.m_nNeedItem;
                    int cnt = 0;
                    // Adds every bag stack of the chip item, so two stacks of 4 and 6 count as 10.
                    for (int i = 0; i < bagInfoNode.sItemNum; i++)
                    {
                        if (bagInfoNode.itemArr[i].nTemplateID == itemid)
                        {
                            cnt += bagInfoNode.itemArr[i].sNum;
                        }
                    }
                    //判断是否达到所需的伙伴碎片数目
                    if (cnt >= p.m_nNeedItemCount)
                    {
                        readySummonList.Add(pn);
                    }
                    else
                    {
                        unSummonList.Add(pn);
                    }
                }
            }
        }
        // Both synthesized groups are sorted so rows keep a stable order between rebuilds.
        unSummonList.Sort(PartnerNode.CompareByID);
        readySummonList.Sort(PartnerNode.CompareByID);
        foreach (PartnerNode t in readySummonList)
        {
            result.Add(t);
        }
        foreach (PartnerNode t in hasPartnerList)
        {
            result.Add(t);
        }
        foreach (PartnerNode t in unSummonList)
        {
            result.Add(t);
        }
        // These counts mark the group boundaries that the row markers, Partner_Button_Event and
        // Partner_Chose_Event rely on.
        _readySummonNum = readySummonList.Count;
        _haveSummonNum = hasPartnerList.Count;

        return result;
    }

    /// <summary>
    /// Routes a reply to its handler and then always recounts and redraws, including when the
    /// handler returned early on an error code.
    /// </summary>
    public void Partner_Operate_Initate(PartnerPperationType type)
    {
        switch (type)
        {
            case PartnerPperationType.PARTNER_INHERIT_REQ:
                ProcInherit();
                break;
            case PartnerPperationType.PARTNER_TRAIN_REQ:
                Partner_Train(m_SortList[parOne], parOne, 0);
                break;
            case PartnerPperationType.PARTNER_BATTLE_REQ:
                ProcBattle();
                break;
            case PartnerPperationType.PARTNER_REST_REQ:
                ProcRest();
                break;
            case PartnerPperationType.PARTNER_INVITE_REQ:
                ProcInvite();
                break;
            case PartnerPperationType.PARTNER_ACTIVE_SKILL_REQ:
                ProcActiveSkill();
                break;

        }
        UpdatePartnerData();//更新所用数据和界面
    }

    /// <summary>
    /// On success the server sends new stats for both partners: the From values go to the entry at
    /// parTwo and the To values to the entry at parOne, so both indices must still point at the
    /// pair chosen before the request.
    /// </summary>
    private void ProcInherit()
    {
        PartnerInheritNode ptInheiritNode = m_GameSocket.m_partnerMessage.m_inheritPartnerNode;
        short result = ptInheiritNode.sResult;

        /*	0	传承伙伴数据错误
            1	ok	
            2	伙伴不允许传承	
            3	金币不足
            4	战斗力不足*/

        if (result == 0)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("传承伙伴数据错误", new Vector3(0, 0, -0.1f));
            return;
        }
        else if (result == 2)
        {
            // Codes 2 and 4 return without any tip.
            return;
        }
        else if (result == 3)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("金币不足", new Vector3(0, 0, -0.1f));
            return;
        }
        else if (result == 4)
        {
            return;
        }
        m_SortList[parTwo].sTotalVitality = ptInheiritNode.sFromTotalVitality;
        m_SortList[parTwo].sTotalHealth = ptInheiritNode.sFromTotalHealth;
        m_SortList[parTwo].sTotalStrong = ptInheiritNode.sFromTotalStrong;
        m_SortList[parTwo].sTotalStamina = ptInheiritNode.sFromTotalStamina;
        m_SortList[parTwo].sTotalDexterity = ptInheiritNode.sFromTotalDexterity;

        m_SortList[parTwo].sGotVitality = ptInheiritNode.sFromGotVitality;
        m_SortList[parTwo].sGotHealth = ptInheiritNode.sFromGotHealth;
        m_SortList[parTwo].sGotStrong = ptInheiritNode.sFromGotStrong;
        m_SortList[parTwo].sGotStamina = ptInheiritNode.sFromGotStamina;
        m_SortList[parTwo].sGotDexterity = ptInheiritNode.sFromGotDexterity;

        m_SortList[parOne].sTotalVitality = ptInheiritNode.sToTotalVitality;
        m_SortList[parOne].sTotalHealth = ptInheiritNode.sToTotalHealth;
        m_SortList[parOne].sTotalStrong = ptInheiritNode.sToTotalStrong;
        m_SortList[parOne].sTotalStamina = ptInheiritNode.sToTotalStamina;
        m_SortList[parOne].sTotalDexterity = ptInheiritNode.sToTotalDexterity;

        m_SortList[parOne].sGotVitality = ptInheiritNode.sToGotVitality;
        m_SortList[parOne].sGotHealth = ptInheiritNode.sToGotHealth;
        m_SortList[parOne].sGotStrong = ptInheiritNode.sToGotStrong;
        m_SortList[parOne].sGotStamina = ptInheiritNode.sToGotStamina;
        m_SortList[parOne].sGotDexterity = ptInheiritNode.sToGotDexterity;

        // Redraws the star-up panel for the selected partner before playing the effect.
        Partner_Inherit(m_SortList[parOne], parOne, m_SortList[parTwo]);
        PartInheritEffect();
    }

    /// <summary>
    /// On success, the partner is marked as fighting on the shared node before the re-sort so it
    /// moves into the fighting group, then found again by instance ID because its index changes; a
    /// resting partner at index 4 can move to index 2.
    /// </summary>
    private void ProcBattle()
    {
        short result = m_GameSocket.m_partnerMessage.m_battlePartnerNode.sResult;
        if (result == 1)
        {
            Debug.Log("出战成功parOne" + parOne);
            int nInstanceID = m_GameSocket.m_partnerMessage.m_battlePartnerNode.nInstanceID;
            // GetPartnerIndex returns 0 when the ID is not in the list, so an unknown ID selects
            // the first entry.
            parOne = GetPartnerIndex(nInstanceID);
            m_SortList[parOne].sIsFight = 1;
            m_SortList = GetSortedPartnerList();
            parOne = GetPartnerIndex(nInstanceID);
            nOutStartPos = GetBattlePartnerNum();

            Partner_ListInvite(m_SortList[parOne], parOne);
            // UpdatePartnerBattle does not read its first argument; only the flag sets the
            // checkbox.
            UpdatePartnerBattle(parOne, true);
            Partner_AttrWordTips(m_SortList[parOne], true);
        }
        else if (result == 0)
        {
            //出战伙伴数目达到上限
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("出战伙伴到达上限，无法出战", new Vector3(0, 0, -0.1f));
        }
        else if (result == 2)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("伙伴已出战，不能重复设置", new Vector3(0, 0, -0.1f));
        }
        // Leaves the node at -1, which matches none of the three codes handled above.
        m_GameSocket.m_partnerMessage.m_battlePartnerNode.sResult = -1;
    }



    /// <summary>
    /// Reads no result code: it clears the fight flag on the shared node, re-sorts, finds the
    /// partner again by instance ID and floats its attributes as losses.
    /// </summary>
    private void ProcRest()
    {
        Debug.Log("处理休息:" + parOne + " parTwo:" + parTwo);
        int nInstanceID = m_GameSocket.m_partnerMessage.m_restPartnerNode.nInstanceID;
        parOne = GetPartnerIndex(nInstanceID);
        m_SortList[parOne].sIsFight = 0;
        m_SortList = GetSortedPartnerList();
        parOne = GetPartnerIndex(nInstanceID);
        nOutStartPos = GetBattlePartnerNum();
        Partner_ListInvite(m_SortList[parOne], parOne);
        UpdatePartnerBattle(m_SortList[parOne].tpPartner.m_nId, false);
        Partner_AttrWordTips(m_SortList[parOne], false);
    }

    /// <summary>
    /// Result 0 shows a failure tip; otherwise the entry is marked invited, the list rebuilt, the
    /// partner found again by ID and selected through Partner_Button_Event.
    /// </summary>
    private void ProcInvite()
    {
        PartnerInvitedNode partnerInvitedNode = m_GameSocket.m_partnerMessage.m_invitedPartnerNode;
        if (partnerInvitedNode.sResult == 0)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("邀请失败", new Vector3(0, 0, -0.1f));
            return;
        }
        int nInstanceID = m_GameSocket.m_partnerMessage.m_invitedPartnerNode.nInstanceID;
        parOne = GetPartnerIndex(nInstanceID);

        m_SortList[parOne].sInvited = 1;
        m_SortList = GetSortedPartnerList();
        parOne = GetPartnerIndex(nInstanceID);
        // Counted again here because the rebuilt list can hold a different set of invited entries.
        nInvited = 0;
        for (int i = 0; i < m_SortList.Count; i++)
        {
            if (m_SortList[i].sInvited == 1)
            {
                nInvited++;
            }
        }
        nOutStartPos = GetBattlePartnerNum();

        UpdatePartnerList();
        Debug.Log("邀请成功");
        Partner_ListInvite(m_SortList[parOne], parOne);
        Partner_Button_Event(parOne);
    }

    //保存之后发回克属性信息
    public void ProcSave()
    {
        //保存之后发送过来的的数据，索引应该不变
        PartnerSaveNode ptSaveNode = m_GameSocket.m_partnerMessage.m_savePartnerNode;
        // An instance ID of 0 is the failure marker for a save.
        if (ptSaveNode.nInstanceID == 0)
        {
            Debug.Log("保存失败+1");
            return;
        }

        parOne = GetPartnerIndex(ptSaveNode.nInstanceID);
        m_SortList[parOne].sTotalVitality = ptSaveNode.sTotalVitality;
        m_SortList[parOne].sTotalHealth = ptSaveNode.sTotalHealth;
        m_SortList[parOne].sTotalStrong = ptSaveNode.sTotalStrong;
        m_SortList[parOne].sTotalStamina = ptSaveNode.sTotalStamina;
        m_SortList[parOne].sTotalDexterity = ptSaveNode.sTotalDexterity;

        m_SortList[parOne].sGotVitality = ptSaveNode.sGotVitality;
        m_SortList[parOne].sGotHealth = ptSaveNode.sGotHealth;
        m_SortList[parOne].sGotStrong = ptSaveNode.sGotStrong;
        m_SortList[parOne].sGotStamina = ptSaveNode.sGotStamina;
        m_SortList[parOne].sGotDexterity = ptSaveNode.sGotDexterity;

        // Clearing the cached train node makes the next Partner_Train call, including the one
        // below, treat the partner as having no pending deltas.
        m_GameSocket.m_partnerMessage.m_trainPartnerNode.nInstanceID = 0;
        m_GameSocket.m_partnerMessage.m_trainPartnerNode.sGotVitality = 0;
        m_GameSocket.m_partnerMessage.m_trainPartnerNode.sGotHealth = 0;
        m_GameSocket.m_partnerMessage.m_trainPartnerNode.sGotStrong = 0;
        m_GameSocket.m_partnerMessage.m_trainPartnerNode.sGotStamina = 0;
        m_GameSocket.m_partnerMessage.m_trainPartnerNode.sGotDexterity = 0;

        Debug.Log("处理保存");
        // Type 1 hides the delta labels, so after a save only the arrows are shown.
        Partner_Train(m_SortList[parOne], parOne, 1);
    }

    /// <summary>
    /// Code 0 means the skill is already at the top, 2 means too little honour, and 1 stores the
    /// new level and redraws the skill tab; any other code does nothing.
    /// </summary>
    private void ProcActiveSkill()
    {
        int result = m_GameSocket.m_partnerMessage.m_activeSkillNode.sResult;
        if (result == 0)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("伙伴招式激活到顶级，无法再激活", new Vector3(0, 0, -0.1f));
            return;
        }
        else if (result == 2)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("没有足够的荣誉", new Vector3(0, 0, -0.1f));
            return;
        }
        else if (result == 1)
        {
            short nLevel = m_GameSocket.m_partnerMessage.m_activeSkillNode.sSkillLevel;
            m_SortList[parOne].sSkillLevel = nLevel;
            Partner_Move(m_SortList[parOne], parOne);
        }

    }

    /// <summary>
    /// Applies an intimacy reply: code 2 opens the pay chooser when auto buy was on or else shows a
    /// tip, code 3 means the cap; otherwise it computes the gain from the old values before
    /// overwriting them.
    /// </summary>
    public void UpdateIntimacyLevelup()
    {
        PartnerIntimacyNode ptIntNode = m_GameSocket.m_partnerMessage.m_intimacyPartnerNode;
        if (ptIntNode.sResult == 2)
        {
            if (nAutoBuy == 1)
            {//自动购买时弹出充值
                MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
            }
            else
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("没有足够的侠义丹", new Vector3(0, 0, -0.1f));
            }
            return;
        }

        if (ptIntNode.sResult == 3)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("与该伙伴的亲密度已达上限", new Vector3(0, 0, -0.1f));
            return;
        }

        this.eatDan = GetEatDan(ptIntNode.sIntimacy, ptIntNode.sChivalrous);
        Debug.Log("已使用的侠义丹数量:" + eatDan);
        // Both differences use the entry's values from before the reply, so they must be read
        // before the assignments below.
        int inc = ptIntNode.sIntimacy - m_SortList[parOne].sIntimacy;
        int chivalrous = ptIntNode.sChivalrous - m_SortList[parOne].sChivalrous;
        int inctrain = 0;
        // When the level changed, the gain is what was left to fill the old band: old intimacy 1
        // with 8 dans gives 1 × 10 - 8 = 2 dans, and 2 × 2 = 4 attribute points.
        if (inc != 0)//第一次升级亲密度的仙元丹数量
        {
            chivalrous = m_SortList[parOne].sIntimacy * TRAIN_GOLD_2 - m_SortList[parOne].sChivalrous;
        }
        // Two attribute points per dan, the same rate the intimacy prompt text shows.
        inctrain = chivalrous * 2;
        m_SortList[parOne].sIntimacy = ptIntNode.sIntimacy;
        m_SortList[parOne].sChivalrous = ptIntNode.sChivalrous;
        m_SortList[parOne].sTotalVitality = ptIntNode.sTotalVitality;
        m_SortList[parOne].sTotalHealth = ptIntNode.sTotalHealth;
        m_SortList[parOne].sTotalStrong = ptIntNode.sTotalStrong;
        m_SortList[parOne].sTotalStamina = ptIntNode.sTotalStamina;
        m_SortList[parOne].sTotalDexterity = ptIntNode.sTotalDexterity;
        Partner_Close(m_SortList[parOne], parOne);
        Partner_CloseWordTips(m_SortList[parOne], inctrain);
        // At the band edges 10, 30 and 60 the prompt text changes, so it is redrawn.
        if (eatDan == TRAIN_GOLD_2 || eatDan == 30 || eatDan == MAX_DAN)
        {
            Partner_ClosePrompt();
        }

    }

    // 将亲密度等级和侠义丹数量转化为已使用侠义丹的总数值
    private int GetEatDan(short intimacy, short dan)
    {
        int nEatDan = 0;
        switch (intimacy)
        {
            case 1:
                nEatDan = dan;
                break;
            case 2:
                nEatDan = TRAIN_GOLD_2 + dan;
                break;
            case 3:
                nEatDan = 30 + dan;
                break;
            default:
                break;
        }
        Debug.Log("亲密度:" + intimacy + " 侠义丹:" + dan);
        return nEatDan;
    }

    //接收伙伴信息并加载
    public void PartnerInviteMessage()
    {
        int templateID = m_GameSocket.m_partnerMessage.m_unlockPartnerNode.nTemplateID;
        if (templateID == 1070001)//屏蔽神官的消息通知
        {
            return;
        }
        if (BattleHandle.m_bBattleState)
        {
            return;
        }
    }

    /// <summary>
    /// After two seconds parks the unlock window off screen and destroys it, if it still exists.
    /// </summary>
    private System.Collections.IEnumerator ParInviteSetTime()
    {
        yield return new WaitForSeconds(2.0f);
        if (m_MsgPartnerWnd)
        {
            m_MsgPartnerWnd.transform.localPosition = new Vector3(2000, 0, 0);
            Destroy(m_MsgPartnerWnd);
            m_MsgPartnerWnd = null;
        }
    }

    /// <summary>
    /// Handles the full partner info reply: opens the window before building the data, because
    /// LoadPartnerList needs the cached panels, then selects index 0 or the partner just starred
    /// up.
    /// </summary>
    public void UpdateGetPartnerInfo()
    {
        OpenPartnerWindow();
        Partner_Initial_Data();
        int selectIndex = 0;
        // Set by the UpPartner reply with result 1; consumed here so the previous selection
        // survives the refresh.
        if (_isUpStarResult)
        {
            _isUpStarResult = false;
            selectIndex = _upStarIndex;
        }

        Partner_Button_Event(selectIndex);
        if (m_openWndType != 0)
        {
            //点击武林略的伙伴直接打开伙伴面板并显示伙伴信息
            OpenPartnerFromBag(m_openWndType);
        }
        if (OpenType == 1)
        {
            Partner_InvitListClose_Event(0);//按钮动画内容
        }
        OpenType = 0;
    }

    /// <summary>
    /// Reads the item template at itemId - 1 and selects the partner with its m_nGetPartner
    /// template; an unmatched template falls back to index 0.
    /// </summary>
    private void OpenPartnerFromBag(int itemId)
    {
        BaseItemTemplate item = MainScript.GetDataBase.item[(itemId - 1)];
        int tid = item.m_nGetPartner;
        int index = GetPartnerIndexByTemplateID(tid);
        Partner_Button_Event(index);
    }

    //点击侠义丹修炼菜单
    public void Partner_Close(PartnerNode ptNode, int index)
    {
        parOne = index;
        ParterCloseInfo(ptNode);

        UILabel ptCloseDanLabel = PartnerClose.transform.FindChild("DanLabel").GetComponent<UILabel>();
        countDan = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(60009);
        // Counts above 100000 are shown in units of ten thousand with integer division: 123456
        // shows as 12 followed by 万.
        if (countDan > 100000)
        {
            int tempyb = countDan / 10000;
            ptCloseDanLabel.text = tempyb + "万";
        }
        else
        {
            ptCloseDanLabel.text = countDan.ToString();
        }

        UILabel ptCloseVcoLabel = PartnerClose.transform.FindChild("VcoLabel").GetComponent<UILabel>();
        int goldCoin = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];

        //修改金币显示
        if (goldCoin > 100000)
        {
            int tempyb = goldCoin / 10000;
            ptCloseVcoLabel.text = tempyb + "万";
        }
        else
        {
            ptCloseVcoLabel.text = goldCoin.ToString();
        }

        UILabel labelMyDan = PartnerClose.transform.FindChild("eatDanLabel").GetComponent<UILabel>();
        UILabel labelSum = PartnerClose.transform.FindChild("goalDanLabel").GetComponent<UILabel>();
        // GameObject.Find searches by path only among active objects, so the intimacy panel must
        // be active when this runs.
        UILabel labelMediation = GameObject.Find("PartnerClose/wd_rsp_01").GetComponent<UILabel>();
        Transform heartPanel = PartnerClose.transform.FindChild("Heart");
        UISprite heartOne = heartPanel.FindChild("heart1").GetComponent<UISprite>();
        UISprite heartTwo = heartPanel.FindChild("heart2").GetComponent<UISprite>();
        UISprite heartThree = heartPanel.FindChild("heart3").GetComponent<UISprite>();
        UISlider progress = PartnerClose.transform.FindChild("PartnerCloseProgressBar").GetComponent<UISlider>();

        // The train mode is chosen from money and VIP: 1 by default, 2 with any gold, 3 from VIP
        // 6. Partner_ListInvite chooses the same way.
        trainType = 1;
        if (goldCoin > 0)
        {
            trainType = 2;
        }
        if (m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel >= 6)
        {
            trainType = 3;
        }
        Partner_TrianWay_Event(trainType);

        // Partners without an instance ID, the synthesized ones, keep whatever the progress area
        // showed before.
        if (ptNode.nInstanceID != 0)
        {
            eatDan = GetEatDan(ptNode.sIntimacy, ptNode.sChivalrous);
            // Bands: 0-9 dans out of 10, 10-29 shown as dans past 10 out of 20, 30-60 as dans past
            // 30 out of 30; 17 eaten shows 7/20 and a slider at 0.35.
            if (eatDan < TRAIN_GOLD_2 && eatDan >= 0)
            {
                labelSum.text = "10";
                labelMyDan.text = eatDan.ToString();
                labelMediation.text = "一见如故";
                progress.sliderValue = eatDan / 10f;
            }
            else if (eatDan >= TRAIN_GOLD_2 && eatDan < 30)
            {
                labelSum.text = "20";
                int eatDanDeep = eatDan - TRAIN_GOLD_2;
                labelMyDan.text = eatDanDeep.ToString();
                progress.sliderValue = eatDanDeep / 20f;
                labelMediation.text = "意气相投";
            }
            else if (eatDan >= 30 && eatDan <= MAX_DAN)
            {
                labelSum.text = "30";
                int eatDanDeep = eatDan - 30;
                labelMyDan.text = eatDanDeep.ToString();
                progress.sliderValue = eatDanDeep / 30f;
                labelMediation.text = "惺惺相惜";
            }

            if (eatDan < TRAIN_GOLD_2)
            {
                heartOne.color = Color.gray;
                heartTwo.color = Color.gray;
                heartThree.color = Color.gray;
            }
            else if (eatDan == TRAIN_GOLD_2 || eatDan < 30)
            {
                heartOne.color = Color.white;
                heartTwo.color = Color.gray;
                heartThree.color = Color.gray;
            }
            else if (eatDan == 30 || eatDan < MAX_DAN)
            {
                heartOne.color = Color.white;
                heartTwo.color = Color.white;
                heartThree.color = Color.gray;
            }
            else if (eatDan == MAX_DAN)
            {
                heartOne.color = Color.white;
                heartTwo.color = Color.white;
                heartThree.color = Color.white;
            }

            GameObject button = GameObject.Find("PartnerClose/StartButton");
            UISprite buttonSprite = GameObject.Find("PartnerClose/StartButton/Background").GetComponent<UISprite>();
            UILabel buttonLabel = GameObject.Find("PartnerClose/StartButton/Label").GetComponent<UILabel>();
            // At 60 both upgrade buttons lose their colliders and turn gray, matching the early
            // return in the click handlers.
            if (eatDan >= MAX_DAN)
            {
                button.GetComponent<BoxCollider>().enabled = false;
                buttonSprite.spriteName = "btn_02";
                buttonLabel.text = "[b3b3b3]开始升级[-]";
            }
            else
            {
                button.GetComponent<BoxCollider>().enabled = true;
                buttonSprite.spriteName = "btn_01";
                buttonLabel.text = "[e0be61]开始升级[-]";
            }

            button = GameObject.Find("PartnerClose/UpdateButton");
            buttonSprite = GameObject.Find("PartnerClose/UpdateButton/Background").GetComponent<UISprite>();
            buttonLabel = GameObject.Find("PartnerClose/UpdateButton/Label").GetComponent<UILabel>();
            if (eatDan >= MAX_DAN)
            {
                button.GetComponent<BoxCollider>().enabled = false;
                buttonSprite.spriteName = "btn_02";
                buttonLabel.text = "[b3b3b3]一键升级[-]";
            }
            else
            {
                button.GetComponent<BoxCollider>().enabled = true;
                buttonSprite.spriteName = "btn_01";
                buttonLabel.text = "[e0be61]一键升级[-]";
            }
        }

        Partner_ClosePrompt();
        Partner_ModelOne(ptNode);
    }

    /// <summary>
    /// Redraws the training tab: cost widgets for both training modes, base and trained values per
    /// attribute with the quality cap, the pending deltas, and the train and save buttons; type 0
    /// shows delta numbers, type 1 shows only the arrows.
    /// </summary>
    public void Partner_Train(PartnerNode ptNode, int index, int type)
    {
        parOne = index;
        Partner_PartnerIntroduce(ptNode);//介绍部分
        UpdateMoneyInfo();
        BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;

        // Entries 2 and 3 of the foster table hold the item costs for the primary and high modes.
        BasePartnerFosterTemplate primaryFosterTemplate = MainScript.GetDataBase.partnerFoster[2];
        BasePartnerFosterTemplate highFosterFosterTemplate = MainScript.GetDataBase.partnerFoster[3];

        m_partnerUI.m_goPrimaryFosterCostRmb.SetActive(true);
        m_partnerUI.m_goPrimaryFosterCostItem.SetActive(false);
        // Item cost is shown only when a single stack holds enough; stacks are checked one at a
        // time, not added together.
        for (int i = 0; i < bagInfoNode.sItemNum; ++i)
        {
            if (bagInfoNode.itemArr[i].nTemplateID == primaryFosterTemplate.m_needItem &&
                bagInfoNode.itemArr[i].sNum >= primaryFosterTemplate.m_needCount)
            {
                m_partnerUI.m_goPrimaryFosterCostRmb.SetActive(false);
                m_partnerUI.m_goPrimaryFosterCostItem.SetActive(true);
                m_partnerUI.m_spPrimaryFosterItemIcon.spriteName = MainScript.GetDataBase.item[primaryFosterTemplate.m_needItem].m_strIcon;
                break;
            }
        }

        int vipLv = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
        // The high mode button appears only from VIP level 6; below that a description is shown
        // instead.
        if (vipLv < 6)
        {
            m_partnerUI.m_goHighBtn.SetActive(false);
            m_partnerUI.m_goHightBtnDes.SetActive(true);
        }
        else
        {
            m_partnerUI.m_goHighBtn.SetActive(true);
            m_partnerUI.m_goHightBtnDes.SetActive(false);
            // The cost widgets are reset on each pass and kept only when a stack matches; with an
            // empty bag the loop never runs and they keep their previous state.
            for (int i = 0; i < bagInfoNode.sItemNum; ++i)
            {
                m_partnerUI.m_goHighFosterCostRmb.SetActive(true);
                m_partnerUI.m_goHighFosterCostItem.SetActive(false);
                if (bagInfoNode.itemArr[i].nTemplateID == highFosterFosterTemplate.m_needItem &&
                    bagInfoNode.itemArr[i].sNum >= highFosterFosterTemplate.m_needCount)
                {
                    m_partnerUI.m_goHighFosterCostRmb.SetActive(false);
                    m_partnerUI.m_goHighFosterCostItem.SetActive(true);
                    m_partnerUI.m_spHighFosterItemIcon.spriteName = MainScript.GetDataBase.item[highFosterFosterTemplate.m_needItem].m_strIcon;
                    break;
                }
            }
        }

        //获得ui显示数字
        UILabel staminaValueLabel = GameObject.Find("BaseStamina/ValueLabel").GetComponent<UILabel>();
        UILabel strongValueLabel = GameObject.Find("BaseForce/ValueLabel").GetComponent<UILabel>();
        UILabel dexterityValueLabel = GameObject.Find("BaseComprehension/ValueLabel").GetComponent<UILabel>();
        UILabel healthValueLabel = GameObject.Find("BaseHabitus/ValueLabel").GetComponent<UILabel>();
        UILabel vitalityValueLabel = GameObject.Find("BaseVitality/ValueLabel").GetComponent<UILabel>();

        UILabel staminaAddLabel = GameObject.Find("BaseStamina/AddLabel").GetComponent<UILabel>();
        UILabel strongAddLabel = GameObject.Find("BaseForce/AddLabel").GetComponent<UILabel>();
        UILabel dexterityAddLabel = GameObject.Find("BaseComprehension/AddLabel").GetComponent<UILabel>();
        UILabel healthAddLabel = GameObject.Find("BaseHabitus/AddLabel").GetComponent<UILabel>();
        UILabel vitalityAddLabel = GameObject.Find("BaseVitality/AddLabel").GetComponent<UILabel>();

        //累计值
        UILabel trainDexterityLabel = GameObject.Find("TrainComprehension/Value").GetComponent<UILabel>();
        UISprite trainDexteritySp = GameObject.Find("TrainComprehension/arr_rise").GetComponent<UISprite>();

        UILabel trainStrongLabel = GameObject.Find("TrainForce/Value").GetComponent<UILabel>();
        UISprite trainStrongSp = GameObject.Find("TrainForce/arr_rise").GetComponent<UISprite>();

        UILabel trainHealthLabel = GameObject.Find("TrainHabitus/Value").GetComponent<UILabel>();
        UISprite trainHealthSp = GameObject.Find("TrainHabitus/arr_rise").GetComponent<UISprite>();

        UILabel trainStaminaLabel = GameObject.Find("TrainStamina/Value").GetComponent<UILabel>();
        UISprite trainStaminaSp = GameObject.Find("TrainStamina/arr_rise").GetComponent<UISprite>();

        UILabel trainVitalityLabel = GameObject.Find("TrainVitality/Value").GetComponent<UILabel>();
        UISprite trainVitalitySp = GameObject.Find("TrainVitality/arr_rise").GetComponent<UISprite>();


        // Label lookups happen before this check, so the panel must exist even for entries with no
        // instance ID.
        if (ptNode.nInstanceID == 0)
        {
            Debug.LogWarning("伙伴为空");
            return;
        }
        int trainVitality = ptNode.sGotVitality;
        int trainHealth = ptNode.sGotHealth;
        int trainStrong = ptNode.sGotStrong;
        int trainStamina = ptNode.sGotStamina;
        int trainDexterity = ptNode.sGotDexterity;

        // Quality 3 gives a cap of 700 per attribute.
        MAX_TRAIN_VALUE = GetMaxTrainValue(ptNode.sQuality);
		
        bool isVitalityMax = (trainVitality >= MAX_TRAIN_VALUE) ? true : false;
        trainVitality = isVitalityMax == true ? MAX_TRAIN_VALUE : trainVitality;

        bool isDexterityMax = (trainDexterity >= MAX_TRAIN_VALUE) ? true : false;
        trainDexterity = isDexterityMax == true ? MAX_TRAIN_VALUE : trainDexterity;

        bool isStrongMax = (trainStrong >= MAX_TRAIN_VALUE) ? true : false;
        trainStrong = isStrongMax == true ? MAX_TRAIN_VALUE : trainStrong;

        bool isStaminaMax = (trainStamina >= MAX_TRAIN_VALUE) ? true : false;
        trainStamina = isStaminaMax == true ? MAX_TRAIN_VALUE : trainStamina;

        bool isHealthMax = (trainHealth >= MAX_TRAIN_VALUE) ? true : false;
        trainHealth = isHealthMax == true ? MAX_TRAIN_VALUE : trainHealth;



        string maxStr = GameColor.ColorStrYellow("(满)");

        // Base equals total minus the clamped trained amount: total 950 with 820 trained and a cap
        // of 700 shows 250 and +700 with the full mark.
        staminaValueLabel.text = (ptNode.sTotalStamina - trainStamina).ToString();
        staminaAddLabel.text = GameColor.ColorStrYellow("+" + trainStamina);
        if (isStaminaMax)
        {
            staminaAddLabel.text += maxStr;
        }

        strongValueLabel.text = (ptNode.sTotalStrong - trainStrong).ToString();
        strongAddLabel.text = GameColor.ColorStrYellow("+" + trainStrong);
        if (isStrongMax)
        {
            strongAddLabel.text += maxStr;
        }

        dexterityValueLabel.text = (ptNode.sTotalDexterity - trainDexterity).ToString();
        dexterityAddLabel.text = GameColor.ColorStrYellow("+" + trainDexterity);
        if (isDexterityMax)
        {
            dexterityAddLabel.text += maxStr;
        }

        healthValueLabel.text = (ptNode.sTotalHealth - trainHealth).ToString();
        healthAddLabel.text = GameColor.ColorStrYellow("+" + trainHealth);
        if (isHealthMax)
        {
            healthAddLabel.text += maxStr;
        }

        vitalityValueLabel.text = (ptNode.sTotalVitality - trainVitality).ToString();
        vitalityAddLabel.text = GameColor.ColorStrYellow("+" + trainVitality);
        if (isVitalityMax)
        {
            vitalityAddLabel.text += maxStr;
        }


        //保存或保留之后显示发送过来的增量值,否则取传过来的增量值
        PartnerTrainNode ptTrainNode = m_GameSocket.m_partnerMessage.m_trainPartnerNode;
        // Deltas are shown only when the cached train reply belongs to this partner; any other
        // partner, or a cleared node after a save, shows zeros.
        if (ptTrainNode.nInstanceID == 0 ||
            ptTrainNode.nInstanceID != ptNode.nInstanceID)
        {
            propty[0] = 0;
            propty[1] = 0;
            propty[2] = 0;
            propty[3] = 0;
            propty[4] = 0;
        }
        else
        {
            propty[0] = ptTrainNode.sGotVitality;
            propty[1] = ptTrainNode.sGotHealth;
            propty[2] = ptTrainNode.sGotStrong;
            propty[3] = ptTrainNode.sGotStamina;
            propty[4] = ptTrainNode.sGotDexterity;
        }



        //设置属性值
        SetAttributeValueInfo(ref trainVitalitySp, ref trainVitalityLabel, propty[0], type);
        SetAttributeValueInfo(ref trainHealthSp, ref trainHealthLabel, propty[1], type);
        SetAttributeValueInfo(ref trainStrongSp, ref trainStrongLabel, propty[2], type);
        SetAttributeValueInfo(ref trainStaminaSp, ref trainStaminaLabel, propty[3], type);
        SetAttributeValueInfo(ref trainDexteritySp, ref trainDexterityLabel, propty[4], type);

        int maxTrainValue = 0;
        maxTrainValue += trainVitality;
        maxTrainValue += trainHealth;
        maxTrainValue += trainStrong;
        maxTrainValue += trainStamina;
        maxTrainValue += trainDexterity;
        int maxValue = MAX_TRAIN_VALUE * 5;

        // The five clamped values are summed; with a cap of 700 the buttons lock once the sum
        // reaches 3500, which means every attribute is full.
        maxTrainValue = maxTrainValue > maxValue ? maxValue : maxTrainValue;
        GameObject button = GameObject.Find("TrianButton");
        UISprite buttonSprite = GameObject.Find("TrianButton/Background").GetComponent<UISprite>();
        UILabel buttonLabel = GameObject.Find("TrianButton/Label").GetComponent<UILabel>();

        if (maxTrainValue >= maxValue)
        {
            button.GetComponent<BoxCollider>().enabled = false;
            buttonSprite.spriteName = "btn_02";
            buttonLabel.text = "[b3b3b3]培养[-]";
        }
        else
        {
            button.GetComponent<BoxCollider>().enabled = true;
            buttonSprite.spriteName = "btn_01";
            buttonLabel.text = "[e0be61]培养[-]";
        }

        button = GameObject.Find("TrianSaveButton");
        buttonSprite = GameObject.Find("TrianSaveButton/Background").GetComponent<UISprite>();
        buttonLabel = GameObject.Find("TrianSaveButton/Label").GetComponent<UILabel>();

        if (maxTrainValue >= maxValue)
        {
            button.GetComponent<BoxCollider>().enabled = false;
            buttonSprite.spriteName = "btn_02";
            buttonLabel.text = "[b3b3b3]保存[-]";
        }
        else
        {
            button.GetComponent<BoxCollider>().enabled = true;
            buttonSprite.spriteName = "btn_01";
            buttonLabel.text = "[e0be61]保存[-]";
        }
    }

    /// <summary>
    /// Maps quality 1-7 to caps of 500, 600, 700, 850, 1000, 1200 and 1500; any other quality gets
    /// 500.
    /// </summary>
    private int GetMaxTrainValue(int quality)
    {
        int trainValue = 500;
        if (quality == 1)
        {
            trainValue = 500;
        }
        else if (quality == 2)
        {
            trainValue = 600;
        }
        else if (quality == 3)
        {
            trainValue = 700;
        }
        else if (quality == 4)
        {
            trainValue = 850;
        }
        else if (quality == 5)
        {
            trainValue = 1000;
        }
        else if (quality == 6)
        {
            trainValue = 1200;
        }
        else if (quality == 7)
        {
            trainValue = 1500;
        }
        return trainValue;
    }

    public void UpdateMoneyInfo()
    {
        Debug.Log("伙伴培养界面货币更新");
    }

    //type为0 代表累加值,type为1 代表当前值
    private void SetAttributeValueInfo(ref UISprite sprite, ref UILabel label, int value, int type)
    {
        if (value < 0)
        {
            sprite.enabled = true;
            sprite.spriteName = "tip_drop";
            label.text = "[dc0000]" + value.ToString() + "[-]";
        }
        else if (value == 0)
        {
            sprite.enabled = false;
            label.text = value.ToString();
        }
        else if (value > 0)
        {
            sprite.enabled = true;
            sprite.spriteName = "tip_up";
            label.text = "[008000]" + value + "[-]";
        }

        //对lable进行处理，如果是累加值则显示，否则不显示
        if (type == 0)
        {
            label.enabled = true;
        }
        else
        {
            label.enabled = false;
        }
    }

    //根据品质返回装备颜色
    private string GetEquipColor(int nRelv)
    {
        string color = string.Empty;
        switch (nRelv)
        {
            case 1:
                color = "[008000]";
                break;
            case 2:
                color = "[004696]";
                break;
            case 3:
                color = "[640064]";
                break;
            case 4:
                color = "[d75000]";
                break;
        }
        return color;
    }

    //寻找能传承的伙伴

    private PartnerNode CalcPartnerCanInherit(PartnerNode curPartner, int index, bool isNext)
    {
        bool outerReset = false;
        int preIndex = m_preInheritIndex;
        int cnt = 0;
        while (isNext)
        {
            preIndex++;
            cnt++;
            // Once the search has wrapped, more than 20 steps without a hit ends it with parTwo at
            // -1 and a null result.
            if (outerReset && cnt > 20)
            {
                parTwo = -1;
                return null;
            }
            // Running past the end or onto an entry that is not invited both restart the forward
            // search at index 0.
            if (preIndex >= m_SortList.Count || m_SortList[preIndex].sInvited != 1)
            {
                outerReset = true;
                preIndex = 0;
            }
            if (preIndex != index && m_SortList[preIndex].sInvited == 1)
            {
                m_preInheritIndex = preIndex;
                parTwo = preIndex;
                return m_SortList[preIndex];
            }
            if (preIndex == index)
            {
                continue;
            }
        }
        outerReset = false;
        preIndex = m_preInheritIndex;
        cnt = 0;
        while (!isNext)
        {
            preIndex--;
            cnt++;
            if (outerReset && cnt > 20)
            {
                parTwo = -1;
                return null;
            }
            // Reaching 0 or below wraps to the last index, so the backward search never returns
            // index 0.
            if (preIndex <= 0)
            {
                outerReset = true;
                preIndex = m_SortList.Count - 1;
            }
            if (preIndex != index)
            {
                if (m_SortList[preIndex].sInvited == 1)
                {
                    m_preInheritIndex = preIndex;
                    parTwo = preIndex;
                    return m_SortList[preIndex];
                }
            }
            else
            {
                continue;
            }
        }
        return null;
    }

    //升星之前的操作
    public void Partner_Inherit(PartnerNode ptNodeOne, int indexOne, PartnerNode ptNodeTwo)
    {
        //升阶材料
        int needItemId = ptNodeOne.tpPartner.m_nNeedItem;
        int itemCnt = 0;
        BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
        // All stacks of the chip item are added, so _isEnoughChip matches the summed count shown
        // in the cost label.
        for (int i = 0; i < bagInfoNode.sItemNum; i++)
        {
            if (bagInfoNode.itemArr[i].nTemplateID == needItemId)
            {
                itemCnt += bagInfoNode.itemArr[i].sNum;
            }
        }

        if (itemCnt < ptNodeOne.tpPartner.m_nNeedItemCount)
        {
            m_partnerUI.m_labShengXingCost.text = string.Format("[FF0000]{0}/{1}", itemCnt, ptNodeOne.tpPartner.m_nNeedItemCount);
            _isEnoughChip = false;
        }
        else
        {
            m_partnerUI.m_labShengXingCost.text = string.Format("[FFE600]{0}/{1}", itemCnt, ptNodeOne.tpPartner.m_nNeedItemCount);
            _isEnoughChip = true;
        }

        m_partnerUI.m_spNeedChip02.spriteName = MainScript.GetDataBase.item[needItemId].m_strIcon;

        UISprite spMove = GameObject.Find("PartnerPupil/icn_movl_01").GetComponent<UISprite>();
        spMove.spriteName = ptNodeOne.tpPartner.m_skillIcon;
        spMove.MakePixelPerfect();

        UILabel partnerPupilName = GameObject.Find("PartnerPupilName").GetComponent<UILabel>();
        GameObject btn = PartnerInherit.transform.FindChild("InheritButton").gameObject;
        Transform partnerInfo = PartnerInherit.transform.FindChild("PartnerInfo");
        Transform comprehensionInfo = partnerInfo.FindChild("Comprehension");
        Transform forceInfo = partnerInfo.FindChild("Force");
        Transform habitusInfo = partnerInfo.FindChild("Habitus");
        Transform staminaInfo = partnerInfo.FindChild("Stamina");
        Transform vitalityInfo = partnerInfo.FindChild("Vitality");

        //伙伴固有属性显示
        UILabel comprehensionBasLabel = comprehensionInfo.FindChild("BasLabel").GetComponent<UILabel>();
        UILabel forceBasLabel = forceInfo.FindChild("BasLabel").GetComponent<UILabel>();
        UILabel habitusBasLabel = habitusInfo.FindChild("BasLabel").GetComponent<UILabel>();
        UILabel staminaBasLabel = staminaInfo.FindChild("BasLabel").GetComponent<UILabel>();
        UILabel vitalityBasLabel = vitalityInfo.FindChild("BasLabel").GetComponent<UILabel>();

        //升星前加成属性
        UILabel comprehensionExtLabel = comprehensionInfo.FindChild("ExtLabel").GetComponent<UILabel>();
        UILabel forceExtLabel = forceInfo.FindChild("ExtLabel").GetComponent<UILabel>();
        UILabel habitusExtLabel = habitusInfo.FindChild("ExtLabel").GetComponent<UILabel>();
        UILabel staminaExtLabel = staminaInfo.FindChild("ExtLabel").GetComponent<UILabel>();
        UILabel vitalityExtLabel = vitalityInfo.FindChild("ExtLabel").GetComponent<UILabel>();

        comprehensionBasLabel.text = "+" + ptNodeOne.sTotalDexterity;
        forceBasLabel.text = "+" + ptNodeOne.sTotalStrong;
        habitusBasLabel.text = "+" + ptNodeOne.sTotalHealth;
        staminaBasLabel.text = "+" + ptNodeOne.sTotalStamina;
        vitalityBasLabel.text = "+" + ptNodeOne.sTotalVitality;

        // Quality above 4 replaces the cost text with the full-level label and disables the
        // button, whatever the chip count.
        if (ptNodeOne.tpPartner.m_nQuality > 4)//若伙伴品质大于4,则为满级角色,不允许升星
        {
            m_partnerUI.m_labShengXingCost.text = "满级";
            PartnerInherit.transform.Find("InheritButton").GetComponent<BoxCollider>().enabled = false;
            PartnerInherit.transform.Find("InheritButton/Background").GetComponent<UISprite>().spriteName = "btn_02";
        }
        else
        {
            PartnerInherit.transform.Find("InheritButton").GetComponent<BoxCollider>().enabled = true;
            PartnerInherit.transform.Find("InheritButton/Background").GetComponent<UISprite>().spriteName = "btn_01";
        }


        // Cap for this partner's quality, also used by CalcInheritValue.
        MAX_TRAIN_VALUE = GetMaxTrainValue(ptNodeOne.sQuality);
    }

    /// <summary>
    /// Passes on 80% of the source value rounded up, then caps the sum with the target: source 7
    /// gives 28 / 5 = 5 plus 1 = 6, and with a target of 695 under a cap of 700 the result drops to
    /// 5; a source of 0 gives 0.
    /// </summary>
    int CalcInheritValue(int parTwoValue, int parOneValue)
    {
        int inheritValue = 0;
        if (parTwoValue == 0)
        {
            return inheritValue;
        }
        if (parTwoValue * 4 % 5 == 0)
        {
            inheritValue = parTwoValue * 4 / 5;
        }
        else
        {
            inheritValue = parTwoValue * 4 / 5 + 1;
        }
        if (inheritValue + parOneValue > MAX_TRAIN_VALUE)
        {
            inheritValue = MAX_TRAIN_VALUE - parOneValue;
        }
        return inheritValue;
    }
    //升星结果表现
    public void PartInheritEffect()
    {

        string inheritEffectName = string.Empty;
        GameObject inheritEffectParent = GameObject.Find("PartnerInherit/InheritButton");
        inheritEffectName = "effect_40015";
        GameObject inheritEffectPrefab = (GameObject)Resources.Load("Effects/suyg/" + inheritEffectName);

        if (PartnerInhFlash == null)
        {
            PartnerInhFlash = Instantiate(inheritEffectPrefab) as GameObject;
            PartnerInhFlash.layer = LayerMask.NameToLayer("UI");
            for (int inx = 0; inx < PartnerInhFlash.transform.childCount; inx++)
            {
                PartnerInhFlash.transform.GetChild(inx).gameObject.layer = LayerMask.NameToLayer("UI");
            }
            PartnerInhFlash.transform.parent = inheritEffectParent.transform;
            PartnerInhFlash.transform.localPosition = new Vector3(0f, 0f, -1f);
            PartnerInhFlash.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            DestroyObject(PartnerInhFlash, 3.0f);
            PartnerInhFlash = null;
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Fills the intimacy tab's five attribute labels with the partner's totals and refreshes
    /// eatDan.
    /// </summary>
    public void ParterCloseInfo(PartnerNode ptNode)
    {
        //这里用来更新培育ui中的属性值
        UILabel PCIVitalityValue = GameObject.Find("PartnerClose/VitalityValue").GetComponent<UILabel>();
        UILabel PCIHabitusValue = GameObject.Find("PartnerClose/HabitusValue").GetComponent<UILabel>();
        UILabel PCIForceValue = GameObject.Find("PartnerClose/ForceValue").GetComponent<UILabel>();
        UILabel PCIComprehensionValue = GameObject.Find("PartnerClose/ComprehensionValue").GetComponent<UILabel>();
        UILabel PCIStaminaValue = GameObject.Find("PartnerClose/StaminaValue").GetComponent<UILabel>();
        BasePartnerTemplate ptBase = ptNode.tpPartner;

        PCIVitalityValue.text = "根骨 +" + ptNode.sTotalVitality;
        PCIForceValue.text = "武力 +" + ptNode.sTotalStrong;
        PCIComprehensionValue.text = "悟性 +" + ptNode.sTotalDexterity;
        PCIStaminaValue.text = "耐力 +" + ptNode.sTotalStamina;
        PCIHabitusValue.text = "体质 +" + ptNode.sTotalHealth;

        string normal = GetEquipColor(ptBase.m_nQuality);
        eatDan = GetEatDan(ptNode.sIntimacy, ptNode.sChivalrous);
    }

    /// <summary>
    /// Only eatDan is updated here; the skill and training tabs call it before drawing.
    /// </summary>
    public void Partner_PartnerIntroduce(PartnerNode ptNode)
    {
        BasePartnerTemplate ptBase = ptNode.tpPartner;
        string normal = GetEquipColor(ptBase.m_nQuality);

        eatDan = GetEatDan(ptNode.sIntimacy, ptNode.sChivalrous);//侠义丹值
    }

    //播放侠义丹特效

    public void PartHeartEffect()
    {
        string heartEffectName = string.Empty;
        GameObject heartEffectParent = PartnerClose.transform.FindChild("HeartEffect").gameObject;
        heartEffectName = "effect_40029";
        GameObject heartEffectPrefab = (GameObject)Resources.Load("Effects/" + heartEffectName);

        if (PartnerCloseHea == null)
        {
            PartnerCloseHea = Instantiate(heartEffectPrefab) as GameObject;
            PartnerCloseHea.layer = LayerMask.NameToLayer("UI");
            for (int inx = 0; inx < PartnerCloseHea.transform.childCount; inx++)
            {
                PartnerCloseHea.transform.GetChild(inx).gameObject.layer = LayerMask.NameToLayer("UI");
            }
            PartnerCloseHea.transform.parent = heartEffectParent.transform;
            PartnerCloseHea.transform.localPosition = new Vector3(0f, -75f, -5f);
            PartnerCloseHea.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        //播放PartnerClose身体特效
        string bodyEffectName = string.Empty;
        GameObject bodyEffectParent = GameObject.Find("PartnerClose/Body");
        bodyEffectName = "effect_40030";
        GameObject bodyEffectPrefab = (GameObject)Resources.Load("Effects/suyg/" + bodyEffectName);

        if (PartnerCloseBod == null)
        {
            PartnerCloseBod = Instantiate(bodyEffectPrefab) as GameObject;
            PartnerCloseBod.layer = LayerMask.NameToLayer("UI");
            for (int inx = 0; inx < PartnerCloseBod.transform.childCount; inx++)
            {
                PartnerCloseBod.transform.GetChild(inx).gameObject.layer = LayerMask.NameToLayer("UI");
            }
            PartnerCloseBod.transform.parent = bodyEffectParent.transform;
            PartnerCloseBod.transform.localPosition = new Vector3(40f, 0f, -500f);
            PartnerCloseBod.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        DestroyObject(PartnerCloseBod, 3.0f);
        DestroyObject(PartnerCloseHea, 3.0f);
        PartnerCloseHea = null;
        PartnerCloseBod = null;

        Resources.UnloadUnusedAssets();
        GC.Collect();//释放内存
    }



    //05 修炼介绍
    public void Partner_ClosePrompt()
    {
        UILabel introductLabel = PartnerClose.transform.FindChild("PromptLabel").GetComponent<UILabel>();
        UILabel introductValue = PartnerClose.transform.FindChild("PromptValue").GetComponent<UILabel>();
        eatDan = GetEatDan(m_SortList[parOne].sIntimacy, m_SortList[parOne].sChivalrous);
        Debug.Log("eatDan:" + eatDan);
        if (eatDan < TRAIN_GOLD_2)
        {
            introductLabel.text = "每颗侠义丹属性 [ffe600]+2[-]";
            introductValue.text = "升级所有全属性 [ffe600]+10[-]";
        }
        else if (eatDan < 30)
        {
            introductLabel.text = "每颗侠义丹属性 [ffe600]+2[-]";
            introductValue.text = "升级所有全属性 [ffe600]+15[-]";
        }
        else
        {
            introductLabel.text = "每颗侠义丹属性 [ffe600]+2[-]";
            introductValue.text = "升级所有全属性 [ffe600]+20[-]";
        }

    }
    /// <summary>
    /// Clears the prompt label after three seconds if it still exists.
    /// </summary>
    private System.Collections.IEnumerator PartnerSetTime()
    {
        yield return new WaitForSeconds(3.0f);
        GameObject obj = GameObject.Find("PartnerPanelPromptLabel");
        if (obj != null)
        {
            obj.GetComponent<UILabel>().text = string.Empty;
        }
    }
    /// <summary>
    /// Redraws the info area for an owned partner: battle count out of 5, training mode for owned
    /// partners with an instance ID, then name, stars and portrait through Partner_ModelTwo.
    /// </summary>
    public void Partner_ListInvite(PartnerNode ptNode, int index, int type = 0)
    {
        parOne = index;
        //获取招募 UI
        UILabel labelSwash = PartnerInviteBagd.transform.FindChild("BG").FindChild("Label2").GetComponent<UILabel>();



        MoneyInfoNode moneyInfo = m_GameSocket.m_itemMessage.m_moneyInfoNode;
        int gold = moneyInfo.moneyMap[MoneyType.MT_COIN];
        int nToken = moneyInfo.moneyMap[MoneyType.MT_TOKEN];

        if (nToken >= 100000)
        {
            int tempyb = nToken / 10000;
        }

        RoleInfoNode roleInfo = m_GameSocket.m_roleMessage.m_roleInfoNode;

        // Counted from the server array, which shares nodes with m_SortList, so a local flag
        // change made before the call is included.
        nOutStartPos = GetBattlePartnerNum();
        labelSwash.text = "出战伙伴:[ffe600]" + nOutStartPos + "/" + 5 + "[-]";

        BasePartnerTemplate tpPartner = null;
        // Training mode is only reset for owned, instanced entries, which follow the
        // _readySummonNum entries that are ready to summon.
        if (index < _readySummonNum + nInvited && ptNode.nInstanceID != 0 && index < _readySummonNum + nInvited)
        {
            tpPartner = ptNode.tpPartner;
            trainType = 1;
			
			int gold1 = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];//换成元宝
            if (gold1 > 0) {
				trainType=2;
            }
            if (m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel >= 6) {
				trainType=3;
            }
            Partner_TrianWay_Event(trainType);
        }
        double perHeart = 0.0f;
        int partnerHeart = ptNode.sChivalrous;
        Debug.Log("chivalrous:" + partnerHeart+" ptNode.sIntimacy:"+ptNode.sIntimacy);
        //亲密度等级三:
        if (ptNode.sIntimacy == 3 && partnerHeart >= 0 && partnerHeart <= 30)
        {
            perHeart = ((float)(partnerHeart)) / (30) * 100;
        }
        //亲密度等级二:
        else if (ptNode.sIntimacy == 2 && partnerHeart >= 0 && partnerHeart <= 20)
        {
            perHeart = ((float)(partnerHeart)) / (20) * 100;
        }
        //亲密度等级一:
        else if (ptNode.sIntimacy == 1 && partnerHeart >= 0 && partnerHeart <= TRAIN_GOLD_2)
        {
            perHeart = ((float)(partnerHeart)) / (TRAIN_GOLD_2) * 100;
        }

        Partner_ModelTwo(ptNode, index);
    }


    //获得出战伙伴的数量
    private int GetBattlePartnerNum()
    {
        int bpNum = 0;
        foreach (PartnerNode node in m_GameSocket.m_partnerMessage.m_partnerInfoNode.arrPartner)
        {
            if (node.sInvited == 1 && node.sIsFight == 1)
            {
                bpNum++;
            }
        }
        return bpNum;
    }

    /// <summary>
    /// Returns the index of the first entry with the instance ID, or 0 when none matches;
    /// synthesized entries without an instance ID can also match a lookup for their default value.
    /// </summary>
    private int GetPartnerIndex(int nInstanceID)
    {
        Debug.Log("伙伴下标nInstanceID:" + nInstanceID);
        int pIndex = 0;
        for (int i = 0; i < m_SortList.Count; ++i)
        {
            if (m_SortList[i].nInstanceID == nInstanceID)
            {
                pIndex = i;
                Debug.Log("伙伴下标id:" + pIndex);
                break;
            }
        }
        return pIndex;
    }

    /// <summary>
    /// Same lookup by template ID, also falling back to 0.
    /// </summary>
    private int GetPartnerIndexByTemplateID(int templateID)
    {
        Debug.Log("伙伴下标templateID:" + templateID);
        int pIndex = 0;
        for (int i = 0; i < m_SortList.Count; ++i)
        {
            if (m_SortList[i].nTemplateID == templateID)
            {
                pIndex = i;
                Debug.Log("伙伴下标id:" + pIndex);
                break;
            }
        }
        return pIndex;
    }

    #region 伙伴技能

    private string GetPartnerSkillName(PartnerNode ptNode)
    {
        string skillName = string.Empty;
        BaseSkillTemplate tpSkill = GetPartnerSkill(ptNode);
        if (tpSkill != null)
        {
            skillName = tpSkill.m_strName;
        }
        return skillName;
    }

    private string GetPartnerSkillDesc(PartnerNode ptNode)
    {
        string skillDesc = string.Empty;
        BaseSkillTemplate tpSkill = GetPartnerSkill(ptNode);
        if (tpSkill != null)
        {
            skillDesc = tpSkill.m_strDesc;
        }
        return skillDesc;
    }

    /// <summary>
    /// Returns null for a missing node or template; otherwise parses the skill group the same way
    /// as the chivalrous list, picks the entry at the skill level, and uses ID 0 when the level is
    /// out of range.
    /// </summary>
    private BaseSkillTemplate GetPartnerSkill(PartnerNode ptNode)
    {
        BaseSkillTemplate tpSkill = null;
        if (ptNode == null || (ptNode != null && ptNode.tpPartner == null))
        {
            return tpSkill;
        }
        string orignalString = ptNode.tpPartner.m_strSkillGroup;
        orignalString = orignalString.Substring(1, orignalString.Length - 2);


        string[] skillList = orignalString.Split('，');
        int skillid = 0;

        if (ptNode.sSkillLevel >= 0 && ptNode.sSkillLevel < skillList.Length)
            skillid = int.Parse(skillList[ptNode.sSkillLevel]);

        Debug.Log("skillid:" + skillid);

        // The final lookup indexes the skill table directly, so an ID not in the table, including
        // 0, throws.
        tpSkill = MainScript.GetDataBase.skill[skillid];
        return tpSkill;
    }

    #endregion

    #region 伙伴属性

    //显示增加或减少的属性文字
    public void Partner_AttrWordTips(PartnerNode ptNode, bool bAdd)
    {
        for (int i = 0; i < 5; i++)
        {
            int baseProperty = GetBaseProperty(ptNode, i);
            if (baseProperty == 0)
            {
                continue;
            }
            string attrStr = UIMagic.BATTLE_PROPERTY[i] + (bAdd ? "+" : "-") + baseProperty;
            if (bAdd)
            {
                attrStr = GameColor.ColorStrGreen(attrStr);
            }
            else
            {
                attrStr = GameColor.ColorStrRed(attrStr);
            }

            UIGameBagHandle.FloatQueue.Enqueue(attrStr);
        }
    }

    /// <summary>
    /// Queues all five attributes even when the gain is 0, each with the same value from
    /// GetTrainProperty.
    /// </summary>
    public void Partner_CloseWordTips(PartnerNode ptNode, int num)
    {
        for (int i = 0; i < 5; i++)
        {
            int addValue = GetTrainProperty(ptNode, i, num);
            string attrStr = UIMagic.BATTLE_PROPERTY[i] + "+" + addValue;
            attrStr = GameColor.ColorStrGreen(attrStr);
            UIGameBagHandle.FloatQueue.Enqueue(attrStr);
        }
    }

    //计算伙伴属性值
    private int GetBaseProperty(PartnerNode ptNode, int degree)
    {
        int baseValue = 0;
        if (degree == 0)
        {
            baseValue = ptNode.sTotalVitality;
        }
        else if (degree == 1)
        {
            baseValue = ptNode.sTotalHealth;
        }
        else if (degree == 2)
        {
            baseValue = ptNode.sTotalStrong;
        }
        else if (degree == 3)
        {
            baseValue = ptNode.sTotalStamina;
        }
        else if (degree == 4)
        {
            baseValue = ptNode.sTotalDexterity;
        }
        return baseValue;
    }

    /// <summary>
    /// The bonus depends only on eatDan reaching exactly 10, 30 or 60 (giving 10, 15 or 20) and is
    /// added to num the same way for degrees 0 to 4: eatDan 30 with num 4 gives 19. The node
    /// argument is not read.
    /// </summary>
    private int GetTrainProperty(PartnerNode ptNode, int degree, int num)
    {
        int eatNum = 0;
        if (eatDan == TRAIN_GOLD_2)
        {
            eatNum = TRAIN_GOLD_2;
        }
        else if (eatDan == 30)
        {
            eatNum = 15;
        }
        else if (eatDan == MAX_DAN)
        {
            eatNum = 20;
        }
        int addValue = 0;
        if (degree == 0)
        {
            addValue = eatNum + num;
        }
        else if (degree == 1)
        {
            addValue = eatNum + num;
        }
        else if (degree == 2)
        {
            addValue = eatNum + num;
        }
        else if (degree == 3)
        {
            addValue = eatNum + num;
        }
        else if (degree == 4)
        {
            addValue = eatNum + num;
        }
        return addValue;
    }

    #endregion

    //伙伴列表
    private void Partner_Button_Event(int index)
    {
        parOne = index;
        Debug.Log("选中伙伴下标:" + index + " id:" + m_SortList[parOne].nTemplateID);
        if (index < 0 || index >= m_SortList.Count)
        {
            Debug.LogWarning("非法的伙伴index:" + index);
            index = 0;
        }
        PartnerNode ptNode = m_SortList[parOne];
        bool isFight = ptNode.sIsFight == 1 ? true : false;
        this.UpdatePartnerBattle(parOne, isFight);
        Debug.Log("isFight:" + isFight);

        // Owned partners sit between the ready group and the locked group; with 2 ready and 3
        // owned, indices 2 to 4 take this branch.
        if (index >= _readySummonNum && index < _readySummonNum + _haveSummonNum)
        {

            Partner_ListInvite(ptNode, index);
            if (m_curMainIndex == 0)
            {
                Partner_InvitListMove_Event(0);
            }
            else if (m_curMainIndex == 1)
            {
                Partner_InvitListTrain_Event(0);
            }
            else if (m_curMainIndex == 2)
            {
                Partner_InvitListClose_Event(0);
            }
            else if (m_curMainIndex == 3)
            {
                Partner_InvitListInherit_Event(0);
            }
            m_partnerWindow.transform.localPosition = new Vector3(0, 0, -1);
            // Panels are hidden by moving them 3000 units up rather than deactivating them, so the
            // GameObject.Find lookups elsewhere still find them.
            PartnerInvite.transform.localPosition = new Vector3(0, 3000.0f, 0);
            PartnerInviteBagd.transform.localPosition = new Vector3(0, 0.0f, 0);
            PartnerMain.transform.localPosition = new Vector3(0, 0.0f, 0);
        }
        else
        {

            Partner_Invite(m_SortList[parOne], index);
            m_partnerWindow.transform.localPosition = new Vector3(0, 0, -1);
            PartnerInvite.transform.localPosition = new Vector3(0, 0.0f, 0);
            PartnerInviteBagd.transform.localPosition = new Vector3(0, 0.0f, 0);
            PartnerMain.transform.localPosition = new Vector3(0, 3000.0f, 0);
            PartnerMove.transform.localPosition = new Vector3(0, 3000.0f, -1);
            PartnerInherit.transform.localPosition = new Vector3(0, 3000.0f, -1);
            PartnerClose.transform.localPosition = new Vector3(0, 3000.0f, -1);
            PartnerTrain.transform.localPosition = new Vector3(0, 3000.0f, -1);

            // Ready-to-summon entries turn on the summon effect; locked entries turn it off.
            if (index < _readySummonNum)
            {
                PartnerInvite.transform.Find("ShengXingEff").gameObject.SetActive(true);//播放亮钟
            }
            else
            {
                PartnerInvite.transform.Find("ShengXingEff").gameObject.SetActive(false);//隐藏亮钟
            }

        }
    }



    //培养
    public void Partner_TrianWay_Event(int index)
    {
        trainType = (short)index;
        UISprite primaryButtonSprite = m_partnerUI.m_spPrimaryBtn;
        UISprite highButtonSprite = m_partnerUI.m_spHighBtn;
        int vipLevel = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;//vip权限
        if (index == 2)
        {
            primaryButtonSprite.spriteName = "sl_yes";
            highButtonSprite.spriteName = "sl_not";
        }
        else if (index == 3 && vipLevel >= MainScript.GetDataBase.partnerFoster[3].m_needVip)
        {
            Debug.Log("vip:" + vipLevel);
            primaryButtonSprite.spriteName = "sl_not";
            highButtonSprite.spriteName = "sl_yes";
        }
    }


    //伙伴培育模型
    public void Partner_ModelOne(PartnerNode ptNode)
    {
        BasePartnerTemplate ptbase = ptNode.tpPartner;
        GameObject ptmodel = PartnerClose.transform.FindChild("ParAction").gameObject; //params 3: 添加父结点

        string texmodel = "Model/" + ptbase.m_strModel;
        Debug.Log("Partner_ModelOne:" + texmodel);
        // Both checks are needed: the path must differ and a model must exist before it is
        // destroyed.
        if (s_ShowOne != texmodel && m_ShowOne != null)
        {
            DestroyObject(m_ShowOne);
            m_ShowOne = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        if (m_ShowOne == null)
        {
            s_ShowOne = texmodel;
            m_ShowOne = LoadResources.GetResourceObject(texmodel, ptmodel.transform, new Vector3(-100.0f, -230.0f, -100.0f), new Vector3(500f, 500f, 500f), new Vector3(0f, 180.0f, 0f));   //这里属性设置
            m_ShowOne.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);                             //这里属性设置
            for (int i = 0; i < m_ShowOne.transform.childCount; i++)
            {
                m_ShowOne.transform.GetChild(i).gameObject.layer = LAYER_UI;                             //这里属性设置
            }
            MeshRenderer[] meshRender = m_ShowOne.transform.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshRender.Length; i++)
            {
                meshRender[i].gameObject.layer = LAYER_UI;
            }
        }
    }

    //伙伴信息
    public void Partner_ModelTwo(PartnerNode ptNode, int index)
    {
        if (ptNode.tpPartner == null)
        {
            Debug.LogWarning("PartnerNode is null");
            return;
        }
        m_partnerUI.m_labPartnerName.text = ptNode.tpPartner.m_strName;
        for (int i = 0; i < m_partnerUI.m_listStarts.Count; ++i)
        {
            if (i < ptNode.tpPartner.m_nQuality)
                m_partnerUI.m_listStarts[i].enabled = true;
            else
                m_partnerUI.m_listStarts[i].enabled = false;
        }
        m_partnerUI.m_goListStarts.transform.localPosition = Vector3.zero;
        m_partnerUI.m_goListStarts.transform.localPosition -= new Vector3(StaticTool.ListOffset(m_partnerUI.m_listStarts[0].gameObject.transform.localScale.x, 2, ptNode.tpPartner.m_nQuality), 0, 0);
        m_partnerUI.m_texturePartnerIcon = StaticTool.SetHalfBody(m_partnerUI.m_texturePartnerIcon, ptNode.tpPartner.m_halfBody, false);
    }

    /// <summary>
    /// Fills the summon view with the template's name, stars, portrait, skill icon, chip icon and
    /// base stats; the cost text divides the chip count by m_nSummon.
    /// </summary>
    public void Partner_Invite(PartnerNode ptNode, int index)
    {
        parOne = index;
        m_partnerUI.m_labPartnerName02.text = ptNode.tpPartner.m_strName;
        for (int i = 0; i < m_partnerUI.m_listStarts02.Count; ++i)
        {
            if (i < ptNode.tpPartner.m_nQuality)
                m_partnerUI.m_listStarts02[i].enabled = true;
            else
                m_partnerUI.m_listStarts02[i].enabled = false;
        }
        m_partnerUI.m_goListStarts02.transform.localPosition = Vector3.zero;
        m_partnerUI.m_goListStarts02.transform.localPosition -= new Vector3(StaticTool.ListOffset(m_partnerUI.m_listStarts02[0].gameObject.transform.localScale.x, 2, ptNode.tpPartner.m_nQuality), 0, 0);
        m_partnerUI.m_texturePartnerIcon02 = StaticTool.SetHalfBody(m_partnerUI.m_texturePartnerIcon02, ptNode.tpPartner.m_halfBody, false);
        int needItemId = ptNode.tpPartner.m_nNeedItem;

        int itemCnt = 0;
        BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
        // itemCnt keeps the count of the last matching stack it meets, and a count of 0 or less
        // prints as 0.
        for (int i = 0; i < bagInfoNode.sItemNum; i++)
        {
            if (bagInfoNode.itemArr[i].nTemplateID == needItemId)
            {
                itemCnt = bagInfoNode.itemArr[i].sNum;
            }
        }
        if (itemCnt > 0)
        {
            m_partnerUI.m_labZhaoHuanCost.text = string.Format("{0}/{1}", itemCnt, ptNode.tpPartner.m_nSummon);
        }
        else
        {
            m_partnerUI.m_labZhaoHuanCost.text = string.Format("{0}/{1}", 0, ptNode.tpPartner.m_nSummon);
        }
        m_partnerUI.m_spSkillIcon.spriteName = ptNode.tpPartner.m_skillIcon;
        m_partnerUI.m_spNeedChip.spriteName = MainScript.GetDataBase.item[ptNode.tpPartner.m_nNeedItem].m_strIcon;

        // The five labels follow the order health, vitality, strong, stamina, dexterity, which is
        // not the order used by GetBaseProperty.
        m_partnerUI.m_labZhaoHuanAtt[0].text = ptNode.tpPartner.m_nHealth.ToString();
        m_partnerUI.m_labZhaoHuanAtt[1].text = ptNode.tpPartner.m_nVitality.ToString();
        m_partnerUI.m_labZhaoHuanAtt[2].text = ptNode.tpPartner.m_nStrong.ToString();
        m_partnerUI.m_labZhaoHuanAtt[3].text = ptNode.tpPartner.m_nStamina.ToString();
        m_partnerUI.m_labZhaoHuanAtt[4].text = ptNode.tpPartner.m_nDexterity.ToString();
    }

    //邀请关闭按钮的操作
    public void Partner_InvitListOver_Event(int index)
    {
        DestroyObject(m_partnerWindow);
        m_partnerWindow = null;

        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

	/* 以下是客户端向服务器发送的数据包 */

	//获取伙伴信息
    //协议请求      	
	public void SendGetPartnerInfo()
	{
        Debug.Log("发送伙伴信息请求协议");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 0), 24, 0);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

	//邀请
    //协议请求                       	
	void SendInvitePartner(int instanceID)
	{
        // One int follows, matching GetByteLenght(0, 1); the caller passes a template ID here.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 1), 24, 2);
        m_GameSocket.m_SendCache.WriteInt(instanceID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

	//亲密度
    //协议请求     	
	 void SendLevelupPartner(int instanceID, short type, short auto=0)//好感度
	 {
        // Payload is one int and two shorts, matching GetByteLenght(2, 1); type 0 is a single step
        // and 1 is one-key, and auto is the 0 or 1 buy flag.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2, 1), 24, 3);
        m_GameSocket.m_SendCache.WriteInt(instanceID);
        m_GameSocket.m_SendCache.WriteShort(type);
        m_GameSocket.m_SendCache.WriteShort(auto);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

	//养成
    //协议请求                     	
	void SendTrainPartner(int instanceID,  short level)
	{
        // One int and one short, matching GetByteLenght(1, 1); level carries the chosen training
        // mode.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1), 24, 4);
        m_GameSocket.m_SendCache.WriteInt(instanceID);
        m_GameSocket.m_SendCache.WriteShort(level);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

	//保存或保留
    //协议请求    	
    void SendSavePartner(int instanceID)
	{
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 1), 24, 5);
        m_GameSocket.m_SendCache.WriteInt(instanceID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

	//传承
    //协议请求                        	
	void SendInheritPartner(int fromInstID, int toInstID)
    {
        // Two ints in the order source then target, matching GetByteLenght(0, 2).
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 2), 24, 6);
        m_GameSocket.m_SendCache.WriteInt(fromInstID);
        m_GameSocket.m_SendCache.WriteInt(toInstID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

	//技能激活
    //协议请求                    	
	void SendActiveSkillPartner(int instanceID)
	{
        // The reply is routed through ReceiveState.ActiveSkill to ProcActiveSkill.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 1), 24, 7);
        m_GameSocket.m_SendCache.WriteInt(instanceID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

	//出战
    //协议请求                     	
	void SendGotoBattlePartner(int instanceID)
	{
        // The reply is routed through ReceiveState.GotoBattle to ProcBattle.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 1), 24, 8);
        m_GameSocket.m_SendCache.WriteInt(instanceID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

	//休息
    //协议请求                        	
	void SendRestPartner(int instanceID)
	{
        // The reply is routed through ReceiveState.HaveRest to ProcRest.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 1), 24, 9);
        m_GameSocket.m_SendCache.WriteInt(instanceID);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
	}

    //药材
    //合成药材
    //协议请求 
    public void SendMakeDrug()
    {
        // Empty payload; ReceiveState.MakeDrug hands the reply to the bag handler.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 0), 24, 10);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    //升星
    public void SendUpPartner(int partnerId)
    {
        // Sends the instance ID of the partner to star up; ReceiveState.UpPartner only records
        // success, and the selection is restored at the next partner info reply.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0, 1), 24, 11);
        m_GameSocket.m_SendCache.WriteInt(partnerId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

	/* 以下是客户端发送包的逻辑调用函数 */

	//1 邀请操作
	public void PartnerInvite_Event(int index)
	{
        // HaveEnoughItem sums every bag stack of the item, like the counts used for the summon
        // list.
        bool enough = HaveEnoughItem(m_SortList[parOne].tpPartner.m_nNeedItem, m_SortList[parOne].tpPartner.m_nNeedItemCount);
        // The button index is not read; the selected entry's chips are checked and its template ID
        // is sent.
        if (enough == true)
        {
            Debug.Log("邀请伙伴index:" + parOne + " id:" + m_SortList[parOne].nTemplateID);
            SendInvitePartner(m_SortList[parOne].nTemplateID);
        }
        else
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("所需碎片不足", null, null);
        }
		
	}
	
    /// <summary>
    /// Shows the star-up tab; it sits at x = -35 like the skill tab, while the other tabs sit at x
    /// = 0.
    /// </summary>
    public void Partner_InvitListInherit_Event(int index)
    {

        m_curMainIndex = 3;
        PartnerClose.transform.localPosition = new Vector3(0, 3000.0f, 0);
        PartnerTrain.transform.localPosition = new Vector3(0, 3000.0f, 0);
        PartnerMove.transform.localPosition = new Vector3(0, 3000.0f, 0);
        PartnerInherit.transform.localPosition = new Vector3(-35, 0, 0);
        Partner_Inherit(m_SortList[parOne], parOne, null);
    }

	//2 培育部分
    public void Partner_InvitListClose_Event(int index)
    {
        m_curMainIndex = 2;
        GameObject.Find("PartnerMain/CheckButton/Close").GetComponent<UICheckbox>().isChecked = true;
        PartnerNode ptNode = m_SortList[parOne];
        if (ptNode == null || ptNode.sInvited == 0)
        {
            Debug.Log("Error:partner is not invited!");
            return;
        }
        PartnerClose.transform.localPosition = new Vector3(0, 0.00f, 0);
        PartnerMain.transform.localPosition = new Vector3(0, 0.00f, 0);
        PartnerTrain.transform.localPosition = new Vector3(0, 3000.0f, 0);
        PartnerMove.transform.localPosition = new Vector3(0, 3000.0f, 0);
        PartnerInherit.transform.localPosition = new Vector3(0, 3000.0f, 0);

        Partner_Close(ptNode, parOne);//基本初始化 
    }

    //3 养成部分
	public void Partner_InvitListTrain_Event(int index)
	{
        m_curMainIndex = 1;
        PartnerClose.transform.localPosition = new Vector3(0.0f, 3000.0f, 0);
        PartnerMain.transform.localPosition = new Vector3(0.0f, 0.00f, 0);
        PartnerTrain.transform.localPosition = new Vector3(0.0f, 0.00f, 0);
        PartnerMove.transform.localPosition = new Vector3(0, 3000.0f, 0);
        PartnerInherit.transform.localPosition = new Vector3(0, 3000.0f, 0);
        Partner_Train(m_SortList[parOne], parOne, 1);
        
        PartnerMain.transform.Find("CheckButton/Train").GetComponent<UICheckbox>().isChecked = true;
	}

	//4 技能部分
    public void Partner_InvitListMove_Event(int index)
    {

        m_curMainIndex = 0;
        PartnerClose.transform.localPosition = new Vector3(0, 3000.0f, 0);
        PartnerMain.transform.localPosition = new Vector3(0, 0.00f, 0);
        PartnerTrain.transform.localPosition = new Vector3(0, 3000.0f, 0);
        PartnerMove.transform.localPosition = new Vector3(-35, 0, 0);
        PartnerInherit.transform.localPosition = new Vector3(0, 3000.0f, 0);
        Partner_Move(m_SortList[parOne], parOne);

        PartnerMain.transform.Find("CheckButton/Skill").GetComponent<UICheckbox>().isChecked = true;
    }

	//5 技能按钮操作
	public void Partner_Move_Event(int index)
	{
        PartnerNode ptNode = m_SortList[parOne];
        BasePartnerTemplate ptBase = ptNode.tpPartner;



        int levelval = ptNode.sSkillLevel * ptNode.sSkillLevel * ptNode.sSkillLevel;
        int needExp = 200 + (ptBase.m_nQuality - 1) * 200 + (50 + 150 * (ptBase.m_nQuality - 1)) * levelval;
        int curExp = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_EXPERIENCE];
        if (ptNode.sInvited == 1)
        {
            Debug.Log("发送招式激活技能:" + ptNode.nTemplateID);
            if (curExp >= needExp && ptNode.sSkillLevel != 8)
            {
                SendActiveSkillPartner(ptNode.nInstanceID);
            }
            else if (ptNode.sSkillLevel == 8)
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("招式已经是最高级", new Vector3(0, 0, -0.1f));
            }
            else if (curExp < needExp && ptNode.sSkillLevel != 8)
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("荣誉值不足", new Vector3(0, 0, -0.1f));
            }
        }

	}

	//伙伴技能按钮显示 
	public void Partner_Move(PartnerNode ptNode, int index)
	{
        parOne = index;
        Partner_PartnerIntroduce(ptNode);//介绍部分

        UILabel ptmovename = PartnerMove.transform.FindChild("PartnerMoveName").GetComponent<UILabel>();
        UILabel ptmoveen = PartnerMove.transform.FindChild("MoveEffectNow").GetComponent<UILabel>();
        UILabel ptmovelkv = PartnerMove.transform.FindChild("MoveExperienceActivateValue").GetComponent<UILabel>();
        UILabel ptmovekv = PartnerMove.transform.FindChild("MoveExperienceValue").GetComponent<UILabel>();

        ptmovekv.text = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_EXPERIENCE].ToString();
        BasePartnerTemplate ptBase = null;
        if (ptNode.nInstanceID != 0)
        {
            ptBase = ptNode.tpPartner;

            BaseSkillTemplate tpSkill = GetPartnerSkill(ptNode);
            ptmovename.text = tpSkill.m_strName;
            string mdesp = ConversionState.GetTextWithNewLine(tpSkill.m_strDesc);
            ptmoveen.text = mdesp;
            int nLevel = ptNode.sSkillLevel;
            PartnerMove.transform.FindChild("PartnerMoveLv").GetComponent<UILabel>().text = "Lv." + nLevel;
            Debug.Log("招式等级:" + nLevel);
            GameObject upgradeButton = PartnerMove.transform.FindChild("PartnerMoveButton").gameObject;
            UISprite upgradeButtonSprite = upgradeButton.transform.FindChild("Background").GetComponent<UISprite>();
            UILabel upgradeButtonLabel = upgradeButton.transform.FindChild("Label").GetComponent<UILabel>();


            UISprite spMoveSkill = PartnerMove.transform.FindChild("PartnerMove/icnso_01").GetComponent<UISprite>();
            spMoveSkill.spriteName = ptBase.m_skillIcon;
            if (ptNode.sSkillLevel == 8)
            {
                PartMoveAllEffect();
                ptmovelkv.text = "已满级";
                upgradeButton.GetComponent<BoxCollider>().enabled = false;
                upgradeButtonSprite.spriteName = "btn_02";
                upgradeButtonLabel.text = "[b3b3b3]升级[-]";
            }
            else
            {
                Debug.Log("当前等级:" + ptNode.sSkillLevel);
                string skillDesc = GetPartnerSkillDesc(ptNode);
                int curExp = CalcSkillExp(ptBase.m_nQuality, ptNode.sSkillLevel + 1);

                BasePartnerTemplate ptBasePartnerMove = MainScript.GetDataBase.partner[ptNode.nTemplateID];
                // Indexes the parsed skill group by the current level, so the cost shown belongs
                // to the skill at this level of the group.
                int skillGroupActiveID = ConversionState.StringToConIntGround(ptBasePartnerMove.m_strSkillGroup)[ptNode.sSkillLevel];
                ptmovelkv.text = MainScript.GetDataBase.skill[skillGroupActiveID].m_nExperience.ToString();
                upgradeButton.GetComponent<BoxCollider>().enabled = true;
                upgradeButtonSprite.spriteName = "btn_01";
                upgradeButtonLabel.text = "[e0be61]升级[-]";

                // Leaving a max-level partner removes its effect so it does not stay over another
                // partner.
                if (PartnerMovBoth != null)
                {
                    DestroyObject(PartnerMovBoth);
                    PartnerMovBoth = null;
                    Resources.UnloadUnusedAssets();
                    GC.Collect();
                }
            }
        }
    }

    /// <summary>
    /// Honour formula for a skill level on a scale ten times that of Partner_Move_Event: quality 1
    /// at level 2 gives 2000 + 500 × 1 = 2500.
    /// </summary>
    private int CalcSkillExp(int partnerQuality, int skillLevel)
    {
        int ratio = (skillLevel - 1) * (skillLevel - 1) * (skillLevel - 1);
        int needExp = 2000 + (partnerQuality - 1) * 2000 + (500 + 1500 * (partnerQuality - 1)) * ratio;
        return needExp;
    }
    //全部的技能升级
    public void PartMoveAllEffect()
    {

        string maxLevelEffectName = string.Empty;
        GameObject maxLevelEffectParent = PartnerMove.transform.FindChild("PartnerMove").gameObject;
        maxLevelEffectName = "effect_40032";
        GameObject maxLevelEffectPrefab = (GameObject)Resources.Load("Effects/suyg/" + maxLevelEffectName);

        if (PartnerMovBoth == null)
        {
            PartnerMovBoth = Instantiate(maxLevelEffectPrefab) as GameObject;
            PartnerMovBoth.layer = LayerMask.NameToLayer("UI");
            for (int inx = 0; inx < PartnerMovBoth.transform.childCount; inx++)
            {
                PartnerMovBoth.transform.GetChild(inx).gameObject.layer = LayerMask.NameToLayer("UI");
            }
            PartnerMovBoth.transform.parent = maxLevelEffectParent.transform;
            PartnerMovBoth.transform.localPosition = new Vector3(0f, 0f, -5f);
            PartnerMovBoth.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

        /// <summary>
        /// Toggles the selected owned partner between fighting and resting; uninvited entries do
        /// nothing, and the result arrives through ProcBattle or ProcRest.
        /// </summary>
        public void Partner_InvitListRemark_Event(int index)
        {
            ///只有已经邀请的伙伴可以出战休息
            PartnerNode ptNode = m_SortList[parOne];
            if (ptNode.sInvited == 1 && ptNode.sIsFight == 0)
            {
                Debug.Log("发送伙伴出战请求:" + m_SortList[parOne].nInstanceID);
                m_partnerWindow.transform.localPosition = new Vector3(0, 0, -1);
                PartnerInvite.transform.localPosition = new Vector3(0, 3000.0f, 0);
                PartnerInviteBagd.transform.localPosition = new Vector3(0, 0.0f, 0);
                SendGotoBattlePartner(m_SortList[parOne].nInstanceID);
            }
            else if (ptNode.sInvited == 1 && ptNode.sIsFight == 1)
            {
                Debug.Log("发送伙伴休息请求" + m_SortList[parOne].nInstanceID);
                m_partnerWindow.transform.localPosition = new Vector3(0, 0, -1);
                PartnerInvite.transform.localPosition = new Vector3(0, 3000.0f, 0);
                PartnerInviteBagd.transform.localPosition = new Vector3(0, 0.0f, 0);
                SendRestPartner(m_SortList[parOne].nInstanceID);
            }

        }

        /**
			设置出战和休息按钮的贴图
		*/
        private void UpdatePartnerBattle(int partnerIndex, bool isBattle)
        {

            UISprite BattleTxtSpr = PartnerMain.transform.FindChild("BattleCheckBox").FindChild("Background").GetComponent<UISprite>();
            BattleTxtSpr.spriteName = isBattle ? "sl_yes" : "sl_not";
            UpdatePartnerList();
        }

        /// <summary>
        /// 21 searches backward and 22 forward for a star-up partner, then redraws the tab; the
        /// partner found is kept in parTwo.
        /// </summary>
        public void Partner_PupleChose_Event(int index)
        {
            if (index == 21)
                {
                    Debug.Log("cc 1");
                    PartnerNode pPartner = CalcPartnerCanInherit(m_SortList[parOne], parOne, false);
                    Partner_Inherit(m_SortList[parOne], parOne, pPartner);

                }
                else if (index == 22)
                {
                    Debug.Log("cc 2");
                    PartnerNode pPartner = CalcPartnerCanInherit(m_SortList[parOne], parOne, true);
                    Partner_Inherit(m_SortList[parOne], parOne, pPartner);
                }
        }
    //培养界面伙伴头像左右翻页
    public void Partner_Chose_Event(int index)
    {
        if(index==21)
        {
            parOne = parOne+1;
        }
        else if(index==22)
        {
            parOne =  parOne-1;
        }
        if (parOne >= _readySummonNum + nInvited)
        {
            parOne = _readySummonNum;
        }
        if(parOne < _readySummonNum)
        {
            parOne = _readySummonNum + nInvited - 1;
        }

        Partner_Close(m_SortList[parOne], parOne);
        Partner_Move(m_SortList[parOne], parOne);
        Partner_Train(m_SortList[parOne], parOne, 1);
    }

        /// <summary>
        /// Sends only when Partner_Inherit last found enough chips, and remembers the index for
        /// reselection after the reply.
        /// </summary>
        public void Partner_Inherit_Event(int index)
        {
            if (_isEnoughChip)
            {
                Debug.Log("发送升星" + m_SortList[parOne].nInstanceID);
                SendUpPartner(m_SortList[parOne].nInstanceID);
                _upStarIndex = parOne;
            }
            else
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("灵魂石不足...", new Vector3(0, 0, -1f));
            }
        }

        /// <summary>
        /// Does nothing when the skill panel is missing; otherwise plays the level-up effect at the
        /// given x and y and schedules its destruction after three seconds.
        /// </summary>
        public void PartMoveSlotEffect(Vector3 pos)
        {
            if (PartnerMove == null)
            {
                return;

            }
            string skillLevelUpEffectName = string.Empty;
            GameObject skillLevelUpEffectParent = PartnerMove.transform.FindChild("MoveSkillLevelup").gameObject;
            skillLevelUpEffectName = "effect_40015";

            Debug.Log("pos :" + pos);
            GameObject skillLevelUpEffectPrefab = (GameObject)Resources.Load("Effects/suyg/" + skillLevelUpEffectName);

            if (PartnerSkillLevelup == null)
            {
                PartnerSkillLevelup = Instantiate(skillLevelUpEffectPrefab) as GameObject;
                PartnerSkillLevelup.layer = LayerMask.NameToLayer("UI");
                for (int inx = 0; inx < PartnerSkillLevelup.transform.childCount; inx++)
                {
                    PartnerSkillLevelup.transform.GetChild(inx).gameObject.layer = LayerMask.NameToLayer("UI");
                }
                PartnerSkillLevelup.transform.parent = skillLevelUpEffectParent.transform;
                PartnerSkillLevelup.transform.localPosition = new Vector3(pos.x, pos.y, -1f);
                PartnerSkillLevelup.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            DestroyObject(PartnerSkillLevelup, 3.0f);
            PartnerSkillLevelup = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();//释放内存

        }

        //情况设置以往信息
        public void Partner_Return_Event(int index)
        {
            Partner_Button_Event(parOne);
        }

        //购买按钮
        public void Partner_Buy_Event(int index)
        {
            UISprite ptBuySprite = UnityEngine.GameObject.Find("PartnerClose/BuyButton/Background").GetComponent<UISprite>();
            if (nAutoBuy == 0)
            {
                nAutoBuy = 1;
                ptBuySprite.spriteName = "sl_yes";
            }
            else if (nAutoBuy == 1)
            {
                nAutoBuy = 0;
                ptBuySprite.spriteName = "sl_not";
            }
        }

        /* 从服务器收到的数据处理部分 */

        private bool HaveEnoughItem(int needItemId, int needItemCount)
        {
            // Sums every stack whose template matches.
            bool enoughItem = false;
            int itemTotal = 0;
            BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
            for (int i = 0; i < bagInfoNode.sItemNum; i++)
            {
                if (bagInfoNode.itemArr[i].nTemplateID == needItemId)
                {
                    itemTotal += bagInfoNode.itemArr[i].sNum;
                }
            }
            enoughItem = itemTotal >= needItemCount;
            return enoughItem;
        }

		//外部接口调用函数
		public void ReceiveData(ReceiveState type)
		{
            switch (type)
            {
                case ReceiveState.NewPartner:
                    PartnerInviteMessage();
                    break;
                case ReceiveState.PartnerInfo:		//获取邀请状态
                    UpdateGetPartnerInfo();
                    break;
                case ReceiveState.IntimacyLevelup:	// 升级好感度 成功与否的协议回应
                    UpdateIntimacyLevelup();		//更换当前选择者的亲密度和侠义丹的数目
                    break;
                case ReceiveState.InvitePartner:
                    Partner_Operate_Initate(PartnerPperationType.PARTNER_INVITE_REQ);
                    break;
                case ReceiveState.TrainPartner:		//伙伴培育后更新信息
                    Partner_Operate_Initate(PartnerPperationType.PARTNER_TRAIN_REQ);
                    break;
                case ReceiveState.SavePartner:		//伙伴培育的保存按钮之后的信息
                    ProcSave();
                    break;
                case ReceiveState.InheritPartner:	//升星点击之后的回应
                    Partner_Operate_Initate(PartnerPperationType.PARTNER_INHERIT_REQ);
                    break;
                case ReceiveState.ActiveSkill:
                    Partner_Operate_Initate(PartnerPperationType.PARTNER_ACTIVE_SKILL_REQ);
                    break;
                case ReceiveState.GotoBattle:
                    Partner_Operate_Initate(PartnerPperationType.PARTNER_BATTLE_REQ);
                    break;
                case ReceiveState.HaveRest:
                    Partner_Operate_Initate(PartnerPperationType.PARTNER_REST_REQ);// 出战与否的两条协议都放在这里
                    break;
                case ReceiveState.MakeDrug:
                    MainScript.GetAnchor.GetComponent<UIGameBagHandle>().ShowMakeDrugTips();
                    break;
                case ReceiveState.UpPartner:
                    // Only a success result marks the star-up; the redraw and reselection happen
                    // when the next partner info reply calls UpdateGetPartnerInfo.
                    int result = m_GameSocket.m_partnerMessage.m_upPartnerNode.sResult;
                    if (result == 1)
                    {
                        _isUpStarResult = true;
                    }
                    break;
                default:
                    break;
            }
        }
	}
