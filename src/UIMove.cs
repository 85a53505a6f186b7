/*
 * Turns horizontal mouse drags into page flips across a strip of three reusable frames, for one of
 * several panels chosen by m_nPanelIndex. Awake picks the frame names, page length, glide speed,
 * swipe threshold and the message names sent to the "Anchor" object, then saves the panel's
 * starting clip range. Update runs a state machine: a press on a "Move" or "Drag" object starts a
 * drag, releasing or leaving those objects measures the swipe, and the GLIDE state calls
 * DisposeLeft, DisposeRight or DisposeGlid each frame until the strip snaps to a page. When a flip
 * lands, the frame furthest behind is moved ahead of the new page and its data is requested, so
 * three frames can stand in for any number of pages.
 */
using UnityEngine;

public class UIMove : MonoBehaviour
{
	public int m_nPanelIndex;

	public	UIPanel m_Panel;
	public	GameObject m_GameObj;
	public	int		m_nCurrentGameObject;

	public int	m_nPageCount;
	
	public  int m_nCurrentPanel = 1;
	public  float m_nPageLength	= 360;
	public  float m_nMoveSpeed	= 16;

	public	string m_strMoveObjName;

	/// <summary>
	/// Frame numbers in strip order: element 0 is the leftmost frame and element 2 the rightmost;
	/// DisposeLeft moves element 0 to the far right and rotates up, DisposeRight moves element 2 to
	/// the far left and rotates down.
	/// </summary>
	public	int[]	m_nMoveIndex = {0, 1, 2};
	private string[] m_nMovePos = new string[]
	{
		"012",
		"012",
		"120",
		"201",
		"012",
		"120",
		"201",
		"012",
		"120",
		"201",
		"012",
		"012",
	};
	/// <summary>
	/// Smallest total drag, in pixels, that flips a page on a slow swipe; shorter slow drags glide
	/// back to the current page.
	/// </summary>
	public float m_nBoundary = 100.0f;

	public	GameObject	target;
	public	string		functionName1;
	public	string		functionName2;
	
	private Vector3 m_nLastMousePos;
	private Vector3 m_nStartPos;
	private float	m_nMoveLength;
	
	private float	m_nStartTime;
	private bool	m_nFastMove;
	
	private MOVE_STATE m_MoveState	= MOVE_STATE.NONE;
	private enum MOVE_STATE //状态
	{
		NONE		= 0,
		CLICK		= 1,	// 点击
		DRAG		= 2,	// 拖拽
		GLIDE		= 3,	// 滑动
		MOUSEUP		= 4,
	}
	
