/*
 * Drives the shop window for three shop types, 1, 2 and 3. OpenShopWindow loads the panel once and
 * calls SendGethopItemInfo. For types 1 and 2 this sends a request, and the list is built later
 * when ReceiveData(ShopItemInfo) calls UpdateShopItem. Type 3 builds its list at once from the
 * local schoolShop table. UpdateShopItem fills m_shopList and ShowShopData rebuilds the rows from
 * it. A row's buy button opens a popup where the quantity is checked against GetShopMoney before
 * the purchase is sent. m_shopType, m_shopList and m_curPrice are set by earlier steps and read by
 * later ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIGameShopHandle : MonoBehaviour
{
    /// <summary>
    /// Upper bound for the popup quantity. The add handlers wrap from above it back to 1, and the
    /// less handlers wrap from 0 up to the smaller of the affordable count and this value.
    /// </summary>
    private const int MAX_NUM = 99; //最大购买数量

    public GameSocket m_GameSocket;
    public GameObject m_shopWindow;
    public GameObject m_popShopWnd;

    /// <summary>
    /// Unit price after discount, set in ShowPopupShopData and used by every quantity handler both
    /// for the affordability check and for the displayed total.
    /// </summary>
    private int m_curPrice; //当前购买物品单价
    private int m_shopType = 1; //哪个商店 (1商城 2黑白商店 3掌门令商店)
    /// <summary>
    /// Overwritten with the selected item's buy level in ShowPopupShopData for types 2 and 3; type
    /// 1 leaves the previous value.
    /// </summary>
    private int m_buyLevel = 99; //购买时人物级别判断
    /// <summary>
    /// Replaced by each Get*List method. Row buttons store indices into this list, and
    /// UpdateShopItem keeps rows and list in step by rebuilding both.
    /// </summary>
    List<BaseItemTemplate> m_shopList; //商品列表
    /// <summary>
    /// Remembered so ShowShopData can destroy the previous rows before creating new ones.
    /// </summary>
    private List<GameObject> m_itemRows = new List<GameObject>(); //已创建的商品行

    void Start()
    {
        // Until Start runs, m_GameSocket holds whatever was assigned in the inspector.
        m_GameSocket = MainScript.m_GameSocket;
    }

    public void Main_ShopBt_Event(int index)
    {
    }

    public void OpenShopWindow(int type)
    {
        // The panel is loaded only when none exists. A repeat call reuses it and just switches the
        // type and refreshes the list.
        if (null == m_shopWindow)
        {
            m_shopWindow = LoadResources.GetResourceObject("Windows/ShopPanel/ShopPanel", MainScript.GetAnchor.transform);
            m_shopWindow.transform.localPosition = new Vector3(0f, 0f, 0f);
            MainScript.SetCurOpenUI(m_shopWindow);
        }
        m_shopType = type;
        // For type 3 this redraws immediately; for types 1 and 2 the display waits for the
        // server's item list.
        SendGethopItemInfo(m_shopType);
    }

    public void UpdateShopItem()
    {
        // A type other than 1 to 3 leaves m_shopList as it was, and ShowShopData redraws that old
        // list.
        if (m_shopType == 1)
        {
            GetSortedShopItemList();
        }
        else if (m_shopType == 2)
        {
            GetSortedBWShopItemList();
        }
        else if (m_shopType == 3)
        {
            GetSchoolShopItemList();
        }
        ShowShopData();
    }

    public void Shop_CloseBt_Event()
    {
        // Both windows are destroyed before UnloadUnusedAssets runs, so their assets are no longer
        // referenced when unloading happens.
        UnityEngine.Object.Destroy(m_shopWindow);
        m_shopWindow = null;
        if (m_popShopWnd)
        {
            GameObject.DestroyObject(m_popShopWnd);
            m_popShopWnd = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002");
    }

    /// <summary>
    /// 被踢出门派
    /// </summary>
    public void BeKickOutSchoolHandle()
    {
        // Only type 3 is tied to school membership, so the window closes only when that shop is
        // the one open.
        if (m_shopWindow != null && m_shopType == 3)
        {
            Shop_CloseBt_Event();
        }
    }

    private void ShowShopData()
    {
        int index = 0;
        // Found by a global path lookup. If it is null, InstantiateItem returns null for every
        // item and no rows are built.
        GameObject moveWnd = GameObject.Find("ShopPanel/Move");
        GameObject goldImage = m_shopWindow.transform.FindChild("Bg/icn_gold").gameObject;
        if (goldImage != null)
        {
            string name = string.Empty;
            // The currency icon follows the shop type: gold for 1, black-white for 2, contribution
            // for 3.
            if (m_shopType == 1)
            {
                name = "icn_gold";
            }
            else if (m_shopType == 2)
            {
                name = "icn_bw";
            }
            else if (m_shopType == 3)
            {
                name = "icn_cont";
            }
            goldImage.GetComponent<UISprite>().spriteName = name;
        }
        GameObject nameImage = m_shopWindow.transform.FindChild("Bg/Name").gameObject;
        if (nameImage != null)
        {
            // The title sprite is chosen by number, for example type 2 uses "shop_title_2".
            nameImage.GetComponent<UISprite>().spriteName = "shop_title_" + m_shopType;
            nameImage.GetComponent<UISprite>().MakePixelPerfect();
        }

        // Old rows are destroyed first so that switching shop types does not leave stale rows
        // under moveWnd.
        foreach (GameObject row in m_itemRows)
        {
            if (row != null)
            {
                UnityEngine.Object.Destroy(row);
            }
        }
        m_itemRows.Clear();
        foreach (BaseItemTemplate item in m_shopList)
        {
            Vector3 pos = Vector3.zero;
            // Lays items out in two columns: even indices at x 0, odd indices at x 300, with each
            // pair 150 lower than the last. Index 5 lands at (300, -300, 0).
            int i = index % 2 == 0 ? 0 : 1;
            pos = new Vector3(300 * i, -150 * (index / 2), 0);
            GameObject icnAccessory = InstantiateItem(index, moveWnd, pos, "Windows/ShopPanel/ShopPanelItem");
            if (icnAccessory != null)
            {
                m_itemRows.Add(icnAccessory);
                // index advances only when a row is created, so the button index matches the
                // m_shopList position only while every row instantiates.
                icnAccessory.transform.FindChild("BuyBt").GetComponent<UIGameButtonMessage>().index = index;
                ShowItemInfo(icnAccessory, item, item.m_nDiscount);
                index++;
            }
        }
        // The balance is refreshed last, using the currency of the type just drawn.
        UpdateMoneyInfo();
    }

    /// <summary>
    /// 刷新钱币数量显示
    /// </summary>
    public void UpdateMoneyInfo()
    {
        if (m_shopWindow == null)
        {
            return;
        }
        GameObject goldCount = m_shopWindow.transform.FindChild("GoldCount").gameObject;
        if (goldCount != null)
        {
            int iMoney = GetShopMoney();
            goldCount.GetComponent<UILabel>().text = iMoney.ToString();
        }
    }

    /// <summary>
    /// 商城接受到的道具列表（1、常规在前活动在后 2、同级别序号从小到大）
    /// </summary>
    private void GetSortedShopItemList()
    {
        // Keeps only server items whose id exists in the local item table. Icon, quality and tips
        // come from the local template, while name, price and discount come from the server.
        m_shopList = new List<BaseItemTemplate>();
        ShopItemInfo shopItemInfo = m_GameSocket.m_shopMessage.m_shopItemInfoNode;
        int icount = shopItemInfo.itemList.Count;
        for (int i = 0; i < icount; i++)
        {
            int itemTemplateID = shopItemInfo.itemList[i].nTemplateID;
            if (MainScript.GetDataBase.item.ContainsKey(itemTemplateID))
            {
                BaseItemTemplate item = new BaseItemTemplate();
                BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[itemTemplateID];
                item.m_nId = itemTemplate.m_nId;
                item.m_strIcon = itemTemplate.m_strIcon;
                item.m_nValueLv = itemTemplate.m_nValueLv;
                item.m_strTips1 = itemTemplate.m_strTips1;
                item.m_strName = shopItemInfo.itemList[i].strName;
                item.m_nBuyp = shopItemInfo.itemList[i].sPrice;
                item.m_nDiscount = shopItemInfo.itemList[i].bDiscount;
                m_shopList.Add(item);
            }
        }

        // With nothing matched, an error is logged and m_shopList stays empty, so ShowShopData
        // draws no rows.
        if (m_shopList.Count == 0)
        {
            Debug.LogError("商城道具数据错误");
            return;
        }
        List<BaseItemTemplate> normallist = new List<BaseItemTemplate>();
        List<BaseItemTemplate> activelist = new List<BaseItemTemplate>();
        foreach (var item in m_shopList)
        {
            // A discount of exactly 100 means full price. Any other value goes to the discounted
            // group.
            if (item.m_nDiscount == 100)
            {
                normallist.Add(item);
            }
            else
            {
                activelist.Add(item);
            }
        }
        //排序
        normallist.Sort(CompareByTid);
        activelist.Sort(CompareByTid);
        // Discounted items are placed before full-price ones, each group in ascending id. Full
        // price 5, 7, 2 and discounted 3 yield 3, 2, 5, 7.
        m_shopList.Clear();
        foreach (var item in activelist)
        {
            m_shopList.Add(item);
        }
        foreach (var item in normallist)
        {
            m_shopList.Add(item);
        }
    }

    public void Shop_AddGoldBt_Event(int index)
    {
        MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
    }

    /// <summary>
    /// 商城接受到的黑白商店道具列表
    /// </summary>
    private void GetSortedBWShopItemList()
    {
        m_shopList = new List<BaseItemTemplate>();
        // The player's level decides which black-white items are visible.
        int lv = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
        ShopItemInfo shopItemInfo = m_GameSocket.m_shopMessage.m_shopItemInfoNode;
        int icount = shopItemInfo.itemList.Count;
        for (int i = 0; i < icount; i++)
        {
            int itemTemplateID = shopItemInfo.itemList[i].nTemplateID;
            BaseBWShopTemplate bwSTemp = GetBWShopTemplate(itemTemplateID);
            // When an item has no black-white template, both levels default to 200, so it appears
            // only at level 200 or higher.
            int prelv = 200;
            int buylv = 200;
            if (bwSTemp != null)
            {
                prelv = bwSTemp.m_nPreviewLv;
                buylv = bwSTemp.m_nBuyLv;
            }
            if (lv >= prelv && MainScript.GetDataBase.item.ContainsKey(itemTemplateID))
            {
                BaseItemTemplate item = new BaseItemTemplate();
                item.m_nId = MainScript.GetDataBase.item[itemTemplateID].m_nId;
                BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[itemTemplateID];
                item.m_strIcon = itemTemplate.m_strIcon;
                item.m_strName = shopItemInfo.itemList[i].strName;
                item.m_nValueLv = itemTemplate.m_nValueLv;
                item.m_strTips1 = itemTemplate.m_strTips1;
                item.m_nBuyp = shopItemInfo.itemList[i].sPrice;
                item.m_nDiscount = shopItemInfo.itemList[i].bDiscount;
                // m_nRelv holds the preview level and m_nRank the buy level. ShowItemInfo and
                // ShowPopupShopData read these fields for types 2 and 3.
                item.m_nRelv = prelv;
                item.m_nRank = buylv;
                m_shopList.Add(item);
            }
        }
    }

    /// <summary>
    /// 门派商店道具列表，rank.json表sId激活(START)工作台建筑
    /// </summary>
    private void GetSchoolShopItemList()
    {
        m_shopList = new List<BaseItemTemplate>();
        // Element 3 of the school building levels is the level that gates this shop, so the list
        // needs at least four entries.
        int lv = m_GameSocket.m_SchoolMessage.m_MySchoolInfo.buildingLvList[3];
        ShopItemInfo shopItemInfo = m_GameSocket.m_shopMessage.m_shopItemInfoNode;
        int icount = MainScript.GetDataBase.schoolShop.Values.Count;
        foreach (var item in MainScript.GetDataBase.schoolShop.Values)
        {
            if (item != null)
            {
                int itemTemplateID = item.m_goodId;
                int prelv = item.m_pvlv;
                int buylv = item.m_buylv;
                if (lv >= prelv && MainScript.GetDataBase.item.ContainsKey(itemTemplateID))
                {
                    BaseItemTemplate itemNode = new BaseItemTemplate();
                    // The id stored here is the school shop entry id, not the item template id.
                    // The popup later sends it as the purchase id for type 3.
                    itemNode.m_nId = item.m_id;
                    itemNode.m_strIcon = MainScript.GetDataBase.item[itemTemplateID].m_strIcon;
                    itemNode.m_strName = MainScript.GetDataBase.item[itemTemplateID].m_strName;
                    itemNode.m_nValueLv = MainScript.GetDataBase.item[itemTemplateID].m_nValueLv;
                    itemNode.m_strTips1 = MainScript.GetDataBase.item[itemTemplateID].m_strTips1;
                    itemNode.m_nBuyp = item.m_cost;
                    // Fixed at 100, so the displayed price equals m_cost unchanged.
                    itemNode.m_nDiscount = 100;
                    itemNode.m_nRelv = prelv;
                    itemNode.m_nRank = buylv;
                    m_shopList.Add(itemNode);
                }
            }
        }
    }

    //黑白商店中获取当前物品信息
    private BaseBWShopTemplate GetBWShopTemplate(int templateID)
    {
        // Returns the first black-white entry whose item id matches, or null when none does. The
        // caller then falls back to level 200.
        BaseBWShopTemplate ret = new BaseBWShopTemplate();
        foreach (var item in MainScript.GetDataBase.bwShop.Values)
        {
            if (item.m_nItemId == templateID)
            {
                ret = item;
                return ret;
            }
        }
        return null;
    }

    /// <summary>
    /// 按 nId 升 排序
    /// </summary>
    public static int CompareByTid(BaseItemTemplate item1, BaseItemTemplate item2)
    {
        // Null entries sort before all others, and two nulls compare equal.
        if (item1 == null)
        {
            if (item2 == null)
            {
                return 0;
            }
            return -1;
        }
        if (item2 == null)
        {
            return 1;
        }
        int nValue = item1.m_nId.CompareTo(item2.m_nId);
        return nValue;
    }

    /// <summary>
    /// 实例化物品
    /// </summary>
    private GameObject InstantiateItem(int count, GameObject parentObj, Vector3 pos, string name)
    {
        if (parentObj == null)
        {
            return null;
        }
        GameObject itemSkin = LoadResources.GetResourceObject(name, parentObj.transform);
        itemSkin.transform.parent = parentObj.transform;
        itemSkin.transform.localPosition = pos;
        // Appends the row index to the object's name, so each row gets a distinct name.
        itemSkin.name += count;
        string name1 = string.Empty;
        if (m_shopType == 1)
        {
            name1 = "icn_gold";
        }
        else if (m_shopType == 2)
        {
            name1 = "icn_bw";
        }
        else if (m_shopType == 3)
        {
            name1 = "icn_cont";
        }
        itemSkin.transform.FindChild("icn_gold").GetComponent<UISprite>().spriteName = name1;
        return itemSkin;
    }

    /// <summary>
    /// 商店物品信息
    /// </summary>
    private void ShowItemInfo(GameObject obj, BaseItemTemplate item, int discount)
    {
        //名字 图标 卖点 价格 折扣
        Color32 refineColor = GameColor.GetRefineColor(item.m_nValueLv);
        string str = GameColor.GetColorStr(item.m_strName, refineColor); //名字
        obj.transform.FindChild("Name").GetComponent<UILabel>().text = str;
        UISprite icon = obj.transform.FindChild("Icon").GetComponent<UISprite>();
        icon.spriteName = item.m_strIcon;
        //黑白商店和门派商店 内容显示不同
        if ((m_shopType == 2) || (m_shopType == 3))
        {
            int lv = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
            // In types 2 and 3, the icon is tinted red only when the player's level equals the
            // item's preview level exactly.
            if (lv == item.m_nRelv)
            {
                icon.color = Color.red;
            }
        }

        // The discount is clamped to 1..100 before the integer price is computed. A price of 250
        // at a discount of 80 gives 200.
        discount = discount < 1 ? 1 : discount; //1-100之间
        discount = discount > 100 ? 100 : discount;
        int price = item.m_nBuyp * discount / 100;
        string szPrice = price.ToString();
        // Prices of a million or more are shown in units of ten thousand with integer division, so
        // 1,234,567 displays as 123万.
        if (price >= 1000000)
        {
            szPrice = (price / 10000) + "万";
        }
        obj.transform.FindChild("Price").GetComponent<UILabel>().text = szPrice.ToString(); //价格
        // The discount marker is shown only for discounts below 100.
        obj.transform.FindChild("State").gameObject.SetActive(discount < 100 ? true : false); //折扣
    }

    public void Shop_BuyStartBt_Event(int index)
    {
        // Indices outside the current list are ignored, which also covers a stale button after the
        // list shrinks.
        if (index < 0 || index >= m_shopList.Count)
        {
            return;
        }
        if (null == m_popShopWnd)
        {
            // The popup is created once under the shop window and then reused; closing only hides
            // it.
            m_popShopWnd = LoadResources.GetResourceObject("Windows/ShopPanel/PopupShopPanel", m_shopWindow.transform);
        }
        ShowPopupShopData(index);
        m_popShopWnd.transform.localPosition = new Vector3(0f, 0f, -10f);
        m_popShopWnd.SetActive(true);
    }

    //显示购买物品信息
    public void ShowPopupShopData(int index)
    {
        BaseItemTemplate item = m_shopList[index];
        if (item == null || m_popShopWnd == null)
        {
            return;
        }
        if (m_shopType == 2 || m_shopType == 3)
        {
            m_buyLevel = item.m_nRank;
        }
        Transform parentTrans = m_popShopWnd.transform;
        parentTrans.FindChild("PopupShop/Name").GetComponent<UILabel>().text = item.m_strName; //名字
        parentTrans.FindChild("PopupShop/Icon").GetComponent<UISprite>().spriteName = item.m_strIcon; //图标
        string str = item.m_strTips1;
        parentTrans.FindChild("PopupShop/Info").GetComponent<UILabel>().text = str; //描述
        // Here the discount is not clamped: a price of 250 with a discount of 80 gives 200, while
        // a discount above 100 would raise the price.
        m_curPrice = item.m_nBuyp * item.m_nDiscount / 100;
        parentTrans.FindChild("PopupShop/OnePrice").GetComponent<UILabel>().text = m_curPrice.ToString(); //单价
        parentTrans.FindChild("PopupShop/NCount").GetComponent<UILabel>().text = "1";
        parentTrans.FindChild("PopupShop/AllPrice").GetComponent<UILabel>().text = m_curPrice.ToString();
        // The confirm button carries the item's m_nId, which Popup_SureBuyBt_Event sends as the id
        // to buy.
        parentTrans.FindChild("Button/SureBuyBt").GetComponent<UIGameButtonMessage>().index = item.m_nId; //物品id
        string name = string.Empty;
        if (m_shopType == 1)
        {
            name = "icn_gold";
        }
        else if (m_shopType == 2)
        {
            name = "icn_bw";
        }
        else if (m_shopType == 3)
        {
            name = "icn_cont";
        }
        parentTrans.FindChild("PopupShopPanelBg/icn_gold1").GetComponent<UISprite>().spriteName = name;
        parentTrans.FindChild("PopupShopPanelBg/icn_gold2").GetComponent<UISprite>().spriteName = name;
    }

    //购买物品界面
    public void Popup_AddLessBt_Event(int index) //增减按钮
    {
        GameObject numObj = m_popShopWnd.transform.FindChild("PopupShop/NCount").gameObject;
        // The quantity lives only in the label text, so each handler parses it back before
        // changing it.
        int iNum = int.Parse(numObj.GetComponent<UILabel>().text);
        int iMoney = GetShopMoney(); //拥有钱数
        if (index == 0) //减
        {
            iNum--;
            // Decreasing below 1 wraps to the largest affordable count, capped at 99. With 1000
            // money and a price of 30 it becomes 33. If nothing is affordable, type 1 opens the
            // payment view and returns without updating the label, while types 2 and 3 show a tip
            // and reset the count to 1.
            if (iNum <= 0) //物品数量小于1时处理
            {
                if (iMoney / m_curPrice > MAX_NUM)
                {
                    iNum = MAX_NUM;
                }
                else
                {
                    iNum = iMoney / m_curPrice;
                }
                if (iNum == 0) //等于0表示钱数不足
                {
                    string str = string.Empty;
                    if (m_shopType == 1)
                    {
                        MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
                        return;
                    }
                    else if (m_shopType == 2)
                    {
                        str = "黑白令不足";
                    }
                    else if (m_shopType == 3)
                    {
                        str = "帮派贡献不足";
                    }
                    MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(str, new Vector3(0f, 0f, -0.1f));
                    iNum = 1;
                }
            }
        }
        else //加
        {
            // Increases only when the total for the new count is affordable. With a price of 30, a
            // count of 3 and 100 money, 120 exceeds 100 and the count stays 3. Passing 99 wraps
            // back to 1.
            if (iMoney >= (iNum + 1) * m_curPrice)
            {
                iNum++;
                if (iNum > MAX_NUM)
                {
                    iNum = 1;
                }
            }
            else
            {
                string str = string.Empty;
                if (m_shopType == 1)
                {
                    MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
                    return;
                }
                else if (m_shopType == 2)
                {
                    str = "黑白令不足";
                }
                else if (m_shopType == 3)
                {
                    str = "帮派贡献不足";
                }
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(str, new Vector3(0f, 0f, -0.1f));
            }
        }
        numObj.GetComponent<UILabel>().text = iNum.ToString();
        m_popShopWnd.transform.FindChild("PopupShop/AllPrice").GetComponent<UILabel>().text = (iNum * m_curPrice).ToString();
    }

    public void Popup_SureBuyBt_Event(int index)
    {
        // When the bag is full, the popup closes and nothing is sent.
        if (MainScript.GetAnchor.GetComponent<UIGameBagHandle>().IsBagSizeFull())
        {
            Popup_CloseBt_Event(0);
            return; //背包已满无法继续购买
        }
        int iMoneySum = GetShopMoney();
        string numStr = m_popShopWnd.transform.FindChild("PopupShop/NCount").GetComponent<UILabel>().text;
        // The parsed count is cast to short for the request; it stays between 0 and 99 through the
        // popup handlers.
        int iCurCount = int.Parse(numStr);
        UnityEngine.Debug.Log("购买商城道具id:" + index + " num:" + iCurCount);
        if (m_shopType == 1)
        {
            SendBuyShopItem(index, (short)iCurCount);
        }
        else if (m_shopType == 2)
        {
            SendBuyBWShopItem(index, (short)iCurCount);
        }
        else if (m_shopType == 3)
        {
            SendBuySchoolShopItem(index, (short)iCurCount);
        }
        // The popup closes right after sending. The result arrives later through ReceiveData.
        Popup_CloseBt_Event(0);
    }

    /// <summary>
    /// 当前货币数量
    /// </summary>
    private int GetShopMoney()
    {
        // Types 1 and 2 read the money map and type 3 reads the school contribution; any other
        // type counts as 0.
        int iMoneySum = 0;
        if (m_shopType == 1)
        {
            iMoneySum = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
        }
        else if (m_shopType == 2)
        {
            iMoneySum = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_BW];
        }
        else if (m_shopType == 3)
        {
            iMoneySum = m_GameSocket.m_SchoolMessage.m_MySchoolInfo.myContribution;
        }
        return iMoneySum;
    }

    //添加按钮
    public void Popup_AddIt_Event(bool isPress)
    {
        GameObject numObj = m_popShopWnd.transform.FindChild("PopupShop/NCount").gameObject;
        int iNum = int.Parse(numObj.GetComponent<UILabel>().text);
        int iMoney = GetShopMoney(); //拥有钱数
        //加
        if (iMoney >= (iNum + 1) * m_curPrice)
        {
            iNum++;
            if (iNum > MAX_NUM)
            {
                iNum = 1;
            }
        }
        else
        {
            if (m_shopType == 1)
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("钻石不足");
            }
            else if (m_shopType == 2)
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("黑白令不足", new Vector3(0f, 0f, -0.1f));
            }
            else if (m_shopType == 3)
            {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("门派贡献不足", new Vector3(0f, 0f, -0.1f));
            }
        }
        numObj.GetComponent<UILabel>().text = iNum.ToString();
        m_popShopWnd.transform.FindChild("PopupShop/AllPrice").GetComponent<UILabel>().text = (iNum * m_curPrice).ToString();
    }

    //减少按钮
    public void Popup_LessIt_Event(bool isPress)
    {
        GameObject numObj = m_popShopWnd.transform.FindChild("PopupShop/NCount").gameObject;
        int iNum = int.Parse(numObj.GetComponent<UILabel>().text);
        int iMoney = GetShopMoney(); //拥有钱数
        iNum--;
        // Mirrors the less branch of Popup_AddLessBt_Event. When nothing is affordable it only
        // shows a message, so the label and total both show 0.
        if (iNum <= 0) //物品数量小于1时处理
        {
            if (iMoney / m_curPrice > MAX_NUM)
            {
                iNum = MAX_NUM;
            }
            else
            {
                iNum = iMoney / m_curPrice;
            }
            if (iNum == 0) //等于0表示钱数不足
            {
                if (m_shopType == 1)
                {
                    MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("钻石不足");
                }
                else if (m_shopType == 2)
                {
                    MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("黑白令不足", new Vector3(0f, 0f, -0.1f));
                }
                else if (m_shopType == 3)
                {
                    MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("帮派贡献不足", new Vector3(0f, 0f, -0.1f));
                }
            }
        }
        numObj.GetComponent<UILabel>().text = iNum.ToString();
        m_popShopWnd.transform.FindChild("PopupShop/AllPrice").GetComponent<UILabel>().text = (iNum * m_curPrice).ToString();
    }

    /// <summary>
    /// 关闭窗体
    /// </summary>
    public void Popup_CloseBt_Event(int index)
    {
        // Hides the popup by moving it away and deactivating it, keeping the object for the next
        // Shop_BuyStartBt_Event.
        m_popShopWnd.transform.localPosition = new Vector3(3000, 0f, 0f);
        m_popShopWnd.SetActive(false);
    }

    /// <summary>
    /// 显示购买结果
    /// </summary>
    public void ShowBuyItemResult()
    {
        if (m_shopType == 2)//黑白令
        {
            UIGamePromptHandle prompt = MainScript.GetAnchor.GetComponent<UIGamePromptHandle>();
            short sResult = m_GameSocket.m_shopMessage.m_bwShopBuyInfoNode.sResult;
            // For the black-white shop, result 3 shows the lack-of-currency tip over the shop
            // window.
            if (sResult == 3)//3为黑白令不足
            {
                MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().LackTips("黑白令不足，购买失败", UIGameDailyHandle.LackType.BW, m_shopWindow.transform);
            }
        }
        short info = 0;
        if (m_shopType == 1)
        {
            info = m_GameSocket.m_shopMessage.m_shopBuyInfoNode.sResult;
        }
        else if (m_shopType == 2)
        {
            
            info = m_GameSocket.m_shopMessage.m_bwShopBuyInfoNode.sResult;
        }
        // Result 1 plays the failure sound for types 1 and 2. For type 3, info stays 0 and nothing
        // plays.
        if (info == 1) //钻石不足
        {
            MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50018");
        }
        // Both results are reset after every display, so a later reply of the other kind does not
        // reuse an old code.
        m_GameSocket.m_shopMessage.m_shopBuyInfoNode.sResult = 0;
        m_GameSocket.m_shopMessage.m_bwShopBuyInfoNode.sResult = 0;
    }

    /// <summary>
    /// 发送购买商城道具协议
    /// </summary>
    /// <param name="nTemplateID">道具ID</param>
    /// <param name="num">购买数量</param>
    public void SendBuyShopItem(int nTemplateID, short num)
    {
        // Normal shop purchase with main id 17 and sub id 0; the payload is an int item id
        // followed by a short count.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1), 17, 0);
        m_GameSocket.m_SendCache.WriteInt(nTemplateID);
        m_GameSocket.m_SendCache.WriteShort(num);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 黑白商店购买
    /// </summary>
    public void SendBuyBWShopItem(int nTemplateID, short num)
    {
        // Same payload as the normal shop, sent with sub id 1.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1), 17, 1);
        m_GameSocket.m_SendCache.WriteInt(nTemplateID);
        m_GameSocket.m_SendCache.WriteShort(num);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 门派商店购买
    /// </summary>
    /// <param name="nTemplateID"></param>
    /// <param name="num"></param>
    public void SendBuySchoolShopItem(int nTemplateID, short num)
    {
        // School shop purchase, sent with main id 45 and sub id 22 and the same int and short
        // payload.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1), 45, 22);
        m_GameSocket.m_SendCache.WriteInt(nTemplateID);
        m_GameSocket.m_SendCache.WriteShort(num);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 请求道具列表 （请求蓝钻商城和黑白商品用协议17_2，门派堂口商城用本地数据库）
    /// </summary>
    /// <param name="shopType">1钻石商城 2黑白商店 3门派商城</param>
    public void SendGethopItemInfo(int shopType)
    {
        // Type 3 needs no request, so the list is rebuilt directly from local data.
        if(shopType ==3)
        {
            UpdateShopItem();
            return;
        }
        m_GameSocket.m_SendCache.BeginWrite(13, 17, 2);
        // The single payload byte is 1 for type 1, 10 for type 2, and 0 for any other type.
        byte type = 0;
        if (shopType == 1)
        {
            type = 1;
        }
        else if (shopType == 2)
        {
            type = 10;
        }
        m_GameSocket.m_SendCache.WriteByte(type);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    //总接受数据
    public void ReceiveData(ReceiveState state)
    {
        // Each case goes through the component on MainScript.GetAnchor rather than through this
        // instance. Any other state is ignored here.
        switch (state)
        {
            case ReceiveState.BuyShopItem:
                MainScript.GetAnchor.GetComponent<UIGameShopHandle>().ShowBuyItemResult();
                break;
            case ReceiveState.BuyBWShopItem:
                MainScript.GetAnchor.GetComponent<UIGameShopHandle>().ShowBuyItemResult();
                break;
            case ReceiveState.ShopItemInfo:
                MainScript.GetAnchor.GetComponent<UIGameShopHandle>().UpdateShopItem();
                break;
        }
    }
}
