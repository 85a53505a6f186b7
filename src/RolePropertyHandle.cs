/*
 * Drives the character panel for the local player or for another player. It loads the role window
 * and fills in name, power, attributes and equipment icons, plus the gem, refine-suit and soul
 * readouts, from data cached on the game socket and the static database. Preview models are
 * rendered to textures by dedicated orthographic cameras. OpenPropertyWindow must run first,
 * because it loads the window and caches the child objects that most other methods dereference.
 * Costume handling keeps a per-profession dictionary of ClothInfo states that button handlers,
 * swipe paging and server replies routed through ReceiveData all read and update. Sub-panels are
 * switched mainly by moving them to or away from the origin.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RolePropertyHandle : MonoBehaviour
{
	/// <summary>
	/// Number of equipment slots scanned in ShowEquipment, and the count every piece must reach for
	/// a refine suit to count as complete in OutfitValue.
	/// </summary>
	private const int MAX_EQUIP_NUM = 8;
	/// <summary>
	/// Layer index passed to LoadWeapon and assigned to preview models;
	/// StaticTool.SetLayerRecursively later moves the same models to the layer named UI3d.
	/// </summary>
	private const int LAYER_UI = 8;
	private const int MAX_GEM_COUNT = 32;
	/// <summary>
	/// Refine levels are bucketed into six counters (levels above 5 share the last one), and
	/// OutfitValue scans that many tiers when finding the highest complete suit.
	/// </summary>
	private const int MAX_REFINE_VALUE = 6; 
	/// <summary>
	/// Gem levels run from 1 to 8; CalcGemLevelNum sizes its histogram by this value, and
	/// JewelValue walks this many gemAdd tiers and display panels.
	/// </summary>
	private const int MAX_GEM_ADD = 8;
	/// <summary>
	/// Must match the length of both the label index table and the value table in PropertyValue.
	/// </summary>
	private const int MAX_ATTR_NUM = 15;

	/// <summary>
	/// Server IDs for the three opening shows (18 to 20) and, below, the three victory shows (21 to
	/// 23); Role_Initialization_Data subtracts the first ID of each group to get a button slot from
	/// 0 to 2.
	/// </summary>
	private const int SHOW_LEFT_ID_1  = 18;
	private const int SHOW_LEFT_ID_2  = 19;
	private const int SHOW_LEFT_ID_3  = 20;
	private const int SHOW_RIGHT_ID_1 = 21;
	private const int SHOW_RIGHT_ID_2 = 22;
	private const int SHOW_RIGHT_ID_3 = 23;

	/// <summary>
	/// Templates whose %A, %B and %C markers are replaced with coloured text by JewelValue and
	/// OutfitValue.
	/// </summary>
	private const string STR_PROMPT1 = "镶嵌%A颗以上的%B可激活:%C";
	private const string STR_PROMPT2 = "所有装备精炼至%A以上可激活:%B";

	/// <summary>
	/// Cap of the soul level; OutfitValue also reuses it as the multiplier that builds suit keys,
	/// e.g. profession 2 with panel 3 gives key 203.
	/// </summary>
	private const int MAX_SOUL_LEVLE = 100;
	/// <summary>
	/// Upper bound for the soul fragment count that AddItem_Event lets the upgrade input reach.
	/// </summary>
	private const int MAX_SOUL_ITEM  = 9999;

	private GameObject m_RolePropertyWnd;
	private GameObject m_RoleWindow;
	private GameObject m_RoleItemWindow;
	private GameObject m_RoleProperty;
	private GameObject m_RoleCharacter;
	private GameObject m_RoleOutfitWnd;
	private GameObject RoleJewel;			//宝石
	private GameObject RoleOutfit;			//套装

	public GameObject m_RoleClothesWindow;	//时装

	private GameObject m_starColorPanel;
	private GameObject gemColorPanel;

	/// <summary>
	/// Filled in Start. The gem table is indexed by gem level minus one, and the suit tables are
	/// indexed by the suit template's value level minus one.
	/// </summary>
	private string[] STR_GEM_LEVEL;
	private string[] STR_SUIT_COLOR;
	private string[] STR_SUIT_INFO;

	/// <summary>
	/// Whether the soul detail panel is pulled on screen; reset to false on every
	/// OpenPropertyWindow and flipped by ShowSoulInfo_Event.
	/// </summary>
	private bool m_bShowSoul;
	/// <summary>
	/// Selected opening show and VIP level of the viewed role, loaded in Role_Initialization_Data
	/// and used by the show button handlers to gate sends.
	/// </summary>
	private int m_nBshow, m_nVip;
	
	public GameSocket m_GameSocket; 
	private Transform m_Transform = null;

	/// <summary>
	/// True when the window shows the local player. It is copied from the OpenPropertyWindow
	/// argument, and most data reads consult it to choose between the own role data and
	/// otherPlayerInfo.
	/// </summary>
	private bool isMySlef;

	#region 时装部分

	//时装界面上所有时装对象的列表
	private List<GameObject> clothesAll;

	//拖动过程中用到的向量
	private Vector3 m_clothDragDown;

	//已经使用的时装id
	public int wearClothId;

	//时装管理列表
	private Dictionary<int, ClothInfo> clothesManagers;

	//当前显示的时装列表
	private List<int> ClothesList;

	//当前显示第几页
	private int clothePag;

	//时装滚动的panel
	private Transform ClothesPanel;

	//拥有时装套数提示Panel
	private Transform LeftVaul;

	//从服务器获得的时装列表
	private ClothesInfo clothesInfo;
	
	//时装对象的列表<时装id,具体对象>
	private Dictionary<int, GameObject> clothesItems;

	//当前界面上显示的按钮
	private ClothShowType clothShow;

	//玩家模型对象
	public GameObject m_Show;

	/// <summary>
	/// Root created in ShowStartAndWin to hold the main preview model and its camera; destroyed and
	/// cleared on close.
	/// </summary>
	public GameObject m_showPostion;
	
	//放时装模型的位置对象
	private GameObject _showClothesPostion;

	//用于字典存储<时装id,对应的模型对象>
	private Dictionary<int, GameObject> _dicClothes;

	//需要购买的时装ID
	private int buyClothId;

	//判断是否正在拖动过程中
	private bool isDraging;
	//是否显示回收钻石提示框
	private bool showMoneyRechargeTip = true;

	/// <summary>
	/// Selected victory show, set from role info as a show ID; the victory show handlers then store
	/// a slot index from 0 to 2 here.
	/// </summary>
	private int m_nAshow = -1;

	/// <summary>
	/// Per-costume status held in clothesManagers. Because it is a struct, handlers read a copy out
	/// of the dictionary, change it and write it back.
	/// </summary>
	public struct ClothInfo
	{
		public int clothesId;
		
		/// <summary>
		/// 0 means not owned, 1 owned but not worn, 2 worn; UpdateClothInfo and the filter methods
		/// branch on these values.
		/// </summary>
		public byte state;
	}
	
	//拖动方向
	public enum dir{
		left,
		right
	}

	//时装可以拥有的数量
	public int CLOTHES_MAX = 2;

	#endregion

	/// <summary>
	/// Caches the shared socket and fills the lookup tables for gem levels and suit colours, which
	/// JewelValue and OutfitValue read later.
	/// </summary>
	void Start ()
	{
		m_GameSocket = MainScript.m_GameSocket;
		
		STR_GEM_LEVEL  = new string[] { "一级", "二级", "三级", "四级", "五级", "六级", "七级", "八级" };
		STR_SUIT_COLOR = new string[] { string.Empty, "绿色", "蓝色", "紫色", "橙色", "红色" };
		STR_SUIT_INFO  = new string[] { string.Empty, "装备全绿", "装备全蓝", "装备全紫", "装备全橙", "装备全红" };
	}

	/// <summary>
	/// Polls the left mouse button each frame to detect a horizontal swipe on the costume list. A
	/// press counts only when the UI camera's last hit carries the clothDrag tag, and a release is
	/// handled only while a press position is stored.
	/// </summary>
	void Update ()
	{
		#region	时装拖动判断
		if (Input.GetMouseButtonDown(0))
		{
			if(UICamera.lastHit.transform != null)
			{
				if(UICamera.lastHit.transform.tag == "clothDrag")
				{
					clothDragDown();
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			// Vector3.zero doubles as the no-press marker, which m_clothDragUp restores after
			// every release.
			if(m_clothDragDown != Vector3.zero)
			{
				m_clothDragUp();
			}
		}
		#endregion
	}

	#region 时装拖动
	
	/// <summary>
	/// Stores the screen position of the press for comparison on release.
	/// </summary>
	private void clothDragDown()
	{
		Debug.Log("按下");
		m_clothDragDown = Input.mousePosition;
	}

	/// <summary>
	/// Compares the release and press x positions; a gap of more than 100 pixels either way starts
	/// one page turn. Moving right (e.g. press at x 300, release at x 450) asks for the previous
	/// page, and moving left asks for the next one.
	/// </summary>
	private void m_clothDragUp()
	{
		Vector3 temp = Input.mousePosition;
		
		if(temp.x - m_clothDragDown.x > 100)
		{
			Debug.Log ("向右拖动");
			StartCoroutine(dragHandle(dir.right));
		}
		else if(temp.x - m_clothDragDown.x < -100)
		{
			Debug.Log ("向左拖动");
			StartCoroutine(dragHandle(dir.left));
		}
		// Clearing the press marks the gesture as finished, so a later release without a tagged
		// press is ignored.
		m_clothDragDown = Vector3.zero;
	}

	#endregion

	/// <summary>
	/// Looks up a child of the RoleItem node under the main anchor, caching that node on first use.
	/// The child must exist, since its gameObject is read without a check.
	/// </summary>
	private GameObject GetGameObject(string childName)
	{
		if (m_Transform == null)
		{
			m_Transform = MainScript.GetAnchor.transform.FindChild("RoleItem");
		}
		
		return m_Transform.FindChild(childName).gameObject;
	}

	/// <summary>
	/// 打开属性界面
	/// </summary>
	public void OpenPropertyWindow(bool isMySlef)
	{
		// When viewing another player, the request is dropped unless the other player's data has
		// arrived, and a role ID of 0 shows an offline tip instead of the window.
		if (!isMySlef)
		{
			if (m_GameSocket.m_roleMessage != null 
				&& m_GameSocket.m_roleMessage.otherPlayerInfo != null
				&& m_GameSocket.m_roleMessage.otherPlayerInfo.otherPlayer != null)
			{
				if(m_GameSocket.m_roleMessage.otherPlayerInfo.otherPlayer.nRoleID == 0)
				{
					MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("该玩家不在线!", new Vector3(0, 0, -1));
					return;
				}
			}
			else
			{
				return;
			}
		}

		// The parameter shadows the field, so the explicit this is what stores the mode for every
		// later method.
		this.isMySlef = isMySlef;
		m_bShowSoul = false;

		// The window prefab is loaded once and kept until Role_ItemClose_Event. A fresh load also
		// clears clothesItems, so UpdateClothes rebuilds the costume items and models against the
		// new window.
		if (m_RoleWindow == null)
		{
			m_RoleWindow = LoadResources.GetResourceObject("Windows/RoleItem/RolePanel", MainScript.GetAnchor.transform);

			//重新打开角色信息界面时要把时装对象列表重置为空
			clothesItems = null;
		}
		// Child lookups run on every open because the window may have just been created.
		m_RoleItemWindow = m_RoleWindow.transform.FindChild("RoleItem").gameObject;
		m_RoleOutfitWnd = m_RoleWindow.transform.FindChild("RoleOutfit").gameObject;

		//活动按钮在查看预览的时候不显示
		if(!isMySlef)
		{
			GameObject temp = GameObject.Find("RoleBackground/RankButton");
			if(temp != null)
			{
				temp.gameObject.SetActive(false);
			}
		}

		// Other-player views go through MainScript's detail-view handling, while own views are
		// registered as the current UI.
		if (!isMySlef)
		{
			MainScript.OpenOtherDetailView(m_RoleWindow);	
		}
		else
		{
			MainScript.SetCurOpenUI(m_RoleWindow);
		}

		#region 界面内各个按钮的初始化

		// These references must be set before the calls below: Role_Initialization_Data uses
		// m_RoleCharacter, and the event and panel methods use all of them.
		m_RoleProperty = m_RoleItemWindow.transform.FindChild("RoleProperty").gameObject;		//属性
		m_RoleCharacter = m_RoleItemWindow.transform.FindChild("RoleAction").gameObject;		//按钮
		RoleJewel = m_RoleOutfitWnd.transform.FindChild("RoleJewelBox").gameObject;				//宝石
		RoleOutfit = m_RoleOutfitWnd.transform.FindChild("RoleOutfitBox").gameObject;			//套装
		m_RoleClothesWindow = m_RoleItemWindow.transform.FindChild("RoleClothes").gameObject;	//时装
		// Order matters here: data fill first, then the preview model, then panel placement, the
		// soul button lock, the property summaries and the soul readout.
		Role_Initialization_Data();

		ShowStartAndWin();

		//设置按钮响应事件
		Role_Ui_Event();

		SetSoulBtn();
		UpdatePropertyInfo();
		UpdateSoulInfo();
		
		#endregion
	}
	/// <summary>
	/// Hides the soul button, its effect and its label while the local role is below level 35. It
	/// reads the local role's level even when another player is shown.
	/// </summary>
	private void SetSoulBtn()
	{
		if(m_RoleCharacter == null)
		{
			return;
		}
		int level = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
		if(level < 35)
		{
			Transform lockTran = m_RoleCharacter.transform.FindChild("RoleSoul/Btn");
			if (lockTran != null)
			{
				lockTran.gameObject.SetActive(false);
			}
			Transform effectTran = m_RoleCharacter.transform.FindChild("RoleSoul/effect_40042");
			if (effectTran != null)
			{
				effectTran.gameObject.SetActive(false);
			}
			Transform labelTran = m_RoleCharacter.transform.FindChild("RoleSoul/Label");
			if (labelTran != null)
			{
				labelTran.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Recomputes the experience bar, equipment icons, and the gem and refine-suit summaries.
	/// Refine levels are first bucketed into six counters, level 1 in index 0 up to level 6 and
	/// above in index 5; levels of 0 or below are not counted.
	/// </summary>
	public void UpdatePropertyInfo ()
	{
		UpdateExpAndLevel();
		ShowEquipment();
		
		EquipInitNode EquipList = m_GameSocket.m_strengthenMessage.m_equipInitNode;
		int[] tempEquip = new int[6]; 
		for (int i = 0; i < 6; i++)
		{
			tempEquip[i] = 0; 
		}
		if (isMySlef)
		{
			for (int i = 0; i < EquipList.sLen; i++)
			{
				int equipLevel = EquipList.equipList[i].sRelv;
				// Clamps refine levels above 5 into the last bucket, e.g. 9 becomes 6 and lands in
				// tempEquip[5].
				int level = equipLevel > 5 ? 6 : equipLevel;

				if (level > 0 && level <= 6)
				{
					tempEquip[level - 1]++;
				}
			}
		}
		else if(m_GameSocket.m_roleMessage != null 
			&&m_GameSocket.m_roleMessage.otherPlayerInfo != null)
		{
			//对方玩家的属性拿取方式不一样
			List<EquipInfoNode> EquipNodeList = m_GameSocket.m_roleMessage.otherPlayerInfo.equipList;
			// Another player's equipment comes from the list in otherPlayerInfo rather than the
			// strengthen message; null entries are skipped.
			EquipInfoNode[] array = EquipNodeList.ToArray();

			if(array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					if(array[i] != null)
					{
						int equipLevel = array[i].sRelv;
						int level = equipLevel > 5 ? 6 : equipLevel;
						
						if (level > 0 && level <= 6)
						{
							tempEquip[level - 1]++;
						}
					}
				}
			}
		}

		//计算宝石等级
		int tempSuit = JewelValue();
		// JewelValue returns the highest active gem tier, which selects the gem button sprite and
		// effect.
		GemEffect(tempSuit);
		
		//计算套装
		int effectEquip = OutfitValue(tempEquip);
		// OutfitValue returns the completed refine tier minus one. For example, all eight pieces
		// at refine 3 give 2 and a blue star, and no complete tier gives -1 and the lowest star.
		StarEffect(effectEquip);
	}
	
	/// <summary>
	/// 界面经验和等级信息
	/// </summary>
	private void UpdateExpAndLevel()
	{
		// Skipped until the window has been built.
		if (m_RoleItemWindow == null)
		{
			return;
		}
		
		// The -1 defaults remain when another player's data is missing, which makes the bar ratio
		// 1 and the labels show -1.
		int exp = -1;
		int maxExp = -1;
		int level = -1;

		if (isMySlef)
		{
			exp = m_GameSocket.m_roleMessage.m_roleInfoNode.nExp;
			maxExp = m_GameSocket.m_roleMessage.m_roleInfoNode.nMaxExp;
			level = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
		}
		else if(m_GameSocket.m_roleMessage != null && m_GameSocket.m_roleMessage.otherPlayerInfo != null)
		{
			RoleInfoNode node = null;
			node = m_GameSocket.m_roleMessage.otherPlayerInfo.otherPlayer;
			
			if(node != null)
			{
				exp = node.nExp;
				maxExp = node.nMaxExp;
				level = node.sLevel;
			}
		}
		
		Transform expBar = m_RoleItemWindow.transform.FindChild("RoleAction/ExpBar");
		// Fills the bar as exp over maxExp, e.g. 300 of 1200 gives 0.25.
		expBar.GetComponent<UISlider>().sliderValue = (float)exp / (float)maxExp;
		expBar.FindChild("Label").GetComponent<UILabel>().text = exp + "/" + maxExp;
		
		Transform RoleLevel = m_RoleItemWindow.transform.FindChild("RoleAction/RoleLevel");
		
		// The level label is written only while it is active.
		if (RoleLevel != null && RoleLevel.gameObject.activeSelf)
		{
			RoleLevel.GetComponent<UILabel>().text = "Lv." + level;
		}
	}
	
	#region UI事件
	
	/// <summary>
	/// Resets the window to the character tab: the item window comes forward at z -1, the character
	/// panel moves to the origin, and the property and outfit panels are parked 3000 units up.
	/// </summary>
	public void Role_Ui_Event()
	{
		//开始界面设为顶层显示
		m_RoleItemWindow.transform.localPosition = new Vector3(0, 0, -1);
		m_RoleCharacter.transform.localPosition = new Vector3(0, 0, 0);
		m_RoleProperty.transform.localPosition = new Vector3(0, 3000, 0);
		m_RoleOutfitWnd.transform.localPosition = new Vector3(0, 3000, 0);
		RoleButtonColor(1);
	}
	
	/// <summary>
	/// Highlights the tab button for index 1 (character), 2 (property) or 3 (costumes) with sprite
	/// mbtnbg_01 and dims the others with mbtnbg_02; other indexes change nothing. It returns early
	/// when the property button cannot be found by its scene path.
	/// </summary>
	public void RoleButtonColor(int index)
	{
		GameObject btn_props = GameObject.Find("RoleBackground/NatureButton");
		if (btn_props == null)
		{
			return;
		}
		
		GameObject btn_role = GameObject.Find("RoleBackground/CharacterButton");
		
		UILabel label_props = btn_props.transform.FindChild("Label").GetComponent<UILabel>();
		UISprite bg_props = btn_props.transform.FindChild("Background").GetComponent<UISprite>();
		UILabel label_role = btn_role.transform.FindChild("Label").GetComponent<UILabel>();
		UISprite bg_role = btn_role.transform.FindChild("Background").GetComponent<UISprite>();
		
		// The costume button is found under the item window rather than by a global path.
		Transform btn_clothes = m_RoleItemWindow.transform.FindChild("RoleBackground/RoleClothesButton");
		UISprite bg_clothes = btn_clothes.transform.FindChild("Background").GetComponent<UISprite>();
		
		switch (index)
		{
		case 1:
			bg_role.spriteName = "mbtnbg_01";
			bg_props.spriteName = "mbtnbg_02";
			bg_clothes.spriteName = "mbtnbg_02";
			break;
		case 2:
			bg_role.spriteName = "mbtnbg_02";
			bg_props.spriteName = "mbtnbg_01";
			bg_clothes.spriteName = "mbtnbg_02";
			break;
		case 3:
			bg_role.spriteName = "mbtnbg_02";
			bg_props.spriteName = "mbtnbg_02";
			bg_clothes.spriteName = "mbtnbg_01";
			break;
		}
	}
	
	/// <summary>
	/// 查看角色
	/// </summary>
	public void Role_Character_Event (int nIndex)
	{
		//开始界面设为顶层显示
		m_RoleCharacter.transform.localPosition = new Vector3(0, 0, 0);
		// Tabs are switched by position only: each tab handler moves its own panel to the origin
		// and the other two to y 3000.
		m_RoleProperty.transform.localPosition = new Vector3(0, 3000, 0);
		m_RoleClothesWindow.transform.localPosition = new Vector3(0, 3000, 0);
		RoleButtonColor(1);
	}
	
	/// <summary>
	/// 查看属性
	/// </summary>
	public void Role_Property_Event (int nIndex)
	{
		//开始界面设为顶层显示
		m_RoleCharacter.transform.localPosition = new Vector3(0, 3000, 0);
		m_RoleProperty.transform.localPosition = new Vector3(0, 0, 0);
		m_RoleClothesWindow.transform.localPosition = new Vector3(0, 3000, 0);
		RoleButtonColor(2);
	}

	/// <summary>
	/// 时装
	/// </summary>
	public void Role_Clothes_Event(int nIndex)
	{
		//开始界面设为顶层显示
		m_RoleCharacter.transform.localPosition = new Vector3(0, 3000, 0);
		m_RoleProperty.transform.localPosition = new Vector3(0, 3000, 0);
		m_RoleClothesWindow.transform.localPosition = new Vector3(0, 0, 0);
		RoleButtonColor(3);

		// Opening the costume tab refreshes its data and resets the filter to all costumes.
		ClothesPanelLoadDate();
	}

	/// <summary>
	/// 使用裁缝摇杆功能块
	/// </summary>
	public void UseClothRoll()
	{
		MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Role_Event();
		Role_Clothes_Event(0);
	}

	/// <summary>
	/// 打开角色界面时更新时装界面信息
	/// </summary>
	public void ClothesPanelLoadDate()
	{
		// Also reached from ReceiveData for ClothesInfo, which may arrive before the window is
		// loaded; in that case it only logs.
		if(m_RoleWindow == null)
		{
			Debug.LogError("还没加载完成");
			return;
		}

		//更新时装可以提供的属性信息
		UpdateClothes();

		//初始化为显示所有时装按钮,所以要把对应按钮设置为选中状态
		m_RoleClothesWindow.transform.FindChild("LeftButton/Checkbox0").GetComponent<UICheckbox>().isChecked = true;

		//记录状态：显示所有时装
		clothShow = ClothShowType.All;
	}

	/// <summary>
	/// 发送购买时装请求
	/// </summary>
	public void SendBuyClothesFunction ()
	{
		// When the player has ticked the choose window's checkbox, later shortfalls are bought
		// without the diamond prompt. The shared flag is cleared after each send, so the next
		// dialog starts unticked.
		if(UIGamePromptHandle.m_ChooseTipWindow_checked == true)
		{
			showMoneyRechargeTip = false;
		}
		// Sends the ID stored by ClothesButtonHandle, so this must run after that call.
		MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().SendBuyClothes(buyClothId);
		UIGamePromptHandle.m_ChooseTipWindow_checked = false;
	}

	/// <summary>
	/// 更新拥有资源信息
	/// </summary>
	public void UpdateResVaul()
	{
		// Shows gold and the bag counts of two item template IDs in the costume window.
		Transform ResVaul = m_RoleClothesWindow.transform.FindChild("ResVaul");
		int moneyGold = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
		string moneyGoldText = moneyGold.ToString();
		// Amounts of a million or more are shown in whole units of ten thousand, e.g. 1,234,567
		// becomes 123万.
		if(moneyGold >= 1000000)
		{
			moneyGoldText = moneyGold/10000 + "万";
		}
		ResVaul.FindChild("GoldVaul").GetComponent<UILabel>().text = moneyGoldText;

		int moneyClothRoll = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(60014);
		ResVaul.FindChild("ClothRoll").GetComponent<UILabel>().text = moneyClothRoll.ToString();

		int itemClothRoll = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50080);
		ResVaul.FindChild("ClothRoll2").GetComponent<UILabel>().text = itemClothRoll.ToString();
	}

	/// <summary>
	/// 点击右侧时装按钮的逻辑
	/// </summary>
	public void ClothesButtonHandle(int clothId)
	{
		// An unknown ID is logged and ignored. An unowned costume starts the purchase flow, an
		// owned one sends a wear request, and a worn one does nothing here; its button collider is
		// also disabled by UpdateClothInfo.
		if(!clothesManagers.ContainsKey(clothId))
		{
			Debug.LogError("没有该时装ID");
			return;
		}
		ClothInfo clothesInfo = clothesManagers[clothId];
		if(clothesInfo.state == 0)
		{
			//未购买时
			RoleInfoNode roleInfo = m_GameSocket.m_roleMessage.m_roleInfoNode;
			BaseClothesTemplate baseClothes = MainScript.GetDataBase.clothes[clothId];

			// The VIP requirement comes from the costume template and is checked before any cost
			// is shown.
			if(roleInfo.sVipLevel < baseClothes.m_vip)
			{
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("抱歉,VIP" + baseClothes.m_vip + "才可购买该时装", null, null);
				return;
			}
			// The buy property string parses to an integer array whose second element is the
			// required quantity.
			int[] NeedResources = ConversionState.StringToConIntGround(baseClothes.m_buyprops);
			//获取购买需要的数量
			int moneyNum = NeedResources[1];

			int itemNum = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(60014);

			// Stored for SendBuyClothesFunction, whose name is passed to the choose window.
			buyClothId = clothId;
			string text = string.Empty;

			//成衣券可直接兑换
			if(baseClothes.m_buy == 1)
			{
				// Costumes with m_buy 1 are priced in their own coupon and are offered directly,
				// without checking the bag.
				text = "是否消费[ffe600]" + moneyNum + "[ffffff]个成衣券购买该时装";
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow(text, "SendBuyClothesFunction", false);
			}
			//时装兑换券足够
			else if(itemNum >= moneyNum)
			{
				text = "是否消费[ffe600]" + moneyNum + "[ffffff]个时装兑换券购买该时装";
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow(text, "SendBuyClothesFunction", false);
			}
			//时装兑换券不足但是钻石可补足
			else if(showMoneyRechargeTip == true)
			{
				// Shortfall shown in the prompt, e.g. a price of 5 with 2 coupons in the bag gives
				// 3; the same number is quoted in diamonds.
				int needNum = moneyNum - itemNum;
				
				text = "时装兑换券不足，还差[ffe600]" + needNum + "[ffffff]时装兑\n换券[ffffff]，是否花费[ffe600]" + needNum + "[ffffff]钻石补齐价格?";
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow(text, "SendBuyClothesFunction", true);
			}
			//时装兑换券不足时装又可使用钻石补齐
			else
			{
				// Once the tip has been turned off, the purchase is sent with no confirmation.
				SendBuyClothesFunction();
			}
		}
		else if(clothesInfo.state == 1)
		{
			//已购买，未穿上时
			MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().SendWearClothes(clothId);
		}
	}

	#endregion

	#region 获得时装信息
	/// <summary>
	/// 根据职业生成时装管理列表
	/// </summary>
	public void GetClothesDate(int job)
	{
		// Builds clothesManagers for a profession from the server costume info. IDs are formed by
		// joining the profession, "00" and a 1-based index as text, so profession 2 with
		// CLOTHES_MAX 2 gives 2001 and 2002.
		clothesInfo = m_GameSocket.m_roleMessage.clothesInfo;
		int wearId = m_GameSocket.m_roleMessage.clothesInfo.wearId;
		wearClothId = wearId;
		clothesManagers = new Dictionary<int, ClothInfo>();
		for(int i = 0; i < CLOTHES_MAX; i++)
		{
			int clothId = int.Parse(job + "00" + (i + 1));
			ClothInfo clothInfo = new ClothInfo();
			clothInfo.clothesId = clothId;
			// The worn ID takes precedence over ownership, so a worn costume is state 2 even
			// though it is in the owned list.
			if(clothId == wearId)
			{
				//使用中
				clothInfo.state = 2;
			}
			else if(clothesInfo.clothesList.Contains(clothId))
			{
				//拥有
				clothInfo.state = 1;
			}
			else
			{
				//不拥有
				clothInfo.state = 0;
			}
			// Add throws on a repeated ID; within one call the distinct indexes keep every ID
			// different.
			clothesManagers.Add(clothId, clothInfo);
		}
	}

	/// <summary>
	/// 更新时装可以提供的属性信息
	/// </summary>
	public void UpdateClothes()
	{
		// The staging root is created once per window lifetime and is destroyed in
		// Role_ItemClose_Event.
		if(_showClothesPostion == null)
		{
			_showClothesPostion = new GameObject("ShowClothesPostion");
		}

		// Items, models and the render camera are built only when clothesItems is null, that is
		// after a fresh window load. Later calls just refresh the layout, labels and resource
		// counts.
		if(clothesItems == null)
		{
			int sProfesion = m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession;
			GetClothesDate(sProfesion);

			//获取左侧面板
			ClothesPanel = m_RoleClothesWindow.transform.FindChild("Clothes/ClothesPanel");
			LeftVaul = m_RoleClothesWindow.transform.FindChild("LeftVaul");

			// The template item already in the panel is cloned once per costume.
			GameObject perPart = ClothesPanel.FindChild("ClothesItem").gameObject;
			//播放小人
			PlayerShowQueued("idle01", "idle01");

			clothesAll = new List<GameObject>();
			clothesItems = new Dictionary<int, GameObject>();
			_dicClothes = new Dictionary<int, GameObject>();

			int num = 0;
			foreach(int clothesKey in clothesManagers.Keys)
			{
				Debug.Log("+++++++++++key:"+ clothesKey);
				ClothInfo clothInfo = clothesManagers[clothesKey];
				// Each clone is named after its costume ID and parented under the scrolling panel.
				GameObject perNew = (GameObject)Instantiate(perPart);
				int clothId = clothInfo.clothesId;
				perNew.name = "ClothesItem" + clothId;
				perNew.transform.parent = ClothesPanel;

				BaseClothesTemplate perBaseClothes = MainScript.GetDataBase.clothes[clothesManagers[clothesKey].clothesId];
				string strModel = modelPath(perBaseClothes.m_id);
				
				Debug.LogWarning("strModel" + strModel);
				// Each costume model is loaded far above the scene at y 5000 and scaled by (0.5,
				// 1, 2) divided by the costume count, e.g. (0.25, 0.5, 1) for two costumes;
				// ChangeAll later moves it to y 1000.
				GameObject model = LoadResources.GetResourceObject(strModel, _showClothesPostion.transform, new Vector3(0,5000,0), new Vector3(0.5f,1,2)/clothesManagers.Keys.Count, new Vector3(0,180,0));
				
				++num;
				
				model.name = "model";
				if(model != null)
				{
					int weaponId = m_GameSocket.m_roleMessage.m_roleInfoNode.nWeaponID;
					// The model gets the role's current weapon, so every costume preview shows the
					// same weapon.
					MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LoadWeapon(sProfesion, weaponId, model, LAYER_UI);
					
					model.transform.gameObject.layer = LAYER_UI;
					
					//need to set layer
					for(int newI = 0; newI < model.transform.childCount; ++newI)
					{
						// Only direct children get LAYER_UI here; SetLayerRecursively below then
						// sets the whole hierarchy to UI3d.
						model.transform.GetChild(newI).gameObject.layer = LAYER_UI;
					}	
				}
				
				perNew.transform.localScale = new Vector3(1,1,1);
				// New items start parked at x 3000, out of view, until a filter method lays them
				// out.
				perNew.transform.localPosition = new Vector3(3000,0,0);
				// The button's index is the costume ID, which ClothesButtonHandle receives.
				perNew.transform.FindChild("Component/Button").GetComponent<UIGameButtonMessage>().index = clothId;
				
				
				// Both dictionaries are keyed by costume ID; hideModel and ShowModel rely on them
				// holding the same keys.
				clothesItems.Add(clothId,perNew);
				
				_dicClothes.Add(clothId,model);
				StaticTool.SetLayerRecursively(model,LayerMask.NameToLayer("UI3d"));
			}
			
			//每个渲染材质都由一个相机完成，要设置2D、3D剔除列表、渲染到贴图等等步骤
			RenderTexture texture = new RenderTexture(1024, 512, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
			
			// One orthographic camera renders the costume models into the 1024 by 512 texture
			// shown by ShowClothesList. It is parented under the staging root and clears to a
			// transparent background.
			Camera perCamera = new GameObject("roleCamera").AddComponent<Camera>();
			perCamera.transform.localPosition = new Vector3(1.5f,1000.38f,-2f);
			perCamera.transform.parent = _showClothesPostion.transform;
			perCamera.orthographic = true;
			perCamera.orthographicSize = 2;
			perCamera.farClipPlane = 10;
			perCamera.cullingMask = 512;
			perCamera.clearFlags = CameraClearFlags.Color;
			perCamera.targetTexture = texture;
			m_RoleClothesWindow.transform.FindChild("Clothes/ShowClothesList").GetComponent<UITexture>().material.mainTexture = texture;
			
			perCamera.depth = 1;
			perCamera.aspect = 1f;
			perCamera.renderingPath = RenderingPath.UsePlayerSettings;
			perCamera.backgroundColor = Color.clear;
		}
		// Runs on every call: it rebuilds the all-costumes layout from page 1, then refreshes the
		// item labels and resource counts.
		ChangeAll();
		UpdateClothAllInfo();
		UpdateResVaul();
	}
	/// <summary>
	/// 更新时装对象上的整体信息
	/// </summary>
	public void UpdateClothAllInfo()
	{
		//左侧时装套数计算方法
		int num = 0;
		// Refreshes each item's labels and counts the costumes not in state 0.
		foreach(int clothesKey in clothesManagers.Keys)
		{
			ClothInfo clothInfo = clothesManagers[clothesKey];
			if(clothInfo.state != 0)
			{
				num++;
			}
			UpdateClothInfo(clothesItems[clothInfo.clothesId].transform,clothInfo.clothesId);
		}
		// The count shown is owned costumes minus one, so two owned costumes show 1.
		int newNum = num - 1;
		LeftVaul.FindChild("Label").GetComponent<UILabel>().text = "已收集：[ffe600]" + newNum;
		string vaulText = string.Empty;
		int ltemp = 0;
		// Lists three set bonuses starting at index max(0, newNum - 2). For example, newNum 4
		// starts at index 2 and lists 3, 4 and 5 sets at +30, +40 and +50, while newNum 1 lists 1
		// to 3 sets at +10 to +30.
		if(newNum <= 2)
		{
			ltemp = 0;
		}
		else
		{
			ltemp = newNum - 2;
		}
		for(int i = ltemp; i < ltemp + 3; ++i)
		{
			if(i < newNum)
			{
				vaulText = vaulText + (i+1) +"套全属性+" + (i+1)*10 + "\n";
			}
			else
			{
				vaulText = vaulText + (i+1) +"套全属性+" + (i+1)*10 + "\n";
			}
		}

		LeftVaul.FindChild("leftVaulRew").GetComponent<UILabel>().text = vaulText;
	}

	/// <summary>
	/// 更新箭头
	/// </summary>
	public void ShowJiantou()
	{
		//没初始化之前不显示
		if(ClothesPanel == null)
		{
			return;
		}
		// The arrows follow three-per-page paging. The left one hides on page 1, and the right one
		// hides on the last page, (Count - 1) / 3 + 1; e.g. 7 costumes give 3 pages. An empty list
		// gives 1 page, because integer division truncates -1 / 3 to 0.
		Transform jiantou = m_RoleClothesWindow.transform.FindChild("jiantou");
		//如果是第一页则不显示左箭头反之显示
		if(clothePag == 1)
		{
			jiantou.FindChild("JiantouLeft").gameObject.SetActive(false);
		}
		else
		{
			jiantou.FindChild("JiantouLeft").gameObject.SetActive(true);
		}
		//如果是最后一页则不显示右箭头反之显示
		if(clothePag == (ClothesList.Count-1)/3 + 1)
		{
			jiantou.FindChild("JiantouRight").gameObject.SetActive(false);
		}
		else
		{
			jiantou.FindChild("JiantouRight").gameObject.SetActive(true);
		}
	}
	#endregion
	#region 右侧面板代码
	/// <summary>
	/// 将信息更新到时装面板上（每一个时装item上的信息）
	/// </summary>
	public void UpdateClothInfo(Transform clothesItem, int clothId)
	{
		// Sets one item's name, button, used marker, VIP badge, price and recommend tag from its
		// state and template. The ID must be in both clothesManagers and the clothes table.
		ClothInfo clothesInfo = clothesManagers[clothId];

		Transform clothesComponent = clothesItem.FindChild("Component");

		Transform clothesButton = clothesComponent.FindChild("Button");
		
		BaseClothesTemplate clothesTem = MainScript.GetDataBase.clothes[clothId];
		
		int state = clothesInfo.state;

		clothesComponent.FindChild("ClothName").GetComponent<UILabel>().text = clothesTem.m_name;

		Debug.LogWarning("clothId" + clothId + "state" + state);

		switch(state)
		{
			// The unowned and owned states keep the button clickable with labels 购买 and 使用; the
			// worn state greys it and disables its collider so it cannot be pressed.
			case 0:
				//不拥有
				clothesButton.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_01";
				clothesButton.FindChild("Label").GetComponent<UILabel>().text = "购买";
				//隐藏"已使用"Label
				clothesComponent.FindChild("IsUseLabel").gameObject.SetActive(false);
				clothesButton.GetComponent<BoxCollider>().enabled = true;
				break;
			case 1:
				//拥有
				clothesButton.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_01";
				clothesButton.FindChild("Label").GetComponent<UILabel>().text = "使用";
				//隐藏"已使用"Label
				clothesComponent.FindChild("IsUseLabel").gameObject.SetActive(false);
				clothesButton.GetComponent<BoxCollider>().enabled = true;
				break;
			case 2:
				//使用中
				clothesButton.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_02";
				clothesButton.FindChild("Label").GetComponent<UILabel>().text = "使用";
				clothesButton.GetComponent<BoxCollider>().enabled = false;
				//显示"已使用"Label
				clothesComponent.FindChild("IsUseLabel").gameObject.SetActive(true);
				break;
		}
		
		int vipLimit = clothesTem.m_vip;
		
		Transform VipLogoNam = clothesComponent.FindChild("VipLogo");
		
		if(state == 0)
		{
			// The price is the second number of the buy property string, as in
			// ClothesButtonHandle. The VIP badge sprite is chosen by appending the VIP level to
			// subs_0.
			int[] NeedResources = ConversionState.StringToConIntGround(clothesTem.m_buyprops);
			
			VipLogoNam.gameObject.SetActive(true);
			clothesComponent.FindChild("VipLogo").GetComponent<UISprite>().spriteName = "subs_0" + vipLimit;

			clothesComponent.FindChild("price").gameObject.SetActive(true);
			clothesComponent.FindChild("price/Label").GetComponent<UILabel>().text = NeedResources[1].ToString();

			// Coupon-priced costumes swap the gold icon for icn_clothing.
			if(clothesTem.m_buy == 1)
			{
				clothesComponent.FindChild("price/Sprite (icn_gold)").GetComponent<UISprite>().spriteName = "icn_clothing";
			}
		}
		else
		{
			VipLogoNam.gameObject.SetActive(false);

			clothesComponent.FindChild("VipLogo").GetComponent<UISprite>().spriteName = "subs_0" + vipLimit;
			clothesComponent.FindChild("price").gameObject.SetActive(false);
		}
		// The recommend tag is only touched for prior costumes, and it shows while they are
		// unowned.
		if(clothesTem.m_prior == 1)
		{
			if( state == 0)
			{
				clothesComponent.FindChild("recommend").gameObject.SetActive(true);
			}
			else
			{
				clothesComponent.FindChild("recommend").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 按钮切换逻辑
	/// </summary>
	public void ClotheChangeButton(int index)
	{
		// Maps filter checkbox index 0, 1 or 2 to the all, owned and unowned views; other values
		// are ignored.
		switch(index)
		{
		case 0:
			ChangeAll();
			break;
		case 1:
			ChangeIsHave();
			break;
		case 2:
			ChangeDonHave();
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// 按钮点击事件(显示所有时装)
	/// </summary>
	public void ChangeAll()
	{
		//记录要显示的时装
		ClothesList = new List<int>();
		// Lays out every costume from page 1, unowned prior ones first, then the rest. Slot k puts
		// the item at x k*210 in the panel and its model at world (0.8k, 1000, 0). All items start
		// hidden, and ShowNowClothes reveals the current page.
		clothePag = 1;
		int k = 0;
		// The panel is scrolled back to the first page before the re-layout.
		ClothesPanel.transform.localPosition = Vector3.zero;
		foreach(int clothKey in clothesManagers.Keys)
		{
			ClothInfo clothInfo = clothesManagers[clothKey];
			int Id = clothInfo.clothesId;
			BaseClothesTemplate baseClothes = MainScript.GetDataBase.clothes[Id];
			//先把优先的显示出来
			if(baseClothes.m_prior == 1 && clothInfo.state == 0)
			{
				//添加要显示的时装
				ClothesList.Add(Id);

				//从字典中把时装取出
				GameObject clothesItem = clothesItems[Id];

				//（1）更改大panel位置
				//（2）更改模型所有的位置

				//所有的都隐藏起来
				clothesItem.transform.localPosition = new Vector3(k * 210,0,0);
				hideModel(clothesItem);

				_dicClothes[Id].transform.position = new Vector3(0.8f * k ,1000,0);
				k++;
			}
		}

		// The second pass takes exactly the complement of the first, so each costume is placed
		// once.
		foreach(int clothKey in clothesManagers.Keys)
		{
			ClothInfo clothInfo = clothesManagers[clothKey];
			int Id = clothInfo.clothesId;
			BaseClothesTemplate baseClothes = MainScript.GetDataBase.clothes[Id];
			//后把没有优先的显示出来
			if(baseClothes.m_prior != 1 || clothInfo.state != 0)
			{
				//添加要显示的时装
				ClothesList.Add(Id);

				//从字典中把时装取出
				GameObject clothesItem = clothesItems[Id];
				
				//（1）更改大panel位置
				//（2）更改模型所有的位置

				//所有的都隐藏起来
				clothesItem.transform.localPosition = new Vector3(k * 210,0,0);
				_dicClothes[Id].transform.position = new Vector3(0.8f*k,1000,0);
				hideModel(clothesItem);

				k++;
			}
		}
		//输出信息
		ShowNowClothes();

		//记录状态：显示所有时装
		clothShow = ClothShowType.All;

		ShowJiantou();
	}

	/// <summary>
	/// 按钮点击事件(显示已拥有时装)
	/// </summary>
	public void ChangeIsHave()
	{
		//记录要显示的时装
		ClothesList = new List<int>();
		//选择关键页数
		clothePag = 1;
		// Lists only owned costumes and opens on the page holding the worn one: worn at slot k
		// gives page k/3 + 1, e.g. slot 4 gives page 2 and the panel at x -800.
		int k = 0;
		ClothesPanel.transform.localPosition = Vector3.zero;
		foreach(int clothKey in clothesManagers.Keys)
		{
			ClothInfo clothInfo = clothesManagers[clothKey];
			int Id = clothInfo.clothesId;
			if(clothInfo.state != 0)
			{
				//添加要显示的时装
				ClothesList.Add(Id);

				//从字典中把时装取出
				GameObject clothesItem = clothesItems[Id];
				
				//（1）更改大panel位置
				//（2）更改模型所有的位置
				clothesItem.transform.localPosition = new Vector3(k * 210,0,0);
				_dicClothes[Id].transform.position = new Vector3(0.8f*k,1000,0);
				hideModel(clothesItem);
				
				//找到关键页数
				if(clothInfo.state == 2)
				{
					clothePag = (k/3 + 1);
				}
				k++;
			}
			else
			{
				// Unowned items and their models are parked off view, at x 3000 and at (1000,
				// 1000, 0).
				GameObject clothesItem = clothesItems[Id];
				clothesItem.transform.localPosition = new Vector3(3000,0,0);
				_dicClothes[Id].transform.position = new Vector3(1000,1000,0);
			}
		}
		// Each page is 800 panel units wide.
		ClothesPanel.transform.localPosition = new Vector3(-800*(clothePag - 1),0,0);
		ShowNowClothes();
		//记录状态：我已拥有时装
		clothShow = ClothShowType.ISHAVE;

		ShowJiantou();
	}

	/// <summary>
	/// 按钮点击事件(显示未拥有时装)
	/// </summary>
	public void ChangeDonHave()
	{
		//记录要显示的时装
		ClothesList = new List<int>();
		// Lists only unowned costumes, prior ones first, and stays on page 1; owned ones are
		// parked off view.
		clothePag = 1;
		int k = 0;
		ClothesPanel.transform.localPosition = Vector3.zero;
		foreach(int clothKey in clothesManagers.Keys)
		{
			ClothInfo clothInfo = clothesManagers[clothKey];
			int Id = clothInfo.clothesId;
			BaseClothesTemplate baseClothes = MainScript.GetDataBase.clothes[Id];
			//先把优先的显示出来
			if(baseClothes.m_prior == 1)
			{
				if(clothInfo.state == 0)
				{
					//添加要显示的时装
					ClothesList.Add(Id);
					
					//从字典中把时装取出
					GameObject clothesItem = clothesItems[Id];
					
					//（1）更改大panel位置
					//（2）更改模型所有的位置
					
					//所有的都隐藏起来
					clothesItem.transform.localPosition = new Vector3(k * 210,0,0);
					_dicClothes[Id].transform.position = new Vector3(0.8f*k,1000,0);
					hideModel(clothesItem);
					
					k++;
				}
				else
				{
					GameObject clothesItem = clothesItems[Id];
					clothesItem.transform.localPosition = new Vector3(3000,0,0);
					_dicClothes[Id].transform.position = new Vector3(1000,1000,0);
				}
			}
		}
		foreach(int clothKey in clothesManagers.Keys)
		{
			ClothInfo clothInfo = clothesManagers[clothKey];
			int Id = clothInfo.clothesId;
			BaseClothesTemplate baseClothes = MainScript.GetDataBase.clothes[Id];
			//后把没有优先的显示出来
			if(baseClothes.m_prior != 1)
			{
				if(clothInfo.state == 0)
				{
					
					//添加要显示的时装
					ClothesList.Add(Id);
					
					//从字典中把时装取出
					GameObject clothesItem = clothesItems[Id];
					
					//（1）更改大panel位置
					//（2）更改模型所有的位置
					
					//所有的都隐藏起来
					clothesItem.transform.localPosition = new Vector3(k * 210,0,0);
					_dicClothes[Id].transform.position = new Vector3(0.8f*k,1000,0);
					hideModel(clothesItem);
					
					k++;
				}
				else
				{
					GameObject clothesItem = clothesItems[Id];
					clothesItem.transform.localPosition = new Vector3(3000,0,0);
					_dicClothes[Id].transform.position = new Vector3(1000,1000,0);
				}
			}
		}
		ShowNowClothes();
		//记录状态：我未拥有时装
		clothShow = ClothShowType.DONHAVE;
	}

	/// <summary>
	/// 输出当前面板excel上显示的时装信息
	/// </summary>
	public void ShowNowClothes()
	{
		// Shows up to three items of the current page. Slot i of page p is list index 3(p-1)+i, so
		// page 2 shows indexes 3 to 5, and indexes past the end of the list are skipped.
		ShowJiantou();
		for(int i = 0; i < 3; i++)
		{
			int index = 3*(clothePag - 1) + i;
			if(index >= ClothesList.Count)
			{
				continue;
			}
			// Items off the current page stay hidden, as the layout pass left them.
			ShowModel(clothesItems[ClothesList[index]],i + 1,ClothesList[index]);
		}
	}

	/// <summary>
	/// 因为刷新中很多东西要请求数据，所以在这个时间段用来禁用按钮
	/// </summary>
	private IEnumerator ClotheButtonCollider()
	{
		// Disables the three filter checkboxes for 1.2 seconds, which covers the 0.6 to 0.7 second
		// page tween.
		ClotheButtonColliderHandle(false);
		yield return new WaitForSeconds(1.2f);
		ClotheButtonColliderHandle(true);
	}

	/// <summary>
	/// Turns the colliders of Checkbox0 to Checkbox2 under LeftButton on or off; it returns early
	/// while the window or that node does not exist.
	/// </summary>
	public void ClotheButtonColliderHandle(bool flag)
	{
		//如果还没有加载好直接返回
		if(m_RoleClothesWindow == null)
		{
			return;
		}
		Transform button = m_RoleClothesWindow.transform.FindChild("LeftButton");
		if(button == null)
		{
			return;
		}
		for(int i = 0; i < 3; i++)
		{
			button.FindChild("Checkbox" + i).GetComponent<BoxCollider>().enabled = flag;
		}
	}

	#endregion


	#region 逻辑

	/// <summary>
	/// 当前页拖动逻辑
	/// </summary>
	private IEnumerator dragHandle(dir drag)
	{
		//如果在拖动过程中就不响应输入
		if(isDraging)
		{
			// A second swipe during a running page turn is ignored.
			yield break;
		}

		StartCoroutine(ClotheButtonCollider());

		float durationTime = 0.6f;
		//左拖
		if(drag == dir.left)
		{
			// A left swipe moves to the next page only when items remain beyond this one: with 7
			// costumes on page 2 (indexes 3 to 5), 7 > 6 allows page 3.
			if(ClothesList.Count > clothePag*3)
			{
				//开始拖动
				isDraging = true;
				//记录开始位置
				Vector3 pos = ClothesPanel.transform.localPosition;
				//动画
				TweenPosition tp = ClothesPanel.gameObject.AddComponent<TweenPosition>();
				tp.method = UITweener.Method.EaseInOut;
				tp.from = pos;
				// The tween target is -800 times the current page, which is the offset of the
				// next page.
				tp.to = new Vector3(-800*clothePag,0,0);
				tp.duration = durationTime;
				tp.Play(true);
				// The tween component is added for each turn and destroyed shortly after it
				// finishes.
				Destroy(tp,durationTime +0.1f);
				
				//当前页指示器改变
				clothePag++;
				
				//稍后显示下一页数据
				yield return new WaitForSeconds(durationTime);
				// ShowNowClothes runs after the wait and only reveals the new page's models; the
				// items already sit at their slots.
				ShowNowClothes();
				
				isDraging = false;
			}
		}
		//右拖
		else
		{
			// A right swipe goes back one page, targeting x -800(p-2); from page 3 that is x -800.
			if(clothePag>1)
			{
				isDraging = true;
				Vector3 pos = ClothesPanel.transform.localPosition;
				TweenPosition tp = ClothesPanel.gameObject.AddComponent<TweenPosition>();
				tp.method = UITweener.Method.EaseInOut;
				tp.from = pos;
				tp.to = new Vector3(-800*(clothePag-2),0,0);
				tp.duration = durationTime + 0.1f;
				tp.Play(true);
				Destroy(tp,1.1f);
				
				//当前页指示器改变
				clothePag--;
				
				//稍后显示上一页数据
				yield return new WaitForSeconds(durationTime);
				ShowNowClothes();
				
				isDraging = false;
			}
		}
	}

	/// <summary>
	/// 时装模型的隐藏及显示
	/// </summary>
	//clothesItem时装总面板
	private void hideModel(GameObject clothesItem)
	{
		// Finds the costume ID by scanning clothesItems for this item. An ID of 0 means no match,
		// and then only the button part is hidden.
		int Id =0;
		foreach(KeyValuePair<int ,GameObject> clothKey in clothesItems)
		{
			if(clothKey.Value == clothesItem)
			{ 
				Id = clothKey.Key;
			}
		}
		if(Id != 0)
		{
			//找到模型
			GameObject yangmao = _dicClothes[Id];
			yangmao.SetActive(false);
		}

		//隐藏按钮
		clothesItem.transform.FindChild("Component").gameObject.SetActive(false);
	}

	/// <summary>
	/// 显示模型
	/// AnimationBegin 动画播到某个帧
	/// </summary>
	private void ShowModel(GameObject clothesItem, int AnimationBegin,int id)
	{
		// Shows the costume model for id, restarts its idle loop and reveals the item's buttons.
		if(clothesItem == null)
		{
			return;
		}
		GameObject yangmao = _dicClothes[id];
		yangmao.SetActive(true);
		clothesPlayAnimation(clothesItem,AnimationBegin,id);
		
		//显示按钮
		clothesItem.transform.FindChild("Component").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 让时装模型播放动画
	/// </summary>
	public void clothesPlayAnimation(GameObject clothesItem, int AnimationBegin,int id)
	{
		// Restarts idle01 on the model for id, queues idle01 after it and sets that clip to loop.
		GameObject yangmao = _dicClothes[id];
		Animation a = yangmao.GetComponent<Animation>();
		a.Play("idle01");
		a.PlayQueued("idle01",QueueMode.CompleteOthers);
		a["idle01"].wrapMode = WrapMode.Loop;
	}

	/// <summary>
	/// 购买成功后的逻辑
	/// </summary>
	public void ClothesBuyHandle()
	{
		// Applies a server-confirmed purchase. The costume moves to state 1, labels and resource
		// counts refresh, and the unowned filter is re-run so the bought item leaves that list.
		BuyClothes buyClothes = m_GameSocket.m_roleMessage.buyClothes;
		int Id = buyClothes.clothesId;
		if(!clothesManagers.ContainsKey(Id))
		{
			Debug.LogError("购买时装出错");
			return;
		}
		ClothInfo clothInfo = clothesManagers[Id];
		// ClothInfo is a struct, so the changed copy has to be written back into the dictionary.
		clothInfo.state = 1;
		clothesManagers[Id] = clothInfo;
		UpdateClothAllInfo();
		UpdateResVaul();
		if(clothShow == ClothShowType.DONHAVE)
		{
			ChangeDonHave();
		}
	}
	/// <summary>
	/// 穿载成功的逻辑
	/// </summary>
	public void ClothesWearHandle()
	{
		// Consumes one queued wear reply; each call removes an entry, so calls must match replies
		// one for one.
		WearClothes buyClothes = m_GameSocket.m_roleMessage.wearClothesQueue.Dequeue();
		int Id = buyClothes.clothesId;
		if(!clothesManagers.ContainsKey(Id))
		{
			Debug.LogError("穿时装出错");
			return;
		}
		// The role's cloth ID is updated so that a later preview rebuild in ShowStartAndWin uses
		// the new costume.
		m_GameSocket.m_roleMessage.m_roleInfoNode.nClothID = Id;
		ClothInfo clothInfo = clothesManagers[Id];
		//当前穿上的时装改变
		clothInfo.state = 2;
		clothesManagers[Id] = clothInfo;
		Debug.LogWarning ("state" + clothesManagers[Id].state);

		//穿脱装备改变
		clothInfo = clothesManagers[wearClothId];
		clothInfo.state = 1;
		clothesManagers[wearClothId] = clothInfo;

		wearClothId = Id;
		Debug.LogWarning ("state" + clothesManagers[Id].state);

		UpdateClothAllInfo();

		// The in-world model is switched to the new costume, and so is the preview model m_Show
		// once the character panel exists.
		MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().ChangeMyClothModel(Id);
		//如果显示人物界面则更改小人
		int profession = m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession;
		if(m_RoleCharacter != null)
		{
			MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().ChangeRoleGameObjectModel(m_Show,Id,profession);
		}
	}
	
	/// <summary>
	/// Sets the button sprite and label for state 0, 1 or 2 on one item, through the first sprite
	/// and label found among the button's children.
	/// </summary>
	public void SetClothButtonName(Transform clothesItem, int index)
	{
		Transform clothesComponent = clothesItem.FindChild("Component");
		
		Transform clothesButton = clothesComponent.FindChild("Button");
		switch(index)
		{
			//0是购买
		case 0:
			clothesButton.GetComponentInChildren<UISprite>().spriteName = "btn_03";
			clothesButton.GetComponentInChildren<UILabel>().text = "购买";
			break;
			//1是使用
		case 1:
			clothesButton.GetComponentInChildren<UISprite>().spriteName = "btn_03";
			clothesButton.GetComponentInChildren<UILabel>().text = "使用";
			break;

			//2是使用中
		case 2:
			clothesButton.GetComponentInChildren<UISprite>().spriteName = "btn_02";
			clothesButton.GetComponentInChildren<UILabel>().text = "使用";
			break;
		}
	}

	#endregion

	/// <summary>
	/// 展示战士与法师空手时的样子
	/// </summary>
	public void ShowStartAndWin()
	{
		// Builds the main preview only once: an existing m_Show makes this a no-op until
		// Role_ItemClose_Event clears it.
		if(m_Show != null)
		{
			return;
		}
		m_showPostion = new GameObject();
		m_showPostion.name = "ShowPostion";

		int sProfesion = -1;
		int weaponId = -1;
		int clothId = 0;
		if(isMySlef )
		{
			sProfesion = m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession;
			weaponId = m_GameSocket.m_roleMessage.m_roleInfoNode.nWeaponID;
			clothId = m_GameSocket.m_roleMessage.m_roleInfoNode.nClothID;
		}
		else
		{
			// Viewing another player disables and hides the costume tab button.
			Transform btnColthes = m_RoleItemWindow.transform.FindChild("RoleBackground/RoleClothesButton");
			btnColthes.GetComponent<BoxCollider>().enabled = false;
			btnColthes.FindChild("Background").GetComponent<UISprite>().enabled = false;
			btnColthes.FindChild("Label").GetComponent<UILabel>().enabled = false;
			if(m_GameSocket.m_roleMessage != null && m_GameSocket.m_roleMessage.otherPlayerInfo != null)
			{
				RoleInfoNode node = null;
				node = m_GameSocket.m_roleMessage.otherPlayerInfo.otherPlayer;
				
				if(node != null)
				{
					sProfesion = node.sProfession;
					weaponId = node.nWeaponID;
					clothId = node.nClothID;
				}
			}
		}
		// Without a profession and weapon no model is built; both stay -1 when the other player's
		// data is missing.
		if(sProfesion < 0 || weaponId < 0)
		{
			return ;
		}
		
		string strModel = modelPath(clothId);
		
		Debug.LogWarning("strModel" + strModel);
		// The model is loaded at y 100 under the preview root, and the camera below is placed at y
		// 101.46, just above it.
		m_Show = LoadResources.GetResourceObject(strModel, m_showPostion.transform, new Vector3(0,100,0), Vector3.one, new Vector3(0,180,0));
		
		if(m_Show != null)
		{
			MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().LoadWeapon(sProfesion, weaponId, m_Show, LAYER_UI);
			PlayerShowQueued("idle01", "idle01");
		}
		
		// Sets the whole model hierarchy to the UI3d layer after LoadWeapon, so children added
		// there are included.
		StaticTool.SetLayerRecursively(m_Show,LayerMask.NameToLayer("UI3d"));
		
		//每个渲染材质都由一个相机完成，要设置2D、3D剔除列表、渲染到贴图等等步骤
		RenderTexture texture = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
		
		Camera perCamera = new GameObject("roleCamera").AddComponent<Camera>();
		perCamera.transform.localPosition = new Vector3(0,101.46f,-5);
		perCamera.transform.parent = m_showPostion.transform;
		perCamera.orthographic = true;
		perCamera.orthographicSize = 2;
		perCamera.farClipPlane = 10;
		perCamera.cullingMask = 512;
		perCamera.clearFlags = CameraClearFlags.Color;
		perCamera.targetTexture = texture;
		GameObject.Find("RoleAction/Show/ShowChar").GetComponent<UITexture>().material.mainTexture = texture;
		
		perCamera.depth = 1;
		perCamera.aspect = 1f;
		perCamera.renderingPath = RenderingPath.UsePlayerSettings;
		perCamera.backgroundColor = Color.clear;	
	}

	/// <summary>
	/// Returns the Character resource path of a costume's model, or null when the clothes table
	/// lacks the ID.
	/// </summary>
	public string modelPath(int clothID)
	{
		string strModel = null;
		if(MainScript.GetDataBase.clothes.ContainsKey(clothID))
		{
			strModel = "Character/" + MainScript.GetDataBase.clothes[clothID].m_model;
		}
		return strModel;
	}
	/// <summary>
	/// 播放小人动画
	/// </summary>
	/// <param name='action1'>
	/// 要播放的第一个动作
	/// </param>
	/// <param name='action2'>
	/// 要播放的第二个动作
	/// </param>
	private void PlayerShowQueued(string action1, string action2)
	{
		// Plays action1 and queues action2 to follow once it completes; action2's wrap mode is set
		// to loop before it is queued.
		Animation anim = m_Show.GetComponent<Animation>();
		anim.Play(action1);
		anim[action2].wrapMode = WrapMode.Loop;
		anim.PlayQueued(action2, QueueMode.CompleteOthers);
	}

	/// <summary>
	/// 界面属性
	/// </summary>
	public void PropertyValue(RoleInfoNode roleInfo)
	{
		// Writes fifteen attribute values into labels Label0 to Label14, keeping the first two
		// characters of each label's current text as the name. The index table swaps the first
		// two, so physique goes to Label1 and bone to Label0.
		if (m_RoleProperty == null || roleInfo == null)
		{
			return;
		}
		
		Transform valuePane = m_RoleProperty.transform.FindChild("ValuePanel");
		Color32 color = GameColor.YELLOW;
		
		int[] index = new int[] {1, 0, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14};
		int[] value = new int[] {
			roleInfo.nPhysique,    roleInfo.nBone,     roleInfo.nForce,       roleInfo.nEndurance,
			roleInfo.nComprehension, 
			roleInfo.nBlood,       roleInfo.nRates,   roleInfo.nAttack,      roleInfo.nDefense,
			roleInfo.nScore,       roleInfo.nTenacity, roleInfo.nPierce,      roleInfo.nCritical,
			roleInfo.nEvade,       roleInfo.nParry};

		for (int i = 0; i < MAX_ATTR_NUM; ++i)
		{
			string text = string.Empty;
			UILabel labelName = valuePane.FindChild("Label" + index[i]).GetComponent<UILabel>();
			text = labelName.text.Substring(0, 2) + ": ";
			text += GameColor.GetColorStr(value[i].ToString(), color);
			labelName.text = text;
		}
	}

	/// <summary>
	/// 初始化界面数据
	/// </summary>
	public void Role_Initialization_Data()
	{
		// Uses the local role or, for another player, otherPlayer; nothing is drawn when neither
		// is available.
		RoleInfoNode roleInfo = null;
		if(isMySlef)
		{
			roleInfo = m_GameSocket.m_roleMessage.m_roleInfoNode;
		}
		else if(m_GameSocket.m_roleMessage != null && m_GameSocket.m_roleMessage.otherPlayerInfo != null)
		{
			roleInfo = m_GameSocket.m_roleMessage.otherPlayerInfo.otherPlayer;
		}
		if(roleInfo == null)
		{
			return ;
		}
		
		UILabel sRoleName = GameObject.Find("RoleAction/Name").GetComponent<UILabel>();
		sRoleName.text = roleInfo.sRoleName;
		
		UILabel nFighting = GameObject.Find("RoleAction/Value").GetComponent<UILabel>();
		nFighting.text = roleInfo.nFighting.ToString();

		// Caches the selected shows and VIP level that the show handlers read later.
		m_nBshow = roleInfo.nStartShow;
		m_nAshow = roleInfo.nWinShow;
		m_nVip = roleInfo.sVipLevel;

		// For each of the three show slots, opening button i unlocks from VIP i+1, except slot 0,
		// which always keeps its lock overlay. Victory button i unlocks from VIP i+1. For example,
		// VIP 2 unlocks opening slot 1 and victory slots 0 and 1.
		for (int i = 0; i < 3; i++)
		{
			Transform ButtonShow = m_RoleCharacter.transform.FindChild("OpenShowButton" + (i + 1));
			Transform SpIcon = ButtonShow.FindChild("SpIcon");
			Transform SpBg = ButtonShow.FindChild("SpBg");
			Transform SpLabel = ButtonShow.FindChild("Label");

			//开始外显第一个的控件是黑白图片，在这里就被屏蔽掉了
			if(i != 0 && m_nVip >= 1 + i)
			{
				SpIcon.GetComponent<UISprite>().color = Color.white;
				SpBg.GetComponent<UISprite>().gameObject.SetActive(false);
				SpLabel.GetComponent<UILabel>().gameObject.SetActive(false);
			}
			else
			{
				SpIcon.GetComponent<UISprite>().color = Color.gray;
				SpBg.GetComponent<UISprite>().gameObject.SetActive(true);
				SpLabel.GetComponent<UILabel>().gameObject.SetActive(true);
			}
			
			// The icon colour set above is then overwritten: white only for the slot matching the
			// selected show (show 19 marks opening slot 1), grey for the rest.
			bool bView = m_nBshow - SHOW_LEFT_ID_1 == i ? true : false;
			SpIcon.GetComponent<UISprite>().color = bView ? Color.white : Color.gray;

			ButtonShow = m_RoleCharacter.transform.FindChild("WinShowButton" + (i + 1));
			SpIcon = ButtonShow.FindChild("SpIcon");
			SpBg = ButtonShow.FindChild("SpBg");
			SpLabel = ButtonShow.FindChild("Label");
			//如果玩家vip等级达到则输出原目
			if(m_nVip >= 1 + i)
			{
				SpIcon.GetComponent<UISprite>().color = Color.white;
				SpBg.GetComponent<UISprite>().gameObject.SetActive(false);
				SpLabel.GetComponent<UILabel>().gameObject.SetActive(false);
			}
			else
			{
				SpIcon.GetComponent<UISprite>().color = Color.gray;
				SpBg.GetComponent<UISprite>().gameObject.SetActive(true);
				SpLabel.GetComponent<UILabel>().gameObject.SetActive(true);
			}
			bView = m_nAshow - SHOW_RIGHT_ID_1 == i ? true : false;
			SpIcon.GetComponent<UISprite>().color = bView ? Color.white : Color.gray;
		}
		Debug.Log ("open_show:" + m_nBshow + " win_show:" + m_nAshow);
		PropertyValue(roleInfo);
		UpdatePropertyInfo();
	}

	//------------------------------------------装备信息
	private void ShowEquipment()
	{
		// Sets each of the eight equipment buttons to its refine icon, or shows its empty-slot
		// label when that slot holds no item. Missing buttons are skipped.
		if (m_RoleItemWindow == null)
		{
			return;
		}
		
		for (int i = 0; i < MAX_EQUIP_NUM; ++i)
		{
			Transform button = m_RoleItemWindow.transform.FindChild("RoleAction/EquipButton" + i);
			if (button == null)
			{
				continue;
			}
			UISprite balanceBar = button.FindChild("Background").GetComponent<UISprite>();
			Transform labelInfo = button.FindChild("LabelInfo");
			
			EquipInfoNode equip = null;
			if (isMySlef)
			{
				UIGameStrengthenHandle gameStrengthenHandle = MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle>();
				equip = gameStrengthenHandle.GetEquipByIndex(i);
			}
			else if(m_GameSocket.m_roleMessage != null && m_GameSocket.m_roleMessage.otherPlayerInfo != null)
			{
				equip = m_GameSocket.m_roleMessage.otherPlayerInfo.getEquipByIdx((short)i);
			}
			
			// An item whose icon is not in the refine table leaves the button and label as they
			// were.
			if (equip != null)
			{
				string icon = GetEquipIcon(equip);
				if (icon.Length != 0)
				{
					balanceBar.spriteName = icon;
					labelInfo.gameObject.SetActive(false);
				}
			}
			else
			{
				labelInfo.gameObject.SetActive(true);
			}
		}
	}

	private string GetEquipIcon(EquipInfoNode item)
	{
		// Refine table keys join the equipment ID and the refine level minus one as text, e.g.
		// equipment 1203 at refine 3 gives key 12032.
		int equipID = item.sEquipId;
		
		int refineLevel = item.sRelv;
		int tempId = int.Parse(equipID.ToString() + (refineLevel - 1).ToString());
		
		if (MainScript.GetDataBase.refine.ContainsKey(tempId))
		{
			return MainScript.GetDataBase.refine[tempId].m_strIcon;
		}
		
		return string.Empty;
	}

	//------------------------------------------宝石
	#region 星星
	/// <summary>
	/// 星星特效
	/// </summary>
	public void StarEffect(int tempEquip)
	{
		//计算套装，改变各种不同特效，修正显示;	
		string effectStr = GetEffectStr(tempEquip);
		// Sets the star button sprite from the tier: tier 1 or below uses role_star_02, rising to
		// role_star_06 for tier 5 and above. The matching colour effect is attached only while no
		// effect object exists, so later calls leave the created effect unchanged.
		GameObject starButton = GameObject.Find("RoleAction/starButton/Background");
		if (starButton == null)
		{
			return;
		}
		
		UISprite StarBallance = starButton.GetComponent<UISprite>();
		GameObject child = GameObject.Find("RoleAction/starButton");
		
		//使用等级最少装备全白为0
		if (tempEquip <= 1)
		{
			StarBallance.spriteName = "role_star_02";
		}
		else if (tempEquip == 2)
		{
			StarBallance.spriteName = "role_star_03";
		}
		else if (tempEquip == 3)
		{
			StarBallance.spriteName = "role_star_04";
		}
		else if (tempEquip == 4)
		{
			StarBallance.spriteName = "role_star_05";
		}
		else if (tempEquip >= 5)
		{
			StarBallance.spriteName = "role_star_06";
		}
		
		GameObject effect = (GameObject)Resources.Load(string.Concat("Effects/suyg/", effectStr));
		if (m_starColorPanel == null)
		{
			//创建之后显示特效
			m_starColorPanel = (GameObject)Instantiate(effect);
			m_starColorPanel.layer = LayerMask.NameToLayer("UI");
			// Only the effect's root and its direct children are moved to the UI layer.
			for (int i = 0; i < m_starColorPanel.transform.childCount; i++)
			{
				m_starColorPanel.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("UI");
			}
			m_starColorPanel.transform.parent = child.transform;
			m_starColorPanel.transform.localPosition = new Vector3(0, 0, -2);
			m_starColorPanel.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	/// <summary>
	/// Maps a tier to an effect prefab name: 1 or below is green, 2 blue, 3 purple, 4 orange, and 5
	/// or above yellow.
	/// </summary>
	private string GetEffectStr(int level)
	{
		string effectStr = string.Empty;
		//使用等级最少装备全白为0
		if (level <= 1)
		{
			effectStr = "effect_40004_green";
		}
		else if (level == 2)
		{
			effectStr = "effect_40004_blue";
		}
		else if (level == 3)
		{
			effectStr = "effect_40004_purple";
		}
		else if (level == 4)
		{
			effectStr = "effect_40004_orange";
		}
		else if (level >= 5)
		{
			effectStr = "effect_40004_yellow";
		}
		
		return effectStr;
	}

	#endregion

	#region 套装
	/// <summary>
	/// 装备属性
	/// </summary>
	public int OutfitValue(int[] equipValue)
	{
		// Returns 0 before the window is built. Otherwise it finds the highest refine tier that
		// all eight equipped pieces reach, fills the five suit panels, and returns that tier minus
		// one, with tier 6 folded to 5.
		if (RoleOutfit == null)
		{
			return 0;
		}
		
		//装备使用等级
		int level = 0;
		//判断使用的等级
		for (int i = 0; i < MAX_REFINE_VALUE; i++)
		{
			// Later tiers overwrite earlier ones, so the highest full tier wins; e.g. eight pieces
			// at refine 3 or more with none at 4 give level 3.
			int equipLevel = GetEquipLevel(equipValue, i + 1);
			if (equipLevel == MAX_EQUIP_NUM)
			{
				level = i + 1;
			}
		}
		
		Transform panel = RoleOutfit.transform.FindChild("RoleOutfitPanel");
		//职业必须从服务器上那, 转职业的时候数据会返回
		short job = m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession;
		//显示套装属性
		for (int i = 1; i < MAX_REFINE_VALUE; i++)
		{
			Transform child = panel.FindChild("OutfitPanel" + i);
			
			// Suit keys are the profession times 100 plus the panel number; a missing key leaves
			// that panel untouched.
			int id = job * MAX_SOUL_LEVLE + i;
			if (!MainScript.GetDataBase.suit.ContainsKey(id))
			{
				Debug.LogWarning("suit don't contains key:" + id);
				continue;
			}
			BaseSuitTemplate tempSuit = MainScript.GetDataBase.suit[id];
			// The template's value level chooses the star sprite, the suit text and colour, and
			// the refine tier counted for progress.
			int valueLv = tempSuit.m_nValueLv;
			
			child.FindChild("star").GetComponent<UISprite>().spriteName = "role_star_0" + valueLv;
			string text = STR_SUIT_INFO[valueLv - 1];
			child.FindChild("LabelInfo").GetComponent<UILabel>().text = text;
			
			// Progress counts pieces at or above the suit's tier out of eight. Reaching eight
			// turns the count yellow, lights the stats and shows the stamp.
			int currLevel = GetEquipLevel(equipValue, valueLv);
			bool isMaxLevel = currLevel == MAX_EQUIP_NUM ? true : false;
			
			Color32 red = isMaxLevel ? GameColor.YELLOW : GameColor.RED;
			string numberText = currLevel + "/" + MAX_EQUIP_NUM;
			numberText = GameColor.GetColorStr(numberText, red);
			
			Color32 green = GameColor.GetRefineColor(valueLv);
			text = GameColor.GetColorStr(STR_SUIT_COLOR[valueLv - 1], green);
			text = STR_PROMPT2.Replace("%A", text);
			text = text.Replace("%B", numberText);
			child.FindChild("prompt").GetComponent<UILabel>().text = text;
			
			// The property string is stripped of brackets and split on the full-width comma into
			// alternating attribute ID and value; e.g. {[3，10]，[4，10]} gives the pairs (3, 10) and
			// (4, 10). Because size is the length halved, an odd trailing number is left out.
			text = tempSuit.m_strPropertyAdd.Replace("[", string.Empty).Replace("]", string.Empty);
			text = text.Replace("{", string.Empty).Replace("}", string.Empty);
			
			//属性数量为2*2=4
			string[] array = text.Split('，');
			if (array.Length == 0)
			{
				continue;
			}
			int size = array.Length/2;
			int[] attribute = new int[array.Length];
			
			for (int j = 0; j < array.Length; j++)
			{
				attribute[j] = int.Parse(array[j]);
			}
			
			for (int j = 0; j < size; j++)
			{
				int attr = attribute[j*2];
				string plus = UIMagic.BATTLE_PROPERTY[attr];
				Color32 GC = isMaxLevel ? GameColor.WHITE : GameColor.BTN_DARK;
				plus = GameColor.GetColorStr(plus, GC);
				
				int num = attribute[j*2 + 1];
				GC = isMaxLevel ? GameColor.YELLOW : GameColor.BTN_DARK;
				plus += GameColor.GetColorStr(" +" + num, GC);
				
				child.FindChild("Label" + (j + 1)).GetComponent<UILabel>().text = plus;
			}
			child.FindChild("stamp").GetComponent<UISprite>().gameObject.SetActive(isMaxLevel);
		}
		Debug.Log("装备等级:" + level);
		
		UIPanel tempPanel = GameObject.Find("RoleOutfitPanel").GetComponent<UIPanel>();
		// Tier 6 is reported as 5, so the return value ranges from -1 to 4 for StarEffect.
		level = level == 6 ? level - 1 : level;
		// The suit panel's clip and offset are the same for every tier.
		tempPanel.clipRange = new Vector4(-80, 0, 780, 570);
		tempPanel.transform.localPosition = new Vector3(80, 0, 0);
		
		return level - 1;
	}

	/// <summary>
	/// Sums the bucket counts from index level-1 upward, i.e. the pieces with a refine level of at
	/// least level; level 1 counts every refined piece.
	/// </summary>
	private int GetEquipLevel(int[] equipValue, int level)
	{
		//统计精炼等级不低于level的装备数量
		int num = 0;
		for (int i = 0; i < equipValue.Length; ++i)
		{
			if (i + 1 >= level)
			{
				num += equipValue[i];
			}
		}
		return num;
	}

	#endregion


	#region 宝石

	/// <summary>
	/// 宝石属性
	/// </summary>
	public int JewelValue()
	{
		// Returns 0 before the window is built. Otherwise it finds the highest active gem tier,
		// fills the eight gem panels and scrolls the panel to that tier.
		if (RoleJewel == null)
		{
			return 0;
		}
		
		//装备的宝石
		int[] GemCount= CalcGemLevelNum();
		int buoy = 0;

		for (int i = 0; i < MAX_GEM_ADD; i++)
		{
			//不同等级宝石的数量
			int count = GetGemAll(GemCount, i + 1);
			// Tiers missing from gemAdd are skipped and cannot activate.
			if (!MainScript.GetDataBase.gemAdd.ContainsKey(i + 1))
			{
				continue;
			}
			
			//{4,25,[3,10],[4,10]} 第一个数(4)为设定的个数，doby为激活的规则的lv值
			BaseGemAddTemplate tempSuit = MainScript.GetDataBase.gemAdd[i + 1];
			// A tier is active when the gems at its level or higher reach the required count.
			// Tiers run upward, so buoy ends as the value level of the last tier met.
			if (GemCount[i] >= 0 && count >= tempSuit.m_nGemNumber)
			{
				buoy = tempSuit.m_nValueLv;
			}
		}
		
		Transform panel = RoleJewel.transform.FindChild("RoleJewelPanel");
		//刷新显示宝石属性
		for (int i = 1; i <= MAX_GEM_ADD; i++)
		{
			Transform child = panel.FindChild("JewelPanel" + i);
			
			// gemSpriteIndex can only be i here, because the loop limit and the fallback are both 8.
			int gemSpriteIndex = i < MAX_GEM_ADD ? i : 8;
			child.FindChild("gem").GetComponent<UISprite>().spriteName = "role_gem_0" + gemSpriteIndex;
			string text = STR_GEM_LEVEL[i - 1] + "宝石";
			child.FindChild("LabelInfo").GetComponent<UILabel>().text = text;

			if (!MainScript.GetDataBase.gemAdd.ContainsKey(i))
			{
				continue;
			}
			
			//读取宝石属性
			BaseGemAddTemplate tempSuit = MainScript.GetDataBase.gemAdd[i];
			//第i级的宝石要求个数
			int level = tempSuit.m_nGemNumber;
			//现在获得字典中的数值//激活level级递归激活
			int count = GetGemAll(GemCount, i);
			
			// Panels up to buoy are active. An active panel shows its requirement as met, e.g.
			// 8/8, while an inactive one shows the current count in red, e.g. 5/8.
			bool isActiveGem = i <= buoy ? true : false;
			
			string numberText = isActiveGem ? (level + "/" + level) : (count + "/" + level);
			Color32 red = isActiveGem ? GameColor.YELLOW : GameColor.RED;
			numberText = GameColor.GetColorStr(numberText, red);
			
			string levelText = GameColor.GetColorStr(level.ToString(), GameColor.YELLOW);
			string prompt = STR_PROMPT1.Replace("%A", levelText);
			prompt = prompt.Replace("%B", text);
			prompt = prompt.Replace("%C", numberText);
			child.FindChild("prompt").GetComponent<UILabel>().text = prompt;
			
			// Uses the same bracket stripping and full-width-comma split as OutfitValue; the four
			// labels read pairs 0 to 3, so each string needs eight numbers.
			string test = tempSuit.m_strPropertyAdd.Replace("[", string.Empty);
			test = test.Replace("]", string.Empty);
			test = test.Replace("{", string.Empty);
			test = test.Replace("}", string.Empty);
			
			char[] splitChar = new char[]{'，'};
			string[] array = test.Split(splitChar);
			int[] attribute = new int[array.Length];
			
			for (int j = 0; j < attribute.Length; j++)
			{
				attribute[j] = int.Parse(array[j]);
			}
			
			for (int j = 0; j < 4; j++)
			{
				Transform labelTran = child.FindChild("Label" + (j + 1));
				if (labelTran == null)
				{
					continue;
				}
				UILabel label = labelTran.GetComponent<UILabel>();
				
				Color32 GC = isActiveGem ? GameColor.WHITE : GameColor.BTN_DARK;
				label.color = GC;
				
				string plus = string.Empty;
				// Attribute IDs 5 to 8 get fixed names; any other ID uses the first two characters
				// of its battle property name.
				int GemType = attribute[j * 2];
				
				//读取对应的显示
				if (GemType == 5 || GemType == 6)
				{
					plus = "生命";
				}
				else if (GemType == 7 || GemType == 8)
				{
					plus = "内力";
				}
				else
				{
					plus = UIMagic.BATTLE_PROPERTY[attribute[j * 2]].Substring(0, 2);
				}
				
				string valueText = " +" + attribute[j * 2 + 1];
				
				GC = isActiveGem ? GameColor.YELLOW : GameColor.BTN_DARK;
				valueText = GameColor.GetColorStr(valueText, GC);
				
				label.text = plus + valueText;
			}
			child.FindChild("stamp").gameObject.SetActive(isActiveGem);
		}
		
		UIPanel tempPanel = GameObject.Find("RoleJewelPanel").GetComponent<UIPanel>();
		
		// Scrolls the gem panel in 502-unit steps. Buoy 1 to 7 offsets by (buoy - 1) * 502, so
		// buoy 3 gives 1004, while buoy 8 offsets by five steps, 2510. Buoy 0 leaves the panel as
		// it is.
		if (buoy == 1)
		{
			tempPanel.clipRange = new Vector4((buoy - 1) * 502, 0, 780, 570);
			tempPanel.transform.localPosition = new Vector3(-(buoy - 1) * 502, 0, 0);
		}
		else if (buoy <= MAX_GEM_ADD - 1 && buoy >= 2)
		{
			tempPanel.clipRange = new Vector4((buoy - 1) * 502, 0, 780, 570);
			tempPanel.transform.localPosition = new Vector3(-(buoy - 1) * 502, 0, 0);
		}
		else if (buoy == 8)
		{
			tempPanel.clipRange = new Vector4((buoy - 3) * 502, 0, 780, 570);
			tempPanel.transform.localPosition = new Vector3(-(buoy - 3) * 502, 0, 0);
		}
		
		return buoy;
	}

	/// <summary>
	/// Builds a histogram of socketed gems by level 1 to 8 from the local strengthen data. Slots
	/// with equipment ID 0 are skipped, and gem IDs missing from the item table or with a level
	/// outside 1 to 8 are ignored.
	/// </summary>
	private int[] CalcGemLevelNum()
	{
		int[] GemCount = new int[MAX_GEM_ADD];
		for (int i = 0; i < MAX_GEM_ADD; i++)
		{
			GemCount[i] = 0;
		}
		EquipInitNode EquipList = m_GameSocket.m_strengthenMessage.m_equipInitNode;
		if (EquipList.equipList == null)
		{
			return GemCount;
		}
		
		for (int i = 0; i < EquipList.equipList.Length; ++i)
		{
			EquipInitNode.EquipLenList Equipitem = EquipList.equipList[i];
			if (Equipitem.sEquipId == 0)
			{
				continue;
			}
			
			if (MainScript.GetDataBase.item.ContainsKey(Equipitem.sGemOneId))
			{
				int level = MainScript.GetDataBase.item[Equipitem.sGemOneId].m_nValueLv;
				if (level > 0 && level <= MAX_GEM_ADD)
				{
					GemCount[level - 1]++;
				}
			}
			if (MainScript.GetDataBase.item.ContainsKey(Equipitem.sGemTwoId))
			{
				int level = MainScript.GetDataBase.item[Equipitem.sGemTwoId].m_nValueLv;
				if (level > 0 && level <= MAX_GEM_ADD)
				{
					GemCount[level - 1]++;
				}
			}
			if (MainScript.GetDataBase.item.ContainsKey(Equipitem.sGemThreeId))
			{
				int level = MainScript.GetDataBase.item[Equipitem.sGemThreeId].m_nValueLv;
				if (level > 0 && level <= MAX_GEM_ADD)
				{
					GemCount[level - 1]++;
				}
			}
			if (MainScript.GetDataBase.item.ContainsKey(Equipitem.sGemFourId))
			{
				int level = MainScript.GetDataBase.item[Equipitem.sGemFourId].m_nValueLv;
				if (level > 0 && level <= MAX_GEM_ADD)
				{
					GemCount[level - 1]++;
				}
			}
		}
		return GemCount;
	}
	
	/// <summary>
	/// Counts the gems at level or above; e.g. two level-1 and three level-3 gems give 3 for level
	/// 2.
	/// </summary>
	private int GetGemAll(int[] GemCount, int level)
	{
		//统计等级不低于level的宝石数量
		int num = 0;
		for (int i = 0; i < GemCount.Length; ++i)
		{
			if (i + 1 >= level)
			{
				num += GemCount[i];
			}
		}
		return num;
	}

	/// <summary>
	/// 宝石特效
	/// </summary>
	public void GemEffect(int buoy)
	{
		// Sets the gem button sprite from the active tier clamped to 2 through 6, so buoy 0 gives
		// role_gem_02 and buoy 8 gives role_gem_06. It picks the effect with tier buoy - 1, so
		// buoy 3 maps to blue. As with the star, the effect object is created only once.
		string effectStr = string.Empty;
		GameObject gemButton = GameObject.Find("RoleAction/gemButton/Background");
		
		if (gemButton == null)
		{
			return;
		}
		
		UISprite gemBallance = gemButton.GetComponent<UISprite>();
		GameObject child = GameObject.Find("RoleAction/gemButton");
		
		effectStr = GetEffectStr(buoy - 1);
		int level = buoy < 2 ? 2 : buoy > 6 ? 6 : buoy; //只读取已有的宝石
		Debug.Log("buoy:" + buoy + " level:" + level);
		gemBallance.spriteName = "role_gem_0" + level;
		//播放对应宝石特效
		GameObject effect = (GameObject)Resources.Load(string.Concat("Effects/suyg/", effectStr));
		
		if (gemColorPanel == null)
		{
			//创建之后显示特效
			gemColorPanel = (GameObject)Instantiate(effect);
			gemColorPanel.layer = LayerMask.NameToLayer("UI");
			for (int i = 0; i< gemColorPanel.transform.childCount; i++)
			{
				gemColorPanel.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("UI");
			}
			gemColorPanel.transform.parent = child.transform;
			gemColorPanel.transform.localPosition = new Vector3(0, 0, -2);
			gemColorPanel.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	#endregion

	//------------------------------------------Button事件
	/// <summary>
	/// 关闭界面
	/// </summary>
	public void Role_ItemClose_Event (int nIndex)
	{
		// Closing tears down the preview roots, the star effect and the window and clears their
		// references. The next OpenPropertyWindow then reloads the prefab, and ShowStartAndWin
		// rebuilds the preview.
		if(!isMySlef)
		{
			MainScript.closeOtherDetailView();
		}
		Destroy(m_Show);
		Destroy(_showClothesPostion);
		Destroy(m_showPostion);
		Destroy(m_starColorPanel);
		Destroy(m_RoleWindow);
		m_RoleWindow = null;
		m_Show = null;
		_showClothesPostion = null;
		m_showPostion = null;
		m_RoleItemWindow = null;
		m_RoleOutfitWnd = null;
		// After the teardown, asks Unity to unload assets that are no longer referenced and forces
		// a garbage collection.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	/// <summary>
	/// 查看宝石
	/// </summary>
	public void Role_Jewel_Event (int nIndex)
	{
		// Gem and star details are only for the local player. The outfit window comes forward at z
		// -1, with one of its two boxes at the origin and the other parked.
		if(!isMySlef)
		{
			return;
		}
		m_RoleItemWindow.transform.localPosition = new Vector3(0, 3000, 0);
		m_RoleOutfitWnd.transform.localPosition = new Vector3(0, 0, -1);
		RoleJewel.transform.localPosition = new Vector3(0, 0, 0);
		RoleOutfit.transform.localPosition = new Vector3(0, 2000, 0);
		m_RoleClothesWindow.transform.localPosition = new Vector3(0, 1000, 0);
	}
	
	/// <summary>
	/// 查看星星
	/// </summary>
	public void Role_Star_Event (int nIndex)
	{
		if(!isMySlef)
		{
			return;
		}
		m_RoleItemWindow.transform.localPosition = new Vector3(0, 3000, 0);
		m_RoleOutfitWnd.transform.localPosition = new Vector3(0, 0, -1);
		RoleOutfit.transform.localPosition = new Vector3(0, 0, 0);
		RoleJewel.transform.localPosition = new Vector3(0, 2000, 0);
		m_RoleClothesWindow.transform.localPosition = new Vector3(0, 1000, 0);
	}
	
	/// <summary>
	/// 关闭宝石
	/// </summary>
	public void Role_OutfitClose_Event (int nIndex)
	{
		// Returns from either detail box to the item window.
		m_RoleItemWindow.transform.localPosition = new Vector3(0, 0, -1);
		m_RoleOutfitWnd.transform.localPosition = new Vector3(0, 3000, 0);
	}

	/// <summary>
	/// 开局的外显
	/// </summary>
	private void StartShow_Skill_Event (int index)
	{
		// Plays the chosen opening animation as a preview at any VIP level, but records and sends
		// the choice only when VIP allows it: slot 0 at VIP 0 or more, slot 1 from VIP 2, slot 2
		// from VIP 3.
		if(!isMySlef)
		{
			return;
		}
		//按钮上的图标
		Transform SpIcon = m_RoleCharacter.transform.FindChild("OpenShowButton1");
		GameObject obj = SpIcon.FindChild("SpIcon").gameObject;
		UISprite SpriteSk1 = obj.GetComponent<UISprite>();
		SpIcon = m_RoleCharacter.transform.FindChild("OpenShowButton2");
		obj = SpIcon.FindChild("SpIcon").gameObject;
		UISprite SpriteSk2 = obj.GetComponent<UISprite>();
		SpIcon = m_RoleCharacter.transform.FindChild("OpenShowButton3");
		obj = SpIcon.FindChild("SpIcon").gameObject;
		UISprite SpriteSk3 = obj.GetComponent<UISprite>();
		
		if (index == 0)
		{
			PlayerShowQueued("BEGIN1", "idle01");
			if (m_nVip >= 0)
			{
				// m_nBshow now holds the slot index, while SendSetShow sends the show ID.
				m_nBshow = 0;
				SendSetShow(SHOW_LEFT_ID_1);
				
				//图标外显识别
				SpriteSk1.color = Color.white;
				SpriteSk2.color = Color.grey;
				SpriteSk3.color = Color.grey;
			}
		}
		else if (index == 1)
		{
			PlayerShowQueued("BEGIN2", "idle01");
			if (m_nVip >= 2)
			{
				m_nBshow = 1;
				SendSetShow(SHOW_LEFT_ID_2);
				
				SpriteSk1.color = Color.grey;
				SpriteSk2.color = Color.white;
				SpriteSk3.color = Color.grey;
			}
		}
		else if (index == 2)
		{
			PlayerShowQueued("BEGIN3", "idle01");
			if (m_nVip >= 3)
			{
				m_nBshow = 2;
				SendSetShow(SHOW_LEFT_ID_3);
				
				SpriteSk1.color = Color.grey;
				SpriteSk2.color = Color.grey;
				SpriteSk3.color = Color.white;
			}
		}
	}

	/// <summary>
	/// 结局的外显
	/// </summary>
	private void WinShow_Skill_Event (int index)
	{
		// Victory shows follow the same pattern, with slot 0 needing VIP 1.
		if(!isMySlef)
		{
			return;
		}
		//按钮上的图标
		Transform SpIcon = m_RoleCharacter.transform.FindChild("WinShowButton1");
		GameObject obj = SpIcon.FindChild("SpIcon").gameObject;
		UISprite SpriteSk1 = obj.GetComponent<UISprite>();
		SpIcon = m_RoleCharacter.transform.FindChild("WinShowButton2");
		obj = SpIcon.FindChild("SpIcon").gameObject;
		UISprite SpriteSk2 = obj.GetComponent<UISprite>();
		SpIcon = m_RoleCharacter.transform.FindChild("WinShowButton3");
		obj = SpIcon.FindChild("SpIcon").gameObject;
		UISprite SpriteSk3 = obj.GetComponent<UISprite>();
		if (index == 0)
		{
			PlayerShowQueued("win01", "idle01");
			if (m_nVip >= 1)
			{
				m_nAshow = 0;
				SendSetShow(SHOW_RIGHT_ID_1);
				
				SpriteSk1.color = Color.white;
				SpriteSk2.color = Color.grey;
				SpriteSk3.color = Color.grey;
			}
		}
		else if (index == 1)
		{
			PlayerShowQueued("WIN2", "idle01");
			if (m_nVip >= 2)
			{
				m_nAshow = 1;
				SendSetShow(SHOW_RIGHT_ID_2);
				
				SpriteSk1.color = Color.grey;
				SpriteSk2.color = Color.white;
				SpriteSk3.color = Color.grey;
			}
		}
		else if (index == 2)
		{
			PlayerShowQueued("WIN3", "idle01");
			if (m_nVip >= 3)
			{
				m_nAshow = 2;
				SendSetShow(SHOW_RIGHT_ID_3);
				
				SpriteSk1.color = Color.grey;
				SpriteSk2.color = Color.grey;
				SpriteSk3.color = Color.white;
			}
		}
	}
	
	/// <summary>
	/// Writes one short, the show ID, into the send cache between BeginWrite and EndWrite, then
	/// flushes it with Send; the calls must stay in this order.
	/// </summary>
	private void SendSetShow(short showID)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), 13, 3);
		m_GameSocket.m_SendCache.WriteShort(showID);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}

	/// <summary>
	/// 显示装备属性
	/// </summary>
	public void Button_Good_Event(int index)
	{
		// Builds the equipment tooltip for a slot: a title from the refine colour table, the
		// refine name and the enhancement rank, then the two attribute lines, then each socketed
		// gem's tip with the soul bonus. Without equipment or attributes nothing is shown.
		EquipInfoNode equip = null;
		string[] attrArr = null;
		int level = 0;
		if (isMySlef)
		{
			// The soul level used for gem bonuses comes from the player being viewed.
			level = m_GameSocket.m_roleMessage.m_soulInfoNode.sLevel;
			UIGameStrengthenHandle gameStrengthenHandle = MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle>();
			equip = gameStrengthenHandle.GetEquipByIndex(index);
			if (equip != null)
			{
				attrArr = MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle>().caculateEquipAttribute(index);
			}
		}
		else if(m_GameSocket.m_roleMessage != null && m_GameSocket.m_roleMessage.otherPlayerInfo != null)
		{
			level = m_GameSocket.m_roleMessage.otherPlayerInfo.sSoulLevel;
			equip = m_GameSocket.m_roleMessage.otherPlayerInfo.getEquipByIdx((short)index);
			if (equip != null)
			{
				attrArr = MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle>().caculateOtherEquipAttribute(equip);
			}
		}
		
		if (equip == null || attrArr == null)
		{
			return;
		}
		
		BaseItemTemplate equipMsg = MainScript.GetDataBase.item[equip.sEquipId];
		if (equipMsg == null)
		{
			return;
		}
		
		int rank = equip.sRank;
		Debug.Log("强化等级为 ： " + rank);
		
		int refineLevel = equip.sRelv;
		// Uses the same key scheme as GetEquipIcon: the equipment ID followed by the refine level
		// minus one.
		int tempId = int.Parse(equip.sEquipId.ToString() + (refineLevel - 1).ToString());
		
		string titleStr = MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle>().ColorHash[refineLevel].ToString() 
							+ MainScript.GetDataBase.refine[tempId].m_strName + " +" + rank;
		string spriteStr = MainScript.GetDataBase.refine[tempId].m_strIcon;
		// The use level shown is (refine - 1) * 10, e.g. refine 4 gives 30.
		string infoStr = "[-]使用等级 ： [ffe600]" + ((refineLevel - 1) * 10) + "\n        "
							+ attrArr[0] + "\n        " + attrArr[1] + "\n[-]宝石加成:\n";
		
		string infoMsg = string.Empty;
		//判断宝石是否存在
		//1号宝石    //1号宝石的属性值        //装备等级
		if (equip.sGemOneId != 0)
		{
			infoMsg = MainScript.GetDataBase.item[equip.sGemOneId].m_strTips1;
			infoStr += "        " + infoMsg + CalcSoulAdd(infoMsg, level) + "\n";
		}
		
		//2号宝石
		if (equip.sGemTwoId != 0)
		{
			infoMsg = MainScript.GetDataBase.item[equip.sGemTwoId].m_strTips1;
			infoStr += "        " + infoMsg + CalcSoulAdd(infoMsg, level) + "\n";
		}
		
		//3号宝石
		if (equip.sGemThreeId != 0)
		{
			infoMsg = MainScript.GetDataBase.item[equip.sGemThreeId].m_strTips1;
			infoStr += "        " + infoMsg + CalcSoulAdd(infoMsg, level) + "\n";
		}
		
		//4号宝石
		if (equip.sGemFourId != 0)
		{
			infoMsg = MainScript.GetDataBase.item[equip.sGemFourId].m_strTips1;
			infoStr += "        " + infoMsg + CalcSoulAdd(infoMsg, level) + "\n";
		}
		// With all four gem slots empty, a single no-gem line is added.
		if (equip.sGemOneId == 0 && equip.sGemTwoId == 0 && equip.sGemThreeId == 0 && equip.sGemFourId == 0)
		{
			infoStr += "        " + "[ffffff]无镶嵌宝石";
		}
		Debug.Log("attrArr:" + attrArr[0] + " " + attrArr[1]);
		//显示装备属性
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowEquipTipWindow(titleStr, spriteStr, infoStr);
	}

	/// <summary>
	/// 计算魂魄对装备属性的加成
	/// </summary>
	private string CalcSoulAdd(string attr, int level)
	{
		// Returns a green bonus for a gem tip of the form name+value[...] at the given soul level.
		// The part after the only plus sign is trimmed, the digits before the first [ are parsed,
		// and the bonus is the ceiling of that value times the level's m_nAlt percent; e.g. value
		// 55 with m_nAlt 10 gives 5.5, shown as +6. Level 0, no plus sign or several, or no [ give
		// an empty string.
		string attrStr = string.Empty;
		if (level <= 0)
		{
			return attrStr;
		}
		
		char[] splitCharArr = new char[] { '+' };
		string[] materials = attr.Split(splitCharArr);
		if (materials.Length != 2)
		{
			return attrStr;
		}
		
		materials[1] = materials[1].Trim();
		int index = materials[1].IndexOf("[");
		if (index != -1)
		{
			attrStr = materials[1].Substring(0, index);
			int property = int.Parse(attrStr);
			float plus = MainScript.GetDataBase.prohyesy[level].m_nAlt * 0.01f * property;
			int adder = Mathf.CeilToInt(plus);
			attrStr = GameColor.ColorStrGreen(" +"+adder);
		}
		return attrStr;
	}

	/// <summary>
	/// 发送读取魂魄信息协议
	/// </summary>
	public void SendGetSoulInfo ()
	{
		// Sends a request with no payload; BeginWrite, EndWrite and Send must run in this order.
		m_GameSocket.m_SendCache.BeginWrite(12, 13, 35);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	
	/// <summary>
	/// 发送升级魂魄请求协议
	/// </summary>
	public void SendSoulUpgrade (int num)
	{
		// Sends the number of fragments to spend as one int.
		m_GameSocket.m_SendCache.BeginWrite(16, 13, 36);
		m_GameSocket.m_SendCache.WriteInt(num);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	
	/// <summary>
	/// 显示魂魄信息
	/// </summary>
	public void ShowSoulInfo ()
	{
		UpdateSoulInfo();
	}
	
	/// <summary>
	/// 更新魂魄信息
	/// </summary>
	public void UpdateSoulInfo ()
	{
		//升级失败更新信息
		byte result = m_GameSocket.m_roleMessage.m_soulUpgradeNode.bResult;
		// The upgrade result is consumed and reset to 255, so a later refresh does not repeat the
		// failure tip. Only 0 counts as failure, and it stops the update.
		m_GameSocket.m_roleMessage.m_soulUpgradeNode.bResult = 255;

		if (result == 0 )
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("碎片不足，升级失败", new Vector3(0, 0, -1));
			return;
		}
		
		if (m_RoleItemWindow == null)
		{
			return;
		}
		Transform panel = m_RoleItemWindow.transform.FindChild("RoleAction/RoleSoul/Panel");
		
		if (panel == null)
		{
			return;
		}
		
		SoulInfo soul = m_GameSocket.m_roleMessage.m_soulInfoNode;
		int level = soul.sLevel;
		int exp = soul.nExp;


		// For another player the level and experience come from otherPlayerInfo, and the max-level
		// button state is left alone.
		if (!isMySlef)
		{
			level = m_GameSocket.m_roleMessage.otherPlayerInfo.sSoulLevel;
			exp = m_GameSocket.m_roleMessage.otherPlayerInfo.nSoulExp;
		}
		else if (level == MAX_SOUL_LEVLE)
		{
			panel.FindChild("BtnLevelup").GetComponent<BoxCollider>().enabled = false;
			panel.FindChild("BtnLevelup/Sprite").GetComponent<UISprite>().spriteName = "btn_02";
			panel.FindChild("BtnLevelup/Label").GetComponent<UILabel>().color = Color.gray;
			panel.FindChild("BtnLevelup/Label").GetComponent<UILabel>().text = "等级已满";
		}
		
		//左上角界面里的
		m_RoleItemWindow.transform.FindChild("RoleAction/RoleSoul/Label").GetComponent<UILabel>().text = "Lv" + level;
		//下一级的等级
		int nextlevel = level >= MAX_SOUL_LEVLE ? MAX_SOUL_LEVLE : level + 1;
		int addproperty = 0;
		int currproperty = 0;
		int maxexp = 999999;
		
		// Next-level experience and bonus come from the prohyesy table at level + 1, capped at
		// 100. When that entry is missing, the bar divides by 999999 and the bonus reads 0.
		if (MainScript.GetDataBase.prohyesy.ContainsKey(nextlevel))
		{
			maxexp = MainScript.GetDataBase.prohyesy[nextlevel].m_nExp;
			addproperty = MainScript.GetDataBase.prohyesy[nextlevel].m_nAlt;
		}
		if (MainScript.GetDataBase.prohyesy.ContainsKey(level))
		{
			currproperty = MainScript.GetDataBase.prohyesy[level].m_nAlt;
		}
		
		// At max level the bar is shown full.
		if (level == MAX_SOUL_LEVLE)
		{
			//满级的时候经验按满级显示
			exp = maxexp;
		}
		
		panel.FindChild("ProgressExp").GetComponent<UISlider>().sliderValue = (float)exp / (float)maxexp;
		panel.FindChild("ProgressExp/Label").GetComponent<UILabel>().text = exp + "/" + maxexp;
		
		panel.FindChild("LabelLv").GetComponent<UILabel>().text = "Lv." + level;
		panel.FindChild("LabelTitle").GetComponent<UILabel>().text = "八卦宝石增益(" + currproperty + "%)";
		
		UILabel LabelEffect = panel.FindChild("LabelEffect").GetComponent<UILabel>();
		if (level < MAX_SOUL_LEVLE)
		{
			LabelEffect.text = "下级宝石效果加成:" + GameColor.ColorStrYellow(addproperty + "%");
		}
		else if (level == MAX_SOUL_LEVLE)
		{
			LabelEffect.text = "宝石效果加成:" + GameColor.ColorStrYellow(addproperty + "%");
		}
		
		// The fragment count in the bag drives the counter; with none, the level-up button is
		// greyed and its collider disabled.
		int num = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50076);
		panel.FindChild("LabelNum").GetComponent<UILabel>().text = num.ToString();
		
		//升级消耗一个魂魄碎片，如果魂魄碎片没有，则无法进行升级
		if (num == 0)
		{
			panel.FindChild("BtnLevelup").GetComponent<BoxCollider>().enabled = false;
			panel.FindChild("BtnLevelup/Label").GetComponent<UILabel>().color = Color.gray;
			panel.FindChild("BtnLevelup/Sprite").GetComponent<UISprite>().spriteName = "btn_02";
		}
	}
	
	/// <summary>
	/// 显示魂魄信息
	/// </summary>
	public void ShowSoulInfo_Event (int index)
	{
		if (m_RoleItemWindow == null || !isMySlef)
		{
			return;
		}
		
		//切换对应的魂魄界面
		m_bShowSoul = !m_bShowSoul;
		// Toggles the soul panel between the origin and x -10000, which is off view.
		float ContentLocation = m_bShowSoul ? 0 : -10000;
		
		m_RoleItemWindow.transform.FindChild("RoleAction/RoleSoul/Panel").localPosition 
			= new Vector3(ContentLocation, 0, 0);
		
		UpdateSoulInfo();
	}
	
	/// <summary>
	/// 发送给服务器请求行魂魄升级
	/// </summary>
	public void SoulUpgrade_Event (int index)
	{
		if (m_RoleItemWindow == null)
		{
			return;
		}
		
		// Refuses at level 100 with a tip. Otherwise it sends the amount typed in the input label,
		// which must parse as an integer.
		SoulInfo soul = m_GameSocket.m_roleMessage.m_soulInfoNode;
		if(soul.sLevel == MAX_SOUL_LEVLE)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("等级已满", new Vector3(0, 0, -1));
			return;
		}
		
		Transform input = m_RoleItemWindow.transform.FindChild("RoleAction/RoleSoul/Panel/InputPanel/Label");
		if (input != null)
		{
			int index1 = int.Parse(input.GetComponent<UILabel>().text);
			SendSoulUpgrade(index1);
		}
	}
	
	/// <summary>
	/// 增加/减去魂魄碎片显示
	/// </summary>
	public void AddItem_Event (bool isPressed)
	{
		if (m_RoleItemWindow == null)
		{
			return;
		}
		Transform label = m_RoleItemWindow.transform.FindChild("RoleAction/RoleSoul/Panel/InputPanel/Label");
		// Steps the fragment count up by one and wraps to 1 past the limit, which is the bag count
		// capped at 9999. With 3 in the bag, 3 goes to 1; with none, the count stays 1.
		int num = int.Parse(label.GetComponent<UILabel>().text);
		
		int allNum = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50076);
		int max = allNum < MAX_SOUL_ITEM ? allNum : MAX_SOUL_ITEM;
		
		num++;
		if (num > max)
		{
			num = 1;
		}
		
		label.GetComponent<UILabel>().text = num.ToString();
	}
	
	public void SubItem_Event (bool isPressed)
	{
		if (m_RoleItemWindow == null)
		{
			return;
		}
		Transform label = m_RoleItemWindow.transform.FindChild("RoleAction/RoleSoul/Panel/InputPanel/Label");
		int num = int.Parse(label.GetComponent<UILabel>().text);
		
		// Steps down by one. Going below 1 wraps to the bag count, or to 1 when the bag has none,
		// so 1 with 5 in the bag becomes 5.
		num--;
		if (num <= 0)
		{
			int allNum = m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50076);
			if (allNum != 0)
			{
				num = allNum;
			}
			else
			{
				num =1;
			}
		}
		
		label.GetComponent<UILabel>().text = num.ToString();
	}
	
	public void ChangeItem_Event(int index)
	{
		// Index 0 decrements and index 1 increments; other values do nothing.
		if (index == 0)
		{
			SubItem_Event(true);
		}
		else if (index == 1)
		{
			AddItem_Event(true);
		}
	}

	/// <summary>
	/// 打怪功能块，当服务器会送数据时使用
	/// </summary>
	private void UpdateMonsterInfo()
	{
		// Only a result of 0 applies the monster kill counts and scene progress to MonsterManager.
		if(m_GameSocket.m_roleMessage.m_roleMonsterInfo.bResult == 0)
		{
			foreach(RoleMonsterInfo.MonsterInfo monster in m_GameSocket.m_roleMessage.m_roleMonsterInfo.Monster)
			{
				MonsterManager.UpdateMonster(monster.MonsterId, monster.Kill);
			}
			foreach(RoleMonsterInfo.SceneInfo scene in m_GameSocket.m_roleMessage.m_roleMonsterInfo.Scene)
			{
				MonsterManager.UpdateScene(scene.SceneId, scene.MonsterIndex);
			}
		}
	}

	/// <summary>
	/// 接收到数据进行相应处理
	/// </summary>
	public void ReceiveData (ReceiveState state)
	{
		// Routes each server reply state to the matching handler, on the main anchor or on this
		// component; states not listed are ignored.
		switch (state)
		{
		case ReceiveState.NewRoleInfo:
			MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().ReturnGetRoleInfo();
			break;
		case ReceiveState.HookInfo:
			StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameHookHandle>().HookLogoShow());
			break;
		case ReceiveState.HookRefresh:
			if(MainScript.GetAnchor.GetComponent<UIGameHookHandle>() != null)
			{
				MainScript.GetAnchor.GetComponent<UIGameHookHandle>().PlayDiceEffect();
			}
			break;
		case ReceiveState.HookRew:
			if(MainScript.GetAnchor.GetComponent<UIGameHookHandle>() != null)
			{
				MainScript.GetAnchor.GetComponent<UIGameHookHandle>().Hook_CloseBt_Event(0);
			}
			break;
		case ReceiveState.GetVipInfo:
			if(MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>() != null)
			{
				MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().UpdateRoleInfo();
			}
			if(MainScript.GetAnchor.GetComponent<UIGameVipHandle>() != null)
			{
				MainScript.GetAnchor.GetComponent<UIGameVipHandle>().OpenVipWindow();
			}
			break;
		case ReceiveState.VipInfo:
			MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().UpdateRoleInfo();
			MainScript.GetAnchor.GetComponent<UIGameVipHandle>().UpdateVipInfo();
			break;
		case ReceiveState.GetOtherPlayerInfo:
			if(MainScript.GetAnchor != null)
			{
				RolePropertyHandle o = MainScript.GetAnchor.GetComponent<RolePropertyHandle>();
				if( o!= null)
				{
					// When another player's data arrives, the property window opens in viewing
					// mode.
					o.OpenPropertyWindow(false);
				}
			}
			break;
		case ReceiveState.Pay_Menoy:
			if(MainScript.GetAnchor != null)
			{
				ChosePayHandle o = MainScript.GetAnchor.GetComponent<ChosePayHandle>();
				if( o!= null)
				{
					o.returnPayResult();
				}
			}
			break;
		case ReceiveState.ClothesInfo:
			ClothesPanelLoadDate();
			break;
		case ReceiveState.ClothesBuy:
			ClothesBuyHandle();
			break;
		case ReceiveState.ClothesWear:
			ClothesWearHandle();
			break;
		case ReceiveState.RoleRename:
			MainScript.GetAnchor.GetComponent<RenameHandle>().RoleRenameResponse();
			break;
		case ReceiveState.SoulInfo:
			ShowSoulInfo();
			break;
		case ReceiveState.SoulUpgrade:
			UpdateSoulInfo();
			break;
		case ReceiveState.RoleMonsterInfo:
			UpdateMonsterInfo();
			break;
		}
	}
}
