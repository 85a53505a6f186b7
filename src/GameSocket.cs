/*
 * Runs a blocking TCP client to the game server on a background thread, reading length-prefixed
 * packets into a receive cache and handing each decoded message, by main command ID, to one of
 * many per-feature handler objects. Create must run before Run or Send because it builds the two
 * caches that both dereference. LoginConnect and BreakLine start Run on a new thread. Run loops
 * while m_bThreadFlag is true, reading one packet and then letting Dispose drain every complete
 * message. Close clears that flag to end the loop, and Send pushes out pending send-cache bytes,
 * recursing on partial sends. The server endpoint and link state are static, so they are shared by
 * all instances.
 */
using System;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using UnityEngine;

public class GameSocket
{
    #region 成员变量
    /// <summary>
    /// Upper bound for each Receive call after the 4-byte length; a packet longer than this takes
    /// several calls.
    /// </summary>
    private const int MSS = 1460;
    /// <summary>
    /// Endpoint Run connects to; it is read only when a connection starts, so changing it affects
    /// the next Run.
    /// </summary>
    public static string m_szIp = "203.0.113.10";
    public static int m_nPort = 7777;
    public Socket m_Socket;
    /// <summary>
    /// Set true only after Connect succeeds in Run and set false in Close; being static, it is
    /// shared by all instances.
    /// </summary>
    public static bool m_bIsLinkGameServer = false;
    /// <summary>
    /// Both caches are allocated in Create and set to null by ClearGameSocket.
    /// </summary>
    public Cache m_RecvCache;
    public Cache m_SendCache;
    /// <summary>
    /// Thread executing Run, replaced on each LoginConnect or BreakLine; Close aborts it if it is
    /// still alive.
    /// </summary>
    private Thread m_Thread;
    /// <summary>
    /// UpdateTime does nothing unless this is true and clears it once it reports a disconnect;
    /// within this class it is only read and cleared.
    /// </summary>
    public static bool m_IsLinkScenc = false;
    /// <summary>
    /// LoginConnect clears it, and UpdateTime sets it on the first poll that finds the socket
    /// connected, so StartIEnumerator is called once per LoginConnect.
    /// </summary>
    private bool _isFirstConnect;

    public LoginMessage m_loginMessage = new LoginMessage();
    public RoleMessage m_roleMessage = new RoleMessage();
    public SceneMessage m_sceneMessage = new SceneMessage();
    public TaskMessage m_taskMessage = new TaskMessage();
    /// <summary>
    /// Unlike the handlers, built in Create rather than by a field initializer.
    /// </summary>
    public TaskContainer taskCon;
    public DailyMessage m_dailyMessage = new DailyMessage();
    public ShipGameMessage m_shipMessage = new ShipGameMessage();
    public MagicMessage m_MagicMessage = new MagicMessage();
    public OnlineMessage m_OnlineMessage = new OnlineMessage();
    public WorldBossMessage m_WorldBossMessage = new WorldBossMessage();
    public BattleMessage m_battleMessage = new BattleMessage();
    public ItemMessage m_itemMessage = new ItemMessage();
    public BlackAndWhiteMessage m_BlackAndWhiteMessage = new BlackAndWhiteMessage();
    public PromptMessage m_promptMessage = new PromptMessage();
    public MoveMessage m_moveMessage = new MoveMessage();
    public StrengthenMessage m_strengthenMessage = new StrengthenMessage();
    public PartnerMessage m_partnerMessage = new PartnerMessage();
    public HuaShanMessage m_huaShanMessage = new HuaShanMessage();
    public HoleAdventureMessage m_holeAdventureMessage = new HoleAdventureMessage();
    public JiangHuChallengeMessage m_jiangHuChallengeMessage = new JiangHuChallengeMessage();
    public ShopMessage m_shopMessage = new ShopMessage();
    public LoginRewardsMessage m_loginRewardsMessage = new LoginRewardsMessage();
    public KnifeMessage m_knifeMessage = new KnifeMessage();
    public EmailMessage m_emailMessage = new EmailMessage();
    public HaoYouMessage m_haoyouMessage = new HaoYouMessage();
    public PaiHangMessage m_PaiHangMessage = new PaiHangMessage();
    public AntiAddictionMessage m_AntiAddictionMessage = new AntiAddictionMessage();
    public BeginMessage m_beginMsg = new BeginMessage();
    public AchievementMessage m_achievementMsg = new AchievementMessage();
    public MainInterfaceMessage m_MainInterfaceMessage = new MainInterfaceMessage();
    public RaidMessage m_RaidMessage = new RaidMessage();
    public HuntingMessage m_huntingMessage = new HuntingMessage();
    public SecretMessage m_secretMessage = new SecretMessage();
    public SchoolLessonMessage m_schoolLessonMessage = new SchoolLessonMessage();
    public FestivalMessage m_FestivalMessage = new FestivalMessage();
    public SchoolMessage m_SchoolMessage = new SchoolMessage();
    public GuildSkillMessage m_GuildSkillMessage = new GuildSkillMessage();
    public GuildBossMessage m_GuildBossMessage = new GuildBossMessage();
    public GuildWorshipMessage m_GuildWorshipMessage = new GuildWorshipMessage();
    public MountMessage m_MountMessage = new MountMessage();
    public HeroRoadMessage m_heroRoadMsg = new HeroRoadMessage();
    public DrawMessage m_drawMessage = new DrawMessage();
    /// <summary>
    /// Loop condition for Run. It starts true, Close sets it false, and BreakLine refuses to start
    /// a new thread while it is still true.
    /// </summary>
    public bool m_bThreadFlag = true;
    #endregion

