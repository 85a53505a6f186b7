/*
 * Runs the VIP window. OpenVipWindowReq only sends a VIP-info request through the shared game
 * socket, while OpenVipWindow loads the panel (once) and fills it through UpdateVipInfo from the
 * socket's role message and the vip table in MainScript's database. UpdateVipInfo lays out a
 * horizontal strip of per-level pages, writes each page's perks and tweens the strip to the next
 * level's page. VipViewHandle passes press events to UpdateState, which turns horizontal drags
 * into page changes between 1 and 10. m_GameSocket is taken from MainScript in Start, and closing
 * destroys the panel so the next open reloads it.
 */
using UnityEngine;

public class UIGameVipHandle : MonoBehaviour {

	public 	GameSocket					m_GameSocket;									//服务器消息反馈类

	private UIGameButtonMessage 		m_btnMessage;									//按钮触发消息
	
	private GameObject 					m_vipViewWnd;									//Vip界面
	
	/// <summary>
	/// Holds the press position while a drag is under way, then the drag delta after release.
	/// </summary>
	private Vector3 					m_curPos = Vector3.zero;						//当前坐标
	
	/// <summary>
	/// Page of the strip now shown (1 to 10); page n shows the perks of VIP level n.
	/// </summary>
	public int							m_curPage;
	
	public int							m_curPrepaidGold;								//当前充值的金额	

	public string[] 					m_strVipDesc = new string[11];

	void Start () 
	{
		m_GameSocket		= MainScript.m_GameSocket;
	}


	public void OpenVipWindowReq()
	{
		SendGetVipInfo();
	}


	public void OpenVipWindow()				//打开Vip_UI界面
	{
		// Loaded only on the first open; later opens reuse the panel until
		// ClickCloseVipViewBbutton destroys it.
		if(m_vipViewWnd == null) m_vipViewWnd = LoadResources.GetResourceObject("Windows/VipPanel/VipViewPanel" , MainScript.GetAnchor.transform);
		
		MainScript.SetCurOpenUI(m_vipViewWnd);

		m_vipViewWnd.transform.localPosition = Vector3.zero;

		UpdateVipInfo();
		
	}


	public void UpdateVipInfo()
	{
		// Returns early when the window is closed, so callers need not check first.
		if(m_vipViewWnd == null) return;
			
		int sCurLevel = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
		
		VipInfo myVipInfo = m_GameSocket.m_roleMessage.m_myVipInfo;
		
		
		// Next level is capped at 10: level 3 gives 4, while level 10 stays 10.
		int nNextLevel = (sCurLevel + 1 > 10)?10:(sCurLevel + 1);
		
		
		
		
		
		// Below 10 one sprite shows the level digit; at 10 and above the first sprite is moved and
		// shows level minus 10 (level 10 gives main_vip0), and CurvipLevelSprite02 is enabled.
		if( sCurLevel < 10)
		{
			
			m_vipViewWnd.transform.FindChild("CurvipLevelSprite01").GetComponent<UISprite>().spriteName = "main_vip"+sCurLevel;

		}
		else
		{
			m_vipViewWnd.transform.FindChild("CurvipLevelSprite01").localPosition = new Vector3(-280.7F , 180.0F , -1);
			
			
			m_vipViewWnd.transform.FindChild("CurvipLevelSprite01").GetComponent<UISprite>().spriteName = "main_vip"+(sCurLevel-10);
			
			
			m_vipViewWnd.transform.FindChild("CurvipLevelSprite02").GetComponent<UISprite>().gameObject.SetActive(true);	
			
		}
		
		
		// Used as the goal when the vip table has no row for nNextLevel.
		int nCurVipNeedPrepaidGold = 10000000;
		
		
		if(MainScript.GetDataBase.vip.ContainsKey(nNextLevel))
		{
			nCurVipNeedPrepaidGold = MainScript.GetDataBase.vip[nNextLevel].m_nGold;
		}
		
		

		m_vipViewWnd.transform.FindChild("Prepaid").GetComponent<UILabel>().text = myVipInfo.nTotalGold + "/" + nCurVipNeedPrepaidGold.ToString();
		
		
		m_curPrepaidGold = m_GameSocket.m_roleMessage.m_myVipInfo.nTotalGold;
		
		
		// Fraction for the progress bar: 300 gold toward a goal of 1000 gives 0.3.
		float fValue = (float)myVipInfo.nTotalGold / (float)nCurVipNeedPrepaidGold;
		
		m_vipViewWnd.transform.FindChild("Progress Bar").GetComponent<UISlider>().sliderValue = fValue;
		
		string str_Head = "head" + m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession + "001";

		//头像
		m_vipViewWnd.transform.FindChild("VipHead").GetComponent<UISprite>().spriteName = str_Head;
		
		// Gold still needed; with a goal of 1000 and 300 paid the label reads 再充值700.
		m_vipViewWnd.transform.FindChild("NextVipLab01").GetComponent<UILabel>().text = "再充值" + ( nCurVipNeedPrepaidGold - myVipInfo.nTotalGold);
		
		m_vipViewWnd.transform.FindChild("NextVipLab03").GetComponent<UILabel>().text = "VIP" + nNextLevel;
		
		SetAlternativeContentState();
		
		// The press forwarder is added only if absent, so repeated updates do not stack handlers.
		if(m_vipViewWnd.transform.FindChild("MaskPanel").GetComponent<VipViewHandle>() == null) m_vipViewWnd.transform.FindChild("MaskPanel").gameObject.AddComponent<VipViewHandle>();
		
		SetVipSpecialInfo();
		
		m_curPage = nNextLevel;
		
		// Same page for from and to, so the strip tweens straight to the next level's page.
		SetCurAlternativeContent(m_curPage , m_curPage);
	}

