/*
 * Drives the game's in-game notifications. Server prompt messages are dequeued in
 * ShowPromptMessage, formatted in SwitchMsgType from a cue-table template, and routed to chat
 * channels, the scrolling announcement bar, the system-tip bubble, floating text or a modal prompt
 * window. Update runs per-frame effects: the blinking gift icon, scrolling the two announcement
 * labels, and closing tip and choose windows while a battle is on. Most windows are hidden by
 * moving them far off-screen rather than deactivating them, and are shown again by moving them
 * back. Tip and choose windows are loaded lazily and destroyed on close, so each show after a
 * close loads a fresh instance.
 */
using UnityEngine;
using System.Collections;

public class UIGamePromptHandle: MonoBehaviour
{
	public delegate void OkCallBack();
	/// <summary>
	/// Action run after the prompt window's OK handling; ShowPromptWindow always sets it,
	/// defaulting to closing the panel.
	/// </summary>
	private OkCallBack _okCallback;

	private const int TEAM_JOIN_ID = 28009;

	public GameSocket m_GameSocket = null;

	/// <summary>
	/// Name of a method on this GameObject to call via SendMessage when the choose window is
	/// confirmed; the literal string "null" means no callback is pending.
	/// </summary>
	private string m_strCallBackFunction = "null";

	public GameObject		m_PromptWindow = null;

	public int				m_nExistPrompt = 0;
	public string			m_strPromptInfo = null;

	public GameObject		m_TipWindow = null;
	public GameObject		m_EquipTipWindow = null;
	public GameObject		m_ChooseTipWindow = null;
	/// <summary>
	/// Static, so the checkbox state outlives any one choose window and is shared by every instance
	/// of this component.
	/// </summary>
	public static bool 		m_ChooseTipWindow_checked = false;

	// 滚动公告
	private ArrayList		m_strAnnouncement = null;
	/// <summary>
	/// Two labels used alternately: index 0 is the one scrolling ahead and index 1 the one
	/// following it; ChangeAnnouncementTip swaps them.
	/// </summary>
	private UILabel[]		m_LabelAnnouncements = new UILabel[2];
	/// <summary>
	/// Estimated widths of the two announcement labels, kept in step with m_LabelAnnouncements,
	/// computed as 20 units per character.
	/// </summary>
	private int[]			m_nLength = null;
	private GameObject		m_objAnnouncements = null;
	private bool			m_bIsAnnouncements = false;

	// 系统提示
	private GameObject		m_objSystemTipIcon = null;
	private ArrayList		m_systemMessages = null;

	// 邮件提示
	private UISprite		m_spriteEmailTip = null;
	private float			m_floatEmailTime = 0.0f;

	// 礼包提示
	private UISprite		m_spritePackTip = null;
	private float			m_floatPackTime = 0.0f;
	private bool			m_bIsPack = false;
	private int				m_nPic = 1;

public	bool					m_isExpFloating = false;

	/// <summary>
	/// ShowPromptWindow resets this to 0, so any other type must be set after calling it, as Start
	/// does for the version prompt.
	/// </summary>
	public byte			curPromptType = 0; //0:一般提示， 1:充值提示, 2:版本更新提示, 3:服务器提示
	private UILabel okLabel;
	private GameObject closeBtn;

	
	private void Start()
	{
		m_GameSocket = MainScript.m_GameSocket;
		
		// Only one prompt panel is created: it is skipped when a "PromptPanel(Clone)" already sits
		// under the anchor.
		if( m_PromptWindow == null && !MainScript.GetAnchor.transform.FindChild( "PromptPanel(Clone)" ) )
		{
			m_PromptWindow = LoadResources.GetResourceObject( "Windows/TipPanel/PromptPanel"  ,MainScript.GetAnchor.transform );
			
			// Parked at x = 10000 so it stays loaded but off-screen until ShowPromptWindow moves
			// it to the centre.
			m_PromptWindow.transform.localPosition = new Vector3( 10000f , 0f , -50f );
		}
		m_nExistPrompt = 0;

		// GameObject.Find only returns active objects, so these lookups depend on the panel
		// created above being active in the scene.
		closeBtn = GameObject.Find("PromptPanel/CloseButton");
		
		GameObject okLabelObj = GameObject.Find("PromptPanel/OkButtonLabel");
		if(okLabelObj != null){
			okLabel = okLabelObj.GetComponent<UILabel>();
		}
		//版本提示
		if (Main.m_isOldVersion == 1) {
			ShowPromptWindow ("检测到新版本，前往更新", null, null);
			curPromptType = 2;
		}
	}

