/*
 * Runs the friend panel of an NGUI interface. Friend actions are packed into
 * m_GameSocket.m_SendCache as PRO_FRIEND packets. Server replies come back through ReceiveData,
 * whose handlers read the parsed nodes in m_GameSocket.m_haoyouMessage and rebuild the panel. The
 * panel is loaded on demand into m_HaoYouWindow, and most handlers return early while it is null.
 * MainState chooses which list fills the left column (1 friends, 2 recent contacts, 3 blacklist);
 * m_CurLeftlistInfo holds that list and m_curClickLeftCount the selected row. Chat text builds up
 * per user id in m_dicChat, and chat that arrives while the panel is closed raises a bubble and
 * marks the sender unread.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHaoYouHandle : MonoBehaviour 
{
	/// <summary>
	/// Shared socket taken from MainScript; Start, initViewData, BlackListReuqest and chatTip_Event
	/// fetch it again from MainScript.m_GameSocket when it is null.
	/// </summary>
	public GameSocket m_GameSocket;
	/// <summary>
	/// Root of the loaded panel prefab. It is null while the panel is closed, and Friend_Close
	/// destroys it and sets it back to null.
	/// </summary>
	public GameObject m_HaoYouWindow;
	/// <summary>
	/// Set by Chat_bubble when a chat message arrives. While it is true, HaoYouListReuqest opens
	/// the panel through the chat path instead of the plain friend list.
	/// </summary>
	public bool haveQipao = false;
	
	/// <summary>
	/// Values are 1 friends, 2 recent contacts and 3 blacklist, set by ButtonGroud and the tab
	/// methods; OpenHaoYouWindows treats any other value, including the initial 0, as the
	/// blacklist.
	/// </summary>
	private int MainState; //主页面 
	private GameObject n_ChatTips;
	/// <summary>
	/// Last chat message, copied from m_haoyouMessage.m_FriendChatNode in Chat_bubble;
	/// chatTip_EventInitData and Click_RecentContactInfoList read its sender and type later.
	/// </summary>
	private FriendChatNode node;
	/// <summary>
	/// Contact record built from that message; for strangers it is what gets stored in the recent
	/// list.
	/// </summary>
	private FriendNode.CRequestFriend fc;
	/// <summary>
	/// Seconds left in the random-list refresh cooldown, counted down by refreshCD.
	/// </summary>
	int i = 30;
	/// <summary>
	/// True when a random-stranger request may be sent. Callers set it false when they send, and
	/// refreshCD sets it back to true after the countdown.
	/// </summary>
	private bool RefreshState = true;
	private UILabel _addFriendListTimeLab;
	private UILabel _addFriendListRefreshLab;
	private UILabel _contactInterfacePromptLabel;
	private UIInput _addInterfaceAddInterfaceInput;
	private Transform _addInterface;
	private UIInput _contactInterfaceInput;
	private Transform _addFriendList;
	private Transform _friendList;
	private Transform _contactInterfaceSendButton;
	private Transform _contactInterfaceSendButtonBackground;
	private Transform _contactInterfaceRoleInfo;
	private Transform _contactInterfaceRoleInfoInfo;
	private Transform _contactInterfacefriendList;
	private UISprite _addFriendListRefreshBackgroundSprite;
	
	/// <summary>
	/// Rows currently shown in the left column, in display order; CreateLeftList destroys and
	/// empties them before each rebuild.
	/// </summary>
	private List<Transform> m_LeftListTransform = new List<Transform> ();//左边转取当前列表
	/// <summary>
	/// Entries behind the left column. Each row stores its index into this list, so replacing the
	/// list without calling CreateLeftList leaves rows pointing at the wrong entries. RecentContact
	/// makes this the same list object as m_CurRecentContactlistInfo.
	/// </summary>
	private List<FriendNode.CRequestFriend> m_CurLeftlistInfo = new List<FriendNode.CRequestFriend> ();//左边转取当前列表
	/// <summary>
	/// Strangers who have chatted; RecentContact prunes any entry that has since become a friend or
	/// been blacklisted.
	/// </summary>
	private List<FriendNode.CRequestFriend> m_CurRecentContactlistInfo = new List<FriendNode.CRequestFriend> ();//最近添加的v

	/// <summary>
	/// Cards of the random-stranger grid, destroyed on each rebuild.
	/// </summary>
	private List<GameObject> m_RandomFriendList = new List<GameObject> ();
	/// <summary>
	/// Rows of the pending friend-application list, destroyed on each rebuild.
	/// </summary>
	private List<GameObject> m_AddFriendList = new List<GameObject> ();

	/// <summary>
	/// Chat history per user id, stored as NGUI colour markup. Every incoming or sent message is
	/// appended, and nothing in this class removes an entry.
	/// </summary>
	private Dictionary<int, string> m_dicChat = new Dictionary<int, string> ();
	/// <summary>
	/// When the history has more than this many newlines, SetChatCon anchors the chat label at its
	/// bottom.
	/// </summary>
	private int m_nMaxChatCount = 8;
	private int m_curClickLeftCount = -1; //-1表示没有选
	/// <summary>
	/// False while the panel was loaded only to show friend applications; Click_CloseFriend_Event
	/// then destroys the whole panel instead of just hiding the overlay.
	/// </summary>
	private bool addHasView = true;
	private GameObject n_ApplyTips;
	private Transform _buttleEventFriend;
	private Transform _buttleEventBlack;
	private Transform _buttleEventRecent;
	private Transform _hy_stamp_01;
	
	/// <summary>
	/// CreateLeftList shows an unread marker for these ids, and Click_HaoyouLeftInfoList_Event
	/// removes an id when its row is opened.
	/// </summary>
	private List<int> noSeeTalkIdList = new List<int>();//显示过后删除 聊天记录
	
	/// <summary>
	/// InvokeRepeating starts refreshCD at once and repeats it every second for the component's
	/// life; the method itself only counts while RefreshState is false. It calls refreshCD by name,
	/// so that name must stay as it is.
	/// </summary>
	void  Start()
	{
		m_GameSocket = MainScript.m_GameSocket;
		InvokeRepeating ("refreshCD", 0,1.0f);
	}
	
	/// <summary>
	/// Counts down the cooldown shown on the random list. Starting from 30, the first tick shows
	/// 29, and the tick that reaches 1 resets i to 30, hides the label and restores the refresh
	/// button, so one cooldown lasts 29 ticks. Label updates are skipped while the panel is closed,
	/// but the countdown keeps running.
	/// </summary>
	public void refreshCD()
	{
		if (RefreshState == false) 
		{
			i--;
			if(m_HaoYouWindow != null)
			{
				_addFriendListTimeLab.gameObject.SetActive(true);
				_addFriendListTimeLab.text = i.ToString();
			}
			
			if (i == 1) 
			{
				i = 30;
				RefreshState = true;
				if(m_HaoYouWindow != null)
				{
					_addFriendListTimeLab.gameObject.SetActive(false);
					_addFriendListRefreshBackgroundSprite.spriteName = "btn_01";
					_addFriendListRefreshLab.text = "[e0be61]" + "刷新";
				}
				
			}			
		}
	}
	
	/// <summary>
	/// Rebuilds whichever tab MainState names. Server replies and delayed Invoke calls use it so
	/// the visible list matches the changed dictionaries.
	/// </summary>
	public void OpenHaoYouWindows()
	{
		if (MainState == 1) 
		{
			ReturnFriendList ();
		}
		else if (MainState == 2) 
		{
			RecentContact ();
		}
		else 
		{
			BlackListReturn();
		}

	}
	
	
	
	//----------------------------------------------------请求---------------------------------
	public void HaoYouListReuqest()
	{
		// A pending chat bubble takes priority. The flag is cleared here, and chatTip_Event both
		// opens the panel and jumps to the sender.
		if (haveQipao) 
		{
			chatTip_Event ();
			haveQipao = false;
			return;
		}
		
		// The prefab is loaded only while no panel exists; an existing panel is reused and only
		// initViewData runs again.
		if(null == m_HaoYouWindow)
		{			
			m_HaoYouWindow = LoadResources.GetResourceObject("Windows/FriendPanel/FriendPanel",MainScript.GetAnchor.transform);
			MainScript.SetCurOpenUI(m_HaoYouWindow);
			initViewData();
		}
		else 
		{
			initViewData();
		}
	}
	
	//初始化
	private void initViewData()
	{		
		// Caches the child lookups for the current panel. Every method that uses the underscore
		// fields assumes this has run for the current m_HaoYouWindow; a panel loaded on another
		// path does not get them. The panel is also brought forward to z -10.
		m_HaoYouWindow.SetActive (true);
		m_HaoYouWindow.transform.localPosition = new Vector3 (0, 0, -10);
		_addFriendListTimeLab = m_HaoYouWindow.transform.FindChild ("AddFriendList/Time").GetComponent<UILabel> ();
		_addFriendListRefreshLab = m_HaoYouWindow.transform.FindChild ("AddFriendList/Refresh/Label").GetComponent<UILabel> ();
		_addFriendListRefreshBackgroundSprite = m_HaoYouWindow.transform.FindChild ("AddFriendList/Refresh/Background").GetComponent<UISprite> ();
		_contactInterfacePromptLabel = m_HaoYouWindow.transform.FindChild ("ContactInterface/Panel/ContactInterfacePromptLabel").GetComponent<UILabel> ();
		_addInterfaceAddInterfaceInput = m_HaoYouWindow.transform.FindChild ("AddInterface/AddInterfaceInput").GetComponent<UIInput> ();
		_addInterface = m_HaoYouWindow.transform.FindChild ("AddInterface");
		_contactInterfaceInput = m_HaoYouWindow.transform.FindChild ("ContactInterface/ContactInterfaceInput").GetComponent<UIInput> ();
		_addFriendList = m_HaoYouWindow.transform.FindChild ("AddFriendList");
		_friendList = m_HaoYouWindow.transform.FindChild ("FriendList");
		_contactInterfaceSendButton = m_HaoYouWindow.transform.FindChild ("ContactInterface/ContactInterfaceSendButton");
		_contactInterfaceSendButtonBackground = m_HaoYouWindow.transform.FindChild ("ContactInterface/ContactInterfaceSendButton/ContactInterfaceSendButtonBackground");
		_contactInterfaceRoleInfo = m_HaoYouWindow.transform.FindChild ("ContactInterface/ContactInterfaceRoleInfo");
		_contactInterfaceRoleInfoInfo = m_HaoYouWindow.transform.FindChild ("ContactInterface/ContactInterfaceRoleInfo/info");
		_buttleEventFriend = m_HaoYouWindow.transform.FindChild ("ContactInterface/ButtleEvent/Friend");
		_contactInterfacefriendList = m_HaoYouWindow.transform.FindChild ("ContactInterface/ContactInterfacefriendList");
		_buttleEventBlack = m_HaoYouWindow.transform.FindChild ("ContactInterface/ButtleEvent/Black");
		_buttleEventRecent = m_HaoYouWindow.transform.FindChild ("ContactInterface/ButtleEvent/Recent");
		_hy_stamp_01 = m_HaoYouWindow.transform.FindChild ("ContactInterface/hy_stamp_01");
		if (m_GameSocket == null) 
		{
			m_GameSocket = MainScript.m_GameSocket;
		}
		// The friend tab is drawn first from the cached dictionary, then fresh lists are
		// requested; the blacklist request is sent 0.3 s later instead of in the same frame.
		Click_FriendList_Event ();
		questFriendList ();
		Invoke ("BlackListReuqest",0.3f);
		
	}
	
	
	//------------------------------------请求好友列表----------------------------	
	private void  questFriendList()
	{
		// Every request here follows the same sequence: BeginWrite with the length, protocol and
		// subcode, the field writes, EndWrite, then Send. Subcode 1 carries a short that picks the
		// list: 1 for friends here, 2 for the blacklist in BlackListReuqest.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), EProtocol.PRO_FRIEND, 1);//好友列表
		m_GameSocket.m_SendCache.WriteShort(1); 
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	//------------------------------------请求黑名单列表----------------------------	
	public void BlackListReuqest()//黑名单列表
	{

		// The socket is fetched again because this runs through a delayed Invoke; Invoke gets the
		// method name as a string, so renaming the method breaks that call.
		if (m_GameSocket == null) 
		{
			m_GameSocket = MainScript.m_GameSocket;
		}
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 0), EProtocol.PRO_FRIEND, 1);//黑名单列表
		m_GameSocket.m_SendCache.WriteShort(2); 
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	
	//     6.2.1 申请添加好友 单个搜索
	//		        	Name( int User ID  玩家ID),
	//		        	Name( String Friend Name  好 友名字)
	public void ApplyHaoYou_Request(int nUserID,string m_Name)
	{
		// The name's UTF-8 byte count, cast to short, is added to 18 for the packet length and
		// passed unchanged to WriteString.
		short n_ByteLength = (short)(System.Text.Encoding.UTF8.GetByteCount(m_Name));
		m_GameSocket.m_SendCache.BeginWrite(n_ByteLength + 18, EProtocol.PRO_FRIEND, 2);
		m_GameSocket.m_SendCache.WriteInt(nUserID);
		m_GameSocket.m_SendCache.WriteString(m_Name,n_ByteLength); //好友名字
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();         
	}
	//     6.2.2 接受/拒绝 好友申请
	//     Name(      Type (  0 拒绝  ,    1   接受 )
	public void ApplyHaoYou_Request(int nUserID,byte agreeORrefuse)//agreeORrefuse 拒绝 或接受
	{
		// The payload is the user id followed by one byte: 1 to accept and 0 to refuse, as
		// Click_OkAddFriend_Event and Click_ChanelAddFriend_Event pass it.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1) + sizeof(byte), EProtocol.PRO_FRIEND, 3);
		m_GameSocket.m_SendCache.WriteInt(nUserID);
		m_GameSocket.m_SendCache.WriteByte(agreeORrefuse);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	
	//     6.2.4 删除 好友
	//           Name( Int User ID 玩家ID  )
	public void DeleteHaoYou_Request(int nUserID)
	{
		// Subcodes 4, 5 and 6 (delete, blacklist, unblacklist) each carry only the target user id.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1) , EProtocol.PRO_FRIEND, 4);
		m_GameSocket.m_SendCache.WriteInt(nUserID);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	//     6.2.5 拉入黑
	//         Name( Int User ID 玩家ID  )
	public void PullIn_BlackList_Request(int nUserID)
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1) , EProtocol.PRO_FRIEND, 5);
		m_GameSocket.m_SendCache.WriteInt(nUserID);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	
	//     6.2.6 拉出黑名单
	//             Name( Int User ID  玩家ID)   
	public void OutBlackList_Request(int userID)//移除黑名单
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1) , EProtocol.PRO_FRIEND, 6);
		m_GameSocket.m_SendCache.WriteInt(userID);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		
	}
	
	//     6.2.7 全部拉出黑名单
	public void AllOutBlackList_Request()
	{
		// No payload; the subcode alone is the request. The same holds for subcodes 8 and 9 below.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0) , EProtocol.PRO_FRIEND, 7);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		
	}
	
	public void Stranger_Request()
	{
		// Asks for a new random-stranger list. Both callers in this class check RefreshState
		// first, so it goes out at most once per cooldown.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0) , EProtocol.PRO_FRIEND, 8);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	
	public void RefreshHaoYou_Request()//刷新好友列表
	{
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0) , EProtocol.PRO_FRIEND, 9);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		
	}
	
	public void Chat_HaoYou_Request(int nUserId,string chatString)//聊天
	{
		short n_ByteLength = (short)(System.Text.Encoding.UTF8.GetByteCount(chatString));
		// Same layout as the name-search application: the user id, then the UTF-8 text with its
		// byte count.
		m_GameSocket.m_SendCache.BeginWrite(n_ByteLength + 18, EProtocol.PRO_FRIEND, 10);
		m_GameSocket.m_SendCache.WriteInt(nUserId);
		m_GameSocket.m_SendCache.WriteString(chatString,n_ByteLength); //聊天内容
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();  
	}
	
	public void RefreshHaoYou_Request(int[] nUserId)//刷新在线状态   UI加载好友列表用
	{
		// Writes a short count followed by that many ids; an empty array still sends the count 0.
		int n_listCount = nUserId.Length;
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,n_listCount) , EProtocol.PRO_FRIEND, 11);
		m_GameSocket.m_SendCache.WriteShort((short)n_listCount);
		
		for (int i = 0; i < n_listCount; i++)
		{
			m_GameSocket.m_SendCache.WriteInt(nUserId[i]);
		}
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	
	
	// ----------------------------------- 
	//打开随机好友列表
	public void OpenRandomFriendList()
	{
		// Does nothing while the panel is closed. Otherwise it destroys the old cards and lays out
		// one card per entry of the cached random container.
		if (m_HaoYouWindow == null) {
			return;
		}
		for (int i = 0; i < m_RandomFriendList.Count; i++) {
			DestroyImmediate(m_RandomFriendList[i]);
		}
		
		m_RandomFriendList.Clear ();
		
		FriendRandomContainer randomFriendCon = m_GameSocket.m_haoyouMessage.m_FriendRandomContainerNode;
		Transform addFriendList = _addFriendList;
		Transform pane = addFriendList.FindChild("FriendListPanel");
		addFriendList.localPosition = new Vector3 (0, 0, -5);
		Transform applyFriend = addFriendList.FindChild ("ApplyFriend");
		for(int i = 0;i < randomFriendCon.m_sLen ; i++)
		{
			GameObject cg = Instantiate(applyFriend.gameObject) as GameObject;
			cg.transform.parent = pane; 
			// Two columns with a row every 135 units. For example, i = 3 is odd, so x is 460, and
			// 3/2 = 1 in integer division, so y is -135.
			cg.transform.localPosition = new Vector3((i%2 == 0 ? 64 : 460), (float)-135 * (i/2), -10);
			cg.transform.localScale = Vector3.one;
			cg.transform.FindChild("Head").GetComponent<UISprite>().spriteName = GetRoleHeadName(randomFriendCon.m_RandomFriendList[i].m_bPlayJob);
			cg.transform.FindChild("Level").GetComponent<UILabel>().text = randomFriendCon.m_RandomFriendList[i].m_sPlayLevel.ToString();
			cg.transform.FindChild("Name").GetComponent<UILabel>().text = randomFriendCon.m_RandomFriendList[i].m_PlayName;
			// The Add button keeps the entry index so RandomRefreshFriend_Add_Event can find the
			// same player in the container.
			cg.transform.FindChild("Add").GetComponent<UIGameButtonMessage>().index = i;
			m_RandomFriendList.Add(cg);
		}
		// The refresh button is greyed out; refreshCD restores it when the cooldown ends.
		_addFriendListRefreshBackgroundSprite.spriteName = "btn_02";
		_addFriendListRefreshLab.text = "[969696]" + "刷新";
	}
	
	//---------------------------------黑名单相应---------------------------
	public void RemoveBlackReturn()//移除黑名单
	{
		if (m_HaoYouWindow == null) {
			return;
		}
		// Drops the id from the local blacklist dictionary before asking the server for the
		// blacklist again.
		int id = m_GameSocket.m_haoyouMessage.m_RemoveBlackNode.m_nRoleId;
		m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Black.Remove (id);

		BlackListReuqest ();	
	}
	
	//--------------------------------好友相应----------------------------
	
	//     6.3.1 申请添加好友
	public void ApplyAdd_bubble()//收到请求气泡弹出
	{
		// With the panel closed, only the bubble on the main panel is shown and the bubbles are
		// re-sorted; with the panel open, the application list is redrawn at once.
		if (m_HaoYouWindow == null) {
			n_ApplyTips = MainScript.GetAnchor.transform.FindChild ("MainPanel(Clone)/Middle/FriendTip/bubbleTip").gameObject;
			n_ApplyTips.GetComponent<UISprite>().gameObject.SetActive(true);
			((UIGameMainInterfaceHandle)MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>()).SortBubble();
			return;
		}
		if (m_HaoYouWindow != null) {
			ApplyAddFriendReturn ();
		}
	}
	
	/// <summary>
	/// n_ApplyTips is set only by ApplyAdd_bubble, so this handler assumes that bubble was shown
	/// first. It hides the bubble, then opens the application overlay, loading the panel if needed.
	/// </summary>
	public void bubbleTip_Event()
	{
		n_ApplyTips.SetActive(false);
		((UIGameMainInterfaceHandle)MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>()).SortBubble();
		if (null == m_HaoYouWindow) 
		{
			m_HaoYouWindow = LoadResources.GetResourceObject("Windows/FriendPanel/FriendPanel",MainScript.GetAnchor.transform);
			MainScript.SetCurOpenUI(m_HaoYouWindow);
			// Marks the panel as loaded only for applications. initViewData does not run on this
			// path, and ApplyAddFriendReturn finds its children directly instead of through cached
			// fields.
			addHasView = false;
			m_HaoYouWindow.SetActive(true);
			m_HaoYouWindow.transform.localPosition = Vector3.zero;
			ApplyAddFriendReturn();
		}
		else{
			m_HaoYouWindow.SetActive (true);
			m_HaoYouWindow.transform.localPosition = Vector3.zero;
			ApplyAddFriendReturn();
			
		}
	}
	
	public void ApplyAddFriendReturn()
	{
		if (m_HaoYouWindow == null) {
			return;
		}
		// Rebuilds the pending-application list from m_dicFriendNode, destroying the previous rows
		// first.
		for (int i =0; i <m_AddFriendList.Count; i++) {
			Destroy(m_AddFriendList[i]);
		}
		
		m_AddFriendList.Clear ();
		
		Transform friendList = m_HaoYouWindow.transform.FindChild ("FriendList");
		friendList.localPosition = new Vector3 (0, 0, -20);
		Transform applyFriend = friendList.FindChild ("ApplyFriend");
		Transform pane = friendList.FindChild("FriendListPanel");
		Dictionary<int,CApplyAddFriendNode> m_ApplyNode = m_GameSocket.m_haoyouMessage.m_dicFriendNode;
		int idx = 0;
		// Rows are stacked 110 units apart in key enumeration order. Each row's Ok and Chanel
		// buttons keep the dictionary key, not the row number, and the click handlers use that key
		// to look the application up again.
		foreach(int i  in m_ApplyNode.Keys)
		{
			GameObject cg = Instantiate (applyFriend.gameObject) as GameObject;
			cg.transform.parent = pane;
			cg.transform.localPosition = new Vector3(0, (float)(idx * -110),-30); 
			cg.transform.localScale = Vector3.one;
			cg.transform.FindChild("Head").GetComponent<UISprite>().spriteName = GetRoleHeadName(m_ApplyNode[i].m_bJob);
			cg.transform.FindChild("Level").GetComponent<UILabel>().text = m_ApplyNode[i].m_sLevel.ToString()+"[ffffff]"+"级";
			cg.transform.FindChild("Name").GetComponent<UILabel>().text = m_ApplyNode[i].m_Name;			
			cg.transform.FindChild("Chanel").GetComponent<UIGameButtonMessage>().index = i;
			cg.transform.FindChild("Ok").GetComponent<UIGameButtonMessage>().index = i;
			
			m_AddFriendList.Add (cg);	
			idx ++;
		}
		// The contact title stays hidden while this overlay is up; Click_CloseFriend_Event shows
		// it again.
		m_HaoYouWindow.transform.Find ("ContactInterface/ContactInterfaceTitleBottom").gameObject.SetActive (false);
		m_HaoYouWindow.transform.Find ("ContactInterface/ContactInterfaceTitle").gameObject.SetActive (false);
		
	}
	
	//      Name 	   type 1 接受 0 拒绝
	public void ConsentRefuseAddFriend()//同意拒绝好友
	{
		// Turns the accepted friend's data into a friend record and adds it to the friend
		// dictionary only if the id is absent. It removes that id from recent contacts, requests
		// the friend list, and after 0.2 s (waitClick) redraws the current tab.
		if(m_HaoYouWindow == null)
		{
			return;
		}
		COkChanelAddFriendNode friend = m_GameSocket.m_haoyouMessage.m_COkChanelAddFriendNode;
		if(friend != null)
		{
			FriendNode.CRequestFriend tempFirent = new FriendNode.CRequestFriend();
			tempFirent.m_bJob = friend.m_bJob;
			tempFirent.m_bOnLine = friend.m_bOnLine;
			tempFirent.m_bType = friend.m_bType;
			tempFirent.m_Faction = friend.m_Faction;
			tempFirent.m_FriendName = friend.m_FriendName;
			tempFirent.m_nFactionId = friend.m_nFactionId;
			tempFirent.m_nFriendID = friend.m_nFriendID;
			tempFirent.m_sFriendLevel = friend.m_sFriendLevel;
			tempFirent.m_sFriendVipLevel = friend.m_sFriendVipLevel;
			
			if(!m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Friend.ContainsKey(tempFirent.m_nFriendID))
			{
				m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Friend.Add(tempFirent.m_nFriendID,tempFirent);
			}
			
			if (m_CurRecentContactlistInfo != null) {
				for (int i = 0; i < m_CurRecentContactlistInfo.Count; i++) {
					if(m_CurRecentContactlistInfo[i] != null ) {
						if(m_CurRecentContactlistInfo[i].m_nFriendID == tempFirent.m_nFriendID){
							m_CurRecentContactlistInfo.Remove(m_CurRecentContactlistInfo[i]);
						}
					}
				}
			}
			
			questFriendList();
			StartCoroutine(waitClick());
		}
	}
	
	IEnumerator waitClick()
	{
		yield return new WaitForSeconds(0.2f);
		OpenHaoYouWindows();
	}
	
	//只有在当前打开 好友列表才刷新
	public void DeleteFriendReturn()//删除好友返回
	{
		if (m_HaoYouWindow == null) {
			return;
		}
		// Removes the deleted friend locally, then asks the server for the friend list again.
		int id = m_GameSocket.m_haoyouMessage.m_FriendDeleteNode.m_nFriendId;
		m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Friend.Remove (id);
		questFriendList ();
	}
	
	
	public void PullBlackReturn()//拉入黑名单返回
	{
		if (m_HaoYouWindow == null) {
			return;
		}
		
		//左边好友列表 对象
		PullBlacklistNode tempPull = m_GameSocket.m_haoyouMessage.m_PullBlacklistNode; //陌生黑名单列表 里面的参数
		// Copies the reply's fields into a friend record and moves it from the friend dictionary
		// to the blacklist dictionary, then requests both lists again.
		FriendNode.CRequestFriend tempFirent = new FriendNode.CRequestFriend();
		tempFirent.m_bJob = tempPull.nJob;
		tempFirent.m_bOnLine = tempPull.nOnLine;
		tempFirent.m_bType = tempPull.nFlag;
		tempFirent.m_Faction = tempPull.nFaction;
		tempFirent.m_FriendName = tempPull.m_strName;
		tempFirent.m_nFactionId = tempPull.nFactionId;
		tempFirent.m_nFriendID = tempPull.nRoleId;
		tempFirent.m_sFriendLevel = tempPull.nLevel;
		tempFirent.m_sFriendVipLevel = tempPull.nVipLevel;
		m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Black.Add(tempFirent.m_nFriendID,tempFirent);	
		m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Friend.Remove(tempFirent.m_nFriendID);
		
		BlackListReuqest ();
		questFriendList();
	}
	
	public void RefreshFriendReturn()//刷新好友回调
	{
		if (m_HaoYouWindow == null) {
			return;
		}
		// With the panel open, a refresh reply is answered by requesting the full friend list.
		questFriendList ();
	}
	
	//-----------------------------------------聊天----------------
	public void Chat_bubble()
	{
		// The bubble flag is raised first; the branches below clear it once the panel is open and
		// the message has been handled.
		haveQipao = true;
		node = m_GameSocket.m_haoyouMessage.m_FriendChatNode;
		// Closed panel: shows the chat bubble and marks the sender unread so CreateLeftList later
		// shows its marker. The message text itself is not stored on this path.
		if (m_HaoYouWindow == null) 
		{
			n_ChatTips = MainScript.GetAnchor.transform.FindChild ("MainPanel(Clone)/Middle/FriendTip/chatTip").gameObject;
			n_ChatTips.gameObject.SetActive(true);
			((UIGameMainInterfaceHandle)MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>()).SortBubble();
			
			if(this.noSeeTalkIdList.IndexOf( node.m_nFriendId)<0 )
			{
				this.noSeeTalkIdList.Add(node.m_nFriendId);
			}
		}
		// Builds a contact record from the message. Type 0 is handled as a stranger for the recent
		// list, and type 1 as a friend.
		fc = new FriendNode.CRequestFriend ();
		fc.m_nFriendID = node.m_nFriendId;
		fc.m_FriendName = node.m_FriendName;
		fc.m_bJob = node.m_bFriendJob;
		fc.m_bType = node.m_bType;
		fc.m_bOnLine = node.m_bOnLine;
		fc.m_sFriendLevel = node.m_sFriendLevel;
		fc.m_sFriendVipLevel = node.m_sVipLevel;
		fc.m_nFactionId = node.m_FactionId;
		fc.m_Faction = node.m_Faction;
		// A stranger is added to recent contacts unless that id is already there.
		if (fc.m_bType == 0)
		{
			if(m_CurRecentContactlistInfo.Count == 0)
			{
				m_CurRecentContactlistInfo.Add(fc);
			}
			else
			{
				Debug.Log("陌生人数据列表为空，那么加入else循环加入数据判断  ");
				bool b = false;
				for(int i = 0; i < m_CurRecentContactlistInfo.Count; i++)
				{
					if (m_CurRecentContactlistInfo[i].m_nFriendID == fc.m_nFriendID) {
						b = true;
					}
				}
				if(!b)
				{
					m_CurRecentContactlistInfo.Add(fc);
				}
			}
			
			if (m_HaoYouWindow != null)
			{
				haveQipao = false;
				
				// If the sender is already selected on the recent tab, the text is appended in
				// place. Otherwise the text is saved, the recent tab is rebuilt, and
				// Click_RecentContactInfoList selects the sender 0.5 s later.
				if (m_curClickLeftCount >= 0 && 
				    m_CurLeftlistInfo[m_curClickLeftCount].m_nFriendID == node.m_nFriendId && 
				    MainState == 2) 
				{                 
					FriendChatReturn ();
				} 
				else 
				{
					SaveTalk();
					ButtonGroud(2);
					Click_RecentContact_Event();
					RecentContact();						
					Invoke("Click_RecentContactInfoList",0.5f);												
				}
				return;
			}
		}
		
		if (fc.m_bType == 1)
		{
			if(m_HaoYouWindow != null)
			{
				haveQipao = false;
				// Same logic for friends on tab 1. HaoYouListReuqest opens the list here because
				// haveQipao was cleared just above; otherwise it would send control back into
				// chatTip_Event.
				if (m_curClickLeftCount >= 0 &&
				    m_CurLeftlistInfo[m_curClickLeftCount].m_nFriendID == node.m_nFriendId &&
				    MainState == 1) 
				{ 
					FriendChatReturn ();
				}
				else
				{						
					SaveTalk();
					ButtonGroud(1);
					HaoYouListReuqest();						
					Invoke("Click_RecentContactInfoList",0.5f);															
				}										
				return;
			}
		}
		
		
	}
	
	/// <summary>
	/// Appends the current message in the same markup as every chat entry: a yellow name, a
	/// newline, the text, a newline. Each message therefore adds two newlines to the count
	/// SetChatCon uses.
	/// </summary>
	public void SaveTalk()
	{
		FriendChatNode chatNode = m_GameSocket.m_haoyouMessage.m_FriendChatNode;
		string str = "[ffe600]" + chatNode.m_FriendName + ":[-]\n" + chatNode.m_Chat + "\n";
		int id = chatNode.m_nFriendId;
		
		if (!m_dicChat.ContainsKey (id)) 
		{
			m_dicChat.Add (id, str);
		} 
		else 
		{
			m_dicChat [chatNode.m_nFriendId] += str;
		}
	}
	
	public void chatTip_Event()
	{
		if (n_ChatTips != null) {
			n_ChatTips.SetActive(false);
		}
		
		((UIGameMainInterfaceHandle)MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>()).SortBubble();
		// Loads the panel if it is closed; either way chatTip_EventInitData then jumps to the
		// sender of the last message.
		if(null == m_HaoYouWindow)
		{
			m_HaoYouWindow = LoadResources.GetResourceObject("Windows/FriendPanel/FriendPanel",MainScript.GetAnchor.transform);
			MainScript.SetCurOpenUI(m_HaoYouWindow);
			if (m_GameSocket == null) {
				m_GameSocket = MainScript.m_GameSocket;
			}
			// initViewData looks up the cached children of the new window and requests both lists.
			initViewData();
			chatTip_EventInitData();			
		}
		else 
		{
			chatTip_EventInitData();
		}
	}
	
	//气泡 处理
	private void chatTip_EventInitData()
	{
		// Reads node, so Chat_bubble must have run first. haveQipao is cleared before
		// HaoYouListReuqest so that call opens the friend list instead of coming back here.
		m_HaoYouWindow.SetActive (true);
		haveQipao = false;
		// Stranger: switch to the recent tab, select the sender after the delays, and append the
		// latest message.
		if (node.m_bType == 0)
		{
			ButtonGroud(2);
			Click_RecentContact_Event();
			RecentContact();
			Invoke("Click_RecentContactInfoList",0.5f);
			FriendChatReturn ();
		}
		
		// Friend: switch to the friend tab and replay every queued message from m_listNode.
		if (node.m_bType == 1) 
		{
			ButtonGroud(1);
			HaoYouListReuqest ();
			Invoke("Click_RecentContactInfoList",0.5f);												
			MoreFriendChat();
		}
	}
	
	/// <summary>
	/// Runs through Invoke by name, 0.5 s after a tab is rebuilt. It finds node's sender in the
	/// current left list and selects that row another 0.3 s later; if the sender is not listed,
	/// nothing happens.
	/// </summary>
	void Click_RecentContactInfoList()
	{
		for (int i = 0; i < m_CurLeftlistInfo.Count; i++) {
			if(m_CurLeftlistInfo[i].m_nFriendID == node.m_nFriendId)
			{
				StartCoroutine(Click_HaoyouLeftInfoList(i));
				break;
			}
		}
	}
	
	private IEnumerator Click_HaoyouLeftInfoList (int index)
	{
		yield return new WaitForSeconds(0.3f);
		Click_HaoyouLeftInfoList_Event(index);
	}
	
	//积压消息处理
	public void MoreFriendChat()
	{
		// Appends every queued message to its sender's history. The queue is not emptied here;
		// Friend_Close clears it.
		_contactInterfaceRoleInfo.gameObject.SetActive(false);
		string str;
		int id;
		List<FriendChatNode> list = m_GameSocket.m_haoyouMessage.m_listNode;
		Debug.LogWarning("点击气泡后   队列长度  ： "+m_GameSocket.m_haoyouMessage.m_listNode.Count);
		if(m_GameSocket.m_haoyouMessage.m_listNode.Count > 0)
		{
			for(int i = 0; i < m_GameSocket.m_haoyouMessage.m_listNode.Count; i ++)
			{
				str = "[ffe600]" + m_GameSocket.m_haoyouMessage.m_listNode[i].m_FriendName + 
					":[-]\n" + m_GameSocket.m_haoyouMessage.m_listNode[i].m_Chat + "\n";
				id = m_GameSocket.m_haoyouMessage.m_listNode[i].m_nFriendId;
				if(!m_dicChat.ContainsKey(id))
				{
					m_dicChat.Add(id, str);
				}
				else
				{
					m_dicChat[m_GameSocket.m_haoyouMessage.m_listNode[i].m_nFriendId] += str;
				}
				
				// Each append refreshes the label with that message's sender while any row is
				// selected, so with several senders the label ends on the last sender's history.
				if(m_CurLeftlistInfo.Count > m_curClickLeftCount && m_curClickLeftCount >= 0)
				{
					SetChatCon(id);
				}
			}
		}
	}
	
	//好友聊天返回  
	public void FriendChatReturn()
	{
		// Appends the last incoming message to its sender's history and shows that history when a
		// valid row is selected.
		if (m_HaoYouWindow == null) {
			return;
		}
		FriendChatNode tempNode = m_GameSocket.m_haoyouMessage.m_FriendChatNode;
		string str = "[ffe600]" + tempNode.m_FriendName + ":[-]\n" + tempNode.m_Chat + "\n";
		int id = tempNode.m_nFriendId;		
		if (!m_dicChat.ContainsKey (id)) 
		{
			m_dicChat.Add (id, str);
		}
		else 
		{
			m_dicChat [tempNode.m_nFriendId] += str;
		}
		
		if(m_CurLeftlistInfo.Count > m_curClickLeftCount && m_curClickLeftCount >= 0)
		{
			SetChatCon(id);
		}
	}
	
	//陌生人聊天返回
	public void StrangerChatReturn()
	{
		if (m_HaoYouWindow == null) {
			return;
		}
	}
	
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	
	public void CreateLeftList(List<FriendNode.CRequestFriend> list)
	{
		// Destroys the previous rows, then creates one row per entry: online ones (m_bOnLine 1)
		// first, then offline ones (0) in grey. Entries with any other value get no row, and no
		// rows are built while the panel is closed.
		Debug.LogError("  CreateLeftList ()  `------ list.count()  " + list.Count);
		int count = this.m_LeftListTransform.Count;
		for (int i = 0; i < count; i++)
		{
			if(m_LeftListTransform[i] != null && m_LeftListTransform[i].gameObject != null) 
				DestroyImmediate (m_LeftListTransform [i].gameObject);
		}
		m_LeftListTransform.Clear ();
		
		int num = 0;
		
		if (list.Count > 0)
		{
			// The row prefab is loaded from Resources once per rebuild.
			GameObject temp = (GameObject)Resources.Load("Windows/FriendPanel/FriendStrangerfriend") as GameObject;
			if(m_HaoYouWindow != null)
			{
				Transform friendsContainer = _contactInterfacefriendList;
				for(int i = 0; i < list.Count; i++)
				{
					if(list[i].m_bOnLine == 1)
					{
						GameObject cg = Instantiate (temp) as GameObject;
						cg.transform.parent = friendsContainer;
						// num counts the rows placed so far, so the first row sits at y 171, the
						// second at 81 and the third at -9.
						cg.transform.localPosition = new Vector3(0, -90 * num + 171, 0);
						cg.transform.localScale = Vector3.one;
						cg.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btnl_02";
						cg.transform.FindChild("Checkmark").GetComponent<UISprite>().spriteName = "btnl_01";
						// Online rows share the container as their radio root, so only one of them
						// stays checked.
						cg.GetComponent<UICheckbox>().radioButtonRoot = cg.transform.parent;
						cg.GetComponent<BoxCollider>().enabled = true;
						cg.transform.FindChild("name").GetComponent<UILabel>().text = list[i].m_FriendName.ToString();
						cg.transform.FindChild("vocation").GetComponent<UILabel>().text =
							ConversionState.GetRoleJob(list[i].m_bJob);
						
						// Shows the unread marker for senders whose messages arrived while the
						// panel was closed.
						if(this.noSeeTalkIdList.IndexOf(list[i].m_nFriendID) >-1)
						{
							cg.transform.FindChild("msg").gameObject.SetActive(true);
						}
						// The name suffix and button index use the entry's index in list, not its
						// position on screen. A click therefore maps back to the right entry of
						// m_CurLeftlistInfo even though online rows are moved to the top.
						cg.name = "FriendStrangerfriend(Clone)" + i;
						cg.GetComponent<UIGameButtonMessage>().index = i;
						m_LeftListTransform.Add(cg.transform);
						
						num++;
					}
					
				}
				
				for(int i = 0; i < list.Count; i++)
				{
					if(list[i].m_bOnLine == 0)
					{
						GameObject cg = Instantiate (temp) as GameObject;
						cg.transform.parent = friendsContainer;
						cg.transform.localPosition = new Vector3(0, -90 * num + 171, 0);
						cg.transform.localScale = Vector3.one;
						cg.transform.FindChild("name").GetComponent<UILabel>().text = list[i].m_FriendName.ToString();
						cg.transform.FindChild("vocation").GetComponent<UILabel>().text =
							ConversionState.GetRoleJob(list[i].m_bJob);
						// Offline rows use grey sprites, and their name and job labels are
						// rewritten with grey colour markup.
						cg.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btnl_03";
						cg.transform.FindChild("Checkmark").GetComponent<UISprite>().spriteName = "btnl_03";
						cg.transform.FindChild("name").GetComponent<UILabel>().text = "[969696]" + list[i].m_FriendName.ToString();
						cg.transform.FindChild("vocation").GetComponent<UILabel>().text = "[969696]" +
							ConversionState.GetRoleJob(list[i].m_bJob);
						cg.GetComponent<UIGameButtonMessage>().index = i;
						cg.name = "FriendStrangerfriend(Clone)" + i;
						m_LeftListTransform.Add(cg.transform);
						num ++;
					}
				}
				// Scrolls the container back to its start after the rows change.
				friendsContainer.GetComponent<UIDraggablePanel>().ResetPosition();
			}
		}
	}
	
	
	/// <summary>
	/// Maps jobs 1 to 4 to head sprite names; any other job returns string.Empty.
	/// </summary>
	private string GetRoleHeadName(int job)
	{
		string str = string.Empty;
		switch (job)
		{
		case 1:
			str = "firearms_lb";
			break;
		case 2:
			str = "mage_lb";
			break;
		case 3:
			str = "warrior_lb";
			break;
		case 4:
			str = "ninja_lb";
			break;
		}
		return str;
	}
	//更新文本框内容
	private void SetChatCon(int id)
	{
		// History with more than 8 newlines, that is more than four messages, is anchored
		// bottom-left at y -138 so the newest lines stay in view; shorter history is anchored
		// top-left at y 77. For example, five messages give 10 newlines and take the bottom
		// layout.
		if (m_dicChat.ContainsKey (id)) 
		{
			if(GetStringConLine(m_dicChat[id]) > m_nMaxChatCount)
			{
				_contactInterfacePromptLabel.pivot = UIWidget.Pivot.BottomLeft;//左 下   
				_contactInterfacePromptLabel.transform.localPosition = new Vector3(-247, -138, 0);
			}
			else
			{
				_contactInterfacePromptLabel.pivot = UIWidget.Pivot.TopLeft;//左上
				_contactInterfacePromptLabel.transform.localPosition = new Vector3(-247, 77, 0);
			}
			
			_contactInterfacePromptLabel.text = m_dicChat[id];
		}
		else
		{
			// No history for this id: the label is emptied and its pivot reset to top-left,
			// without moving it.
			_contactInterfacePromptLabel.pivot = UIWidget.Pivot.TopLeft;//左上
			_contactInterfacePromptLabel.text = string.Empty;
		}
	}
	
	//文本文本框的行数
	private int GetStringConLine(string text)
	{
		// Counts newline characters, not wrapped display lines; empty text gives 0.
		int line = 0;
		for (int i = 0; i < text.Length; i++) 
		{
			if(text[i].ToString() == "\n")
			{
				line++;
			}
		}
		return line;
	}
	
	//窗口状态恢复初始化
	public void ChatWindowrestore()
	{
		// Resets the chat label to y 70 and empties it; its pivot is left as it was.
		_contactInterfacePromptLabel.transform.localPosition = new Vector3(-247, 70, 0);
		_contactInterfacePromptLabel.text = string.Empty;
	}
	
	//------左边相应时间--------
	//----------------------------------------------------------
	public void Click_FriendList_Event()
	{
		ReturnFriendList ();
	}
	
	private void ReturnFriendList()
	{
		if(m_HaoYouWindow != null)
		{
			// Opening the friend tab clears the row selection, re-enables Send and empties the
			// chat label before the list is rebuilt.
			MainState = 1;
			m_curClickLeftCount = -1;
			_contactInterfaceSendButton.GetComponent<BoxCollider>().enabled = true;
			_contactInterfaceSendButtonBackground.GetComponent<UISprite>().spriteName = "btn_03";
			ChatWindowrestore();
			
			ClickFriendList();
		}
	}
	
	//好友列表
	public void ClickFriendList()
	{
		if (m_HaoYouWindow != null) {
			_contactInterfaceRoleInfo.gameObject.SetActive(false);
		}
		List<FriendNode.CRequestFriend> list = new List<FriendNode.CRequestFriend>();
		// Copies the friend dictionary's values, so list order follows dictionary enumeration
		// before CreateLeftList splits online and offline.
		foreach(FriendNode.CRequestFriend vo in m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Friend.Values)
		{
			list.Add(vo);
		}
		
		//		此时的意 义此值已经不代表左边label  而是当前操作的对象
		m_CurLeftlistInfo = list;
		CreateLeftList(m_CurLeftlistInfo);
		
		ButtleEvent_SetActive ();
		
		// The role card and friend action buttons are shown only when there is at least one
		// friend.
		if(m_CurLeftlistInfo.Count > 0)
		{
			_contactInterfaceRoleInfoInfo.gameObject.SetActive(true);
			m_HaoYouWindow.transform.FindChild("ContactInterface/ContactInterfaceRoleInfo/Event/Friend").gameObject.SetActive(true);
		}
		else 
		{
			_contactInterfaceRoleInfoInfo.gameObject.SetActive(false);
			_contactInterfacePromptLabel.text = string.Empty;
		}
		_buttleEventFriend.gameObject.SetActive (true);
		_buttleEventBlack.gameObject.SetActive (false);
		_buttleEventRecent.gameObject.SetActive (false);
		// The cap text shows the count over a fixed 50; nothing in this class enforces that limit.
		m_HaoYouWindow.transform.FindChild ("ContactInterface/ButtleEvent/Friend/Des").GetComponent<UILabel> ().text = "[-]"+ "好友上限: [ffe600]" + m_CurLeftlistInfo.Count + "/" + 50;
		_hy_stamp_01.gameObject.SetActive (false);
	}
	
	//那 左边的        index
	private void Click_HaoyouLeftInfoList_Event(int index)
	{
		if(m_CurLeftlistInfo.Count < index) 
		{
			return;
		}
		// Opens one left row: it hides the row's unread marker, checks its checkbox by matching
		// the row-name suffix, fills the role card, records the selection, and shows the chat
		// history unless the entry is blacklisted.
		FriendNode.CRequestFriend tempNode = m_CurLeftlistInfo[index];
		
		GameObject friendList = _contactInterfacefriendList.gameObject;
		
		friendList.transform.Find ("FriendStrangerfriend(Clone)" + index + "/msg").gameObject.SetActive (false);
		
		if (noSeeTalkIdList.IndexOf (tempNode.m_nFriendID) > -1) {
			noSeeTalkIdList.Remove (tempNode.m_nFriendID);
		}
		if (m_LeftListTransform != null) {
			Transform temp = m_LeftListTransform.Find(item => item.name.Replace("FriendStrangerfriend(Clone)", string.Empty) == index + string.Empty);
			if(temp != null){
				temp.GetComponent<UICheckbox>().isChecked = true;
			}
		}
		
		Transform _roleInfo = _contactInterfaceRoleInfoInfo;
		_contactInterfaceRoleInfo.gameObject.SetActive (true);
		
		// Offline entries hide the level fields; values other than 0 and 1 leave them as they
		// were.
		if (tempNode.m_bOnLine == 0) {
			_roleInfo.FindChild ("Level").GetComponent<UILabel> ().gameObject.SetActive (false);
			_roleInfo.FindChild ("LevelValue").GetComponent<UILabel> ().gameObject.SetActive (false);
		} else if(tempNode.m_bOnLine == 1) {
			_roleInfo.FindChild ("LevelValue").GetComponent<UILabel> ().text = tempNode.m_sFriendLevel.ToString ();
			_roleInfo.FindChild ("Level").GetComponent<UILabel> ().gameObject.SetActive (true);
			_roleInfo.FindChild ("LevelValue").GetComponent<UILabel> ().gameObject.SetActive (true);
		}
		_roleInfo.FindChild ("head").GetComponent<UISprite> ().spriteName = GetRoleHeadName (tempNode.m_bJob);
		_roleInfo.FindChild ("name").GetComponent<UILabel> ().text = tempNode.m_FriendName;
		_roleInfo.FindChild ("vip").GetComponent<UILabel> ().text = string.Format("VIP: {0}", tempNode.m_sFriendVipLevel.ToString());
		m_curClickLeftCount = index;
		// A blacklisted entry shows no history, and the label keeps whatever it held before.
		if (!m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Black.ContainsKey (m_CurLeftlistInfo[index].m_nFriendID)) {
			SetChatCon (m_CurLeftlistInfo [index].m_nFriendID);
		}
	}
	
	private void Click_BlackList_Event()
	{
		// Send is disabled on this tab. The list is drawn now and again 0.2 s later by
		// OpenHaoYouWindows, which picks the blacklist because MainState is 3.
		MainState = 3;
		m_curClickLeftCount = -1;
		_contactInterfaceSendButton.GetComponent<BoxCollider>().enabled = false;
		_contactInterfaceSendButtonBackground.GetComponent<UISprite>().spriteName = "btn_02";
		Invoke ("OpenHaoYouWindows",0.2f);
		BlackListReturn ();
	}
	
	//黑名单
	public void BlackListReturn()
	{
		// Also sets MainState to 3 and checks the blacklist tab through ButtonGroud.
		_contactInterfaceRoleInfo.gameObject.SetActive(false);
		ButtonGroud(3);
		m_curClickLeftCount = -1;
		List<FriendNode.CRequestFriend> list = new List<FriendNode.CRequestFriend>();
		foreach(FriendNode.CRequestFriend vo in m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Black.Values)
		{
			list.Add(vo);
		}
		
		m_CurLeftlistInfo = list;
		CreateLeftList(m_CurLeftlistInfo);
		
		ButtleEvent_SetActive ();
		
		if(m_CurLeftlistInfo.Count > 0)
		{
			m_HaoYouWindow.transform.FindChild("ContactInterface/ContactInterfaceRoleInfo/Event/Black").gameObject.SetActive(true);
			_contactInterfaceRoleInfoInfo.gameObject.SetActive(true);
		}
		else 
		{
			_contactInterfaceRoleInfoInfo.gameObject.SetActive(false);
		}
		_buttleEventFriend.gameObject.SetActive (false);
		_buttleEventRecent.gameObject.SetActive (false);
		_buttleEventBlack.gameObject.SetActive (true);
		
		_hy_stamp_01.gameObject.SetActive (true);
		// The cap text shows the count over a fixed 20, for display only.
		m_HaoYouWindow.transform.FindChild ("ContactInterface/ButtleEvent/Black/Des").GetComponent<UILabel> ().text = "黑名单上限: [ffe600]" + m_CurLeftlistInfo.Count +"/" + 20 ;
		GameObject contactInterface = m_HaoYouWindow.transform.FindChild ("ContactInterface/Panel").gameObject;
		contactInterface.transform.FindChild ("ContactInterfacePromptLabel").GetComponent<UILabel> ().text = string.Empty;
	}
	
	private void Click_RecentContact_Event()
	{
		// Opening the recent tab clears the selection, redraws the list and re-enables Send; the
		// sprite is changed only when both the background and its sprite exist.
		MainState = 2;
		m_curClickLeftCount = -1;
		
		ChatWindowrestore();
		RecentContact();
		
		_contactInterfaceSendButton.GetComponent<BoxCollider> ().enabled = true;
		if (_contactInterfaceSendButtonBackground != null)
		{
			UISprite sendButtonSprite = _contactInterfaceSendButtonBackground.GetComponent<UISprite>();
			if (sendButtonSprite != null)
			{
				sendButtonSprite.spriteName = "btn_03";
			}
		}
		_contactInterfaceRoleInfo.gameObject.SetActive(false);
	}
	public void RecentContact()
	{
		ChatWindowrestore();
		m_curClickLeftCount = -1;
		// Drops anyone who is now a friend or blacklisted, then uses the recent list object itself
		// as the left list, so later additions to recent contacts also reach m_CurLeftlistInfo.
		m_CurRecentContactlistInfo.RemoveAll(vo =>
			m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Black.ContainsKey(vo.m_nFriendID) ||
			m_GameSocket.m_haoyouMessage.m_frienndNode.m_CRequestFriend_Friend.ContainsKey(vo.m_nFriendID));
		m_CurLeftlistInfo = m_CurRecentContactlistInfo;
		
		CreateLeftList(m_CurLeftlistInfo);
		ButtleEvent_SetActive ();
		
		if(m_CurRecentContactlistInfo.Count > 0)
		{
			m_HaoYouWindow.transform.FindChild("ContactInterface/ContactInterfaceRoleInfo/Event/Recent").gameObject.SetActive(true);
			_contactInterfaceRoleInfoInfo.gameObject.SetActive(true);
		}
		else 
		{
			_contactInterfaceRoleInfoInfo.gameObject.SetActive(false);
			_contactInterfacePromptLabel.text = string.Empty;
		}
		_buttleEventFriend.gameObject.SetActive (false);
		_buttleEventBlack.gameObject.SetActive (false);
		_buttleEventRecent.gameObject.SetActive (true);
		_hy_stamp_01.gameObject.SetActive (false);
	}
	
	private void ButtleEvent_SetActive()
	{
		// Hides every action group under Event; each tab method then shows only its own group
		// again when its list is not empty.
		Transform butteventFriend = m_HaoYouWindow.transform.FindChild ("ContactInterface/ContactInterfaceRoleInfo/Event");
		for(int i = 0; i < butteventFriend.childCount; i ++)
		{
			butteventFriend.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	private void RemoveBlack_Event()
	{
		// Acts on the selected row only; with no selection (-1), nothing is sent.
		if(m_curClickLeftCount >= 0)
		{
			FriendNode.CRequestFriend tempNode = m_CurLeftlistInfo[m_curClickLeftCount];
			OutBlackList_Request(tempNode.m_nFriendID);
		}
	}
	
	private void IntoBlack_Event()
	{
		// Asks for confirmation first; the dialog receives the name PushBlack_Request as a string.
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否要将好友拉黑！","PushBlack_Request",false);
	}
	
	public void PushBlack_Request ()
	{			
		// After the request is sent, the current tab is redrawn 0.3 s later.
		if(m_curClickLeftCount >= 0)
		{
			FriendNode.CRequestFriend tempNode = m_CurLeftlistInfo[m_curClickLeftCount];
			PullIn_BlackList_Request(tempNode.m_nFriendID);
			
			//从新加载好友列表
			Invoke ("OpenHaoYouWindows",0.3f);
			
		}
		
	}
	
	private void DeleteBlack_Event()
	{
		// Asks for confirmation first, passing Delete_Request by name.
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("是否要将好友删除！","Delete_Request",false);
	}
	
	public void Delete_Request()
	{
		if(m_curClickLeftCount >= 0)
		{
			FriendNode.CRequestFriend tempNode = m_CurLeftlistInfo[m_curClickLeftCount];
			DeleteHaoYou_Request(tempNode.m_nFriendID);
		}
	}
	private void AddFriend_Event()
	{
		// Applies to the selected left entry, sending its id and name.
		FriendNode.CRequestFriend tempNode = m_CurLeftlistInfo[m_curClickLeftCount];
		ApplyHaoYou_Request(tempNode.m_nFriendID, tempNode.m_FriendName);
	}
	
	private void RandomFriend_Event()//随机好友列表
	{    
		// Shows the cached random list first, then requests a new one only if no cooldown is
		// running; that request starts refreshCD's countdown.
		FriendRandomContainer tempNode = m_GameSocket.m_haoyouMessage.m_FriendRandomContainerNode;
		//得到好友
		if ( tempNode != null) {
			OpenRandomFriendList();
		}
		
		if (RefreshState == true) {
			RefreshState = false;
			Stranger_Request ();
		}
	}
	
	private void Friend_Add_Event()//后期如果重新定位冻结Head 
	{
		// Clears the name box and moves the add form into view at z -3; Friend_Add_Close_Event
		// hides it again by moving it to y 1000.
		if (_addInterfaceAddInterfaceInput != null)
		{
			_addInterfaceAddInterfaceInput.text = string.Empty;
		}
		_addInterface.localPosition = new Vector3(0, 0, -3);
	}
	
	private void Friend_Add_Close_Event()//后期如果重新定位冻结Head 
	{
		_addInterface.localPosition = new Vector3(0, 1000, 0);
	}
	
	
	private void Click_CloseFriend_Event()
	{
		// Hides both overlays by moving them to y 1000 instead of deactivating them.
		m_HaoYouWindow.transform.FindChild ("AddFriendList").localPosition = new Vector3 (0, 1000, -100);
		m_HaoYouWindow.transform.FindChild ("FriendList").localPosition = new Vector3 (0, 1000, -100);
		// A panel that was loaded only for applications is destroyed entirely.
		if (!addHasView) {
			addHasView = true;
			Friend_Close();
		}
		m_HaoYouWindow.transform.Find ("ContactInterface/ContactInterfaceTitleBottom").gameObject.SetActive (true);
		m_HaoYouWindow.transform.Find ("ContactInterface/ContactInterfaceTitle").gameObject.SetActive (true);
	}
	
	//点击加为好友
	private void Click_RandomAddFriend_Event(int index)
	{
		// index points into the cached random container and sends that player's id and name.
		FriendRandomContainer tempNode = m_GameSocket.m_haoyouMessage.m_FriendRandomContainerNode;
		ApplyHaoYou_Request (tempNode.m_RandomFriendList [index].m_nPlayID, tempNode.m_RandomFriendList [index].m_PlayName);
	}
	
	//刷新好友
	private void Click_RefresRandomFriend_Event()
	{
		// The button is greyed out even while a cooldown runs; only the request itself is gated.
		_addFriendListRefreshBackgroundSprite.spriteName = "btn_02";
		_addFriendListRefreshLab.text = "[969696]" + "刷新";
		
		if (RefreshState == true) {
			RefreshState = false;
			Stranger_Request ();
		}
	}
	
	private void Click_OkAddFriend_Event(int index)
	{
		// index is the application's dictionary key; a key that has already been handled is
		// ignored, so a repeated click sends nothing.
		if (!m_GameSocket.m_haoyouMessage.m_dicFriendNode.ContainsKey (index)) {
			return;
		}
		int id = m_GameSocket.m_haoyouMessage.m_dicFriendNode [index].m_nUserId;
		// Sends acceptance, removes the application locally, redraws the list, and closes the
		// overlay if none remain.
		ApplyHaoYou_Request (id, (byte)1);
		
		m_GameSocket.m_haoyouMessage.m_dicFriendNode.Remove (index);
		ApplyAddFriendReturn ();		
		AfterAddFriendHandle();
	}
	
	private void Click_ChanelAddFriend_Event(int index)
	{
		// Same as accepting, but sends 0 to refuse.
		if (!m_GameSocket.m_haoyouMessage.m_dicFriendNode.ContainsKey (index)) {
			return;
		}
		int id = m_GameSocket.m_haoyouMessage.m_dicFriendNode [index].m_nUserId;
		ApplyHaoYou_Request (id, (byte)0);		
			m_GameSocket.m_haoyouMessage.m_dicFriendNode.Remove (index);
		ApplyAddFriendReturn ();
		AfterAddFriendHandle();
	}
	
	private void AfterAddFriendHandle()
	{
		// Closes the overlay 0.3 s after the last pending application is handled.
		if(m_GameSocket.m_haoyouMessage.m_dicFriendNode.Count == 0)
		{
			Invoke ("Click_CloseFriend_Event",0.3f);
		}
	}
	
	private void FriendList_Add_Event()	// 添加ok 
	{
		// Empty input shows a floating tip and sends nothing; otherwise the form closes and an
		// application is sent by name with user id 0.
		string name = _addInterfaceAddInterfaceInput.text;
		if (name == string.Empty) 
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("添加好友名字不能为空", new Vector3(0, 0, -0.1f));
			return;
		}

		Friend_Add_Close_Event ();
		
		ApplyHaoYou_Request (0, name);
	}
	
	
	private void Friend_Close()//关闭好友添加
	{
		// Clears the queued chat messages and resets list_type on the shared message object. It
		// then forgets the row transforms, destroys the panel and nulls the field, so the next
		// open loads the prefab again.
		m_GameSocket.m_haoyouMessage.m_listNode.Clear ();
		
		m_GameSocket.m_haoyouMessage.m_frienndNode.list_type = 0;
		m_LeftListTransform.Clear ();
		LoadResources.DestoryObject (m_HaoYouWindow);
		m_HaoYouWindow = null;
	}
	
	private void RandomRefreshFriend_Add_Event(GameObject addObject)//添加单个好友
	{
		
		// Null objects, and objects without a button message, are ignored.
		if(addObject != null)
		{
			if(addObject.GetComponent<UIGameButtonMessage>() != null)
			{
				// The index comes from the Add button set in OpenRandomFriendList.
				int index = addObject.GetComponent<UIGameButtonMessage>().index;
				FriendRandomContainer tempNode = m_GameSocket.m_haoyouMessage.m_FriendRandomContainerNode;
				int id = tempNode.m_RandomFriendList[index].m_nPlayID;
				string name = tempNode.m_RandomFriendList[index].m_PlayName;
				ApplyHaoYou_Request(id,name);
				// The button is disabled and relabelled so the same card cannot send a second
				// application.
				addObject.GetComponent<BoxCollider>().enabled = false;
				addObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_02";
				addObject.transform.FindChild("Label").GetComponent<UILabel>().text = "已添加";
			}
		}
		
	}
	
	private void FriendStranger_Send_Event()
	{
		// Sends only when there is text and a valid selected row. The player's own message is
		// appended locally under their role name and shown at once.
		string chatStr = _contactInterfaceInput.text;
		if(chatStr == string.Empty)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("发送的内容不能为空！", new Vector3(0, 0, -0.1f));
			
			return;
		}
		
		if(m_CurLeftlistInfo.Count > m_curClickLeftCount && m_curClickLeftCount >= 0)
		{
			int id = m_CurLeftlistInfo[m_curClickLeftCount].m_nFriendID;
			Chat_HaoYou_Request(id, chatStr);
			
			_contactInterfaceInput.text = string.Empty;
			chatStr = "[ffe600]" + m_GameSocket.m_roleMessage.m_roleInfoNode.sRoleName + ":[-]\n" + chatStr + "\n";			
			
			if(!m_dicChat.ContainsKey(id))
			{
				m_dicChat.Add(id,chatStr);
			}
			else 
			{
				m_dicChat[id] += chatStr;
			}
			
			SetChatCon(id);
		}
		else
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("没有发送成功", new Vector3(0, 0, -0.1f));
		}
	}
	
	//清空好友聊天记录
	public void FriendStranger_Clear_Event()
	{
		// Empties recent contacts and redraws that tab; the history in m_dicChat is kept.
		m_CurRecentContactlistInfo.Clear (); //最近列表
		
		Click_RecentContact_Event ();
	}

	
	public void ButtonGroud(int index)
	{
		// Sets MainState and checks the matching tab checkbox while unchecking the other two. It
		// needs the panel to be loaded, and an index outside 1 to 3 changes nothing.
		GameObject friendChatBackGround = m_HaoYouWindow.transform.FindChild("FriendChatBackGround").gameObject;
		GameObject checkButton = friendChatBackGround.transform.FindChild("CheckButton").gameObject;
		//首先添加好友这里
		if(index == 1)
		{
			MainState = 1;
			checkButton.transform.FindChild("FriChatBaGrdFriendCheck").GetComponent<UICheckbox>().isChecked = true;
			checkButton.transform.FindChild("FriChatBaGrdContactCheck").GetComponent<UICheckbox>().isChecked = false;
			checkButton.transform.FindChild("FriChatBaGrdBlackCheck").GetComponent<UICheckbox>().isChecked = false;
		}
		
		if(index == 2)
		{
			MainState = 2;
			checkButton.transform.FindChild("FriChatBaGrdFriendCheck").GetComponent<UICheckbox>().isChecked = false;
			checkButton.transform.FindChild("FriChatBaGrdContactCheck").GetComponent<UICheckbox>().isChecked = true;
			checkButton.transform.FindChild("FriChatBaGrdBlackCheck").GetComponent<UICheckbox>().isChecked = false;
		}
		
		if(index == 3)
		{
			MainState = 3;
			checkButton.transform.FindChild("FriChatBaGrdFriendCheck").GetComponent<UICheckbox>().isChecked = false;
			checkButton.transform.FindChild("FriChatBaGrdContactCheck").GetComponent<UICheckbox>().isChecked = false;
			checkButton.transform.FindChild("FriChatBaGrdBlackCheck").GetComponent<UICheckbox>().isChecked = true;
		}
	}
	
	public void ReceiveData(ReceiveState state)
	{
		// Entry point for parsed friend replies: each ReceiveState maps to one handler, which
		// reads its data from m_GameSocket.m_haoyouMessage.
		switch (state)
		{
		case ReceiveState.NewFriend: //新好友
			ApplyAdd_bubble();
			break;
			
		case ReceiveState.ChatTip: //好友聊天气泡
			Debug.Log ("case ReceiveState.ChatTip  :   ");
			Chat_bubble ();
			break;
			
		case ReceiveState.Apply_Haoyou: //申请好友返回
			ApplyAddFriendReturn();
			break;
			
		case ReceiveState.HaoYouInit: //好友初始化
			OpenHaoYouWindows();
			break;
			
		case ReceiveState.Agree_refuse: //新好友申请（同意 拒绝）发 
			ConsentRefuseAddFriend();
			break;
			
		case ReceiveState.Random_HaoYou: //随机好友
			OpenRandomFriendList();
			break;
			
		case ReceiveState.Delete_HaoYou: //删除好友
			DeleteFriendReturn();
			break;

		case ReceiveState.PullIn_BlackList: //拉入黑名单
			PullBlackReturn();
			break;
			
		case ReceiveState.Out_BlackList: //从黑名单拉出好友
			RemoveBlackReturn();
			break;
			
		case ReceiveState.Refurbish_HaoYou: //刷新好友
			RefreshFriendReturn();
			break;
			
		case ReceiveState.StrangerChat: //陌生人聊天
			StrangerChatReturn();
			break;
		}
	}
}