	//修改预备选界面的位置

	private void SetAlternativeContentState()
	{
		// Resets the strip to the origin and places child i at x = i*1000; children must be named
		// AlternativeContent0 to AlternativeContent(childCount-1), or FindChild returns null.
		Transform t_transform = m_vipViewWnd.transform.FindChild("MaskPanel/AlternativeContent");
		t_transform.localPosition = Vector3.zero;
		TweenPosition t_Tween = t_transform.gameObject.AddComponent<TweenPosition>();
		t_Tween.duration = 1.0F;
		for(int i = 0 ; i < t_transform.childCount ; i++)
		{
			t_transform.FindChild("AlternativeContent" + i).localPosition = new Vector3(i * 1000 , 110 , 0);
		}
	}

	private void SetVipSpecialInfo()

	{
		int nCurVipLevel = m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
		
		Transform t_Transform = m_vipViewWnd.transform.FindChild("MaskPanel/AlternativeContent");
		
		// Child i holds the perks of VIP level i+1, so AlternativeContent0 shows VIP1; missing
		// children or table rows are skipped.
		for(int i = 0 ; i < t_Transform.childCount ; i++)
		{
			Transform t_AlterchildTransform = t_Transform.FindChild("AlternativeContent" + i);
			
			if(t_AlterchildTransform != null)
			{
				int n_vipNum = i + 1;
				
				if(MainScript.GetDataBase.vip.ContainsKey(n_vipNum))
				{
					BaseVipTemplate t_BaseVipTemplat = MainScript.GetDataBase.vip[n_vipNum];
					
					//设置描述
					
					
					
					System.Collections.Generic.List<string> t_vipDescList = GetVipDescStr(t_BaseVipTemplat);
					
					for(int n = 0 ; n < t_vipDescList.Count ; n++)
					{
						// Description n goes into node Vip(n+1)/Label; descriptions with no
						// matching node are dropped.
						Transform vipSpecialTransform = t_AlterchildTransform.FindChild("Vip"+(n + 1) + "/Label");
						
						if(vipSpecialTransform != null)
						{
							vipSpecialTransform.GetComponent<UILabel>().text = t_vipDescList[n];
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Collects, in order, at most six descriptions, keeping only those longer than three
	/// characters; empty or short entries are left out.
	/// </summary>
	private System.Collections.Generic.List<string> GetVipDescStr(BaseVipTemplate vipInfo)
	{
		System.Collections.Generic.List<string> vipDescStr = new System.Collections.Generic.List<string>();
		
		if(vipInfo.m_strDes1.Length > 3)
		{
			vipDescStr.Add(vipInfo.m_strDes1);
		}
		
		if(vipInfo.m_strDes2.Length > 3)
		{
			vipDescStr.Add(vipInfo.m_strDes2);
		}
		
		if(vipInfo.m_strDes3.Length > 3)
		{
			vipDescStr.Add(vipInfo.m_strDes3);
		}
		
		if(vipInfo.m_strDes4.Length > 3)
		{
			vipDescStr.Add(vipInfo.m_strDes4);
		}
		
		if(vipInfo.m_strDes5.Length > 3)
		{
			vipDescStr.Add(vipInfo.m_strDes5);
		}

		if(vipInfo.m_strDes6.Length > 3)
		{
			vipDescStr.Add(vipInfo.m_strDes6);
		}
		
		return vipDescStr;
	}
	

	
	/// <summary>
	/// Moves the strip so that page p sits at x = (p-1)*-1000, cancelling its child's offset; going
	/// from page 3 to 4 tweens x from -2000 to -3000 once over one second.
	/// </summary>
	private void SetCurAlternativeContent(int curPage, int nextPage)

	{
		Transform t_transform = m_vipViewWnd.transform.FindChild("MaskPanel/AlternativeContent");
		
		TweenPosition t_tween = t_transform.GetComponent<TweenPosition>();
		
		if(t_tween == null)
		{
			t_tween = t_transform.gameObject.AddComponent<TweenPosition>();
		}
		
		t_tween.enabled = true;
		
		// The tween is reset before from and to are set, so each page change plays from the start.
		t_tween.Reset();
		
		t_tween.style = UITweener.Style.Once;
		
		t_tween.duration = 1.0f;
		
		//修改值
		t_tween.from = new Vector3((curPage - 1) *-1000 , 0f, 0f);
		
		t_tween.to = new Vector3((nextPage - 1) *-1000 , 0f, 0f);
	}
	

	
	/// <summary>
	/// On press the pointer position is stored; on release it is subtracted to get the drag. A
	/// rightward drag of more than 100 pixels goes back a page and a leftward one goes forward a
	/// page, within pages 1 to 10; shorter drags do nothing.
	/// </summary>
	public void UpdateState(bool isPress)
	{
		if(m_vipViewWnd == null) return;
		
		if(isPress)
		{
			m_curPos = Input.mousePosition;
		}
		else
		{
			m_curPos = Input.mousePosition- m_curPos;
			
			if(m_curPos.x > 100)
			{
				if(m_curPage > 1)
				{
					// The tween is set before m_curPage changes because it needs both the old page
					// and the new one.
					SetCurAlternativeContent(m_curPage , m_curPage - 1);
					
					m_curPage--;
				}
			}
			else if(m_curPos.x < -100)
			{
				if(m_curPage < 10)
				{
					SetCurAlternativeContent(m_curPage , m_curPage + 1);
					
					m_curPage++;
				}
			}
		}

	}


	public void ClickPrepaidButton()
	{
		MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
	}

	/// <summary>
	/// Builds a message holding only the action and sub-command ids, with nothing written between
	/// BeginWrite and EndWrite, then sends it.
	/// </summary>
	private void SendGetVipInfo()
	{
		int len = m_GameSocket.GetByteLenght();
		m_GameSocket.m_SendCache.BeginWrite(len, (short)ActionId.ACTION_GETVIPINFO, (short)SubCmdActionId.enSubCmd_VIPInfo);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	public void ClickCloseVipViewBbutton()
	{
		Destroy(m_vipViewWnd);

		// A null field makes UpdateState and UpdateVipInfo return early and makes the next
		// OpenVipWindow load a fresh panel.
		m_vipViewWnd = null;

		Resources.UnloadUnusedAssets();
		System.GC.Collect();  

		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002" , false , 1.0f);
	}
}
