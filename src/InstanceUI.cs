/*
 * Shows the monsters of the player's current scene in pages of 8 and lets a click enter the raid.
 * Three frames (PanelFrame0 to PanelFrame2) are reused as pages scroll through UIMove. Each page
 * is 700 units wide, and a row of dots marks the current page. Start must run before OpenWnd,
 * since it sets _gameSocket. OpenWnd opens on the page holding the task's target monster, and
 * SetFbMonster fills a frame with one page, locking monsters past the player's progress. The
 * stamina path checks the VIP purchase limit and diamonds before asking to confirm a purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstanceUI : MonoBehaviour
{
	private GameSocket _gameSocket;
	public	GameObject		_instanceUI = null;
	public static int _mapid;
	/// <summary>
	/// Monster ids in display order; page p holds indexes 8*(p-1) through 8*(p-1)+7.
	/// </summary>
	int[] _monsterid;
	
	int _monsterPage;
	/// <summary>
	/// Pages are 1-based; the dot list and frame positions use _nowPage - 1.
	/// </summary>
	int _nowPage = 1;
	
	/// <summary>
	/// Highest unlocked monster index; slots with a larger index show the lock. It is 0 when
	/// MonsterManager has no info for the scene.
	/// </summary>
	int _currentIndex = 0;
	UIMove _uiMove = null;

	/// <summary>
	/// One dot sprite per page, indexed by page - 1.
	/// </summary>
	List<UISprite> _listDian = new List<UISprite>();
	
	Dictionary<int, BaseBuySpiritTemplate> _dicBuySpirit = new Dictionary<int, BaseBuySpiritTemplate>();
	// Use this for initialization
	void Start () 
	{
		_gameSocket = MainScript.m_GameSocket;
		_dicBuySpirit = MainScript.GetDataBase.buySpirit;
	}

	public void OpenWnd()
	{
		// A second call while the window exists does nothing; CloseWnd nulls _instanceUI so the
		// next call rebuilds it.
		if(_instanceUI == null)
		{
			_instanceUI = LoadResources.GetResourceObject("Windows/InstancePanel/InstanceSelectPanel",MainScript.GetAnchor.transform);
			UIEventListener.Get(_instanceUI.transform.FindChild("CloseBtn").gameObject).onClick += _closeWnd;
			MainScript.SetCurOpenUI(_instanceUI);

			int sceneId = _gameSocket.m_roleMessage.m_roleInfoNode.nScenceID;
			// For an unknown scene the window stays open with only the close button wired; no
			// monsters, name or stamina are filled.
			if(!MainScript.GetDataBase.scene.ContainsKey(sceneId))
			{
				Debug.LogWarning("没有该地图:" + sceneId);
				return;
			}

			MonsterManager.SceneInfo info = MonsterManager.GetScene(sceneId);
			_currentIndex = 0;
			if(info != null)
			{
				_currentIndex = info.MonsterIndex;
			}
			
			BaseSceneTemplate bst = MainScript.GetDataBase.scene[sceneId];
			_monsterid = ConversionState.StringToConIntGround(bst.m_strMonsterid);
			InitializeFbDate();
			ShowName(sceneId);
			SetTiLi();
		}
	}

	void ShowName(int sceneId)
	{
		UILabel label = _instanceUI.transform.Find("Name").GetComponent<UILabel>();
		
		label.text = MainScript.GetDataBase.scene[sceneId].m_showname;
	}
	
	void InitializeFbDate()
	{
		// 刚打开界面时显示第一页怪物
		_nowPage = 1;
		
		_uiMove = _instanceUI.transform.Find("SelectMove").GetComponent<UIMove>();
		// Page count is (n-1)/8+1; for example, 17 monsters give 16/8+1 = 3 pages and 8 give 1.
		_uiMove.m_nPageCount = (_monsterid.Length - 1) / 8 + 1;

		GameObject goItem	= _instanceUI.transform.Find("PageDianList/dian00").gameObject;
		Transform tran 		= _instanceUI.transform.Find("PageDianList");
		
		_listDian.Clear();
		// The existing dian00 serves as the first dot; the clones are placed 17 units apart to its
		// right.
		_listDian.Add(goItem.GetComponent<UISprite>());
		// 创建翻页圆点
		for( int i = 1; i < _uiMove.m_nPageCount; ++i)
		{
			GameObject go 				=  Instantiate(goItem) as GameObject;
			go.name 					=  "dian0" + i;
			go.transform.parent 		=  tran;
			go.transform.localPosition 	=  new Vector3(17 * i, 0, 0);
			go.GetComponent<UISprite>().MakePixelPerfect();
			_listDian.Add(go.GetComponent<UISprite>());
		}
		
		// 圆点整体左移
		Vector3 pos = _instanceUI.transform.Find("PageDianList").localPosition;
		_instanceUI.transform.Find("PageDianList").localPosition = new Vector3(pos.x - StaticTool.ListOffset(goItem.transform.localScale.x, 2, _uiMove.m_nPageCount), pos.y , pos.z);

		// Every entry is checked, so the last match sets the page. For example, the target at
		// index 9 gives 9/8+1 = page 2, and no match keeps page 1.
		for(int i = 0; i < _monsterid.Length;++i)
		{
			int id = MainScript.GetAnchor.GetComponent<UITask>().m_targetMonsterId;
			if(_monsterid[i] == id)
			{
				_nowPage = i / 8 + 1;
			}
		}

		SetDianL();
		
		string _ListPos = string.Empty;
		
		// On the last page of three or more, the position for the page two back is requested; for
		// example, page 4 of 4 passes 2 instead of 3.
		if(_nowPage == _uiMove.m_nPageCount && _nowPage -1 > 1)
			_ListPos = _uiMove.GetMovePos(_nowPage - 2);
		else
			_ListPos = _uiMove.GetMovePos(_nowPage - 1);

		// The first three characters are each parsed as a single digit giving a frame number, so
		// the string must start with three digits.
		for(int i = 0; i < 3; i++)
		{
			_uiMove.m_nMoveIndex[i] = int.Parse(_ListPos.Substring(i, 1));
		}
		
		// With three pages or fewer, frame n shows page n+1 and unused frames are hidden; for
		// example, 2 pages hide PanelFrame2.
		if(_uiMove.m_nPageCount <= 3)
		{
			for(int nCount = 0; nCount < 3; nCount++)
			{
				if((nCount + 1) > _uiMove.m_nPageCount)
				{
					_instanceUI.transform.Find("SelectMove/SelectMovePanel/PanelFrame"+ nCount).gameObject.SetActive(false);
				}
				else
					SetFbMonster(nCount, (nCount+1));
			}
		}
		else
		{
			// With more pages, the current page and its neighbours fill the three frames. Page 1
			// fills frames 0,1,2 with pages 1,2,3, and the last page N fills them with N-2, N-1,
			// N.
			if(_nowPage == 1)
			{
				SetFbMonster(_uiMove.m_nMoveIndex[0], _nowPage);
				SetFbMonster(_uiMove.m_nMoveIndex[1], _nowPage + 1);
				SetFbMonster(_uiMove.m_nMoveIndex[2], _nowPage + 2);
			}
			else if(_uiMove.m_nPageCount == _nowPage)
			{
				SetFbMonster(_uiMove.m_nMoveIndex[2], _nowPage);
				SetFbMonster(_uiMove.m_nMoveIndex[1], _nowPage - 1);
				SetFbMonster(_uiMove.m_nMoveIndex[0], _nowPage - 2);
			}
			else
			{
				SetFbMonster(_uiMove.m_nMoveIndex[1],_nowPage);
				SetFbMonster(_uiMove.m_nMoveIndex[0],_nowPage - 1);
				SetFbMonster(_uiMove.m_nMoveIndex[2],_nowPage + 1);
			}
		}
		
		// Page 1 keeps the prefab layout; the steps below only move content for later pages.
		if((_nowPage - 1) == 0)
			return;
		
		_uiMove.m_nCurrentPanel = _nowPage;
		// The content shifts left by whole pages and the clip window follows; for example, page 3
		// gives x = -1400 and clip x = 1400.
		_uiMove.m_GameObj.transform.localPosition = new Vector3(-((_nowPage - 1)* 700), 0, 0);
		_uiMove.m_Panel.clipRange = new Vector4((_nowPage-1)*700, 0f, 700, 530f);
		// Frames sit in consecutive 700-unit slots, starting one page before the current page for
		// a middle page and two pages before on the last page.
		for(int i = 0; i < 3; i++)
		{
			if(_uiMove.m_nPageCount <= 3)
				_instanceUI.transform.Find("SelectMove/SelectMovePanel/PanelFrame" + _uiMove.m_nMoveIndex[i]).transform.localPosition = new Vector3(i*700, 0, 0);
			else if((_nowPage - 1) > 0 && (_nowPage-1) != (_uiMove.m_nPageCount - 1))
				_instanceUI.transform.Find("SelectMove/SelectMovePanel/PanelFrame" + _uiMove.m_nMoveIndex[i]).transform.localPosition = new Vector3((_nowPage-1-1+i)*700, 0, 0);
			else
				_instanceUI.transform.Find("SelectMove/SelectMovePanel/PanelFrame" + _uiMove.m_nMoveIndex[i]).transform.localPosition = new Vector3((_nowPage-1-2+i)*700, 0, 0);
		}
		
		// Records which frame holds the current page: the third on the last page, the middle one
		// otherwise.
		if((_nowPage-1) == 0)
			_uiMove.m_nCurrentGameObject = _uiMove.m_nMoveIndex[0];
		else if(_nowPage == _uiMove.m_nPageCount)
			_uiMove.m_nCurrentGameObject = _uiMove.m_nMoveIndex[2];
		else
			_uiMove.m_nCurrentGameObject = _uiMove.m_nMoveIndex[1];
	}

	/// <summary>
	/// The clicked icon's parent is named by its slot number 1 to 8; a non-numeric name ignores the
	/// click.
	/// </summary>
	void _onClickMonster (GameObject go)
	{
		// 检查体力是否足够
		if(_gameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_SPRITE] < 5)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("体力不足！","购买",OnClickBuyTiLiBtn);
		}
		int _nIndex = 0;
		
		
		if(!int.TryParse(go.transform.parent.name, out _nIndex))
			return;
		
		// Global index from page and slot; for example, page 2, slot 3 gives 8+3-1 = 10.
		int nId = (_nowPage-1)*8+_nIndex-1;
		BattleHandle.m_targetId = _monsterid[nId];
		MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType = BattleComeFormType.Monster;
		MainScript.GetAnchor.GetComponent<BattleHandle>().SendEnterRaid2(BattleHandle.m_targetId);
	}

	void _closeWnd (GameObject go)
	{
		CloseWnd();
	}

	public void CloseWnd()
	{
		if(_instanceUI != null)
		{
			Destroy(_instanceUI);
			_instanceUI = null;
		}
	}

	/// <summary>
	/// The first character is the direction digit and the rest is the frame number; for example,
	/// "12" fills frame 2 with the previous page.
	/// </summary>
	void ShowInstancePagingDate(string str)
	{
		int _nPageNum= int.Parse(str.Substring(0, 1));  // 判断是左翻还是右翻
		int _nIndex = int.Parse(str.Substring(1, str.Length -1));  // 面板位置
		if(_nPageNum == 0)  // 左翻
		{
			SetFbMonster(_nIndex, (_nowPage + 1));
		}
		else
			SetFbMonster(_nIndex, (_nowPage - 1));
	}
	
	/// <summary>
	/// Marks currentPanel as the current page, refreshes the dots and moves the clip window to that
	/// page's 700-unit span.
	/// </summary>
	void ShowInstancePage(int currentPanel)
	{
		Debug.LogWarning("currentPanel:" + currentPanel);

		_nowPage = currentPanel;
		SetDianL();
		_uiMove.m_Panel.clipRange = new Vector4(( _nowPage - 1 )*700, 0f, 700, 530f);
	}

	/// <summary>
	/// Fills frame index with page. All 8 slots are hidden first; a slot is shown only when its
	/// index is in range and its monster exists in the table.
	/// </summary>
	void SetFbMonster(int index, int page)
	{
		GameObject goMonster 	= _instanceUI.transform.FindChild("SelectMove/SelectMovePanel/PanelFrame"+index).gameObject;
		
		//先隐藏页面,为了bug，负责出的特别慢
		for(int i = 0;i < 8;i ++)
		{
			goMonster.transform.FindChild("GameObject/" + (i+1)).gameObject.SetActive(false);
		}
		// 检查完成后
		for(int i = 0;i < 8;i++)
		{
			int nMonsterId = 8 * (page-1) + i;
			
			// Indexes past the end leave the remaining slots hidden, so a page past the last
			// leaves the frame empty.
			if(nMonsterId >= _monsterid.Length)
				break;
			
			// 怪物不存在的情况
			if(!MainScript.GetDataBase.monster.ContainsKey(_monsterid[nMonsterId]))
				continue;
			
			Transform trans			= goMonster.transform.FindChild ("GameObject/" + (i+1));
			trans.gameObject.SetActive (true);
			BaseMonsterTemplate monster = MainScript.GetDataBase.monster [_monsterid [nMonsterId]];
			GameObject goIcon		= goMonster.transform.FindChild("GameObject/"+ (i+1)+"/Icon").gameObject;
		
			// The handler is removed before being added, so a refilled frame keeps a single click
			// handler per icon.
			UIEventListener.Get(goIcon).onClick -= _onClickMonster;
			UIEventListener.Get(goIcon).onClick += _onClickMonster; 
			UISprite spriteIcon = goIcon.GetComponent<UISprite>();
			
			if(spriteIcon == null)
				continue;
			
			GameObject goLock = goMonster.transform.FindChild("GameObject/"+ (i+1)+"/Lock").gameObject;
			if(goLock == null)
				continue;
			
			// 小怪图片显示
			if(nMonsterId > _currentIndex)
			{
				goLock.SetActive(true);
				spriteIcon.gameObject.SetActive(false);
			}
			else
			{
				goLock.SetActive(false);
				spriteIcon.gameObject.SetActive(true);
			}
			spriteIcon.spriteName 	 = monster.m_strHead;
			spriteIcon.color = Color.white;
			
			goIcon 						= goMonster.transform.FindChild("GameObject/"+ (i+1)+"/Label").gameObject;
			UILabel	labelName	= goIcon.GetComponent<UILabel>();
			if(labelName == null)
				continue;
			labelName.text = monster.m_strName;

			int nMonsterid = MainScript.GetAnchor.GetComponent<UITask>().m_targetMonsterId;
			
			UISprite spriteSlect = goMonster.transform.FindChild("GameObject/"+ (i+1)+"/SelectSprite").GetComponent<UISprite>();
			spriteSlect.enabled = false;
			
			GameObject goFuBenQuan = goMonster.transform.FindChild("GameObject/"+ (i+1)+"/FuBenQuan").gameObject;
			goFuBenQuan.SetActive(false);
			if(monster.m_nId == nMonsterid)
			{
				spriteSlect.enabled = true;
				goFuBenQuan.SetActive(true);
				// Clearing the target means later frame fills, and the page search on the next
				// OpenWnd, no longer find it.
				MainScript.GetAnchor.GetComponent<UITask>().m_targetMonsterId = 0;
			}
		}
	}
	
	/// <summary>
	/// The dot for the current page gets pio_01 and every other dot gets pio_02.
	/// </summary>
	void SetDianL()
	{
		for ( int i = 0; i < _listDian.Count; ++i )
		{
			if(_nowPage - 1 == i)
			{
				_listDian[i].spriteName = "pio_01";
			}
			else
			{
				_listDian[i].spriteName = "pio_02";	
			}
		}
	}

	void SetTiLi()
	{
		UILabel lable = _instanceUI.transform.Find("TiLiLabel").GetComponent <UILabel> ();

		// Stamina is shown against a fixed 120.
		lable.text = string.Format("{0}/120",_gameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_SPRITE]);
	}

	public void UpdateSpirit ()
	{
		// Does nothing while the window is closed.
		if(_instanceUI == null)
			return;

		SetTiLi();
	}

	/// <summary>
	/// Checks today's purchases against the VIP tier's m_spirit limit. It then takes the price from
	/// the first buySpirit entry, in enumeration order, whose m_count is at least the purchases so
	/// far; for example, 2 purchases with entries of count 1, 3 and 5 take the count-3 price. If no
	/// entry matches, the price stays 0. Both checks must pass before the confirm prompt offers
	/// SendBuySpirit.
	/// </summary>
	public void OnClickBuyTiLiBtn()
	{
		int _havebuySpirit = _gameSocket.m_shopMessage.m_buySpiritCount;
		int _vipLevel = _gameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
		BaseVipTemplate vipTemplate = MainScript.GetDataBase.vip [_vipLevel];
		Debug.LogError(_havebuySpirit);
		
		#region 是否购买超过
		if(_havebuySpirit >= vipTemplate.m_spirit)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("今日购买次数已用完，更多购买次数请升级VIP","充值",OpenVip);
			return;
		}
		#endregion
		
		#region 钻石是否足够
		int nNeed = 0; // need diamond 
		int nHave = _gameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD]; // have	
		foreach(KeyValuePair<int, BaseBuySpiritTemplate> temp in MainScript.GetDataBase.buySpirit)
		{
			if(_havebuySpirit <= temp.Value.m_count)
			{
				nNeed = temp.Value.m_rmb;
				break;
			}
		}
		
		if(nNeed > nHave)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("钻石不足，无法购买！充值可获得更多钻石！","充值",OpenVip);
			return;
		}
		#endregion
		
		string _cost = string.Format("花费{0}钻购买120点体力？",nNeed);
		MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow(_cost,"确定",SendBuySpirit);
	}
	
	private void OpenVip()
	{
		MainScript.GetAnchor.GetComponent<UIGameVipHandle>().OpenVipWindowReq();
	}

	private void SendBuySpirit()
	{
		// Nothing is written between BeginWrite and EndWrite, so the request carries only the
		// header built from ids 17 and 3.
		MainScript.m_GameSocket.m_SendCache.BeginWrite(MainScript.m_GameSocket.GetByteLenght(0, 0), 17, 3);
		MainScript.m_GameSocket.m_SendCache.EndWrite();
		MainScript.m_GameSocket.Send();
	}
}
