/*
 * Runs the inventory bag window. It builds three frames of 30 slot buttons and fills them from the
 * bag data held on the shared game socket. Selecting a slot shows an info panel with use and sell
 * buttons. Player actions (use, sell, sort, opening locked cells, combining) are sent to the
 * server as item messages. Replies come back through ReceiveData, which dispatches to the Update*
 * methods that redraw slots, counters and tips. OpenWindow must run before the slot and panel
 * methods, because it creates the window and caches the info transform, the selection marker, the
 * info panel, the buttons and the UIMove pager.
 */
using UnityEngine;
using System.Collections;

public class UIGameBagHandle : MonoBehaviour
{
	/// <summary>
	/// These sprite names double as slot state. Bag_BagItem_Event reads a slot's current sprite,
	/// and a slot showing STR_ICON_LOCK is treated as a locked cell to open.
	/// </summary>
	private const string STR_ICON_BLANK 		= "icon_blank";
	private const string STR_ICON_LOCK 			= "icon_lock";
	private const string STR_ICON_FREEZE 		= "icon_freeze";

	/// <summary>
	/// Template ids strictly between these two bounds count as gems. They keep the use button
	/// enabled and open the strengthen window instead of sending a use request.
	/// </summary>
	private const int GEM_START_TID 			= 40000;
	private const int GEM_END_TID 				= 50000;

	private const int DAN_TEMPLATE_ID 			= 50001;
	private const int XIAYIDAN_TID  			= 60009;

	private const int ZUAN_TEMPLATE_ID 			= 60003;

	/// <summary>
	/// Slots per page. Bag positions are 1-based, so slot i on page p is position p*30+i+1; for
	/// example, page 1 slot 4 is position 35.
	/// </summary>
	private const short MAX_PAGE_ITEM_SIZE 		= 30;

	/// <summary>
	/// ComputeOpenLock walks row ends from this size upward in steps of BAG_COL_NUM; each row
	/// beyond the first row past 24 cells costs 2 more than the one before.
	/// </summary>
	private const int DEFAULT_SIZE 				= 24;

	private const int TYPE_GEM 					= 4;

	private const int BAG_COL_NUM 				= 6;

	public GameSocket m_GameSocket;
	private Transform m_Transform;
	public GameObject m_bagWindow;

	public GameObject m_danTips;

	private Transform m_transInfo;
	private GameObject m_itemInfoPanel;
	private GameObject m_objSelected;

	/// <summary>
	/// Holds a 1-based bag position once ShowItemInfoPanel sets it to index + 1; -1 means nothing
	/// is selected. Sell, use and delete all read the slot through this value.
	/// </summary>
	private short m_sItemIndex = -1;	//touch on item index
	private short m_sPageIndex = -1;	//touch on page item index
	/// <summary>
	/// Zero-based number of the logical page now shown in the middle of the pager.
	/// </summary>
	private int m_nBagCurrentPage = 0;
	/// <summary>
	/// Absolute zero-based slot indices for the current page, filled by ForBagArray; for page 1 it
	/// holds 30 to 59.
	/// </summary>
	private int[] m_nBagCurrentPageIndex = new int[MAX_PAGE_ITEM_SIZE];
	/// <summary>
	/// Template ids listed in the open combine tip, in the same order as its Item rows.
	/// Partner_DanItem_Event reads this array by the clicked row index.
	/// </summary>
	private int[] m_danItemArr = null;

	private UIMove m_BagUIMove;

	//关闭界面动画
	private Animation closeAni;

	//背包里开格时点击的格子索引
	private int m_nOpenLockIndex = 0;

	/// <summary>
	/// 物品信息面板按钮
	/// </summary>
	private GameObject m_useBtn;
	private GameObject m_sellBtn;
	private GameObject m_sortBtn;

	/// <summary>
	/// Tip texts for failed use replies. Result code 2 maps to entry 0, so codes 2 to 6 cover the
	/// five entries.
	/// </summary>
	private string[] STR_USE_INFO;

	/// <summary>
	/// Display names keyed by resource type strings "1" to "9", filled once in Start. Hashtable.Add
	/// throws on a duplicate key, so InitResource must not run twice on the same instance.
	/// </summary>
	public System.Collections.Hashtable resourceHash = new System.Collections.Hashtable();

	//飘字
	public static Queue FloatQueue = new Queue();
	/// <summary>
	/// WordFly keeps polling every 0.4 s while this shared flag is false, so no floating notice
	/// appears until it is set.
	/// </summary>
	public static bool m_isShowTipLab = false;
	/// <summary>
	/// Number of notices started in the current burst. WordFly delays each one by 1.01 s times this
	/// count so they don't overlap, and NewMessage resets it to 0 once the queue has stayed empty
	/// for a second.
	/// </summary>
	public int m_nCount = 0;           //记录播放第几个内容

	/// <summary>
	/// Template id of the item last sent for a generic use. UpdateUseBag compares the replied
	/// slot's item against it, then resets it to 0.
	/// </summary>
	public int m_nUsedItem = 0;
	/// <summary>
	/// Time.time of the last remaining-time refresh, checked by UpdateItemInfoPanel.
	/// </summary>
	float m_refreshLeftTime;
	/// <summary>
	/// Controls whether clicking a locked cell asks for confirmation first. Bag_OpenLock clears it
	/// once the player ticks the prompt's checkbox, after which later cells open without asking.
	/// </summary>
	bool showBuyBagTip = true;
	// Use this for initialization
	void Start () 
	{
		// Caches the shared socket and the anchor's BagPanel transform; GetGameObject repeats the
		// same lazy lookup in case Start has not run yet.
		m_GameSocket = MainScript.m_GameSocket;
		if (m_Transform == null)
		{
			m_Transform = MainScript.GetAnchor.transform.FindChild("BagPanel");
		}
		InitResource();

		STR_USE_INFO = new string[] { "物品数量不足", "物品不可使用", "玩家等级不够", "数据异常" ,"VIP2才能使用"};
	}
	
	// Update is called once per frame
	void Update () 
	{
		//飘字的更新
		NewResourceAndItem();

		// Once the window is gone, the info panel is released too, so the next OpenWindow looks it
		// up again inside the new window.
		if(null == m_bagWindow) {
			LoadResources.DestoryObject(m_itemInfoPanel);
			m_itemInfoPanel = null;
		}

		// While a battle is active, any open choice prompt is closed on every frame.
		if(BattleHandle.m_bBattleState) {
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ChooseTipWindow_No();
		}

		UpdateItemInfoPanel();
	}

	/// <summary>
	/// Every 30 s while the window exists, this asks the bag data to recompute remaining times and
	/// redraws a visible info panel. The stored 1-based position is passed minus 1 because
	/// ShowItemInfoPanel adds 1 again.
	/// </summary>
	void UpdateItemInfoPanel() {

			if(m_bagWindow != null && (Time.time - m_refreshLeftTime) > 30.0f)
			{// 每30秒更新一次，一个用来计算剩余时间
				m_refreshLeftTime = Time.time;
				m_GameSocket.m_itemMessage.m_bagInfoNode.RefreshLeftTime();
				if(m_itemInfoPanel != null && m_itemInfoPanel.activeSelf) {
					ShowItemInfoPanel((short)(m_sItemIndex - 1));
				}
			}
	}
	
	//初始化所有常量
	public void InitResource(){
		resourceHash.Add("1","钻石");
		resourceHash.Add("2","金币");
		resourceHash.Add("3","魔素");
		resourceHash.Add("4","荣誉");
		resourceHash.Add("5","魔龙之血");
		resourceHash.Add("6","阅历");
		resourceHash.Add("7","血玉");
		resourceHash.Add("8","声望");
		resourceHash.Add("9","经验");
	}
	
	/// <summary>
	/// Looks up a child under the BagPanel anchor. Transform lookup returns null for a missing
	/// name, so reading .gameObject would then throw.
	/// </summary>
	GameObject GetGameObject(string childName)
	{	
		if (m_Transform == null)
		{
			m_Transform = MainScript.GetAnchor.transform.FindChild("BagPanel");
		}
		return m_Transform.FindChild(childName).gameObject;
	}
	
	GameObject GetGameObject(GameObject parent, string childName)
	{
		return parent.transform.FindChild(childName).gameObject;
	}
	
