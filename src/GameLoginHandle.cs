/*
 * Drives the pre-game flow from account entry to entering the game world. The login panel sends
 * credentials over the login socket, and the returned server list is grouped into areas and drawn
 * as clickable area and server rows. Picking a server connects the game socket. A server with no
 * role then leads to the role-creation scene, while one with a role, or a successful creation,
 * sends the enter-game request and shows a polled progress bar until IntoGameInfo removes the
 * panel. Server replies arrive through ReceiveData, which routes each ReceiveState to one handler,
 * and static fields carry account, server and role ids between these steps.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Text.RegularExpressions;




/// <summary>
/// 一.玩家需要初始化的资源.
/// 1.登录界面所有资源
/// 2.场景资源，初始化第一个场景
/// 3.默认角色的所有资源
/// </summary>
public class GameLoginHandle : MonoBehaviour {
	
  //pubilc 链接服务器的Socket                  
  public CGameServers m_CGameServers;
	/// <summary>
	/// Created in InitDate and also published as MainScript.m_LoginSocket; closed by CloseSocket on
	/// quit and after entering the game.
	/// </summary>
	public LoginSocket m_LoginSocket;
	/// <summary>
	/// Taken from MainScript.m_GameSocket in SetIntoGameServer; ReturnChooseServer returns early
	/// while it is still null.
	/// </summary>
	public GameSocket m_GameSocket;
	/// <summary>
	/// Sent as a string in checkVersion and as three bytes in SendIntoGameServer, so it must keep
	/// three dot-separated parts, each parsing as a byte (0–255).
	/// </summary>
	public static string versionNum = "1.4.0";
	/// <summary>
	/// Static so the account, server and role ids survive between the login, server-choice and
	/// enter-game steps; IntoGame overwrites the account id only when the chosen server entry
	/// carries a non-zero one.
	/// </summary>
	public static long m_lPlatformAccountID = 0;
	public static int m_serverID = 0;
	public static int m_nRoleId = 0;
	public static string m_PlatformAccount = string.Empty;
	public static int m_PlatformID = 1;
	/// <summary>
	/// Holds the argument of the last ReturnGameLogin call; while it equals 1, IntoGame skips
	/// opening a new game-server connection, and SetIntoGameServer resets it to -1.
	/// </summary>
	public static int m_nClickReturnLogin = -1;
	/// <summary>
	/// Progress from 0 to 1 shown by SetSpriteRote: 0.1 when the enter-game request goes out, 0.9
	/// in IntoGameInfo, and back to 0 once the bar completes.
	/// </summary>
	public static float rate = 0;


	
	
  /// <summary>
  /// Key into m_dicAreaKey of the area whose servers are listed; set by CreateServer and read by
  /// IntoGame and SetIntoGameServer.
  /// </summary>
  private int m_nChooseArea = 0;
	/// <summary>
	/// Always the chosen role index plus one (see Create_Choose); it selects the job in
	/// ClickIntoGame and the name column in ClickRandomName.
	/// </summary>
	private int m_nJob = 1;
	/// <summary>
	/// Index of the server row already entered in the current area, -1 for none; IntoGame ignores
	/// another click on that index until a failure reply, ReturnGameLogin or setM_nChooseSever
	/// resets it.
	/// </summary>
	private int m_nChooseSever = -1;
	private float m_ChooseRoleTime;
	private float m_ChooseRoleDeathTime = 1f;
	/// <summary>
	/// Area name to the servers listed under it, rebuilt from scratch on every server-list reply.
	/// </summary>
	Dictionary<string,List<CGameServers.CGameServerList>> m_DicArea;
	/// <summary>
	/// Distinct area names in first-seen order; position i matches area button index i.
	/// </summary>
	private List<string> m_AreaList ;
	/// <summary>
	/// Button index to area name, the bridge from a clicked area button to the m_DicArea key.
	/// </summary>
	Dictionary<int,string> m_dicAreaKey;
	
  void Awake()
  {
   
  }

	/// <summary>
	/// InitDate runs first because it caches the panel transforms that ShowUI and every later
	/// handler use.
	/// </summary>
	void Start () 
	{
		InitDate();
		// Its UIServerBack clip length decides how long PlayAni waits before IntoGame.
		serverBack = transform.FindChild("LoginPanel/ChooseServer").GetComponent<Animation>();
	}


	public void InitDate()
	{

			// These must be cached before ShowUI(1), since ShowUI hides all four sub-panels
			// through these references.
			_spriteLoginBg =  transform.FindChild("LoginPanel/BG").GetComponent<UITexture>();
			_spriteLoginBg02 = transform.FindChild("LoginPanel/BG02").GetComponent<UISprite>();
			_spriteLoginBlackBg = transform.FindChild("LoginPanel/Sprite").GetComponent<UISprite>();



			_transformChooseServer = transform.FindChild("LoginPanel/ChooseServer");
			_transformCreateRole = transform.FindChild("LoginPanel/CreateRole");
			_transformLoading =  transform.FindChild("LoginPanel/Loading");
			_transformLogin = transform.FindChild("LoginPanel/Login_Register");
			_isLogin = false;
			ShowUI (1);

		
		  // A fresh login socket per call; the handlers are hooked right away so a failed connect
		  // sets the flag Update watches and a successful one sends the version check.
		  m_LoginSocket = new LoginSocket ();

      //注册连接失败
      m_LoginSocket.OnConnectFailedEvent += OnConnectFailedHandle;

      //注册连接成功
      m_LoginSocket.OnConnectSucceedEvent += OnConnectSucceedHandle;


      //数据处理
      m_LoginSocket.m_LoginMessage.m_LoginSocket = m_LoginSocket;

			//设置SOCKET值
			MainScript.m_LoginSocket = this.m_LoginSocket;

			//读取账号密码		

			transform.FindChild("LoginPanel/Login_Register/Acc_Input").GetComponent<UIInput>().text =
				StoringInformation.GetString ("saveAcc");
			// The password input is refilled only if a previous login saved it with the remember
			// toggle on.
			transform.FindChild("LoginPanel/Login_Register/Pass_Input").GetComponent<UIInput>().text = 
				StoringInformation.GetString ("savePass");
			// SceneRoot is created from the Windows/SceneRoot resource only when none exists, so
			// re-entering this panel does not make a second one.
			if(GameObject.Find("SceneRoot")==null)
			{
				GameObject rootObj = LoadResources.GetResourceObject("Windows/SceneRoot",null);
				rootObj.name = "SceneRoot";
			}
	}

	//登录
	IEnumerator SendLongin()
	{
        // Reads the inputs, remembers the account (and the password only when the toggle sprite
        // reads "turn_on"), then validates and sends the login request. Empty account, empty
        // password or a password failing the numeric pattern shows a prompt and cancels the
        // pending resend. A sent login starts WaitForServerList, which runs this again after 5
        // seconds unless LoginConnect stops it first.
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_click", false, 1f);
		m_PlatformAccount =  transform.FindChild("LoginPanel/Login_Register/Acc_Input").GetComponent<UIInput>().text;
		VerificationCode =  transform.FindChild("LoginPanel/Login_Register/Pass_Input").GetComponent<UIInput>().text;

		//记录用户名
		StoringInformation.SetString("saveAcc",m_PlatformAccount);
		//记住密码
		if(transform.FindChild("LoginPanel/Login_Register/ClickRememberPass").GetComponent<UISprite>().spriteName=="turn_on")
		{
			StoringInformation.SetString("savePass",transform.FindChild("LoginPanel/Login_Register/Pass_Input").GetComponent<UIInput>().text);
		}

		// The prompt and update components are added if missing because the checks below and later
		// handlers call them on the anchor.
		if(MainScript.GetAnchor.GetComponent<UIGamePromptHandle>()==null)
		{
			MainScript.GetAnchor.AddComponent<UIGamePromptHandle>();
		}

        if (MainScript.GetAnchor.GetComponent<UpdateAncHandle>() == null)
        {
            MainScript.GetAnchor.AddComponent<UpdateAncHandle>();
        }


        // Clears the current user fields held on Main before a new login.
        Main.m_currentUserId = 0;
        Main.m_currentUserName = string.Empty;
        Main.m_paramNoti = string.Empty;

        Debug.Log("用户名:" + m_PlatformAccount);


        // Byte counts are UTF-8 and cast to short, the form WriteString takes for the length.
        short len1 = (short)Encoding.UTF8.GetByteCount(m_PlatformAccount);

        short len2 = (short)Encoding.UTF8.GetByteCount(VerificationCode);
				
				string accStr = transform.FindChild("LoginPanel/Login_Register/Acc_Input").GetComponent<UIInput>().text;
				string passStr = transform.FindChild("LoginPanel/Login_Register/Pass_Input").GetComponent<UIInput>().text;
				// Matches digits with at most one dot followed by more digits, e.g. "123456" or
				// "12.5".
				Regex regNum = new Regex(@"^\d+(\.)?\d*$");
				if(string.IsNullOrEmpty(accStr)){
						MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("平台账户不能为空",null, null);
						StopCoroutine("WaitForServerList");
						yield break;
					
				}
				
				if(string.IsNullOrEmpty(passStr)){
						MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("平台密码不能为空",null, null);
						StopCoroutine("WaitForServerList");
						yield break;
					
				}
				
				// Only this branch sends: the account with its byte length, the platform id and
				// the password text through long.Parse.
				if(regNum.IsMatch(passStr)){
						m_LoginSocket.m_SendCache.BeginWrite(len1 + 2 + 12+ 12, 10, 20);
						m_LoginSocket.m_SendCache.WriteString(m_PlatformAccount, len1);
						m_LoginSocket.m_SendCache.WriteInt(m_PlatformID);
						m_LoginSocket.m_SendCache.WriteLong(long.Parse(passStr));
						m_LoginSocket.m_SendCache.EndWrite();
						m_LoginSocket.Send();
						// Started by name so that StopCoroutine("WaitForServerList") in the
						// failure branches and in LoginConnect can cancel it.
						StartCoroutine("WaitForServerList");
					
				}else{
						MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("平台账户不能包含字符串",null, null);
						StopCoroutine("WaitForServerList");
						yield break;
					
				}

				// While the login socket is not connected, the whole routine reruns after 0.2 s,
				// which also rebuilds and sends the request.
				if(!m_LoginSocket.m_Socket.Connected)
				{
					yield return new WaitForSeconds(0.2f);
					StartCoroutine(SendLongin());
					
				}
		
	}





	/// <summary>
	/// Handles the server-list reply by grouping servers by area into m_AreaList, m_DicArea and
	/// m_dicAreaKey. On the first reply after a login it also builds the area buttons and lists the
	/// first area. The dictionaries are rebuilt each time, so a later reply replaces the grouping
	/// without redrawing the buttons.
	/// </summary>
	public void LoginConnect()
	{
		// The list has arrived, so the 5-second resend timer from SendLongin is cancelled.
		StopCoroutine ("WaitForServerList");
		m_DicArea = new Dictionary<string, List<CGameServers.CGameServerList>>();
		m_dicAreaKey = new Dictionary<int, string> ();
		m_CGameServers = m_LoginSocket.m_LoginMessage.m_CGameServers;
		m_AreaList = new List<string>();

		// Only the first m_sServerLenght entries of the server array are read.
		int k = m_CGameServers.m_sServerLenght;

		for(int i=0;i<k;i++)
		{
			// Keeps first-seen order, e.g. areas A, B, A, C give [A, B, C] at indices 0, 1, 2.
			if(!m_AreaList.Contains(m_CGameServers.m_CGameServerList[i].m_sGameServerArea))
			    	m_AreaList.Add(m_CGameServers.m_CGameServerList[i].m_sGameServerArea);

		}

		for(int i = 0 ; i<m_AreaList.Count; i ++)
		{
			List<CGameServers.CGameServerList> list = new List<CGameServers.CGameServerList>();

			for(int j = 0 ; j< k ; j ++)
			{
				// String.Contains is a substring test, so a server is added to each area whose
				// name contains its area text.
				if(m_AreaList[i].Contains(m_CGameServers.m_CGameServerList[j].m_sGameServerArea))
				{
				
					list.Add(m_CGameServers.m_CGameServerList[j]);
				}
			}

			// Dictionary.Add throws on duplicate keys; the distinct m_AreaList and the fresh
			// dictionaries keep keys unique.
			m_DicArea.Add(m_AreaList[i],list);
			m_dicAreaKey.Add(i,m_AreaList[i]);
		}

		
		//登录
		if(transform.FindChild("LoginPanel")&&!_isLogin)
		{
			// Stops a repeated server-list reply from cloning the area buttons again;
			// ReturnGameLogin(0) clears it.
			_isLogin = true;
			ShowUI (2);

			//整理服务器大区
			Transform firstArea = _transformChooseServer.FindChild ("AllArea/Area1");
			// The existing Area1 button serves as the first area and as the template for the
			// others.
			firstArea.FindChild("Label").GetComponent<UILabel>().text = m_AreaList[0];
			// Tests the server count, not the area count; a single server means a single area, so
			// skipping the loop changes nothing there.
			if(k>1)
			{
				for(int i=1; i<m_AreaList.Count; i ++)
				{
					GameObject area =  Instantiate(firstArea.gameObject) as GameObject;
					area.transform.parent = _transformChooseServer.FindChild("AllArea");
					// Buttons sit 125 units apart along x, e.g. the third area (i = 2) at x = 250.
					area.transform.localPosition = new Vector3(125*i,0,0);
					area.transform.localScale = Vector3.one;
					area.transform.FindChild("Label").GetComponent<UILabel>().text = m_AreaList[i];
					// This index is what ClickArea and CreateServer receive as the area key.
					area.GetComponent<UIGameButtonMessage>().index = i;
					
					
				}
			}
			
			// Selects the first area so its servers are listed at once.
			ClickArea (0);
		}



	}
	
	
	/// <summary>
	/// count serves both as the child index under AllArea and as the area key, so those children
	/// must stay in area order.
	/// </summary>
	private void ClickArea(int count)
	{
		Transform arealist = transform.FindChild("LoginPanel/ChooseServer/AllArea");
		for(int i = 0;i<arealist.childCount;i++)
		{
			// Every area background is reset before the chosen one is lit, so only one shows
			// mbtnbg_01.
			arealist.GetChild(i).FindChild("Sprite (mbtnbg_01)").GetComponent<UISprite>().spriteName = "mbtnbg_02";
		}
		arealist.GetChild(count).FindChild("Sprite (mbtnbg_01)").GetComponent<UISprite>().spriteName = "mbtnbg_01";
		//生成大区内的服务器
		CreateServer (count);
	}

	//选择服务器登录游戏世界
	private Animation serverBack;
	/// <summary>
	/// isAngle keeps the SetSpriteRote loop running while true.
	/// </summary>
	float ScrollBarSize = .2f;
	bool isAngle = false;
	/// <summary>
	/// Plays the UIServerBack clip, then PlayAni waits for its length before IntoGame runs with the
	/// clicked row index.
	/// </summary>
	private void ClickServerIntoGame(int count)
	{	
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_click", false, 1f);
        serverBack.Play ("UIServerBack");
		StartCoroutine (PlayAni (count));
	}
	IEnumerator PlayAni(int count)
	{
		yield return new WaitForSeconds (serverBack["UIServerBack"].length);
		IntoGame (count);
	}
	void IntoGame(int count)
	{
		// Both lookups log and return when the current area is missing, leaving the UI unchanged.
		if(!m_dicAreaKey.ContainsKey(m_nChooseArea))
		{
			Debug.LogError("m_dicAreaKey 区 find none key:" + m_nChooseArea);
			return;
		}
		
		string area = m_dicAreaKey[m_nChooseArea];
		if(!m_DicArea.ContainsKey(area))
		{
			Debug.LogError("m_dicAreaKey 区 find none key:" + area);
			return;
		}
		
		if(m_DicArea[area][count].m_sGameServerIp=="0.0.0.0")
		{
			
			Debug.Log ("服务器维护中..");
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("服务器维护中", null, null);
			
			short len =(short) Encoding.UTF8.GetByteCount (m_PlatformAccount);
			long _id = m_lPlatformAccountID;
			// Same layout as the login request but with the account id as the long, and 22 as the
			// third BeginWrite argument.
			m_LoginSocket.m_SendCache.BeginWrite (len + 2 + 4 + 8 + 12, 10, 22);
			m_LoginSocket.m_SendCache.WriteString (m_PlatformAccount, len);
			m_LoginSocket.m_SendCache.WriteInt(m_PlatformID);
			m_LoginSocket.m_SendCache.WriteLong(_id);
			m_LoginSocket.m_SendCache.EndWrite ();
			m_LoginSocket.Send ();
		}
		else
		{
			Debug.LogWarning("count  :"+count+"  m_nChooseSever :  "+m_nChooseSever);
			// A repeat click on the row already being entered is ignored.
			if(m_nChooseSever==count)
			{
				Debug.LogError("m_nChooseSever == count==" + count);
				return ;
				
			}
			
			// Moves the list_pt marker to the chosen row: y = 103 - 90*count, e.g. row 2 gives
			// -77, matching the 90-unit row spacing in CreateServer.
			transform.FindChild("LoginPanel/ChooseServer/AllChooseGameServer/list_pt").localPosition =new Vector3(0f,103-(90*count),0f);
			
			
			// A zero id in the entry keeps the account id already known, such as one from
			// SdkLogin.
			if(m_DicArea[area][count].m_lPlatformAccountID!=0)
			{
				m_lPlatformAccountID =	m_DicArea[area][count].m_lPlatformAccountID;
				
			}
			m_serverID = m_DicArea[area][count].m_nGameServerNumber;
			m_nRoleId =  m_DicArea[area][count].m_nRoleID;
		
			if(m_nClickReturnLogin !=1)
            {
				MainScript.GetInstance.IntoGameServer (m_DicArea[area][count].m_sGameServerIp,
                                                   m_DicArea[area][count].m_nGameServerPort);
            }
			
			// Recorded before SetIntoGameServer so further clicks on this row are ignored.
			m_nChooseSever = count;
			SetIntoGameServer (count);
		}
		
	}
	/// <summary>
	/// Takes MainScript.m_GameSocket and runs Main_AddComponent, then branches on the entry's role
	/// id. Zero opens the role-creation scene; any other value starts the enter-game request and
	/// loading bar with the server panel hidden.
	/// </summary>
	private void SetIntoGameServer(int count)
	{
		m_nClickReturnLogin = -1;
		m_GameSocket = MainScript.m_GameSocket;
		
		MainScript.GetInstance.Main_AddComponent();
		
		//没有角色
		string area = m_dicAreaKey[m_nChooseArea];
		if(m_DicArea[area][count].m_nRoleID ==0)
		{
			StartCoroutine(IntoGameServer_Event());
		}


		else
		{
			// Started by name so StopSomeCoroutine can stop its retry loop.
			StartCoroutine("SendIntoGameServer");
			
			
			_transformChooseServer.gameObject.SetActive(false);
			SetAngle(true);
			
			
		}
		
	}
	
	//连接服务器成功
	IEnumerator IntoGameServer_Event ()
	{

        // Hides the backgrounds and server panel, waits for the SelectRole1 scene to load, then
        // shows role creation with a random job 0–3 preselected, since the int form of
        // Random.Range excludes its upper bound.
        _spriteLoginBg.enabled = false;
        _spriteLoginBlackBg.enabled = false;
		_transformChooseServer.gameObject.SetActive(false);

        yield return StartCoroutine(LoadSelectRole());
        ShowUI(3);
		Create_Choose(UnityEngine.Random.Range(0,4));
		_transformLoading.gameObject.SetActive(false);
		_spriteLoginBg02.enabled = false;
		yield return null;
	}
	
	
    


	/// <summary>
	/// Rebuilds the rows for area sArea by cloning the ChooseGameServer template once per server
	/// into AllChooseGameServer. SetChooseServer fills each row, which carries its position as its
	/// button index.
	/// </summary>
	private void CreateServer(int sArea)
	{

        Debug.Log("生成服务器列表");
        if (!m_dicAreaKey.ContainsKey(sArea))
        {
            Debug.LogError("sArea key is none" +sArea);
            return;
        }
        
		string area = m_dicAreaKey [sArea];
		if(!m_DicArea.ContainsKey (area))
		{
			Debug.LogError("m_DicArea find none key :"+area);
			return;
		}
		
		// Only a valid area becomes current, so IntoGame later reads the same area these rows came
		// from.
		m_nChooseArea = sArea;

		Transform allChooseServer = transform.FindChild ("LoginPanel/ChooseServer/AllChooseGameServer");
		Transform clickServer = transform.FindChild ("LoginPanel/ChooseServer/ChooseGameServer");
		
		//清除服务器列表
		ClearServerList (allChooseServer);
		
		List<CGameServers.CGameServerList> gameList = m_DicArea [area];
		if(gameList.Count>=1)
		{
			for(int num =0;num<gameList.Count;num++)
			{
				GameObject newServer = Instantiate(clickServer.gameObject) as GameObject;;
				newServer.transform.parent = allChooseServer.transform;
				// Rows stack 90 units apart downward at z -50, e.g. the third server (num = 2) at
				// y = -180.
				newServer.transform.localPosition = new Vector3(0f,(num*(-90f)),-50f);
				newServer.transform.localScale = Vector3.one;
				SetChooseServer(newServer.transform,sArea,num);
				newServer.GetComponent<UIGameButtonMessage>().index = num;
                
			}
			
		}
		
	}
	
	//---------------
	// 删除列表
	//--------------
	private void ClearServerList(Transform choose)
	{
		// Removes every row except the list_pt marker; Destroy is deferred to the end of the
		// frame, so child indices stay stable during this loop.
		int _childCount = choose.childCount;
		for(int i=0;i<_childCount;i++)
		{
			Transform itemTransform = choose.GetChild(i);
			if("list_pt"==itemTransform.name)
				continue;
            Destroy(itemTransform.gameObject);
        }
    }

	/// <summary>
	/// 连接服务器之后,20004发送服务器账号
	/// </summary>
	/// <returns>The into game server.</returns>
	public IEnumerator SendIntoGameServer()
	{
		// Sends the enter-game request once the game socket reports connected, otherwise waits 0.2
		// s and restarts itself by name. Fields go out as account id (long), account string with
		// its UTF-8 length, platform id (int), server id (short), role id (int) and three version
		// bytes.
		if (m_GameSocket.m_Socket != null && m_GameSocket.m_Socket.Connected) {
			rate=.1f;
			Debug.Log("开始游戏服10004验证....");			
			long id = m_lPlatformAccountID;
			string acc =   m_PlatformAccount;
			// The server id is narrowed to 16 bits for the packet.
			short serverId = (short)m_serverID;
			int RoleId = m_nRoleId;

            // "1.4.0" splits into ["1", "4", "0"], written below as bytes 1, 4 and 0.
            string[] versionByte = versionNum.Split('.');

			Debug.Log("id:"+id+" 用户名:"+acc+" 服务ID:"+serverId+" 角色Id:"+RoleId);
			int acclen = Encoding.UTF8.GetByteCount (acc);
			m_GameSocket.m_SendCache.BeginWrite (28 + acclen + 4+3 , 10, 4);
			
           
			
			
			m_GameSocket.m_SendCache.WriteLong (m_lPlatformAccountID);
			
			m_GameSocket.m_SendCache.WriteString (acc, (short)acclen);
			
			m_GameSocket.m_SendCache.WriteInt (m_PlatformID);
			
			m_GameSocket.m_SendCache.WriteShort (serverId);
			
			m_GameSocket.m_SendCache.WriteInt (RoleId);

            m_GameSocket.m_SendCache.WriteByte(byte.Parse(versionByte[0]));
            m_GameSocket.m_SendCache.WriteByte(byte.Parse(versionByte[1]));
            m_GameSocket.m_SendCache.WriteByte(byte.Parse(versionByte[2]));
			m_GameSocket.m_SendCache.EndWrite ();
			m_GameSocket.Send ();
		} else {
			yield return new WaitForSeconds (0.2f);
			StartCoroutine("SendIntoGameServer");
		}

	}

	
	//生成服务器预置
	private void SetChooseServer(Transform obj,int area,int server)
	{
		
		// Fills one server row. Role head, circle and name are hidden for role id 0; otherwise the
		// head sprite is "head" + job + "001", e.g. job 3 gives "head3001". The status sprite
		// comes from the server state.
		if (!m_dicAreaKey.ContainsKey (area)) {
			Debug.LogError("不存在的大区id" + area);
			return;
				}
				
				string key = m_dicAreaKey [area];
				if (!m_DicArea.ContainsKey (key)) {
						Debug.LogError ("m_DicArea find none key :" + key);
						return;
						}
		
		//没有角色时隐藏角色信息
		if(m_DicArea[key][server].m_nRoleID==0)
		{
			
			
			obj.FindChild("HeadIcon").GetComponent<UISprite>().enabled = false;
			obj.FindChild("circle_btn").GetComponent<UISprite>().enabled = false;
			obj.FindChild("RoleName").GetComponent<UILabel>().enabled = false;
			
			
			
		}else
		{
			obj.FindChild("HeadIcon").GetComponent<UISprite>().enabled = true;
			obj.FindChild("HeadIcon").GetComponent<UISprite>().spriteName = "head"
				+m_DicArea[key][server].m_nRoleJob.ToString()+"001";
			obj.FindChild("circle_btn").GetComponent<UISprite>().enabled = true;
			obj.FindChild("RoleName").GetComponent<UILabel>().text	 = m_DicArea[key][server].m_sRoleName;
			obj.FindChild("ServerName").GetComponent<UILabel>().text	 =  m_DicArea[key][server].m_sGameServerName;
		}
		
		
		string serverTipName = string.Empty;
		// States -2, -1, 2 and 3 have their own tip sprites; every other value, including 0 and 1,
		// falls to ServerTips1.
		switch(m_DicArea[key][server].m_nGameServerState)
		{
	
		case -2:
			serverTipName = "ServerTips_2" ;
			break;
		case -1:
			serverTipName = "ServerTips_1";
			break;
		case 2:
			serverTipName = "ServerTips2" ;
			break;
		case 3:
			serverTipName = "ServerTips3" ;
			break;
		default :
			serverTipName = "ServerTips1" ;
			break;
		}
		
		
		// Only row 0 can get "tips_06", and only with a non-zero time and a state other than -1 or
		// -2.
		if(server == 0 && m_DicArea[key][server].m_nUnixTime != 0 &&
		   m_DicArea[key][server].m_nGameServerState != -1 && m_DicArea[key][server].m_nGameServerState != -2)   //最新服务器 且 不是爆满服
		{
			serverTipName = "tips_06";
		}
		
		
		obj.FindChild("ServerTips").GetComponent<UISprite>().spriteName		= serverTipName;
		
		// Set here for both branches; the role branch above also sets it.
		obj.FindChild("ServerName").GetComponent<UILabel>().text 	=  m_DicArea[key][server].m_sGameServerName;
		
		
	}
	
	//创建角色
	GameObject[] _goCreateRole = new GameObject[4];
	//生成人物
	private void Create_Choose(int count)
	{

		// Shows the model for role index count (0–3) and records job count + 1. The four models
		// load once on the first call, each with its own weapon id. Later calls only switch which
		// one is active, light its circle button and swap the job sprite and description.
		Debug.Log ("count:" + count);
		m_nJob = count + 1;
		// Slot 0 stands for all four, since the loop fills them together.
		if (_goCreateRole[0] ==null) 
		{
			for (int i = 0; i < 4; i++) 
			{
				Transform logicTransform  =  GameObject .Find ("Scene/Logic/CharacterPostion").transform;
				GameObject go = LoadResources.GetResourceObjectNoScal ("Character/"+StaticTool.ChangeToModelName (i + 1), logicTransform , Vector3.zero,
				                                                       new Vector3 (0, 224, 0));
				int[] weaponArray = new int[]{110003,120003,130003,140003};
				MainScript.GetAnchor.GetComponent<GameRoleInfoHandle> ().CreatRoleLoadWeapon (i + 1, weaponArray[i], go);
				go.AddComponent<ShowCharacter>();
				go.GetComponent<ShowCharacter>().SetShadowHigh(-0.9f); 
				_goCreateRole[i] = go;
			}
		}
		
		for (int i = 0; i < 4; i++) 
		{

			// Button names are zero-based, e.g. count 2 lights ClickRole_2.
			string spritePath = string.Format("LoginPanel/CreateRole/ClickRole_{0}/Sprite (circle_btn)",i);
			Transform spiriteTransform;

			if(i==count)
			{
				_goCreateRole[i].SetActive(true);
				_goCreateRole[i].GetComponent<ShowCharacter>().StartPlayAnimation();
				spiriteTransform = MainScript.GetAnchor.transform.Find(spritePath);
				spiriteTransform.GetComponent<UISprite>().spriteName = "circle_btnL";
				spiriteTransform.GetComponent<UISprite>().MakePixelPerfect();

			}
			else
			{
				_goCreateRole[i].SetActive(false);
				spiriteTransform = MainScript.GetAnchor.transform.Find(spritePath);
				spiriteTransform.GetComponent<UISprite>().spriteName = "circle_btn";
				spiriteTransform.GetComponent<UISprite>().MakePixelPerfect();
			}

		}
        // Job sprite names are one-based, e.g. count 2 gives "jobSprite03".
        transform.FindChild("LoginPanel/CreateRole/job").GetComponent<UISprite>().spriteName ="jobSprite0" + (count + 1);
        string[] jobDesArray = new string[] { "高命中穿透\n攻击一般\n远程狙杀敌人",
                                                "攻击极高\n血防中等\n主力输出职业",
                                                "血高防高\n攻击较高\n各项能力均衡",
                                                "高暴击闪避\n攻击一般\n擅长攻击弱点" };
        transform.FindChild("LoginPanel/CreateRole/JobDes").GetComponent<UILabel>().text = jobDesArray[count];

		
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50001",false,1f);
			transform.FindChild("LoginPanel/CreateRole/job").GetComponent<UISprite>().MakePixelPerfect();
	}
	
	//创建角色
	void ClickIntoGame()
	{
        // Checks the typed role name and sends the create-role request over the game socket.
        // Account id, account string, platform id and server id come first. The job follows twice,
        // as short then int, and last the name with its UTF-8 byte length.
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_intogame",false,1f);
		long _id = m_lPlatformAccountID;
		string acc = 	m_PlatformAccount;
		short serverId = (short)m_serverID;
		short job = (short)m_nJob;
		int jab = (short)m_nJob;
		
		//求取名字的长度
		string roleName = transform.FindChild("LoginPanel/CreateRole/InputName/Input").GetComponent<UIInput>().text;
		short acclen = (short)Encoding.UTF8.GetByteCount (acc);
		short namelen = 0;
		short namelen2 = 0; //新需求 最大长度为6字节
		char[] arrRoleName = roleName.ToCharArray ();
		// namelen is the real UTF-8 byte count sent with the name; namelen2 counts any 3-byte
		// character as 2. E.g. "张三" gives namelen 6 and namelen2 4, while "a" gives namelen2 1 and
		// is rejected below.
		foreach (char item in arrRoleName)
		{
			
			int nameLen = Encoding.UTF8.GetByteCount (item.ToString ());
			
			namelen += (short)nameLen;
			//只有中文 并且长度为3的进行统计
			if(nameLen == 3)
			{
				namelen2 +=2;
			}
			else
			{
				namelen2 +=(short)nameLen;
			}
		}
		
		Debug.Log("name: " + roleName + " m_nJob: " + m_nJob + " namelen2: "+ namelen2);
		
		
		// Only the lower limit is checked here; ReturnCreateRole shows prompts for codes 5 and 9.
		if (namelen2 < 2) 
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("角色名字请在2-6个字内",null, null);
			Debug.Log("不合法范围");
			return;
		}

		// Passes only if the filtered result still contains the whole name.
		if(!ConversionState.GetValidWords(roleName).Contains(roleName))
		{
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("敏感字啊.不要太粗鲁好吧！",null, null);
				return;
		}
		
		
		m_GameSocket.m_SendCache.BeginWrite (acclen + namelen + 32+4, 10, 3);
		
		
		
		m_GameSocket.m_SendCache.WriteLong (_id);
		
		m_GameSocket.m_SendCache.WriteString (acc, acclen);
		
		m_GameSocket.m_SendCache.WriteInt(m_PlatformID);
		
		m_GameSocket.m_SendCache.WriteShort (serverId);
		
		m_GameSocket.m_SendCache.WriteShort (job);
		
		m_GameSocket.m_SendCache.WriteInt (jab);
		
		m_GameSocket.m_SendCache.WriteString (roleName, namelen);
		
		
		m_GameSocket.m_SendCache.EndWrite ();
		m_GameSocket.Send ();
	}
	
	//判断是不是中文
	public bool IsChina(string CString)
	{
		// True only when every character of a non-empty string lies in U+4E00–U+9FFF. An empty
		// string gives false, and any ConvertToUtf32 exception also ends with false.
		bool BoolValue = false;
		int ch = 0;
		int min = System.Convert.ToInt32("4e00", 16);
		int max = System.Convert.ToInt32("9fff", 16);

		for (int i=0; i<CString.Length; i++)
		{
			try
			{
				ch = char.ConvertToUtf32(CString, i);
			}catch(Exception) 
			{
			   BoolValue = false;
			   break;
			}
          
			if (ch >= min && ch <= max)
			{
				BoolValue = true;
			}
			else
			{
				BoolValue = false;
				break;
			}
          
		}


		return BoolValue;
	}
	
	//随机选择名字
	void ClickRandomName()
	{	
		// The surname index runs 1–236 and the given-name index 1 to Count-1, since the int form
		// of Random.Range excludes its upper bound. Jobs 2 and 4 take the m_woman column, the
		// others m_man.
		Debug.Log("ClickRandomName:");
		
		Transform NameInput = transform.FindChild("LoginPanel/CreateRole/InputName/Input");		
		int _surname = UnityEngine.Random.Range(1,237);
		int _name = UnityEngine.Random.Range(1,MainScript.GetDataBase.randomName.Count);
		string surname = MainScript.GetDataBase.randomName[_surname].m_surname;
		string name = string.Empty;
		if(m_nJob == 4 || m_nJob ==2) 
		{
			name = MainScript.GetDataBase.randomName[_name].m_woman;
		}else
		{
			name = MainScript.GetDataBase.randomName[_name].m_man;
		}
		
		NameInput.GetComponent<UIInput> ().text = surname + name;
        MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50031", false, 1f);

	}
	
	
	//接受服务器创建返回的值
	public  void ReturnCreateRole()
	{
		// Result 0 keeps the new role id and goes straight to the enter-game request and loading
		// bar. Codes 1–6 and 9 show a prompt and leave the creation panel open; other codes do
		// nothing.
		CCreateRole cc = m_GameSocket.m_loginMessage.m_CCreateRole;
		
		
		Debug.Log("返回创建角色消息:"+cc.m_sCreateRoleReturn);
		switch (cc.m_sCreateRoleReturn) {
			
		
		case 0:
			
			m_nRoleId = 	cc.m_nRoleId;
			StartCoroutine("SendIntoGameServer");
			SetAngle(true);
			break;
		case 1:
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("异常失败",null, null);
			break;
		case 2:
			
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("未知错误",null, null);
			break;
		case 3:
			
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("角色名称已经被使用",null, null);
			break;
		case 4:
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("非法字符",null, null);
			break;
		case 5:
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("名字过短",null, null);
			break;
		case 6:
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("用户已经创建角色",null, null);
			break;
			
		case 9:
			
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("名字太长",null, null);
			
			break;
		default:
			break;
		}
	}
	//大区服务器返回连接
	public void ReturnChooseServer()
	{

        // Reply to the enter request: 1 asks for role info and 2 does nothing. 0 and 5–10 show a
        // prompt, return to the login UI and reset m_nChooseSever so a server can be picked again.
        // Unlisted codes are ignored.
        if (m_GameSocket == null)
            return;


		CChooseServer cc = m_GameSocket.m_loginMessage.m_CChooseServer;
		Debug.LogWarning ("cc.m_sChooseReturn:" + cc.m_sChooseReturn);
		switch (cc.m_sChooseReturn) 
		{

            case 0:
                //连接服务器失败
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("登陆失败.账号问题", null, null);
                MainScript.GetInstance.ReturnLoginUI();
                m_nChooseSever = -1;
                break;

            case 1:
                MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().SendGetRoleInfo();
			break;
            case 2:
                //管理员模式登陆
                break;
		case 5:
				//服务器繁忙
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("服务器繁忙",null, null);
				MainScript.GetInstance.ReturnLoginUI();
				m_nChooseSever = -1;
				break;
		case 6:
				//登陆太快
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("登陆太快",null, null);
				MainScript.GetInstance.ReturnLoginUI();
				m_nChooseSever = -1;
				break;
		case 7:
				//ip 被封
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow(" ip被封",null, null);
				MainScript.GetInstance.ReturnLoginUI();
				m_nChooseSever = -1;
				break;
		case 8:
			//账号被封
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow("账号被封",null, null);
				MainScript.GetInstance.ReturnLoginUI();
				m_nChooseSever = -1;
				break;
		
        case 9:
            //服务器人数已满
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("服务器人数已满", null, null);
            MainScript.GetInstance.ReturnLoginUI();
            m_nChooseSever = -1;
            break;

        case 10:
            //不支持该客户端版本
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("不支持该客户端版本", null, null);
            MainScript.GetInstance.ReturnLoginUI();
            m_nChooseSever = -1;
            break;
        }
    }


        /// <summary>
        /// Set from the password input in SendLongin and from the key in SdkLogin.
        /// </summary>
        private string VerificationCode = string.Empty;

    /// <summary>
    /// Result 0 flags Main as an old version, keeps the update URL and shows an update prompt with
    /// type 2; other results are ignored.
    /// </summary>
    public void ReturnVersionVerification() {
		//二次登录验证
		CUserVersionVerify cc = m_LoginSocket.m_LoginMessage.m_CUserVersionVerify;
		int returnVerify =  cc.m_nVerifyResults;
		switch(returnVerify)
		{
		case 0:

            Main.m_isOldVersion = 1;
            Main.newVersionURL = cc.m_VersionURL;
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("检测到新版本，前往更新", null, null);
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().curPromptType = 2;

            break;
		default:
				
				break;
		}
	}

    /// <summary>
    /// The first request after the login socket connects is the version check.
    /// </summary>
    public void OnConnectSucceedHandle() {
        checkVersion();
    }

    /// <summary>
    /// Sends platform id and version string only when ConversionState reports iOS; other platforms
    /// send nothing here.
    /// </summary>
    void checkVersion() {
        if (ConversionState.IsIOSPlatform())
        {
            short versionLen = (short)Encoding.UTF8.GetByteCount(versionNum);
            m_LoginSocket.m_SendCache.BeginWrite(versionLen + 2 + 16, 10, 21);
            m_LoginSocket.m_SendCache.WriteInt(m_PlatformID);
            m_LoginSocket.m_SendCache.WriteString(versionNum, versionLen);
            m_LoginSocket.m_SendCache.EndWrite();
            m_LoginSocket.Send();
        }
    }


        //SDK 验证
        public void UserLoginVerify() {

            // Result 1 shows a prompt and nothing more; other results act only while
            // MainScript.m_IsBreakLine is set.
            CUserLoginVerify cc = m_LoginSocket.m_LoginMessage.m_CUserLoginVerify;

            if (cc.m_nVerifyResults == 1) {
                MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("平台验证错误", null, null);
            }
            else if (MainScript.m_IsBreakLine) {
                // Logged in again after the game connection was lost: reconnect to the game server.
                MainScript.GetInstance.GameBreakLine();
            }

        }

        /// <summary>
        /// Cleared by OnConnectFailedHandle; Update shows the failure prompt when it sees false.
        /// </summary>
        bool _isConnect = true;
	/// <summary>
	/// Only sets flags; the prompt itself is raised from Update on a later frame.
	/// </summary>
	void OnConnectFailedHandle ()
	{
		Main.m_isOldVersion = -1;
		_isConnect = false;



	}
	
	/// <summary>
	/// Keeps the failure prompt to a single showing.
	/// </summary>
	bool _isShowTips = false;
	void Update ()
	{

		//连接失败
		if(!_isConnect&&!_isShowTips)
		{
			string connectError = string.Empty;
			// default shares the 10051 branch, so any code other than 10060 or 10061 shows the
			// network-failure text.
			switch(LoginSocket.m_loginErrorId)
			{
			default:
			case 10051:
					connectError = "网络连接失败";
					break;
				case 10060:
					connectError = "网络连接失败";
					break;

				
				case 10061:
					connectError = "服务器没有开";
					break;
				
				
			}


			//无法连接服务器
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle> ().ShowPromptWindow(connectError,"确定",

			                                                                              delegate() {
													 // Confirming the prompt quits the application.
													 UnityEngine.Application.Quit();
		});
			_isShowTips = true;
		}
	}

    /// <summary>
    /// Each ReceiveState maps to one handler and unknown states are ignored. A logoff notice with
    /// flag 1 returns to the login UI; any other flag only closes the game socket.
    /// </summary>
    public void ReceiveData(ReceiveState state)
    {
        Debug.Log("GameLoginHandles收到状态:" + state);
        switch (state)
        {
            case ReceiveState.Login_UserLoginVerify:
                UserLoginVerify();
                break;
            case ReceiveState.Login_GameServers:
                LoginConnect();
                break;
            case ReceiveState.Login_CreateRole:
                ReturnCreateRole();
                break;
            case ReceiveState.Login_ChooseServer:
                ReturnChooseServer();
                break;
            case ReceiveState.Login_HeartbeatPackage:
                MainScript.GetInstance.ReStartAgainLogin();
                break;
            case ReceiveState.Login_LogoffNotification:
                if (m_GameSocket.m_loginMessage.m_CLogoffNotification.m_sLoginNotReturn == 1)
                    ReLoginEvent();
                else
                    m_GameSocket.Close();
                break;
            case ReceiveState.Login_VersionVerification:
                ReturnVersionVerification();
                break;
            case ReceiveState.UpdateAnc:
                MainScript.GetAnchor.GetComponent<UpdateAncHandle>().OpenUpdateAncWindow();
                break;
            case ReceiveState.Login_GameSocketFail:
                StopSomeCoroutine();
                break;
            default:
                break;
        }
    }
	/// <summary>
	/// Closes only the login socket; the game socket is closed in ReturnGameLogin and on the logoff
	/// path.
	/// </summary>
	void CloseSocket()
	{
		if (m_LoginSocket != null) {
						m_LoginSocket.Close ();
				}
	}
	
	void OnApplicationQuit()
	{
		CloseSocket ();
		
	}
	
    /// <summary>
    /// 点击快速注册
    /// </summary>
	void ClickRegister()
	{
	
		// ClickOkRegister and ClickOkCancel both only hide this panel again.
		transform.FindChild("LoginPanel/QuickRegister").gameObject.SetActive(true);
	}
	
    /// <summary>
    /// 确认快速注册
    /// </summary>
	void ClickOkRegister()
	{
		transform.FindChild("LoginPanel/QuickRegister").gameObject.SetActive(false);
	}
	
	
	void ClickOkCancel()
	{
		
			transform.FindChild("LoginPanel/QuickRegister").gameObject.SetActive(false);
	}
	
    /// <summary>
    /// 记住密码点击.
    /// </summary>
	void RecordPassWorld()
	{
		
		// "turn_off" becomes "turn_on" and any other name becomes "turn_off"; SendLongin saves the
		// password only in the "turn_on" state.
		string SpriteName = transform.FindChild("LoginPanel/Login_Register/ClickRememberPass").GetComponent<UISprite>().spriteName;
		transform.FindChild("LoginPanel/Login_Register/ClickRememberPass").GetComponent<UISprite>().spriteName = 
			SpriteName =="turn_off" ? "turn_on" : "turn_off";
		
	}
	
    /// <summary>
    /// 平台登录成功
    /// </summary>
    /// <param name="PlatformAccount">平台账户</param>
    /// <param name="key">平台密钥</param>
    /// <param name="PlatformAccountID">平台账户ID</param>
    public void SdkLogin(string PlatformAccount, string key, int PlatformAccountID)
    {

        // Copies the SDK account and key into the statics and inputs, then runs SendLongin, which
        // reads the inputs again and so needs the key to pass its numeric check.
        m_PlatformAccount = PlatformAccount;
        VerificationCode = key;
        m_lPlatformAccountID = PlatformAccountID;
        transform.FindChild("LoginPanel/Login_Register/Acc_Input").GetComponent<UIInput>().text = PlatformAccount;
        transform.FindChild("LoginPanel/Login_Register/Pass_Input").GetComponent<UIInput>().text = key;

        Debug.Log("m_PlatformAccount:" + m_PlatformAccount);

        StartCoroutine(SendLongin());



    }
	
	
	//返回登录界面
	private void ReturnGameLogin(int count)
	{
		
         
        // Count 1 returns to server choice with the backgrounds restored. Count 0 returns to the
        // login panel and clears _isLogin so the next server list rebuilds the area view. Any
        // other count only closes the game socket and resets the choice.
        if (m_GameSocket != null)//返回登陆界面
        {
            m_GameSocket.Close();
            m_GameSocket.BreakLine();
        }

        m_nChooseSever = -1;



		// Read by IntoGame, which opens no new connection while it is 1.
		m_nClickReturnLogin = count;
		
		if(count==1)
		{
			_spriteLoginBg.enabled = true;
			_spriteLoginBg02.enabled = true;
			_spriteLoginBlackBg.enabled = true;
			//返回选服界面
			ShowUI(2);
			return ;
		}
		
		if(count==0)
		{
			_isLogin = false;
			
			ShowUI(1);
		}
	}
	

	
	/// <summary>
	/// Reactivates the login sub-panel without hiding the others.
	/// </summary>
	public void SetGameLoginHandle()
	{
		
		transform.FindChild("LoginPanel/Login_Register").gameObject.SetActive(true);
	}
	
    //登入游戏成功
	public void IntoGameInfo(){
				//进入游戏数据的处理

        CloseSocket();
        // Sets the bar to 90% and clears isAngle, so the next SetSpriteRote tick shows 100% and
        // ends its loop.
        rate=.9f;
        isAngle = false;
				StartCoroutine(DeleteTranform());
	}
	
	/// <summary>
	/// Waits half a second so the full bar can be seen, then destroys the whole LoginPanel if it
	/// still exists.
	/// </summary>
	IEnumerator DeleteTranform()
	{
			yield return new WaitForSeconds(0.5f);
			Transform tr = transform.FindChild("LoginPanel");
			if(tr)
				LoadResources.DestoryObject(tr.gameObject);
	}
	
	/// <summary>
	/// With true, shows the loading panel in front at z -100, loads post-login data and skill
	/// assets, and starts the progress loop; with false, only hides it. Nothing happens while
	/// _transformLoading is null.
	/// </summary>
	void SetAngle(bool _isAngle)
	{
			isAngle = _isAngle;
			if (_transformLoading != null) 
			{
				if(_isAngle)
				{
					
					ScrollBarSize = .2f;
					ShowUI (4);
					_transformLoading.localPosition = new Vector3(0,0,-100);
					StartCoroutine (WriteDate ());
					StartCoroutine (SetSpriteRote (_transformLoading));
				}else
				{
					_transformLoading.gameObject.SetActive(false);
				}
				
			}
	}
	/// <summary>
	/// Loads data assets, then skill assets, each after a 0.01 s wait.
	/// </summary>
	IEnumerator WriteDate()
	{
				yield return new WaitForSeconds(.01f);
				MainScript.GetDataBase.LoginAfterDeafAsset();
				//初始化技能s
				yield return new WaitForSeconds(.01f);
				MainScript.GetDataBase.SetSkillAsset ();
				
				yield break;
	}
	/// <summary>
	/// Every 0.1 s copies rate into slider and label (0.1 shows "10%") and restarts itself while
	/// isAngle is true. Once it is false, shows 100%, sets the bag tip flag and resets rate to 0
	/// one frame later.
	/// </summary>
	IEnumerator SetSpriteRote(Transform t)
	{
				if (transform == null)
						yield break;
				if (!isAngle) {
						t.FindChild ("Loading").GetComponent<UISlider> ().sliderValue = 1;
						t.FindChild ("Label").GetComponent<UILabel> ().text = " 100 %";
						UIGameBagHandle.m_isShowTipLab = true;
						yield return null;
						rate = 0;
						yield break;

				}
			
				t.FindChild ("Loading").GetComponent<UISlider> ().sliderValue = rate/1f;
				t.FindChild ("Label").GetComponent<UILabel> ().text = (rate * 100).ToString ("0") + "%";
				
				yield return new WaitForSeconds (.1f);
				
				if (t != null)
						StartCoroutine (SetSpriteRote (t));
				
				
				
		
		
		
	}
	
	/// <summary>
	/// Resend timer: with no server list after 5 seconds, SendLongin runs again; LoginConnect and
	/// the failed checks stop it by name.
	/// </summary>
	IEnumerator WaitForServerList()
	{
		Debug.Log("等待服务器列表...");
		yield return new WaitForSeconds(5f);
		StartCoroutine(SendLongin());
	}
	
	//断线  
	/// <summary>
	/// Opens the login break line panel.
	/// </summary>
	/// <returns>The login break line panel.</returns>
	public IEnumerator OpenLoginBreakLinePanel()
	{
		// Looks for an existing clone under the anchor so the break-line panel is created at most
		// once, placed at z -310.
		Transform loginBreakLineTransform = MainScript.GetAnchor.transform.FindChild("LoginBreakLinePanel(Clone)");
		if(loginBreakLineTransform == null)
		{
			GameObject breakPanel = LoadResources.GetResourceObject("Windows/TipPanel/LoginBreakLinePanel",MainScript.GetAnchor.transform);
			if(breakPanel != null)
			{
				breakPanel.transform.localPosition = new Vector3(0,0,-310f);
			}
		}
		yield break;
	}
	
	
	
	/// <summary>
	/// Reached from a logoff notice with flag 1.
	/// </summary>
	private void ReLoginEvent()
	{
		MainScript.GetInstance.ReturnLoginUI();
		
	}
	
	/// <summary>
	/// Removes the break-line panel, starts MainScript's reconnect routine and clears all scenes.
	/// </summary>
	private void ReConnectionEvent()
	{
		Destroy(MainScript.GetAnchor.transform.FindChild("LoginBreakLinePanel(Clone)").gameObject);
		StartCoroutine(MainScript.GetInstance.LoginBreakLine());
		MainScript.GetInstance.ClearAllScene();
	}
	
	
//用户连续点击 服务器列表  而用户还未回应
    public void setM_nChooseSever()
    {
        // Clears the entered-row guard so IntoGame accepts the same row again.
        m_nChooseSever = -1;
    }
	
	
	/// <summary>
	/// On game-socket failure, stops the enter-game retry loop and returns to the login UI.
	/// </summary>
	private void StopSomeCoroutine()
	{
		StopCoroutine("SendIntoGameServer");
		
		MainScript.GetInstance.ReturnLoginUI();
	}

	/// <summary>
	/// Loads SelectRole1 asynchronously and mirrors its progress on the bar each frame, e.g. 0.45
	/// shows "45 %", then holds 100 % for 0.2 s.
	/// </summary>
	IEnumerator LoadSelectRole(){
		AsyncOperation async = Application.LoadLevelAsync("SelectRole1");

		_transformLoading.gameObject.SetActive(true);
		_transformLoading.localPosition = Vector3.zero;

		UISlider bar = _transformLoading.FindChild ("Loading").GetComponent<UISlider> ();
		
		while(!async.isDone){
			bar.sliderValue = async.progress;
			_transformLoading.FindChild("Label").GetComponent<UILabel> ().text = string.Format ("{0} %",(int)(async.progress*100));
			 
			yield return null;
		}

		bar.sliderValue = 1;
		_transformLoading.FindChild("Label").GetComponent<UILabel> ().text = " 100 %";
		yield return new WaitForSeconds (.2f);
		yield return null;
	}
	  

    /// <summary>
    /// The four sub-panels ShowUI switches between, cached in InitDate.
    /// </summary>
    Transform _transformLogin;					//登录界面
    Transform _transformChooseServer;	//选服界面
    Transform _transformCreateRole;		//创建角色界面
    Transform _transformLoading;			//进度界面

    /// <summary>
    /// Hidden when role creation starts and restored by ReturnGameLogin(1).
    /// </summary>
    UITexture _spriteLoginBg;			//登录背景
    UISprite _spriteLoginBg02;			//登陆超边斜背景
    UISprite _spriteLoginBlackBg;		//登陆超边背景

    /// <summary>
    ///界面显示指定界面
    /// </summary>
    private void ShowUI(int id)
    {
        // Hides all four first, so at most one shows: 1 login, 2 server choice, 3 role creation, 4
        // loading; any other id leaves all hidden.
        NotShowAllUI();
        switch (id)
        {
            case 1:
                _transformLogin.gameObject.SetActive(true);
                break;
            case 2:
                _transformChooseServer.gameObject.SetActive(true);
                break;
            case 3:
                _transformCreateRole.gameObject.SetActive(true);
                break;
            case 4:
                _transformLoading.gameObject.SetActive(true);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 界面隐藏所有界面
    /// </summary>
    private void NotShowAllUI()
    {
        _transformLogin.gameObject.SetActive(false);					//登录界面
        _transformChooseServer.gameObject.SetActive(false);		//选服界面
        _transformCreateRole.gameObject.SetActive(false);		//创建角色界面
        _transformLoading.gameObject.SetActive(false);				//进度界面
    }

    /// <summary>
    /// Set once the server-choice view is built; blocks rebuilding it until ReturnGameLogin(0).
    /// </summary>
    private bool _isLogin;			//是否已经登录

}