	private void Update()
	{
		if( m_bIsPack )
		{
			m_floatPackTime += Time.deltaTime;
			// Swaps the gift icon sprite every 0.1 s, giving a blink of about five full cycles per
			// second while m_bIsPack is set.
			if( 0.1f < m_floatPackTime )
			{
				m_floatPackTime = 0.0f;
				if( m_nPic == 1 )
				{
					m_nPic = 2;
					m_spritePackTip.spriteName = "act_icn_01";
				}
				else
				{
					m_nPic = 1;
					m_spritePackTip.spriteName = "act_icn_01_pt";
				}
			}
		}

		if( m_bIsAnnouncements )
		{
			// With more than two queued announcements, once the leading label has fully scrolled
			// past x = -280 its text is dropped and the freed label is reused for the third entry,
			// which after RemoveAt sits at index 1.
			if( 2 < m_strAnnouncement.Count )
			{
				if( m_LabelAnnouncements[ 0 ].transform.localPosition.x + m_nLength[ 0 ] < -280f )
				{
					m_strAnnouncement.RemoveAt( 0 );
					ChangeAnnouncementTip( (string)m_strAnnouncement[ 1 ] );
				}
			}
			else if( m_strAnnouncement.Count == 2 )
			{
				if( null != m_LabelAnnouncements[ 0 ] && null !=  m_LabelAnnouncements[ 1 ] )
				{
					if( m_LabelAnnouncements[ 0 ].transform.localPosition.x + m_nLength[ 0 ] < -280f )
					{
						if( m_LabelAnnouncements[ 1 ].transform.localPosition.x + m_nLength[ 1 ] < -280f )
						{
							m_strAnnouncement.RemoveAt( 0 );
						}
					}
				}
			}
			else if( m_strAnnouncement.Count == 1 )
			{
				if( null != m_LabelAnnouncements[ 0 ] && null !=  m_LabelAnnouncements[ 1 ] )
				{
					if( m_LabelAnnouncements[ 0 ].transform.localPosition.x + m_nLength[ 0 ] < -280f )
					{
						if( m_LabelAnnouncements[ 1 ].transform.localPosition.x + m_nLength[ 1 ] < -280f )
						{
							m_strAnnouncement.RemoveAt( 0 );
							m_objAnnouncements.SetActive( false );
							m_bIsAnnouncements = false;
						}
					}
				}
			}

			if( m_LabelAnnouncements[ 0 ] != null && m_LabelAnnouncements[ 1 ] != null )
			{
				// Both labels move left at 45 units per second; a label placed at 280 with width
				// 500 takes (280 + 500 + 280) / 45 ≈ 23.6 s to clear -280.
				m_LabelAnnouncements[ 0 ].transform.localPosition += Vector3.left * Time.deltaTime * 45;
				m_LabelAnnouncements[ 1 ].transform.localPosition += Vector3.left * Time.deltaTime * 45;
			}
		}

		// During a battle, choose and tip windows are closed every frame, and the choose window is
		// closed without running its callback.
		if( BattleHandle.m_bBattleState )
		{
			ChooseTipWindow_No();
			CloseTipWindows();
			CloseEquipTipWindows();
		}
	}

