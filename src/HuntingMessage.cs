/*
 * Decodes the hunting mode's server messages and publishes them. OnMessage takes a sub-message id
 * and picks a handler. That handler has the matching node read its fields from the socket's
 * receive cache, then usually calls ReceiveTest.LockMsgMethod with a ReceiveState so other code
 * can pick up the filled node. The constructor creates every node once, so each message overwrites
 * the previous values in the same instance. Some handlers also copy values between nodes: start
 * times go into the refresh-time node, and the death-tip toy count goes into the reborn node.
 */
using UnityEngine;

public class HuntingMessage
{
    /// <summary>
    /// Each node holds the last decoded payload of one sub-message. Code that keeps a reference to
    /// a node sees later messages overwrite its fields.
    /// </summary>
    public HuntingReady m_readyNode;
    public HuntingEnter m_enterNode;
    public HuntingStart m_startNode;
    public HuntingChallenge m_challengeNode;
    public HuntingPickBox m_pickBoxNode;
    public HuntingAddHealth m_addHealthNode;
    public HuntingRefreshPeople m_refreshPeople;
    public HuntingRefreshTime m_refreshTime;
    public HuntingCollect m_collectNode;
    public HuntingReborn m_rebornNode;
    public HuntingRefreshReward m_refreshReward;
    public HuntingRefreshPlayer m_refreshPlayer;
    public HuntingEnd m_endNode;
    public HuntingDeadTips m_deadTips;
    /// <summary>
    /// Supplies m_RecvCache to every handler. The constructor does not set it, so it has to be
    /// assigned before the first OnMessage call.
    /// </summary>
    public GameSocket m_GameSocket;

    public HuntingMessage()
    {
        this.m_readyNode = new HuntingReady();
        this.m_enterNode = new HuntingEnter();
        this.m_startNode = new HuntingStart();
        this.m_challengeNode = new HuntingChallenge();
        this.m_pickBoxNode = new HuntingPickBox();
        this.m_addHealthNode = new HuntingAddHealth();
        this.m_refreshPeople = new HuntingRefreshPeople();
        this.m_refreshTime = new HuntingRefreshTime();
        this.m_collectNode = new HuntingCollect();
        this.m_rebornNode = new HuntingReborn();
        this.m_refreshReward = new HuntingRefreshReward();
        this.m_refreshPlayer = new HuntingRefreshPlayer();
        this.m_endNode = new HuntingEnd();
        this.m_deadTips = new HuntingDeadTips();
    }

    /// <summary>
    /// nSub is the sub-message id. Ids 7 and 11 have no case. Like any other unknown id, they only
    /// log a warning and do not read from the receive cache.
    /// </summary>
    public void OnMessage(int nSub)
    {
        switch (nSub)
        {
            case 1:
                this.Ready_Event();
                break;
            case 2:
                this.Enter_Event();
                break;
            case 3:
                this.Start_Event();
                break;
            case 4:
                this.Challenge_Event();
                break;
            case 5:
                this.PickBox_Event();
                break;
            case 6:
                this.AddHealth_Event();
                break;
            case 8:
                this.RefreshPeople_Event();
                break;
            case 9:
                this.RefreshTime_Event();
                break;
            case 10:
                this.Collect_Event();
                break;
            case 12:
                this.Reborn_Event();
                break;
            case 0xd:
                this.RefreshReward_Event();
                break;
            case 14:
                this.RefreshPlayer_Event();
                break;
            case 15:
                this.End_Event();
                break;
            case 0x10:
                this.DeadTips_Event();
                break;
            default:
                UnityEngine.Debug.LogWarning("error case:" + nSub);
                break;
        }
    }

    private void Ready_Event()
    {
        UnityEngine.Debug.Log("Hunting Ready_Event");
        // The countdown is stored before the lock call, so whatever reacts to HuntingReady reads
        // the new value.
        this.m_readyNode.Read(this.m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.HuntingReady);

    }

    private void Enter_Event()
    {
        UnityEngine.Debug.Log("Hunting Enter_Event");
        this.m_enterNode.Read(this.m_GameSocket.m_RecvCache);
        //打开战斗界面
        if (this.m_enterNode.sResult == 1)
        {
            // Only a result of 1 raises HuntingEnter. Any other result is kept in sResult, but
            // nothing is signalled.
            ReceiveTest.LockMsgMethod(ReceiveState.HuntingEnter);
        }
    }

