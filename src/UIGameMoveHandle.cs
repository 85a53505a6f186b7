/*
 * Drives the skill window: it asks the server for the skill list, builds up to five skill trees,
 * the skill bar and a right-hand detail panel from m_GameSocket.m_moveMessage, and sends learn,
 * equip, unequip, upgrade and drag requests. Server replies come in through ReceiveData, which
 * calls the matching response method; each success handler first edits the cached MoveListNode in
 * place and then redraws through SetCurrentTree, setSkillBar and SetRightPanel. The selection
 * lives in m_currentTreeIndex and m_currentMoveIndex, which Understand_Event, LearnEffect and
 * SetSelectPos read, so a tree and a move must be selected before those actions run. Many panels
 * are hidden by parking them at a local y of 2000 instead of deactivating them, and
 * SetAllButtonState locks input while learn and upgrade results are applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UIGameMoveHandle : MonoBehaviour
{   
	/// <summary>
	/// Multiplier applied to the local positions of tree slots when placing the Select ring and
	/// LearnTip, and to the local scale of each instantiated tree prefab, so markers line up with
	/// the scaled trees.
	/// </summary>
	private const float Scale = 0.8333333f;
	private GameSocket     m_GameSocket;
	private DataBase       m_DataBase;
	/// <summary>
	/// Profession code from the role info; every cover id in this class is built as
	/// roleProfession*100 + tree index.
	/// </summary>
	private int            roleProfession; //角色职业

	protected UIAtlas m_skillAtlas = null; //技能图标卡

	private GameObject Button;
	/// <summary>
	/// References to children of the window, filled by GetAllChild; they stay null until
	/// ReturnSkillWindow has run.
	/// </summary>
	private GameObject CoverSkill;
	private GameObject CurrentSkill;
	private GameObject Select;
	private GameObject SkillOrder;
	private GameObject Understand;
	private GameObject Upgrade;
    private GameObject LearnTip;
    public GameObject  newskill;

	/// <summary>
	/// Effect instances created on first use by LoadEffect and reused afterwards.
	/// </summary>
	private GameObject m_LearnEffect;
	private GameObject m_FinalEffect;
    private GameObject m_TipPanel;
    private GameObject m_NewSkillTipPanel;
	public  GameObject m_SkillPromptPanel;
	private GameObject m_NewSkillBarPanel;

	/// <summary>
	/// Holds the callback name passed to SkillPromtp_Event.
	/// </summary>
	private string m_callBackFunction;

	public GameObject  m_MoveWindow = null;         //招式面板
	/// <summary>
	/// Transform of the instantiated "SkillPanelNew(Clone)" under the anchor; GetGameObject looks
	/// it up again whenever it is null.
	/// </summary>
	private Transform  m_MyTransform;

    /// <summary>
    /// 1-based position of the selected move within the current tree (1 to 6 for trees 1–2, 1 to 10
    /// for the others).
    /// </summary>
    private int m_currentMoveIndex = 1; //当前技能的index
	/// <summary>
	/// 1-based index of the shown tree, from 1 to 5; trees above m_maxTreeLen are locked.
	/// </summary>
	private int m_currentTreeIndex = 1; //当前技能树的index
	
	/// <summary>
	/// Number of unlocked trees (coverLen at the last ReturnSkillWindow); Skill_Select_Event
	/// refuses indexes above it.
	/// </summary>
	private int m_maxTreeLen = 0; //套招最大index
	
	/// <summary>
	/// The currently shown tree, upgrade page and equip page; Skill_Select_Event parks the previous
	/// one at y 2000 before showing the new one.
	/// </summary>
	private GameObject m_currentTree;  //当前技能树
	private GameObject m_currentUp;    //当前升级界面
	private GameObject m_currentEquip; //当前装备界面

    /// <summary>
    /// Drag state: tag and object name of the collider where the press started and where it ended;
    /// tags used are "Skill" for tree slots, "Lock" for bar slots and "Panel" for the background.
    /// </summary>
    public string sSrcTag = string.Empty;
	public string sTargetTag = string.Empty;

	public string sSrcName = string.Empty;
	public string sTargetName = string.Empty;

    /// <summary>
    /// 拖动用来显示的贴图
    /// </summary>
	public int pressMoveId = -1;
	/// <summary>
	/// True between a press that starts a drag and its release; Update only moves dragSkillIcon
	/// while this is set.
	/// </summary>
	private bool mIsPress;
	public UISprite dragSkillIcon;
	/// <summary>
	/// Move id shown on the upgrade page, stored by SetRightPanel only when that move is below
	/// level 10; Upgrade_Event sends it.
	/// </summary>
	private int _upSkillId = 0;

	void Start () 
	{
		// Cached here because every other method reads the socket caches and database through
		// these fields.
		m_GameSocket   = MainScript.m_GameSocket;
		m_DataBase     = MainScript.GetDataBase;
		roleProfession = m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession;

		m_MyTransform = MainScript.GetAnchor.transform.FindChild("SkillPanelNew(Clone)");
	}
	void Update ()
	{
		// While the button is held during a drag, the icon follows the mouse, converted to world
		// space with the camera that renders this object's layer.
		if (Input.GetMouseButton(0) && mIsPress)//鼠标是否按下
		{
			if (dragSkillIcon != null)
			{
				Vector3 pos = Input.mousePosition;//获取鼠标位置
				pos = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(pos);//检测是否点中碰撞器
				dragSkillIcon.transform.position = pos;//点中的碰撞器位置相关内容设置为自己的位置
			}
		}

		// On the release frame, once SkillDrag_Event has cleared mIsPress, the floating icon is
		// destroyed and the reference cleared so the next press creates a fresh one.
		if(Input.GetMouseButtonUp(0) && !mIsPress)
		{
			if(dragSkillIcon != null)
			{
				Destroy(dragSkillIcon.gameObject);
				dragSkillIcon = null;
			}
		}
	}

	/// <summary>
	/// Resolves a path relative to the window root, re-finding the root if it was cleared; a path
	/// with "/" reaches nested children, e.g. "Arts_skill2(Clone)/Arts3".
	/// </summary>
	GameObject GetGameObject(string childName) //获取Clone下子物体
	{
		if (m_MyTransform == null) 
		{
			m_MyTransform = MainScript.GetAnchor.transform.FindChild("SkillPanelNew(Clone)");
		}
		return m_MyTransform.FindChild(childName).gameObject;
	}
	/// <summary>
	/// Loads the skill icon atlas prefab once and caches its UIAtlas for every later icon
	/// assignment.
	/// </summary>
	public UIAtlas GetSkillAtlas()
	{
		if (null == m_skillAtlas) 
		{
			GameObject _metalCard =  Resources.Load("UI/SkillIconUIAtlas/SkillIconUIAtlas",typeof(GameObject)) as GameObject;
			m_skillAtlas = _metalCard.GetComponent<UIAtlas>() ;
		}
		return m_skillAtlas;
	}
	/// <summary>
	/// Must run before any method that uses Button, CoverSkill, Understand, Upgrade and the rest;
	/// ReturnSkillWindow calls it each time the list arrives.
	/// </summary>
	void GetAllChild()
	{
		Button        = GetGameObject("Button");
		CoverSkill    = GetGameObject("CoverSkill");
		CurrentSkill  = GetGameObject("CurrentSkill");
		Select        = GetGameObject("Select");
		SkillOrder    = GetGameObject("SkillOrder");
		Understand    = GetGameObject("Understand");
		Upgrade       = GetGameObject("Upgrade");
		LearnTip      = GetGameObject("Understand/LearnTip");
	}
	/// <summary>
	/// Creates the window on first open, brings it to the origin, then sends C2S_GetSkillList with
	/// an empty body; the window is only filled when the MoveList reply reaches ReturnSkillWindow
	/// through ReceiveData.
	/// </summary>
	public void OpenSkillWindow(int index) //打开技能窗口
	{
		print ("点击了招式按钮");
        if (null == m_MoveWindow)
        {
			m_MoveWindow = LoadResources.GetResourceObject("Windows/SkillPanel/SkillPanelNew", MainScript.GetAnchor.transform);
        }
        m_MoveWindow.transform.localPosition = new Vector3(0, 0, 0);

        MainScript.SetCurOpenUI(m_MoveWindow);

		// The body length is GetByteLenght(0) because no fields follow the packet ids.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(0), (int)ClientToServerPacketID.C2S_Skill_Message, (int)ClientToServerSkillPacketID.C2S_GetSkillList);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		print("数据发送成功");
	}
	public void ReturnSkillWindow()
	{
		print ("开始绘制招式面板"); ///////////初始化出招表
		
		// Re-read here because the profession may not have been known when Start ran.
		roleProfession = m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession;
		print ("人物的职业为  ： " + roleProfession);
		
		GetAllChild();
		MoveListNode node = m_GameSocket.m_moveMessage.m_moveListNode;
		int coverLen = node.coverLen;

		print ("打开界面  共有套招数  ： " + coverLen);
		
		// The highest unlocked tree becomes the initial selection.
		m_currentTreeIndex = coverLen;
		m_maxTreeLen = coverLen;
		
		// Always walks all five tree tabs: unlocked ones get one color tag and have their tree
		// prefab created; locked ones get another tag, their checkbox disabled and a different
		// background.
		for (int i = 1; i <= 5; i++) //初始化套招列表ui
		{
			string lightUp = i <= coverLen ? "[e0be61]" : "[969696]"; 
			// The key is profession, "0", then the tab index, e.g. profession 3 and tab 2 give
			// 302, the same value as roleProfession*100 + i for tabs 1–5.
			CoverSkill.transform.FindChild("CoverSkill"+i.ToString()+"/name").GetComponent<UILabel>().text = lightUp+ m_DataBase.skillForms[int.Parse(roleProfession.ToString() + "0" + i.ToString())].m_strName;
			if (i <= coverLen) 
			{
				// Each unlocked tree prefab is instantiated under the window root and parked at y
				// 2000; Skill_Select_Event later brings the chosen one to the origin by its
				// "(Clone)" name.
				GameObject obj = LoadResources.GetResourceObject("Windows/SkillPanel/Arts_skill"+i.ToString(),m_MyTransform);
				obj.transform.localPosition = new Vector3(0f, 2000f, 0f);
				obj.transform.localScale = Vector3.one * Scale;
			}
			else
			{
				CoverSkill.transform.FindChild("CoverSkill"+i).GetComponent<UICheckbox>().enabled = false;
				CoverSkill.transform.FindChild("CoverSkill"+i+"/Background").GetComponent<UISprite>().spriteName = "btnl_03";
			}
		}
		print ("初始化套招列表成功");
		
		// Checks the tab of the highest unlocked tree, matching m_currentTreeIndex set above.
		CoverSkill.transform.FindChild("CoverSkill"+(coverLen).ToString()).GetComponent<UICheckbox>().isChecked = true; //默认出招表为是按钮
		//初始化当前技能树  
		Skill_Select_Event(m_currentTreeIndex);
		setSkillBar(); 
		
	}
	/// <summary>
	/// Stops coroutines first so learn effects or tip timers do not touch the window after it is
	/// destroyed; then frees unused assets and plays the close sound.
	/// </summary>
	public void Skill_Close_Event() //关闭界面，调到主界面
	{
        mIsPress = false;
		this.StopAllCoroutines();

		Destroy(m_MoveWindow);
		m_MoveWindow = null;
		Resources.UnloadUnusedAssets();
        System.GC.Collect();
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1.0f);
	}

    /// <summary>
    /// Same teardown without stopping coroutines and without the close sound.
    /// </summary>
    public void Skill_Close_Event2() //关闭界面，调到主界面
    {
        mIsPress = false;
        Destroy(m_MoveWindow);
        m_MoveWindow = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

	/// <summary>
	/// Switches the visible tree: a locked index only shows the unlock tip and leaves the selection
	/// unchanged.
	/// </summary>
	public void Skill_Select_Event(int index) //选择技能树
	{
		print("当前选择套招：   "+index+"!!!");

		if (index > m_maxTreeLen) //未开启
		{
			print("次套招还未开启");
			TheLockSkill(index);
			return;
		}
		m_currentTreeIndex = index;

		CoverSkill.transform.FindChild("CoverSkill"+index).GetComponent<UICheckbox>().isChecked = true;
		// The previous tree, upgrade page and equip page are parked at y 2000 before the new ones
		// are fetched; the equip page sits at z -10.
		if (m_currentTree != null) m_currentTree.transform.localPosition = new Vector3(0, 2000, 0);
		m_currentTree = GetGameObject("Arts_skill" + index.ToString() + "(Clone)");
		m_currentTree.transform.localPosition = new Vector3(0, 0f, 0f);

		if (m_currentUp != null) m_currentUp.transform.localPosition = new Vector3(0, 2000, 0);
		m_currentUp = Upgrade.transform.FindChild("cover"+index.ToString()).gameObject;
		m_currentUp.transform.localPosition = Vector3.zero;
		
		if (m_currentEquip != null) m_currentEquip.transform.localPosition = new Vector3(0, 2000, 0);
		m_currentEquip = Understand.transform.FindChild("equip" + index.ToString()).gameObject;
		m_currentEquip.transform.localPosition = new Vector3(0, 0, -10);
		
		// Fills the tree's slots, then selects move 1 so the right panel and Select ring match the
		// new tree.
		SetCurrentTree(index);
		SkillClick_Event(1); //点击第一个节点
		SetSelectPos(1);

	}
	/// <summary>
	/// Maps a locked tree index to the level shown in the floating tip: 2→20, 3→30, 4→46, 5→68; any
	/// other index shows 0.
	/// </summary>
	public void TheLockSkill(int index)
	{
		int level = 0;
		switch(index)
		{
			case 2: level = 20;break;
			case 3: level = 30;break;
			case 4: level = 46;break;
			case 5: level = 68;break;
		}
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow( level+"级主线任务开启",new Vector3(0,0,-1),Color.red);
	}

	/// <summary>
	/// Redraws one tree from the cached list: icons, lit connecting lines, level badges on the
	/// upgrade page and the equipped markers on the equip page, for the first sLen moves.
	/// </summary>
	public void SetCurrentTree(int index)//设置当前技能树的技能
	{
		print ("刷新技能树！");
		
		MoveListNode moveListNode = m_GameSocket.m_moveMessage.m_moveListNode;
		TreeListNode treeNode     = new TreeListNode();
		
		// E.g. profession 3 and tree 2 give cover id 302, which is matched against nCoverId in
		// treeList.
		int coverId = roleProfession*100 + index;
		
		print("选择技能树  "+index+"  时候的套招id为  ： "+ coverId+ "技能树的长度为  ： " +moveListNode.treeList.Count+ " node.coverLen  :   "+moveListNode.coverLen);
		
		// If no entry matches, treeNode stays the freshly created TreeListNode.
		for (int i = 0; i < moveListNode.coverLen; i++) 
		{
			print("套招id为  ： "+ moveListNode.treeList[i].nCoverId);
			if (moveListNode.treeList[i].nCoverId == coverId) 
			{
				treeNode = moveListNode.treeList[i];
				break;
			}
		}
		
		print("该套招已经领悟的技能个数为  ： " +treeNode.sLen);
		print("该套招的id为  ： " +treeNode.nCoverId );
		
		if (treeNode.sLen == 0)
		{
			print("该套招一个招式都未领悟");
		}
		
		//设置处理列表中的招式
		for (int i = 0; i < treeNode.sLen; i++) 
		{
			//设置招式技能图标
			GameObject icon = m_currentTree.transform.FindChild("Arts" + (i+1).ToString()).gameObject;
			// Moves are stored in learn order, so entry i belongs to slot "Arts" + (i+1).
			int skillId     = treeNode.moveMessageList[i].nId;
			
			print("第 "+(i+1)+"个招式的 id  ： "+ skillId);
			// Enabling the collider makes a learned slot clickable and draggable.
			icon.GetComponent<UISprite>().atlas = GetSkillAtlas();
			icon.GetComponent<UISprite>().spriteName = m_DataBase.skill[skillId].m_strIcon;
			
			icon.GetComponent<BoxCollider>().enabled = true;
			
			//设置连线
			if (i > 0) 
			{
				m_currentTree.transform.FindChild("Line" + i).GetComponent<UISprite>().spriteName = "line_yellow";
				if ((index <= 2 && i == 5) || (index > 2 && i == 9))
				{
					m_currentTree.transform.FindChild("Line" + (i+1).ToString()).GetComponent<UISprite>().spriteName = "line_yellow";
				}
			}
			//设置升级栏星级
			if (treeNode.moveMessageList[i].sLevel != 10)
			{
				GameObject upgr = Upgrade.transform.FindChild("cover"+index+"/upgrade" + i).gameObject;
				if (!upgr.activeSelf) upgr.SetActive(true);
				
				GameObject tip = Upgrade.transform.FindChild("cover"+index+"/tip" + i).gameObject;
				if (!tip.activeSelf) tip.SetActive(true);
				
				print("第 "+(i+1)+"个招式的 等级  ： "+ treeNode.moveMessageList[i].sLevel);
				tip.GetComponent<UISprite>().spriteName = "tip_gn_0" + treeNode.moveMessageList[i].sLevel.ToString();
			}
			else
			{
				GameObject tip = Upgrade.transform.FindChild("cover"+index+"/tip" + i).gameObject;
				if (!tip.activeSelf) tip.SetActive(true);
				tip.GetComponent<UISprite>().spriteName = "tip_gn_" + treeNode.moveMessageList[i].sLevel.ToString();
			}
			//设置出招栏选择圆
			Debug.LogWarning("第 "+(i+1)+"个招式的 位置在  ： "+ treeNode.moveMessageList[i].sPos);
			// sPos is the 1-based bar slot the move occupies, or 0 when it is not on the bar; the
			// marker is shown only for equipped moves.
			if (treeNode.moveMessageList[i].sPos != 0)
			{
				GameObject pos = Understand.transform.FindChild("equip"+index+"/label" + i).gameObject;
				if (!pos.activeSelf) pos.SetActive(true);
			}
			else
			{
				GameObject pos = Understand.transform.FindChild("equip"+index+"/label" + i).gameObject;
				if (pos.activeSelf) pos.SetActive(false);
			}		
		}
		//设置说明文字
		SetFinalText(treeNode,index);
		//设置领悟按钮提示是否消失
		setLearnTip(treeNode,index);
	}
	/// <summary>
	/// Switches the tree's Final sprite when the tree holds 6 or 10 learned moves, and always
	/// rewrites its description from forms[nCoverId].
	/// </summary>
	public void SetFinalText(TreeListNode treeNode,int index)
	{
		GameObject final   = GetGameObject("Arts_skill"+ index +"(Clone)/Final");

		if (treeNode.sLen == 6 || treeNode.sLen == 10)
		{
			final.GetComponent<UISprite>().spriteName = "finmove_01";
		}

		int coverId = treeNode.nCoverId;

		print ("设置套招说明   套招id为 ： " + coverId );

		string finalDesc = ConversionState.GetTextWithNewLine (m_DataBase.forms [coverId].m_nDesc.ToString ());
		GetGameObject ("Arts_skill" + index + "(Clone)/Label").GetComponentInChildren<UILabel>().text = finalDesc;
	}

	/// <summary>
	/// Hides the learn hint when the tree is full (6 moves for trees 1–2, 10 for any tree);
	/// otherwise places it on the next unlearned slot, e.g. sLen 2 puts it on Arts3, scaled by
	/// Scale.
	/// </summary>
	public void setLearnTip(TreeListNode treeNode,int index)
	{
		if((treeNode.sLen == 6 && index < 3) || treeNode.sLen == 10) //套招满了或者招式领悟满了
		{
			LearnTip.SetActive(false);
		}
		else 
		{
			LearnTip.transform.localPosition = GetGameObject("Arts_skill"+index+"(Clone)/Arts"+(treeNode.sLen+1).ToString()).transform.localPosition * Scale;
			LearnTip.SetActive(true);
		}
	}
	/// <summary>
	/// Rebuilds the bar from node.barList: icons, level badges, arrows between slots, level locks
	/// and the total mana cost against nMaxRates.
	/// </summary>
	public void setSkillBar()
	{
		print ("刷新出招栏"); 
		
		MoveListNode node = m_GameSocket.m_moveMessage.m_moveListNode;
		
		int cost = 0;
		int mp   = m_GameSocket.m_roleMessage.m_roleInfoNode.nMaxRates;
		
		int barLen = node.barLen;
		print ("出招表的长度为  ： "+ barLen);
		
		for (int i = 0; i < barLen; i++) 
		{
			int itemId = node.barList[i].nId;
			print("出招栏上   第  "+(i+1)+"  个技能的id为 ： "+itemId);
			// Sums m_nSkillem of every bar entry to build the cost label below.
			cost  +=  m_DataBase.skill[itemId].m_nSkillem;
			
			GameObject order = SkillOrder.transform.FindChild("order"+(i+1).ToString()).gameObject;
			order.GetComponent<UISprite>().atlas = GetSkillAtlas();
			order.GetComponent<UISprite>().spriteName = m_DataBase.skill[itemId].m_strIcon;
			
			GameObject tipObj = SkillOrder.transform.FindChild("tip" + (i+1).ToString()).gameObject; 
			// Ids 0 to 4 get no level badge; every other id shows its database level, padded as in
			// SetCurrentTree.
			if (itemId == 0 || itemId == 1 || itemId == 2 || itemId == 3 || itemId == 4) 
			{
				tipObj.SetActive(false);
			}
			else
			{
				tipObj.SetActive(true);
				int level = m_DataBase.skill[itemId].m_nLevel;
				if (level != 10)
				{
					tipObj.GetComponent<UISprite>().spriteName = "tip_gn_0" + level ;
				}
				else 
				{
					tipObj.GetComponent<UISprite>().spriteName = "tip_gn_" + level;
				}
				
			}
			
			// The arrow before slot i+1 uses "arr_01" when it and the previous slot share the same
			// m_nForms value and "arr_02" otherwise.
			if (i > 0) 
			{
				GameObject forward = SkillOrder.transform.FindChild("forward"+i.ToString()).gameObject;
				forward.SetActive(true);
				
				if (m_DataBase.skill[itemId].m_nForms == m_DataBase.skill[node.barList[i-1].nId].m_nForms) 
				{
					forward.GetComponent<UISprite>().spriteName = "arr_01";
				}
				else 
				{
					forward.GetComponent<UISprite>().spriteName = "arr_02";
				}
			}
			
			// Slots from the fourth on unlock by role level: slot i+1 needs level i*5, so slot 4
			// needs 15 and slot 5 needs 20. Only the collider is disabled when locked; the lock
			// sprite is hidden once unlocked.
			if (i >= 3)
			{
				int level = m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
				if (level >= i * 5)
				{
					SkillOrder.transform.FindChild("order"+(i+1).ToString()).GetComponent<BoxCollider>().enabled = true;
					SkillOrder.transform.FindChild("lock"+(i+1).ToString()).gameObject.SetActive(false);
				}
				else 
				{
					SkillOrder.transform.FindChild("order"+(i+1).ToString()).GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		
		// The cost uses the first color tag when the total exceeds nMaxRates and the second
		// otherwise, e.g. "12/10" with the first.
		string color = cost > mp ? "[ff0000]" : "[ffe600]";
		SkillOrder.transform.FindChild("cost").GetComponent<UILabel>().text = "魔法消耗 ：" + color + cost.ToString() + "/" + mp;
	}

	
	/// <summary>
	/// Handles a new-skill notice: puts a badge sprite near "MainPanel_btn_5" (offset +40, +50) or
	/// reactivates the existing one, shows the skill name in a tip panel for two seconds, then
	/// destroys the panel.
	/// </summary>
	public IEnumerator Skill_New_Event() //新技能
	{
		NewTreeNode node = m_GameSocket.m_moveMessage.m_newTreeNode;
		
		int id = node.nId;
		print ("解锁的套招的id   :  " + id );
		
		print ("处理新技能事件");
		// The badge is created only once and later just reactivated; if "MainPanel_btn_5" cannot
		// be found nothing is created.
		if(newskill == null)
		{
			GameObject btn5 = GameObject.Find("MainPanel_btn_5");
			if (btn5 != null)
			{
				GameObject panel =GameObject.Find("M_BottomRight");
				UISprite us = NGUITools.AddSprite(panel, (Resources.Load("UI/Main/MainAtlasNew", typeof(GameObject)) as GameObject).GetComponent<UIAtlas>(), "subs");
				us.MakePixelPerfect();
				us.transform.localPosition = new Vector3(btn5.transform.localPosition.x + 40, btn5.transform.localPosition.y + 50, 1f);
				us.transform.name = "newskill";
				newskill = us.transform.gameObject;
			}
		}
		else
		{
			newskill.SetActive(true);
		}
		
		if (null == m_NewSkillTipPanel)
		{
			m_NewSkillTipPanel = LoadResources.GetResourceObject("Windows/TipPanel/NewSkillTipPanel", MainScript.GetAnchor.transform);
		}
		m_NewSkillTipPanel.transform.localPosition = new Vector3(0, 0, -20);
		m_NewSkillTipPanel.transform.FindChild("name").GetComponent<UILabel>().text = m_DataBase.skill[id].m_strName;
		
		yield return new WaitForSeconds(2f);
		// Checked after the wait because the panel may have been destroyed elsewhere in the
		// meantime.
		if (m_NewSkillTipPanel != null)
		{
			m_NewSkillTipPanel.transform.localPosition = new Vector3(0f, 2000f, 0f);
			Destroy(m_NewSkillTipPanel);
			m_NewSkillTipPanel = null;
		}
	}
	/// <summary>
	/// Shows the bar-unlock panel for two seconds, but does nothing at all while
	/// BattleHandle.m_bBattleState is set.
	/// </summary>
	public IEnumerator New_Skill_Bar_Event() //解锁出招栏
	{
		if(BattleHandle.m_bBattleState)
			yield break;
		if (null == m_NewSkillBarPanel)
		{
			m_NewSkillBarPanel = LoadResources.GetResourceObject("Windows/TipPanel/NewSkillBarPanel", MainScript.GetAnchor.transform);
		}
		MainScript.SetCurOpenUI(m_NewSkillBarPanel);
		m_NewSkillBarPanel.transform.localPosition = new Vector3(0, -180f, -20);
		yield return new WaitForSeconds(2f);
		if (m_NewSkillBarPanel != null)
		{
			m_NewSkillBarPanel.transform.localPosition = new Vector3(0, 2000f, 0);
			Destroy(m_NewSkillBarPanel);
			m_NewSkillBarPanel = null;
		}
	}
	
	#region 提示套招面板

	/// <summary>
	/// Shows the tip panel for the current tree using the same profession-"0"-index key as
	/// ReturnSkillWindow; it does nothing when no tree is unlocked.
	/// </summary>
	public void Show_CurrentSkill()
	{
		print("欲练此功必先自宫");

        MoveListNode moveListNode = m_GameSocket.m_moveMessage.m_moveListNode;
		if(moveListNode.coverLen == 0)
        	return;  

		if (null == m_TipPanel)
		{
			m_TipPanel = LoadResources.GetResourceObject("Windows/TipPanel/SkillTipPanel", MainScript.GetAnchor.transform);
		}
		m_TipPanel.transform.localPosition = new Vector3(-90, 70, -10);

        //获取当前技能id
		int cId = int.Parse(m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession.ToString() + "0" + m_currentTreeIndex);

		m_TipPanel.transform.FindChild("TipPanel_name").GetComponent<UILabel>().text = m_DataBase.skillForms[cId].m_strName;
		m_TipPanel.transform.FindChild("TipPanel_Property").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(m_DataBase.forms[cId].m_nDesc);
	}

	/// <summary>
	/// The panel is moved far off-screen before Destroy, which takes effect at the end of the
	/// frame.
	/// </summary>
	public void CloseSkillTipWindows()
	{
		print("关闭技能提示窗口");
		if (null != m_TipPanel)
		{
			m_TipPanel.transform.localPosition = new Vector3(20000, 0f, 0f);
			Destroy(m_TipPanel);
			m_TipPanel = null;
		}
	}
	#endregion
	//设置黄色光圈位置
	public void SetSelectPos(int index)
	{
		GameObject icon  = GetGameObject("Arts_skill" + m_currentTreeIndex  + "(Clone)/Arts" + index );
		Select.transform.localPosition = new Vector3(icon.transform.localPosition.x,icon.transform.localPosition.y,0) * Scale;
	}
	

	/// <summary>
	/// Toggles between the learn/equip page and the upgrade page by parking the other one at y
	/// 2000.
	/// </summary>
	public void SkillPanel_Understand_Event() //领悟
	{
		print ("点击了领悟界面按钮，切换为领悟界面");
		
		Understand.transform.localPosition = new Vector3 (0f, 0f, 0f);
		Upgrade.transform.localPosition    = new Vector3 (0f, 2000, 0f);
	}
	public void SkillPanel_Upgrade_Event() //升级
	{
		print ("点击了升级界面按钮，切换为升级界面");
		Upgrade.transform.localPosition    = new Vector3 (0f, 0f, 0f);
		Understand.transform.localPosition = new Vector3 (0f, 2000, 0f);
	}
	/// <summary>
	/// Chooses the action for the selected move: a slot past the learned count sends a learn
	/// request, a learned move not on the bar sends equip, and a learned move on the bar sends
	/// unequip.
	/// </summary>
	public void Understand_Event()
	{
		print ("首先判断是领悟，还是装备，还是卸下");
		print ("当前点击的技能套招index为  ： " + m_currentTreeIndex);
		print ("当前点击的技能index为  ： " + m_currentMoveIndex);
		
		MoveListNode node = m_GameSocket.m_moveMessage.m_moveListNode;
		int coverId = roleProfession * 100 + m_currentTreeIndex;
		TreeListNode treeNode = new TreeListNode() ;
		
		// No break, so if several entries share the cover id the last one wins.
		for (int i = 0; i < node.coverLen; i++)
		{
			if (node.treeList[i].nCoverId == coverId) 
			{
				treeNode = node.treeList[i];
			}
		}
		
		if (m_currentMoveIndex > treeNode.sLen)
		{
			print ("领悟招式！！");
			// Builds the move id as cover id, a three-digit slot and "01": cover 302 slot 3 gives
			// 30200301, slot 10 gives 30201001.
			string param = m_currentMoveIndex == 10 ? "010" : "00"+m_currentMoveIndex.ToString();
			int moveId = int.Parse (coverId.ToString () + param + "01");
			print ("需要领悟招式的id为  ： " + moveId);
			MoveLearnSend(moveId);
		}
		else
		{
			for (int i = 0; i < treeNode.sLen; i++) 
			{
				if (i+1 == m_currentMoveIndex)
				{
					int pos = treeNode.moveMessageList[i].sPos; 
					print("当前技能的位置为： 是否在出招列表0 - 不是, 其他 - 是   "+pos);
					
					if (pos == 0)
					{
						print ("装备招式！！");
						int moveId = treeNode.moveMessageList[i].nId;
						print ("需要装备的招式id为  ： " + moveId);
						EquipMoveSend(moveId);
					}
					else
					{
						print ("卸下招式！！");
						int moveId = treeNode.moveMessageList[i].nId;
						print ("需要卸下的招式id为  ： " + moveId);
						DischargeMoveSend(moveId);
					}
				}
			}
		}
	}
	//领悟发送
	public void MoveLearnSend(int id)
	{
        if (m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_EXPERIENCE] < m_DataBase.skill[id].m_needExperience)
        {
            Debug.LogWarning(m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_EXPERIENCE] + "@@@@" + m_DataBase.skill[id].m_needExperience);
            print("人物等级不足，古洞还未开启！");
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("荣誉不足，无法学习技能！", null, null);
            return;
        }
		
		// The id is written between BeginWrite and EndWrite, and Send follows EndWrite, as in
		// every send method here.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)ClientToServerPacketID.C2S_Skill_Message, (int)ClientToServerSkillPacketID.C2S_LearnSkill);
		m_GameSocket.m_SendCache.WriteInt(id);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		print("数据发送成功");
	}
	//领悟返回
	public void MoveLearnResponse()
	{
		MoveLearnNode node = m_GameSocket.m_moveMessage.m_moveLearnNode;
		int state = node.sState;
		print ("招式领悟的返回状态(0失败1成功2阅历不足)  ： " + state);
		switch (state) 
		{
		case 0:
			print ("领悟失败");
			break;
		case 1:
			print ("领悟成功");
			SetAllButtonState(false);
			StartCoroutine(MoveLearnSucess(node));
			break;
		case 2:
			print ("阅历不足");
			break;
		case 3:
			print ("概率领悟失败");
			StartCoroutine(LearnFailed(node));
			break;
		}
	}
	
	/// <summary>
	/// Applies a learned move to the cache and the UI: increments sLen of its tree and appends the
	/// move at level 1 with sPos 0, plays the effect, adds the final effect when the tree's last
	/// slot was learned, then unlocks input and redraws.
	/// </summary>
	public IEnumerator MoveLearnSucess(MoveLearnNode node)
	{
		int id = node.nId;
		print ("领悟成功   招式的id为  : " + id);
		
		MoveListNode moveListNode = m_GameSocket.m_moveMessage.m_moveListNode;
		
		// The learn button stays disabled until the effects have finished, so the same move cannot
		// be requested twice mid-animation.
		Understand.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = false;
		
		// The tree is found from the learned move's m_nForms, not from the current selection.
		int coverId = m_DataBase.skill[id].m_nForms;
		print ("套招id为 ： " + coverId);
		for (int i = 0; i < moveListNode.coverLen; i++)
		{
			if (moveListNode.treeList[i].nCoverId == coverId)
			{
				moveListNode.treeList[i].sLen += 1;
				
				MoveMessageNode moveNode = new MoveMessageNode();
				moveNode.nId = id;
				moveNode.sLevel = 1;
				moveNode.sPos = 0;
				moveListNode.treeList[i].moveMessageList.Add(moveNode );
			}
		}
		
		// Waits for the whole learn effect before continuing, so the icon swap happens before the
		// redraw.
		yield return StartCoroutine(LearnEffect(node,1));
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_500112", false, 1f);
		// Last slot means move 6 in trees 1–2 or move 10 in the others, matching the tree lengths
		// used in setLearnTip.
		if ((m_currentTreeIndex <= 2 && m_currentMoveIndex == 6) || (m_currentTreeIndex > 2 && m_currentMoveIndex == 10)) 
		{
			if (m_FinalEffect == null)
			{
				m_FinalEffect = LoadEffect("effect_40072","FinalEffect");
			}
			PlayEffect(m_FinalEffect);
			yield return new WaitForSeconds(1f);
		}
		
		SetAllButtonState(true);
		Understand.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = true;

		SetCurrentTree(m_currentTreeIndex);
		// Type 2 opens the right panel in its equip state, since a new move has sPos 0.
		SetRightPanel(id, 2); //修改右面板
	}
	/// <summary>
	/// Plays the learn effect without swapping the icon, shows a failure tip, refreshes the balance
	/// label and plays the failure sound.
	/// </summary>
	public IEnumerator LearnFailed(MoveLearnNode node)
	{
		yield return StartCoroutine(LearnEffect(node,0));
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("学习技能失败！",new Vector3(0f, 0f, -1f));
		SetMoney();
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50010", false, 1f);
	}
	/// <summary>
	/// Moves the shared "LearnEffect" holder onto the current slot and plays the effect; after 1.2
	/// seconds, when type is 1, shows the learned icon and lights the line that joins it to the
	/// previous slot.
	/// </summary>
	public IEnumerator LearnEffect(MoveLearnNode node,int type)
	{
		if (m_LearnEffect == null)
		{
			m_LearnEffect = LoadEffect("effect_40020","LearnEffect");
		}
		
		GameObject currentObj = GetGameObject("Arts_skill" + m_currentTreeIndex  + "(Clone)/Arts" + m_currentMoveIndex);
		GetGameObject("LearnEffect").transform.localPosition = currentObj.transform.localPosition;
		PlayEffect(m_LearnEffect);
		yield return new WaitForSeconds(1.2f);
		
		//设置技能树图标
		if (type == 1)
		{
			if (currentObj != null)
			{
				currentObj.GetComponent<UISprite>().atlas = GetSkillAtlas();
				currentObj.GetComponent<UISprite>().spriteName = m_DataBase.skill[node.nId].m_strIcon;
			}
			//设置连线
			if (m_currentMoveIndex > 1)
			{
				// Line n joins slot n to slot n+1, so learning slot 4 lights Line3.
				GetGameObject("Arts_skill" + m_currentTreeIndex  + "(Clone)/Line" + (m_currentMoveIndex-1)).GetComponent<UISprite>().spriteName = "line_yellow"; 
			}
		}
	}
	//绘制技能解锁窗口
	public void SkillPromtp_Event(string msg,string strCallBackFunction)
	{
		if (null == m_SkillPromptPanel)
		{
			m_SkillPromptPanel = LoadResources.GetResourceObject("Windows/TipPanel/SkillPromptPanel", MainScript.GetAnchor.transform);
		}
		m_SkillPromptPanel.transform.localPosition = new Vector3(0, 0, -10);
		m_SkillPromptPanel.transform.FindChild("Label").GetComponent<UILabel>().text = msg;

		m_callBackFunction = strCallBackFunction;			

	}

	/// <summary>
	/// Closes the prompt and then calls Day_EnterBt_Event(10) on the UIGameDailyHandle of the
	/// anchor.
	/// </summary>
	public void SkillPrompt_Ok()
	{
		if (m_SkillPromptPanel != null)
		{
			m_SkillPromptPanel.transform.localPosition = new Vector3(20000f, 0f, 0f);
			Destroy(m_SkillPromptPanel);
			m_SkillPromptPanel = null;
		}


		MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().Day_EnterBt_Event(10);

	}
	public void SkillPrompt_Close()
	{

		if (m_SkillPromptPanel != null)
		{
			m_SkillPromptPanel.transform.localPosition = new Vector3(20000f, 0f, 0f);
			Destroy(m_SkillPromptPanel);
			m_SkillPromptPanel = null;
		}
	}
	
	#region 	EquipMove
	/// <summary>
	/// Sends C2S_HoldSkill with the move id; the cache is only changed when the reply arrives.
	/// </summary>
	public void EquipMoveSend(int id)//装备发送
	{
		print ("点击了装备按钮");

		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)ClientToServerPacketID.C2S_Skill_Message, (int)ClientToServerSkillPacketID.C2S_HoldSkill);
		m_GameSocket.m_SendCache.WriteInt(id);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		print("数据发送成功");
	}
	/// <summary>
	/// Only state 1 changes anything; other states just log.
	/// </summary>
	public void EquipMoveResponse()//装备返回
	{
		print ("招式装备返回");
		EquipMoveNode node = m_GameSocket.m_moveMessage.m_equipMoveNode;

		int state = node.sState;
		print("招式装备状态  ： " + state);

		if (state == 1)
		{
			EquipMoveSucess(node);
		}
		else
		{
			print("装备失败");
		}
	}
	/// <summary>
	/// Updates the cache for an equip: the equipped move gets sPos = sBarIndex, a move pushed off
	/// the bar gets sPos 0, and barList slot sBarIndex-1 takes the new id; then redraws.
	/// </summary>
	public void EquipMoveSucess(EquipMoveNode equipNode)//装备成功
	{
		int moveId  = equipNode.nMoveId; //装备的招式id
		int index   = equipNode.sBarIndex;//装备的位置
		int disLen  = equipNode.sDisLen;  //装备的同时需要卸下的招式
		
		print ("装备成功,装备技能的id 为  ： " + moveId);	
		print ("装备技能在" + index);
		print ("装备的同时需要卸下招式的个数" + disLen);
		
		MoveListNode moveListNode = m_GameSocket.m_moveMessage.m_moveListNode;
		
		int coverId = m_DataBase.skill[moveId].m_nForms;
		print("升级技能的套招id为  ： "+ coverId);
		
		for (int i = 0; i < moveListNode.coverLen; i++) 
		{
			if (moveListNode.treeList[i].nCoverId == coverId)
			{
				for (int j = 0; j < moveListNode.treeList[i].sLen; j++) 
				{
					if (moveId== moveListNode.treeList[i].moveMessageList[j].nId)
					{
						moveListNode.treeList[i].moveMessageList[j].sPos = (short)index;
					}
				}
			}
		}
		// Only the first entry of disList is read.
		if (disLen !=0)//修改要卸下技能状态
		{
			int disId = equipNode.disList[0].nDisId;
			print ("装备的同时   需要卸下的招式id为 ： " + disId);
			int formId = m_DataBase.skill[disId].m_nForms;
			for (int i = 0; i < moveListNode.coverLen; i++) 
			{
				if (moveListNode.treeList[i].nCoverId == formId)
				{
					for (int j = 0; j < moveListNode.treeList[i].sLen; j++) 
					{
						if (disId == moveListNode.treeList[i].moveMessageList[j].nId)
						{
							moveListNode.treeList[i].moveMessageList[j].sPos = 0;
						}
					}
				}
			}
		}
		
		// sBarIndex is 1-based, so slot 1 is barList[0].
		moveListNode.barList[index-1].nId = moveId;
		//更新界面
		SetCurrentTree(m_currentTreeIndex);
		SetRightPanel(moveId,1); //修改右面板
		setSkillBar(); //刷新出招栏
	}
	#endregion
	
	#region 	DischareMove
	
	/// <summary>
	/// Sends C2S_UndoSkill with the move id; used by the unequip button and by dragging a bar icon
	/// away.
	/// </summary>
	public void DischargeMoveSend(int id)//卸下发送
	{
		print ("点击了卸下按钮");
		
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)ClientToServerPacketID.C2S_Skill_Message, (int)ClientToServerSkillPacketID.C2S_UndoSkill);
		m_GameSocket.m_SendCache.WriteInt(id);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		print("数据发送成功");
	}
	public void DischargeMoveResponse()//卸下返回
	{
		print("卸下招式返回！");

		DischargeMoveNode node = m_GameSocket.m_moveMessage.m_dischargeMoveNode;
		int state = node.sState;
		print ("卸下招式状态  ： " + state);

		if (state == 1)
		{
			DischargeMoveSucess(node);
		}
		else
		{
			print ("卸下失败");
		}
	}

	/// <summary>
	/// Clears the move's sPos, puts roleProfession into its bar slot, switches to the move's tree
	/// and reselects it so the panel shows it as unequipped.
	/// </summary>
	public void DischargeMoveSucess(DischargeMoveNode disNode)//招式卸下返回
	{
		int moveId = disNode.nMoveId; //卸下的招式id
		int index  = disNode.sBarIndex;//卸下前的位置
		
		print ("卸下技能的id为 ： " + moveId);
		print ("卸下技能在出招栏的位置" + index);
		
		MoveListNode moveListNode = m_GameSocket.m_moveMessage.m_moveListNode;
		
		int coverId = m_DataBase.skill[moveId].m_nForms;
		for (int i = 0; i < moveListNode.coverLen; i++) 
		{
			if (moveListNode.treeList[i].nCoverId == coverId)
			{
				for (int j = 0; j < moveListNode.treeList[i].sLen; j++) 
				{
					if (moveId== moveListNode.treeList[i].moveMessageList[j].nId)
					{
						moveListNode.treeList[i].moveMessageList[j].sPos = 0;
					}
				}
			}
		}
		
		moveListNode.barList[index-1].nId = this.roleProfession ;
		
		// The tree index is recovered from the cover id, e.g. 302 - 300 = 2 for profession 3.
		m_currentTreeIndex = coverId - 100*roleProfession;
		// Skill_Select_Event selects move 1, so the loop below finds the move's real slot and
		// SkillClick_Event reselects it.
		Skill_Select_Event(m_currentTreeIndex );
		SetRightPanel(moveId,2); //修改右面板
		for (int i = 0; i < moveListNode.coverLen; i++) 
		{
			if (coverId == moveListNode.treeList[i].nCoverId)
			{
				for (int j = 0; j < moveListNode.treeList[i].sLen; j++) 
				{
					if (moveListNode.treeList[i].moveMessageList[j].nId == moveId)
					{
						m_currentMoveIndex = j+1;
					}
				}
			}
		}
		SkillClick_Event(m_currentMoveIndex);
		setSkillBar(); //刷新出招栏
	}
	#endregion
	
	#region 	SkillUpgrade 
	/// <summary>
	/// Requests an upgrade of the move last shown by SetRightPanel; moves at level 10 or above are
	/// not sent.
	/// </summary>
	public void Upgrade_Event() //升级
	{
		print ("当前点击的技能套招index为  ： " + m_currentTreeIndex);
		print ("当前点击的技能index为  ： " + m_currentMoveIndex);
		print ("当前升级的技能id  为 ： " + _upSkillId);
		
		int skillLevel = m_DataBase.skill[_upSkillId].m_nLevel;
		if (skillLevel >= 10) //如果满级的话，升级无效
		{
			print ("技能已经满级，无法继续升级！");
			return;
		}
	
		MoveUpgradeSend(_upSkillId);
	}
	/// <summary>
	/// Sends C2S_UpSkill with the move id.
	/// </summary>
	public void MoveUpgradeSend(int id) //升级发送
	{
		print ("点击了升级按钮");
		
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1), (int)ClientToServerPacketID.C2S_Skill_Message, (int)ClientToServerSkillPacketID.C2S_UpSkill);
		m_GameSocket.m_SendCache.WriteInt(id);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		print("数据发送成功");
	}

	/// <summary>
	/// States: 1 applies the upgrade; 0, 2, 3 and others only log.
	/// </summary>
	public void MoveUpgradeResponse() //升级返回
	{
		MoveUpgradeNode node = m_GameSocket.m_moveMessage.m_moveUpgradeNode;
		int state = node.sState;

		print("招式升级状态0--失败  1--成功  2--达到顶级  3--荣誉不足 ： " + state);

		switch(state)
		{
		case 0:
			print ("升级失败");
			break;
		case 1:
			print ("升级成功");
			SetAllButtonState(false);
			MoveUpgradeSucess(node);
			break;
		case 2:
			print ("达到顶级");
			break;
		case 3:
			print ("荣誉不足");
			break;
		}
	}	
	//升级成功流程
	public void MoveUpgradeSucess(MoveUpgradeNode upNode)
	{
		int id = upNode.nId;
		print ("需要升级的技能的id为  ： " + id);
		
		int changeId = m_DataBase.skill[id].m_nChangeID;
		print ("升级之后的招式id为  ： " + changeId);
		
		int pos = upNode.sPos;
		print ("升级技能在出招栏的位置" + pos);
		
		// upType becomes 1 when the move is on the bar and 2 otherwise, so the right panel offers
		// unequip or equip.
		int upType = -1; //1 -- 套招栏     2 -- 技能树
		
		MoveListNode moveListNode = m_GameSocket.m_moveMessage.m_moveListNode;
		int coverId = m_DataBase.skill[id].m_nForms;
		for (int i = 0; i < moveListNode.coverLen; i++) 
		{
			if (moveListNode.treeList[i].nCoverId == coverId)
			{
				for (int j = 0; j < moveListNode.treeList[i].sLen; j++) 
				{
					if (id== moveListNode.treeList[i].moveMessageList[j].nId)
					{
						moveListNode.treeList[i].moveMessageList[j].nId = changeId;
						moveListNode.treeList[i].moveMessageList[j].sLevel = (short)m_DataBase.skill[changeId].m_nLevel;
					}
				}
			}
		}
		if (pos != 0)//修改出招表状态
		{
			moveListNode.barList[pos-1].nId = changeId;
			upType = 1;
		}
		else
		{
			upType = 2;
		}
		// Input is unlocked straight away, as nothing here waits on an effect.
		SetAllButtonState(true);
		SetCurrentTree(m_currentTreeIndex);
		setSkillBar(); //刷新出招栏
		SetRightPanel(changeId, upType); //修改右面板
		//播放音效
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_500112", false, 1.0f);
	}
	#endregion
	
	#region 	点击事件
	/// <summary>
	/// Selects slot index of the current tree. With three learned moves, slots 1–3 show the learned
	/// move (type 1 if on the bar, 2 if not), slot 4 shows the next learnable move (type 3), and
	/// slots 5 and up only show a tip.
	/// </summary>
	public void SkillClick_Event(int index)//技能点击事件
	{
		MoveListNode  moveNode = m_GameSocket.m_moveMessage.m_moveListNode;
		TreeListNode  treeNode = new TreeListNode();
		
		print ("当前点击的技能index为  ：  "  + index);
		print ("当前套招的index为  ： "  + m_currentTreeIndex);
		print ("当前职业编号为  ： "  +  roleProfession);
		
		int currentType  = 0;
		int coverId = roleProfession * 100 + m_currentTreeIndex;
		print("当前套招的id为  ： "+coverId);
		int treelen = 0;
		
		//获取套招长度
		for (int i = 0; i < moveNode.coverLen; i++) 
		{
			if (moveNode.treeList[i].nCoverId == coverId) 
			{
				treelen = moveNode.treeList[i].sLen;
				treeNode = moveNode.treeList[i];
			}
		}
		//判断选中哪一个技能
		if (index < (treelen + 1)) 
		{
			print ("点击了已经领悟的技能");
			
			m_currentMoveIndex = index;
			// index is 1-based, so the stored move is at index-1.
			int id = treeNode.moveMessageList[index-1].nId;
			if (treeNode.moveMessageList[index-1].sPos == 0)
			{
				currentType = 2;
			}
			else 
			{
				currentType = 1;
			}
			
			SetRightPanel(id,currentType);
			SetSelectPos(index);
		}
		else if (index == (treelen + 1))
		{
			print("点击了还未领悟的技能");
			m_currentMoveIndex = index;
			// Same id scheme as Understand_Event: cover id, three-digit slot, "01".
			string param = m_currentMoveIndex == 10 ? "010" : "00"+m_currentMoveIndex.ToString();
			int moveId =int.Parse(coverId.ToString()+param+ "01");
			currentType = 3;
			SetRightPanel(moveId,currentType);
			SetSelectPos(index);
		}
		else
		{
			print("点击了无法查看的技能");
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("前置技能没有学习，不能查看",new Vector3(0f,0f,-1f));
		}
		
	}
	/// <summary>
	/// Here index is 0-based into barList, unlike sBarIndex in the server replies. Shows the slot's
	/// move and, for ids other than 0–4, switches to its tree and selects its slot.
	/// </summary>
	public void SkillBarClick_Event(int index)//出招表点击
	{
		print ("当前点击的出招表index为   ：   " + index);
		
		MoveListNode moveNode = m_GameSocket.m_moveMessage.m_moveListNode;
		int id = moveNode.barList[index].nId;
		print ("当前点击的招式id为  ： " + id);
		SetRightPanel(id,1);
		
		// Stays 0 when the move is not found in any tree.
		int moveIndex = 0;
		int coverId   = m_DataBase.skill[id].m_nForms;
		print("点击出招表   点击招式的套招id为  ： "+ coverId);
		for (int i = 0; i < moveNode.coverLen; i++) 
		{
			if (coverId == moveNode.treeList[i].nCoverId) 
			{
				for (int j = 0; j < moveNode.treeList[i].sLen ; j++) 
				{
					if (moveNode.treeList[i].moveMessageList[j].nId == id)
					{
						moveIndex = j + 1;
						Debug.LogWarning("moveIndex  " + moveIndex);
					}
				}
			}
		}
		if (id != 0 && id != 1 && id != 2 && id != 3 && id!= 4) 
		{
			m_currentTreeIndex = coverId - roleProfession*100;
			Skill_Select_Event(m_currentTreeIndex);
			Debug.LogWarning("点击出招栏的时候切换到对应技能树的对应技能上！");
			Debug.LogWarning("对应技能的index为  ： " + moveIndex);
			SkillClick_Event(moveIndex);
			m_currentMoveIndex = moveIndex;
		}
	}
	
	/// <summary>
	/// Handles press and release for dragging: a press on a tree slot ("Skill") or bar slot
	/// ("Lock") creates a floating icon; the release decides between a move to the bar, a reorder
	/// within the bar, or an unequip.
	/// </summary>
	private void SkillDrag_Event (bool isPress)
	{
		MoveListNode node = m_GameSocket.m_moveMessage.m_moveListNode;
		if (isPress) //按下
		{
			// Set before the sprite checks, so a press on an excluded sprite still lets the
			// following release run.
			mIsPress = true;
			UISprite sprite = UICamera.lastHit.collider.gameObject.GetComponent<UISprite>();
			if (sprite == null) return;

			print (sprite.spriteName);

			// Presses on these sprite names start no drag.
			if (sprite.spriteName == "icon_catt" || sprite.spriteName == "icon_skg" || sprite.spriteName == "icon_blank" || sprite.spriteName == "icon_unknow") return;

			sSrcTag = UICamera.lastHit.collider.gameObject.tag; //初始坐标
			print("sSrcTag   :  " + sSrcTag);
			
			if (sSrcTag == "Skill" || sSrcTag == "Lock")
			{
				sSrcName =  UICamera.lastHit.collider.gameObject.name ;
				Vector3 pos = Input.mousePosition;//获取鼠标位置
				pos = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(pos);//检测是否点中碰撞器
				if (dragSkillIcon == null) 
				{
					//用于拖动的提示图片
					if (sSrcTag == "Skill")
					{
						// For tree slots the button index is 1-based into moveMessageList of the
						// current tree.
						int currentBtnIndex = UICamera.lastHit.collider.gameObject.GetComponent<UIGameButtonMessage>().index;
						int caculateCoverId = roleProfession*100 + m_currentTreeIndex;

						for (int i = 0; i < node.coverLen; i++) 
						{
							if (caculateCoverId == node.treeList[i].nCoverId)
							{
								pressMoveId = node.treeList[i].moveMessageList[currentBtnIndex-1].nId;
								dragSkillIcon = NGUITools.AddSprite(GameObject.Find("DragSkill"), GetSkillAtlas(), MainScript.GetDataBase.skill[pressMoveId].m_strIcon);
							}
						}
					}
					if (sSrcTag == "Lock")
					{
						// For bar slots the button index is 0-based into barList.
						int currentBarIndex = UICamera.lastHit.collider.gameObject.GetComponent<UIGameButtonMessage>().index;
						pressMoveId = node.barList[currentBarIndex].nId;
						dragSkillIcon = NGUITools.AddSprite(GameObject.Find("DragSkill"),GetSkillAtlas(),MainScript.GetDataBase.skill[pressMoveId].m_strIcon);
						print ("取得出招栏招式id  为   ： " + pressMoveId);
					}
					dragSkillIcon.MakePixelPerfect();
					// The icon is enlarged by 10%, pulled 7 units toward the camera and drawn at
					// depth 30 so it sits above the window.
					dragSkillIcon.transform.localScale = new Vector3(dragSkillIcon.transform.localScale.x * 1.1f, dragSkillIcon.transform.localScale.y * 1.1f, 1.0f);
					dragSkillIcon.transform.localPosition = pos + new Vector3(0, 0, -7f);//设置按下的位置为图片的位置
					dragSkillIcon.depth = 30;
				}
				print("已经取得图标");
			}
		}
		if (!isPress) //抬起
		{
			if (!mIsPress) return;
			mIsPress = false;

			sTargetTag = UICamera.lastHit.collider.gameObject.tag; //拖到的目标位置
			print("sTargetTag   :  " + sTargetTag);
			// Releasing on the background cancels the drag without sending anything.
			if (sTargetTag == "Panel")
			{
				sSrcTag    = string.Empty;
				sTargetTag = string.Empty;
				pressMoveId = -1;
				return;
			}

			print("已经松开按钮");
			sTargetName = UICamera.lastHit.collider.gameObject.name;
			print(sTargetName);
			if (sSrcName == sTargetName) //同样的节点
			{
				print("同样技能之间无法拖动");
			}
			else
			{
				if (sSrcTag == "Skill" && sTargetTag == "Skill")
				{
					print("技能树之间无法拖动");
				}
				if (sSrcTag == "Lock" && sTargetTag == "Lock")
				{
					print("出招栏之间相互拖动");
					// The target's 0-based button index becomes the 1-based slot sent to the
					// server, e.g. index 2 sends slot 3.
					MoveDragSend(pressMoveId,(short)(UICamera.lastHit.collider.gameObject.GetComponent<UIGameButtonMessage>().index + 1));
				}
				if (sSrcTag == "Skill" && sTargetTag == "Lock")
				{
					print("技能树拖动到出招栏");
					MoveDragSend(pressMoveId,(short)(UICamera.lastHit.collider.gameObject.GetComponent<UIGameButtonMessage>().index + 1));

				}
				// A bar icon released on a tree slot or an untagged object is unequipped; the
				// "Panel" case already returned above.
				if (sSrcTag == "Lock")
				{
					if (sTargetTag == "Panel" || sTargetTag == "Skill" || sTargetTag == null||sTargetTag=="Untagged")
					{
						print("从出招栏上卸下");
						print("卸下招式   id为  ： " + pressMoveId);
						DischargeMoveSend(pressMoveId);
					}
				}
			}
			
            sSrcTag     = string.Empty;
			sTargetTag  = string.Empty;
			pressMoveId = -1;
		}
	}
	#endregion
	
	#region 	拖动
	/// <summary>
	/// Writes the target slot as a short and then the move id as an int; the order of the two
	/// writes is part of the packet layout.
	/// </summary>
	public void MoveDragSend(int id,short index)//拖动招式
	{
		print ("拖动了招式");
		
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1, 1), (int)ClientToServerPacketID.C2S_Skill_Message, (int)ClientToServerSkillPacketID.C2S_MoveIconPos);
		m_GameSocket.m_SendCache.WriteShort(index);
		print ("拖到的位置  ： " + index);
		m_GameSocket.m_SendCache.WriteInt(id);
		print ("id   " + id);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		
		print("数据发送成功");
	}
	/// <summary>
	/// Only state 1 is applied; other states leave the cache and UI unchanged.
	/// </summary>
	public void MoveDragResponse()//拖动招式返回
	{
		MoveDragNode node = m_GameSocket.m_moveMessage.m_moveDragNode;
		int state = node.sState;
		print ("招式拖动  返回状态为 ： " + state);
		if (state == 1)
		{
			MoveDragSucess(node);
		}
	}
	/// <summary>
	/// Applies a drag result: clears the move pushed off the bar, writes every changed slot from
	/// dragList (1-based sIndex) into barList, and for the first entry, the dragged move, sets its
	/// sPos and reselects it in its tree.
	/// </summary>
	public void MoveDragSucess(MoveDragNode dragNode)
	{
		MoveListNode moveNode = m_GameSocket.m_moveMessage.m_moveListNode;
		int barLen = dragNode.sBarLen;
		
		print ("出招栏改变的个数为  ： " + barLen);
		
		int disLen = dragNode.sDisLen;
		print ("卸下招式的数量为  ： " + disLen);
		
		int moveIndex = 0;
		
		if (disLen != 0) //修改要卸下技能状态
		{
			int disId = dragNode.disList[0].nDisId;
			print ("拖动的同时   需要卸下的招式id为 ： " + disId);
			int formId = m_DataBase.skill[disId].m_nForms;
			
			for (int i = 0; i < moveNode.coverLen; i++) 
			{
				if (moveNode.treeList[i].nCoverId == formId)
				{
					for (int j = 0; j < moveNode.treeList[i].sLen; j++) 
					{
						if (disId == moveNode.treeList[i].moveMessageList[j].nId)
						{
							moveNode.treeList[i].moveMessageList[j].sPos = 0;
						}
					}
				}
			}
		}
		//设置出招栏
		for (int i = 0; i < barLen; i++) 
		{
			
			int item = dragNode.dragList[i].sIndex;
			int id   = dragNode.dragList[i].nId;
			
			moveNode.barList[item-1].nId = id;
			// Only the first entry of dragList gets the sPos update and the reselection.
			if (i == 0) //第一个才是本体
			{
				
				int formid = m_DataBase.skill[id].m_nForms;
				for (int j = 0; j < moveNode.coverLen; j++) 
				{
					if (formid == moveNode.treeList[j].nCoverId)
					{
						for (int k = 0; k < moveNode.treeList[j].sLen; k++) 
						{
							if (moveNode.treeList[j].moveMessageList[k].nId == id)
							{
								moveIndex = k + 1;
								moveNode.treeList[j].moveMessageList[k].sPos = (short)item;
							}
						}
					}
				}
				int typeIndex = formid - roleProfession *100 ;
				// Switching trees resets the selection to move 1, so the dragged move is
				// reselected right after.
				Skill_Select_Event(typeIndex );
				m_currentMoveIndex = moveIndex;
				SkillClick_Event(moveIndex);
				SetRightPanel(id,1);
			}
		}
		
		setSkillBar();
		
	}
	#endregion
	
	#region 	右面板显示方法
	/// <summary>
	/// Fills the detail panel for move id: icon, name, cost and description, then the learn/equip
	/// button and upgrade page. type 1 shows the unequip label, 2 the equip label, 3 the learn
	/// state with probability and cost; ids 0–4 disable both buttons.
	/// </summary>
	public void SetRightPanel(int id,int type) //设置右边面板
	{
		print("设置右面板！");
		print("当前的套招索引为  ： " + m_currentTreeIndex );
		print("当前的招式索引为  ： " + m_currentMoveIndex);
		print("右边面板的id为  ： " + id);
		
		GameObject bg = GetGameObject ("Bg");
		
		//处理魔法值
		SetMoney();
		
		MoveListNode  node = m_GameSocket.m_moveMessage.m_moveListNode;
		
		//设置图标
		CurrentSkill.transform.FindChild("Skill").GetComponent<UISprite>().atlas = GetSkillAtlas();
		CurrentSkill.transform.FindChild("Skill").GetComponent<UISprite>().spriteName = m_DataBase.skill[id].m_strIcon;
		//设置名字
		CurrentSkill.transform.FindChild("Name").GetComponent<UILabel>().text = setMoveColor() + m_DataBase.skill[id].m_strName;
		//设置消耗
		bg.transform.FindChild("SkillPanel_describe_cost").GetComponent<UILabel>().text = "消耗: [ffe600]" + m_DataBase.skill[id].m_nSkillem.ToString() + " [-]魔法";
		//设置效果描述
		bg.transform.FindChild("SkillPanel_describe_effect").GetComponent<UILabel>().text = ConversionState.GetTextWithNewLine(m_DataBase.skill[id].m_strDesc);
		
		
		// Ids 0 to 4 return early with both buttons disabled and no cost icons.
		if (id == 0 || id == 1 || id == 2 || id == 3 || id == 4) //处理领悟升级面板的显示效果
		{
			print ("右边面板 设置普通攻击");
			//设置领悟
			Understand.transform.FindChild("Button").GetComponentInChildren<UILabel>().text = "卸下";
			Understand.transform.FindChild("Button").GetComponentInChildren<UISprite>().spriteName = "btn_02";
			Understand.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = false;
			Understand.transform.FindChild("costicon").gameObject.SetActive(false);
			Understand.transform.FindChild("Probability").GetComponent<UILabel>().text = "[-]";
			Understand.transform.FindChild("Use").GetComponent<UILabel>().text = "[-]";
			//设置升级
			Upgrade.transform.FindChild("addition_add").gameObject.SetActive(false);
			Upgrade.transform.FindChild("effect_add").gameObject.SetActive(false);
			Upgrade.transform.FindChild("Button").GetComponentInChildren<UISprite>().spriteName = "btn_02";
			Upgrade.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = false;
			Upgrade.transform.FindChild("costicon").gameObject.SetActive(false);
			Upgrade.transform.FindChild("Current").GetComponent<UILabel>().text = string.Empty;
			Upgrade.transform.FindChild("Use").GetComponent<UILabel>().text = string.Empty;
			return;
		}
		
		print ("右边面板 设置招式");
		
		if (type == 3) //学习
		{
			//领悟按钮
			Understand.transform.FindChild("Button").GetComponentInChildren<UILabel>().text = "学习";
			Understand.transform.FindChild("costicon").gameObject.SetActive(true);
			Understand.transform.FindChild("Button").GetComponentInChildren<UISprite>().spriteName = "btn_01";
			Understand.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = true;
			// The button's index carries the move id.
			Understand.transform.FindChild("Button").GetComponent<UIGameButtonMessage>().index = id;
			
			Understand.transform.FindChild("Probability").GetComponent<UILabel>().text = "[-]领悟概率： [ffe600]" + m_DataBase.skill[id].m_nProbability.ToString() + " %";
			Understand.transform.FindChild("Use").GetComponent<UILabel>().text = "[-]领悟消耗:            [ffe600]"+ m_DataBase.skill[id].m_nPractice.ToString();
			
			//升级按钮
			Upgrade.transform.FindChild("addition_add").gameObject.SetActive(false);
			Upgrade.transform.FindChild("effect_add").gameObject.SetActive(false);
			Upgrade.transform.FindChild("time_add").gameObject.SetActive(false);
			Upgrade.transform.FindChild("Button").GetComponentInChildren<UISprite>().spriteName = "btn_02";
			Upgrade.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = false;
			Upgrade.transform.FindChild("costicon").gameObject.SetActive(false);
			Upgrade.transform.FindChild("Current").GetComponent<UILabel>().text = "[-]当前等级：";
			Upgrade.transform.FindChild("Use").GetComponent<UILabel>().text = "[-]升级消耗：";
		}
		else //卸下 //装备 // 升级
		{
			if (type == 1)
			{
				Understand.transform.FindChild("Button").GetComponentInChildren<UILabel>().text = "卸下";
			}
			if (type == 2) 
			{
				Understand.transform.FindChild("Button").GetComponentInChildren<UILabel>().text = "装备";
			}
			//领悟按钮设置
			Understand.transform.FindChild("Button").GetComponentInChildren<UISprite>().spriteName = "btn_01";
			Understand.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = true;
			Understand.transform.FindChild("Button").GetComponent<UIGameButtonMessage>().index = id;
			Understand.transform.FindChild("costicon").gameObject.SetActive(false);
			Understand.transform.FindChild("Probability").GetComponent<UILabel>().text = "[-]";
			Understand.transform.FindChild("Use").GetComponent<UILabel>().text = "[-]";
			//升级按钮设置
			int skillLevel = m_DataBase.skill[id].m_nLevel;
			print("设置右边面板   当前技能的等级为  ： " + skillLevel);
			// Level 10 shows the upgrade button disabled with a capped cost; lower levels show the
			// level differences and enable the button.
			if (skillLevel == 10) //顶级
			{
				Upgrade.transform.FindChild("addition_add").gameObject.SetActive(false);
				Upgrade.transform.FindChild("effect_add").gameObject.SetActive(false);
				Upgrade.transform.FindChild("time_add").gameObject.SetActive(false);
				Upgrade.transform.FindChild("Button").GetComponentInChildren<UISprite>().spriteName = "btn_02";
				Upgrade.transform.FindChild("Button").GetComponentInChildren<UILabel>().text = "[969696]升级";
				Upgrade.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = false;
				Upgrade.transform.FindChild("costicon").gameObject.SetActive(false);
				Upgrade.transform.FindChild("Current").GetComponent<UILabel>().text = "[-]当前等级： [ffe600]" + (skillLevel);
				Upgrade.transform.FindChild("Use").GetComponent<UILabel>().text = "[-]升级消耗：[ffe600]已达上限";
			}
			else 
			{
				//设置前后升级差值
				string buffStr = m_DataBase.skill[id].m_strBuffAdd;
				// Up to three entries of the difference text fill effect_add, addition_add and
				// time_add in that order; null hides all three.
				string[] strs = caculateMinus(buffStr);
				if (strs != null) 
				{
					int len = strs.Length;
					if(len == 1)
					{
						Upgrade.transform.FindChild("effect_add").gameObject.SetActive(true);
						Upgrade.transform.FindChild("effect_add").GetComponentInChildren<UILabel>().text = strs[0];
						Upgrade.transform.FindChild("addition_add").gameObject.SetActive(false);
						Upgrade.transform.FindChild("time_add").gameObject.SetActive(false);
					}
					if(len == 2)
					{
						Upgrade.transform.FindChild("effect_add").gameObject.SetActive(true);
						Upgrade.transform.FindChild("effect_add").GetComponentInChildren<UILabel>().text = strs[0];
						Upgrade.transform.FindChild("addition_add").gameObject.SetActive(true);
						Upgrade.transform.FindChild("addition_add").GetComponentInChildren<UILabel>().text = strs[1];
						Upgrade.transform.FindChild("time_add").gameObject.SetActive(false);
					}
					if(len == 3)
					{
						Upgrade.transform.FindChild("effect_add").gameObject.SetActive(true);
						Upgrade.transform.FindChild("effect_add").GetComponentInChildren<UILabel>().text = strs[0];
						Upgrade.transform.FindChild("addition_add").gameObject.SetActive(true);
						Upgrade.transform.FindChild("addition_add").GetComponentInChildren<UILabel>().text = strs[1];
						Upgrade.transform.FindChild("time_add").gameObject.SetActive(true);
						Upgrade.transform.FindChild("time_add").GetComponentInChildren<UILabel>().text = strs[2];
					}
				}
				else
				{
					Upgrade.transform.FindChild("effect_add").gameObject.SetActive(false);
					Upgrade.transform.FindChild("addition_add").gameObject.SetActive(false);
					Upgrade.transform.FindChild("time_add").gameObject.SetActive(false);
				}
				
				Upgrade.transform.FindChild("Button").GetComponentInChildren<UISprite>().spriteName = "btn_01";
				Upgrade.transform.FindChild("Button").GetComponentInChildren<UILabel>().text = "[e0be61]升级";
				
				Upgrade.transform.FindChild("Button").GetComponent<BoxCollider>().enabled = true;
				Upgrade.transform.FindChild("Button").GetComponent<UIGameButtonMessage>().index = id;

				// Stored here so Upgrade_Event sends exactly the move this panel shows.
				_upSkillId = id;

				Upgrade.transform.FindChild("costicon").gameObject.SetActive(true);
				Upgrade.transform.FindChild("Current").GetComponent<UILabel>().text = "[-]当前等级： [ffe600]" + (skillLevel);
				Upgrade.transform.FindChild("Use").GetComponent<UILabel>().text = "[-]升级消耗：            [ffe600]" + m_DataBase.skill[id].m_nExperience.ToString();
			}
		}
	}
	/// <summary>
	/// Picks the name color tag from the selected slot: slots 1–4, 5–7, 8–9 and 10 each get their
	/// own tag; any slot above 10 gets an empty string.
	/// </summary>
	public string setMoveColor()
	{
		string color = string.Empty;
		if (m_currentMoveIndex <= 4) color =  "[32b432]";
		else if (m_currentMoveIndex > 4 && m_currentMoveIndex <= 7 ) color = "[00dfff]";
		else if (m_currentMoveIndex > 7 && m_currentMoveIndex <= 9 ) color = "[fb95ff]";
		else if (m_currentMoveIndex == 10) color = "[f39800]";
		return color;
		
	}
	
	/// <summary>
	/// Strips "[" and "]" from the text, then splits on the full-width comma "，"; e.g. "a，b" gives
	/// ["a", "b"], text without that comma gives one element, and text that is empty after
	/// stripping gives null.
	/// </summary>
	public string[] caculateMinus(string buffAdd) //计算差值方法
	{
		buffAdd = buffAdd.Replace("[",string.Empty );
		buffAdd = buffAdd.Replace("]",string.Empty );
		
		string[] temp = null;
		if (buffAdd == string.Empty) 
		{
			temp = null;
		}
		else 
		{
			if (buffAdd.IndexOf("，") > -1) 
			{
				temp = buffAdd.Split('，');
			}
			else
			{
				temp = new string[1];
				temp[0] = buffAdd;
			}
			return temp;
		}
		return temp;
	}
	#endregion 
	
	#region 	处理刷新条
	/// <summary>
	/// Shows the MT_EXPERIENCE balance, formatted by RegularizationValue, in the "PraNum" label;
	/// learning is checked against this same balance.
	/// </summary>
	public void SetMoney() //设置经验值
	{
		MoneyInfoNode node = m_GameSocket.m_itemMessage.m_moneyInfoNode;
		GameObject bg = GetGameObject ("Bg");
		
		bg.transform.FindChild("PraNum").GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue(node.moneyMap[MoneyType.MT_EXPERIENCE]);
	}
	#endregion
	
	#region 	特效相关
	/// <summary>
	/// Loads an effect prefab from "Effects/suyg/", parents it to the object found by the name
	/// fatherObj, and places it at z -20 on the UI layer; returns null if the prefab is missing.
	/// </summary>
	private GameObject LoadEffect(string effectName,string fatherObj)
	{
		GameObject tmpEffect = Resources.Load("Effects/suyg/" + effectName) as GameObject;
		
		if (null == tmpEffect)
		{
			Debug.LogError("特效加载失败: " + effectName);
			
			return null;
		}
		GameObject obj = GameObject.Instantiate(tmpEffect) as GameObject;
		
		obj.transform.parent        = GameObject.Find(fatherObj).transform;
		obj.transform.localPosition = new Vector3(0f, 0f, -20f);
		obj.transform.localScale    = new Vector3(1.0f, 1.0f, 1.0f);
		obj.layer = LayerMask.NameToLayer("UI");
		// Only the root and its direct children are moved to the UI layer; deeper descendants keep
		// their layer.
		for (int i = 0 ; i < obj.transform.childCount; i ++)
		{
			obj.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("UI");
		}
		return obj;
	}
	/// <summary>
	/// Activates the effect and all its children; a null effect, from a failed load, is ignored.
	/// </summary>
	public void PlayEffect(GameObject effectObj)
	{
		if (effectObj != null)
		{
			effectObj.SetActiveRecursively(true);
		}
	}
	#endregion
	
	#region 	按钮设置
	/// <summary>
	/// Enables or disables every collider in the tree tabs, skill bar, learn page, upgrade page,
	/// button group and each tree prefab, to lock input during learn and upgrade handling.
	/// </summary>
	public void SetAllButtonState(bool state)
	{
		MoveListNode moveListNode = m_GameSocket.m_moveMessage.m_moveListNode;
		
		int coverLen = moveListNode.coverLen;
		
		BoxCollider[] coverSkill = CoverSkill.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider obj in coverSkill)
		{
			// Reads the tab number after the ten-character "CoverSkill" prefix, e.g. "CoverSkill3"
			// gives 3, so locked tabs above coverLen are never enabled.
			int id = int.Parse(obj.gameObject.transform.name.Substring(10,1));
			
			if(id <= coverLen)
			{
				obj.enabled = state;
			}	
		}
		
		BoxCollider[] order = SkillOrder.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider obj in order)
		{
			obj.enabled = state;
		}
		
		BoxCollider[] under = Understand.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider obj in under)
		{
			obj.enabled = state;
		}
		
		BoxCollider[] up = Upgrade.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider obj in up)
		{
			obj.enabled = state;
		}
		
		BoxCollider[] btn = Button.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider obj in btn)
		{
			obj.enabled = state;
		}
		
		// Tree prefabs 1 to 5 are looked up by their "(Clone)" names under the window; missing
		// ones are skipped.
		for (int i = 1; i < 6; i ++)
		{
			if (m_MoveWindow.transform.FindChild("Arts_skill"+i+"(Clone)")!= null)
			{
				BoxCollider[] cs = m_MoveWindow.transform.FindChild("Arts_skill"+i+"(Clone)").GetComponentsInChildren<BoxCollider>();
				foreach (BoxCollider s in cs)
				{
					s.enabled = state;
				}
			}
		}
	}
	private void ShowExplain()
	{
		print("打印玩法说明");
	}
	#endregion
	
	#region 	通讯处理
	/// <summary>
	/// Routes a receive state to the response method of the UIGameMoveHandle on the anchor; states
	/// not listed are ignored. MoveList rebuilds the whole window and NewSkill starts the notice
	/// coroutine on this component.
	/// </summary>
	public void ReceiveData(ReceiveState state)//分派具体的事件
	{
		switch(state)
		{
		case ReceiveState.MoveLearn:
			MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().MoveLearnResponse();
			break;
		case ReceiveState.MoveUpgrade:
			MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().MoveUpgradeResponse();
			break;
		case ReceiveState.MoveList:
			MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().ReturnSkillWindow();
			break;
		case ReceiveState.EquipMove:
			MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().EquipMoveResponse();
			break;
		case ReceiveState.NewSkill:
			StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().Skill_New_Event());
			break;
		case ReceiveState.Discharge:
			MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().DischargeMoveResponse();
			break;
		case ReceiveState.MoveDrag:
			MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().MoveDragResponse();
			break;
		}
	}
	#endregion
}
