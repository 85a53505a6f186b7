/*
 * Runs the login connection on its own thread. The constructor allocates a 2048-byte receive cache
 * and a 1024-byte send cache, creates a LoginMessage and starts Run. Run connects to m_szIp and
 * m_nPort, then repeatedly reads one length-prefixed packet into the receive cache and calls
 * Dispose. Dispose splits the buffered data into headers and routes main command 10 to
 * LoginMessage. Other code calls Send to flush the send cache, Close stops the loop, and BreakLine
 * starts a fresh thread once the loop has stopped.
 */
using UnityEngine;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System;
using System.IO;

public class LoginSocket
{
    public LoginSocket()
    {
        m_RecvCache = new Cache(2048);
        m_SendCache = new Cache(1024);
        m_LoginMessage = new LoginMessage();
        m_bThreadFlag = true;
        m_Thread = new System.Threading.Thread(Run);
        // The thread starts before the constructor returns, so Run may read m_nPort and m_szIp
        // before the caller can change them on this instance.
        m_Thread.Start();
		Debug.Log("Start Login Thread~~~~LoginSocket");
    }

    #region 连接游戏服务器

    public static string m_szIp = "203.0.113.10";
    public static bool m_IsUserFomainName = true;
    public static string m_sDomainName = "login.server.example";

    public void Run()
    {
        m_Socket =
            new System.Net.Sockets.Socket(
                System.Net.Sockets.AddressFamily.InterNetwork,
                System.Net.Sockets.SocketType.Stream,
                System.Net.Sockets.ProtocolType.Tcp);
        // IPAddress.Parse needs a literal address. GetIp is what refreshes m_szIp from the domain
        // name, so it has to run before Run reaches this line.
        IPEndPoint ipend = new IPEndPoint(IPAddress.Parse(m_szIp), m_nPort);
        try
        {
            m_Socket.Connect(ipend);
        }
        catch (SocketException e)
        {
            Debug.LogError("Run连接失败: " + e.ErrorCode + e.Message);
            if (OnConnectFailedEvent != null)
            {
                OnConnectFailedEvent();
            }
            // The error code is stored after the failure callback runs, so a handler reading
            // m_loginErrorId sees the earlier value.
            m_loginErrorId = e.ErrorCode;
            return;
        }
        Debug.Log("连接成功");
        if (OnConnectSucceedEvent != null)
        {
            OnConnectSucceedEvent();
        }
        m_SendCache.ReSet();
        m_RecvCache.ReSet();

        while (m_bThreadFlag)
        {
            m_RecvCache.ReSet();
            if (m_RecvCache.m_nCount > 0)
            {
                Debug.Log("有数据没有处理:" + m_RecvCache.m_nCount);
            }
            // nMax is the free room left in the receive cache; a packet longer than this is
            // rejected below.
            int nMax = m_RecvCache.m_nMax - m_RecvCache.m_nCount;
            if (nMax > 0)
            {

                int nRes = 0;
                int nHeadCount = 0;

                int nHeadLength = 0;
                try
                {
                    // The first 4 bytes are a big-endian total length that includes those 4 bytes;
                    // for example 0x00000010 means 12 more bytes follow. They may come in parts.
                    do
                    {
                        // Header bytes land at offset nHeadCount from the start of m_Buffer, so
                        // each packet is written into the buffer from index 0.
                        nRes = m_Socket.Receive(m_RecvCache.m_Buffer, nHeadCount, 4 - nHeadCount, SocketFlags.None);
                        if (nRes == 0) throw new SocketException((int)SocketError.ConnectionReset);
                        nHeadCount += nRes;
                    } while (nHeadCount < 4);
                    // BitConverter uses the machine's byte order, so the next line converts the
                    // value from network (big-endian) order.
                    nHeadLength = BitConverter.ToInt32(m_RecvCache.m_Buffer, 0);	// 数据长度
                    nHeadLength = IPAddress.NetworkToHostOrder(nHeadLength);
                    // A length below 4 could not even cover the prefix. A length above the limits
                    // also throws: for example, 3000 exceeds the 2048-byte buffer, and the catch
                    // then ends the thread.
                    if (nHeadLength < 4 || nHeadLength > nMax || nHeadLength > m_RecvCache.m_Buffer.Length)
                    {
                        throw new IOException("Invalid packet length: " + nHeadLength);
                    }

                    do
                    {
                        // Reads at most MSS bytes per call until the whole packet is in; a zero
                        // return means the peer closed.
                        nRes = m_Socket.Receive(
							m_RecvCache.m_Buffer, 
							nHeadCount, 
							Math.Min(MSS, nHeadLength - nHeadCount), 
							SocketFlags.None);
                        if (nRes == 0) throw new SocketException((int)SocketError.ConnectionReset);
                        nHeadCount += nRes;
                    } while (nHeadCount < nHeadLength);

                }
                catch (Exception err)
                {
                    // If Close has already cleared the flag, the exception comes from the socket
                    // being shut down, so the thread leaves quietly; otherwise it logs and closes.
                    // Either way Run returns and the thread ends.
                    if (m_bThreadFlag)
                    {
                        Debug.LogError("接收数据失败: " + err.ToString());
                        Close();
                    }
                    return;
                }
                if (nRes > 0)
                {
                    // m_nCount grows by the whole packet, prefix included, which Dispose then
                    // parses.
                    m_RecvCache.m_nCount += nHeadCount;
                }
            }
            else
            {
                Debug.LogError("没有空间接收数据");
                // Close clears m_bThreadFlag, so the loop exits after this pass.
                Close();
            }
			
			// Dispose runs here, on the receive thread, after each packet.
			Dispose();	// 用主线程分发数据
        }
		
		Debug.Log("LoginSocket游戏线程退出");
    }

