/*
 * Drives the new-player guide overlay. The component sits on the UI anchor, loads the guide panel,
 * finds a target widget by name, and frames it with a highlight rect, a tweening arrow and text.
 * When the step is pressed, it runs that step's method through SendMessageUpwards before moving
 * on. Steps come from two sources: the static table built by InitData and selected with
 * InitGuideNode, walked by UpdateGuide; or the database teach records, walked by ExcuteGuide and
 * UpdateGuideAnsyc. GuidePressHandler picks the path by whether m_NGuideNodes is set. CloseView
 * ends the guide by destroying the component, and OnDestroy then removes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One step of a static guide. UpdateGuide fills x and y with the target's position in anchor
/// space, and strCallFunction names the message sent when the step is pressed.
/// </summary>
public class NoviceGuideNode
{
    public int nStep;                      //步骤
    public int nType;                      //指引光圈类型
    public int nArg;                       //指引光圈参数

    public float x = 0.0f;                 //光圈坐标x
    public float y = 0.0f;                 //光圈坐标y

    public string strInfo = "点这里";      //指引文字
    public string componentName = string.Empty; //组件名字
    /// <summary>
    /// The default is this four-letter text, not an empty string, so GuidePressHandler sends a
    /// message under that name unless the field is set to string.Empty.
    /// </summary>
    public string strCallFunction = "null"; //指引结束调用的方法
};

public class UIGameNoviceGuide : MonoBehaviour
{
    /// <summary>
    /// Static so other code can ask whether a guide is running; UpdateGuideAnsyc sets it and
    /// CloseView clears it.
    /// </summary>
    public static bool isInNoviceGuide = false;
    private DataBase m_DataBase;
    private GameObject m_View;
    private GameObject m_objHelp; //指引箭头
    private UILabel m_labelInfo; //指引文字  

    public NoviceGuideNode[] m_NGuideNodes;
    public int nIndex = 0;

    /// <summary>
    /// Sets UITask.canXun to false for the guide's lifetime; CloseView and a guide press set it
    /// back to true.
    /// </summary>
    void Awake()
    {
        MainScript.GetAnchor.GetComponent<UITask>().canXun = false;
        InitView();
    }
	
	/// <summary>
	/// Loads the panel only once; placing it at y 2000 keeps it off screen until a step is ready to
	/// show.
	/// </summary>
	private void InitView()
    {
        if (m_View == null)
        {
            m_View = LoadResources.GetResourceObject("Windows/NoviceGuidePanel/NoviceGuidePanel", MainScript.GetAnchor.transform);
        }

        m_View.transform.localPosition = new Vector3(0, 2000, -20);

        m_DataBase = MainScript.GetDataBase;
    }

    /// <summary>
    /// Static step table shared by all instances and filled once by InitData; keys are guide ids,
    /// values are the ordered steps.
    /// </summary>
    public static Dictionary<int, NoviceGuideNode[]> m_DictionaryGuideNodes = null; //指引模版数据

    /// <summary>
    /// Id of the current database teach step; GuidePressHandler advances it by one per step.
    /// </summary>
    public int ansycId = 0;
    
    /// <summary>
    /// 动态执行引导。。。
    /// </summary>
    public void ExcuteGuide(int id)
    {
        // An unknown id only logs a warning: ansycId keeps its previous value, and the coroutine
        // still starts with it.
        if (!m_DataBase.teach.ContainsKey(id))
        {
            Debug.LogWarning("不存在该指引");
        }
        else
        {
            ansycId = id;
        }

        StartCoroutine(UpdateGuideAnsyc());
    }

    public IEnumerator UpdateGuideAnsyc()
    {
        // Polls every 0.2 seconds until the skill bar panel is closed, so the guide does not start
        // while it is open.
        while (NewSkillBarPanel.m_isOpen)
        {
            yield return new WaitForSeconds(0.2f);
        }


        Debug.LogWarning("动态引导");
        TaskManageNode mainTaskNode = MainScript.m_GameSocket.taskCon.taskList[0];
        int currentId = mainTaskNode.nid;//当前任务编号

        Debug.LogWarning("+++++++++当前的主线任务为 ： " + currentId);


        // Started by name so GuidePressHandler can stop it with StopCoroutine and the same string;
        // a coroutine started from an IEnumerator can't be stopped by name.
        StartCoroutine("DeleteNoviceGuide");

        isInNoviceGuide = true;
        OpenTaskPanel();
        yield return new WaitForSeconds(0.2f);
		MainScript.GetAnchor.GetComponent<UITask>().Npc_CloseBt_Event(0);

        Debug.LogWarning("开始指引！！！");
        //等待当前所有的窗口出现完毕
        if (MainScript.m_CurOpenUI != null)
        {
            // Waits frame by frame until the current window's x scale reaches 1.
            while (MainScript.m_CurOpenUI.transform.localScale.x < 1)
            {
                yield return null;
            }

        }

        // Read after the waits above, so any change to ansycId made during them is the id used.
        int id = ansycId;

        if (m_DataBase.teach.ContainsKey(id))
        {
            int type = m_DataBase.teach[id].m_nType;
            // The first step of a type 2 guide waits an extra 3 seconds before anything is shown.
            if (type == 2 && m_DataBase.teach[id].m_nStep == 1)
            {
                yield return new WaitForSeconds(3);
            }

            int isOpen = m_DataBase.teach[id].m_nOpen;
            // A nonzero m_nOpen plays the icon-opening sequence first and waits for it to finish.
            // Steps whose text is 点击装备 skip this, and the same text also skips the menu expansion
            // below.
            if (isOpen != 0 && m_DataBase.teach[id].m_sInfo != "点击装备")
            {
                Debug.LogWarning("有新功能开放   开放的功能为  ： " + isOpen );
                yield return StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().MoveOpenIcon(isOpen, m_DataBase.teach[id].m_btnType));
            }


            if (type == 1 && m_DataBase.teach[id].m_sInfo != "点击装备")
            {
                Debug.LogWarning("如果指引功能，切功能界面没有展开的时候  先展开界面");
                if (!MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_isShowMenu)
                {
                    MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().Main_PanelBt_Event();
                    yield return new WaitForSeconds(0.4f);  
                }
                
            }

            

            // m_nTime is stored as text and parsed as a float each time, so a value that isn't a
            // number throws here; during the wait the panel is moved off screen.
            if (float.Parse(m_DataBase.teach[id].m_nTime) != 0)
            {
                Debug.LogWarning("引导 id  ： " + id + "  等待时间：" + m_DataBase.teach[id].m_nTime);
                m_View.transform.localPosition = new Vector3(0, 2000, -20);
                yield return new WaitForSeconds(float.Parse(m_DataBase.teach[id].m_nTime));
            }

            Debug.LogWarning("组件名称为  ： " + m_DataBase.teach[id].m_sComponent);
            GameObject obj = GameObject.Find(m_DataBase.teach[id].m_sComponent); 
            // Polls every 0.2 seconds, with no limit, until a GameObject with that name exists.
            while(obj == null)
            {
                Debug.LogWarning("没有找到对应组件" + m_DataBase.teach[id].m_sComponent);                
                obj = GameObject.Find(m_DataBase.teach[id].m_sComponent);
			    yield return new WaitForSeconds(0.2f);
            }
            
            // Blocks until the target's local position lies inside the box checked by
            // CheckComponent.
            yield return StartCoroutine(CheckComponent(obj));

            // Hidden while the rect and arrow are rearranged; the SetActive(true) at the end shows
            // the finished layout.
            m_View.SetActive(false);
            m_View.transform.localPosition = new Vector3(0, 0, -80);

            // Converts the target's world position into the anchor's local space, which is the
            // space the rect is placed in.
            Vector3 vpos = MainScript.GetAnchor.transform.InverseTransformPoint(obj.transform.position);
            GameObject objRect = m_View.transform.FindChild("NoviceGuidePanel_rect").gameObject;
            objRect.transform.localPosition = new Vector3(vpos.x, vpos.y, -5);
            // Targets scaled above 1 pass their own scale to the rect; others get their scale plus
            // 5 on x and y, e.g. a (1, 1, 1) target yields a (6, 6, 1) rect.
            if (obj.transform.localScale.x > 1)
            {
                objRect.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, 0);
            }
            else
            {
                objRect.transform.localScale = obj.transform.localScale + new Vector3(5f, 5f, 0);
            }

            // The arrow and label are looked up once and cached across steps.
            if (null == m_objHelp)
            {
                m_objHelp = m_View.transform.FindChild("NoviceGuidePanel_arrow/NoviceGuidePanel_help").gameObject;                
            }

            if (null == m_labelInfo)
            {
                m_labelInfo = m_View.transform.FindChild("NoviceGuidePanel_arrow/NoviceGuidePanel_label").GetComponent<UILabel>();                
            }

            Debug.Log("按钮文字为 : " + m_DataBase.teach[id].m_sInfo);
            m_labelInfo.text = m_DataBase.teach[id].m_sInfo;

            // For arrow side 2, the arrow tweens from 125 units right of the rect's centre plus
            // half its width, out 30 more; with the rect at x 100 and scale x 6 it moves from 228
            // to 258. Side 1 mirrors this to the left with a 180-degree turn. Other values keep
            // the previous arrow layout.
            if (m_DataBase.teach[id].m_nArrd == 2)//箭头在右侧
            {
                m_labelInfo.transform.localPosition = new Vector3(15, 0, -10);
                m_objHelp.transform.localRotation = Quaternion.Euler(0, 0, 0);
                TweenPosition HelpPosition = m_objHelp.transform.parent.GetComponent<TweenPosition>();
                HelpPosition.from = new Vector3(objRect.transform.localPosition.x + 125 + objRect.transform.localScale.x / 2, objRect.transform.localPosition.y, 0);
                HelpPosition.to = new Vector3(objRect.transform.localPosition.x + 125 + objRect.transform.localScale.x / 2 + 30, objRect.transform.localPosition.y, 0);
            }
            else if (m_DataBase.teach[id].m_nArrd == 1)//箭头在左侧
            {
                m_labelInfo.transform.localPosition = new Vector3(-15, 0, -10);
                m_objHelp.transform.localRotation = Quaternion.Euler(0, 180f, 0);
                TweenPosition HelpPosition = m_objHelp.transform.parent.GetComponent<TweenPosition>();
                HelpPosition.from = new Vector3(objRect.transform.localPosition.x - 125 - objRect.transform.localScale.x / 2, objRect.transform.localPosition.y, 0);
                HelpPosition.to = new Vector3(objRect.transform.localPosition.x - 125 - objRect.transform.localScale.x / 2 - 30, objRect.transform.localPosition.y, 0);
                
            }
            m_View.SetActive(true);
        }
    }


    /// <summary>
    /// Recurses through nested coroutines every 0.2 seconds until the object's local position is
    /// within x ±480 and y ±320. This uses localPosition, so the box is relative to the object's
    /// parent.
    /// </summary>
    private IEnumerator CheckComponent(GameObject obj)
    {
        Vector3 pos = obj.transform.localPosition;
        if (pos.x < 480 && pos.x > -480 && pos.y > -320 && pos.y < 320)
        {
            yield break;
        }
        Debug.LogWarning("组件不在屏幕中！！！！");
        yield return new WaitForSeconds(0.2f);
        yield return StartCoroutine(CheckComponent(obj));
    }


    /// <summary>
    /// 展开任务面板
    /// </summary>
    public void OpenTaskPanel()
    {
        // Calls MainPanel_TaskHide only when bIsTask is false.
        if (!MainScript.GetAnchor.GetComponent<UITask>().bIsTask)
        {
		    MainScript.GetAnchor.GetComponent<UITask>().MainPanel_TaskHide();
        }
    }


    /// <summary>
    /// Static-table path: shows step m_NGuideNodes[nIndex] half a second after opening the task
    /// panel; if the named object is missing, the guide closes at once.
    /// </summary>
    public IEnumerator UpdateGuide()//更新面板
    {
        TaskManageNode mainTaskNode = MainScript.m_GameSocket.taskCon.taskList[0];
        int currentId = mainTaskNode.nid;//当前任务编号

        OpenTaskPanel();

        Debug.LogWarning("开始指引！！");
        Debug.LogWarning("显示  ：  " + m_NGuideNodes[nIndex].strInfo);
        yield return new WaitForSeconds(0.5f);
		NoviceGuideNode node = m_NGuideNodes[nIndex];

        if (node.componentName != null)
        {
            {
                GameObject obj = GameObject.Find(node.componentName);//要指引的目标组件

                Vector3 vpos;
                if (null != obj)
                {
                    vpos = MainScript.GetAnchor.transform.InverseTransformPoint(obj.transform.position);
                }
                else
                {
                    vpos = Vector3.zero;
                    Debug.LogWarning("没有找到对应组件");
                    CloseView();
                    yield break;
                }

                // Stored on the node so the arrow side below can be chosen from the sign of x.
                node.x = vpos.x;//将要指引的世界坐标转化为界面的锚点坐标
                node.y = vpos.y;
                m_View.transform.localPosition = new Vector3(0, 0, -80);
                GameObject objRect = m_View.transform.FindChild("NoviceGuidePanel_rect").gameObject;
                objRect.transform.localPosition = new Vector3(node.x, node.y, -5);

                // Targets scaled above 1 get a fixed 100 by 100 rect; others are framed by their
                // BoxCollider size, which that object must have.
                if (obj.transform.localScale.x > 1)
                {
                    objRect.transform.localScale = new Vector3(100, 100, 0);
                }
                else
                {
                    objRect.transform.localScale = new Vector3(obj.GetComponent<BoxCollider>().size.x, obj.GetComponent<BoxCollider>().size.y, 0);
                }

                if (null == m_objHelp)
                {
                    m_objHelp = m_View.transform.FindChild("NoviceGuidePanel_arrow/NoviceGuidePanel_help").gameObject;
                }

                if (null == m_labelInfo)
                {
                    m_labelInfo = m_View.transform.FindChild("NoviceGuidePanel_arrow/NoviceGuidePanel_label").GetComponent<UILabel>();
                }

                // A target in the left half (negative x) gets the arrow on its right, and the
                // reverse for the right half. For example, x -200 with a rect width of 80 tweens
                // the arrow from -35 to -5.
                if (node.x < 0)//箭头在右侧
                {
                    m_labelInfo.transform.localPosition = new Vector3(15, 0, -10);
                    m_objHelp.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    TweenPosition HelpPosition = m_objHelp.transform.parent.GetComponent<TweenPosition>();
                    HelpPosition.from = new Vector3(objRect.transform.localPosition.x + 125 + objRect.transform.localScale.x / 2, objRect.transform.localPosition.y, 0);
                    HelpPosition.to = new Vector3(objRect.transform.localPosition.x + 125 + objRect.transform.localScale.x / 2+30, objRect.transform.localPosition.y, 0);
                }

                else //箭头在左侧
                {
                    m_labelInfo.transform.localPosition = new Vector3(-15, 0, -10);
                    m_objHelp.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    TweenPosition HelpPosition = m_objHelp.transform.parent.GetComponent<TweenPosition>();
                    HelpPosition.from = new Vector3(objRect.transform.localPosition.x - 125 - objRect.transform.localScale.x / 2, objRect.transform.localPosition.y, 0);
                    HelpPosition.to = new Vector3(objRect.transform.localPosition.x - 125 - objRect.transform.localScale.x / 2-30, objRect.transform.localPosition.y, 0);
                }

                m_labelInfo.text = node.strInfo;
            }
        }
    }//更新面板信息

    /// <summary>
    /// Ends the current step: hides the panel, cancels the timeout, runs the step's method, then
    /// either advances or closes. Static steps use nIndex in m_NGuideNodes; otherwise the database
    /// step ansycId is used.
    /// </summary>
    private void GuidePressHandler()//点击指引按钮
    {
        m_isClickFlasePlace = false;
		MainScript.GetAnchor.GetComponent<UITask>().canXun = true;
        Debug.Log("点击了指引的按钮");
        m_View.transform.localPosition = new Vector3(0, 2000, -20);
        StopCoroutine("DeleteNoviceGuide");

        if (m_NGuideNodes != null)//静态数据指引组
        {
            NoviceGuideNode node = m_NGuideNodes[nIndex];
            if (node.strCallFunction != string.Empty)
            {
                // SendMessageUpwards calls the method on this GameObject and its ancestors with
                // nArg as the argument; for example, Click_Parnter_Event below receives it as
                // count.
                SendMessageUpwards(node.strCallFunction, node.nArg, SendMessageOptions.DontRequireReceiver);
                Debug.LogWarning("发送的方法名为  ： " + node.strCallFunction + "  参数为  ： " + node.nArg);
            }

            // Past the last static step the guide closes; otherwise UpdateGuide shows the next
            // one.
            ++nIndex;
            if (nIndex >= m_NGuideNodes.Length)
            {
                CloseView();
                return;
            }

            StartCoroutine(UpdateGuide());
        }

        else//动态指引步骤。
        {
            if (m_DataBase.teach.ContainsKey(ansycId))
            {
                // The text void marks a method with no argument; any other value is parsed as an
                // int and throws if it isn't one.
                if (m_DataBase.teach[ansycId].m_sParameter != "void")
                {
                    SendMessageUpwards(m_DataBase.teach[ansycId].m_sMethod, int.Parse(m_DataBase.teach[ansycId].m_sParameter), SendMessageOptions.DontRequireReceiver);
                    Debug.LogWarning("发送的方法名为  ： " + m_DataBase.teach[ansycId].m_sMethod + "  参数为  ： " + int.Parse(m_DataBase.teach[ansycId].m_sParameter));
                }
                else
                {
                    SendMessageUpwards(m_DataBase.teach[ansycId].m_sMethod, SendMessageOptions.DontRequireReceiver);
                    Debug.LogWarning("发送的方法名为  ： " + m_DataBase.teach[ansycId].m_sMethod + "  没有参数 ！");
                }




				Debug.LogWarning("发送的方法名为  ： " + m_DataBase.teach[ansycId].m_sMethod);
				// A database guide continues while record ansycId + 1 exists and isn't a step 1,
				// since step 1 begins another guide. For example, with ids 10 (step 1), 11 (step
				// 2) and 12 (step 1), pressing on 11 closes the guide.
				if (!m_DataBase.teach.ContainsKey(ansycId + 1) || m_DataBase.teach[ansycId + 1].m_nStep == 1)
                {
					Debug.LogWarning("指引结束");
                    CloseView();
                    
                }
                else
                {
                    ansycId += 1;
                    Debug.LogWarning("开始指引  当前步数为 : " + m_DataBase.teach[ansycId].m_nStep);
                    StartCoroutine(UpdateGuideAnsyc());
                }
            }
            else
            {
                Debug.LogWarning("新手指引id不正确  id为  ： " + ansycId);
                return;
            }
            
        }
        

    }//点击指引组件

    /// <summary>
    /// Receives the message sent by static step 3 and forwards the index to the battle panel's
    /// partner click; BattlePanel(Clone) must exist under the anchor.
    /// </summary>
    private void Click_Parnter_Event(int count)
    {
        MainScript.GetAnchor.transform.FindChild("BattlePanel(Clone)").GetComponent<UIBattleHandle>().Click_Parnter(count);
    }

    /// <summary>
    /// Set by UIGameNoviceGuideClickFlasePlace and reset by each guide press.
    /// </summary>
    public bool m_isClickFlasePlace = false;
    /// <summary>
    /// Timeout: once the flag is set, it waits 7 more seconds and closes the guide, unless a guide
    /// press stops this coroutine first.
    /// </summary>
    private IEnumerator DeleteNoviceGuide()
    {
        while (!m_isClickFlasePlace)
        {
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(7);
        CloseView();
    }


    /// <summary>
    /// 关闭
    /// </summary>
    public void CloseView()
    {
        isInNoviceGuide = false;
        MainScript.GetAnchor.GetComponent<UITask>().canXun = true;
        // Destroying the component triggers OnDestroy, which removes the panel object.
        Destroy(this);
    }

    void OnDestroy()
    {
        Debug.Log("OnDestroy 新手指引");
        if (null != m_View)
        {
            Destroy(m_View);
            m_View = null;
        }
    }

    /// <summary>
    /// Builds the static table only once, so calling it again is harmless; entries 0 to 3 each hold
    /// one step.
    /// </summary>
    public static void InitData()
    {
        if (m_DictionaryGuideNodes == null)
        {
            m_DictionaryGuideNodes = new Dictionary<int, NoviceGuideNode[]>();
            NoviceGuideNode[] allNode ;
            NoviceGuideNode node;
            allNode = new NoviceGuideNode[1];

            //寻找npc
            node = new NoviceGuideNode();
            node.nType = 0;
            node.strInfo = "点击自动寻路";
            node.componentName = "MainPanel_QuestShow";
            node.strCallFunction = "MainAutoBtn";
            node.nArg = 1;

            allNode[0] = node;

            m_DictionaryGuideNodes.Add(0, allNode);
            //提交任务面板

            allNode = new NoviceGuideNode[1];
            node = new NoviceGuideNode();
            node.nType = 0;
            node.strInfo = "点击完成";
            node.componentName = "NpcQuestTemplate/TaskBt";
            node.strCallFunction = "Npc_QuestBt_Event";
            node.nArg = 0;

            allNode[0] = node;
            m_DictionaryGuideNodes.Add(1, allNode);
            //接取任务面板

            allNode = new NoviceGuideNode[1];
            node = new NoviceGuideNode();
            node.nType = 0;
            node.strInfo = "点击接取";
            node.componentName = "NpcQuestTemplate/TaskBt";
            node.strCallFunction = "Npc_QuestBt_Event";
            node.nArg = 0;

            allNode[0] = node;
            m_DictionaryGuideNodes.Add(2, allNode);

            //伙伴选择
            allNode = new NoviceGuideNode[1];
            node = new NoviceGuideNode();
            node.nType = 0;
            node.strInfo = "点击伙伴";
            node.componentName = "BattlePanel(Clone)/B_MiddleRight/Parnter/PartnerItem0/PartnerPartner0";
            node.strCallFunction = "Click_Parnter_Event";
            node.nArg = 0;

            allNode[0] = node;
            m_DictionaryGuideNodes.Add(3, allNode);
        }
    }

    /// <summary>
    /// The parameter is the dictionary key and shadows the field nIndex, which stays the position
    /// within the selected array. An unknown key logs an error, and m_NGuideNodes keeps its
    /// previous value.
    /// </summary>
    public void InitGuideNode(int nIndex)
    {
        if (m_DictionaryGuideNodes.ContainsKey(nIndex))
        {
            m_NGuideNodes = m_DictionaryGuideNodes[nIndex];
        }
        else
        {
            Debug.LogError(" Error  QuestIndex" + nIndex);
        }
        StartCoroutine(UpdateGuide());
    }//初始化指引数据 id为引导id
}
