/*
 * Decodes server messages for the black-and-white event and keeps their results in the objects it
 * owns. OnMessage picks a handler by sub-code. Each handler reads fields from
 * m_GameSocket.m_RecvCache in a fixed order and stores them in blackAndWhiteInfo,
 * blackAndWhiteSettle or m_DailyOn. It then calls ReceiveTest.LockMsgMethod with the matching
 * ReceiveState, so anything reading the stored objects sees new values only after the handler has
 * run. The constructor does not set m_GameSocket, so it must be assigned before the first
 * OnMessage call.
 */
using UnityEngine;
using Client;
public class BlackAndWhiteMessage {
    public GameSocket m_GameSocket;
    //阵营类；
    public BlackAndWhiteType blackAndWhiteInfo;
    public BlackAndWhiteSettle blackAndWhiteSettle;
	//日常按钮显示开关
	public DailyOnNode m_DailyOn;

    /// <summary>
    /// The three holder objects are created once here and then reused, so other code can keep
    /// references to them across messages.
    /// </summary>
    public BlackAndWhiteMessage() {
        blackAndWhiteInfo = new BlackAndWhiteType();
        blackAndWhiteSettle = new BlackAndWhiteSettle();
		m_DailyOn = new DailyOnNode ();
    }

    /// <summary>
    /// Sub-codes not listed in the switch are ignored: nothing is read from the cache and no
    /// ReceiveState is signalled.
    /// </summary>
    public void OnMessage(int nSub) {
        Debug.Log("BlackAndWhiteMessage:" + nSub);
        switch (nSub) {
            case (int)BlackAndWhiteMessageCode.BlackAndWhiteReadyTime:
            BlackAndWhiteReadyTime_Event();
                break;
            case (int)BlackAndWhiteMessageCode.BlackAndWhiteInto:
            BlackAndWhiteInto_Event();
            break;
            case (int)BlackAndWhiteMessageCode.BlackAndWhiteStart:
            BlackAndWhiteStart_Event();
            break;
            case (int)BlackAndWhiteMessageCode.BlackAndWhiteState:
            BlackAndWhiteState_Event();
            break;
            case (int)BlackAndWhiteMessageCode.BlackAndWhiteXuanZhan:
            BlackAndWhiteXuanZhan_Event();
            break;
            case (int)BlackAndWhiteMessageCode.PlayerNum:
                BlackAndWhitePlayerNum_Event();
            break;
            case (int)BlackAndWhiteMessageCode.Jifen:
                BlackAndWhiteJifen_Event();
                break;
            case (int)BlackAndWhiteMessageCode.BlackAndWhiteEnd:
                BlackAndWhiteEnd_Event();
                break;
            case (int)BlackAndWhiteMessageCode.Win:
                BlackAndWhiteWin_Event();
                break;
            case (int)BlackAndWhiteMessageCode.BlackAndWhiteLink:
            BlackAndWhiteLink_Event();
                break;
            case (int)BlackAndWhiteMessageCode.End:
                BlackAndWhiteSellet_Event();
                break;
		case (int)BlackAndWhiteMessageCode.DailyOn:
			DailyOn_Event();
			break;
        }
    }
    //处理准备阶段时间
    void BlackAndWhiteReadyTime_Event() {
        // The ready countdown arrives as a short and is widened into surTime. The start and
        // reconnect messages overwrite the same field.
        short readyTime=m_GameSocket.m_RecvCache.ReadShort();
        Debug.Log("readyTime"+readyTime);
        blackAndWhiteInfo.surTime =(int) readyTime;
		ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteUpdateTime);
    }
    //加入活动
    void BlackAndWhiteInto_Event() {
        Debug.Log("BlackAndWhiteInto_Event  参与活动");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        short res = m_GameSocket.m_RecvCache.ReadShort();
        Debug.Log("result:" + res);
        // ground and color follow only when the result is 1. For any other result they are not
        // read and their previous values stay, but the Into state is still signalled.
        if (res == (short)1) {
            short ground = m_GameSocket.m_RecvCache.ReadShort();
            short color = m_GameSocket.m_RecvCache.ReadShort();
            blackAndWhiteInfo.ground = ground;
            blackAndWhiteInfo.color = color;
            Debug.Log("ground:" + ground + "color:" + color);
        }
		ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteInto);
    }
    //开始活动
    void BlackAndWhiteStart_Event() {
        Debug.Log("BlackAndWhiteInto_Event  参与活动");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        short ConTimes = m_GameSocket.m_RecvCache.ReadShort();
        blackAndWhiteInfo.surTime =(int) ConTimes;
        // The start message carries no state of its own, so the handler sets state 2 here itself.
        blackAndWhiteInfo.state = 2;
        Debug.Log("surTime:" + ConTimes);
		ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteStart);
    }
    //改变状态
    void BlackAndWhiteState_Event() {
        Debug.Log("黑白决改变状态  ");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        // These are the same two shorts, in the same order, as the Win message, and both handlers
        // write myWin and doubleWin.
        short Win = m_GameSocket.m_RecvCache.ReadShort();
        short DoubleWin = m_GameSocket.m_RecvCache.ReadShort();
        blackAndWhiteInfo.myWin = Win;
        blackAndWhiteInfo.doubleWin = DoubleWin;
        Debug.Log("winNum" + Win + "doubleWinNum" + DoubleWin);
		ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteState);
    }
    //阵营宣战的对手
    void BlackAndWhiteXuanZhan_Event() {
        Debug.Log("BlackAndWhiteXuanZhan_Event  连胜宣战");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        // BlackAndWhiteType parses the enemy list and replaces playerEnemy with a new array sized
        // by the count in the message.
        blackAndWhiteInfo.ReadXuanZhan(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteXuanZhan);
    }
    //阵营人数
    void BlackAndWhitePlayerNum_Event() {
        Debug.Log("BlackAndWhiteXuanZhan_Event  阵营人数");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        // The black count is read before the white one; swapping these reads would swap the two
        // sides.
        short blackPlayerNum = m_GameSocket.m_RecvCache.ReadShort();
        short whitePlayerNum = m_GameSocket.m_RecvCache.ReadShort();
        Debug.Log("blackPlayerNum"+blackPlayerNum);
        Debug.Log("whitePlayerNum" + whitePlayerNum);
        blackAndWhiteInfo.blackNum = blackPlayerNum;
        blackAndWhiteInfo.whiteNum = whitePlayerNum;
        ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhitePlayerNum);
    }
    //阵营积分
    void BlackAndWhiteJifen_Event() {
        Debug.Log("BlackAndWhiteJifen_Event  阵营积分");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        // Two ints arrive, black first. The End message uses the same layout and writes the same
        // two fields.
        int blackJifen = m_GameSocket.m_RecvCache.ReadInt();
        int whiteJifen = m_GameSocket.m_RecvCache.ReadInt();
        blackAndWhiteInfo.blackJifen = blackJifen;
        blackAndWhiteInfo.whiteJifen = whiteJifen;
        Debug.Log("blackJifen" + blackJifen + "whiteJifen" + whiteJifen);
        ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteJifen);
    }
    //黑白决结束
    void BlackAndWhiteEnd_Event() {
        Debug.Log("BlackAndWhiteJifen_Event  黑白决结束");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        int blackJifen = m_GameSocket.m_RecvCache.ReadInt();
        int whiteJifen = m_GameSocket.m_RecvCache.ReadInt();
        blackAndWhiteInfo.blackJifen = blackJifen;
        blackAndWhiteInfo.whiteJifen = whiteJifen;
        Debug.Log("blackJifen" + blackJifen + "whiteJifen" + whiteJifen);
        ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteEnd);
    }
    //阵营胜利
    void BlackAndWhiteWin_Event() {
        Debug.Log("BlackAndWhiteJifen_Event  黑白决胜场");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        short Win = m_GameSocket.m_RecvCache.ReadShort();
        short DoubleWin = m_GameSocket.m_RecvCache.ReadShort();
        blackAndWhiteInfo.myWin = Win;
        blackAndWhiteInfo.doubleWin = DoubleWin;
        Debug.Log("win" + Win + "doubleWin" + DoubleWin);
        ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteWin);
    }
    //黑白决重连
    void BlackAndWhiteLink_Event() {
        Debug.LogWarning("黑白决重连黑白决重连黑白决重连黑白决重连黑白决重连黑白决重连黑白决重连黑白决重连");
        Debug.Log("BlackAndWhiteLink_Event  黑白决重连");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        // The reconnect message is a full snapshot read in this exact order: two shorts of wins,
        // two int scores, two short player counts and a short remaining time. State and color then
        // arrive as single bytes and are widened into short fields. Reading any field at a
        // different size would shift every field after it.
        short Win = m_GameSocket.m_RecvCache.ReadShort();
        short DoubleWin = m_GameSocket.m_RecvCache.ReadShort();
        int blackJifen = m_GameSocket.m_RecvCache.ReadInt();
        int whiteJifen = m_GameSocket.m_RecvCache.ReadInt();
        short blackPlayerNum = m_GameSocket.m_RecvCache.ReadShort();
        short whitePlayerNum = m_GameSocket.m_RecvCache.ReadShort();
        short surTime = m_GameSocket.m_RecvCache.ReadShort();
        byte state = m_GameSocket.m_RecvCache.ReadByte();
        byte color = m_GameSocket.m_RecvCache.ReadByte();
        blackAndWhiteInfo.myWin = Win;
        blackAndWhiteInfo.doubleWin = DoubleWin;
        blackAndWhiteInfo.blackJifen = blackJifen;
        blackAndWhiteInfo.whiteJifen = whiteJifen;
        blackAndWhiteInfo.blackNum = blackPlayerNum;
        blackAndWhiteInfo.whiteNum = whitePlayerNum;
        blackAndWhiteInfo.surTime = surTime;
        blackAndWhiteInfo.state = state;
        blackAndWhiteInfo.color = color;
        Debug.Log("win" + Win + "doubleWin" + DoubleWin+"blackJifen:"+blackJifen+"whiteJifen:"+whiteJifen+"blackPlayerNum:"+blackPlayerNum+"whitePlayerNum:"+whitePlayerNum+"surTime:"+surTime+"state:"+state+"color:"+color);
        ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteLink);
    }
    //结算
    void BlackAndWhiteSellet_Event()
    {
        Debug.Log("BlackAndWhiteSellet_Event  黑白决结算");
        if (m_GameSocket == null)
            Debug.LogError("m_GameSocket is null");
        // This is the same layout as BlackAndWhiteSettle.Read, a byte then three ints, but it is
        // decoded inline here into the same settle object.
        byte win = m_GameSocket.m_RecvCache.ReadByte();
        int yueli = m_GameSocket.m_RecvCache.ReadInt();
        int yinliang = m_GameSocket.m_RecvCache.ReadInt();
        int heibai = m_GameSocket.m_RecvCache.ReadInt();
        blackAndWhiteSettle.win = win;
        blackAndWhiteSettle.yueli = yueli;
        blackAndWhiteSettle.yinliang = yinliang;
        blackAndWhiteSettle.heibai = heibai;
        Debug.LogWarning("win" + win + "yueli" + yueli + "yinliang" + yinliang + "heibai" + heibai);
        ReceiveTest.LockMsgMethod(ReceiveState.BlackAndWhiteSellet);
    }

	//日常按钮开启
	void DailyOn_Event()
	{
		Debug.LogWarning ("限时玩法开启！！");
		// DailyOnNode reads two shorts, type then state, and that is all this handler reads from
		// the message.
		m_DailyOn.Read (m_GameSocket.m_RecvCache);
		Debug.LogWarning ("界面显示按钮！");
		ReceiveTest.LockMsgMethod (ReceiveState.DailyOn);
	}
}