	Vector4			panelClipRange;
	/// <summary>
	/// Panels 4 and 5 do not set page length, speed or page count, and only panel 2 sets
	/// m_nPageCount, so those values come from the serialized fields; any other index changes none
	/// of them.
	/// </summary>
	void Awake()
	{
		target = GameObject.Find("Anchor");
		if(m_nPanelIndex == 0){
			m_GameObj = GameObject.Find("MosaicPanel/AllFrame");
			m_Panel	= m_GameObj.GetComponent<UIPanel>();
			m_nPageLength = 510.0f;
			m_nMoveSpeed  = 32.0f;
			m_nBoundary	  = 150.0f;
			functionName1 = "MosaicPanelPagingData";
			functionName2 = "MosaicPanelPage";
			m_strMoveObjName = "MosaicPanel/Frame";
		}
		else if(m_nPanelIndex == 1){
			m_GameObj = GameObject.Find("GemPanel/AllFrame");
			m_Panel	= m_GameObj.GetComponent<UIPanel>();
			m_nPageLength = 680.0f;
			m_nMoveSpeed  = 32.0f;
			m_nBoundary	  = 220.0f;
			functionName1 = "GemPanelPagingData";
			functionName2 = "GemPanelPage";
			m_strMoveObjName = "GemPanel/Frame";
		}
		else if(m_nPanelIndex == 2){
			m_nPageCount = 4;
			m_GameObj = GameObject.Find("BagPanel/AllFrame");
			m_Panel	= m_GameObj.GetComponent<UIPanel>();
			m_nPageLength = 510.0f;
			m_nMoveSpeed  = 32.0f;
			m_nBoundary	  = 100.0f;
			functionName1 = "ShowBagPagingData";
			functionName2 = "ShowBagPage";
			m_strMoveObjName = "BagPanel/Frame";
		}
		else if(m_nPanelIndex == 3){
			m_GameObj = GameObject.Find("MagicPanel_AllFrame");
			m_Panel	= m_GameObj.GetComponent<UIPanel>();
			m_nPageLength = 270.0f;
			m_nMoveSpeed  = 32.0f;
			m_nBoundary	  = 120.0f;
			functionName1 = "ShowMagicPagingDate";
			functionName2 = "ShowMagicPage";
			m_strMoveObjName = "MagicPanel_Frame";
		}
		else if (m_nPanelIndex == 4)
		{
			m_GameObj = GameObject.Find("SelectMovePanel");
			m_Panel = m_GameObj.GetComponent<UIPanel>();
			m_nBoundary = 120.0f;
			functionName1 = "ShowInstancePagingDate";
			functionName2 = "ShowInstancePage";
			m_strMoveObjName = "PanelFrame";
		}
		else if (m_nPanelIndex == 5)
		{
			m_GameObj = GameObject.Find("SelectMovePanel");
			m_Panel = m_GameObj.GetComponent<UIPanel>();
			m_nBoundary = 120.0f;
			functionName1 = "ShowEliteInstancePagingDate";
			functionName2 = "ShowEliteInstancePage";
			m_strMoveObjName = "PanelFrame";
		}

		// Only the current frame keeps its colliders enabled, so touches reach just the visible
		// page.
		ConcelBoxCollider(m_nCurrentGameObject);
		// Snapshot of the unscrolled clip range; every snap rebuilds the clip range from it plus a
		// whole number of pages.
		panelClipRange = m_Panel.clipRange;
	}

	/// <summary>
	/// True only while gliding, not during a drag.
	/// </summary>
	public bool IsMoving()
	{
		if (m_MoveState == MOVE_STATE.GLIDE) {
			return true;
		}
		return false;
	}

