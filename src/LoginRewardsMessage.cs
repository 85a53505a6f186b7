/*
 * Decodes the login-reward replies from the receive cache: sub 1 fills m_loginRewardsNode, sub 2
 * fills m_loginAwardGetAwardNode, and each then passes its ReceiveState to
 * ReceiveTest.LockMsgMethod. m_GameSocket is not set by the constructor and must be assigned
 * before OnMessage is called. Both node objects are created once and refilled by every reply.
 */
using UnityEngine;

public class LoginRewardsMessage 
{
	//网络
	public LoginRewardsNode m_loginRewardsNode;
	public LoginAwardGetAwardNode m_loginAwardGetAwardNode;

	public GameSocket m_GameSocket;

	public LoginRewardsMessage()
	{
		m_loginRewardsNode = new LoginRewardsNode();
		m_loginAwardGetAwardNode = new LoginAwardGetAwardNode();
	}



	public void OnMessage( int nSub)
	{
        Debug.Log("LoginRewardsMessage:" + nSub);
		// Sub-codes other than 1 and 2 are ignored and read nothing.
		switch( nSub)
		{

		case 1:
			LoginRewardInit_Event();
			break;

		case 2:
			LoginRewardGet_Event();
			break;

		}
	}


	/// <summary>
	/// 登陆奖励的初始化
	/// </summary>
	public void LoginRewardInit_Event()
	{
        Debug.Log("LoginRewardInit_Event");
		m_loginRewardsNode.Read( m_GameSocket.m_RecvCache);

		ReceiveTest.LockMsgMethod(ReceiveState.LoginRewardInit);
    }

	public void LoginRewardGet_Event()
	{
        Debug.Log("LoginRewardGet_Event");
		m_loginAwardGetAwardNode.Read( m_GameSocket.m_RecvCache);

		ReceiveTest.LockMsgMethod(ReceiveState.LoginRewardGet);
	}
	
}



/// <summary>
/// 登陆奖励的的初始化
/// </summary>
public class LoginRewardsNode
{
    public short sAwardLen;
	public struct LoginAward
	{
		public short nGetAward;  //0 为为领取  1 可以领取
		public int nDayTime;  //时间
	}
	public LoginAward[] list;
	public void Read( Cache cache)
	{
		// Layout: a short count, then for each entry a short claim flag followed by an int count
		// of seconds.
		sAwardLen = cache.ReadShort();
        Debug.Log("登陆奖励的奖励长度为  ： " + sAwardLen);

		list = new LoginAward[ sAwardLen];
		for(int i = 0; i < sAwardLen; i ++) {
			list[ i] = new LoginAward();

			list[ i].nGetAward = cache.ReadShort();
			list[ i].nDayTime = cache.ReadInt();

            Debug.Log("第 " + i + " 个秒数为  ： " + list[ i].nDayTime);


		}
	}
}

/// <summary>
/// 登陆奖励获取奖励的返回
/// </summary>
public class LoginAwardGetAwardNode
{
	public short eType;
	public short sId;

	public LoginAwardGetAwardNode()
	{
	}

	public void Read(Cache cache)
	{

		eType = cache.ReadShort();
		// Layout: short status, then short box id.
		sId = cache.ReadShort();
	}
}
