/*
 * Decodes the server's quest messages and keeps the client's quest state in step with them.
 * TaskMessage.OnMessage picks a handler by sub-code. Each handler reads its fields in a fixed
 * order from m_GameSocket.m_RecvCache, then writes them into the TaskContainer at
 * m_GameSocket.taskCon or into a reusable node. Most handlers then pass a ReceiveState to
 * ReceiveTest.LockMsgMethod. TaskContainer holds seven main-quest slots indexed by quest type
 * minus one, an id-sorted side-quest list, four tavern entries and a type-sorted daily list, while
 * TaskManageNode joins a slot's server state to its template from MainScript.GetDataBase.task.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaskMessage
{
    /// <summary>
    /// Set, together with battleType, when a completion arrives while BattleHandle.m_bBattleState
    /// is true; nothing in this class resets it.
    /// </summary>
    public bool battleComplete;

    public QUESTTYPE battleType;

    /// <summary>
    /// These nodes are created once and reused: each matching message overwrites their fields in
    /// place, so a reference kept across messages sees the latest values.
    /// </summary>
    public TaskInfoNode m_taskInfoNode = null;
    public AcceptTaskNode m_AcceptTaskNode = null;
    public TaskCompleteNode m_CompleteTaskNode = null;
    public SubmitTaskNode m_submitTaskNode = null;
    public TaskDailyNode m_dailyUpdateNode = null;
    public TaskDailySubmit m_dailySubmitNode = null;

    /// <summary>
    /// Must be assigned before OnMessage runs, since every handler reads from its m_RecvCache and
    /// most write into its taskCon.
    /// </summary>
    public GameSocket m_GameSocket;

    public bool ifFastFinish;

    public TaskMessage()
    {
        m_taskInfoNode = new TaskInfoNode();
        m_AcceptTaskNode = new AcceptTaskNode();
        m_CompleteTaskNode = new TaskCompleteNode();
        m_submitTaskNode = new SubmitTaskNode();
        m_dailyUpdateNode = new TaskDailyNode();
        m_dailySubmitNode = new TaskDailySubmit();
    }

    /// <summary>
    /// Dispatches one message by its sub-code; a code without a case falls to default, where
    /// nothing is read or changed.
    /// </summary>
    public void OnMessage(int nSub)
    {
		Debug.Log ("TaskMessage:" + nSub);

        switch (nSub)
        {
            //任务信息
            case 0:
                //读取
                TaskInfo_Event();
                break;
            //任务接取
            case 3:
                //读取
                TaskAccept_Event();
                break;
            //任务完成
            case 6:
                //读取
                TaskComplete_Event();
                break;
            //任务提交
            case 4:
                //读取
                TaskSunmit_Event();
                break;
            //酒吧接收任务信息响应
            case 12:
                WantedInfo_Event();
                break;
            //酒吧更新任务信息响应
            case 13:
                WantedRefresh_Event();
                break;
            //取消酒吧任务
            case 14:
                Wantedfail_Event();
                break;
            //飞山任务 回答问题
            case 15:
                ThuggerAnswer_Event();
                break;
            //日常任务信息
            case 16:
                DailyInfo_Event();
                break;
            //更新日常任务信息
            case 17:
                DailyUpdate_Event();
                break;
            //日常任务提交
            case 18:
                DailySubmit_Event();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 任务信息
    /// </summary>
    private void TaskInfo_Event()
    {
        Debug.Log("任务信息30000");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        //读取
        m_GameSocket.taskCon.LoadTask(m_GameSocket.m_RecvCache);

		ReceiveTest.LockMsgMethod(ReceiveState.TaskInfo);
    }

    /// <summary>
    /// 任务接取
    /// </summary>
    private void TaskAccept_Event()
    {
		Debug.Log("TaskAccept_Event  ++++++收到接受任务+++++++++");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        //读取
        int acceptResult = m_GameSocket.m_RecvCache.ReadShort();

        Debug.Log("任务接取响应: " + acceptResult);
        if (acceptResult == 0)
        {
            m_AcceptTaskNode.Read(m_GameSocket.m_RecvCache);

            // The slot is chosen by quest type minus one, so a type whose value is 1 lands in
            // taskList[0]. Set copies the fields into the existing slot object; monsterNum becomes
            // 0 from AcceptTaskNode.Read while the slot keeps its old monsterId array.
            m_GameSocket.taskCon.taskList[(int)m_AcceptTaskNode.nType - 1].Set(m_AcceptTaskNode);
            if (m_AcceptTaskNode.nType == QUESTTYPE.THUGGERY)
            {
                // For THUGGERY the remaining time is also written to taskList[3], the slot whose
                // monster list ThuggerAnswer_Event fills.
                m_GameSocket.taskCon.taskList[3].surTime = m_AcceptTaskNode.surTime;
            }
            // The state is forced to ACCEPTED here, overriding the state the message carried.
            m_GameSocket.taskCon.taskList[(int)m_AcceptTaskNode.nType - 1].nState = QUESTSTATUS.ACCEPTED;

			ReceiveTest.LockMsgMethod(ReceiveState.TaskAccep);
        }
        else
        {
            Debug.LogError("任务接取失败+" + acceptResult);
        }
    }

    /// <summary>
    /// 任务完成
    /// </summary>
    private void TaskComplete_Event()
    {
		Debug.Log("TaskComplete_Event 完成任务");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        //读取
        m_CompleteTaskNode.Read(m_GameSocket.m_RecvCache);

        // A completion may name a side quest or a main quest: the id is looked up among side
        // quests first, and only when absent is the main slot for the type used. Example: an id
        // not in subTaskList with type value 2 resolves to taskList[1].
        TaskManageNode quest = m_GameSocket.taskCon.GetSubTask(m_CompleteTaskNode.id);
        if (quest == null)
        {
            quest = m_GameSocket.taskCon.taskList[(int)m_CompleteTaskNode.type - 1];
        }

        Debug.Log("id:" + m_CompleteTaskNode.id + "type:" + m_CompleteTaskNode.type + "taskState:"+m_CompleteTaskNode.taskState);

        // During battle the state is taken as sent, the type is remembered and the method returns
        // before LockMsgMethod; outside battle the state becomes COMPLETED whatever taskState
        // says.
        if(BattleHandle.m_bBattleState)
        {
            Debug.Log("######战斗状态完成任务#####");
            battleComplete = true;
            battleType = m_CompleteTaskNode.type;
            quest.nState = m_CompleteTaskNode.taskState;

            return;
        }
        else
        {
            quest.nState = QUESTSTATUS.COMPLETED;
        }

		ReceiveTest.LockMsgMethod(ReceiveState.TaskCompleted);
    }

    /// <summary>
    /// 任务提交
    /// </summary>
    private void TaskSunmit_Event()
    {
		Debug.Log("++++++++++++提交任务++++++++");
		Debug.Log("TaskSunmit_Event  提交任务");
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        //读取
        int sunmitResult = m_GameSocket.m_RecvCache.ReadByte();
        Debug.Log("result" + sunmitResult);
        if (sunmitResult == 0)
        {
            // The submitted id and type are only stored in m_submitTaskNode; no container state
            // changes here.
            m_submitTaskNode.Read(m_GameSocket.m_RecvCache);
            Debug.Log(" result" + sunmitResult + "id"+m_submitTaskNode.id+"type"+m_submitTaskNode.type);

			ReceiveTest.LockMsgMethod(ReceiveState.TaskSum);
        }
        else
        {
            Debug.LogError("完成任务错误" + sunmitResult);
        }
    }

    /// <summary>
    /// 酒吧接收响应任务信息
    /// </summary>
    private void WantedInfo_Event()
    {
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }
        // Fills all four tavern entries plus the tavern timers and counters in taskCon.
        m_GameSocket.taskCon.LoadWentedInfo(m_GameSocket.m_RecvCache);

		ReceiveTest.LockMsgMethod(ReceiveState.WantedInfo);
    }

    /// <summary>
    /// 酒吧任务更新信息响应
    /// </summary>
    private void WantedRefresh_Event()
    {
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }
        m_GameSocket.taskCon.LoadWentedInfo(m_GameSocket.m_RecvCache);

        // The refresh is reported only when the first tavern entry has a nonzero id after reading;
        // otherwise the data is stored without calling LockMsgMethod.
        if (m_GameSocket.taskCon.wantedInfo[0].id != 0)
        {
			ReceiveTest.LockMsgMethod(ReceiveState.WantedRefresh);
        }
    }

    /// <summary>
    /// 放弃任务
    /// </summary>
    private void Wantedfail_Event()
    {
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }
        // A nonzero result is logged as an error, but WantedFail is reported either way.
        byte result = m_GameSocket.m_RecvCache.ReadByte();
        if(result != 0)
        {
            Debug.LogError("放弃任务出错");
        }
		Debug.Log("result" + result);
		ReceiveTest.LockMsgMethod(ReceiveState.WantedFail);
    }

    /// <summary>
    /// 飞山任务 需回答问题
    /// </summary>
    private void ThuggerAnswer_Event()
    {
        if (m_GameSocket == null)
        {
            Debug.LogError("m_GameSocket is null");
        }

        // Layout is a short count followed by that many int monster ids; a count of 0 stores an
        // empty array.
        short monsterNum = m_GameSocket.m_RecvCache.ReadShort();
        Debug.Log("monsterNum:" + monsterNum);
        int[] monsterId = new int[monsterNum];
        for (int i = 0; i < monsterNum; i++)
        {
            monsterId[i] = m_GameSocket.m_RecvCache.ReadInt();
            Debug.Log("monster" + i + ":" + monsterId[i]);
        }
        // Stored in the fourth main slot, replacing its monster count and list.
        m_GameSocket.taskCon.taskList[3].monsterNum = monsterNum;
        m_GameSocket.taskCon.taskList[3].monsterId = monsterId;

        ReceiveTest.LockMsgMethod(ReceiveState.ThuggerAnswer);
    }

    /// <summary>
    /// 日常任务信息
    /// </summary>
    private void DailyInfo_Event()
    {
        Debug.Log("日常任务信息30016");
        // Replaces the whole daily list with the message contents, sorted by type.
        m_GameSocket.taskCon.dailyTask.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.TaskDailyInfo);
    }

    /// <summary>
    /// 日常任务更新
    /// </summary>
    private void DailyUpdate_Event()
    {
        Debug.Log("DailyUpdate_Event");

        // The update stays in m_dailyUpdateNode; TaskDailyInfo.UpdateInfo is the method that
        // copies a node into the daily entry with the same id.
        m_dailyUpdateNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.TaskDailyUpdate);
    }

    /// <summary>
    /// 日常任务提交
    /// </summary>
    private void DailySubmit_Event()
    {
        Debug.Log("DailySubmit_Event");

        // Only decoded and reported; taskCon.dailyTask is not changed here.
        m_dailySubmitNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.TaskDailySubmit);
    }
}

/// <summary>
/// 任务信息
/// </summary>
public class TaskInfoNode
{
    /// <summary>
    /// 任务类型
    /// </summary>
    public QUESTTYPE nType;
    /// <summary>
    /// 任务ID
    /// </summary>
    public int nid;
    /// <summary>
    /// 任务状态
    /// </summary>
    public QUESTSTATUS nState;

    public TaskInfoNode()
    { 
        
    }

    /// <summary>
    /// Reads an int id, then a short type and a short state, each cast straight to its enum without
    /// a range check.
    /// </summary>
    public void Read(Cache cache)
    {
        nid = cache.ReadInt();
        nType = (QUESTTYPE)cache.ReadShort();
        nState = (QUESTSTATUS)cache.ReadShort();
    }
}

/// <summary>
/// 任务接取
/// </summary>
public class AcceptTaskNode
{
    /// <summary>
    /// 任务接取成功
    /// </summary>
    public short sResult;
    /// <summary>
    /// 任务ID
    /// </summary>
    public int nid;
    /// <summary>
    /// 任务类型
    /// </summary>
    public QUESTTYPE nType;    
    /// <summary>
    /// 任务状态
    /// </summary>
    public QUESTSTATUS nState;
    public byte taskCount;
    public byte taskColor;
    public int surTime;
    public int anhaoNpc;
    public short monsterNum;

    public AcceptTaskNode()
    {
        
    }

    /// <summary>
    /// Reads the same leading fields as TaskManageNode.Read (id, type, state, count, color,
    /// remaining time, NPC) but no monster list, setting monsterNum to 0 instead.
    /// </summary>
    public void Read(Cache cache)
    {
        nid = cache.ReadInt();
        nType = (QUESTTYPE)cache.ReadShort();
        nState = (QUESTSTATUS)cache.ReadShort();
        taskCount = cache.ReadByte();
        taskColor = cache.ReadByte();
        surTime = cache.ReadInt();
        anhaoNpc = cache.ReadInt();
        Debug.Log("id:" + nid + "type:" + nType+ "state:" + nState+ "taskCount:" + taskCount+ "taskColor:" + taskColor+ "surTime:" + surTime+ "anhaoNpc:" + anhaoNpc);
        monsterNum = 0;
        Debug.Log(sResult);
    }
}

/// <summary>
/// 任务完成
/// </summary>
public class TaskCompleteNode
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int id;
    /// <summary>
    /// 任务类型
    /// </summary>
    public QUESTTYPE type;

    public QUESTSTATUS taskState;

    public TaskCompleteNode()
    { 

    }

    /// <summary>
    /// Order on the wire is int id, short type, short state.
    /// </summary>
    public void Read(Cache cache)
    {
        id = cache.ReadInt();
        type = (QUESTTYPE)cache.ReadShort();
        taskState = (QUESTSTATUS)cache.ReadShort();
    }
}

/// <summary>
/// 任务提交
/// </summary>
public class SubmitTaskNode
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int id;
    /// <summary>
    /// 任务类型
    /// </summary>
    public QUESTTYPE type;

    public SubmitTaskNode()
    {

    }

    /// <summary>
    /// Reads an int id and a short type; the result byte before them is read by TaskSunmit_Event.
    /// </summary>
    public void Read(Cache cache)
    {
        id = cache.ReadInt();
        type = (QUESTTYPE)cache.ReadShort();
    }
}

/// <summary>
/// Holds a copy of one quest template row, filled by ReadTask from MainScript.GetDataBase.task.
/// </summary>
public class TaskNode
{
    public int m_nId;         //任务ID
    public int m_nType;       //任务类型
    public string m_strTaskname; //任务名称
    public int m_nTasklevel;  //任务等级
    public int m_nAid;        //A选项
    public int m_nBid;        //B选项
    public int m_nGetnpc;     //领取任务NPC
    public int m_nSubmitnpc;  //提交任务NPC
    public string m_strGetoption; //领取任务选项
    public string m_strGetdes;  //领取任务描述 
    public string m_strSubmitdes;   //交任务描述
    public string m_strObjectdes;   //任务目标简要
    public string m_strBoxdes;      //宝箱对话
    public string m_strPaddes;      //二次对话
    public int m_nParone;           //参数1
    public int m_nPartwo;           //参数2
    public int m_nParthree;         //参数3
    /// <summary>
    /// Holds three parsed integers; ReadTask either fills them from the template text or replaces
    /// the array with zeros.
    /// </summary>
    public int[] m_nParfour = new int[3];       //参数4
    public int m_nExperrew;         //经验奖励
    public int m_nGoldrew;          //金钱奖励
    public int m_nSilverrew;        //银币奖励
    public int m_nCulturerew;       //花纹奖励
    public int m_nExperiencerew;    //历练奖励
    public int m_nTokenrew;         //图谱奖励
    public int m_nXueYu;            //学识奖励
    public int[] m_nItemone = new int[3];     //物品奖励1
    public int[] m_nItemtwo = new int[3];     //物品奖励2
    public int[] m_nItemthree = new int[3];   //物品奖励3
    public int[] m_nItemfour = new int[3];    //物品奖励4
    public int m_practice;          //体力消耗
    public int m_nPartnerlock;      //同伴锁定
    public int[] m_nSkilllock;     //技能锁定
    public int m_nStorypront1;      //剧情提示开始
    public int m_nStorynum1;        //剧情提示开始时间
    public int m_nStorypront2;      //剧情提示结束
    public int m_nStorynum2;        //剧情提示结束时间
    public int m_nTeachid;          //指引ID


    public TaskNode()
    {

    }

    /// <summary>
    /// Removes every '[' and ']' so a bracketed list can be split; for example "[1，2，3]" becomes
    /// "1，2，3".
    /// </summary>
    public string stringHandle(string str)
    {
        string newstr = str.Replace("[", string.Empty).Replace("]", string.Empty);
        return newstr;
    }

    /// <summary>
    /// 读取任务
    /// </summary>
    /// <param name="id">任务ID</param>
    public void ReadTask(int id)
    {
        // An unknown id leaves every field as it was, so a reused TaskNode keeps data from the
        // quest it held before.
        if (MainScript.GetDataBase.task.ContainsKey(id))
        {
            BaseTaskTemplate bt = MainScript.GetDataBase.task[id];

            this.m_nId = bt.m_nId;
            this.m_nType = bt.m_nType;
            this.m_strTaskname = bt.m_strTaskname;
            this.m_nTasklevel = bt.m_nTasklevel;
            this.m_nAid = bt.m_nAid;
            this.m_nBid = bt.m_nBid;
            this.m_nGetnpc = bt.m_nGetnpc;
            this.m_nSubmitnpc = bt.m_nSubmitnpc;
            this.m_strGetoption = bt.m_strGetoption;
            this.m_strGetdes = bt.m_strGetdes;
            this.m_strSubmitdes = bt.m_strSubmitdes;
            this.m_strObjectdes = bt.m_strObjectdes;
            this.m_strBoxdes = bt.m_strBoxdes;
            this.m_strPaddes = bt.m_strPaddes;
            this.m_nParone = bt.m_nParone;
            this.m_nPartwo = bt.m_nPartwo;
            this.m_nParthree = bt.m_nParthree;
            // The template value is text: when it has at least three characters it is split on the
            // full-width comma '，' and the first three pieces are parsed, so "[4，0，9]" gives {4,
            // 0, 9}. Text with fewer than three pieces throws IndexOutOfRangeException, and a
            // non-numeric piece makes int.Parse throw FormatException.
            if (bt.m_nParfour.Length >= 3)
            {
                string[] parfour = this.stringHandle(bt.m_nParfour).Split('，');
                for (int i = 0; i < 3; i++)
                {
                    this.m_nParfour[i] = int.Parse(parfour[i]);
                }
            }
            else
            {
                // Shorter text gets a new all-zero array rather than zeroing the old one, so a
                // reference taken earlier to m_nParfour keeps its old values.
                this.m_nParfour = new int[3];
            }
            this.m_nExperrew = bt.m_nExperrew;
            this.m_nGoldrew = bt.m_nGoldrew;
            this.m_nSilverrew = bt.m_nSilverrew;
            this.m_nCulturerew = bt.m_nCulturerew;
            this.m_nExperiencerew = bt.m_nExperiencerew;
            this.m_nTokenrew = bt.m_nTokenrew;
            this.m_practice = bt.m_nPractice;
            this.m_nPartnerlock = bt.m_nPartnerlock;
            this.m_nStorypront1 = bt.m_nStoryPront1;
            this.m_nStorynum1 = bt.m_nStoryNum1;
            this.m_nStorypront2 = bt.m_nStoryPront2;
            this.m_nStorynum2 = bt.m_nStoryNum2;
            this.m_nTeachid = bt.m_nTeachid;
        }
    }
}

public class TaskReward
{
    public int m_nExperrew;         //经验奖励
    public int m_nGoldrew;          //金钱奖励
    public int m_nSilverrew;        //银币奖励
    public int m_nCulturerew;       //花纹奖励
    public int m_nExperiencerew;    //历练奖励
    public int m_nTokenrew;         //图谱奖励
    public int m_nXueYu;            //学识奖励

    public int m_practice;          //体力消耗

    public TaskReward()
    { 

    }

    /// <summary>
    /// Copies the reward amounts and the stamina cost out of the template; ReadTemplate calls it
    /// after setting baseTask.
    /// </summary>
    public void read(BaseTaskTemplate baseTask)
    {
        m_nExperrew = baseTask.m_nExperrew;
        m_nGoldrew = baseTask.m_nGoldrew;
        m_nSilverrew = baseTask.m_nSilverrew;
        m_nCulturerew = baseTask.m_nCulturerew;
        m_nExperiencerew = baseTask.m_nExperiencerew;
        m_nTokenrew = baseTask.m_nTokenrew;

        m_practice = baseTask.m_nPractice;
    }
}

public class TaskManageNode : IComparer<TaskManageNode>
{
    public int nid;         //任务HD
    public QUESTTYPE nType; //任务类型
    public QUESTSTATUS nState; //任务状态
    public byte taskCount;
    public byte taskColor;
    public int surTime;     //飞山任务剩余时间 跑环日常任务剩余时间
    public int anhaoNpc;    //未字一百四暗号NPC
    public short monsterNum;  //暗号怪物数量
    public int[] monsterId; //暗号怪物
    public QUESTTARGETTYPE nTarType; //任务目标类型
    public BaseTaskTemplate baseTask;  //静态数据信息
    public TaskReward taskReward;  //奖励信息

    /// <summary>
    /// Starts with id 0 and states NONE, so ReadTemplate returns early until an id is set.
    /// </summary>
    public TaskManageNode()
    {
        Clear();

        taskReward = new TaskReward();
        baseTask = new BaseTaskTemplate();
    }

    /// <summary>
    /// Full server layout of one quest: int id, short type, short state, byte count, byte color,
    /// int remaining time, int NPC, short monster count, then that many int monster ids. Each call
    /// creates a fresh monsterId array.
    /// </summary>
    public void Read(Cache cache)
    {
        nid = cache.ReadInt();
        nType = (QUESTTYPE)cache.ReadShort();
        nState = (QUESTSTATUS)cache.ReadShort();
        taskCount = cache.ReadByte();
        taskColor = cache.ReadByte();
        surTime = cache.ReadInt();
        anhaoNpc = cache.ReadInt();
        monsterNum = cache.ReadShort();
        monsterId = new int[monsterNum];
        for (int i = 0; i < monsterNum; i++)
        {
            monsterId[i] = cache.ReadInt();
        }
    }

    /// <summary>
    /// Same layout as Read without the trailing monster list; monsterNum becomes 0 and monsterId
    /// keeps its previous array.
    /// </summary>
    public void AcceptRead(Cache cache)
    {
        nid = cache.ReadInt();
        nType = (QUESTTYPE)cache.ReadShort();
        nState = (QUESTSTATUS)cache.ReadShort();
        taskCount = cache.ReadByte();
        taskColor = cache.ReadByte();
        surTime = cache.ReadInt();
        anhaoNpc = cache.ReadInt();
        Debug.Log("id:" + nid + "type:" + nType + "state:" + nState + "taskCount:" + taskCount + "taskColor:" + taskColor + "surTime:" + surTime + "anhaoNpc:" + anhaoNpc);
        monsterNum = 0;
    }

    /// <summary>
    /// 读取任务静态模板数据
    /// </summary>
    public void ReadTemplate()
    {
        // An id of 0 or below marks an empty slot, and baseTask, nTarType and taskReward are then
        // left as they were.
        if (nid <= 0)
        {
            return;
        }

        if (!MainScript.GetDataBase.task.ContainsKey(nid))
        {
            Debug.LogError("找不到该配置表ID：" + nid);
            return;
        }

        // Target type and rewards are derived from this template, so this method must run again
        // whenever nid changes for them to match.
        baseTask = MainScript.GetDataBase.task[nid];

        CheckQuestTargeType();
        taskReward.read(baseTask);
    }

    public void ReadRew()
    {
        if (nType == QUESTTYPE.WANTED)
        {
        }
    }

    /// <summary>
    /// Copies the server fields only; baseTask, taskReward, nTarType and monsterId are untouched,
    /// so ReadTemplate is needed afterwards to match the new id.
    /// </summary>
    public void Set(AcceptTaskNode Node)
    {
        this.nid = Node.nid;
        this.nType = Node.nType;
        this.nState = Node.nState;
        this.taskCount = Node.taskCount;
        this.taskColor = Node.taskColor;
        this.surTime = Node.surTime;
        this.anhaoNpc = Node.anhaoNpc;
        this.monsterNum = Node.monsterNum;
    }

    /// <summary>
    /// Unlike the overload above, this one also takes monsterId, sharing the same array object with
    /// the source node.
    /// </summary>
    public void Set(TaskManageNode Node)
    {
        this.nid = Node.nid;
        this.nType = Node.nType;
        this.nState = Node.nState;
        this.taskCount = Node.taskCount;
        this.taskColor = Node.taskColor;
        this.surTime = Node.surTime;
        this.anhaoNpc = Node.anhaoNpc;
        this.monsterNum = Node.monsterNum;
        this.monsterId = Node.monsterId;
    }

    /// <summary>
    /// 判断任务目标类型
    /// </summary>
    public void CheckQuestTargeType()
    {
        // The first nonzero parameter wins, in the order one, two, three, and all zero means MOVE.
        // Example: Parone 0, Partwo 7, Parthree 3 gives KILL_MONSTER.
        if (baseTask.m_nParone != 0)
        {
            nTarType = QUESTTARGETTYPE.DIALOG;
        }
        else if (baseTask.m_nPartwo != 0)
        {
            nTarType = QUESTTARGETTYPE.KILL_MONSTER;
        }
        else if (baseTask.m_nParthree != 0)
        {
            nTarType = QUESTTARGETTYPE.COLLECT_ITEM;
        }
        else
        {
            nTarType = QUESTTARGETTYPE.MOVE;
        }
    }

    /// <summary>
    /// Resets only id, state and target type; type, template, rewards and the other fields survive
    /// until overwritten.
    /// </summary>
    public void Clear()
    {
        nid = 0;
        nState = QUESTSTATUS.NONE;
        nTarType = QUESTTARGETTYPE.NONE;
    }

    /// <summary>
    /// Orders by id ascending; LoadTask passes a new instance of this class as the comparer.
    /// </summary>
    public int Compare(TaskManageNode t1, TaskManageNode t2)
    {
        return t1.nid.CompareTo(t2.nid);
    }

    /// <summary>
    /// An NPC counts when it gives a quest in CAN_ACCEPT, is parameter one of an accepted DIALOG
    /// quest, or is the submit NPC of a completed quest. Any other state, such as NONE, gives
    /// false.
    /// </summary>
    public bool IsNpcInTask(int npcId)
    {
        if (nState == QUESTSTATUS.CAN_ACCEPT && baseTask.m_nGetnpc == npcId)
        {
            return true;
        }

        if (nState == QUESTSTATUS.ACCEPTED && nTarType == QUESTTARGETTYPE.DIALOG && baseTask.m_nParone == npcId)
        {
            return true;
        }

        if (nState == QUESTSTATUS.COMPLETED && npcId == baseTask.m_nSubmitnpc)
        {
            return true;
        }

        return false;
    }
}

public class TaskContainer
{
    /// <summary>
    /// Stored by value in an array, so assignments such as wantedInfo[i].id write into the array
    /// element itself.
    /// </summary>
    public struct WentedInfo
    {
        public int id;
        public byte color;
        public byte state;
    }
    /// <summary>
    /// Seven slots, one per main quest type, indexed by the type value minus one; QUESTTYPE.SUB
    /// quests go to subTaskList instead.
    /// </summary>
    public TaskManageNode[] taskList;
    public List<TaskManageNode> subTaskList;
    public WentedInfo[] wantedInfo = new WentedInfo[4];//待接取酒吧任务信息
    public TaskDailyInfo dailyTask; //日常任务列表
    public int nWantedSurResTime; //酒吧刷新时间
    public short nWantedResCount; //打折次数
    public byte nWantedCount;     //完成任务的次数
    public int nWantedSurTime;
    public Dictionary<int, Role> TaskNpcDic = new Dictionary<int, Role>();
    public Dictionary<int, Role> TaskMonster = new Dictionary<int, Role>();
    public Dictionary<int, Role> ActivityNpcDic = new Dictionary<int, Role>();

    public TaskContainer()
    {
        // The methods here only clear and overwrite these slot objects in place, so a reference to
        // a slot stays valid across reloads.
        taskList = new TaskManageNode[7];
        for (int i = 0; i < 7; i++)
        {
            taskList[i] = new TaskManageNode();
        }
        subTaskList = new List<TaskManageNode>();
        dailyTask = new TaskDailyInfo();
    }

    public void LoadTask(Cache cache)
    {
        // Clearing first means a quest absent from the snapshot ends with id 0 and state NONE in
        // its slot, and all earlier side quests are dropped.
        Clear();

        // The count is a short, and each entry uses the full TaskManageNode.Read layout including
        // its monster ids.
        int short_num = cache.ReadShort();
        for (int i = 0; i < short_num; i++)
        {
            TaskManageNode Node = new TaskManageNode();
            Node.Read(cache);
            if (Node.nType == QUESTTYPE.SUB)
            {
                subTaskList.Add(Node);
            }
            else
            {
                // Set copies fields but not the template, so the slot's baseTask, nTarType and
                // rewards still match its previous id until ReadTemplate runs.
                taskList[(int)Node.nType - 1].Set(Node);
            }
        }

        // Sorting by id puts the lowest id first, which NextSubTask depends on.
        if (subTaskList.Count > 1)
        {
            subTaskList.Sort(new TaskManageNode());
        }

    }

    /// <summary>
    /// Fields arrive grouped by kind rather than by entry: four int ids, four byte colors and four
    /// byte states. These are followed by an int remaining time, an int refresh time, a short
    /// discount count and a byte completion count. There are always exactly four entries.
    /// </summary>
    public void LoadWentedInfo(Cache cache)
    {
        for(int i = 0;i<4;i++)
        {
            wantedInfo[i].id = (int)cache.ReadInt();
        }

        for (int i = 0; i < 4; i++)
        {
            wantedInfo[i].color = (byte)cache.ReadByte();
        }

        for (int i = 0; i < 4; i++)
        {
            wantedInfo[i].state = (byte)cache.ReadByte();
        }

        for (int i = 0; i < 4; i++)
        {
            Debug.Log("======" + i + "id:" + wantedInfo[i].id + "color:" + wantedInfo[i].color + "state:" + wantedInfo[i].state);
        }

        nWantedSurTime = cache.ReadInt();
        nWantedSurResTime = cache.ReadInt();
        nWantedResCount = (short)cache.ReadShort();
        nWantedCount = (byte)cache.ReadByte();
        Debug.Log("nWantedSurTime" + nWantedSurTime + "nWantedSurResTime:" + nWantedSurResTime + "nWantedResCount:" + nWantedResCount + "nWantedCount:" + nWantedCount);
    }

    /// <summary>
    /// Sets the four entries, nWantedSurResTime and nWantedCount to fixed values without reading
    /// the cache; nWantedSurTime and nWantedResCount keep their old values.
    /// </summary>
    public void LoadWentedInfoTest()
    {
        nWantedSurResTime = 0;
        nWantedCount = 1;
        for (int i = 0; i < 4; i++)
        {
            wantedInfo[i].id = 210006;
            wantedInfo[i].color = 1;
            wantedInfo[i].state = 0;
        }
    }

    /// <summary>
    /// Resets only the main slots and the side-quest list; tavern and daily data are untouched.
    /// </summary>
    public void Clear()
    {
        Debug.Log("初始化");
        for (int i = 0; i < taskList.Length; i++)
        {
            taskList[i].Clear();
        }

        subTaskList.Clear();
    }

    public TaskManageNode GetSubTask(int taskId)
    {
        for (int i = 0; i < subTaskList.Count; i++)
        {
            if (subTaskList[i].nid == taskId)
            {
                return subTaskList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Side-quest positions are offset by 100, so the second side quest gives 101; -1 means the id
    /// was not found.
    /// </summary>
    public int GetSubTaskIndex(int taskId)
    {
        for (int i = 0; i < subTaskList.Count; i++)
        {
            if (subTaskList[i].nid == taskId)
            {
                return 100 + i;
            }
        }

        return -1;
    }

    public TaskManageNode NextSubTask()
    {
        // This returns the lowest-id side quest when there is at least one; with none it returns
        // null.
        if (subTaskList.Count > 0)
        {
            return subTaskList[0];
        }

        return null;
    }

    /// <summary>
    /// Removes only the first entry with that id; removal keeps the remaining order, so the list
    /// stays sorted by id.
    /// </summary>
    public void RemoveSubTask(int taskId)
    {
        for (int i = 0; i < subTaskList.Count; i++)
        {
            if (subTaskList[i].nid == taskId)
            {
                subTaskList.Remove(subTaskList[i]);
                break;
            }
        }
    }

    /// <summary>
    /// 删除日常任务
    /// </summary>
    /// <param name="taskId"></param>
    public void RemoveDailyTask(int taskId)
    {
        Debug.Log("删除日常任务:" + taskId);

        // The entry is not removed but marked with id -1, so the list length and the indexes
        // GetDailyTaskIndex returns for other entries stay the same.
        for (int i = 0; i < dailyTask.dailyList.Count; i++)
        {
            if (dailyTask.dailyList[i].nId == taskId)
            {
                dailyTask.dailyList[i].nId = -1;
                break;
            }
        }
    }

    /// <summary>
    /// Returns a position in the type-sorted daily list; an entry marked removed matches only when
    /// -1 itself is asked for.
    /// </summary>
    public int GetDailyTaskIndex(int taskId)
    {
        Debug.Log("获取日常任务id下标:" + taskId);
        for (int i = 0; i < dailyTask.dailyList.Count; i++)
        {
            if (dailyTask.dailyList[i].nId == taskId)
            {
                return i;
            }
        }

        return -1;
    }
}

public class TaskDailyNode : IComparer<TaskDailyNode>
{
    public int nId;
    public byte bType;
    public int nCurCount;
    public int nAllCount;

    public TaskDailyNode()
    {
        nId = 0;
        // 255 is the largest byte value, so a node that was never read sorts after every type read
        // from the server.
        bType = 255;
        nCurCount = 0;
        nAllCount = 0;
    }

    public void Read(Cache cache)
    {
        nId = cache.ReadInt();
        bType = cache.ReadByte();
        nCurCount = cache.ReadInt();
        nAllCount = cache.ReadInt();
    }

    /// <summary>
    /// Finished only when the count equals the total exactly and the total is nonzero: 3 of 3 gives
    /// true, while 0 of 0 and 4 of 3 give false.
    /// </summary>
    public bool IsFinished()
    {
        if (nCurCount == nAllCount && nAllCount != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A null node is ignored, leaving this one unchanged.
    /// </summary>
    public void Set(TaskDailyNode node)
    {
        if (node != null)
        {
            this.nId = node.nId;
            this.bType = node.bType;
            this.nCurCount = node.nCurCount;
            this.nAllCount = node.nAllCount;
        }
    }

    /// <summary>
    /// Orders by type ascending; List.Sort is not stable, so entries of equal type may come out in
    /// any order.
    /// </summary>
    public int Compare(TaskDailyNode node1, TaskDailyNode node2)
    {
        return node1.bType.CompareTo(node2.bType);
    }
}

/// <summary>
/// 日常任务信息容器
/// </summary>
public class TaskDailyInfo
{
    /// <summary>
    /// 日常任务数
    /// </summary>
    public short sNum;
    public List<TaskDailyNode> dailyList;

    public TaskDailyInfo()
    {
        sNum = 0;
        dailyList = new List<TaskDailyNode>();
    }

    /// <summary>
    /// Layout is a short count followed by that many entries of int id, byte type, int current
    /// count and int total; the old list is cleared before reading.
    /// </summary>
    public void Read(Cache cache)
    {
        sNum = cache.ReadShort();
        dailyList.Clear();
        for (int i = 0; i < sNum; i++)
        {
            TaskDailyNode node = new TaskDailyNode();
            node.Read(cache);

            dailyList.Add(node);
        }

        if (dailyList.Count > 1)
        {
            dailyList.Sort(new TaskDailyNode());
        }
    }

    /// <summary>
    /// An out-of-range index, including the -1 that GetDailyTaskIndex returns for a miss, yields
    /// null instead of throwing.
    /// </summary>
    public TaskDailyNode GetTaskDailyNode(int nTaskIndex)
    {
        if (nTaskIndex < 0 || nTaskIndex >= dailyList.Count)
        {
            return null;
        }

        return dailyList[nTaskIndex];
    }

    /// <summary>
    /// Copies into the first entry with the same id, and an id not in the list changes nothing.
    /// Because Set keeps the entry object, references to it see the new counts.
    /// </summary>
    public void UpdateInfo(TaskDailyNode node)
    {
        for (int i = 0; i < dailyList.Count; i++)
        {
            if (dailyList[i].nId == node.nId)
            {
                dailyList[i].Set(node);
                break;
            }
        }
    }
}