    #region 初始化设置

    /// <summary>
    /// Gives every handler a back-reference to this socket. The item handler's field is spelled
    /// m_gameSocket, unlike the others.
    /// </summary>
    public GameSocket()
    {
        m_loginMessage.m_GameSocket = this;
        m_roleMessage.m_GameSocket = this;
        m_sceneMessage.m_GameSocket = this;
        m_taskMessage.m_GameSocket = this;
        m_dailyMessage.m_GameSocket = this;
        m_shipMessage.m_GameSocket = this;
        m_huaShanMessage.m_GameSocket = this;
        m_MagicMessage.m_GameSocket = this;
        m_OnlineMessage.m_GameSocket = this;
        m_WorldBossMessage.m_GameSocket = this;
        m_battleMessage.m_GameSocket = this;
        m_itemMessage.m_gameSocket = this;
        m_promptMessage.m_GameSocket = this;
        m_moveMessage.m_GameSocket = this;
        m_BlackAndWhiteMessage.m_GameSocket = this;
        m_strengthenMessage.m_GameSocket = this;
        m_partnerMessage.m_GameSocket = this;
        m_holeAdventureMessage.m_GameSocket = this;
        m_jiangHuChallengeMessage.m_GameSocket = this;
        m_shopMessage.m_GameSocket = this;
        m_loginRewardsMessage.m_GameSocket = this;
        m_knifeMessage.m_GameSocket = this;
        m_emailMessage.m_GameSocket = this;
        m_haoyouMessage.m_GameSocket = this;
        m_PaiHangMessage.m_GameSocket = this;
        m_AntiAddictionMessage.m_GameSocket = this;
        m_beginMsg.m_GameSocket = this;
        m_achievementMsg.m_GameSocket = this;
        m_MainInterfaceMessage.m_GameSocket = this;
        m_RaidMessage.m_GameSocket = this;
        m_huntingMessage.m_GameSocket = this;
        m_FestivalMessage.m_GameSocket = this;
        m_secretMessage.m_GameSocket = this;
        m_SchoolMessage.m_GameSocket = this;
        m_GuildSkillMessage.m_GameSocket = this;
        m_GuildBossMessage.m_GameSocket = this;
        m_GuildWorshipMessage.m_GameSocket = this;
        m_schoolLessonMessage.m_GameSocket = this;
        m_MountMessage.m_GameSocket = this;
        m_heroRoadMsg.m_GameSocket = this;
        m_drawMessage.m_GameSocket = this;
    }

    /// <summary>
    /// Allocates 20 * 1024 = 20480-byte caches. Calling it again replaces both caches and discards
    /// any bytes they hold.
    /// </summary>
    public void Create()
    {
        m_RecvCache = new Cache(20 * 1024);
        m_SendCache = new Cache(20 * 1024);
        taskCon = new TaskContainer();
    }