    #endregion

    #region 处理服务器端发送的消息
    /// <summary>
    /// Parses every header in the receive cache until fewer than 12 bytes remain. Main command 10
    /// goes to LoginMessage.OnMessage; any other main command is only logged. ReadEnd(nLen) is
    /// called for every header, handled or not, before the 12-byte check repeats.
    /// </summary>
    void Dispose()
    {
        int nMain = 0;
        int nSub = 0;
        int nLen = 0;
		
		while (true)
		{
	        if (m_RecvCache.m_nCount < 12)
	        {
	            return;
	        }
		
	        Debug.Log("==================读取数据开始======LoginSocket==============");
	        m_RecvCache.BeginRead(out nMain, out nSub, out nLen);
	        Debug.Log("MainCmd = " + nMain + " SubCmd = " + nSub + " Length = " + nLen);
	        switch (nMain)
	        {
	            case 10:
	                this.m_LoginMessage.OnMessage(nSub);
	                break;
	            default:
	                Debug.LogError("无效命令");
	                Debug.LogError("MainCmd = " + nMain + " SubCmd = " + nSub + " Length = " + nLen);
	                break;
	        }
	        m_RecvCache.ReadEnd(nLen);
	        Debug.Log("***************读取数据结束******************");
		}
    }
    #endregion

    #region 发送数据
    /// <summary>
    /// 主线调用发送数据
    /// </summary>
    public void Send()
    {
        Debug.Log("============send===========");
		// When disconnected, nothing is sent and the send cache keeps its data; only the
		// LoginBreakLine tag is passed on.
		if(!m_Socket.Connected)
		{
			ReceiveTest.LockMsgMethod(ReceiveState.LoginBreakLine);
			return;
		}
        if (m_SendCache.m_nCount > 0)
        {
            int res = 0;
            try
            {
                // Sends m_nCount bytes starting at m_nHead. A SocketException is logged and leaves
                // both values untouched.
                res = m_Socket.Send(
                    m_SendCache.m_Buffer,
                    m_SendCache.m_nHead, 
                    m_SendCache.m_nCount, 
                    SocketFlags.None);
            }
            catch (SocketException e)
            {
                Debug.LogError(e.ToString());
                return;
            }
			
            if (res > 0)
            {
                // A partial send recurses on the rest. With 100 bytes and 60 sent, head becomes 60
                // and count 40; the next call sends the 40 and head returns to 0.
                m_SendCache.m_nCount -= res;
                m_SendCache.m_nHead += res;
                if (m_SendCache.m_nCount == 0)
                    m_SendCache.m_nHead = 0;
                if (m_SendCache.m_nCount > 0)
                    Send();
            }
        }
    }
    #endregion