    private void Start_Event()
    {
        UnityEngine.Debug.Log("Hunting Start_Event");
        this.m_startNode.Read(this.m_GameSocket.m_RecvCache);

        // Seeds the refresh-time node from the start payload, then raises HuntingRefreshTime
        // rather than a separate start state. The listener for periodic time refreshes therefore
        // also receives the opening times.
        this.m_refreshTime.sLeftTime = this.m_startNode.sLeftTime;
        this.m_refreshTime.sBoxLeftTime = this.m_startNode.sBoxLeftTime;

        // Once the round starts, the ready countdown is zeroed, so code reading m_readyNode gets 0
        // instead of the last countdown value.
        this.m_readyNode.sCountDownTime = 0;

        ReceiveTest.LockMsgMethod(ReceiveState.HuntingRefreshTime);

    }

    private void Challenge_Event()
    {
        UnityEngine.Debug.Log("Hunting Challenge_Event");
        this.m_challengeNode.Read(this.m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingChallenge);

    }

    private void PickBox_Event()
    {
        UnityEngine.Debug.Log("Hunting PickBox_Event");
        this.m_pickBoxNode.Read(this.m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingPickBox);

    }

    private void AddHealth_Event()
    {
        UnityEngine.Debug.Log("Hunting AddHealth_Event");
        this.m_addHealthNode.Read(this.m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingAddHealth);

    }

    private void RefreshPeople_Event()
    {
        UnityEngine.Debug.Log("Hunting RefreshPeople_Event");
        this.m_refreshPeople.Read(this.m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingRefreshPeople);

    }

    private void RefreshTime_Event()
    {
        UnityEngine.Debug.Log("Hunting RefreshTime_Event");
        this.m_refreshTime.Read(this.m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingRefreshTime);

    }

    private void Collect_Event()
    {
        UnityEngine.Debug.Log("Hunting Collect_Event");
        this.m_collectNode.Read(this.m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingCollect);

    }

    private void Reborn_Event()
    {
        UnityEngine.Debug.Log("Hunting Reborn_Event");
        // Only decodes the payload into m_rebornNode. Unlike most handlers, it raises no
        // ReceiveState, so nothing is signalled after sLeftToy changes.
        this.m_rebornNode.Read(this.m_GameSocket.m_RecvCache);
    }

    private void RefreshReward_Event()
    {
        UnityEngine.Debug.Log("Hunting RefreshReward_Event");
        this.m_refreshReward.Read(this.m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingRefreshReward);

    }

    private void RefreshPlayer_Event()
    {
        UnityEngine.Debug.Log("Hunting RefreshPlayer_Event");
        this.m_refreshPlayer.Read(this.m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.HuntingRefreshPlayer);

    }

    private void End_Event()
    {
        UnityEngine.Debug.Log("Hunting End_Event");
        this.m_endNode.Read(this.m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.HuntingEnd);
    }

    private void DeadTips_Event()
    {
        UnityEngine.Debug.Log("Hunting DeadTips_Event");
        this.m_deadTips.Read(this.m_GameSocket.m_RecvCache);
        // Mirrors the toy count into the reborn node, so sLeftToy holds the death-tip value until
        // a reborn message overwrites it.
        this.m_rebornNode.sLeftToy = this.m_deadTips.sToyNum;


        ReceiveTest.LockMsgMethod(ReceiveState.HuntingDeadTips);
    }

    public void Clear()
    {
        // Resets only the reward and people tallies to zero. The other nodes keep their last
        // decoded values until a message of their own kind replaces them.
        this.m_refreshReward.Clear();
        this.m_refreshPeople.Clear();
    }
}

/// <summary>
/// Payload of sub-message 1: a single short countdown. Start_Event resets it to 0.
/// </summary>
public class HuntingReady
{
    public short sCountDownTime;

    public HuntingReady()
    {
        this.sCountDownTime = 0;
    }

    public void Read(Cache cache)
    {
        this.sCountDownTime = cache.ReadShort();
        UnityEngine.Debug.Log("hunting leftTime:" + this.sCountDownTime);
    }
}

public class HuntingEnter
{
    public short sResult;

    public HuntingEnter()
    {
        this.sResult = 0;
    }

    public void Read(Cache cache)
    {
        // Only a value of 1 makes Enter_Event signal. The value is stored either way.
        this.sResult = cache.ReadShort();
        UnityEngine.Debug.Log("hunting enter:" + this.sResult);
    }
}

public class HuntingStart
{
    public short sLeftTime;
    public short sBoxLeftTime;

    public HuntingStart()
    {
        this.sLeftTime = 0;
        this.sBoxLeftTime = 0;
    }

    public void Read(Cache cache)
    {
        // Both times are read in wire order, start time first. Swapping the two reads would
        // exchange the values that Start_Event copies into m_refreshTime.
        this.sLeftTime = cache.ReadShort();
        this.sBoxLeftTime = cache.ReadShort();

        UnityEngine.Debug.Log(string.Concat(new object[] { "hunting start:leftTime:", this.sLeftTime, " boxLeftTime:", this.sBoxLeftTime }));
    }
}