    //清理消息处理内存
    public void ClearGameSocket()
    {
        // Run and Dispose dereference the caches and handlers without null checks, so this must
        // only run once the receive thread has stopped.
        m_loginMessage = null;
        m_roleMessage = null;
        m_sceneMessage = null;
        m_taskMessage = null;
        m_dailyMessage = null;
        m_shipMessage = null;
        m_huaShanMessage = null;
        m_MagicMessage = null;
        m_OnlineMessage = null;
        m_WorldBossMessage = null;
        m_battleMessage = null;
        m_itemMessage = null;
        m_promptMessage = null;
        m_moveMessage = null;
        m_BlackAndWhiteMessage = null;
        m_strengthenMessage = null;
        m_partnerMessage = null;
        m_holeAdventureMessage = null;
        m_jiangHuChallengeMessage = null;
        m_shopMessage = null;
        m_loginRewardsMessage = null;
        m_knifeMessage = null;
        m_emailMessage = null;
        m_haoyouMessage = null;
        m_PaiHangMessage = null;
        m_AntiAddictionMessage = null;
        m_beginMsg = null;
        m_achievementMsg = null;
        m_MainInterfaceMessage = null;
        m_RaidMessage = null;
        m_huntingMessage = null;
        m_FestivalMessage = null;

        // Create rebuilds the caches and the task container; the handlers are not recreated here.
        m_RecvCache = null;
        m_SendCache = null;
        taskCon = null;
    }

    public void Release()
    {
        Close();
    }

    /// <summary>
    /// Body of the receive thread. It builds a new IPv4 TCP socket on every call. A failed connect
    /// reports Login_GameSocketFail and returns without setting m_bIsLinkGameServer.
    /// </summary>
    public void Run()
    {
        m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        // IPAddress.Parse runs outside the try, so a malformed m_szIp throws FormatException out
        // of Run instead of reaching the SocketException handler.
        IPEndPoint iep = new IPEndPoint(IPAddress.Parse(m_szIp), m_nPort);

        try
        {
            // Blocks this thread until the connection is made or fails.
            m_Socket.Connect(iep); //连接
        }
        catch (SocketException se)
        {
            Debug.LogError("game socket连接失败: " + se);
            ReceiveTest.LockMsgMethod(ReceiveState.Login_GameSocketFail);
            return;
        }
        Debug.Log("GameSocket连接成功");
        m_bIsLinkGameServer = true;
        m_SendCache.ReSet();
        m_RecvCache.ReSet();
        while (m_bThreadFlag)
        {
            // Runs at the start of every iteration; a nonzero count right after it means earlier
            // bytes were not consumed by Dispose.
            m_RecvCache.ReSet();
            if (m_RecvCache.m_nCount > 0)
            {
                Debug.Log("有数据没有处理:" + m_RecvCache.m_nCount);
            }
            // For example, with m_nMax 20480 and 100 bytes pending, nLeft is 20380, and packets
            // larger than that are rejected below.
            int nLeft = m_RecvCache.m_nMax - m_RecvCache.m_nCount; //可用于接收数据的缓冲区剩余的长度
            if (nLeft > 0) //接收空间足够多
            {
                // recvSizeEnd counts the bytes of the current packet received so far; each Receive
                // writes at that offset from the start of m_Buffer.
                int recvSize = 0;
                int recvSizeEnd = 0;
                int nNetSize = 0;
                try
                {
                    // The first 4 bytes are a big-endian total length that counts these 4 bytes
                    // too. For example, a 12-byte header plus 8 payload bytes arrives as 20. They may
                    // come in parts.
                    do
                    {
                        // Asks only for the header bytes still missing: after a 1-byte read it
                        // requests the remaining 3.
                        recvSize = m_Socket.Receive(m_RecvCache.m_Buffer, recvSizeEnd, 4 - recvSizeEnd, 0);
                        // A zero-byte read means the peer closed the connection; turning it into a
                        // SocketException sends it to the same catch as network errors.
                        if (recvSize == 0) throw new SocketException((int)SocketError.ConnectionReset);
                        recvSizeEnd += recvSize;
                    } while (recvSizeEnd < 4);
                    // BitConverter reads the bytes in host order, and NetworkToHostOrder then
                    // swaps them from big-endian, so bytes 00 00 00 14 give 20.
                    nNetSize = BitConverter.ToInt32(m_RecvCache.m_Buffer, 0);
                    nNetSize = System.Net.IPAddress.NetworkToHostOrder(nNetSize);
                    // A length below 4 cannot cover its own prefix, and one above the free space
                    // or buffer size cannot fit. The throw reaches the catch below, which closes
                    // the socket.
                    if (nNetSize < 4 || nNetSize > nLeft || nNetSize > m_RecvCache.m_Buffer.Length)
                    {
                        throw new InvalidOperationException("包长度无效: " + nNetSize);
                    }
                    // Worked case: with nNetSize 3000 and recvSizeEnd 4, the reads request 1460
                    // (reaching 1464), then 1460 (reaching 2924), then min(1460, 76) = 76
                    // (reaching 3000).
                    do
                    {
                        // Reads the rest of the packet in chunks of at most MSS bytes until
                        // recvSizeEnd reaches the declared length. A zero-byte receive means the
                        // peer closed.
                        recvSize = m_Socket.Receive(m_RecvCache.m_Buffer, recvSizeEnd, Math.Min(MSS, nNetSize - recvSizeEnd), 0);
                        if (recvSize == 0) throw new SocketException((int)SocketError.ConnectionReset);
                        recvSizeEnd += recvSize;
                    } while (recvSizeEnd < nNetSize);
                }
                catch (Exception e)
                {
                    // When Close has already cleared the flag, as when another thread closes the
                    // socket under a blocking Receive, the thread exits without logging. Both
                    // paths leave Run.
                    if (m_bThreadFlag)
                    {
                        Debug.LogError("接收数据失败: " + e);
                        Close();
                    }
                    return;
                }
                // recvSize is positive after any completed read, and the whole packet length
                // recvSizeEnd is added to the pending count.
                if (recvSize > 0)
                {
                    m_RecvCache.m_nCount += recvSizeEnd;
                }
            }
            else //空间不足，无法接受数据，相当于断开连接
            {
                // Close clears m_bThreadFlag, so Dispose still runs once and then the loop ends.
                Debug.LogError("没有空间接收数据");
                Close();
            }
            // Handlers are dispatched on this background thread, not on Unity's main thread.
            Dispose();
        }
        // Reached only when the loop ends through the flag; the error paths return before this
        // line.
        Debug.Log("GameSocket游戏线程退出");
    }
    #endregion