	/// <summary>
	/// Coroutine that opens the window. The window is reused if it still exists; otherwise it is
	/// instantiated under the anchor and registered as the current UI. Each step below depends on
	/// the ones before it.
	/// </summary>
	public IEnumerator OpenWindow(int index)
	{

		if(m_bagWindow == null) {
			m_bagWindow = LoadResources.GetResourceObject("Windows/BagPanel/BagPanel",MainScript.GetAnchor.transform);
			MainScript.SetCurOpenUI(m_bagWindow);
		}
		closeAni = m_bagWindow.GetComponent<Animation> ();

		// Cached for the money and count labels. UpdateBagMoney and ResetResPosition return early
		// until this is set.
		m_transInfo = m_bagWindow.transform.FindChild("Bag/BagInfo");

		// The selection marker is found once by its scene path and stays hidden until a slot is
		// selected.
		if(m_objSelected == null) {
			m_objSelected = GameObject.Find("BagPanel/SelectedSprite");
			m_objSelected.SetActive(false);
		}

		//第一次加载背包需要延迟，不然会出错
		yield return new WaitForSeconds (0.1f);
		// The slots must exist before anything is drawn, and BagPanelInitialize must find the
		// pager before ShowBagPanelData, which does nothing without it.
		LoadItemPanel();
		BagPanelInitialize ();
		ShowBagPanelData();
		m_bagWindow.SetActive(true);
		m_bagWindow.transform.localPosition = Vector3.zero;

		if (m_itemInfoPanel == null)
		{
			// The info panel is found by name and starts hidden; EnableItemInfoPanel shows it
			// together with the sell and use buttons.
			m_itemInfoPanel = GameObject.Find("Bag/ItemInfoPanel");
			var pos = m_itemInfoPanel.transform.localPosition;
			m_itemInfoPanel.transform.localPosition = pos;
			m_itemInfoPanel.SetActive(false);
		}

		{
			// The buttons are cached only once. Sell and use start hidden and are toggled with the
			// info panel, while sort stays visible.
			var btnPanel = GameObject.Find("Bag/Button");
			if(m_sellBtn == null) {
				m_sellBtn = btnPanel.transform.FindChild("BtnSell").gameObject;
				m_sellBtn.SetActive(false);
			}
			if(m_useBtn == null) {
				m_useBtn = btnPanel.transform.FindChild("BtnUse").gameObject;
				m_useBtn.SetActive(false);
			}
			if(m_sortBtn == null) {
				m_sortBtn = btnPanel.transform.FindChild("BtnSort").gameObject;
				m_sortBtn.SetActive(true);
			}
		}

		// Preselects the first occupied slot on page one, if there is one.
		ShowFirstPageFirstItem();
	}