public class HuntingChallenge
{
    public short sResult;

    public HuntingChallenge()
    {
        this.sResult = 0;
    }

    public void Read(Cache cache)
    {
        this.sResult = cache.ReadShort();
        UnityEngine.Debug.Log("hunting challenge result:" + this.sResult);
    }
}

/// <summary>
/// Payload of sub-message 5: a short result followed by a short remaining time. Each Read consumes
/// exactly two shorts from the cache.
/// </summary>
public class HuntingPickBox
{
    public short sResult;
    public short sLeftTime;

    public HuntingPickBox()
    {
        this.sResult = 0;
        this.sLeftTime = 0;
    }

    public void Read(Cache cache)
    {
        // The result must be read before the time, because each ReadShort advances the shared
        // cache.
        this.sResult = cache.ReadShort();
        this.sLeftTime = cache.ReadShort();

        UnityEngine.Debug.Log(string.Concat(new object[] { "HuntingPickBox result:", this.sResult, " leftTime:", this.sLeftTime }));
    }
}

public class HuntingAddHealth
{
    public short sResult;

    public HuntingAddHealth()
    {
        this.sResult = 0;
    }

    public void Read(Cache cache)
    {
        this.sResult = cache.ReadShort();

        UnityEngine.Debug.Log("HuntingAddHealth result:" + this.sResult);
    }
}

/// <summary>
/// Payload of sub-message 8: an int tally followed by a short live count. HuntingMessage.Clear
/// resets both to 0 through Clear.
/// </summary>
public class HuntingRefreshPeople
{
    public int nBWNum;
    public short sLiveNum;

    public HuntingRefreshPeople()
    {
        this.nBWNum = 0;
        this.sLiveNum = 0;
    }

    public void Read(Cache cache)
    {
        // The int comes before the short. Reading both as shorts would leave two bytes of the int
        // in the cache and misalign everything after.
        this.nBWNum = cache.ReadInt();
        this.sLiveNum = cache.ReadShort();

        UnityEngine.Debug.Log(string.Concat(new object[] { "HuntingRefreshPeople bw:", this.nBWNum, " liveNum:", this.sLiveNum }));
    }

    public void Clear()
    {
        this.nBWNum = 0;
        this.sLiveNum = 0;
    }
}

/// <summary>
/// Holds the round's remaining times. Both sub-message 9 and Start_Event fill it, so it always
/// reflects whichever arrived last.
/// </summary>
public class HuntingRefreshTime
{
    public short sLeftTime;
    public short sBoxLeftTime;

    public HuntingRefreshTime()
    {
        this.sLeftTime = 0;
        this.sBoxLeftTime = 0;
    }

    public void Read(Cache cache)
    {
        this.sLeftTime = cache.ReadShort();
        this.sBoxLeftTime = cache.ReadShort();

        UnityEngine.Debug.Log(string.Concat(new object[] { "HuntingRefreshTime", this.sLeftTime, " boxLeftTime:", this.sBoxLeftTime }));
    }
}

public class HuntingCollect
{
    public short sLeftTime;

    public HuntingCollect()
    {
        this.sLeftTime = 0;
    }

    /// <summary>
    /// Payload of sub-message 10: a single short remaining time.
    /// </summary>
    public void Read(Cache cache)
    {
        this.sLeftTime = cache.ReadShort();

        UnityEngine.Debug.Log("HuntingCollect" + this.sLeftTime);
    }
}

public class HuntingReborn
{
    public short sLeftToy;

    public HuntingReborn()
    {
        this.sLeftToy = 0;
    }

    /// <summary>
    /// Reads a single short. DeadTips_Event can also set sLeftToy, and whichever write happens
    /// later wins.
    /// </summary>
    public void Read(Cache cache)
    {
        this.sLeftToy = cache.ReadShort();

        UnityEngine.Debug.Log("HuntingReborn" + this.sLeftToy);
    }
}

/// <summary>
/// Running reward totals from sub-message 13: two ints. The fields are zeroed by Clear, which
/// HuntingMessage.Clear calls.
/// </summary>
public class HuntingRefreshReward
{
    public int nScore;
    public int nBoxNum;

    public HuntingRefreshReward()
    {
        this.nScore = 0;
        this.nBoxNum = 0;
    }

    public void Read(Cache cache)
    {
        this.nScore = cache.ReadInt();
        this.nBoxNum = cache.ReadInt();

        UnityEngine.Debug.Log(string.Concat(new object[] { "HuntingRefreshReward", this.nScore, " boxNum:", this.nBoxNum }));
    }

    public void Clear()
    {
        this.nScore = 0;
        this.nBoxNum = 0;
    }
}