    #region Socket发送
    /// <summary>
    /// Writes m_nCount bytes starting at m_nHead. If the socket is not connected it reports
    /// BreakLine and leaves the bytes queued. A SocketException is logged and the bytes also stay
    /// queued. m_Socket must already exist, so Run must have been called first.
    /// </summary>
    public void Send()
    {
        if (!m_Socket.Connected)
        {
            Debug.Log("断网无法发送消息");
            ReceiveTest.LockMsgMethod(ReceiveState.BreakLine);
            return;
        }
        if (m_SendCache.m_nCount > 0)
        {
            int nSendSize = 0;
            try
            {
                nSendSize = m_Socket.Send(m_SendCache.m_Buffer, m_SendCache.m_nHead, m_SendCache.m_nCount, 0);
                Debug.Log("发送消息成功.....");
            }
            catch (SocketException se)
            {
                Debug.LogError(se.ToString());
                return;
            }      

            // Partial sends recurse. For example, 100 pending bytes with 60 sent leave m_nCount 40
            // and move m_nHead forward by 60, and the next call sends the remaining 40.
            if (nSendSize > 0)
            {
                m_SendCache.m_nCount -= nSendSize;
                m_SendCache.m_nHead += nSendSize;
                if (m_SendCache.m_nCount == 0)
                {
                    // Once the cache is drained, the head is moved back to offset 0.
                    m_SendCache.m_nHead = 0;
                }
                if (m_SendCache.m_nCount > 0)
                {
                    Send();
                }
            }
        } 
    }
    #endregion