    #region 关闭登隆Socket
    /// <summary>
    /// 关闭Socket
    /// </summary>
    public void Close()
    {
        // The flag is cleared first so Run's catch treats the coming socket error as a requested
        // stop. If the socket is not connected, clearing the flag is the only effect.
        m_bThreadFlag = false;
		if(m_Socket.Connected)
		{
	        try
	        {
	            m_Socket.Shutdown(SocketShutdown.Both);
	            Thread.Sleep(10);
	            m_Socket.Close();

				if(m_Thread.IsAlive)
				{
					m_Thread.Abort();
				}
				Debug.Log("关闭登陆线程");
	        }
	        catch (SocketException e)
	        {
	            Debug.LogError(e.ToString());
	        }
			Debug.Log("Close Login Socket,Kill Login Thread");
		}
    }
	
	public bool BreakLine()
	{
		Debug.Log("m_bThreadFlag:" + m_bThreadFlag);
		// A set flag means the receive loop counts as running, so no second thread is started.
		if(m_bThreadFlag)
		{
			return false;
		}
		m_Socket = null;
		m_bThreadFlag = true;
		// The new Run creates its own socket, so nulling m_Socket above only drops the old
		// reference.
		m_Thread = new System.Threading.Thread(Run);
		m_Thread.Start();
		Debug.LogError("开启登陆线程~~~~BreakLine");
		return true;
	}
	
	public bool SendBreakLineLoginMessage( )
	{
		short nSlen = (short)Encoding.UTF8.GetByteCount(GameLoginHandle.m_PlatformAccount);
        // The length is the UTF-8 byte count, plus 2, plus 12 for the int and long, plus 12 more.
        // An account of 5 bytes gives 5 + 2 + 12 + 12 = 31. The header uses main command 10 and
        // sub 20.
        this.m_SendCache.BeginWrite(nSlen + 2 + 12 + 12, 10, 20);
        this.m_SendCache.WriteString(GameLoginHandle.m_PlatformAccount, nSlen);
        this.m_SendCache.WriteInt(GameLoginHandle.m_PlatformID);
        this.m_SendCache.WriteLong(GameLoginHandle.m_lPlatformAccountID);
        this.m_SendCache.EndWrite();
        this.Send();
		// Returns true whatever Send did, including when the socket was disconnected.
		return true;
	}
	
	public static string GetIp()
	{
		if(m_IsUserFomainName)
		{
			// Takes the domain's first address, resolves it again and stores the result in m_szIp.
			// An empty address list throws here.
			string ipAddress = Dns.GetHostEntry(m_sDomainName).AddressList[0].ToString();
            IPHostEntry ipHost = Dns.Resolve(ipAddress);
            IPEndPoint ipep = new IPEndPoint(ipHost.AddressList[0], 0);
            string ip = ipep.Address.ToString();
            m_szIp = ip;
			return ip;
		}
		else
			return m_szIp;
	}

    #endregion

    #region 成员变量
    /// <summary>
    /// Upper bound on the bytes requested per Receive call while reading a packet body.
    /// </summary>
    private const int MSS = 1460;		// MSS 协议规定的最大段长度
	
	/// <summary>
	/// Static, so all instances share it. Run, Close and BreakLine read it to decide whether the
	/// loop keeps going.
	/// </summary>
	public static bool m_bThreadFlag = true;
    public System.Net.Sockets.Socket m_Socket;
	
	public int m_nPort = 4321;
		
	/// <summary>
	/// Static; holds the code of the last connect failure.
	/// </summary>
	public static int m_loginErrorId;
	
    public Cache m_RecvCache;
    public Cache m_SendCache;
	
	public LoginMessage m_LoginMessage;
	
	Thread m_Thread;
	
	public delegate void OnConnectFailed();
	public delegate void OnConnectSucceed();
	/// <summary>
	/// Both callbacks are invoked on the receive thread, not on the caller's thread.
	/// </summary>
	public OnConnectFailed OnConnectFailedEvent;
	public OnConnectFailed OnConnectSucceedEvent;
	#endregion

}