	public void ShowPromptMessage()
	{
		// Returns without dequeuing while the main interface is not ready, so the message stays
		// queued for a later call.
		if( null == MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>() || null == MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow )
			return;
		if( null == m_GameSocket )
			m_GameSocket = MainScript.m_GameSocket;
		
		Debug.Log( "系统提示， 队列中的剩余长度为  ： " + PromptMessage.messageQueue.Count );
		
		if( 0 >= PromptMessage.messageQueue.Count )
			return;
		
		// Only one message is taken per call; a non-positive id is dropped without being handled.
		SystemPromptNode node = PromptMessage.messageQueue.Dequeue();

		int msgId = node.nMsgID;
		
		Debug.Log( "接受系统提示数据id:" + msgId);
		if( 0 < msgId )
			SwitchMsgType( msgId, node );
	}

	///<summary>
	///筛选消息类型
	///</summary>
	public void SwitchMsgType( int sId, SystemPromptNode node )
	{
		string strMsg;
		string strInfo = "";
		int nSysId = 0;
		int nGangId = 0;
		int nNoticeId = 0;
		int nNoteId = 0;
		int nFeedbackId = 0;
		int nMailId = 0;
		int nMsgBox = 0;
		int count = 0;

		Debug.Log( "拼接消息 id  ：" + sId );
		if( !MainScript.GetDataBase.cue.ContainsKey( sId ) )
		{
			Debug.Log( "不存在这个id！" );
			return;
		}

		strMsg = MainScript.GetDataBase.cue[ sId ].m_strMsg;
		// Every uppercase 'C' is stripped from the template before placeholders are filled.
		strMsg = strMsg.Replace( "C", "" );
		Debug.Log( "msg : " + strMsg );

		// A single '%' is replaced by the next sOther value; "%%" becomes the value followed by a
		// literal '%', and the second '%' of the pair is skipped because its predecessor is '%'.
		// Example: "Gain %%" with sOther ["30"] yields "Gain 30%". When sLen is 0, placeholders
		// are dropped instead.
		for( int i = 0; i < strMsg.Length; i++ )
		{
			if( strMsg[ i ] != '%' )
			{
				strInfo += strMsg[ i ];
			}
			else if( i + 1 < strMsg.Length && strMsg[ i + 1 ] == '%' && ( i == 0 || strMsg[ i - 1 ] != '%' ) )
			{
				if( node.sLen == 0 )
					continue;
				strInfo = strInfo + node.sOther[ count ] + "%";
				Debug.Log( "node.sOther[count] : " + node.sOther[ count ] );
				count++;
			}
			else if( i == 0 || strMsg[ i - 1 ] != '%' )
			{
				if( node.sLen == 0 )
					continue;
				strInfo += node.sOther[ count ];
				Debug.Log( "node.sOther[count] : " + node.sOther[ count ] );
				count++;
			}
		}
		Debug.Log( "系统推送最终信息为  ：  " + strInfo );

		nSysId = MainScript.GetDataBase.cue[ sId ].m_nSystem;
		nGangId = MainScript.GetDataBase.cue[ sId ].m_nGang;
		nNoticeId = MainScript.GetDataBase.cue[ sId ].m_nNotice;
		nNoteId = MainScript.GetDataBase.cue[ sId ].m_nNote;
		nFeedbackId = MainScript.GetDataBase.cue[ sId ].m_nFeedback;
		nMailId = MainScript.GetDataBase.cue[ sId ].m_nMail;
		nMsgBox = MainScript.GetDataBase.cue[ sId ].m_nMsgBox;

		// Types 8 and 9 are handled on their own and return, so none of the channel flags below
		// apply to them.
		if(nSysId == 8) {
			MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
			return;
		}

		if(nSysId == 9) {
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("服务器维护中", null, null);
			return;
		}

		//聊天框系统频道
		if( nSysId == 1 )
		{
			Debug.Log( "聊天框系统频道" );
			int nTeamID = 0;
			// For the team-join message the third argument carries the team id, which marks the
			// chat entry as a team invite.
			if(sId == TEAM_JOIN_ID){
				nTeamID = int.Parse(node.sOther[2]);
				AddServiceMsg( strInfo, nTeamID);
			} else {
				AddServiceMsg( strInfo );
			}
		}

		//聊天框工会
		if( nGangId == 1 )
		{
			Debug.Log( "聊天框工会频道" );
			AddSchoolMsg( strInfo );
		}

		//滚动系统公告
		if( nNoticeId == 1 )
		{
			Debug.Log( "滚动系统公告" );
			AddServiceMsg( strInfo );
			ShowAnnouncementTipWindow( strInfo );
		}

		//气泡提示
		if( nNoteId == 1 )
		{
			Debug.Log( "气泡提示" );
			ShowSystemTipWindow( strInfo );
		}

		//飘字提示
		if( nFeedbackId == 1 )
		{
			Debug.Log( "在队列中插入系统提示飘字！" );
			UIGameBagHandle.FloatQueue.Enqueue( strInfo );
		}

		//邮件
		if(nMailId == 1)
			Debug.Log( "邮件" );
								
		//确认框提示
		if( nMsgBox == 1 )
		{
			Debug.Log( "确认框提示" );
			ShowPromptWindow( strInfo );
		}
				
		// The return to login runs after all other routing, so any prompt for this message is
		// shown first.
		if( node.nMsgID == 24009 )
			MainScript.GetInstance.ReturnLoginUI();
	}

