/*
 * Routes sub-commands of the login main command to parsers, then passes a ReceiveState tag to
 * ReceiveTest.LockMsgMethod. Each handler reads its payload from one socket's receive cache. Subs
 * 1, 2, 21 and 30 use the login socket, subs 3, 4 and 7 use the game socket, and the heartbeat (6)
 * reads nothing. Parsed results stay in the public fields for later readers. The constructor does
 * not set m_LoginSocket or m_GameSocket, so each must be assigned before a message arrives on it.
 */
using UnityEngine;
using System.Net.Sockets;


public class LoginMessage
{

	public LoginMessage ()
	{
		m_userLoginNode = new UserLoginNode ();
		m_createRoleNode = new CreateRoleNode ();
		m_chooseRoleNode = new ChooseRoleNode ();
		m_roleInfoNode = new RoleInfoNode ();
		m_UpdateAncNode = new UpdateAncNode ();

		m_CUserLoginVerify = new CUserLoginVerify ();
		m_CUserVersionVerify = new CUserVersionVerify ();
		m_CGameServers = new CGameServers ();

		m_CCreateRole = new CCreateRole ();
		m_CChooseServer = new CChooseServer ();
		m_CLogoffNotification = new CLogoffNotification ();
	}
	
	public UserLoginNode m_userLoginNode;
	public CreateRoleNode m_createRoleNode;
	public ChooseRoleNode m_chooseRoleNode;
	public RoleInfoNode m_roleInfoNode;
	public GameSocket m_GameSocket;
	public LoginSocket m_LoginSocket;
	
	public CUserLoginVerify m_CUserLoginVerify;
	public CUserVersionVerify m_CUserVersionVerify;
	public CGameServers m_CGameServers;

	public CCreateRole m_CCreateRole;
	public CChooseServer m_CChooseServer;
	public CLogoffNotification m_CLogoffNotification;

	public UpdateAncNode m_UpdateAncNode;
	
	public void OnMessage (int nSub)
	{
		Debug.Log ("LoginMessage:" + nSub);
		// Sub numbers not listed here, such as 5, fall through with no handler and no log beyond
		// the one above.
		switch (nSub) {
		case 1:
			this.Login_UserLoginVerify_Event (nSub);
			break;

		case 2:			
			this.Login_GameServers_Event (nSub);
			break;

		case 3:
			this.Login_CreateRole_Event (nSub);
			break;

		case 4:
			this.Login_ChooseServer_Event (nSub);
			break;

		case 6:
			this.Login_HeartbeatPackage_Event (nSub);
			break;

		case 7:
			this.Login_LogoffNotification_Event (nSub);
			break;

		case 21:
			this.Login_VersionVerification_Event (nSub);
			break;
			
		case 30:		//获取公告
			UpdateAnc_Event();
			break;
		}
	}
	
	private void Login_UserLoginVerify_Event (int nSub)
	{
		// The check only logs; the Read below runs either way.
		if (this.m_LoginSocket == null) {
			Debug.Log ("m_LoginSocket == null");
		}
		// The payload is parsed before the tag is passed on. LoginSocket.Dispose calls ReadEnd for
		// this packet as soon as OnMessage returns.
		this.m_CUserLoginVerify.Read (this.m_LoginSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.Login_UserLoginVerify);
	}

	private void Login_GameServers_Event (int nSub)
	{
		this.m_CGameServers.Read (this.m_LoginSocket.m_RecvCache);
		Debug.Log ("m_CGameServersm_CGameServers");
		ReceiveTest.LockMsgMethod (ReceiveState.Login_GameServers);
	}

	private void Login_CreateRole_Event (int nSub)
	{
		this.m_CCreateRole.Read (this.m_GameSocket.m_RecvCache);
		Debug.Log("CreateRole_Event");
		ReceiveTest.LockMsgMethod (ReceiveState.Login_CreateRole);
	}

	private void Login_ChooseServer_Event(int nSub){
		Debug.Log("收到游戏服10004登录成功信息");
		// GameLoginHandle.rate is set to 0.2f before parsing, whatever result code is read next.
		GameLoginHandle.rate = 0.2f;
		this.m_CChooseServer.Read(this.m_GameSocket.m_RecvCache);
		Debug.Log("Login_ChooseServer_Event:" + this.m_CChooseServer.m_sChooseReturn);
		ReceiveTest.LockMsgMethod (ReceiveState.Login_ChooseServer);
	}

	private void Login_HeartbeatPackage_Event(int nSub){
		// The heartbeat has no parsed payload; only the tag is passed on.
		ReceiveTest.LockMsgMethod (ReceiveState.Login_HeartbeatPackage);
	}

	private void Login_LogoffNotification_Event(int nSub){
		this.m_CLogoffNotification.Read(this.m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.Login_LogoffNotification);
	}

	private void Login_VersionVerification_Event(int nSub)
	{
		if (this.m_LoginSocket == null) {
			Debug.Log ("m_LoginSocket == null");
		}
		this.m_CUserVersionVerify.Read (this.m_LoginSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.Login_VersionVerification);
	}
	
	
	/// <summary>
	/// This handler is public, unlike the others, but it also reads from m_LoginSocket, which must
	/// already be set.
	/// </summary>
	public void UpdateAnc_Event ()	//取得更新公告的資料
	{
		this.m_UpdateAncNode.Read (this.m_LoginSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod (ReceiveState.UpdateAnc);		
	}
	

	
}
