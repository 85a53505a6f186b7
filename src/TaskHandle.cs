/*
 * Drives the client side of the quest system: it builds outgoing task messages in
 * m_GameSocket.m_SendCache and sends them, and ReceiveData passes incoming task, wanted,
 * thuggery-answer and daily messages to handlers that read the parsed nodes on
 * m_GameSocket.m_taskMessage. Those handlers update the shared task state in m_GameSocket.taskCon
 * and then refresh the UITask panels. That state is the taskList slots, indexed by quest type
 * minus one, the sub-task list and the daily task. Quest NPC and monster markers go through
 * AddAndDeleteNPC into AddTaskNpc or DeleteTaskNpc, which spawn, reuse, hide or re-badge objects
 * under SceneRoot and record spawned ones in taskCon.TaskNpcDic. Start must run before the other
 * methods, because it fills the two fields they all depend on.
 */
using UnityEngine;
using System.Collections;

public class TaskHandle : MonoBehaviour
{
   /// <summary>
   /// Public, but Start overwrites whatever was assigned in the inspector with
   /// MainScript.m_GameSocket.
   /// </summary>
   public GameSocket m_GameSocket;
    
    /// <summary>
    /// Parent for spawned NPC wrappers. ShowTaskHeadLogo and DeleteTaskNpc look NPCs up among its
    /// direct children by id.
    /// </summary>
    private Transform m_transfrom;

    /// <summary>
    /// Unity runs Start after Awake and before the first Update. A call into this component made
    /// earlier finds both fields null.
    /// </summary>
    private void Start()
    {

        m_transfrom = GameObject.Find("SceneRoot").transform;
        m_GameSocket = MainScript.m_GameSocket;

    }

    /// <summary>
    /// Removes every square bracket wherever it appears, so "[1,2]" becomes "1,2" and "a]b["
    /// becomes "ab". Other characters are kept.
    /// </summary>
    public string stringHandle(string str)
    {
        string withoutBrackets = str.Replace("[", string.Empty).Replace("]", string.Empty);
        return withoutBrackets;
    }

    /// <summary>
    /// Requests the full task list. The message has no payload, so the length comes from
    /// GetByteLenght(0). The reply comes back through ReceiveData as TaskInfo.
    /// </summary>
    public void SendTaskInfo()
    {
        Debug.Log("发送接收任务信息");
        // Every sender in this class passes 30 as the second BeginWrite argument and a different
        // third value per message: 0 here, 3 accept, 4 submit, 6 to 8 completion, 9 fast submit,
        // 12 to 14 wanted, 15 thuggery answer, 18 daily submit.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 30, 0);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Runs after the server has refreshed taskCon. It rereads every slot's and sub-task's template
    /// so that baseTask, nType and nTarType match the ids and states that were received.
    /// </summary>
    public void TaskInfoResponse()
    {
        //更新任务数据
        int count = m_GameSocket.taskCon.taskList.Length;
        for (int i = 0; i < count; i++)
        {
            m_GameSocket.taskCon.taskList[i].ReadTemplate();
        }
        //更新支线任务数据
        count = m_GameSocket.taskCon.subTaskList.Count;
        for (int i = 0; i < count; i++)
        {
            m_GameSocket.taskCon.subTaskList[i].ReadTemplate();
        }

        // The remaining time of slot 2 is copied to the UI only while that task is accepted. In
        // any other state, surWantedTime keeps its previous value.
        if (m_GameSocket.taskCon.taskList[2].nState == QUESTSTATUS.ACCEPTED)
        {
            MainScript.GetAnchor.GetComponent<UITask>().surWantedTime = m_GameSocket.taskCon.taskList[2].surTime;
        }


        MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
        // Starts a coroutine, so the NPC markers are rebuilt at least 0.1 s after this method
        // returns, not right away.
        LoadTaskNpcAndMonster();
    }

    //发送接受任务
    public void SendAcceptTask(int id, QUESTTYPE type)
    {
       Debug.Log("发送接受任务信息");
        // The id is written as an int and the type as a short. GetByteLenght(1, 1) is the same
        // sizing call used by the other senders that write one int and then one short.
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1), 30, 3);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.WriteShort((short)type);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Unity's integer Random.Range excludes the upper bound, so the id is one of 220001 through
    /// 220040, which is 40 possible values.
    /// </summary>
    public void AcceptCYCTask()
    {
        int index = UnityEngine.Random.Range(220001, 220041);
        Debug.Log("随机的循环任务ID为" + index);
        SendAcceptTask(index, QUESTTYPE.CYCLE);
    }

    /// <summary>
    /// Same pattern as AcceptCYCTask: ids 230001 through 230020, 20 values, sent as THUGGERY.
    /// </summary>
    public void AcceptThuggeryTask()
    {
        int index = UnityEngine.Random.Range(230001, 230021);
        Debug.Log("随机的密函任务ID为" + index);
        SendAcceptTask(index, QUESTTYPE.THUGGERY);
    }