	private void AddServiceMsg( string msg , int nTeamID = 0)
	{
		ChatInfoNode node = new ChatInfoNode();
		// Result codes: -1 for an ordinary system line, -2 when longer than 45 characters, and -3
		// for a team-join line of any length.
		node.sResult = (short)(nTeamID == 0 ? -1 : -3);
		node.strMsg = msg;
		
		if( 45 < node.strMsg.Length )
			node.sResult = (short)(nTeamID == 0 ? -2 : -3);

		node.nTeamID = nTeamID;

		// The world chat list is capped at 20 entries by dropping the oldest before adding.
		if( PromptMessage.m_worldChatList.Count >= 20 )
			PromptMessage.m_worldChatList.Dequeue();
		
		PromptMessage.m_worldChatList.Enqueue( node );
		
		MainScript.GetAnchor.GetComponent<UIGameChatHandle>().ChatUIShow();
		MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowChatInfo( 1 );
	}

	/// <summary>
	/// Posts a guild line with result code 4 to both the guild list and the world list, each capped
	/// at 20; the same node object is shared by both queues.
	/// </summary>
	private void AddSchoolMsg( string msg )
	{
		ChatInfoNode node = new ChatInfoNode();
		node.strMsg = msg;
		node.sResult = 4;
		
		if( PromptMessage.m_schoolChatList.Count >= 20 )
			PromptMessage.m_schoolChatList.Dequeue();
		
		PromptMessage.m_schoolChatList.Enqueue( node );
		
		if( PromptMessage.m_worldChatList.Count >= 20 )
			PromptMessage.m_worldChatList.Dequeue();
		
		PromptMessage.m_worldChatList.Enqueue( node );
		
		MainScript.GetAnchor.GetComponent<UIGameChatHandle>().ChatUIShow();
		MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowChatInfo( 2 );
	}

	/// <summary>
	/// Sets curPromptType to 0, shows the panel at the centre with the given text and button label,
	/// defaulting to "确定", and stores the OK callback, which by default hides the panel again.
	/// </summary>
	public void ShowPromptWindow( string strInfo , string buttonName = null, OkCallBack callBack = null)
	{
		curPromptType = 0;
		if( null != m_PromptWindow )
		{
			m_PromptWindow.transform.localPosition = new Vector3( 0f , 0f , -80f );
			GameObject.Find( "PromptPanel/Label" ).GetComponent<UILabel>().text = strInfo;
			if( okLabel != null ){
				if(buttonName == null) {
					okLabel.text = "确定";
				} else {
					okLabel.text = buttonName;
				}
			}
		}
		if(callBack == null){
			_okCallback = delegate {PromptPanel_Close_Event();};
		} else {
			_okCallback = callBack;
		}
	}