    #region Socket关闭
    /// <summary>
    /// Clears both flags before touching the socket, so a receive thread that fails on the closed
    /// socket sees the cleared flag and exits quietly. When the socket is not connected, only the
    /// flags change. Only SocketException is caught here.
    /// </summary>
    public void Close()
    {
        m_bIsLinkGameServer = false;
        m_bThreadFlag = false;
        if (m_Socket.Connected)
        {
            try
            {
                m_Socket.Shutdown(SocketShutdown.Both);
                Thread.Sleep(10);
                m_Socket.Close();
                // When Close is called from inside Run, m_Thread is the calling thread itself.
                if (m_Thread.IsAlive)
                {
                    m_Thread.Abort();
                }
            }
            catch (SocketException se)
            {
                Debug.LogError(se);
            }
            Debug.Log("Close Game Socket,Kill Game Thread");
        }
    }
    #endregion

    #region 掉线重连
    /// <summary>
    /// Reconnects by starting a fresh Run thread. It returns false without doing anything while
    /// m_bThreadFlag is still true, and true after starting the thread. Run then replaces m_Socket
    /// with a new socket.
    /// </summary>
    public bool BreakLine()
    {
        if (m_bThreadFlag)
        {
            return false;
        }
        m_bThreadFlag = true;
        m_Thread = new Thread(new ThreadStart(Run));
        m_Thread.Start();
        return true;
    }

    /// <summary>
    /// Queues a reconnect request carrying the account ID, account name, platform ID, server ID,
    /// role ID and three version bytes, then sends it. It always returns true.
    /// </summary>
    public bool SendBreakLineGameServerMessage()
    {
        // versionNum needs at least three dot-separated parts, each a number from 0 to 255;
        // otherwise the indexing or byte.Parse below throws.
        string[] allVersion = GameLoginHandle.versionNum.Split('.');
        // Counts UTF-8 bytes rather than characters, so multibyte account names are sized
        // correctly.
        int nPlatLenth = Encoding.UTF8.GetByteCount(GameLoginHandle.m_PlatformAccount);
        // The first argument is 8*1 + 8*2 + 4 + nPlatLenth + 4 + 3 = 35 + nPlatLenth, so a 10-byte
        // account name gives 45.
        m_SendCache.BeginWrite(8 * sizeof(byte) + 8 * sizeof(short) + 1 * sizeof(int) + nPlatLenth + 1 * sizeof(int) + 3, 10, 4);
        m_SendCache.WriteLong(GameLoginHandle.m_lPlatformAccountID);
        m_SendCache.WriteString(GameLoginHandle.m_PlatformAccount, (short)nPlatLenth);
        m_SendCache.WriteInt(GameLoginHandle.m_PlatformID);
        m_SendCache.WriteShort((short)GameLoginHandle.m_serverID); 
        m_SendCache.WriteInt(GameLoginHandle.m_nRoleId); 
        m_SendCache.WriteByte((byte.Parse(allVersion[0])));
        m_SendCache.WriteByte((byte.Parse(allVersion[1])));
        m_SendCache.WriteByte((byte.Parse(allVersion[2])));
        m_SendCache.EndWrite();
        Send();
        return true;
    }
    #endregion