    //完成任务
    //对话类型 目标class npc data
    //移动 目标class null
    //收集 任务class item data
    public void SendComplete(TaskManageNode taskNode, int targetId)
    {
        // The target type picks the message. DIALOG and COLLECT_ITEM send the task id plus
        // targetId, while MOVE sends only the task id.
        Debug.Log("发送完成任务消息:" + taskNode.nid + " type:" + taskNode.nType + " state:" + taskNode.nState + " targetType:" + taskNode.nTarType);

        //判断任务的目标类型
        switch (taskNode.nTarType)
        {
            case QUESTTARGETTYPE.DIALOG:
                m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2), 30, 6);
                m_GameSocket.m_SendCache.WriteInt(taskNode.nid);
                m_GameSocket.m_SendCache.WriteInt(targetId);
                break;
            case QUESTTARGETTYPE.MOVE:
                m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 30, 7);
                m_GameSocket.m_SendCache.WriteInt(taskNode.nid);
                break;
            case QUESTTARGETTYPE.COLLECT_ITEM:
                m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(2), 30, 8);
                m_GameSocket.m_SendCache.WriteInt(taskNode.nid);
                m_GameSocket.m_SendCache.WriteInt(targetId);
                break;
            default:
                Debug.LogError("error task type:" + taskNode.nTarType);
                break;
        }
        // EndWrite and Send run after the switch for every case, including the default case.
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //收到任务完成
    private void TaskCompleteResponse()
    {
        int flag = m_GameSocket.m_RecvCache.ReadShort();
        Debug.Log("完成任务响应: " + flag);
        if (flag == 0)
        {
            int id = m_GameSocket.m_RecvCache.ReadInt();
            QUESTTYPE taskType = (QUESTTYPE)m_GameSocket.m_RecvCache.ReadShort();
            QUESTSTATUS taskState = (QUESTSTATUS)m_GameSocket.m_RecvCache.ReadShort();

            // Example: a type whose numeric value is 1 updates taskList[0]. A type value of 0 or
            // above the slot count would index outside the array.
            m_GameSocket.taskCon.taskList[(int)taskType - 1].nState = taskState;

           

            Debug.Log("id:" + id + "type:" + taskType);
        }
    }

    //提交完成任务
    public void SendSumbitTask(int id, QUESTTYPE taskType)
    {
       Debug.Log("发送提交完成信息");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1), 30, 4);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.WriteShort((short)taskType);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    //任务提交响应
    public void TaskSumbitResponse(QUESTTYPE taskType, int m_taskId)
    {
        //对应的任务模板
        if (!MainScript.GetDataBase.task.ContainsKey(m_taskId))
        {
            Debug.LogError("任务信息错误");
            return;
        }

        // The template of the submitted task. Its m_nBid, story fields and m_nTeachid drive all
        // the branches below.
        BaseTaskTemplate taskBase = MainScript.GetDataBase.task[m_taskId];

        TaskManageNode tManageNode = null;
        if (taskType == QUESTTYPE.MAIN || taskType == QUESTTYPE.SUB)
        {
            // Slot 0 is tried first. Any other id is looked up in the sub-task list, so a main id
            // that does not match slot 0 is treated as a sub-task.
            if (m_GameSocket.taskCon.taskList[0].nid == m_taskId)
            {
                tManageNode = m_GameSocket.taskCon.taskList[0];
            }
            else
            {
                tManageNode = m_GameSocket.taskCon.GetSubTask(m_taskId);
            }

            if (tManageNode == null)
            {
                Debug.Log("task error id:" + m_taskId);
                return;
            }
            // Removes the marker from the NPC the task was submitted to (type 1 means delete)
            // before the node is changed.
            AddAndDeleteNPC(QUESTSTATUS.COMPLETED, taskBase.m_nSubmitnpc, 1);

            // Story branch: the node moves to the follow-up task before the story view opens, and
            // the method returns, so the guide and pathing steps below are skipped.
            if (taskBase.m_nStoryPront2 == 1 && MainScript.GetDataBase.story.ContainsKey(taskBase.m_nStoryNum2))
            {
                tManageNode.nid = taskBase.m_nBid;
                tManageNode.nState = QUESTSTATUS.CAN_ACCEPT;

                // The follow-up is checked only after nid and state were overwritten. If it is
                // missing, the node stays on that id with state FINISH and the quest panel is
                // closed.
                if (!MainScript.GetDataBase.task.ContainsKey(taskBase.m_nBid))
                {
                    tManageNode.nState = QUESTSTATUS.FINISH;
                    MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
                    Debug.LogError("找不到该后续任务：" + taskBase.m_nBid);


                    MainScript.GetAnchor.GetComponent<UITask>().Quest_CloseBt_Event(0);
                    return;
                }

                // ReadTemplate must run after nid changes, so that baseTask.m_nGetnpc below refers
                // to the follow-up task and not the submitted one.
                tManageNode.ReadTemplate();

                AddAndDeleteNPC(QUESTSTATUS.CAN_ACCEPT, tManageNode.baseTask.m_nGetnpc, 0);
                MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
                MainScript.GetAnchor.GetComponent<UITask>().StoryView(taskBase.m_nStoryNum2);

                return;
            }
            //主线后续任务不存在=====支线独有后续任务可能不存在
            if (!MainScript.GetDataBase.task.ContainsKey(taskBase.m_nBid))
            {
                if (taskType == QUESTTYPE.MAIN)
                {
                    tManageNode.Clear();
                }
                else
                {
                    m_GameSocket.taskCon.RemoveSubTask(m_taskId);
                    SendTaskInfo();
                }

                MainScript.GetAnchor.GetComponent<UITask>().UpdateQuestBarAndNpcWindow();
                Debug.LogError("找不到该后续任务");
                return;
            }



            // Normal case: the same node object is reused for the follow-up task, now marked
            // CAN_ACCEPT, and its accept NPC gets a marker.
            tManageNode.nid = taskBase.m_nBid;
            tManageNode.nState = QUESTSTATUS.CAN_ACCEPT;
            tManageNode.ReadTemplate();

            AddAndDeleteNPC(QUESTSTATUS.CAN_ACCEPT, tManageNode.baseTask.m_nGetnpc, 0);
            MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();

            int id = m_taskId;
            // The guide id comes from the submitted task's template (m_taskId), not from the
            // follow-up that was just loaded.
            int TeachId = MainScript.GetDataBase.task[id].m_nTeachid;
            Debug.LogWarning("新手指引  任务id为 ： " + id + "指引id为 ： " + TeachId);
            if (TeachId != 0)
            {
                
                if (MainScript.GetDataBase.teach.ContainsKey(TeachId))
                {
                    Debug.LogWarning("新手指引  任务id为 ： " + id + "指引id为 ： " + TeachId);
                    if (MainScript.GetDataBase.teach.ContainsKey(TeachId))
                    {
                        // Before the guide starts, auto-pathing is reset to 0 and movement stops.
                        MainScript.GetAnchor.GetComponent<UITask>().m_nTaskFindTarger = 0;
                        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().StopMove();
                        Debug.LogWarning("新手指引   任务id为 ： " + id + "指引id为 ： " + TeachId);
                        // The guide component is added only when none exists yet. The return below
                        // still runs either way, so a configured guide always skips the pathing
                        // steps that follow.
                        if (MainScript.GetAnchor.GetComponent<UIGameNoviceGuide>() == null)
                        {
                            UIGameNoviceGuide mUIGameNoviceGuide = MainScript.GetAnchor.AddComponent<UIGameNoviceGuide>();
                            mUIGameNoviceGuide.ExcuteGuide(TeachId);
                        }
                        return;
                    }
                
                }
                else
                {
                    Debug.LogError("配置表找不到新手指引");
                }
            }





            // A follow-up with no accept NPC (id 0) goes straight to the quest operate button.
            // Otherwise the NPC dialog is reopened on the new NPC, but only if the NPC window
            // already exists and is active.
            if (tManageNode.baseTask.m_nGetnpc == 0)
            {
                Debug.LogWarning("开始寻路");
               
                //保证任务按钮UI刷新为未完成状态
               Debug.Log("Quest_OperateBt_Evetn 1");

                // For a sub-task, the index is the sub-task position plus 100. Only the check
                // below uses this value; the call inside it always passes 1.
                int index = (taskType == QUESTTYPE.MAIN ? 1 : m_GameSocket.taskCon.GetSubTaskIndex(id) + 100);
                if (index != -1)
                {
                    MainScript.GetAnchor.GetComponent<UITask>().Quest_OperateBt_Evetn(1);
                }

                MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
            }
            else if (MainScript.GetAnchor.GetComponent<UITask>().m_NpcWindow != null && MainScript.GetAnchor.GetComponent<UITask>().m_NpcWindow.activeSelf)
            {
                Debug.LogWarning("打开NPC");
                MainScript.GetAnchor.GetComponent<UITask>().ClickMapNpc(tManageNode.baseTask.m_nGetnpc);
            }
        }
        else
        {
            // Non-main, non-sub types each own one fixed slot, and the submitted id must match it,
            // otherwise nothing is changed.
            TaskManageNode tManage = m_GameSocket.taskCon.taskList[(int)taskType - 1];
            if (tManage.nid != m_taskId)
            {
                Debug.LogError("提交任务处理出错");
                return;
            }
            // A separate node is built from the template and keeps the old taskCount, because
            // tManage is cleared next and the checks below still need the submitted task's data.
            tManageNode = new TaskManageNode();
            tManageNode.nid = m_taskId;
            tManageNode.ReadTemplate();
            tManageNode.taskCount = tManage.taskCount;

            tManage.Clear();

            if (taskType == QUESTTYPE.CYCLE)
            {
                // On a fast finish of a cycle task, the dialog or collect target NPC's marker is
                // removed here.
                if (m_GameSocket.m_taskMessage.ifFastFinish)
                {
                    if (tManageNode.nTarType == QUESTTARGETTYPE.DIALOG)
                    {
                        AddAndDeleteNPC(tManageNode.nState, tManageNode.baseTask.m_nParone, 1);
                    }
                    else if (tManageNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM)
                    {
                        AddAndDeleteNPC(tManageNode.nState, tManageNode.baseTask.m_nParthree, 1);
                    }
                }
                GameObject tempObj = MainScript.GetAnchor.GetComponent<UITask>().m_QuestWindow;
                if (tempObj != null && tempObj.activeSelf)
                {
                    // Example: with the quest window open and taskCount 19 or more, the cycle
                    // quest data is hidden. At 18 it stays.
                    if (tManageNode.taskCount >= 19)
                    {
                        MainScript.GetAnchor.GetComponent<UITask>().HideCycQuestData();
                    }
                }
            }
            else if (taskType == QUESTTYPE.WANTED)
            {
                Debug.LogWarning("通缉任务删除怪物");
            }
            else if (taskType == QUESTTYPE.THUGGERY)
            {
                Debug.LogWarning("通缉任务删除怪物");
            }


            bool Request = true;
            // Decides whether the quest bar is redrawn. Types with a numeric value of 6 or more
            // redraw only when taskCount reaches 199, and then also stop auto play. CYCLE redraws
            // only from 19 on. Example: a CYCLE submit with taskCount 18 leaves the bar as it is.
            // All other types always redraw.
            if ((int)taskType >= 6)
            {
                if (tManageNode.taskCount < 199)
                {
                    Request = false;
                }
                else
                {
                    MainScript.GetAnchor.GetComponent<UITask>().stopAutoPlayYiZhan();
                }
            }
            else if (taskType == QUESTTYPE.CYCLE)
            {
                if (tManageNode.taskCount < 19)
                {
                    Request = false;
                }
            }

            if (Request)
            {
                MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
            }
            else
            {
                Debug.LogWarning("不需要刷新面板");
            }
        }
    }

    /// <summary>
    /// A reduced submit handler used when the server's main task id does not match the local slot.
    /// It only shows the task's story or starts its novice guide and leaves task state untouched.
    /// </summary>
    private void TaskSumbitResponse02(QUESTTYPE taskType, int m_taskId)
    {
        //对应的任务模板
        if (!MainScript.GetDataBase.task.ContainsKey(m_taskId))
        {
            Debug.LogError("任务信息错误");
            return;
        }

        BaseTaskTemplate taskBase = MainScript.GetDataBase.task[m_taskId];

        // The story takes priority. When it exists, the guide check below is skipped.
        if (taskBase.m_nStoryPront2 == 1 && MainScript.GetDataBase.story.ContainsKey(taskBase.m_nStoryNum2))
        {
            MainScript.GetAnchor.GetComponent<UITask>().StoryView(taskBase.m_nStoryNum2);
            return;
        }


        int id = m_taskId;
        int TeachId = MainScript.GetDataBase.task[id].m_nTeachid;
        if (TeachId != 0)
        {
            if (MainScript.GetDataBase.teach.ContainsKey(TeachId))
            {
                Debug.LogWarning("新手指引   任务id为 ： " + id + "指引id为 ： " + TeachId);
                if (MainScript.GetAnchor.GetComponent<UIGameNoviceGuide>() == null)
                {
                    UIGameNoviceGuide mUIGameNoviceGuide = MainScript.GetAnchor.AddComponent<UIGameNoviceGuide>();
                    mUIGameNoviceGuide.ExcuteGuide(TeachId);
                }
                // Returns whether or not a guide component already existed. A guide id missing
                // from the table only logs.
                return;
            }
            else
            {
                Debug.LogError("配置表找不到新手指引");
            }
        }
    }

    /// <summary>
    /// Only the int id is sent. taskType is not written into the message.
    /// </summary>
    public void FastSumbitTask(int id, QUESTTYPE taskType)
    {
       Debug.Log("发送快速提交任务信息");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 30, 9);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Sends the thuggery answer as an int id followed by a short result. The reply reaches
    /// ThuggeryAnswerLater through ReceiveData.
    /// </summary>
    public void SendThugAnswer(int id, short result)
    {
       Debug.Log("发送密函答题信息");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1), 30, 15);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.WriteShort(result);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Wraps the coroutine so callers that are not coroutines can trigger a marker rebuild.
    /// StartCoroutine needs this component to be active.
    /// </summary>
    public void LoadTaskNpcAndMonster()
    {
        StartCoroutine(LoadTaskNpcAndMonsterWait());
    }

    /// <summary>
    /// Rebuilds all quest markers from scratch: first every tracked NPC and monster is destroyed,
    /// then after a 0.1 s scaled-time wait the markers are spawned from current task state.
    /// </summary>
    IEnumerator LoadTaskNpcAndMonsterWait()
    {
        DeleteAllTaskNpcAndMonster();
        yield return new WaitForSeconds(0.1f);

        //加载任务目标NPC
        for (int i = 0; i < m_GameSocket.taskCon.taskList.Length; i++)
        {
            TaskManageNode taskNode = m_GameSocket.taskCon.taskList[i];
            // Only accepted tasks get target markers. The thuggery type is skipped here and
            // handled at the end through its own scene check.
            if (!(taskNode.nState == QUESTSTATUS.ACCEPTED) || taskNode.nType == QUESTTYPE.THUGGERY)
            {
                continue;
            }

            // DIALOG targets use m_nParone as the NPC id and COLLECT_ITEM targets use m_nParthree.
            // The same field mapping appears throughout this class.
            if (taskNode.nTarType == QUESTTARGETTYPE.DIALOG)
            {
                AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParone, 0);
            }
            else if (taskNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM)
            {
                AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParthree, 0);
            }
        }
        //加载支线任务NPC
        for (int i = 0; i < m_GameSocket.taskCon.subTaskList.Count; i++)
        {
            TaskManageNode taskNode = m_GameSocket.taskCon.subTaskList[i];
            // Sub-tasks follow the same rule as the slots, but without the thuggery exclusion.
            if (!(taskNode.nState == QUESTSTATUS.ACCEPTED))
            {
                continue;
            }
            Debug.Log("task target type:" + taskNode.nTarType);
            if (taskNode.nTarType == QUESTTARGETTYPE.DIALOG)
            {
                AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParone, 0);
            }
            else if (taskNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM)
            {
                AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParthree, 0);
            }
        }

        //加载主天提交NPC
        MainTaskNpcAddAndDelete();

        //加载密函任务怪物

        TaskManageNode thuggeryTask = m_GameSocket.taskCon.taskList[3];
        if (thuggeryTask.nState == QUESTSTATUS.ACCEPTED)
        {
            BaseNpcTemplate npc = MainScript.GetDataBase.npc[thuggeryTask.baseTask.m_nParone];
            if (npc.m_nScene == MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID)
            {
                ThuggeryQuestModelManage(thuggeryTask);
            }
            else
            {
                Debug.Log("密函任务BOSS不再该地图");
            }

        }

    }
    //加载主线提交NPC以及删除主线接受NPC
    public void MainTaskNpcAddAndDelete()
    {
        //加载主天提交NPC
        TaskManageNode mainTask = m_GameSocket.taskCon.taskList[0];
        // A main task that can be accepted shows its accept NPC only once the role level has
        // reached the task level. Example: task level 10 with role level 9 returns without a
        // marker, and level 10 shows it. COMPLETED shows the submit NPC. Other states add nothing.
        if (mainTask.nState == QUESTSTATUS.CAN_ACCEPT)
        {
            if (mainTask.baseTask.m_nTasklevel > m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel)
            {
                return;
            }
            AddAndDeleteNPC(mainTask.nState, mainTask.baseTask.m_nGetnpc, 0);
        }
        else if (mainTask.nState == QUESTSTATUS.COMPLETED)
        {
            AddAndDeleteNPC(mainTask.nState, mainTask.baseTask.m_nSubmitnpc, 0);
        }
    }

    /// <summary>
    /// Spawns the marker for the thuggery target NPC (m_nParone). The template fetched first is not
    /// used further.
    /// </summary>
    private void ThuggeryQuestModelManage(TaskManageNode thuggeryQuestNode)
    {
        BaseNpcTemplate npcTemplate = MainScript.GetDataBase.npc[thuggeryQuestNode.baseTask.m_nParone];
        AddAndDeleteNPC(thuggeryQuestNode.nState, thuggeryQuestNode.baseTask.m_nParone, 0);

    }

    //回答过问题之后处理
    public void ThuggeryAnswerLater()
    {
        TaskManageNode thuggeryTask = m_GameSocket.taskCon.taskList[3];
        AddAndDeleteNPC(thuggeryTask.nState, thuggeryTask.baseTask.m_nParone, 1);
        if (thuggeryTask.monsterNum == 1)
        {
            //自动寻路到怪物攻击
            MainScript.GetAnchor.GetComponent<UITask>().ClickMapMonster(thuggeryTask.monsterId[0]);
        }

    }

    private void ProcDailyInfo()
    {
        Debug.Log("ProcDailyInfo");
    }

    private void ProcDailyUpdate()
    {
        // Copies the server's update node into the shared daily task.
        TaskDailyNode dTaskNode = m_GameSocket.m_taskMessage.m_dailyUpdateNode;
        m_GameSocket.taskCon.dailyTask.UpdateInfo(dTaskNode);
    }

    private void ProcDailySubmit()
    {
        TaskDailySubmit dSubmitNode = m_GameSocket.m_taskMessage.m_dailySubmitNode;
        // Result 1 means success, 0 shows a failure tip, and any other value does nothing. The
        // node is cleared in every case.
        if (dSubmitNode.bResult == (byte)1)
        {
            // The index is read before removal so it still names the UI item's position. A result
            // of -1 (not found) skips the UI update.
            int index = m_GameSocket.taskCon.GetDailyTaskIndex(dSubmitNode.nId);
            m_GameSocket.taskCon.RemoveDailyTask(dSubmitNode.nId);
            Debug.Log("ProcDailyUpdate success:" + dSubmitNode.nId + " index:" + index);
            if (index != -1)
            {
                MainScript.GetAnchor.GetComponent<UITask>().RemoveDailyTaskItem(index);
            }
        }
        else if (dSubmitNode.bResult == (byte)0)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("完成任务失败", new Vector3(0, 0, -1));
        }
        dSubmitNode.Clear();
    }

    /// <summary>
    /// Consumes one thuggery monster by dropping the first entry. Example: monsterNum 3 with ids
    /// [a,b,c] becomes 2 with [b,c]. When the count reaches 0 the old array is left in place, and
    /// at 0 nothing changes at all. The battle origin is reset in every case.
    /// </summary>
    public void  ThuggeryDelete()
    {
        TaskManageNode thuggeryTask = m_GameSocket.taskCon.taskList[3];
        if (thuggeryTask.monsterNum > 0)
        {
            m_GameSocket.taskCon.taskList[3].monsterNum--;
            //重建刷新怪物数组
            if (m_GameSocket.taskCon.taskList[3].monsterNum > 0)
            {
                int[] tempMonsterId = new int[m_GameSocket.taskCon.taskList[3].monsterNum];
                for (int i = 0; i < tempMonsterId.Length; i++)
                {
                    tempMonsterId[i] = m_GameSocket.taskCon.taskList[3].monsterId[i + 1];
                }
                m_GameSocket.taskCon.taskList[3].monsterId = tempMonsterId;
            }
        }
        
        MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.NONE;
    }

    public void AcceptTargetHandle(QUESTTYPE taskType)
    {
        // The slot is chosen by type minus one, but the thuggery check reads the node's own nType.
        TaskManageNode taskNode = m_GameSocket.taskCon.taskList[(int)taskType - 1];
        if (taskNode.nType == QUESTTYPE.THUGGERY)
        {
            AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParone, 0);
            return;
        }

        // Accepting a main task takes the marker off the NPC it was accepted from, then adds the
        // target marker below.
        if (taskType == QUESTTYPE.MAIN)
        {
            AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nGetnpc, 1);
        }

        if (taskNode.nTarType == QUESTTARGETTYPE.DIALOG)
        {
            AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParone, 0);
        }
        else if (taskNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM)
        {
            AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParthree, 0);
        }
    }

    /// <summary>
    /// Removes a task's target marker using only the template, so it works for ids that are not in
    /// any local slot, as in the mismatch paths of the complete and submit handlers.
    /// </summary>
    public void DeleteTaskTarget(int TaskId)
    {
        TaskManageNode taskNode = new TaskManageNode();
        taskNode.nid = TaskId;
        taskNode.ReadTemplate();

        if (taskNode.nTarType == QUESTTARGETTYPE.DIALOG)
        {
            Debug.Log("删除对话NPC");
            AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParone, 1);
        }
        else if (taskNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM)
        {

            AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParthree, 1);
        }
    }

    /// <summary>
    /// taskId defaults to 0. When the sub-task lookup returns null, the node comes from the slot
    /// for taskType.
    /// </summary>
    public void CompleteTargetHandle(QUESTTYPE taskType, int taskId=0)
    {
        TaskManageNode taskNode = m_GameSocket.taskCon.GetSubTask(taskId);
        if (taskNode == null)
        {
            taskNode = m_GameSocket.taskCon.taskList[(int)taskType - 1];
        }

        if (taskNode.nTarType == QUESTTARGETTYPE.DIALOG)
        {
            Debug.Log("删除对话NPC");
            AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParone, 1);
        }
        else if (taskNode.nTarType == QUESTTARGETTYPE.COLLECT_ITEM)
        {

            // After a collect target is removed, the operate button is triggered: 1 for main, or
            // the sub-task index for sub.
            AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nParthree, 1);
            //主线任务发送寻路到远征任务
            if (taskNode.nType == QUESTTYPE.MAIN)
            {
                Debug.Log("Quest_OperateBt_Evetn 2");
                MainScript.GetAnchor.GetComponent<UITask>().Quest_OperateBt_Evetn(1);
            }

            //支线任务...
            if (taskNode.nType == QUESTTYPE.SUB)
            {
                int indexSub = m_GameSocket.taskCon.GetSubTaskIndex(taskId);
                MainScript.GetAnchor.GetComponent<UITask>().Quest_OperateBt_Evetn(indexSub);
            }
        }

        // Main and sub tasks now show their submit NPC and refresh the operate button. For main
        // the index is 1; for sub, a lookup result of -1 skips the call.
        if (taskType == QUESTTYPE.MAIN || taskType == QUESTTYPE.SUB)
        {
            //加载目标NPC
            if (taskNode.baseTask.m_nSubmitnpc != 0)
            {
                AddAndDeleteNPC(taskNode.nState, taskNode.baseTask.m_nSubmitnpc, 0);
            }

            Debug.Log("Quest_OperateBt_Evetn 3");
            int index = (taskType == QUESTTYPE.MAIN ? 1 : m_GameSocket.taskCon.GetSubTaskIndex(taskId));
            if (index != -1)
            {
                MainScript.GetAnchor.GetComponent<UITask>().Quest_OperateBt_Evetn(index);
            }
        }
    }

    /// <summary>
    /// Type 0 adds the task's NPC and type 1 removes it; a task without an NPC (id 0) has none.
    /// </summary>
    public void AddAndDeleteNPC(QUESTSTATUS taskState, int NpcId ,int type)
    {
        // NPC id 0 is the "no NPC" value used in templates, so both adding and deleting are no-ops
        // for it.
        if (NpcId == 0)
        {
            return;
        }
        // Any type other than 0, not only 1, takes the delete path.
        if (type == 0)
        {
            AddTaskNpc(taskState, NpcId);
        }
        else
        {
            DeleteTaskNpc(NpcId);
        }
    }

    //添加任务目标NPC（主线接受，任务完成NPC）
    public void AddTaskNpc(QUESTSTATUS taskState, int npcId)
    {
        if (!MainScript.GetDataBase.npc.ContainsKey(npcId))
        {
            Debug.Log("配置表找不到该NPC");
            return;
        }
        BaseNpcTemplate npctempl = MainScript.GetDataBase.npc[npcId];
        //任务目标NPC是否在本场景
        if (npctempl.m_nScene != MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID)
        {
            Debug.Log(npctempl.m_strName + "不在该场景");
            return;
        }

        //任务目标NPC不是隐藏NPC
        if (npctempl.m_nType == 0)
        {
            // m_nType 0 NPCs are not spawned or cached here. Only their head logo is set, which
            // requires an object named by the id to already exist under SceneRoot.
            ShowTaskHeadLogo(taskState, npcId);
            Debug.Log(npctempl.m_strName + "不是隐藏NPC");
            return;
        }

        // A cached NPC was hidden by DeleteTaskNpc, not destroyed, so it is reactivated and
        // re-badged.
        if (m_GameSocket.taskCon.TaskNpcDic.ContainsKey(npcId))
        {
            Debug.Log("已经创建该NPC，直接显示");
            var role = m_GameSocket.taskCon.TaskNpcDic[npcId];
            role.gameObject.SetActive(true);
            ShowTaskHeadLogo(taskState, npcId);
            return;
        }

        // The model loads under SceneRoot at scale 220, then SetRoleShadow wraps it so the model
        // becomes a child named "Role" next to a HeadName prefab.
        GameObject NpcObj = LoadResources.GetResourceObject("Model/" + npctempl.m_strModel, m_transfrom, Vector3.zero, new Vector3(220, 220, 220), Vector3.zero);
        if (NpcObj == null)
        {
            Debug.Log("npc is null:" + npctempl.m_strModel+ "npc id" + npctempl.m_nId);
            return;
        }
        NpcObj = SetRoleShadow(NpcObj, npctempl.m_nNpcType == 1 ? true : false);
        NpcObj.transform.FindChild("Role").localEulerAngles = Vector3.zero;
        // The wrapper is tilted 330 degrees on x and the head name gets -330, which cancels the
        // tilt for the label. The model's own rotation is zeroed first.
        NpcObj.transform.localEulerAngles = new Vector3(330, 0, 0);
        NpcObj.transform.FindChild("HeadName(Clone)").localEulerAngles = new Vector3(-330, 0, 0);
        // The name must be the id before ShowTaskHeadLogo runs, because that method and
        // DeleteTaskNpc find NPCs under SceneRoot by this name.
        NpcObj.name = npcId.ToString();

        //添加NPC类
        Role role2 = NpcObj.AddComponent<Role>();
        role2.m_type = RoleType.NPC;
        role2.id = npcId;
        // The name is prefixed with a colour tag in square brackets. stringHandle is the helper
        // that removes such brackets.
        role2.m_sName = "[ffe600]" + npctempl.m_strName;
        role2.m_Animation = NpcObj.transform.FindChild("Role").GetComponent<Animation>();
        //NPC加碰撞盒
        BoxCollider bc2 = (BoxCollider)NpcObj.AddComponent("BoxCollider");
        bc2.center = new Vector3(10, 67, 4);
        bc2.size = new Vector3(170, 145, 170);

        //npc在18层
        NpcObj.layer = 18;
        //加载了目标NPC并对其显示任务图标
        ShowTaskHeadLogo(taskState, npcId);

        //加入任务目标NPC字典
        m_GameSocket.taskCon.TaskNpcDic.Add(npcId, role2);
    }

    //显示任务图标
    public void ShowTaskHeadLogo(QUESTSTATUS taskState, int npcId)
    {
       Debug.Log("npcId:" + npcId);
        if (m_transfrom.FindChild(npcId.ToString()) == null)
        {
            Debug.LogError("找不到NPC");
            return;
        }
        GameObject NpcObj = m_transfrom.FindChild(npcId.ToString()).gameObject;
       Debug.Log(NpcObj.name);
        Transform logoSprite = NpcObj.transform.FindChild("HeadName(Clone)/logo");
        if (logoSprite != null)
        {
            logoSprite.gameObject.SetActive(true);
            if (taskState == QUESTSTATUS.CAN_ACCEPT)
            {
                logoSprite.GetComponent<UISprite>().spriteName = "mask_exm";
            }
            else if (taskState == QUESTSTATUS.COMPLETED)
            {
                logoSprite.GetComponent<UISprite>().spriteName = "yel_que";
            }
        }
    }

    //删除任务目标NPC
    public void DeleteTaskNpc(int npcId)
    {
        Debug.Log("deleteNpc:" + npcId);
        // Unlike AddTaskNpc, there is no ContainsKey check here before the table lookup.
        BaseNpcTemplate npctempl = MainScript.GetDataBase.npc[npcId];
        //不是隐藏NPC，则修改NPC的任务显示状态
        if (npctempl.m_nType == 0)
        {
            Debug.Log("不需要删除该NPC");
            Transform npcObj = m_transfrom.Find(npcId.ToString());
            if (npcObj == null)
            {
                Debug.LogError("删除NPC出错");
                return;
            }
            Debug.Log(npcObj.name);
            Transform logoSprite = npcObj.transform.FindChild("HeadName(Clone)/logo");
            if (logoSprite != null)
            {
                logoSprite.gameObject.gameObject.SetActive(false);
            }
            return;
        }

        //删除NPC实体----因为隐藏NPC是根据NPC出生地图进行加载的，没有处理不是本地图不能发送非法协议的问题，只有先直接设置不可见处理下。。。
        if (m_GameSocket.taskCon.TaskNpcDic.ContainsKey(npcId))
        {
            m_GameSocket.taskCon.TaskNpcDic[npcId].gameObject.SetActive(false);
        }
    }

    //显示怪物掉落堆
    public void MonsterDropLogo(float length, GameObject obj, BaseMonsterTemplate monster)
    {
        if (monster.m_nGold > 0)
        {
            Transform goldSprite = obj.transform.FindChild("HeadName(Clone)/dropLogo");
            goldSprite.gameObject.SetActive(true);
            goldSprite.GetComponent<UISprite>().spriteName = "icn_gold";

            Debug.LogWarning("length" + length);
            goldSprite.localPosition -= new Vector3(length / 2 * 28 + 28, 0, 0);
        }
    }

    /// <summary>
    /// Deactivates only. The entry stays in TaskMonster until DeleteAllTaskNpcAndMonster destroys
    /// it.
    /// </summary>
    public void DeleteTaskmonster(int monsterId)
    {
        if (m_GameSocket.taskCon.TaskMonster.ContainsKey(monsterId))
        {
            m_GameSocket.taskCon.TaskMonster[monsterId].gameObject.SetActive(false);
        }
    }

    //删除目标NPC和怪物
    public void DeleteAllTaskNpcAndMonster()
    {
        foreach (Role role in m_GameSocket.taskCon.TaskNpcDic.Values)
        {
            DestroyImmediate(role.gameObject);
        }
        m_GameSocket.taskCon.TaskNpcDic.Clear();

        foreach (Role role in m_GameSocket.taskCon.TaskMonster.Values)
        {
            DestroyImmediate(role.gameObject);
        }
        m_GameSocket.taskCon.TaskMonster.Clear();
        MainScript.GetAnchor.GetComponent<UITask>().ClearStoryNpc();

        LoadResources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Wraps a loaded model in an empty object that takes its name and local pose. The model is
    /// renamed "Role" and becomes a child, and a HeadName prefab is loaded under the wrapper.
    /// </summary>
    GameObject SetRoleShadow(GameObject obj)
    {
        GameObject gameObject = new GameObject();
        gameObject.name = obj.name;
        gameObject.transform.localPosition = obj.transform.localPosition;
        gameObject.transform.localRotation = obj.transform.localRotation;
        gameObject.transform.parent = m_transfrom.transform;

        obj.name = "Role";
        obj.transform.parent = gameObject.transform;

        //加载HeadName
        GameObject headNameObj = LoadResources.GetResourceObject("Prefab/HeadName", gameObject.transform);

        return gameObject;
    }
    GameObject SetRoleShadow(GameObject obj,bool isPlant)
    {
        GameObject gameObject = new GameObject();
        gameObject.name = obj.name;
        gameObject.transform.localPosition = obj.transform.localPosition;
        gameObject.transform.localRotation = obj.transform.localRotation;
        // The parent is assigned after the position and rotation are copied. Unity's parent setter
        // keeps the world pose, so the wrapper stays where the model was.
        gameObject.transform.parent = m_transfrom.transform;

        obj.name = "Role";
        obj.transform.parent = gameObject.transform;

        //加载HeadName
        GameObject headNameObj = LoadResources.GetResourceObject("Prefab/HeadName", gameObject.transform);
        // For NPCs with m_nNpcType 1, the name label is raised to y 80 and the logo to y 150.
        if (isPlant)
        {
            headNameObj.transform.FindChild("name").localPosition = new Vector3(0, 80, 0);
           headNameObj.transform.FindChild("logo").localPosition = new Vector3(0, 150, 0);
        }
        

        return gameObject;
    }

    //切换场景
    public void ChageSceneTaskFind()
    {
        MainScript.GetAnchor.GetComponent<GameSceneHandle>().CloseLoadingPanel();
        if (MainScript.GetAnchor.GetComponent<UITask>().m_nTaskFindTarger != 0)
        {
            if (MainScript.GetAnchor.GetComponent<UITask>().m_nTaskFindTarger < 4)
            {
                TaskManageNode taskNode = MainScript.GetAnchor.GetComponent<UITask>().m_nTaskFindNode;
                QUESTTYPE type = taskNode.nType;
                // For non-sub types the button index is the numeric quest type. A sub-task uses
                // its list index instead, and a missing one (-1) aborts.
                int delimitater = (int)type;
                if (type == QUESTTYPE.SUB)
                {
                    int tempInt = m_GameSocket.taskCon.GetSubTaskIndex(taskNode.nid);
                    if (tempInt == -1)
                    {
                        Debug.LogError("subTaskIndex error!");
                        return;
                    }
                    delimitater = tempInt;
                }
                Debug.Log("Quest_OperateBt_Evetn 4");
                MainScript.GetAnchor.GetComponent<UITask>().Quest_OperateBt_Evetn(delimitater);
            }
            //****对话NPC****
            else if (MainScript.GetAnchor.GetComponent<UITask>().m_nTaskFindTarger == 5)
            {
                MainScript.GetAnchor.GetComponent<UITask>().FindNpc(MainScript.GetAnchor.GetComponent<UITask>().m_nTaskObjectId);
            }
            else
            {
                //目标地图号
                int targetMapId = MainScript.GetAnchor.GetComponent<UITask>().m_nTaskFindMapId;
                //目标坐标
                Vector3 targetPos = MainScript.GetAnchor.GetComponent<UITask>().m_nTaskPosition;
                //当前地图号
                int curMapId = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.nScenceID;

                // Arrival is judged only by map id. On a match, the find state and click effect
                // are reset, and targetPos is not used.
                if (targetMapId == curMapId)
                {
                    //设置标志状态为初值
                    MainScript.GetAnchor.GetComponent<UITask>().m_nTaskFindTarger = 0;
                    MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().clickType = GameRoleInfoHandle.ClickType.NONE;
                    MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().HideClickEffect();
                }
            }

        }

        // The scene name banner is skipped during the first loading.
        if (!MainScript.GetAnchor.GetComponent<GameSceneHandle>().isFirstLoading)
        {
            MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowSceneName();
        }

    }

    #region 通缉令系统

    /// <summary>
    /// 打开通辑界面请求
    /// </summary>
    public void SendWantedInfo()
    {
      Debug.Log("发送打开通辑界面");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 30, 12);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// 刷新通辑面板请求
    /// </summary>
    public void SendWantedRefresh()
    {
        // Wanted moves are frozen while the refresh is pending.
        MainScript.GetAnchor.GetComponent<UITask>().freezeWantedMove = true;

        // The checkbox state is used once per refresh. If it was ticked, the collect tip stops
        // showing, and the flag is reset to false either way.
        if (UIGamePromptHandle.m_ChooseTipWindow_checked)
        {
            MainScript.GetAnchor.GetComponent<UITask>().showRefreshCollectTip = false;
        }
        UIGamePromptHandle.m_ChooseTipWindow_checked = false;
        Debug.Log("刷新通辑面板请求");

        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 30, 13);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();

    }

    /// <summary>
    /// 放弃通辑任务请求
    /// </summary>
    public void SendWantedfail(int id)
    {
        Debug.LogError("放弃通辑任务请求");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 30, 14);
        m_GameSocket.m_SendCache.WriteInt(id);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }
    #endregion

    #region 任务RECEIVE数据

    /// <summary>
    /// 任务信息数据处理
    /// </summary>
    public void TaskInfoHandle()
    {
        TaskInfoResponse();
    }

    /// <summary>
    /// 任务接受处理
    /// </summary>
    public void TaskAcceptHandle()
    {
        //更新对应任务数据
         Debug.LogWarning("任务接受处理");
        // The server has already updated the slot for the accepted type, so its template is reread
        // before any marker or UI call reads baseTask.
        AcceptTaskNode acceptNode = m_GameSocket.m_taskMessage.m_AcceptTaskNode;

        QUESTSTATUS nState = acceptNode.nState;
        QUESTTYPE nType = acceptNode.nType;

        m_GameSocket.taskCon.taskList[(int)nType - 1].ReadTemplate();

        MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
        // Calls this same method on the TaskHandle attached to the anchor object, not on this
        // instance.
        MainScript.GetAnchor.GetComponent<TaskHandle>().AcceptTargetHandle(nType);

        if (nType == QUESTTYPE.MAIN)
        {
            if (MainScript.GetAnchor.GetComponent<UITask>().m_NpcWindow != null)
            {
                MainScript.GetAnchor.GetComponent<UITask>().Npc_CloseBt_Event(0);
            }           
            //保证任务按钮UI刷新为未完成状态
            Debug.Log("Quest_OperateBt_Evetn 5");
           
            BaseTaskTemplate taskTemp = MainScript.GetDataBase.task[acceptNode.nid];
            // A main task with a story prompt shows that story, provided its follow-up m_nBid
            // exists, and skips the operate-button call. If the follow-up is missing, the quest
            // panel closes instead.
            if (taskTemp.m_nStoryPront1 == 1 && MainScript.GetDataBase.story.ContainsKey(taskTemp.m_nStoryNum1))
            {
                if (!MainScript.GetDataBase.task.ContainsKey(taskTemp.m_nBid))
                {
                    MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
                    Debug.LogError("找不到该后续任务：" + taskTemp.m_nBid);
                    MainScript.GetAnchor.GetComponent<UITask>().Quest_CloseBt_Event(0);
                    return;
                }
                MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
                MainScript.GetAnchor.GetComponent<UITask>().StoryView(taskTemp.m_nStoryNum1);
                return;
            }
            MainScript.GetAnchor.GetComponent<UITask>().Quest_OperateBt_Evetn(1);
        }
        else if (nType == QUESTTYPE.WANTED)
        {
            MainScript.GetAnchor.GetComponent<UITask>().Wanted_CloseBt_Event(0);
            Debug.Log("++++剩余时间：" + MainScript.m_GameSocket.taskCon.taskList[2].surTime);
            // The remaining time shown in the UI is taken from slot 2 right after acceptance.
            MainScript.GetAnchor.GetComponent<UITask>().surWantedTime = MainScript.m_GameSocket.taskCon.taskList[2].surTime;
            Debug.Log("Quest_OperateBt_Evetn 6");
            MainScript.GetAnchor.GetComponent<UITask>().Quest_OperateBt_Evetn(3);
        }
        else if (nType == QUESTTYPE.THUGGERY)
        {
            MainScript.GetAnchor.GetComponent<UITask>().OpenThuggeryStartPanel();
        }
        else if (nType == QUESTTYPE.CYCLE)
        {
            GameObject tempObj = MainScript.GetAnchor.GetComponent<UITask>().m_QuestWindow;
            if (tempObj != null && tempObj.activeSelf)
            {
                MainScript.GetAnchor.GetComponent<UITask>().ShowAccpetCycQuestData();
            }

            // Slot 4's taskCount is the cycle counter checked here. A value of 0 opens the task
            // selection window.
            int isRefreshBar = MainScript.m_GameSocket.taskCon.taskList[4].taskCount;
            //如果当前环任务为首环，则打开任务选择窗口
            if (isRefreshBar == 0)
            {
                MainScript.GetAnchor.GetComponent<UITask>().Open_TaskWindow(1);
            }
        }
    }

    /// <summary>
    /// 任务完成处理
    /// </summary>
    public void TaskCompleteHandle()
    {
        TaskCompleteNode completeNode = m_GameSocket.m_taskMessage.m_CompleteTaskNode;
        QUESTTYPE nType = completeNode.type;
        QUESTSTATUS taskState = completeNode.taskState;
        int id = completeNode.id;

        // The sub-task list is tried first and the type's slot is the fallback. If the ids differ,
        // the completion is treated as stale: its target marker is removed and no UI update
        // follows.
        TaskManageNode taskNode = m_GameSocket.taskCon.GetSubTask(id);
        if (taskNode == null)
        {
            taskNode = m_GameSocket.taskCon.taskList[(int)nType - 1];
        }
        if (taskNode != null && taskNode.nid != id)
        {
            DeleteTaskTarget(id);
            Debug.LogError("完成任务出错：" + id + "身上任务：" + taskNode.nid);
            return;
        }

        MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
        MainScript.GetAnchor.GetComponent<TaskHandle>().CompleteTargetHandle(nType, id);
    }

    /// <summary>
    /// 任务提交处理
    /// </summary>
    public void TaskSumbitHandle()
    {
        // Non-sub types use their fixed slot, and sub-tasks are found by id. A missing node aborts
        // before any UI change.
        SubmitTaskNode submitNode = m_GameSocket.m_taskMessage.m_submitTaskNode;
        QUESTTYPE nType = submitNode.type;
        int id = submitNode.id;
        TaskManageNode taskNode = null;

        if (nType != QUESTTYPE.SUB)
        {
            taskNode = m_GameSocket.taskCon.taskList[(int)nType - 1];
        }
        else
        {
            taskNode = m_GameSocket.taskCon.GetSubTask(id);
        }

        if (taskNode == null)
        {
            Debug.LogError("TaskSumbitHandle error: task cannot find!");
            return;
        }
       
        // UI unlocking for the id runs before the id check, so it also happens when the ids do not
        // match.
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().UnlockUI(id);
       
        // On an id mismatch, the target marker is removed and the panel closed. A main task still
        // gets its story or guide through TaskSumbitResponse02.
        if (taskNode.nid != id)
        {
            
            DeleteTaskTarget(id);
            Debug.LogError("提交任务出错" + id + "身上任务:" + taskNode.nid + "@@@" + nType);
            if (nType == QUESTTYPE.MAIN)
            {
                TaskSumbitResponse02(nType, submitNode.id);
            }
            MainScript.GetAnchor.GetComponent<UITask>().Quest_CloseBt_Event(0);
            return;
        }

        MainScript.GetAnchor.GetComponent<TaskHandle>().TaskSumbitResponse(nType, submitNode.id); 
        MainScript.GetAnchor.GetComponent<UITask>().taskButtonHandle = true;
    }

    /// <summary>
    /// Submits a daily task by int id as message 18. The result comes back as TaskDailySubmit and
    /// is handled in ProcDailySubmit.
    /// </summary>
    public void SendSubmitTaskDaily(int nId)
    {
        Debug.Log("发送 提交日常任务");
        m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), 30, 18);
        m_GameSocket.m_SendCache.WriteInt(nId);
        m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
    }

    /// <summary>
    /// Single entry for incoming task-related messages. Each case reads state the socket has
    /// already parsed into taskCon or m_taskMessage. Unknown values are ignored.
    /// </summary>
    public void ReceiveData(ReceiveState type)
    {
        switch (type)
        {
            case ReceiveState.TaskInfo://sever
                TaskInfoHandle();
                break;
            case ReceiveState.TaskAccep:
                TaskAcceptHandle();
                break;
            case ReceiveState.TaskCompleted:
                TaskCompleteHandle();
                break;
            case ReceiveState.TaskSum:
                TaskSumbitHandle();

                 

                break;
            #region 通缉令系统

            case ReceiveState.WantedInfo:
                //通辑信息数据（第一步 收到sever信息 ）
                MainScript.GetAnchor.GetComponent<UITask>().ShowWantedData();

                break;
            case ReceiveState.WantedRefresh:
                //刷新任务通辑数据
                MainScript.GetAnchor.GetComponent<UITask>().ShowWantedData();
                MainScript.GetAnchor.GetComponent<UITask>().ShowWantedBarResultStart();
                break;
            // Abandoning a wanted task sets the list entry at wantedFailIndex to state 3 and
            // clears slot 2. The wanted window is redrawn only if it is open, and movement is
            // stopped.
            case ReceiveState.WantedFail:
                //放弃通辑任务返回
                int targetId = MainScript.m_GameSocket.taskCon.taskList[2].baseTask.m_nPartwo;//目标id
                int index = MainScript.GetAnchor.GetComponent<UITask>().wantedFailIndex;//当前列表指向的数据Index
                MainScript.m_GameSocket.taskCon.wantedInfo[index].state = 3;
                MainScript.m_GameSocket.taskCon.taskList[2].Clear();

                GameObject tempObj2 = MainScript.GetAnchor.GetComponent<UITask>().m_WantedWindow;
                if (tempObj2 != null && tempObj2.activeSelf)
                {
                    MainScript.GetAnchor.GetComponent<UITask>().ShowWantedData();
                }

                MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().StopMove();
                MainScript.GetAnchor.GetComponent<UITask>().ShowMainPanelQuestBar();
               Debug.Log("放弃通缉任务信息请求===Execute");
                break;
            #endregion
            case ReceiveState.ThuggerAnswer:
                ThuggeryAnswerLater();
                break;

            case ReceiveState.TaskDailyInfo:
                ProcDailyInfo();
                break;
            case ReceiveState.TaskDailyUpdate:
                ProcDailyUpdate();
                break;
            case ReceiveState.TaskDailySubmit:
                ProcDailySubmit();
                break;
            default:
                break;
        }
    }
    #endregion
}