	/// <summary>
	/// Coroutine that waits for the main panel's letter icon: while it is missing it waits 0.2 s
	/// and starts a fresh copy of itself, and once found it shows the icon with its alpha tween and
	/// collider enabled.
	/// </summary>
	public IEnumerator ShowEmailTip()
	{
		if(MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon")!=null)
		{
			MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").gameObject.SetActive(true);
			MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").GetComponent<UIWidget>().alpha = 1;
			MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").GetComponent<TweenAlpha>().enabled = true;
			MainScript.GetAnchor.transform.FindChild("MainPanel(Clone)/M_TopLeft/MainPanel_Letter_icon").GetComponent<BoxCollider>().enabled = true;
			this.enabled = true;
			
			yield break;
			
		}else
		{
			Debug.LogWarning("主界面还未加载  。。。  等待");
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(ShowEmailTip());
		}
	}

	/// <summary>
	/// Looks up the letter icon on first use, then resets it to the "letter_1" sprite and hides it.
	/// </summary>
	public void CloseEmailTip()
	{
		if( null == m_spriteEmailTip )
			m_spriteEmailTip = GameObject.Find( "MainPanel_Letter_icon" ).GetComponent<UISprite>();
		m_spriteEmailTip.spriteName = "letter_" + 1;
		m_spriteEmailTip.gameObject.SetActive( false );
	}

	/// <summary>
	/// Starts the blink in Update; enabling the component matters because Update only runs while it
	/// is enabled.
	/// </summary>
	public void ShowPackTip()
	{
		if( null == m_spritePackTip )
			m_spritePackTip = GameObject.Find( "MainPanel_Top_btn_5" ).GetComponent<UISprite>();

		m_bIsPack = true;
		this.enabled = true;
	}

	public void ClosePackTip()
	{
		if( null == m_spritePackTip )
			m_spritePackTip = GameObject.Find( "MainPanel_Top_btn_5" ).GetComponent<UISprite>();

		m_bIsPack = false;
		// Stops the blink and leaves the icon on its "act_icn_01" sprite, whichever frame was
		// showing.
		m_spritePackTip.spriteName = "act_icn_01";
	}

	/// <summary>
	/// Queues a message behind the bubble icon; the list and icon are found on the first call,
	/// which requires the main window to exist by then.
	/// </summary>
	public void ShowSystemTipWindow( string strInfo , int nType = 0 )
	{
		if( null == m_systemMessages )
		{
			m_systemMessages = new ArrayList();
			m_objSystemTipIcon = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform.Find( "Middle/MainPanel_systemTipIcon" ).gameObject;
		}

		m_systemMessages.Add( strInfo );
		m_objSystemTipIcon.SetActive( true );
		MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SortBubble();
	}

	/// <summary>
	/// Shows the oldest queued system message in the prompt window, FIFO, and hides the bubble icon
	/// once the queue is empty.
	/// </summary>
	private void SystemTipWindow_Yes()
	{
		if( 0 < m_systemMessages.Count )
		{
			ShowPromptWindow( (string)m_systemMessages[ 0 ] );
			m_systemMessages.RemoveAt( 0 );

			if( 0 == m_systemMessages.Count )
				m_objSystemTipIcon.SetActive( false );
		}
		else
			Debug.LogError( "Errow : SystemTip" );
		
		MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().SortBubble();
	}

	/// <summary>
	/// Announcements are queued with ten trailing spaces that act as a gap between consecutive
	/// texts and are counted in the width estimate.
	/// </summary>
	public void ShowAnnouncementTipWindow( string strInfo )
	{
		if( null == m_strAnnouncement )
		{
			m_LabelAnnouncements[ 0 ] = GameObject.Find( "MainPanel/Sys_Info" ).GetComponent<UILabel>();
			m_LabelAnnouncements[ 1 ] = GameObject.Find( "MainPanel/Sys_Info02" ).GetComponent<UILabel>();
			m_objAnnouncements = GameObject.Find( "AnnouncementTipPanel" );
			m_nLength = new int[2];

			m_strAnnouncement = new ArrayList();
		}

		strInfo += "          ";
		m_strAnnouncement.Add( strInfo );

		// Only the first two entries are placed on labels right away; later ones wait in the list
		// until Update frees a label.
		if( m_strAnnouncement.Count <= 2 )
		{
			if( 1 == m_strAnnouncement.Count )
			{
				m_objAnnouncements.SetActive( true );
				m_objAnnouncements.transform.localPosition = new Vector3( 0f , 95f , 0f );
				m_bIsAnnouncements = true;
				this.enabled = true;
			}
			
			ChangeAnnouncementTip( (string)m_strAnnouncement[ m_strAnnouncement.Count - 1 ] );
		}
	}

	/// <summary>
	/// Swaps the two labels so the newest text goes on label 1, which starts at the bar's right
	/// edge at 280 or just behind the end of label 0, whichever is further right. Example: a
	/// 15-character text plus its 10 spaces is estimated at 25 × 20 = 500 units.
	/// </summary>
	private void ChangeAnnouncementTip( string strInfo )
	{
		m_nLength[ 0 ] = m_nLength[ 1 ];
		m_nLength[ 1 ] = 0;

		System.Array.Reverse(m_LabelAnnouncements);
		m_LabelAnnouncements[ 1 ].text = strInfo;

		if( m_LabelAnnouncements[ 0 ].transform.localPosition.x + m_nLength[ 0 ] < 280f )
		{
			m_LabelAnnouncements[ 1 ].transform.localPosition = new Vector3( 280f , -8f , -1f );
		}
		else
		{
			m_LabelAnnouncements[ 1 ].transform.localPosition = new Vector3( m_LabelAnnouncements[ 0 ].transform.localPosition.x + m_nLength[ 0 ] , -8f , -1f );
		}
		m_nLength[ 1 ] = strInfo.Length * 20;
	}

	/// <summary>
	/// Loads the tip panel once and reuses it; this overload also sets the icon atlas and places
	/// the panel at z = -10.
	/// </summary>
	public void ShowTipWindow( string strName , UIAtlas atlas , string strIcon , string strDetail , int nType )
	{
		if( null == m_TipWindow )
		{
			m_TipWindow = LoadResources.GetResourceObject( "Windows/TipPanel/TipPanel"  ,MainScript.GetAnchor.transform );
		}

		m_TipWindow.transform.localPosition = new Vector3( 0f , 0f , -10f );
		
		m_TipWindow.transform.Find( "TipPanel_name" ).GetComponent<UILabel>().text = strName;
		UISprite icon = m_TipWindow.transform.Find( "TipPanel_icon" ).GetComponent<UISprite>();
		icon.atlas = atlas;
		icon.spriteName = strIcon;
		
		UILabel showLabel = m_TipWindow.transform.Find("TipPanel_Property").GetComponent<UILabel>();
		showLabel.text = strDetail;
	}

	/// <summary>
	/// Same as the atlas overload but keeps the icon's current atlas and places the panel at z =
	/// -310.
	/// </summary>
	public void ShowTipWindow( string strName , string strIcon , string strDetail )
	{
		if( null == m_TipWindow )
		{
			m_TipWindow = LoadResources.GetResourceObject( "Windows/TipPanel/TipPanel"  ,MainScript.GetAnchor.transform );
		}
		
		m_TipWindow.transform.localPosition = new Vector3( 0f , 0f , -310f );
		
		m_TipWindow.transform.Find( "TipPanel_name" ).GetComponent<UILabel>().text = strName;
		UISprite icon = m_TipWindow.transform.FindChild( "TipPanel_icon" ).GetComponent<UISprite>();
		icon.spriteName = strIcon;
		
		UILabel showLabel = m_TipWindow.transform.FindChild("TipPanel_Property").GetComponent<UILabel>();
		showLabel.text = strDetail;
	}

	public void ShowEquipTipWindow( string strName , string strIcon , string strDetail )
	{
		if( null == m_EquipTipWindow )
		{
			m_EquipTipWindow = LoadResources.GetResourceObject( "Windows/TipPanel/EquipTipPanel"  ,MainScript.GetAnchor.transform );
		}
		
		m_EquipTipWindow.transform.localPosition = new Vector3( 0f , 0f , -50f );
		m_EquipTipWindow.transform.Find( "TipPanel_name" ).GetComponent<UILabel>().text = strName;
		UISprite icon = m_EquipTipWindow.transform.FindChild( "TipPanel_icon" ).GetComponent<UISprite>();
		icon.spriteName = strIcon;
		
		UILabel showLabel = m_EquipTipWindow.transform.FindChild("TipPanel_Property").GetComponent<UILabel>();
		showLabel.text = strDetail;
	}

	/// <summary>
	/// Moves the panel off-screen before destroying it and clears the reference, so the next
	/// ShowTipWindow loads a new one.
	/// </summary>
	public void CloseTipWindows()
	{
		if( null != m_TipWindow )
		{
			m_TipWindow.transform.localPosition = new Vector3( 20000.0f , 0.0f , 0.0f );
			GameObject.Destroy( m_TipWindow );
			m_TipWindow = null;
		}
	}

	public void CloseEquipTipWindows()
	{
		if( m_EquipTipWindow != null )
		{
			m_EquipTipWindow.transform.localPosition = new Vector3( 20000.0f , 0.0f , 0.0f );
			GameObject.Destroy( m_EquipTipWindow );
			m_EquipTipWindow = null;
		}
	}

	/// <summary>
	/// The checkBox choice only picks the prefab when a window is created; if one is already open,
	/// it is reused as is.
	/// </summary>
	public void ShowChooseTipWindow(string strInfo, string strCallBackFunction, bool checkBox)
	{
		if( null == m_ChooseTipWindow )
		{
			string prefabPath = checkBox ? "Windows/TipPanel/ChooseTipPanel2" : "Windows/TipPanel/ChooseTipPanel";
			m_ChooseTipWindow = LoadResources.GetResourceObject (prefabPath, MainScript.GetAnchor.transform);
		}
		
		m_ChooseTipWindow.transform.localPosition = new Vector3( 0f , 0f , -10f );
		m_ChooseTipWindow.transform.Find( "ChooseTipPanel_Label" ).GetComponent<UILabel>().text = strInfo;
		m_strCallBackFunction = strCallBackFunction;
	}
	
	/// <summary>
	/// Sets only the confirm button's text; strNo is not applied to any label here.
	/// </summary>
	public void ShowChooseTipWindow(string strInfo, string strCallBackFunction, string strYes, string strNo)
	{
		if( null == m_ChooseTipWindow )
		{
			m_ChooseTipWindow = LoadResources.GetResourceObject( "Windows/TipPanel/ChooseTipPanel"  ,MainScript.GetAnchor.transform );
		}
		
		m_ChooseTipWindow.transform.localPosition = new Vector3( 0f , 0f , -50f );
		m_ChooseTipWindow.transform.Find( "ChooseTipPanel_Label" ).GetComponent<UILabel>().text = strInfo;
		m_ChooseTipWindow.transform.Find( "ChooseTipPanel_yes_btn" ).GetComponentInChildren<UILabel>().text = strYes;
		m_strCallBackFunction = strCallBackFunction;
	}

	/// <summary>
	/// Hides the window, runs the stored callback by name through SendMessage on this GameObject,
	/// resets the name to "null", then destroys the window.
	/// </summary>
	public void ChooseTipWindow_Yes()
	{
		if( null != m_ChooseTipWindow )
		{
			m_ChooseTipWindow.transform.localPosition = new Vector3( 20000f , 0f , 0f );
		}

		if( "null" != m_strCallBackFunction )
		{
			SendMessage( m_strCallBackFunction );
			m_strCallBackFunction = "null";
		}
		
		GameObject.Destroy( m_ChooseTipWindow );
		m_ChooseTipWindow = null;
	}

	/// <summary>
	/// Flips the shared checkbox state and shows the matching sprite on the clicked object.
	/// </summary>
	public void ChooseTipWindow_CheckBox( GameObject gb )
	{
		m_ChooseTipWindow_checked = !m_ChooseTipWindow_checked;
		
		if (m_ChooseTipWindow_checked) {
			gb.GetComponent<UISprite>().spriteName = "sl_yes";
		} else {
			gb.GetComponent<UISprite>().spriteName = "sl_not";
		}
	}

	/// <summary>
	/// Closes the choose window without calling the stored callback, whose name stays set until the
	/// next show replaces it.
	/// </summary>
	public void ChooseTipWindow_No()
	{
		if( null != m_ChooseTipWindow )
		{
			m_ChooseTipWindow.transform.localPosition = new Vector3( 20000f , 0f , 0f );
			GameObject.Destroy( m_ChooseTipWindow );
			m_ChooseTipWindow = null;
		}
	}

	public void ShowFloatingTipWindow( string strInfo , Vector3 vPos )
	{
		ShowFloatingTipWindow( strInfo , vPos , Color.yellow );
	}

	/// <summary>
	/// Each call spawns a new panel at z = -100 that tweens 100 units upward and is destroyed after
	/// 1.5 s, so several tips can overlap.
	/// </summary>
	public void ShowFloatingTipWindow( string strInfo , Vector3 vPos , Color color )
	{
		GameObject floatingTip = LoadResources.GetResourceObject( "Windows/TipPanel/FloatingTipPanel"  ,MainScript.GetAnchor.transform );
		Transform showLabel = floatingTip.transform.FindChild( "FloatingTip" );
		showLabel.GetComponent<UILabel>().text = strInfo;
		showLabel.GetComponent<UILabel>().color = color;

		vPos.z = -100;
		floatingTip.transform.localPosition = vPos;

		TweenPosition tweenPosition = floatingTip.AddComponent<TweenPosition>();
		tweenPosition.from = floatingTip.transform.localPosition;
		tweenPosition.to = floatingTip.transform.localPosition + new Vector3(0.0f , 100f, 0.0f);
		GameObject.Destroy(floatingTip , 1.5f);
	}

	/// <summary>
	/// Shows the first string of the socket's current prompt node at world position (0, 0, -100)
	/// and moves it up 0.3 units over 1 s with iTween before it is destroyed at 1.5 s.
	/// </summary>
	public void showFloatingTipWindow(){
		if( m_GameSocket == null )
			m_GameSocket = MainScript.m_GameSocket;
		SystemPromptNode node = m_GameSocket.m_promptMessage.m_systemPromptNode;
		string[] sOther = node.sOther;
		string strInfo = sOther[0];

		Vector3 vPos = new Vector3(0,0,-100);
		GameObject floatingTip = LoadResources.GetResourceObject( "Windows/TipPanel/FloatingTipPanel"  ,MainScript.GetAnchor.transform );
		Transform showLabel = floatingTip.transform.FindChild( "FloatingTip" );
		showLabel.GetComponent<UILabel>().text = strInfo;
		
		floatingTip.transform.position = vPos;
		iTween.MoveTo( floatingTip , vPos + new Vector3( 0f , 0.3f , 0f ) , 1f);
		GameObject.Destroy(floatingTip , 1.5f);
	}

	/// <summary>
	/// Type 2 opens the update page, type 3 returns to login, and any other type hides the panel,
	/// with type 1 also opening the pay view. The stored callback runs after every branch.
	/// </summary>
	private void PromptPanel_Ok_Event( int index )
	{
	 	if(curPromptType == 2){   //跳转到更新页面
			if(MainScript.m_PlatformSdk == PlatformSdk.PPSdk){
				Application.OpenURL(Main.newVersionURL);
			}else{
				Application.OpenURL(" http://www.google.com.hk/");
			}
		}else if(curPromptType == 3){
			MainScript.GetInstance.ReturnLoginUI();
		}else{
			m_PromptWindow.transform.localPosition = new Vector3( 10000f , 0f , -50f );
			if(curPromptType == 1){
				MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
			}
		}


		_okCallback();

	}

	public void PromptPanel_Close_Event()
	{
		m_PromptWindow.transform.localPosition = new Vector3( 10000f , 0f , -50f );
	}

	public void LoginBreakLine_ReConnect()
	{
	}

	public void LoginBreakLine_ReLogin()
	{

	}
}