    #region 数据读取处理
    /// <summary>
    /// Parses messages until fewer than 12 bytes are pending. For each one, BeginRead yields the
    /// main ID, sub ID and length, the switch calls the matching handler, and ReadEnd(dataLength)
    /// is then called for every message, including ones with unknown IDs.
    /// </summary>
    void Dispose()
    {
        int nMainCmdID = 0;
        int nSubCmdID = 0;
        int dataLength = 0;
        while (true)
        {
            // 12 is also the base size used by GetByteLenght.
            if (m_RecvCache.m_nCount < 12)
            {
                break;
            }
            Debug.Log("==========读取数据开始 GameSocket=========");
            m_RecvCache.BeginRead(out nMainCmdID, out nSubCmdID, out dataLength);
            Debug.Log("MainCmd = " + nMainCmdID + " SubCmd = " + nSubCmdID + " Length = " + dataLength);
            switch (nMainCmdID)
            {
                case (int)MainCmdDefine.LOGIN: MainCmdLogin_Event(nSubCmdID); break;
                case (int)MainCmdDefine.ROLE: MainCmdRoleInfo_Event(nSubCmdID); break;
                case (int)MainCmdDefine.SCENE: MainCmdScene_Event(nSubCmdID); break;
                case (int)MainCmdDefine.TASK: MainCmdTask_Event(nSubCmdID); break;
                case (int)MainCmdDefine.DAILYINFO: MainCmdDaily_Event(nSubCmdID); break;
                case (int)MainCmdDefine.SHIP: MainCmdShip_Event(nSubCmdID); break;
                case (int)MainCmdDefine.QUESTION: MainCmdOnline_Event(nSubCmdID); break;
                case (int)MainCmdDefine.HUASHAN: MainCmdHuaShan_Event(nSubCmdID); break;
                case (int)MainCmdDefine.MAGIC: MainCmdMagic_Event(nSubCmdID); break;
                case (int)MainCmdDefine.WORLDBOSS: MainCmdWorldBoss_Event(nSubCmdID); break;
                case (int)MainCmdDefine.BATTLE: MainCmdBattle_Event(nSubCmdID); break;
                case (int)MainCmdDefine.BLACKANDWHITE: MainCmdBlackAndWhite_Event(nSubCmdID); break;
                case (int)MainCmdDefine.PACKAGE: MainCmdItem_Event(nSubCmdID); break;
                case (int)MainCmdDefine.PROMPT: MainCmdPrompt_Event(nSubCmdID); break;
                // Further split in MainSkill_Event, which sends sub IDs up to 7 to the move
                // handler and all others to the guild-skill handler.
                case (int)MainCmdDefine.SKILL: MainSkill_Event(nSubCmdID); break;
                case (int)MainCmdDefine.STRENGTHEN: MainStrengthen_Event(nSubCmdID); break;
                case (int)MainCmdDefine.PARTNER: MainPartner_Event(nSubCmdID); break;
                case (int)MainCmdDefine.JH: Jh_Event(nSubCmdID); break;
                case (int)MainCmdDefine.SHOP: Shop_Event(nSubCmdID); break;
                case (int)MainCmdDefine.KNIFE: Knife_Event(nSubCmdID); break;
                case (int)MainCmdDefine.HOLE: Hole_Event(nSubCmdID); break;
                case (int)MainCmdDefine.EMAIL: Email_Event(nSubCmdID); break;
                case (int)MainCmdDefine.LOGINREWARD: LoginReward_Event(nSubCmdID); break;
                case (int)MainCmdDefine.ANTIADDICTION: AntiAddiction_Event(nSubCmdID); break;
                case (int)MainCmdDefine.FRIEND: Debug.Log("好友message"); FriendList_Event(nSubCmdID); break;
                case (int)MainCmdDefine.BEGININFO: BeginInfo_Event(nSubCmdID); break;
                case (int)MainCmdDefine.RANK: Debug.Log("排行message"); PaiHang_Event(nSubCmdID); break;
                case (int)MainCmdDefine.ACHIEVEMENT: Achievement_Event(nSubCmdID); break;
                case (int)MainCmdDefine.MAINOPERATE: NewOperateTip_Event(nSubCmdID); break;
                case (int)MainCmdDefine.RAID: Raid_Event(nSubCmdID); break;
                // Uses the same raid handler as RAID, but enters through OnSceneMessage.
                case (int)MainCmdDefine.RAID_SCENE: RaidScene_Event(nSubCmdID); break;
                case (int)MainCmdDefine.HUNTING: Hunting_Event(nSubCmdID); break;
                case (int)MainCmdDefine.FESTIVAL: Festival_Event(nSubCmdID); break;
                case (int)MainCmdDefine.SECRET: Secret_Event(nSubCmdID); break;
                case (int)MainCmdDefine.SCHOOL: School_Event(nSubCmdID); break;
                case (int)MainCmdDefine.SCHOOL_LESSON: ShoolLesson_Event(nSubCmdID); break;
				case (int)MainCmdDefine.GUILDBOSS: GuildBoss_Event(nSubCmdID); break;
				case (int)MainCmdDefine.MOUNT: Mount_Event(nSubCmdID);  break;
                case (int)MainCmdDefine.HEROROAD: HeroRoad_Event(nSubCmdID); break;
                case (int)MainCmdDefine.DRAW: Draw_Event(nSubCmdID); break;
                // Unknown main IDs are only logged; the loop still moves on through ReadEnd.
                default: Debug.LogError("无效命令"); Debug.LogError("MainCmd = " + nMainCmdID + " SubCmd = " + nSubCmdID + " Length = " + dataLength); break;
            }

            m_RecvCache.ReadEnd(dataLength);
            Debug.Log("***************读取数据结束******************");
        }
    }
    #endregion
    #region 登陆连接
    /// <summary>
    /// Clears _isFirstConnect so that UpdateTime calls StartIEnumerator again after this
    /// connection. Unlike BreakLine, it starts a thread without checking m_bThreadFlag.
    /// </summary>
    public void LoginConnect()
    {
        _isFirstConnect = false;

        m_Thread = new Thread(new ThreadStart(Run));
        m_Thread.Start();
    }