	void Update ()
	{
		switch (m_MoveState) {
		case MOVE_STATE.NONE :
			// Only presses over objects tagged "Move" or "Drag" start a swipe.
			if(Input.GetMouseButtonDown(0) && UICamera.lastHit.transform != null)
			{
				if(UICamera.lastHit.transform.tag == "Move" || UICamera.lastHit.transform.tag == "Drag")
				{
					m_MoveState = MOVE_STATE.CLICK;
				}
			}
			break;
			
		case MOVE_STATE.CLICK :
			// Start position and time are recorded here, one frame after the press, and feed the
			// swipe length and fast-swipe test in MOUSEUP.
			m_nLastMousePos 	= Input.mousePosition;
			m_nStartPos			= Input.mousePosition;
			m_nStartTime		= Time.realtimeSinceStartup;
			if(Input.GetMouseButton(0))
			{
				m_MoveState = MOVE_STATE.DRAG;
			}
			break;
			
		case MOVE_STATE.DRAG :
			// Ending the drag here does not skip this frame's movement below; the state change
			// takes effect on the next Update.
			if(Input.GetMouseButtonUp(0))
			{
				m_MoveState = MOVE_STATE.MOUSEUP;
			}
				
			if(UICamera.lastHit.transform == null || (UICamera.lastHit.transform.tag != "Move" && UICamera.lastHit.transform.tag != "Drag"))
			{
				m_MoveState = MOVE_STATE.MOUSEUP;
			}
				
			Vector3 nCurPos = Input.mousePosition;
			// Deltas under 10 pixels are ignored and m_nLastMousePos is kept, so slow motion
			// builds up until it passes 10 and then moves at once.
			float moveLength = nCurPos.x - m_nLastMousePos.x;
			//如果滑动距离小于10则什么也不做
			if(Mathf.Abs(moveLength) < 10) break;
				
			m_GameObj.transform.localPosition += new Vector3(moveLength, 0, 0);
			// The clip range moves by the opposite amount, keeping the visible window in place
			// while the content slides under it.
			m_Panel.clipRange += new Vector4(-moveLength, 0, 0, 0);
			m_nLastMousePos	= Input.mousePosition;
			break;
			
		case MOVE_STATE.GLIDE :
			// A fast swipe flips on more than 15 pixels either way, ignoring m_nBoundary; a
			// negative length (dragged left) goes to the next page, a positive one to the previous
			// page.
			if(m_nFastMove)
			{
				if(m_nMoveLength > 15)
				{
					DisposeRight();
				}
				else if(m_nMoveLength < -15)
				{
					DisposeLeft();
				}
				else if(m_nMoveLength > 0)
				{
					DisposeGlid(1);
				}
				else
				{
					DisposeGlid(0);
				}
			}
			else
			{
				if(m_nMoveLength <= -m_nBoundary)
				{
					DisposeLeft();
				}
				else if(m_nMoveLength < 0 && m_nMoveLength > -m_nBoundary)
				{
					DisposeGlid(0);
				}
				else if(m_nMoveLength > 0 && m_nMoveLength < m_nBoundary)
				{
					DisposeGlid(1);
				}
				else if(m_nMoveLength >= m_nBoundary)
				{
					DisposeRight();
				}
				else
				{
					// Reached only when the drag length is exactly 0.
					m_MoveState = MOVE_STATE.NONE;
				}
			}
			break;
		
		case MOVE_STATE.MOUSEUP :
			m_nFastMove = false;
			
			m_nMoveLength = Input.mousePosition.x - m_nStartPos.x;
			float currentTime = Time.realtimeSinceStartup;
			// Fast swipe: released within 0.2 seconds of the drag start and moved more than 5
			// pixels; e.g. 40 pixels in 0.1 s flips a page even though 40 is below m_nBoundary.
			if(m_nStartTime + 0.2f > currentTime && Mathf.Abs(m_nMoveLength) > 5)//快速拖动
			{
				m_nFastMove = true;
			}
			
			m_MoveState = MOVE_STATE.GLIDE;
			break;
		}
	}
	//滑动回位
	private void DisposeGlid(int flag)
	{
		// Glides back toward page m_nCurrentPanel's resting x of -(m_nCurrentPanel - 1) *
		// m_nPageLength, m_nMoveSpeed per frame, then snaps; e.g. page 2, length 510, x = -560:
		// -560 + 510 < 0, so x rises by 32 to -528 and -496, then the check fails and x snaps to
		// -510.
		float p = m_GameObj.transform.localPosition.x;
		if(flag == 0)//左滑动回位
		{
			if(p + (m_nCurrentPanel - 1) * m_nPageLength < 0)
			{
				m_GameObj.transform.localPosition	+= new Vector3(m_nMoveSpeed, 0, 0);
				m_Panel.clipRange += new Vector4(-m_nMoveSpeed, 0, 0, 0);
			}
			else
			{
				m_GameObj.transform.localPosition	= new Vector3(-(m_nCurrentPanel - 1) * m_nPageLength, 0, 0);
				m_Panel.clipRange = new Vector4(panelClipRange.x + (m_nCurrentPanel - 1) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
				m_MoveState = MOVE_STATE.NONE;
			}
		}
		else//右滑动回位
		{
			if(p + (m_nCurrentPanel - 1) * m_nPageLength > 0)
			{
				m_GameObj.transform.localPosition	+= new Vector3(-m_nMoveSpeed, 0, 0);
				m_Panel.clipRange += new Vector4(m_nMoveSpeed, 0, 0, 0);
			}
			else
			{
				m_GameObj.transform.localPosition	= new Vector3(-(m_nCurrentPanel - 1) * m_nPageLength, 0, 0);
				m_Panel.clipRange = new Vector4(panelClipRange.x + (m_nCurrentPanel - 1) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
				m_MoveState = MOVE_STATE.NONE;
			}
		}
	}
	//左移
	private void DisposeLeft()
	{
		float p = m_GameObj.transform.localPosition.x;
		if(m_nCurrentPanel < m_nPageCount)
		{
			// Slides left until x reaches -m_nCurrentPanel * m_nPageLength, the rest position of
			// the next page; the snap below removes any overshoot from the fixed step.
			if(p + m_nCurrentPanel * m_nPageLength > 0)
			{
				m_GameObj.transform.localPosition	+= new Vector3(-m_nMoveSpeed, 0, 0);
				m_Panel.clipRange += new Vector4(m_nMoveSpeed, 0, 0, 0);
			}
			else
			{
				// 坐标没有按照整页
				m_GameObj.transform.localPosition = new Vector3(-m_nCurrentPanel * m_nPageLength, 0, 0);
				m_Panel.clipRange = new Vector4(panelClipRange.x + m_nCurrentPanel * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
				m_nCurrentPanel ++;
				// Frame index wraps 0, 1, 2, 0 to follow the three frames.
				m_nCurrentGameObject ++;
				if (m_nCurrentGameObject == 3) {
					m_nCurrentGameObject = 0;
				}
				ConcelBoxCollider (m_nCurrentGameObject);
				target.SendMessage(functionName2, m_nCurrentPanel, SendMessageOptions.DontRequireReceiver);
				//移动某一页到BagPanel最后一位
				if(m_nCurrentPanel > 2 && m_nCurrentPanel < m_nPageCount)
				{
					// Pages sit at (page - 1) * m_nPageLength, so this places the leftmost frame
					// at the slot after the new current page; e.g. going from page 2 to 3 with
					// length 510 moves frame m_nMoveIndex[0] to x 1530, page 4's slot. It is
					// skipped when the new page is the last, because no later page exists.
					GameObject.Find(m_strMoveObjName + m_nMoveIndex[0]).transform.localPosition = 
						new Vector3(m_nPageLength * (m_nCurrentPanel), 0, 0);
					// The "0" prefix marks a forward refill for the named frame; the receiver on
					// target is expected to fill it with data.
					target.SendMessage(functionName1, "0" +m_nMoveIndex[0], SendMessageOptions.DontRequireReceiver);
					
					for(int i=0; i<3; ++i)
					{
						// Rotates the order so the moved frame becomes the rightmost: {0,1,2}
						// becomes {1,2,0}.
						m_nMoveIndex[i] ++;
						if(m_nMoveIndex[i] == 3)
						{
							m_nMoveIndex[i] = 0;
						}
					}
				}
				
				m_MoveState = MOVE_STATE.NONE;
			}
		}
		else // last page
		{
			// On the last page a left swipe only glides back to the current page.
			if(p + (m_nCurrentPanel - 1) * m_nPageLength < 0)
			{
				m_GameObj.transform.localPosition	+= new Vector3(m_nMoveSpeed, 0, 0);
				m_Panel.clipRange += new Vector4(-m_nMoveSpeed, 0, 0, 0);
			}
			else
			{
				// 坐标没有按照整页
				m_GameObj.transform.localPosition = new Vector3(-(m_nCurrentPanel - 1) * m_nPageLength, 0, 0);
				m_Panel.clipRange = new Vector4(panelClipRange.x + (m_nCurrentPanel - 1) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
				m_MoveState = MOVE_STATE.NONE;
			}
		}
	}
	//右移
	private void DisposeRight()
	{
		float p = m_GameObj.transform.localPosition.x;
		// On the first page a right swipe only glides back to x 0; if x is already at or below 0
		// it snaps right away.
		if(m_nCurrentPanel == 1) // first page
		{
			if(p + (m_nCurrentPanel - 1) * m_nPageLength > 0)
			{
				m_GameObj.transform.localPosition	+= new Vector3(-m_nMoveSpeed, 0, 0);
				m_Panel.clipRange += new Vector4(m_nMoveSpeed, 0, 0, 0);
			}
			else
			{
				// 坐标没有按照整页
				m_GameObj.transform.localPosition = new Vector3(-(m_nCurrentPanel - 1) * m_nPageLength, 0, 0);
				m_Panel.clipRange = new Vector4(panelClipRange.x + (m_nCurrentPanel - 1) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
				m_MoveState = MOVE_STATE.NONE;
			}
		}
		else
		{
			// Slides right until x reaches -(m_nCurrentPanel - 2) * m_nPageLength, the rest
			// position of the previous page.
			if(p + (m_nCurrentPanel - 2) * m_nPageLength < 0)
			{
				m_GameObj.transform.localPosition	+= new Vector3(m_nMoveSpeed, 0, 0);
				m_Panel.clipRange += new Vector4(-m_nMoveSpeed, 0, 0, 0);
			}
			else
			{
				// 坐标没有按照整页
				m_GameObj.transform.localPosition = new Vector3(-(m_nCurrentPanel - 2) * m_nPageLength, 0, 0);
				m_Panel.clipRange = new Vector4(panelClipRange.x + (m_nCurrentPanel - 2) * m_nPageLength, panelClipRange.y, panelClipRange.z, panelClipRange.w);
				m_nCurrentPanel --;
				m_nCurrentGameObject --;
				if (m_nCurrentGameObject == -1) {
					m_nCurrentGameObject = 2;
				}
				ConcelBoxCollider (m_nCurrentGameObject);
				
				target.SendMessage(functionName2, m_nCurrentPanel, SendMessageOptions.DontRequireReceiver);
				//移动某一页到BagPanel第一位
				if(m_nCurrentPanel > 1 && m_nCurrentPanel < m_nPageCount - 1)
				{
					// Places the rightmost frame at the slot before the new current page,
					// (m_nCurrentPanel - 2) * m_nPageLength; skipped for the first page and the
					// last two, where the frames already line up.
					GameObject.Find(m_strMoveObjName + m_nMoveIndex[2]).transform.localPosition = 
						new Vector3(m_nPageLength * (m_nCurrentPanel-2), 0, 0);
					// The "1" prefix marks a backward refill of the named frame.
					target.SendMessage(functionName1, "1" +m_nMoveIndex[2], SendMessageOptions.DontRequireReceiver);
					
					// Reverse rotation so the moved frame becomes the leftmost: {1,2,0} becomes
					// {0,1,2}.
					for(int i=0; i<3; ++i)
					{
						m_nMoveIndex[i]--;
						if(m_nMoveIndex[i] == -1)
						{
							m_nMoveIndex[i] = 2;
						}
					}
				}
				
				m_MoveState = MOVE_STATE.NONE;
			}
		}
	}
	//关闭对应页的碰撞器
	public void ConcelBoxCollider(int n)
	{
		// Panels 4 and 5 leave colliders untouched.
		if (m_nPanelIndex == 4 || m_nPanelIndex == 5) {return;}
		for(int i=0; i<3; ++i)
		{
			// Missing frames are skipped, so panels with fewer than three frames still work.
			if(GameObject.Find(m_strMoveObjName + i) == null) continue;
			BoxCollider[] colliderArray = GameObject.Find(m_strMoveObjName + i).GetComponentsInChildren<BoxCollider>();
			foreach(BoxCollider collider in colliderArray)
			{	
				if( i ==n)
				{
					collider.enabled = true;
				}
				else
				{
					collider.enabled = false;
				}
			}
		}
	}
	//碰撞器打开后回到第一页
	public void Initialize()
	{
		// Puts the strip back on page 1 with frames at 0, L and 2L and the saved clip range; the
		// move state is not reset.
		m_nCurrentGameObject = 0;
		ConcelBoxCollider (0);

		m_nCurrentPanel		= 1;
		m_GameObj.transform.localPosition	= new Vector3(0, 0, 0);
		m_nMoveIndex 		= new int[]{0, 1, 2};
		
		for(int i=0; i<3; i++)
		{
			GameObject.Find(m_strMoveObjName+i).transform.localPosition = 
				new Vector3(0 + i * m_nPageLength, 0, 0);
		}
		m_Panel.clipRange = panelClipRange;
	}

	public void SetState(int state, int length, bool fast)
	{
		// The int is cast to MOVE_STATE, so 3 starts a glide; e.g. SetState(3, -200, false) on a
		// panel with boundary 150 flips to the next page.
		m_MoveState = (MOVE_STATE)state;
		m_nMoveLength = length;
		m_nFastMove = fast;
	}

	public string GetMovePos(int index)
	{
		Debug.Log ("index" + index);
		// Returns one of 12 fixed orderings of the digits 0, 1 and 2; an index outside 0 to 11
		// throws IndexOutOfRangeException.
		return m_nMovePos [index];
	}
	// imagic_ui_fashion内功显示出现bug
	public void MagicBugHandle() {
		// Only logs when a "MagicPanel(Clone)" object exists; nothing else changes.
		if (GameObject.Find ("MagicPanel(Clone)") != null) {
			Debug.Log ("打开内功面板状态");
		}
	}
}