	/// <summary>
	/// Clones the BagItem prefab 30 times into each of Frame0 to Frame2. Each clone is named
	/// "BagPage{n}/Item{j}", and every other method finds slots by that name through
	/// GameObject.Find. Each clone gets its slot number j on its button message, so click events
	/// report the page-local index. Layer 8 is set on the clone and its direct children. Clones for
	/// a frame that is not found are destroyed.
	/// </summary>
	private void LoadItemPanel()
	{
		GameObject bagItem = Resources.Load("Windows/BagPanel/BagItem") as GameObject;
		for(int panelI = 0; panelI < 3; panelI++)
		{//第1、2、3页背包
			GameObject parent = GameObject.Find("BagPanel/Frame" + panelI);
			for(int j = 0; j < 30; j++)
			{//每一个背包30格
				GameObject item = Instantiate (bagItem) as GameObject;
				item.name = "BagPage" + panelI + "/Item" + j;
				item.layer = 8;
				for (int i = 0; i <item.transform.childCount; i++) 
				{
					item.transform.GetChild(i).gameObject.layer = 8;
				}
				item.GetComponent<UIGameButtonMessage>().index = j;
				if (parent == null) 
				{
					Destroy(item);
				} else {
					item.transform.parent = parent.transform;
					// Lays slots out in a grid of 6 columns spaced 90 apart and rows spaced 80
					// apart, then scales by 0.8. For example, j=7 is column 1, row 1, giving
					// (-172+90, 178-80, -2)*0.8 = (-65.6, 78.4, -1.6).
					item.transform.localPosition = new Vector3(-172f + j % 6 * 90, 178f - j / 6 * 80, -2f) * 0.8f;
					item.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}
	}

	/// <summary>
	/// Scans only positions 1 to 30. It returns without selecting anything if the item count is 0
	/// or the first page holds no item.
	/// </summary>
	public void ShowFirstPageFirstItem()
	{
		BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
		if(bagInfoNode.sItemNum == 0) return;
		for(short i = 0;i < MAX_PAGE_ITEM_SIZE; i++)
		{
			ItemInfoNode itemInfoNode = bagInfoNode.GetItemInfoByPos((short)(i + 1));
			if (itemInfoNode != null)
			{
				ShowItemInfoPanel (i);
				ShowSelectedState (i);
				return;
			}
		}
	}

	/// <summary>
	/// The first character picks the direction (0 means the next page, anything else the previous
	/// page); the rest is the frame index to fill. For example, "02" draws page m_nBagCurrentPage+1
	/// into BagPage2. int.Parse throws on non-digits.
	/// </summary>
	public void ShowBagPagingData(string str) 
	{
		int pageOffset = int.Parse(str.Substring(0,1));
		if(pageOffset == 0) 
		{
			ShowBagOnePage(m_nBagCurrentPage+1, int.Parse(str.Substring(1,str.Length-1)));
		} else {
			ShowBagOnePage(m_nBagCurrentPage-1, int.Parse(str.Substring(1,str.Length-1)));
		}
	}

	/// <summary>
	/// Fills m_nBagCurrentPageIndex with page*30 + i for each slot i.
	/// </summary>
	void ForBagArray(int page)
	{
		for(int i=0;i<MAX_PAGE_ITEM_SIZE; i++)
		{
			m_nBagCurrentPageIndex[i] = i+(30*page);
		}
	}

	/// <summary>
	/// Draws logical page `page` into frame `index`. Slots at or beyond sBagSize show a lock, empty
	/// or zero-count slots show blank, and others show icon and count. For example, with sBagSize
	/// 36 on page 1, only i = 0 to 5 (positions 31 to 36) are unlocked.
	/// </summary>
	void ShowBagOnePage(int page, int index)
	{
		BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
		for(short i = 0;i < MAX_PAGE_ITEM_SIZE; i++)
		{
			GameObject g = GameObject.Find("BagPage" + index + "/Item"+i);
			if(i + (MAX_PAGE_ITEM_SIZE * page) < bagInfoNode.sBagSize)
			{
				short pos = (short)(i + (MAX_PAGE_ITEM_SIZE * page) + 1);
				ItemInfoNode itemInfoNode = bagInfoNode.GetItemInfoByPos(pos);
				if (itemInfoNode != null && itemInfoNode.sNum > 0)
				{//道具
					g.GetComponentInChildren<UISprite>().spriteName = GetItemIcon(itemInfoNode.nTemplateID);
					g.GetComponentInChildren<UILabel>().text = ReturnArticleCount(itemInfoNode.sNum);

				}
				else
				{//空格
					g.GetComponentInChildren<UISprite>().spriteName = STR_ICON_BLANK;
					g.GetComponentInChildren<UILabel>().text = string.Empty;
				}
			} else {//锁
				g.GetComponentInChildren<UISprite>().spriteName = STR_ICON_LOCK;
				g.GetComponentInChildren<UILabel>().text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Falls back to the blank icon when the template is not in the item database.
	/// </summary>
	string GetItemIcon(int itemID)
	{
		string icon = STR_ICON_BLANK;
		if (!MainScript.GetDataBase.item.ContainsKey(itemID))
		{
			return icon;
		}
		icon = MainScript.GetDataBase.item[itemID].m_strIcon;		
		return icon;
	}
	
	/// <summary>
	/// Returns an empty label for a count of 1 or less, so single items show no number.
	/// </summary>
	string ReturnArticleCount(short myCount)
	{
		if(myCount > 1) 
		{
			return myCount.ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// Resets the pager and ticks the page 0 indicator.
	/// </summary>
	void InitializeBagMove()
	{
		m_BagUIMove.Initialize();
		GameObject.Find ("Bag/Page0").GetComponent<UICheckbox> ().isChecked = true;
	}
	
	/// <summary>
	/// Takes a 1-based page number and hides the info panel only when the page actually changes.
	/// </summary>
	public void ShowBagPage(int currentPage)
	{
		if(m_nBagCurrentPage != currentPage - 1) {
			EnableItemInfoPanel(false);
		}
		m_nBagCurrentPage = currentPage - 1;
		ForBagArray(m_nBagCurrentPage);
		GameObject.Find ("Bag/Page" + (currentPage-1)).GetComponent<UICheckbox>().isChecked = true;
	}

	/// <summary>
	/// The three frames rotate under the pager, and m_nMoveIndex gives the frame index for the
	/// left, middle and right spots. The first page fills frames with pages 0, 1, 2; the last page
	/// with pages n-3 to n-1; any other page with the previous, current and next pages. For
	/// example, with 5 pages on page 2, the middle shows 2, the left 1 and the right 3.
	/// </summary>
	public void ShowBagPanelData() 
	{
		if(m_BagUIMove == null) return;
		
		m_nBagCurrentPage = m_BagUIMove.m_nCurrentPanel - 1;
		if (m_nBagCurrentPage == 0) 
		{
			ShowBagOnePage (m_nBagCurrentPage, m_BagUIMove.m_nMoveIndex [0]);
			ShowBagOnePage (m_nBagCurrentPage + 1, m_BagUIMove.m_nMoveIndex [1]);
			ShowBagOnePage (m_nBagCurrentPage + 2, m_BagUIMove.m_nMoveIndex [2]);
		}
		else if (m_BagUIMove.m_nPageCount == m_nBagCurrentPage + 1) 
		{
			ShowBagOnePage (m_nBagCurrentPage, m_BagUIMove.m_nMoveIndex [2]);
			ShowBagOnePage (m_nBagCurrentPage - 1, m_BagUIMove.m_nMoveIndex [1]);
			ShowBagOnePage (m_nBagCurrentPage - 2, m_BagUIMove.m_nMoveIndex [0]);
		} 
		else 
		{
			ShowBagOnePage (m_nBagCurrentPage, m_BagUIMove.m_nMoveIndex [1]);
			ShowBagOnePage (m_nBagCurrentPage - 1, m_BagUIMove.m_nMoveIndex [0]);
			ShowBagOnePage (m_nBagCurrentPage + 1, m_BagUIMove.m_nMoveIndex [2]);
		}
		
		UpdateBagMoney ();
		short bagSize = m_GameSocket.m_itemMessage.m_bagInfoNode.sBagSize;
		// The header shows occupied slots over total bag size, for example "12/36".
		m_transInfo.FindChild("BagCount").GetComponent<UILabel>().text = BagUseCount().ToString() + "/" + bagSize.ToString();
		ForBagArray(m_nBagCurrentPage);
	}

	/// <summary>
	//// 更新背包中钱的显示
	/// </summary>
	public void UpdateBagMoney()
	{
	 	if (m_transInfo == null) return;

		MoneyInfoNode moneyInfoNode = m_GameSocket.m_itemMessage.m_moneyInfoNode;
		{//GoldCount银票
			Transform transGold = m_transInfo.FindChild("GoldCount");
			if (transGold != null) 
			{
				int amount = moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
				transGold.GetComponent<UILabel>().text = amount.ToString();
			}
		}
		
		{//SilverCount铜板
			Transform transSilver = m_transInfo.FindChild("SilverCount");
			if (transSilver != null) 
			{
				int amount = moneyInfoNode.moneyMap[MoneyType.MT_COIN];
				transSilver.GetComponent<UILabel>().text = amount.ToString();
			}
		}
		
		Transform transDiamond = m_transInfo.FindChild("BWCount");
		if(transDiamond!=null)
		{
			int amount = moneyInfoNode.moneyMap[MoneyType.MT_BW];
			transDiamond.GetComponent<UILabel>().text = amount.ToString();
		}
		
		
	}
	
	/// <summary>
	/// Lays the counters out right to left from x=194. Each label is placed at the cursor, which
	/// then moves left by its width plus 5. Each icon is centred half its width plus 5 further
	/// left, and the cursor then moves left by its full width. For example, a 40-wide silver label
	/// moves the cursor to 149, and a 20-wide icon is centred at 134 with the cursor then at 114.
	/// </summary>
	void ResetResPosition()
	{
		if(m_transInfo == null) {
			return;
		}
		float beginX = 194;
		{
			Transform cur = m_transInfo.FindChild("SilverCount");
			cur.localPosition = new Vector3(beginX, -7, 0.0f);
			float wdt = ConversionState.WidgetWidth(cur);
			beginX -= wdt;
			beginX -= 5;
		}
		
		{
			Transform cur = m_transInfo.FindChild("SpriteSilver");
			float wdt = ConversionState.WidgetWidth(cur);
			beginX -= wdt / 2;
			beginX -= 5;
			Debug.Log("x2:" + beginX);
			cur.localPosition = new Vector3(beginX, 0, 0.0f);
			beginX -= wdt;
		}
		
		{
			Transform cur = m_transInfo.FindChild("GoldCount");
			cur.localPosition = new Vector3(beginX, -7, 0.0f);
			float wdt = ConversionState.WidgetWidth(cur);
			beginX-=wdt;
			beginX-=5;
		}
		
		{
			Transform cur = m_transInfo.FindChild("SpriteGold");
			float wdt = ConversionState.WidgetWidth(cur);
			beginX -= wdt / 2;
			beginX -= 5;
			cur.localPosition = new Vector3(beginX, .0f, 0.0f);
			beginX-=wdt;
		}
		
		{
			Transform cur = m_transInfo.FindChild("BWCount");
			cur.localPosition = new Vector3(beginX,-7,0.0f);
			float wdt = ConversionState.WidgetWidth(cur);
			beginX-=wdt;
			beginX-=5;
		}
		
		{
			Transform cur = m_transInfo.FindChild("SpriteBW");
			float wdt = ConversionState.WidgetWidth(cur);
			beginX -= wdt / 2;
			beginX -= 5;
			cur.localPosition = new Vector3(beginX, .0f, 0.0f);
		}

	}

	/// <summary>
	/// Counts the non-null entries among the first sItemNum entries of itemArr.
	/// </summary>
	int BagUseCount()
	{
		var bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
		int count = 0;
		for(short i = 0; i < bagInfoNode.sItemNum; i++)
		{
			if(bagInfoNode.itemArr[i] != null)
				count++;
		}
		return count;
	}

	/// <summary>
	/// Finds the pager once and fills the slot index table for the current page.
	/// </summary>
	public void BagPanelInitialize() 
	{
		if(m_BagUIMove == null) {
			m_BagUIMove = GameObject.Find("BagPanel/BagMove").GetComponent<UIMove>();
		}
		ForBagArray(m_nBagCurrentPage);
	}

	/// <summary>
	/// Sorting moves items to new positions, so the selection and panel are cleared before
	/// everything is redrawn.
	/// </summary>
	public void UpdateSortBag() 
	{
		ShowSelectedState(-1);
		EnableItemInfoPanel(false);
		ShowBagPanelData ();
	}

	/// <summary>
	/// Handles a use reply. Result 1 with a valid position blanks that slot on the visible frame
	/// and refreshes the count. If the slot now holds a different item than m_nUsedItem, or nothing
	/// at all, only the selection and panel are cleared. Result codes 2 to 6 show the matching text
	/// from STR_USE_INFO.
	/// </summary>
	public void UpdateUseBag() 
	{
		short result = m_GameSocket.m_itemMessage.m_useItemNode.sResult;
		short pos = m_GameSocket.m_itemMessage.m_useItemNode.sPos;
		if(result == 1 && pos != -1)
		{
			var bi = m_GameSocket.m_itemMessage.m_bagInfoNode;
			var ii = bi.GetItemInfoByPos(pos);
			// Converts the 1-based position to a page-local slot; for example, position 35 gives
			// (34)%30 = 4.
			var itemIndex = (pos - 1) % MAX_PAGE_ITEM_SIZE;
			if(ii == null || ii.nTemplateID != m_nUsedItem)
			{
				EnableItemInfoPanel(false);
				ShowSelectedState(-1);
				m_nUsedItem = 0;
				return;
			}
			m_nUsedItem = 0;

			 int sNum = (short)0;
			m_GameSocket.m_itemMessage.m_useItemNode.sResult = 0;//Reset result;

			// Frame index of the page now visible, used to build the slot object name.
			int page = m_BagUIMove.m_nCurrentGameObject;

			GameObject g = GameObject.Find ("BagPage" + page + "/Item" + (itemIndex));
			if(sNum <= 0)
			{
				EnableItemInfoPanel(false);
				ShowSelectedState(-1);
				bi.SetItemNumByPos(m_sItemIndex, 0);
				g.GetComponentInChildren<UISprite>().spriteName = STR_ICON_BLANK;
				g.GetComponentInChildren<UILabel>().text = string.Empty;
				
				UpdateBagSizeInfo();
			}
			else
			{
				bi.SetItemNumByPos(m_sItemIndex, (short)sNum);
				g.GetComponentInChildren<UILabel>().text = sNum > 1 ? sNum.ToString() : string.Empty;
			}
			
			g.GetComponentInChildren<UISprite>().spriteName = STR_ICON_BLANK;
			g.GetComponentInChildren<UILabel>().text = string.Empty;
		}
		else if(result - 2 >= 0 && result - 2 < STR_USE_INFO.Length)
		{
			string tip = STR_USE_INFO[result - 2];
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(tip, new Vector3(0, 0, -0.1f));
		}
		// The reply node is cleared so that a repeated dispatch does not apply the same reply
		// twice.
		m_GameSocket.m_itemMessage.m_useItemNode.Clear();
	}

	void UpdateBagSizeInfo()
	{
		int bagSize = m_GameSocket.m_itemMessage.m_bagInfoNode.sBagSize;
		Transform sizeTrans = m_transInfo.FindChild("BagCount");
		if(sizeTrans)
		{
			UILabel label = sizeTrans.GetComponent<UILabel>();
			label.text = BagUseCount().ToString () + "/" + bagSize.ToString();
		}
	}

	/// <summary>
	/// State 1 stores the new bag size and redraws, which turns newly opened lock icons into
	/// blanks. State 0 shows a failure tip, and any other state is ignored.
	/// </summary>
	public void UpdateAddBagSize()
	{
		AddBagSizeNode addBagSizeNode = m_GameSocket.m_itemMessage.m_addBagSizeNode;
		if(addBagSizeNode.sState == 1)
		{
			m_GameSocket.m_itemMessage.m_bagInfoNode.sBagSize = addBagSizeNode.sBagSize;
			
			//--刷新界面
			ShowBagPanelData();

			m_nOpenLockIndex = 0;

		} else if(addBagSizeNode.sState == 0)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("开格失败", new Vector3(0, 0, -0.1f));
		}
	}

	/// <summary>
	/// After a removal, if the selected position is now empty, the panel is redrawn for that slot
	/// (which hides it), the marker and pending-use id are cleared, and any open prompt is closed.
	/// The bag is redrawn in every case.
	/// </summary>
	public void UpdateDeleteItem() 
	{
		ItemInfoNode itemInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemInfoByPos(m_sItemIndex);
		if (itemInfoNode == null) 
		{
			ShowItemInfoPanel((short)(m_sItemIndex - 1));
			ShowSelectedState(-1);
			m_nUsedItem = 0;
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ChooseTipWindow_No();
		}
		ShowBagPanelData ();

		//--刷新界面
		
		m_nOpenLockIndex = 0;
	}

	/// <summary>
	/// Shows or hides the info panel and the sell and use buttons together; parts that are not yet
	/// cached are skipped.
	/// </summary>
	void EnableItemInfoPanel(bool show)
	{
		if(m_itemInfoPanel != null) {
			m_itemInfoPanel.SetActive(show);
		}
		if(m_sellBtn != null) {
			m_sellBtn.SetActive(show);
		}
		if(m_useBtn != null) {
			m_useBtn.SetActive(show);
		}
	}

	/// <summary>
	/// A sell reply with state 1 and a valid position plays a sound and zeroes the slot. Only when
	/// SetItemNumByPos reports success are the selection, the slot sprite and the count cleared.
	/// Any other reply shows the "cannot be sold" tip.
	/// </summary>
	public void UpdateSellBag() 
	{
		short result=m_GameSocket.m_itemMessage.m_sellItemNode.sState;
		short pos=m_GameSocket.m_itemMessage.m_sellItemNode.sPos;
		if(result == 1 && pos!=-1)
		{
			MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50018",false,1);
			var bi = m_GameSocket.m_itemMessage.m_bagInfoNode;
			if ( bi.SetItemNumByPos(pos, 0))	
			{
				EnableItemInfoPanel(false);
				ShowSelectedState(-1);

				int page = m_BagUIMove.m_nCurrentGameObject;
				var itemIndex = (pos - 1) % MAX_PAGE_ITEM_SIZE;
				GameObject g = GameObject.Find ("BagPage" + page + "/Item" + (itemIndex));
				if(g != null) {
					g.GetComponentInChildren<UISprite>().spriteName = STR_ICON_BLANK;
					g.GetComponentInChildren<UILabel>().text = string.Empty;
				}
				
				int bagSize = m_GameSocket.m_itemMessage.m_bagInfoNode.sBagSize;
				
				Transform sizeTrans = m_transInfo.FindChild("BagCount");
				if(sizeTrans != null)
				{
					sizeTrans.GetComponent<UILabel>().text = BagUseCount().ToString () + "/" + bagSize.ToString();
				}
			}
		}
		else
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("该道具不可出售", new Vector3(0, 0, -0.1f));
		}
		
		m_GameSocket.m_itemMessage.m_sellItemNode.Clear();
	}

	public void UpdateAddItem() 
	{
		//--刷新界面
		ShowBagPanelData();
	}

	// Button Event
	public void Bag_CloseBt_Event() 
	{
		closeAni.Play ("UICloseScale");
		StartCoroutine (CloseBt ());
	}
	IEnumerator CloseBt()
	{
		yield return new WaitForSeconds (closeAni["UICloseScale"].length);
		CloseBag ();
	}
	/// <summary>
	/// Destroys the window and info panel and nulls both references, so the next OpenWindow builds
	/// them again.
	/// </summary>
	void CloseBag()
	{
		if(m_bagWindow) 
		{
			m_bagWindow.SetActive(false);
		}
		LoadResources.DestoryObject (m_bagWindow);
		m_bagWindow = null;

		if(m_itemInfoPanel) 
		{
			m_itemInfoPanel.SetActive (false);
			LoadResources.DestoryObject(m_itemInfoPanel);
		}
		closeAni = null;
		m_itemInfoPanel = null;

		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002",false,1);
	}

	/// <summary>
	/// Ignored while the pager is scrolling. A slot showing the lock sprite starts opening cells,
	/// either through a cost prompt or directly. Any other slot is mapped to its absolute index and
	/// shown in the info panel.
	/// </summary>
	public void Bag_BagItem_Event(int index) 
	{
		if(m_BagUIMove == null || m_BagUIMove.IsMoving()) {
			return;
		}
		Debug.Log("显示道具信息:" + index);
		m_sPageIndex = (short) index;
		m_sItemIndex = -1; //先置为空, 其实应该为 m_sPageIndex+30*m_nBagCurrentPage;
		string gameObjName = "BagPage" + m_BagUIMove.m_nCurrentGameObject + "/Item" + (index);
		GameObject g = GameObject.Find(gameObjName);
		ShowSelectedState(index);
		
		string spriteName = g.GetComponentInChildren<UISprite>().spriteName;
		if(spriteName == STR_ICON_LOCK)
		{// 锁: 开格
			// Remembered for Bag_OpenLock, which runs later as the prompt's callback named
			// "Bag_OpenLock".
			m_nOpenLockIndex = index;
			int[] nArrRet = new int[2];
			nArrRet = ComputeOpenLock(index);
			string openNumStr = GameColor.ColorStrYellow(nArrRet[1].ToString());
			string gridStr = GameColor.ColorStrYellow(nArrRet[0]+"个格子");
			string tempText = "是否花费" + openNumStr + "钻石开启" + gridStr;
			if(showBuyBagTip)
			{
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow(tempText, "Bag_OpenLock", true);
			}
			else
			{//不显示提示框时，可以直接购买背包
				Bag_OpenLock();
			}
		}
		else
		{
			m_sItemIndex =  (short) m_nBagCurrentPageIndex[index];
			ShowItemInfoPanel(m_sItemIndex);
		}
	}

	//计算开格所需的钻石
	int[] ComputeOpenLock(int index)
	{
		// Works out how many cells opening up to the clicked slot adds, and the cost. The clicked
		// absolute 1-based slot is rounded up to the end of its row. For example, page 0 index 25
		// gives 26, then (32)/6*6 = 30. With sBagSize 24, that adds 6 cells, and the loop charges
		// only i=30, giving n=1 and a cost of 2. Reaching 36 would add 12 cells for 2+4 = 6.
		int gridnum = m_nBagCurrentPage*30 + index + 1;
		if(gridnum%6 != 0)
		{//点击的格子必须等于6的倍数
			gridnum = (gridnum+6)/6*6;
		}
		
		BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
		int allNum = gridnum - bagInfoNode.sBagSize;
		int openNum = 0;
		for(int i = DEFAULT_SIZE; i <= gridnum; i+= BAG_COL_NUM)
		{
			if(i > bagInfoNode.sBagSize)
			{
				int n = (i - DEFAULT_SIZE)/BAG_COL_NUM;
				openNum += n*2;
			}
		}
		int[] nArrRet = new int[2];
		nArrRet[0]=allNum;
		nArrRet[1] = openNum;
		return nArrRet;
	}
	
	public void Bag_OpenLock()
	{
		// A ticked checkbox on the prompt turns off future confirmations. The shared flag is then
		// reset so it does not leak into other prompts.
		if(UIGamePromptHandle.m_ChooseTipWindow_checked)
		{
			showBuyBagTip = false;
		}
		UIGamePromptHandle.m_ChooseTipWindow_checked = false;//reset

		int[] nArrRet = new int[2];
		nArrRet = ComputeOpenLock(m_nOpenLockIndex);
		// Compares the MT_GOLD balance with the computed cost. If it is enough, the unrounded
		// clicked position is sent; otherwise the payment chooser opens.
		if(m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] >= nArrRet[1])
		{
			short sPos = (short) (m_nBagCurrentPage*30 + m_nOpenLockIndex + 1);
			SendAddBagSize(sPos);
		}
		else
		{
			MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
		}
	}

	/// <summary>
	/// Passing -1 hides the marker. Any other index moves the marker to that slot's position plus
	/// 510 on x per page, so it lines up on the scrolling strip (page 2 adds 1020), and -4 on z
	/// puts it in front of the slot.
	/// </summary>
	public void ShowSelectedState(int index)
	{
		if(index != -1) {
			int page = m_BagUIMove.m_nCurrentGameObject;
			GameObject g = GameObject.Find ("BagPage" + page + "/Item" + (index));
			m_objSelected.transform.localPosition = g.transform.localPosition;
			m_objSelected.transform.localPosition += new Vector3( 510 * m_nBagCurrentPage, 0, -4);
		}

		if(m_objSelected != null) {
			m_objSelected.SetActive(index != -1 ? true : false);
		}
	}

	public void ShowItemInfoPanel(short index)
	{//物品信息框
		// Takes a 0-based index and stores index+1 as the 1-based position that the sell, use and
		// delete handlers read.
		m_sItemIndex = (short)(index + 1);
		Debug.Log (" pos m_sItemIndex:"+m_sItemIndex);
		BagInfoNode bagInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode;
		ItemInfoNode itemInfoNode = bagInfoNode.GetItemInfoByPos(m_sItemIndex);
		if (itemInfoNode != null)
		{
			Debug.Log("item num:" + itemInfoNode.sNum);
			BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[itemInfoNode.nTemplateID];
			Debug.Log("ItemIndex:"+m_sItemIndex+" tid:" + itemInfoNode.nTemplateID + " type:" + itemTemplate.m_nType);
			UISprite icon = GetGameObject(m_itemInfoPanel, "TipPanel_icon").GetComponent<UISprite>();
			icon.spriteName = GetItemIcon(itemInfoNode.nTemplateID);

			UILabel name = GetGameObject(m_itemInfoPanel, "TipPanel_name").GetComponent<UILabel>();
			Color32 qualityColor = GameColor.GetRefineColor(itemTemplate.m_nValueLv);
			name.text = GameColor.GetColorStr(itemInfoNode.strName, qualityColor);

			string labelText = "使用等级：[ffe600]" + itemTemplate.m_nUseLv + "[-]\n";
			labelText += "道具效果：" + itemTemplate.m_strTips1 + "\n";
			labelText += "道具来源：" + itemTemplate.m_strTips2 + "\n";

			// An m_nSale value of 0 marks the item as not sellable; this same value disables the
			// sell button below.
			if(itemTemplate.m_nSale == 0) {
				labelText += "[ff3232]不可出售[-]\n";
			} else {
				labelText += "出售价格：[ffe600]" + itemTemplate.m_nSalep + "[-]\n";
			}

			if(itemTemplate.m_nTime != 0) {
				labelText += LeftTimeStr(itemInfoNode);
			}
			UILabel itemDesLabel = GetGameObject(m_itemInfoPanel, "Panel/TipPanel_Property").GetComponent<UILabel>();
			itemDesLabel.text = labelText;

			EnableItemInfoPanel(true);
			if (itemTemplate != null)
			{
				// An m_nAv value of 1 means unusable, except for gems and XIAYIDAN_TID, which the
				// use handler redirects. Any other value enables the use button.
				if(itemTemplate.m_nAv == 1) 
				{//不可使用
					if(itemTemplate.m_nId > GEM_START_TID && itemTemplate.m_nId < GEM_END_TID || itemTemplate.m_nId == XIAYIDAN_TID) 
					{
						m_useBtn.GetComponent<BoxCollider>().enabled = true;
						m_useBtn.GetComponentInChildren<UISprite>().spriteName = "btn_01";
						m_useBtn.GetComponentInChildren<UILabel>().text = "[e0be61]使  用[-]";
					} 
					else 
					{
						m_useBtn.GetComponent<BoxCollider>().enabled = false;
						m_useBtn.GetComponentInChildren<UISprite>().spriteName = "btn_02";
						m_useBtn.GetComponentInChildren<UILabel>().text = "[b3b3b3]使  用[-]";
					}
				}
				else
				{//可使用道具
					m_useBtn.GetComponent<BoxCollider>().enabled = true;
					m_useBtn.GetComponentInChildren<UISprite>().spriteName = "btn_01";
					m_useBtn.GetComponentInChildren<UILabel>().text = "[e0be61]使  用[-]";
				}

				if(itemTemplate.m_nSale == 0)
				{
					m_sellBtn.GetComponent<BoxCollider>().enabled = false;
					m_sellBtn.GetComponentInChildren<UISprite>().spriteName = "btn_02";
					m_sellBtn.GetComponentInChildren<UILabel>().text = "[b3b3b3]出  售[-]";
				}
				else
				{//可出售道具
					m_sellBtn.GetComponent<BoxCollider>().enabled = true;
					m_sellBtn.GetComponentInChildren<UISprite>().spriteName = "btn_01";
					m_sellBtn.GetComponentInChildren<UILabel>().text = "[e0be61]出  售[-]";
				}
			}
		} else {
			EnableItemInfoPanel(false);
		}
	}
	/// <summary>
	/// Formats seconds as days, hours and minutes, leaving out zero parts. Anything under 60 s gets
	/// a fixed "less than a minute" text. For example, 90061 s gives day 1, hour 25%24 = 1 and
	/// minute 1501%60 = 1; 3600 s shows only the hour.
	/// </summary>
	private string LeftTimeStr(ItemInfoNode node) {
		var leftTime = node.nLeftTime;
		string leftStr = "剩余时间：";
		if(leftTime < 60) {
			leftStr += "小于1分钟";
			return leftStr;
		}
		
		int min = leftTime / 60;
		if(min != 0) {
			min %= 60;
		}
		int hour = leftTime / (60 * 60);
		if(hour != 0) {
			hour %= 24;
		}
		int day = leftTime / (60 * 60 * 24);
		if(day != 0) {
			leftStr += (day + "天");
		} 
		if(hour != 0) {
			leftStr += (hour + "小时");
		}
		if(min != 0) {
			leftStr += (min + "分钟");
		}
		return leftStr;
	}

	/// <summary>
	/// Sends a sort request, unless the pager is scrolling; the redraw happens when the reply
	/// arrives in UpdateSortBag.
	/// </summary>
	public void Bag_Sort_Event() 
	{
		if (m_BagUIMove == null || m_BagUIMove.IsMoving()) return;
		
		SendSortItem();
	}

	public void Bag_Email_Event()
	{
		MainScript.GetAnchor.GetComponent<EmailHandle>().EmailListRequest();
	}

	/// <summary>
	/// Asks for confirmation with the item name and full stack count. The prompt calls
	/// SellItem_Callback by name, which sells the selected position. Nothing happens if the slot is
	/// empty or its template is unknown.
	/// </summary>
	public void Bag_Sell_Event(int index) 
	{
		if(m_BagUIMove == null || m_BagUIMove.IsMoving()) 
		{
			return;
		}
		ItemInfoNode itemInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemInfoByPos(m_sItemIndex);
		if (itemInfoNode == null) 
		{
			return;
		}

		if (MainScript.GetDataBase.item.ContainsKey(itemInfoNode.nTemplateID)) 
		{
			BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[itemInfoNode.nTemplateID];
			string tempText = "是否确定要出售 " + itemTemplate.m_strName + "x" + itemInfoNode.sNum + "？";
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow(tempText, "SellItem_Callback", false);
		}
	}

	void SellItem_Callback() 
	{
		SendSellItem(m_sItemIndex);
	}

	/// <summary>
	/// Routes the selected item by template id. Gems, 60003, partner pills, rolls, rename cards,
	/// 50076 and non-members using 80016 are redirected and return before m_nUsedItem is set. Next
	/// come the combine tips, then recipe materials (which send a combine request), then mounts.
	/// Only the remaining items send a use request, when their m_nAv value is 2.
	/// </summary>
	public void Bag_Use_Event(int index) 
	{
		if(m_GameSocket == null || m_BagUIMove == null || m_BagUIMove.IsMoving()) 
		{
			return;
		}
		ItemInfoNode itemInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemInfoByPos(m_sItemIndex);
		if (itemInfoNode == null) 
		{
			return;
		}
		int tid = itemInfoNode.nTemplateID;

		//宝石鉴定
		if(tid > GEM_START_TID && tid < GEM_END_TID) 
		{
			Bag_CloseBt_Event();
			MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle> ().OpenStrengthenWindow (1);
			return;
		}

		//砖头
		if(tid == ZUAN_TEMPLATE_ID) 
		{
			Bag_CloseBt_Event();
			MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle> ().OpenStrengthenWindow (2);
			return;
		}

		//神将丹
		if(tid == XIAYIDAN_TID || tid == 50012 || tid == 50013 || tid == 50014 || tid == 50015)
		{
			Debug.Log("打开伙伴界面");
			MainScript.GetAnchor.GetComponent<UIGamePartnerHandle>().m_openWndType = tid;
			MainScript.GetAnchor.GetComponent<UIGamePartnerHandle>().SendGetPartnerInfo();
			return;
		}

		if(tid == 60014 || tid == 50080)
		{
			MainScript.GetAnchor.GetComponent<RolePropertyHandle>().UseClothRoll();
			return;
		}

		if(tid == 60015)
		{
			MainScript.GetAnchor.GetComponent<RenameHandle>().OpenRenameWindow(1);
			return;
		}

		if(tid==60016)
		{
			MainScript.GetAnchor.GetComponent<RenameHandle>().OpenRenameWindow(2);
			return;
		}
		if (tid == 80016)
		{
			string schoolName = m_GameSocket.m_roleMessage.m_roleInfoNode.schoolName;
			if(schoolName.Length == 0)//门派聊天卷使用条件
			{
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("非门派成员不能使用", new Vector3(0, 0, -0.1f));
				return;
			}
		}
		if(tid == 50076)
		{//小喇叭
			MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Role_Event();
			return;
		}

		m_nUsedItem = tid;
		//--特殊道具
		if(tid == DAN_TEMPLATE_ID) {
			ShowDanTips();
		} else if(tid >= 50055 && tid <= 50057) {
			ShowNianTips();
		} else if(tid == 70001 || tid == 70002) {
			ShowGangTips();
		} else {
			// Returns the first template whose recipe lists this id, or 0 if there is none.
			int mTid = IsMixUpContainsItem(tid);
			if(mTid != 0) {
				SendMakeItem(mTid);
			} else {

				var bi = m_GameSocket.m_itemMessage.m_bagInfoNode;
				var ii = bi.GetItemInfoByPos(m_sItemIndex);
				var id = ii.nTemplateID;
				//>>坐骑
				if(id >= 70004 && id <= 70024) {
					MainScript.GetAnchor.GetComponent<MountHandle>().OpenMountWindow();
					StartCoroutine(MainScript.GetAnchor.GetComponent<MountHandle>().BagIntoSoma());
				}

				//-->坐骑卷
				else if(id == 70003) {
					MainScript.GetAnchor.GetComponent<MountHandle>().OpenMountWindow();
				}
					
				else {
					if(MainScript.GetDataBase.item.ContainsKey(ii.nTemplateID) && MainScript.GetDataBase.item[ii.nTemplateID].m_nAv == 2)
					{// 可使用道具
						SendUseItem(m_sItemIndex);
					}
					// Runs alongside the use request: at level 40 or above, ids 70025 to 70034
					// other than 70027 also open the mount window.
					if(m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel >= 40 && id >= 70025 && id <= 70034 && id != 70027) 
					{
						MainScript.GetAnchor.GetComponent<MountHandle>().OpenMountWindow();
						StartCoroutine(MainScript.GetAnchor.GetComponent<MountHandle>().BagIntoMount(id));
					}
				}

			}
		}
	}
	
	/// <summary>
	/// Matches on text, so any template whose m_strMixup contains the id's digits counts. The first
	/// template in the database's enumeration order wins.
	/// </summary>
	int IsMixUpContainsItem(int templateID) 
	{
		foreach (BaseItemTemplate bit in MainScript.GetDataBase.item.Values)
		{
			if (bit.m_strMixup.Contains(templateID + ""))
			{
				Debug.Log("mixup:" + bit.m_strMixup);
				return bit.m_nId;
			}
		}
		return 0;
	}

	public void ShowMakeDrugTips() 
	{
		if (m_GameSocket.m_partnerMessage.m_makeDrugNode.sResult == 0)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("材料不足，合成失败", new Vector3(0, 0, -0.1f));
		}
	}

	/// <summary>
	/// Result 0 shows a "not enough materials" tip. Result 1 redraws the bag and reselects the
	/// first item, since combining consumes materials. Any other value does nothing.
	/// </summary>
	public void UpdateMakeItem()
	{
		if (m_GameSocket.m_itemMessage.m_bMakeItemResult == 0)
		{
			//--弹出道具不足的提示
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("材料不足，合成失败", new Vector3(0, 0, -0.1f));
		}
		else if (m_GameSocket.m_itemMessage.m_bMakeItemResult == 1)
		{
			ShowBagPanelData();
			ShowFirstPageFirstItem();
		}
	}

	/// <summary>
	/// Every send follows the same sequence: BeginWrite with the length, main id and sub id, then
	/// any payload writes, then EndWrite and Send.
	/// </summary>
	public void SendGetBagInfo() 
	{
		// 背包信息
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0,0),
		                               (int) MsgID.MSGID_ITEM, (short) ItemMsgSubId.MSGID_GET_BAG_INFO);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	//玩家使用道具
	// short	sPos(是它的背包位置), 
	// short	sNum(个数), 
	public void SendUseItem(short sPos) 
	{//使用道具 tid
		// Sends the position and the whole stack count, so the full stack is requested. An empty
		// slot sends nothing.
		ItemInfoNode itemInfoNode = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemInfoByPos(sPos);
		if(itemInfoNode == null) 
		{
			return;
		}
		
		Debug.Log("使用道具");
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2,0), (int)MsgID.MSGID_ITEM,
		                                   (short)ItemMsgSubId.MSGID_USE_ITEM);
		m_GameSocket.m_SendCache.WriteShort(sPos);
		m_GameSocket.m_SendCache.WriteShort(itemInfoNode.sNum);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	//玩家出售物品
	// short	sPos(是它的背包位置), 
	public void SendSellItem(short sPos) 
	{//出售，请求出售物品 pos
		Debug.Log("出售道具 pos:" + sPos);
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,0),
		                               (int)MsgID.MSGID_ITEM, (short)ItemMsgSubId.MSGID_SELL_ITEM);
		m_GameSocket.m_SendCache.WriteShort(sPos);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}


	public void SendSortItem() 
	{//道具整理
		Debug.Log("整理道具");
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0,0),
		                               (int)MsgID.MSGID_ITEM, (short)ItemMsgSubId.MSGID_SORT_ITEM);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
		

	public void SendAddBagSize(short sPos) 
	{//开格
		Debug.Log("背包开格");
		m_GameSocket.m_SendCache.BeginWrite (m_GameSocket.GetByteLenght(1, 0),
		                                    (int)MsgID.MSGID_ITEM, (short)ItemMsgSubId.MSGID_ADD_BAGSIZE);
		m_GameSocket.m_SendCache.WriteShort (sPos);
		m_GameSocket.m_SendCache.EndWrite ();
		m_GameSocket.Send ();
	}

	public void SendMakeItem(int itemID)
	{//道具合成
		Debug.Log("道具合成:" + itemID);
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1),
		                               (int) MsgID.MSGID_ITEM, (short) ItemMsgSubId.MSGID_MAKE_ITEM);
		m_GameSocket.m_SendCache.WriteInt((int)itemID);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	/// <summary>
	/// Shows one floating notice. It is skipped entirely while DrawUIInfo is drawing, delayed by
	/// 1.01 s times its place in the burst, and not shown if a battle starts while it waits.
	/// </summary>
	IEnumerator WordFly(int nCount,string word)
	{
		/*防止道具飘字连续两个道具会覆盖问题*/
		if (DrawUIInfo.m_isDrawing)
		{
			yield break;
		}

		yield return new WaitForSeconds(1.01f*nCount);
		while( m_isShowTipLab == false)
		{
			yield return new WaitForSeconds(0.4f);
		}
		
		if (!BattleHandle.m_bBattleState)
		{
			
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow(word, new Vector3(0f,0f,-1f),Color.yellow);	//强制把层级提高
		}
	}

	/// <summary>
	/// Queues one "name x count" line per added template, then clears the node so the same gains
	/// are not queued again.
	/// </summary>
	public void InsertQueueItem()
	{
		Debug.Log("-----------------开始在队列中插入道具数据");

		string word = string.Empty;
		ItemAddNumNode itemAddNumNode = m_GameSocket.m_itemMessage.m_itemAddNumNode;
		foreach(int tid in itemAddNumNode.itemAddHash.Keys)
		{
			word = MainScript.GetDataBase.item[tid].m_strName + "  x  " + itemAddNumNode.itemAddHash[tid].ToString();
			FloatQueue.Enqueue (word);
		}
		itemAddNumNode.Clear();

		
	}
	
	/// <summary>
	/// Drains at most one queued notice per frame, and only outside battle. Each notice gets the
	/// current burst count as its delay slot.
	/// </summary>
	public void NewResourceAndItem()
	{
		if(!BattleHandle.m_bBattleState)
		{
			string str = string.Empty;
			if(FloatQueue.Count > 0)
			{
				StopCoroutine("NewMessage");
				str = FloatQueue.Dequeue().ToString();
				Debug.Log("飘字的内容为   ：    " + str);
				StartCoroutine(WordFly(m_nCount,str));
				m_nCount ++; 
				StartCoroutine(NewMessage());
			}
		}
	}
	
	/// <summary>
	/// One second after a notice starts, the burst counter resets if the queue is empty, so the
	/// next notice shows without delay.
	/// </summary>
	public IEnumerator NewMessage()
	{
		yield return(new WaitForSeconds(1f));
		if(FloatQueue.Count <= 0)
		{
			m_nCount=0;
		}
	}


	/// <summary>
	/// Shows a tip for the clicked row of the open combine tip and hides its star icons. Nothing
	/// happens if no combine tip has filled m_danItemArr.
	/// </summary>
	public void Partner_DanItem_Event(int index)
	{
		if (m_danItemArr == null || m_danItemArr.Length == 0) return;

		int tid = (int)m_danItemArr [index];
		if (MainScript.GetDataBase.item.ContainsKey (tid)) 
		{
			BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[tid];
			string name = itemTemplate.m_strName;
			string icon = itemTemplate.m_strIcon;
			string desc = "[-]使用等级：[ffe600]" + itemTemplate.m_nUseLv
						+ "\n[-]道具效果：[-]" + itemTemplate.m_strTips1
						+ "\n[-]道具获得：[-]" + itemTemplate.m_strTips2
						+ "\n[-]出售价格：[ffe600]" + itemTemplate.m_nSalep;
			
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowTipWindow(name, icon, desc);
			GameObject tipGo = MainScript.GetAnchor
				.GetComponent<UIGamePromptHandle>().m_TipWindow;
			tipGo.transform.FindChild ("Stars/star1").gameObject.SetActive (false);
			tipGo.transform.FindChild ("Stars/star2").gameObject.SetActive (false);
			tipGo.transform.FindChild ("Stars/star3").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 显示侠义丹提示 gameplay
	/// icon (60009,50059) 侠义丹
	/// icon (50009,50001 50019 50020) 侠义丹原材料
	/// </summary>
	public void ShowDanTips()
	{
		// Reads the recipe of template XIAYIDAN_TID and sets m_danItemArr to the result followed
		// by its materials. It then instantiates the tip in front of the bag window and fills rows
		// Item1 to ItemN, so row i matches m_danItemArr[i]. It returns early if the prefab, the
		// template or either recipe string is missing.
		GameObject danPrefab = Resources.Load ("Windows/PartnerPanel/PartnerDan") as GameObject;
		if (danPrefab == null)
		{
			Debug.LogWarning("dan tip path error");
			return;
		}

		if (!MainScript.GetDataBase.item.ContainsKey (XIAYIDAN_TID))  return;
		BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[XIAYIDAN_TID];
		if (itemTemplate.m_strMixup.Length == 0 || itemTemplate.m_strMixupNumber.Length == 0)   return;
		
		int[] strMixup = GetStringInt(itemTemplate.m_strMixup);
		int[] strMixupNumber = GetStringInt(itemTemplate.m_strMixupNumber);
		if(strMixup == null || strMixupNumber == null) return;
		
		int danTipsSize = strMixup.Length + 1;
		m_danItemArr = new int[danTipsSize];
		m_danItemArr [0] = XIAYIDAN_TID;
		for (int i = 1; i < danTipsSize; i++) 
		{
			m_danItemArr[i] = strMixup[i-1];
		}

		m_danTips = Instantiate(danPrefab) as GameObject;
		for (int i = 0; i < m_danTips.transform.childCount; i++) 
		{
			m_danTips.transform.GetChild(i).gameObject.layer = 8;
		}
		m_danTips.transform.parent = m_bagWindow.transform;
		m_danTips.transform.localPosition = new Vector3(0, 0, -7);
		m_danTips.transform.localScale = new Vector3(1, 1, 1);

		for (int i = 1; i < danTipsSize; i++) 
		{
			int tid = m_danItemArr[i];
			if (MainScript.GetDataBase.item.ContainsKey (tid))
			{
				BaseItemTemplate itemInfo = MainScript.GetDataBase.item[tid];
				m_danTips.transform.FindChild("Item"+i+"/Icon").GetComponent<UISprite>().spriteName = itemInfo.m_strIcon;
				m_danTips.transform.FindChild("Item"+i+"/Name").GetComponent<UILabel>().text = itemInfo.m_strName;

				int iNum = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(tid);
				int needNum = strMixupNumber[i-1];
				// Shows owned over needed; for example, owning 3 of 5 gives "(3/5)" coloured red.
				string tstr = "(" + iNum + "/" + needNum + ")";
				if(iNum < needNum) 
				{
					tstr = GameColor.ColorStrRed(tstr);
				}
				m_danTips.transform.FindChild("Item"+i+"/Num").GetComponent<UILabel>().text = tstr;
				
			}
		}
	}

	/// <summary>
	/// 显示提示narr gameplay
	/// icon(70001,70002)
	/// icon(50005,50006,50007,50023,50024)
	/// iocn(50016)
	/// </summary>
	void ShowGangTips()
	{
		// Same layout as ShowDanTips, using the recipe of template 60001 and the GangMake prefab.
		GameObject danPrefab = Resources.Load ("Windows/PartnerPanel/GangMake") as GameObject;
		if (danPrefab == null)
		{
			Debug.LogWarning("gang tip path error");
			return;
		}
		
		if (!MainScript.GetDataBase.item.ContainsKey (60001))  return;
		BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[60001];
		if (itemTemplate.m_strMixup.Length == 0 || itemTemplate.m_strMixupNumber.Length == 0)   return;
		
		int[] strMixup = GetStringInt(itemTemplate.m_strMixup);
		int[] strMixupNumber = GetStringInt(itemTemplate.m_strMixupNumber);
		if(strMixup == null || strMixupNumber == null) return;
		
		int danTipsSize = strMixup.Length + 1;
		m_danItemArr = new int[danTipsSize];
		m_danItemArr [0] = 60001;
		for (int i = 1; i < danTipsSize; i++) 
		{
			m_danItemArr[i] = strMixup[i-1];
		}
		
		m_danTips = Instantiate(danPrefab) as GameObject;
		for (int i = 0; i < m_danTips.transform.childCount; i++) 
		{
			m_danTips.transform.GetChild(i).gameObject.layer = 8;
		}
		m_danTips.transform.parent = m_bagWindow.transform;
		m_danTips.transform.localPosition = new Vector3(0, 0, -7);
		m_danTips.transform.localScale = new Vector3(1, 1, 1);
		
		for (int i = 1; i < danTipsSize; i++) 
		{
			int tid = m_danItemArr[i];
			if (MainScript.GetDataBase.item.ContainsKey (tid))
			{
				BaseItemTemplate itemInfo = MainScript.GetDataBase.item[tid];
				m_danTips.transform.FindChild("Item"+i+"/Icon").GetComponent<UISprite>().spriteName = itemInfo.m_strIcon;
				m_danTips.transform.FindChild("Item"+i+"/Name").GetComponent<UILabel>().text = itemInfo.m_strName;
				
				int iNum = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(tid);
				int needNum = strMixupNumber[i-1];
				string tstr = "(" + iNum + "/" + needNum + ")";
				if(iNum < needNum) 
				{
					tstr = GameColor.ColorStrRed(tstr);
				}
				m_danTips.transform.FindChild("Item"+i+"/Num").GetComponent<UILabel>().text = tstr;
				
			}
		}
	}

	// 显示提示年年宝盒
	public void ShowNianTips()
	{
		// Same as ShowDanTips but for template 50058. The result is not listed, so rows start at
		// Item0 and m_danItemArr holds only the materials.
		GameObject danPrefab = Resources.Load ("Windows/PartnerPanel/NianBox") as GameObject;
		if (danPrefab == null)
		{
			Debug.LogWarning("nian tip path error");
			return;
		}
		
		if (!MainScript.GetDataBase.item.ContainsKey (50058))  return;
		BaseItemTemplate itemTemplate = MainScript.GetDataBase.item[50058];
		if (itemTemplate.m_strMixup.Length == 0 || itemTemplate.m_strMixupNumber.Length == 0)   return;
		
		int[] strMixup = GetStringInt(itemTemplate.m_strMixup);
		int[] strMixupNumber = GetStringInt(itemTemplate.m_strMixupNumber);
		if(strMixup == null || strMixupNumber == null) return;

		int danTipsSize = strMixup.Length;
		m_danItemArr = new int[danTipsSize];
		for (int i = 0; i < danTipsSize; i++) 
		{
			m_danItemArr[i] = strMixup[i];
		}
		
		m_danTips = Instantiate(danPrefab) as GameObject;
		for (int i = 0; i < m_danTips.transform.childCount; i++) 
		{
			m_danTips.transform.GetChild(i).gameObject.layer = 8;
		}
		m_danTips.transform.parent = m_bagWindow.transform;
		m_danTips.transform.localPosition = new Vector3(0, 0, -7);
		m_danTips.transform.localScale = new Vector3(1, 1, 1);
		
		for (int i = 0; i < danTipsSize; i++) 
		{
			int tid = m_danItemArr[i];
			if (MainScript.GetDataBase.item.ContainsKey (tid))
			{
				BaseItemTemplate itemInfo = MainScript.GetDataBase.item[tid];
				m_danTips.transform.FindChild("Item"+i+"/Icon").GetComponent<UISprite>().spriteName = itemInfo.m_strIcon;
				m_danTips.transform.FindChild("Item"+i+"/Name").GetComponent<UILabel>().text = itemInfo.m_strName;
				
				int iNum = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(tid);
				int needNum = strMixupNumber[i];
				string tstr = "(" + iNum + "/" + needNum + ")";
				if(iNum < needNum) 
				{
					tstr = GameColor.ColorStrRed(tstr);
				}
				m_danTips.transform.FindChild("Item"+i+"/Num").GetComponent<UILabel>().text = tstr;
				
			}
		}
	}

	/// <summary>
	/// Parses "[a，b]" text into ints by dropping the first and last characters and splitting on the
	/// full-width comma. For example, "[50002，50003]" gives {50002, 50003}. Empty text gives null,
	/// and an ASCII comma would make int.Parse throw.
	/// </summary>
	int[] GetStringInt(string str) 
	{
		int[] intArrId = null;
		if(str.Length == 0) return intArrId;
		
		//[50002，50002]的形式
		string expString = string.Empty;
		expString = str.Substring(1,str.Length-2);
		string[] expSplitOne = expString.Split('，');
		intArrId = new int[expSplitOne.Length];
		for(int i = 0; i < expSplitOne.Length; i++) 
		{
			intArrId[i] = int.Parse(expSplitOne[i]);
		} 
		
		return intArrId;
	}

	/// <summary>
	/// Sends the pill combine request through the partner handler and closes the tip; the index
	/// argument is not read.
	/// </summary>
	void PartnerDan_Make(int index) 
	{//侠义丹
		Debug.Log("发送合成侠义丹");
		MainScript.GetAnchor.GetComponent<UIGamePartnerHandle>().SendMakeDrug();
		Partner_DanTips_Close(0);
	}
	
	void Partner_DanTips_Close(int index)
	{
		if (m_danTips) 
		{
			DestroyObject(m_danTips);
			m_danTips = null;
		}
	}

	//return True, if full,else false
	public bool IsBagSizeFull()
	{
		// Counts the bag as full when the item count reaches the bag size, and shows a "bag full"
		// tip in that case.
		short sBagSize = m_GameSocket.m_itemMessage.m_bagInfoNode.sBagSize;
		short sItemNum = m_GameSocket.m_itemMessage.m_bagInfoNode.sItemNum;
		if (sItemNum >= sBagSize)
		{// 背包满了
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("背包已满", new Vector3(0, 0, -0.1f));
			return true;
		}

		return false;
	}

	/// <summary>
	/// These handlers send a combine request for their fixed result template and close the tip.
	/// </summary>
	public void NianBox_Make(int index) 
	{//年年宝盒
		SendMakeItem(50058);
		Partner_DanTips_Close(0);
	}
	
	public void Gang_Make(int index) 
	{//谭钢材
		SendMakeItem(60001);
		Partner_DanTips_Close(0);
	}

	public void ReceiveData(ReceiveState state)
	{
		switch(state)
		{
			// Item notices are queued unless the gem window is busy, in which case they are
			// discarded. Each NewItem dequeues one message type: 1 means items were added and 2
			// means items were removed.
			case ReceiveState.NewItem://--道具更新
				if(!UIGameStrengthenHandle.m_GemState)
				{
					Debug.Log("开始道具飘字");
					InsertQueueItem();
				}
				else {
					MainScript.m_GameSocket.m_itemMessage.m_itemAddNumNode.Clear();//清除道具飘字
				}
				int type = MainScript.m_GameSocket.m_itemMessage.m_msgType.Dequeue();
				MainScript.GetAnchor.GetComponent<SmashEggHandle>().UpdateHammerNum();
				if(type == 1)
				{//增加道具
					UpdateAddItem();
				} else if(type == 2)
				{//移除道具
					UpdateDeleteItem();
				}
				break;
		// Refreshes money displays on every panel that shows balances, including this bag's.
		case ReceiveState.NewResource://--资源更新

			MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().UpdateRoleInfo();
			MainScript.GetAnchor.GetComponent<UIGameShopHandle>().UpdateMoneyInfo();
			MainScript.GetAnchor.GetComponent<UIGamePartnerHandle>().UpdateMoneyInfo();
			MainScript.GetAnchor.GetComponent<UIGameAchievementHandle>().UpdateMoney();
			UpdateBagMoney();
			MainScript.GetAnchor.GetComponent<SmashEggHandle>().UpdateEggMoney();
			MainScript.GetAnchor.GetComponent<SchoolMainPanelHandle>().UpdateSchoolMainMoney();
			MainScript.GetAnchor.GetComponent<InstanceUI>().UpdateSpirit();
			MainScript.GetAnchor.GetComponent<EliteInstanceUI>().UpdateSpirit();
				break;
		case ReceiveState.MakeItem://--道具合成
			UpdateMakeItem();
				break;
		// The remaining replies are forwarded to the anchor's UIGameBagHandle, if it has one,
		// rather than to this instance directly.
		case ReceiveState.UseItem://--使用道具
			if(MainScript.GetAnchor.GetComponent<UIGameBagHandle>() != null)
			{
				MainScript.GetAnchor.GetComponent<UIGameBagHandle>().UpdateUseBag();
			}
				break;
		case ReceiveState.SortItem://--整理道具
			if(MainScript.GetAnchor.GetComponent<UIGameBagHandle>() != null)
			{
				MainScript.GetAnchor.GetComponent<UIGameBagHandle>().UpdateSortBag();	
			}
				break;
		case ReceiveState.SellItem://--出售道具
			if(MainScript.GetAnchor.GetComponent<UIGameBagHandle>() != null)
			{
				MainScript.GetAnchor.GetComponent<UIGameBagHandle>().UpdateSellBag();
			}
				break;
		case ReceiveState.OpenBagSize://--背包开格
			if(MainScript.GetAnchor.GetComponent<UIGameBagHandle>() != null)
			{
				MainScript.GetAnchor.GetComponent<UIGameBagHandle>().UpdateAddBagSize();
			}
			break;
		}
	}
}