    #endregion
    #region 检查断线时间
    /// <summary>
    /// Polled connection check. It does nothing unless m_IsLinkScenc is set and m_Socket exists. A
    /// dropped socket is reported once, because the flag is then cleared. The first connected poll
    /// after LoginConnect calls StartIEnumerator.
    /// </summary>
    public void UpdateTime()
    {
        if(!m_IsLinkScenc)
        {
            return;
        }
        if (m_Socket != null)
        {
            if (!m_Socket.Connected)
            {
                ReceiveTest.LockMsgMethod(ReceiveState.BreakLine);
                m_IsLinkScenc = false;
            }
            else
            {
                if(!_isFirstConnect)
                {
                    _isFirstConnect = true;
                    MainScript.GetInstance.StartIEnumerator();
                }
            }


        }
    }
    #endregion 



    #region 消息处理
    /// <summary>
    /// Size estimate: a 12-byte header, plus 2 bytes and ToString().Length characters (not encoded
    /// bytes) per string, plus 4 bytes per int. For example, nInt 2 and the string "abc" give 12 +
    /// 5 + 8 = 25.
    /// </summary>
    public int GetByteLenght(int nInt = 0, params object[] str)
    {
        int nLenth = 12;
        for (int i = 0; i < str.Length; i++)
        {
            nLenth += 2 + str[i].ToString().Length;
        }
        nLenth += nInt * sizeof(int);
        return nLenth;
    }

    /// <summary>
    /// Adds 2 bytes per short; sshort 1, nInt 2 and the string "ab" give 12 + 4 + 2 + 8 = 26.
    /// </summary>
    public int GetByteLenght(int sshort, int nInt, params object[] str)
    {
        int nLenth = 12;
        for (int i = 0; i < str.Length; i++)
        {
            nLenth += 2 + str[i].ToString().Length; //字符串长度+1个存储字符串长度的 字符串长度用 short 存储的
        }

        nLenth += sshort * sizeof(short);
        nLenth += nInt * sizeof(int);
        return nLenth;
    }

    /// <summary>
    /// Adds 1 byte per byte value; bByte 3, sshort 0, nInt 1 and no strings give 12 + 3 + 4 = 19.
    /// </summary>
    public int GetByteLenght(int bByte, int sshort, int nInt, params object[] str)
    {
        int nLenth = 12;
        for (int i = 0; i < str.Length; i++)
        {
            nLenth += 2 + str[i].ToString().Length;
        }
        nLenth += bByte * sizeof(byte);
        nLenth += sshort * sizeof(short);
        nLenth += nInt * sizeof(int);
        return nLenth;
    }

    void MainCmdLogin_Event(int nSub)
    {
        m_loginMessage.OnMessage(nSub);
    }

    void MainCmdRoleInfo_Event(int nSub)
    {
        m_roleMessage.OnMessage(nSub);
    }

    void MainCmdScene_Event(int nSub)
    {
        m_sceneMessage.OnMessage(nSub);
    }

    void MainCmdTask_Event(int nSub)
    {
        m_taskMessage.OnMessage(nSub);
    }

    void MainCmdDaily_Event(int nSub)
    {
        m_dailyMessage.OnMessage(nSub);
    }

    void MainCmdShip_Event(int nSub)
    {
        m_shipMessage.OnMessage(nSub);
    }

    void MainCmdOnline_Event(int nSub)
    {
        m_OnlineMessage.OnMessage(nSub);
    }

    void MainCmdHuaShan_Event(int nSub)
    {
        m_huaShanMessage.OnMessage(nSub);
    }

