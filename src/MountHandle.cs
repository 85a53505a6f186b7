/*
 * Drives the mount window, which has three tabs: riding training, mount grading and mount
 * appearances. It sends requests to the game server and redraws the tabs from reply data cached on
 * m_GameSocket.m_MountMessage, read alongside static tables in m_DataBase. OpenMountWindow builds
 * the panel once and sends the three list requests. ReceiveData sets one flag per reply, and the
 * full redraw runs only when trainStatus, somaStatus and horseStatus are all true. Later upgrade,
 * use, reward and expiry replies patch the cached lists in place and redraw the affected tab.
 * CloseMountWindow destroys the panel, clears the flags and clears the cached nodes.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HeroClient;

/// <summary>
/// Start must run before any other method, because it fills m_GameSocket, m_DataBase and both
/// prefabs. Every later method reads these without a null check.
/// </summary>
public class MountHandle : MonoBehaviour {
    ////////////////
    //外观加成属性Hash
    //////////////
    private Hashtable AttributeHash = new Hashtable();


    /////////////////
    //服务器协议接口
    /////////////////
    private GameSocket m_GameSocket;
    /// <summary>
    /// This is the static data source for the horse, equitation and soma tables. Rows are looked up
    /// by id as dictionary-style keys, for example horse[1001] or equitation[nId + 1].
    /// </summary>
    private DataBase m_DataBase;

    /////////////////
    //坐骑主界面
    /////////////////
    public GameObject m_MountWindow;


    /////////////////
    //坐骑训练管理
    ////////////////
    public GameObject m_HorsePrefab;
    public GameObject m_SomaPrefab;
    public GameObject m_MountChooseWindow;
    public GameObject m_Model;
    public GameObject m_Train;
	public GameObject m_Soma;
    public GameObject m_Horse;
    /// <summary>
    /// There is one flag per list reply (train, soma, horse). All three must be true before tab
    /// redraws, model loading or the bag-entry coroutines may touch the cached nodes.
    /// </summary>
    private bool trainStatus = false;
    private bool somaStatus = false;
    private bool horseStatus = false;
    /// <summary>
    /// This is the sum of every training level, rebuilt by SetTrainData. setSomaItem compares it
    /// with each soma row's m_nEquitation threshold, so the train tab must be refreshed before the
    /// soma tab.
    /// </summary>
    private int equitationAllLevel = 0;
    /// <summary>
    /// setSomaItem overwrites this on every row, so it ends up holding the maxProgress computed for
    /// the last soma row enumerated.
    /// </summary>
    private int somaCurrentLevel = 0;
    /// <summary>
    /// This is re-derived from the role's HorseId (zero means not riding) in SetTrainData and in
    /// RideTheHorse before use. It is not trusted between calls.
    /// </summary>
    public bool isRide = false;
    /// <summary>
    /// When true, switching to the appearance tab skips reselecting and scrolling to the current
    /// horse.
    /// </summary>
    private bool isFromBag = false;

    //训练界面
    private Dictionary<int, int> TrainDic = new Dictionary<int, int>();
    /// <summary>
    /// This is the training type (1 to 5) last selected. It is restored by SetTrainData after each
    /// redraw and reset to 1 on close.
    /// </summary>
    private int currentTrian = 1;
    //训练警告界面是否强制选中
    bool showBuyTrainTip = true;



    /// <summary>
    /// This caches the shared socket and database and loads the two list-row prefabs used by
    /// InitWindow.
    /// </summary>
    void Start()
    {
        m_GameSocket = MainScript.m_GameSocket;
        m_DataBase = MainScript.GetDataBase;
        //载入坐骑外观预制
        m_HorsePrefab = Resources.Load("Windows/Mount/Horse") as GameObject;
        //载入相马列表选择栏预制
        m_SomaPrefab = Resources.Load("Windows/Mount/SomaItem") as GameObject;
        // Hashtable.Add throws on a duplicate key, so initAttribute must run once only, which
        // Start provides. The keys are the m_nNature codes of horse rows, turned into labels in
        // SetHorseData.
        initAttribute();
    }


    //初始化外观属性hash表
    private void initAttribute()
    {
        AttributeHash.Add(0, "根骨");
        AttributeHash.Add(1, "体质");
        AttributeHash.Add(2, "武力");
        AttributeHash.Add(3, "耐力");
        AttributeHash.Add(4, "悟性");
        AttributeHash.Add(5, "当前生命");
        AttributeHash.Add(6, "生命");
        AttributeHash.Add(7, "当前内力");
        AttributeHash.Add(8, "内力");
        AttributeHash.Add(9, "攻击");
        AttributeHash.Add(10, "防御");
        AttributeHash.Add(11, "命中");
        AttributeHash.Add(12, "闪避");
        AttributeHash.Add(13, "暴击");
        AttributeHash.Add(14, "格挡");
        AttributeHash.Add(15, "");
        AttributeHash.Add(16, "");
        AttributeHash.Add(17, "穿透");
        AttributeHash.Add(18, "坚韧");
    }
    //打开坐骑界面
    public void OpenMountWindow()
    {
        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().StopMove();
        // The panel is instantiated and its four tab roots are looked up only on first open. Later
        // calls reuse them and only resend the data requests.
        if (m_MountWindow == null)
        {
            m_MountWindow = LoadResources.GetResourceObject("Windows/Mount/MountPanel",
                    MainScript.GetAnchor.transform);
            m_MountWindow.transform.localPosition = new Vector3(0f, 0f, -10f);

            m_Model = m_MountWindow.transform.FindChild("Model").gameObject;
            m_Train = m_MountWindow.transform.FindChild("Train").gameObject;
            m_Soma = m_MountWindow.transform.FindChild("Soma").gameObject;
            m_Horse = m_MountWindow.transform.FindChild("Horse").gameObject;
            // InitWindow creates one row per soma and horse table entry. Later code finds rows by
            // name ("SomaItem" + i, "HorseItem" + i), so the row count must match the table size.
            InitWindow();
            MainScript.SetCurOpenUI(m_MountWindow);
        }
        // This switches to the training tab straight away. Its model loading is guarded by the
        // three status flags, so it does nothing on first open until data arrives.
        MountCheckEvent(0);
        // These three requests are answered asynchronously through ReceiveData. The window shows
        // stale or default text until all three have arrived.
        GetTrainSend();
        GetSomaSend();
        GetHorseSend();
    }
    


    //////////////////////////////初始化界面//////////////////////////////////
    private void InitWindow()
    {
        Debug.Log("初始化训练类型");
        //初始化骑乘技能类型
        for (int i = 0; i < 5; i++)
        {
            // The ContainsKey guard keeps a second InitWindow call from throwing on
            // Dictionary.Add. The result is keys 0 to 4 mapped to training types 1 to 5.
            if (!TrainDic.ContainsKey(i))
                TrainDic.Add(i, i + 1);
        }

        Debug.Log("初始化相马之术");
		//初始化相马列表
		for (int i = 0;i<m_DataBase.soma.Count;i++)
		{
			//初始化相马列表
			GameObject SomaItem = Instantiate(m_SomaPrefab) as GameObject;
			// Each row is parented under the list panel first, so the position and scale that
			// follow are local to that panel.
			SomaItem.transform.parent = m_Soma.transform.FindChild("SomaListPanel");
			SomaItem.name = "SomaItem" + i;
			// Rows stack downward 120 units apart: i = 0 sits at y 180, i = 1 at 60, and i = 3 at
			// -180.
			SomaItem.transform.localPosition = new Vector3(0f, 180 - i * 120, -10f);
			SomaItem.transform.localScale = new Vector3(1f, 1f, 1f);
		}
        
        Debug.Log("初始化坐骑外形");
		//初始化坐骑外观列表
		for (int i = 0;i<m_DataBase.horse.Count;i++)
		{
            //初始化坐骑外观
            GameObject HorseItem = Instantiate(m_HorsePrefab) as GameObject;
            HorseItem.transform.parent = m_Horse.transform.FindChild("HorseList");
            HorseItem.name = "HorseItem" + i;
            HorseItem.transform.localPosition = new Vector3(0f, 180 - i * 120, -10f);
            HorseItem.transform.localScale = new Vector3(1f, 1f, 1f);
            // All horse row checkboxes share HorseList as their radio root, so checking one row
            // unchecks the others.
            HorseItem.transform.FindChild("Checkbox").GetComponent<UICheckbox>().radioButtonRoot = m_Horse.transform.FindChild("HorseList");
		}
    }


    //点击坐骑菜单按钮
    private void MountCheckEvent(int index)
    {
        //初始化菜单选项
        GameObject menu = m_MountWindow.transform.FindChild("CheckMenu").gameObject;
        // A tab is shown by moving its roots to y 0 and hidden by parking them at y 2000. Nothing
        // is activated or destroyed, so child lookups stay valid. Cases 0 and 2 both keep m_Model
        // visible.
        switch (index)
        {
            case 0:   //训练菜单
                m_Model.transform.localPosition = new Vector3(0f, 0f, 0f);
                m_Train.transform.localPosition = new Vector3(0f, 0f, 0f);
                m_Soma.transform.localPosition = new Vector3(0f, 2000f, 0f);
                m_Horse.transform.localPosition = new Vector3(0f, 2000f, 0f);
                //设置菜单是否选中
                menu.transform.FindChild("Train").GetComponent<UICheckbox>().isChecked = true;
                // The model is drawn from the train node's current horse only after all three
                // replies are in. Before that, m_GetTrainNode is not yet filled.
                if (trainStatus && somaStatus && horseStatus)
                {
                    int horseId = m_GameSocket.m_MountMessage.m_GetTrainNode.currentHorse;
                    int resource = m_DataBase.horse[horseId].m_nResource;
                    int skin = m_DataBase.horse[horseId].m_nSkin;
                    SetModel(resource, skin);
                }
                break;
            case 1:   //相马菜单
                m_Model.transform.localPosition = new Vector3(0f, 2000f, 0f);
                m_Train.transform.localPosition = new Vector3(0f, 2000f, 0f);
                m_Soma.transform.localPosition = new Vector3(0f, 0f, 0f);
                m_Horse.transform.localPosition = new Vector3(0f, 2000f, 0f);
                //设置菜单是否选中
                menu.transform.FindChild("Soma").GetComponent<UICheckbox>().isChecked = true;
                break;
            case 2:   //外观菜单
                m_Model.transform.localPosition = new Vector3(0f, 0f, 0f);
                m_Train.transform.localPosition = new Vector3(0f, 2000f, 0f);
                m_Soma.transform.localPosition = new Vector3(0f, 2000f, 0f);
                m_Horse.transform.localPosition = new Vector3(0f, 0f, 0f);
                //设置菜单是否选中
                menu.transform.FindChild("Horse").GetComponent<UICheckbox>().isChecked = true;
                // After all data is loaded, the appearance tab reselects the equipped horse and
                // scrolls the list to it.
                if (trainStatus && somaStatus && horseStatus && !isFromBag)
                {
                    int horseId = m_GameSocket.m_MountMessage.m_GetHorseNode.currentHorse;
                    ChooseHorse_Event(horseId);
                    HorseRelativeMove(horseId);
                }
                    break;
        }
    }

    //关闭坐骑界面
    private void CloseMountWindow()
    {
        // Destroying the panel also destroys the rows made by InitWindow. The next OpenMountWindow
        // rebuilds them.
        if (m_MountWindow != null)
        {
            Destroy(m_MountWindow);
            m_MountWindow = null;
        }
        // Clearing the flags makes the next open wait for three fresh replies instead of drawing
        // from data that is about to be cleared.
        trainStatus = false;
        somaStatus = false;
        horseStatus = false;
        //初始化当前训练方式
        currentTrian = 1;
        //客户端清空数据
        m_GameSocket.m_MountMessage.m_GetTrainNode.Clear();
        m_GameSocket.m_MountMessage.m_GetSomaNode.Clear();
        m_GameSocket.m_MountMessage.m_GetHorseNode.Clear();
        // Freed panel assets are released and a collection is forced straight after the destroy.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    //训练消耗警告界面
    private void MountChooseWindow(string strInfo,int value)
    {
        // When the player has turned the prompt off, the packed value goes straight to
        // MountChooseYes and no dialog is shown.
        if (showBuyTrainTip)
        {
            
            // The dialog is created once and reused. Every call moves it in front (z -300) and
            // rewrites its text.
            if (null == m_MountChooseWindow)
            {
                m_MountChooseWindow = LoadResources.GetResourceObject("Windows/Mount/MountChoosePanel",
                    MainScript.GetAnchor.transform);
               
             
            }
            m_MountChooseWindow.transform.localPosition = new Vector3(0f, 0f, -300f);
            m_MountChooseWindow.transform.FindChild("Label").GetComponent<UILabel>().text = strInfo;
            // The Yes button carries the packed value (type * 100 + batch flag), which
            // MountChooseYes decodes when clicked.
            m_MountChooseWindow.transform.FindChild("Yes").GetComponent<UIGameButtonMessage>().index = value;

        }
        else
        {
            MountChooseYes(value);
        }
    }

    //是否需要提示为选中按钮的事件
    void MountChooseWindow_CheckBox(GameObject check)
    {
        // Each click flips the flag. The sprite then shows "sl_yes" while prompts are off and
        // "sl_not" while they are on.
        showBuyTrainTip = !showBuyTrainTip;
        if (showBuyTrainTip)
        {
            check.GetComponent<UISprite>().spriteName = "sl_not";
        }
        else
        {
            check.GetComponent<UISprite>().spriteName = "sl_yes";
        }
    }
    //提示框确定
    private void MountChooseYes(int index)
    {
        //请求批量训练
        if (UIGamePromptHandle.m_ChooseTipWindow_checked)
        {
            // If the shared prompt handler's checkbox was ticked, further cost prompts are turned
            // off, and that shared flag is reset so it does not carry over.
            showBuyTrainTip = false;
            UIGamePromptHandle.m_ChooseTipWindow_checked = false;
        }
        // This unpacks the value built by Train_Event or BatchTrain_Event. For example, 301 gives
        // type 3 and isBatch 1, and 200 gives type 2 and isBatch 0.
        int type= index / 100; 
        int isBatch = index % 100;
        UpgradeTrainSend(type, (Int16)isBatch);
        // The dialog is closed after the request is sent. This also covers the path where no
        // dialog was ever opened.
        MountChooseNo();
    }
    //提示框取消
    private void MountChooseNo()
    {
        if (null != m_MountChooseWindow)
        {
            Destroy(m_MountChooseWindow);
            m_MountChooseWindow = null;
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    //获取坐骑训练列表
    private void GetTrainSend()
    {
		// Every request follows the same pattern: BeginWrite with a length and the codes 47 and a
		// sub-code, then the payload, then EndWrite, then Send. The sub-codes 1, 2 and 3 request
		// the train, soma and horse lists.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0),47,1);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //获取相马
    private void GetSomaSend()
    {
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0),47,2);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //获取坐骑外观列表
    private void GetHorseSend()
    {
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0),47,3);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    //坐骑训练
    private void UpgradeTrainSend(int type, Int16 isBatch)
    {
		// The arguments to GetByteLenght follow the payload: (0) when nothing is written, (1)
		// before a single int, and (1,1) before an int and a short, as here.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1,1),47,4);
        m_GameSocket.m_SendCache.WriteInt(type);
        m_GameSocket.m_SendCache.WriteShort(isBatch);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //提升相马段位
    private void UpgradeSomaSend(int id)
    {
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1),47,5);
		m_GameSocket.m_SendCache.WriteInt(id);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //使用坐骑外观
    private void UseHorseSend(int id)
    {
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1),47,6);
		m_GameSocket.m_SendCache.WriteInt(id);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //领取奖励
    private void MountGetRewardSend()
    {
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0),47,7);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //骑乘
    private void RideHorseSend()
    {
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 47, 8);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }
    //取消骑乘
    private void UnrideHorseSend()
    {
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), 47, 9);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

    
    //接受数据
    public void ReceiveData(ReceiveState state)
    {
        // The socket layer calls this after it stores a reply on m_MountMessage. Each case reads
        // that cached node. A state not listed here is ignored.
        switch (state)
        {
            case ReceiveState.GetTrain:
                // Each list reply marks its own flag and then tries the full redraw, so whichever
                // of the three arrives last triggers it.
                trainStatus = true;
                OpenMountWindowResponse();
                break;
            case ReceiveState.GetSoma:
                somaStatus = true;
                OpenMountWindowResponse();
                break;
            case ReceiveState.GetHorse:
                horseStatus = true;
                OpenMountWindowResponse();
                break;
            case ReceiveState.UpgradeTrain:   //升级骑术返回
                Train_Response();
                break;
            case ReceiveState.UpgradeSoma:    //升级相马返回
                UpgradeSomaResponse();
                break;
            case ReceiveState.UseHorse:  //使用坐骑外观
                UseHorseResponse();
                break;
            case ReceiveState.MountGetReward:   //领取奖励
                MountRewardResponse();
                break;
            case ReceiveState.Expire:        //外观到期
                MountExpireResponse();
                break;
        }
    }

    

    

    //////////////////////////////初始化界面//////////////////////////////////
    //打开坐骑界面数据接受完成
    private void OpenMountWindowResponse()
    {
        // The redraw starts only once all three lists are cached. Any earlier reply just logs and
        // returns.
        if (trainStatus && somaStatus && horseStatus)
        {
            Debug.LogWarning("数据接收完成，开始初始化");
            //初始化数据
            initStartData();
            return;
        }
        Debug.LogWarning("数据未全部接收完成");
    }

    //初始化界面数据
    private void initStartData()
    {
        // The order matters: SetTrainData recomputes equitationAllLevel, which the soma rows
        // compare against in SetSomaData.
        GetTrainNode trainNode = m_GameSocket.m_MountMessage.m_GetTrainNode;
        GetSomaNode somaNode = m_GameSocket.m_MountMessage.m_GetSomaNode;
        GetHorseNode horseNode = m_GameSocket.m_MountMessage.m_GetHorseNode;
        //初始化训练结果
        SetTrainData(trainNode);
        //初始化相马结果
        SetSomaData(somaNode);
        //初始化坐骑结果
        SetHorseData(horseNode);

        SetTrainItem();
        SetMountGold();
    }

    //初始化训练界面
    private void SetTrainData(GetTrainNode trainNode)
    {
        Debug.Log("刷新训练界面");
        SetMountGold();
        GameObject trainList = m_Train.transform.FindChild("TrainList").gameObject;
        int horseId = trainNode.currentHorse;
        m_Train.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.horse[horseId].m_sName;
        int i = 0;
        // The total is rebuilt from zero on every redraw, so repeated calls do not keep adding to
        // it.
        equitationAllLevel = 0;
        // Each training type from TrainDic is paired with the row TrainItem i in enumeration
        // order. The server list is then scanned for an entry of that type.
        foreach (int j in TrainDic.Values)
        {
            bool isHave = false;
            GameObject trainItem = trainList.transform.FindChild("TrainItem" + i).gameObject;
            Debug.Log("trainNode.sLen : " + trainNode.sLen);
            if (trainNode.sLen > 0)
            {
                for (int k = 0; k < trainNode.sLen; k++)
                {
                    if (j == trainNode.trianList[k].type)
                    {
                        int nId = trainNode.trianList[k].nId;
                        int level = trainNode.trianList[k].level;
                        int trainValue = trainNode.trianList[k].trainValue;
                        equitationAllLevel += level;
                        // The progress target depends on level. At level 0 it is 5. Below 200 it
                        // is the next equitation row's m_nTrain. At 200 it is the current row's
                        // m_nTrain.
                        int needCount = 5;
                        if (level != 0)
                        {
                            trainItem.transform.FindChild("Name").GetComponent<UILabel>().text =
                            m_DataBase.equitation[nId].m_sName;
                            trainItem.transform.FindChild("Des").GetComponent<UILabel>().text =
                                m_DataBase.equitation[nId].m_sText;
                            //判断是否可以升级
                            if (level < 200)
                            {
                                // equitation ids are read as consecutive, so the row for the next
                                // level is nId + 1.
                                needCount = m_DataBase.equitation[nId + 1].m_nTrain;
                            }
                            else
                            {
                                needCount = m_DataBase.equitation[nId].m_nTrain;
                            }
                        }
                        else
                        {
                            needCount = 5;
                        }

                        // When the training value reaches the target, the row shows the full label
                        // and a full bar. Otherwise it shows "value/target", for example 3/5 with
                        // a fill of 0.6.
                        if (trainValue < needCount)
                        {
                            trainItem.transform.FindChild("per").GetComponent<UILabel>().text =
                                trainValue + "/" + needCount;
                            trainItem.transform.FindChild("Slider/progress").GetComponent<UISprite>().fillAmount = (float)trainValue / (float)needCount;
                        }
                        else
                        {
                            trainItem.transform.FindChild("per").GetComponent<UILabel>().text = "已满级";
                            trainItem.transform.FindChild("Slider/progress").GetComponent<UISprite>().fillAmount = 1;
                        }
                        isHave = true;
                    }
                }
            }
            // A type with no server entry is drawn as an untrained row, 0/5 with an empty bar.
            if (!isHave)
            {
                trainItem.transform.FindChild("per").GetComponent<UILabel>().text = "0/5";
                trainItem.transform.FindChild("Slider/progress").GetComponent<UISprite>().fillAmount = 0;
            }
            // The row checkbox carries the training type, which TrianCheck_Event receives as its
            // argument.
            trainItem.transform.FindChild("Checkbox").GetComponent<UIGameButtonMessage>().index = j;
            i++;
        }
        m_Train.transform.FindChild("Des/Value").GetComponent<UILabel>().text = equitationAllLevel + "[ffffff]级";

        RoleInfoNode node1 = m_GameSocket.m_roleMessage.m_roleInfoNode;
        // A nonzero HorseId on the role means the player is mounted. The ride button text is set
        // from this.
        int r = node1.HorseId;
        if (r == 0)
        {
            isRide = false;
        }
        else
        {
            isRide = true;
        }
        if (isRide)
        {
            m_Train.transform.FindChild("RideButton").GetComponentInChildren<UILabel>().text = "取消骑乘";
        }
        else
        {
            m_Train.transform.FindChild("RideButton").GetComponentInChildren<UILabel>().text = "骑乘";
        }
        // The previously selected type is reselected so the button states match it after a redraw.
        TrianCheck_Event(currentTrian);
    }

    //骑术训练信息改变
    private void TrianCheck_Event(int type)
    {
        Debug.Log("当前选中的训练类型为  ： " + type);
        // Training rows are numbered from 0, so type 1 checks TrainItem0 and type 5 checks
        // TrainItem4.
        currentTrian = type;
        m_Train.transform.FindChild("TrainBatchButton").GetComponent<UIGameButtonMessage>().index = type;
        m_Train.transform.FindChild("TrainButton").GetComponent<UIGameButtonMessage>().index = type;
        m_Train.transform.FindChild("TrainList/TrainItem" + (type - 1)).GetComponentInChildren<UICheckbox>().isChecked = true;
        GetTrainNode trainNode = m_GameSocket.m_MountMessage.m_GetTrainNode;
        bool isCurrentPerfect = false;
        for (int i = 0; i < trainNode.sLen; i++)
        {
            if (type == trainNode.trianList[i].type)
            {
                // Only the first entry of the matching type is checked. Level 200 disables both
                // training buttons and greys them out.
                if (trainNode.trianList[i].level == 200)
                {
                    isCurrentPerfect = true;
                }
                break;
            }
        }
        Transform trainButton = m_Train.transform.FindChild("TrainButton");
        Transform trainBatchButton = m_Train.transform.FindChild("TrainBatchButton");
        if (isCurrentPerfect)
        {
            trainButton.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
            trainButton.GetComponentInChildren<UISprite>().spriteName = "btn_02";
            trainButton.GetComponentInChildren<UILabel>().text = "[969696]训练";
            trainBatchButton.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
            trainBatchButton.GetComponentInChildren<UISprite>().spriteName = "btn_02";
            trainBatchButton.GetComponentInChildren<UILabel>().text = "[969696]批量训练";
        }
        else
        {
            trainButton.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = true;
            trainButton.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            trainButton.GetComponentInChildren<UILabel>().text = "[e0be61]训练";
            trainBatchButton.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = true;
            trainBatchButton.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            trainBatchButton.GetComponentInChildren<UILabel>().text = "[e0be61]批量训练";
        }
    }
    //训练点击训练按钮
    private void Train_Event(int type)
    {
        Debug.Log("训练   type为  ： " + type);
        // One training item is needed per single training. If none are held, the cost falls back
        // to 5 gold, confirmed through the prompt.
        int item = GetTrainItem();
        if (item < 1)
        {
            Debug.Log("骑术训练不足");
            if (m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] >= 5)
            {
                Debug.Log("钻石足够");
                string message = "是否花费5钻石进行训练？";
                // Single training packs as type * 100 with batch flag 0.
                MountChooseWindow(message, type * 100);
            }
            else
            {
                Debug.Log("钻石不足");
                // With too little gold, the payment view opens and nothing is sent.
                MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
            }
        }
        else
        {
            UpgradeTrainSend(type, 0);
        }
    }
    //训练点击批量训练按钮
    private void BatchTrain_Event(int type)
    {
        Debug.Log("批量训练   type为  ： " + type);
        // Batch training is refused below VIP level 6. The player gets a floating tip and the
        // payment view.
        if (m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel < 6)
        {
            MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("VIP6以上才能使用批量训练", new Vector3(0f,0f,-1f));
            MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
            return;
        }
        int item = GetTrainItem();
        if (item < 30)
        {
            Debug.Log("骑术训练不足");
            // Batch training needs 30 items, and each missing item costs 5 gold. For example,
            // holding 12 items gives (30 - 12) * 5 = 90 gold.
            int needgold = (30 - item) * 5;
            if (m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] >= needgold)
            {
                Debug.Log("钻石足够");
                string message = "是否花费" + needgold + "钻石进行训练？";
                // Batch training packs as type * 100 + 1, so MountChooseYes sends isBatch 1.
                MountChooseWindow(message, type * 100 + 1);
            }
            else
            {
                Debug.Log("钻石不足");
                MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
            }
        }
        else
        {
            UpgradeTrainSend(type, 1);
        }
    }
    //骑乘按钮按下
    private void RideTheHorse()
    {
        RoleInfoNode _role = m_GameSocket.m_roleMessage.m_roleInfoNode;
        // Riding state is read from the role's HorseId at the moment of the click. The button
        // label is then flipped before the server answers.
        int r = _role.HorseId;
        if (r == 0)
        {
            isRide = false;
        }
        else
        {
            isRide = true;
        }
        //是否处于骑乘状态
        if (isRide)
        {
            Debug.Log("当前是骑乘状态，点击按钮取消骑乘");
            m_Train.transform.FindChild("RideButton").GetComponentInChildren<UILabel>().text = "骑乘";
            UnrideHorseSend();
        }
        else
        {
            Debug.Log("当前是步行状态，点击按钮开始骑乘");
            m_Train.transform.FindChild("RideButton").GetComponentInChildren<UILabel>().text = "取消骑乘";
            RideHorseSend();
        }
        // The local flag is flipped to match the request just sent. SetTrainData overwrites it
        // from HorseId on its next run.
        isRide = !isRide;
    }

    //升级骑术返回
    public void Train_Response()
    {
        Debug.Log("坐骑训练返回");
        UpgradeTrainNode upgradeNode = m_GameSocket.m_MountMessage.m_UpgradeTrainNode;
        int nId = upgradeNode.nId;
        int type = upgradeNode.type;
        int level = upgradeNode.level;
        int trainValue = upgradeNode.trainValue;
        Debug.Log("id : " + nId + "  type : " + type + "  level : " + level + " trainValue : " + trainValue);
        GetTrainNode trainNode = m_GameSocket.m_MountMessage.m_GetTrainNode;
        bool isHave = false;
        // The cached training list is patched in place so the redraw below reflects the new level
        // without asking for the full list again.
        for (int i = 0; i < trainNode.sLen; i++)
        {
            if (trainNode.trianList[i].type == type)
            {
                isHave = true;
                trainNode.trianList[i].nId = nId;
                trainNode.trianList[i].level = (short)level;
                trainNode.trianList[i].trainValue = trainValue;
            }
        }
        if (!isHave)
        {
            Debug.Log("技能没有升级过");
            // When the type is new, sLen is raised together with the Add so that loops bounded by
            // sLen see the appended entry.
            trainNode.sLen++;
            MountTrainNode node = new MountTrainNode();
            node.nId = nId;
            node.level = (short)level;
            node.type = type;
            node.trainValue = trainValue;
            trainNode.trianList.Add(node);
        }
        SetTrainItem();
        Debug.LogWarning("训练返回，能否领取奖励（1可以领取） ： " + upgradeNode.bReward);
        // The training reply also carries the reward flag. It is copied onto the soma node, which
        // drives the reward button.
        m_GameSocket.m_MountMessage.m_GetSomaNode.bReward = upgradeNode.bReward;
        // The train tab is redrawn before the soma tab, so the soma thresholds use the updated
        // equitationAllLevel.
        SetTrainData(trainNode);
        SetSomaData(m_GameSocket.m_MountMessage.m_GetSomaNode);
    }

    //初始化相马界面
    private void SetSomaData(GetSomaNode somaNode)
    {
        // bReward 0 disables and greys the reward button. Any other value enables it.
        int bReward = somaNode.bReward;
        Debug.LogWarning("是否可以领取奖励  0=没有,1=有  ：  " + bReward);
        GameObject getRewardButton = m_Soma.transform.FindChild("GetRewardButton").gameObject;
        if (bReward == 0)
        {
            getRewardButton.GetComponentInChildren<UISprite>().spriteName = "btn_02";
            getRewardButton.GetComponentInChildren<UILabel>().text = "[969696]领取";
            getRewardButton.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
        }
        else
        {
            getRewardButton.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            getRewardButton.GetComponentInChildren<UILabel>().text = "[e0be61]领取";
            getRewardButton.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = true;
        }
        setSomaItem(somaNode);
    }
    //初始化相马界面列表
    private void setSomaItem(GetSomaNode somaNode)
    {
        GameObject somaList = m_Soma.transform.FindChild("SomaListPanel").gameObject;
        int maxProgress = 0;
        int i = 0;
        // Soma table keys are walked in enumeration order and paired with the rows SomaItem0,
        // SomaItem1 and so on. Each key's level comes from the server list.
        foreach (int j in m_DataBase.soma.Keys)
        {
            bool isHave = false;
            bool isMax = false;
            GameObject somaItem = somaList.transform.FindChild("SomaItem" + i).gameObject;
            somaItem.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.soma[j].m_sItemIcon;
            somaItem.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.soma[j].m_sName;
            for (int k = 0; k < somaNode.sLen; k++)
            {
                if (j == somaNode.somaList[k].nId)
                {
                    int level = somaNode.somaList[k].level;
                    isHave = true;
                    // A soma at its table maximum level gets a disabled full-level button and
                    // green level text. isMax stops the branch below from enabling the button
                    // again.
                    if (level == m_DataBase.soma[j].m_nMaxlv)
                    {
                        somaItem.transform.FindChild("UpgradeButton").GetComponentInChildren<UISprite>().spriteName = "btn_02";
                        somaItem.transform.FindChild("UpgradeButton").GetComponentInChildren<UILabel>().text = "已满级";
                        somaItem.transform.FindChild("UpgradeButton").GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
                        isMax = true;
                        somaItem.transform.FindChild("Level").GetComponent<UILabel>().text = "[32b432]" + level + "级/"
                            + m_DataBase.soma[j].m_nMaxlv + "级";
                    }
                    else
                    {
                        somaItem.transform.FindChild("Level").GetComponent<UILabel>().text = level + "级/"
                            + m_DataBase.soma[j].m_nMaxlv + "级";
                    }
                }
            }
            if (!isHave)
            {
                somaItem.transform.FindChild("Level").GetComponent<UILabel>().text = "0级/"
                   + m_DataBase.soma[j].m_nMaxlv + "级";
            }
            // There are three branches. Below soma[1]'s threshold, every row is disabled and shows
            // red. At or above the row's own threshold, the button is enabled unless the soma is
            // at max. Otherwise the row is disabled and red. For example, with a total of 30 and a
            // row threshold of 50, the third branch applies.
            if (equitationAllLevel < m_DataBase.soma[1].m_nEquitation)
            {
                maxProgress = m_DataBase.soma[1].m_nEquitation;
                somaItem.transform.FindChild("UpgradeButton").GetComponentInChildren<UISprite>().spriteName = "btn_02";
                somaItem.transform.FindChild("UpgradeButton").GetComponentInChildren<UILabel>().text = "升级";
                somaItem.transform.FindChild("UpgradeButton").GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
                somaItem.transform.FindChild("RideValue").GetComponent<UILabel>().text =
                    "[ff3232]" + m_DataBase.soma[j].m_nEquitation;
            }
            else if (equitationAllLevel >= m_DataBase.soma[j].m_nEquitation)//小于下一段时
            {
                //判断是否是最后一段时
                if (j < 21)
                {
                    // maxProgress is the next soma row's threshold. For key 21 and above it stays
                    // at the row's own threshold.
                    maxProgress = m_DataBase.soma[j + 1].m_nEquitation;
                }
                else
                {
                    maxProgress = m_DataBase.soma[j].m_nEquitation;
                }
                if (!isMax)
                {
                    somaItem.transform.FindChild("UpgradeButton").GetComponentInChildren<UISprite>().spriteName = "btn_01";
                    somaItem.transform.FindChild("UpgradeButton").GetComponentInChildren<UILabel>().text = "升级";
                    somaItem.transform.FindChild("UpgradeButton").GetComponent<BoxCollider>().GetComponent<Collider>().enabled = true;
                }
                somaItem.transform.FindChild("RideValue").GetComponent<UILabel>().text =
                   m_DataBase.soma[j].m_nEquitation.ToString();
            }
            else
            {
                somaItem.transform.FindChild("UpgradeButton").GetComponentInChildren<UISprite>().spriteName = "btn_02";
                somaItem.transform.FindChild("UpgradeButton").GetComponentInChildren<UILabel>().text = "升级";
                somaItem.transform.FindChild("UpgradeButton").GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
                somaItem.transform.FindChild("RideValue").GetComponent<UILabel>().text =
                   "[ff3232]"+ m_DataBase.soma[j].m_nEquitation;
            }
            //更新属性加成
            somaItem.transform.FindChild("propertyValue").GetComponent<UILabel>().text =
                m_DataBase.soma[j].m_nNature.ToString();
            //设置按钮段位
            somaItem.transform.FindChild("UpgradeButton").GetComponent<UIGameButtonMessage>().index = j;
            //设置骑术值
            m_Soma.transform.FindChild("value").GetComponent<UILabel>().text = equitationAllLevel + "级/" + maxProgress + "级";
            // The shared value label and somaCurrentLevel are rewritten on every row, so the last
            // enumerated row's maxProgress is what shows.
            somaCurrentLevel = maxProgress;
            int itemId = m_DataBase.soma[j].m_nItem;
            //设置物品消耗数量
            BagInfoNode bag = m_GameSocket.m_itemMessage.m_bagInfoNode;
            // The count shown is how many of the row's item id the bag holds, summed across stacks
            // by GetItemNumByTid.
            int needCount = bag.GetItemNumByTid(itemId);
            somaItem.transform.FindChild("Num").GetComponent<UILabel>().text = "[ffe600]" + needCount;
            i++;
        }
    }
    //相马升级
    private void UpgradeSoma_Event(int id)
    {
        Debug.Log("提升相马！ 段位为：  " + id);
        UpgradeSomaSend(id);
    }
    

    //领取奖励
    private void MountGetReward_Event()
    {
        Debug.Log("点击了领取奖励的按钮");
        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow.transform.FindChild("M_BottomRight/Operate1").gameObject.SetActive(false);
        MountGetRewardSend();
    }
    //提高相马返回
    private void UpgradeSomaResponse()
    {
        UnityEngine.Debug.Log("相马升级返回！");
        // The upgraded soma's level is written into the cached list, or the reply node is
        // appended, before the tab is redrawn.
        MountSomaNode upgradeNode = m_GameSocket.m_MountMessage.m_MountSomaNode;
        int nId = upgradeNode.nId;
        int level = upgradeNode.level;
        Debug.Log("id  : " + nId + "  level : " + level);
        GetSomaNode somaNode = m_GameSocket.m_MountMessage.m_GetSomaNode;
        bool hasSoma = false;
        for (int i = 0; i < somaNode.sLen; i++)
        {
            if (nId == somaNode.somaList[i].nId)
            {
                Debug.Log("相马已经存在");
                hasSoma = true;
                somaNode.somaList[i].level = (short)level;
            }
        }
        if (!hasSoma)
        {
            Debug.Log("相马不存在");
            // sLen is raised with the Add so that the loops bounded by sLen include the new soma.
            somaNode.sLen++;
            somaNode.somaList.Add(upgradeNode);
        }
        SetSomaData(somaNode);
    }
    //领取奖励
    private void MountRewardResponse()
    {
        MountGetRewardNode node = m_GameSocket.m_MountMessage.m_MountGetRewardNode;
        int bReward = node.bReward;
        Debug.Log("领取奖励返回  结果（0=没有,1=有）  ： " + bReward);
        // The cached reward flag is cleared whatever bReward the reply carries, so the button
        // greys out after any claim reply.
        m_GameSocket.m_MountMessage.m_GetSomaNode.bReward = 0;
        SetSomaData(m_GameSocket.m_MountMessage.m_GetSomaNode);
    }
    //设置界面和当前使用外观的模型
    private void SetHorseData(GetHorseNode horseNode)
    {
        // Every horse row is filled from the table. Owned entries get time text and are added to
        // the property summary. At the end the current horse is selected.
        GameObject horseList = m_Horse.transform.FindChild("HorseList").gameObject;
        int horseId = horseNode.currentHorse;
        m_Horse.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.horse[horseId].m_sName;
        m_Horse.transform.FindChild("Buff").GetComponent<UILabel>().text = "移动速度增加[ffe600]" + m_DataBase.horse[horseId].m_nSpeed + "%";

        int i = 0;
        string content = string.Empty;
        int j = 0;
        foreach (int key in m_DataBase.horse.Keys)
        {
            bool isHave = false;
            GameObject horseItem = horseList.transform.FindChild("HorseItem" + i).gameObject;
            horseItem.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.horse[key].m_sName;
            horseItem.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.horse[key].m_sIcon;
            // The attribute label is looked up in AttributeHash by the row's m_nNature, and the
            // row's m_nInt value is appended after it.
            string str = "[ffffff]" + AttributeHash[m_DataBase.horse[key].m_nNature] + " [ffe600]+" + m_DataBase.horse[key].m_nInt;
            horseItem.transform.FindChild("Des").GetComponent<UILabel>().text = str;

            if (horseNode.sLen > 0)
            {
                for (int k = 0; k < horseNode.sLen; k++)
                {
                    if (key == horseNode.horseList[k].nId)
                    {
                        isHave = true;
                        Debug.Log("id = " + key + "  horseNode.horseList[j].nId = " + horseNode.horseList[k].nId);
                        horseItem.transform.FindChild("TimeDes").GetComponent<UILabel>().text = "时效限制:";
                        int bTimeLimit = horseNode.horseList[k].bTimeLimit;
                        int nTimeLast = horseNode.horseList[k].nTimeLast;
                        Debug.Log("limit : " + bTimeLimit);
                        Debug.Log("lastTime : " + nTimeLast);
                        if (bTimeLimit == 0)
                        {
                            horseItem.transform.FindChild("TimeValue").GetComponent<UILabel>().text = "永久生效";
                        }
                        else if (bTimeLimit == 1)
                        {
                            // nTimeLast is read as seconds. The countdown component is added and
                            // started only if the row does not have one yet, so redraws do not
                            // stack timers.
                            TimeSpan ts = new TimeSpan(0, 0, nTimeLast);
                            if (horseItem.GetComponent<HorseTimeLast>() == null)
                            {
                                horseItem.AddComponent<HorseTimeLast>();
                                horseItem.GetComponent<HorseTimeLast>().ts = ts;
                                StartCoroutine(horseItem.GetComponent<HorseTimeLast>().SetHorseTimeLast());
                            }
                        }
                        //设置属性文字
                        if (j % 2 == 0)
                        {
                            // Owned horses are laid out two per line. An even count starts a new
                            // line and an odd count is appended after spaces. The label is
                            // rewritten after each one.
                            content = content + "\n" + str;
                        }
                        else
                        {
                            content = content + "     " + str;
                        }
                        m_Horse.transform.FindChild("Property/content").GetComponent<UILabel>().text =
                                content;
                        j++;
                    }
                }
            }
            if (!isHave)
            {
                horseItem.transform.FindChild("TimeDes").GetComponent<UILabel>().text = m_DataBase.horse[key].m_sText + "(未激活)";
                horseItem.transform.FindChild("TimeValue").GetComponent<UILabel>().text = string.Empty;
                //如果有倒计时组件，移除倒计时组件
                if (horseItem.GetComponent<HorseTimeLast>() != null)
                {
                    // A row that is no longer owned loses any countdown left from earlier, so an
                    // expired timer stops updating it.
                    Destroy(horseItem.GetComponent<HorseTimeLast>());
                }
            }
            horseItem.transform.FindChild("Checkbox").GetComponent<UIGameButtonMessage>().index = key;
            i++;
        }
        // The equipped horse is selected, which loads its model and sets the use button.
        ChooseHorse_Event(horseId);
    }

    //设置模型
    private void SetModel(int resource,int skin)
    {
        //删除前坐骑模型
        Debug.Log("先删除旧模型");
        // The old model is found by the fixed name "horseModel" and destroyed. The new one gets
        // the same name below, so only one model stays under m_Model.
        Transform horseTran = m_Model.transform.FindChild("horseModel");
        if (horseTran != null)
        {
            Destroy(horseTran.gameObject);
        }
        
        Debug.Log("设置坐骑模型");
        // The prefab path ends in the table's m_nResource number, and the skin texture path ends
        // in m_nSkin.
        string url = "Model/Horse/horse" + resource; 
        GameObject model = LoadResources.GetResourceObject(url, m_Model.transform, new Vector3(-270, -160, -50),
                         new Vector3(320f, 320f, 320f), new Vector3(0, 270, 0));
        model.name = "horseModel";
        model.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = Resources.Load("Model/Horse/HorseSkin/" + skin) as Texture;
        model.GetComponentInChildren<SkinnedMeshRenderer>().material.shader = Shader.Find("Custom/DoubleFaceHigh");
        // Only the direct children of the model get layer 8. Deeper descendants keep their own
        // layer.
        for (int i = 0; i < model.transform.childCount; i++)
        {
            model.transform.GetChild(i).gameObject.layer = 8; //人物层级
        }
        
    }

    //选择管理外观
    private void ChooseHorse_Event(int id)
    {
        Debug.Log("当前选择的坐骑外观id为 ：" + id);
        // This runs on a row click and on every redraw. It reloads the model, points the use
        // button at this id and checks the matching row.
        int resource = m_DataBase.horse[id].m_nResource;
        int skin = m_DataBase.horse[id].m_nSkin;
        Debug.Log("当前选择的坐骑resource为 ：" + resource + "  皮肤为 skin : " + skin);
        SetModel(resource,skin);
        m_Horse.transform.FindChild("UseHorseButton").GetComponent<UIGameButtonMessage>().index = id;
        // Rows are found from the id's last three digits. For example, id 1003 gives 3 - 1 = 2,
        // which selects HorseItem2.
        int choseId = (id % 1000) - 1;
        Transform chose = m_Horse.transform.FindChild("HorseList/HorseItem" + choseId);
        chose.FindChild("Checkbox").GetComponent<UICheckbox>().isChecked = true;
        m_Horse.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.horse[id].m_sName;
        m_Horse.transform.FindChild("Buff").GetComponent<UILabel>().text = "移动速度增加[ffe600]" + m_DataBase.horse[id].m_nSpeed + "%";
        bool isHave = false;
        GetHorseNode horseNode = m_GameSocket.m_MountMessage.m_GetHorseNode;
        for (int i = 0; i < horseNode.sLen; i++)
        {
            if (id == horseNode.horseList[i].nId)
            {
                isHave = true;
                break;
            }
        }
        //设置按钮状态
        Transform use = m_Horse.transform.FindChild("UseHorseButton");
        // "Use" is enabled only for an owned horse that is not already equipped. An unowned or
        // current horse gets a greyed, disabled button.
        if (isHave && id != horseNode.currentHorse)
        {
            use.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = true;
            use.GetComponentInChildren<UISprite>().spriteName = "btn_01";
            use.GetComponentInChildren<UILabel>().text = "[e0be61]使用外观";
        }
        else
        {
            use.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
            use.GetComponentInChildren<UISprite>().spriteName = "btn_02";
            use.GetComponentInChildren<UILabel>().text = "[969696]使用外观";
        }
    }

    //外观列表显示选择
    private void HorseRelativeMove(int id)
    {
        //初始化坐骑位置
        if (id >= 1001 && id <= 1004)
        {
            Debug.Log("不用滑动");
            return;
        }
      
        int vector = 0;
        // The list is reset to its start before moving, so the offset is measured from the top.
        // Ids 1005 to 1008 move 480 units and any id above 1008 moves 720.
        m_Horse.transform.FindChild("HorseList").GetComponent<UIDraggablePanel>().ResetPosition();
        if(id >= 1005 && id <= 1008)
        {
            Debug.Log("滑动一页");
            vector = 480;
        }
        else
        {
            Debug.Log("滑动半页");
            vector = 720;
        }
        m_Horse.transform.FindChild("HorseList").GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0,vector,0));
       
    }
    //使用外观
    private void UseHorse_Event(int id)
    {
        Debug.Log("点击使用外观按钮，外观的id为  ： " + id);
        // The button is disabled as soon as the request is sent, so repeated clicks cannot send it
        // again before the reply.
        UseHorseSend(id);
        Transform use = m_Horse.transform.FindChild("UseHorseButton");
        use.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
        use.GetComponentInChildren<UISprite>().spriteName = "btn_02";
        use.GetComponentInChildren<UILabel>().text = "[969696]使用外观";
    }

    //使用外观返回
    void UseHorseResponse()
    {
        // Both cached current-horse fields take the confirmed id, so the train tab model and the
        // appearance tab agree on the next redraw.
        UseHorseNode useNode = m_GameSocket.m_MountMessage.m_UseHorseNode;
        int nId = useNode.nId;
        Debug.Log("使用外观返回 当前使用的坐骑id为  : " + nId);
        m_GameSocket.m_MountMessage.m_GetHorseNode.currentHorse = nId;
        m_GameSocket.m_MountMessage.m_GetTrainNode.currentHorse = nId;
        m_Train.transform.FindChild("Name").GetComponent<UILabel>().text = m_DataBase.horse[nId].m_sName;
    }
    //到期返回
    void MountExpireResponse()
    {
        Debug.Log("坐骑外观到期");
        // The cache is patched and redrawn only while the window exists. When it is closed, the
        // next open fetches fresh lists.
        if (m_MountWindow != null)
        {
            Debug.Log("坐骑界面打开的时候");
            //UI刷新
            //1重新设置数据
            HorseExpireNode expireNode = m_GameSocket.m_MountMessage.m_HorseExpireNode;
            int horseId = expireNode.horseId;
            GetHorseNode horseNode = m_GameSocket.m_MountMessage.m_GetHorseNode;
            // The scan runs backward so that removing an entry does not shift an unvisited one
            // into the current index.
            for (int i = horseNode.sLen-1 ; i >=0; i--)
            {
                MountHorseNode horse = horseNode.horseList[i];
                if (horseId == horseNode.horseList[i].nId)
                {
                    horseNode.horseList.Remove(horse);
                }
            }
            horseNode.sLen--;
            // After expiry, both tabs fall back to horse id 1001.
            horseNode.currentHorse = 1001;
            m_GameSocket.m_MountMessage.m_GetTrainNode.currentHorse = 1001;
            //2重新设置UI
            SetHorseData(horseNode);
        }
        else
        {
            Debug.Log("坐骑界面没有打开");
        }
    }
    //显示属性加成
    private void ShowProperty()
    {
        if (m_MountWindow != null)
        {
            // The property panel is shown at x 0 and hidden at x 2000 by moving it, the same
            // approach the tab switching uses.
            m_Horse.transform.FindChild("Property").transform.localPosition = new Vector3(0f,0f,-150f);
        }
    }
    //隐藏属性加成
    private void HideProperty()
    {
        if (m_MountWindow != null)
        {
            m_Horse.transform.FindChild("Property").transform.localPosition = new Vector3(2000f,0f, -150f);
           
        }
    }
    //刷新道具数量
    private void SetSomaItem()
    {
        int num = GetSomaItem();
        m_Soma.transform.FindChild("SomaRes/Value").GetComponent<UILabel>().text = num.ToString();
    }
    /// <summary>
    /// This sums sNum over every bag slot whose template id is 70004, so several stacks of the same
    /// item are added together.
    /// </summary>
    private int GetSomaItem()
    {
        BagInfoNode _item = m_GameSocket.m_itemMessage.m_bagInfoNode;
        int num = 0;
        for (int i = 0; i < _item.sItemNum; i++)
        {
            if (_item.itemArr[i].nTemplateID == 70004)
            {
                num = num + _item.itemArr[i].sNum;
            }
        }
        return num;
    }
    //刷新道具数量
    private void SetTrainItem()
    {
        int num = GetTrainItem();
        m_Train.transform.FindChild("TrainRes/Value").GetComponent<UILabel>().text = num.ToString();
    }
    /// <summary>
    /// This uses the same summing as GetSomaItem but for template id 70003. Train_Event and
    /// BatchTrain_Event compare the result with 1 and 30.
    /// </summary>
    private int GetTrainItem()
    {
        BagInfoNode _item = m_GameSocket.m_itemMessage.m_bagInfoNode;
        int num = 0;
        for (int i = 0; i < _item.sItemNum; i++)
        {
            if (_item.itemArr[i].nTemplateID == 70003)
            {
                num = num + _item.itemArr[i].sNum;
            }
        }
        return num;
    }

    //刷新道具数量
    private void SetMountGold()
    {
        // This reads gold from the money map and writes it into the panel, so it must only run
        // while m_MountWindow exists.
        int num = m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
        m_MountWindow.transform.FindChild("BG/goldValue").GetComponent<UILabel>().text = num.ToString();
    }
    //从背包进入坐骑
    public IEnumerator BagIntoMount(int itemId)
    {
        // This polls every 0.2 seconds by starting a fresh copy of itself until all three lists
        // have arrived, then switches to the appearance tab.
        if (trainStatus && somaStatus && horseStatus)
        {
            MountCheckEvent(2);
            yield break;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(BagIntoMount(itemId));
    }

    //从背包进入坐骑菜单相马界面
    public IEnumerator BagIntoSoma()
    {
        if (trainStatus && somaStatus && horseStatus)
        {
            // Once the data is loaded, this opens the soma tab. Until then it keeps polling like
            // BagIntoMount.
            MountCheckEvent(1);
            yield break;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(BagIntoSoma());
    }

    //从背包进入坐骑菜单骑术界面
    public IEnumerator BagIntoTrain()
    {
        // This waits for the three replies in the same way. The training tab was already chosen
        // when the window opened, so it switches nothing.
        if (trainStatus && somaStatus && horseStatus)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(BagIntoTrain());
    }
}