/// <summary>
/// Full map snapshot from sub-message 14: a short-prefixed list of players followed by a
/// short-prefixed list of boxes.
/// </summary>
public class HuntingRefreshPlayer
{
    public short sPlayerNum = 0;
    public System.Collections.Generic.List<ChallengePlayer> playerList = new System.Collections.Generic.List<ChallengePlayer>();
    public short sBoxNum = 0;
    public System.Collections.Generic.List<BoxInfo> boxList = new System.Collections.Generic.List<BoxInfo>();

    public void Read(Cache cache)
    {
        // Both lists are cleared and rebuilt on every read, so entries from an earlier snapshot
        // never linger. A count of 0 or a negative count leaves the list empty. For example, a
        // player count of 2 and a box count of 3 read two ChallengePlayer records, then the box
        // count, then three BoxInfo records.
        this.sPlayerNum = cache.ReadShort();

        this.playerList.Clear();
        for (short i = 0; i < this.sPlayerNum; i++)
        {
            ChallengePlayer data = new ChallengePlayer();
            data.Read(cache);
            this.playerList.Add(data);
        }

        // The box count sits right after the last player record. It is only read correctly if
        // every ChallengePlayer.Read consumed exactly its record's bytes.
        this.sBoxNum = cache.ReadShort();

        this.boxList.Clear();
        for (short i = 0; i < this.sBoxNum; i++)
        {
            BoxInfo data = new BoxInfo();
            data.Read(cache);
            this.boxList.Add(data);
        }

        UnityEngine.Debug.Log(string.Concat(new object[] { "HuntingRefreshPlayer Num:", this.sPlayerNum, " boxNum:", this.sBoxNum }));
    }

    /// <summary>
    /// One player entry. Read consumes an int id, a short job, a string name, a short level, two
    /// int coordinates and a byte state, in that order.
    /// </summary>
    public class ChallengePlayer
    {
        public int nID;
        public short sJob;
        public string strName;
        public short sLevel;
        public int nPosX;
        public int nPosY;
        public byte bState;

        public ChallengePlayer()
        {
            this.nID = 0;
            this.sJob = 1;
            this.strName = string.Empty;
            this.sLevel = 1;
            this.nPosX = 0;
            this.nPosY = 0;
            this.bState = 0;
        }

        public void Read(Cache cache)
        {
            this.nID = cache.ReadInt();
            this.sJob = cache.ReadShort();
            this.strName = cache.ReadString();
            this.sLevel = cache.ReadShort();
            this.nPosX = cache.ReadInt();
            this.nPosY = cache.ReadInt();
            this.bState = cache.ReadByte();
        }
    }

    /// <summary>
    /// One box entry: an int id, two int coordinates and a byte state, read in that order.
    /// </summary>
    public class BoxInfo
    {
        public int nID;
        public int nPosX;
        public int nPosY;
        public byte bState;

        public BoxInfo()
        {
            this.nID = 0;
            this.nPosX = 0;
            this.nPosY = 0;
            this.bState = 0;
        }

        public void Read(Cache cache)
        {
            this.nID = cache.ReadInt();
            this.nPosX = cache.ReadInt();
            this.nPosY = cache.ReadInt();
            this.bState = cache.ReadByte();
        }
    }
}

/// <summary>
/// Round result from sub-message 15: a short result followed by four ints.
/// </summary>
public class HuntingEnd
{
    public short sResult;
    public int nRewardAll;
    public int nPeopleNum;
    public int nScore;
    public int nBoxNum;

    public HuntingEnd()
    {
        this.sResult = 0;
        this.nRewardAll = 0;
        this.nPeopleNum = 0;
        this.nScore = 0;
        this.nBoxNum = 0;
    }

    public void Read(Cache cache)
    {
        // The order is the wire order: result, total reward, people count, score, box count. Each
        // read advances the cache, so the order cannot change.
        this.sResult = cache.ReadShort();
        this.nRewardAll = cache.ReadInt();
        this.nPeopleNum = cache.ReadInt();
        this.nScore = cache.ReadInt();
        this.nBoxNum = cache.ReadInt();


        UnityEngine.Debug.Log(string.Concat(new object[] { "hunting end result:", this.sResult, " reward:", this.nRewardAll, " people:", this.nPeopleNum, " score:", this.nScore, " box:", this.nBoxNum }));
    }
}

/// <summary>
/// Payload of sub-message 16: a single short toy count. DeadTips_Event copies it into the reborn
/// node.
/// </summary>
public class HuntingDeadTips
{
    public short sToyNum;

    public HuntingDeadTips()
    {
        this.sToyNum = 0;
    }

    /// <summary>
    /// Unlike the other nodes, this Read logs nothing.
    /// </summary>
    public void Read(Cache cache)
    {
        this.sToyNum = cache.ReadShort();
    }
}