    void MainCmdMagic_Event(int nSub)
    {
        m_MagicMessage.OnMessage(nSub);
    }

    void MainCmdWorldBoss_Event(int nSub)
    {
        m_WorldBossMessage.OnMessage(nSub);
    }

    void MainCmdBattle_Event(int nSub)
    {
        m_battleMessage.OnMessage(nSub);
    }

    void MainCmdBlackAndWhite_Event(int nSub)
    {
        m_BlackAndWhiteMessage.OnMessage(nSub);
    }

    void MainCmdItem_Event(int nSub)
    {
        m_itemMessage.OnMessage(nSub);
    }

    void MainCmdPrompt_Event(int nSub)
    {
        m_promptMessage.OnMessage(nSub);
    }

    void MainSkill_Event(int nSub)
    {
        // Sub IDs 7 and below go to the move handler; higher IDs go to the guild-skill handler.
        if(nSub <= 7)
        {
            m_moveMessage.OnMessage(nSub);
        }
        else
        {
            m_GuildSkillMessage.OnMessage(nSub);
        }
    }

    void MainStrengthen_Event(int nSub)
    {
        m_strengthenMessage.OnMessage(nSub);
    }

    void MainPartner_Event(int nSub)
    {
        m_partnerMessage.OnMessage(nSub);
    }

    //江湖挑战
    void Jh_Event(int nSub)
    {
        m_jiangHuChallengeMessage.OnMessage(nSub);
    }

    void Shop_Event(int nSub)
    {
        m_shopMessage.OnMessage(nSub);
    }

    void Knife_Event(int nSub)
    {
        m_knifeMessage.OnMessage(nSub);
    }

    void Hole_Event(int nSub)
    {
        m_holeAdventureMessage.OnMessage(nSub);
    }

    void Email_Event(int nSub)
    {
        m_emailMessage.OnMessage(nSub);
    }

    void LoginReward_Event(int sSub)
    {
        m_loginRewardsMessage.OnMessage(sSub);
    }

    void AntiAddiction_Event(int sSub)
    {
        m_AntiAddictionMessage.OnMessage(sSub);
    }

    //好友消息
    void FriendList_Event(int sSub)
    {
        m_haoyouMessage.OnMessage(sSub);
    }

    void BeginInfo_Event(int nSub)
    {
        m_beginMsg.OnMessage(nSub);
    }

    void PaiHang_Event(int nSub)
    {
        m_PaiHangMessage.OnMessage(nSub);
    }

    void Achievement_Event(int nSub)
    {
        m_achievementMsg.OnMessage(nSub);
    }

    void NewOperateTip_Event(int nSub)
    {
        m_MainInterfaceMessage.OnMessage(nSub);
    }

    void Raid_Event(int nSub)
    {
        m_RaidMessage.OnMessage(nSub);
    }

    /// <summary>
    /// Shares the raid handler with Raid_Event but uses its scene entry point.
    /// </summary>
    void RaidScene_Event(int nSub)
    {
        m_RaidMessage.OnSceneMessage(nSub);
    }

    void Hunting_Event(int nSub)
    {
        m_huntingMessage.OnMessage(nSub);
    }

    void Festival_Event(int nSub)
    {
        m_FestivalMessage.OnMessage(nSub);
    }

    void Secret_Event(int nSub)
    {
        m_secretMessage.OnMessage(nSub);
    }

    void ShoolLesson_Event(int nSub)
    {
        m_schoolLessonMessage.OnMessage(nSub);
    }

    void School_Event(int nSub)
    {
        // Sub IDs 26 to 28 inclusive go to the guild-worship handler, and every other sub ID goes
        // to the school handler.
        if (nSub >= 26 && nSub <= 28)
            m_GuildWorshipMessage.OnMessage(nSub);
        else
            m_SchoolMessage.OnMessage(nSub);
    }

	void GuildBoss_Event(int nSub)
	{
		m_GuildBossMessage.OnMessage(nSub);
	}

    void Mount_Event(int nSub)
    {
        m_MountMessage.OnMessage(nSub);
    }

    void HeroRoad_Event(int nSub)
    {
        m_heroRoadMsg.OnMessage(nSub);
    }
	void Draw_Event(int nSub)
	{
		m_drawMessage.OnMessage(nSub);
	}
    #endregion
}
