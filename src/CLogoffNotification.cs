/*
 * Reads a logoff notice: a short return code, then an int command, logging each. Both stay -1
 * until Read runs.
 */
using UnityEngine;
public class CLogoffNotification
{
	public CLogoffNotification()
	{
		m_sLoginNotReturn = -1;
		m_nCmd = -1;
	}
	
	public void Read( Cache cache )
	{
		this.m_sLoginNotReturn = cache.ReadShort(); //返回值：0、断开长连接 1、重新登录游戏
		Debug.Log("this.m_sLoginNotReturn:" + this.m_sLoginNotReturn);
		this.m_nCmd = cache.ReadInt();	//客户端命令
		Debug.Log("this.m_nCmd:" + this.m_nCmd);
	}	
	
	public short m_sLoginNotReturn;
	public int m_nCmd;
}
