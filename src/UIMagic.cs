/*
 * Runs a Unity window with three tabs (XinFa, HuiGen and Training) that draw the player's magic
 * data and send upgrade requests. The XinFa and HuiGen tabs share a paged carousel of book frames,
 * and the Training tab has its own ring of seven books. Data is read from the game socket's magic
 * info (citta level, citta time, spirit levels, physique levels) and from its money and bag info,
 * then written into labels and sprites found by hierarchy path. Requests go out through
 * MagicHandle, and replies come back through ReceiveData after the static result fields are set.
 * Main_Open must run before any refresh or button handler, because it loads the window and caches
 * the transforms they use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMagic : MonoBehaviour
{
	/// <summary>
	/// Indexed by a template's m_nAttribute; the display code keeps only the first two characters
	/// of each entry, so an attribute value outside 0..18 throws.
	/// </summary>
	public static string[] BATTLE_PROPERTY =
	{
		"体质",
		"魔力",
		"威力",
		"坚韧",
		"灵巧",
		"当前生命",
		"生命上限",
		"当前魔法",
		"魔法上限",
		"攻击",
		"防御",
		"命中",
		"闪避",
		"暴击",
		"格挡",
		"暴击系数",
		"格挡系数",
		"穿透",
		"坚韧"
	};
	/// <summary>
	/// Records which confirmation prompt was shown last ("vip" or "normal"), so DeleteCittaTime
	/// knows which don't-ask-again flag a checked box should clear.
	/// </summary>
	private string currentTip;
	private GameSocket m_GameSocket;
	public GameObject m_MagicWindow;
	/// <summary>
	/// Bonus multiplier indexed by spirit level 0..10. ShowXinFaAttribute multiplies a stage's
	/// number by it, and ShowHuiGenPanelData shows it as a percentage; for example, level 2 gives
	/// 0.27, which is 27% or +27 on a number of 100.
	/// </summary>
	public static float[] HUIGENSHUXING = new float[]
	{
		0f,
		0.1f,
		0.27f,
		0.47f,
		0.69f,
		0.95f,
		1.25f,
		1.6f,
		2f,
		2.47f,
		3f
	};
	/// <summary>
	/// Tabs are hidden by moving them to y = 2000 and shown at y = 0. Several methods test
	/// localPosition.y == 0 to learn which tab is visible.
	/// </summary>
	private Transform TrainingPanel;
	/// <summary>
	/// Zero-based index of the book page shown in the carousel; each book covers eight consecutive
	/// citta levels.
	/// </summary>
	private int m_nMagicCurrentCitta;
	private Transform HuiGenEffect;
	private Transform SuccesEffect;
	private Transform TrainingPanelEffect;
	private Transform XinFaEffect;
	public long m_nCurrentCittaTimeLength;
	/// <summary>
	/// Remaining seconds of the running XinFa stage, counted down locally. While it is above zero,
	/// the server's citta level already includes the running stage, so the display code subtracts
	/// one to get the completed level.
	/// </summary>
	public int xinFaTime;
	private UILabel ConsumeTime;
	private UIFilledSprite BarLength;
	private Transform HuiGenPanel_Button;
	private Transform UpGradeButton;
	private UISprite UseCheckmark;
	private UISprite BuyCheckmark;
	private UIMove m_MagicUIMove;
	private GameObject m_SpiritPublicEffect;
	private GameObject m_SpiritSuccessEffect;
	private GameObject m_SpiritFaildEffect;
	private GameObject m_PhysiqueEffect;
	private GameObject m_CittaEffect;
	private GameObject m_CittaingEffect;
	private Transform MagicMove;
	private Transform XinFaPanel;
	private Transform HuiGenPanel;
	/// <summary>
	/// Screen position of the last press on the book ring; Vector3.zero means no press is pending.
	/// </summary>
	private Vector3 m_nMagicPhysiqueMousePos = Vector3.zero;
	/// <summary>
	/// Index 0..6 of the book at the front of the ring; it wraps in both directions, and only
	/// indices below 5 show training details.
	/// </summary>
	private int m_nMagicCurrentPhysique;
	/// <summary>
	/// Realtime stamp of the last countdown tick, used by Update to tick about once per second.
	/// </summary>
	private float m_nMagicTime;
	/// <summary>
	/// Don't-ask-again flags for the finish-now prompts; they are cleared by DeleteCittaTime when
	/// the prompt's checkbox was ticked.
	/// </summary>
	private bool showTrainningAtOnceTip_vip5 = true;
	private bool showTrainningAtOnceTip = true;
	/// <summary>
	/// Coin cost last shown on the HuiGen tab, checked again when the upgrade button is pressed.
	/// </summary>
	private int huiGenCon;
	private Transform HuiGenVariabel;
	/// <summary>
	/// Request results are stored in these statics before ReceiveData runs, and ReceiveData reads
	/// them from there.
	/// </summary>
	public static bool XINFAHANDLE_success;
	public static int XINFAHANDLE_nCostTime;
	public static int XINFAHANDLE_xinFaTime;
	public static int XINFAHANDLE_flag;
	public static int HUIGENHANDLE_flag;
	public static bool LIANTIHANDLE_success;
	/// <summary>
	/// Local positions of the seven ring slots; TransformPoint turns them into world targets for
	/// iTween. Slot 3 is the one scaled to full size.
	/// </summary>
	private static Vector3[] TRAINING_POS = new Vector3[]
	{
		new Vector3(-73f, 177f, 0f),
		new Vector3(-284f, 72f, 0f),
		new Vector3(-350f, -91f, 0f),
		new Vector3(12f, -71f, 0f),
		new Vector3(344f, -88f, 0f),
		new Vector3(274f, 80f, 0f),
		new Vector3(97f, 174f, 0f)
	};
	private void Start()
	{
		// Every other method reads the cached socket, so this must run before any of them.
		this.m_GameSocket = MainScript.m_GameSocket;
	}
	private void Update()
	{
		// A press on a collider tagged trainbody only records the mouse position; the drag is
		// resolved on release.
		if (Input.GetMouseButtonDown(0) && UICamera.lastHit.transform != null && UICamera.lastHit.transform.tag == "trainbody")
		{
			this.Magic_Training_Event();
		}
		// A release is handled only when a press was recorded and the Training tab is visible.
		if (Input.GetMouseButtonUp(0) && this.m_nMagicPhysiqueMousePos != Vector3.zero && this.TrainingPanel.localPosition.y == 0f)
		{
			this.DisposeMagicPanelMouseUp();
		}
		// The countdown advances only while the window is open, time is left and the shown page is
		// the book being trained. While another page is shown, the countdown and the ring spin
		// pause until the player pages back or updateMagic reloads the time.
		if (this.m_MagicWindow != null && this.m_MagicWindow.activeSelf && this.xinFaTime > 0 && this.ComputeMagicEffecting())
		{
			float realtimeSinceStartup = Time.realtimeSinceStartup;
			// Uses unscaled real time. Resetting the stamp to now means a long frame still removes
			// only one second: a 2.5-second gap ticks once.
			if (realtimeSinceStartup - this.m_nMagicTime >= 1f)
			{
				this.UpdateMagicTime();
				this.m_nMagicTime = Time.realtimeSinceStartup;
			}
			if (this.m_CittaEffect != null)
			{
				// Spins the ring effect one degree per frame while training runs.
				this.m_CittaEffect.transform.localEulerAngles += new Vector3(0f, 0f, 1f);
			}
		}
	}
	/// <summary>
	/// Tests whether the shown page is the book holding the running stage. Levels 8k map to page
	/// k-1 and levels 8k+r (r &gt; 0) map to page k; for example, level 16 gives page 1 and level
	/// 17 gives page 2, which equals (level-1)/8 for positive levels.
	/// </summary>
	private bool ComputeMagicEffecting()
	{
		int nCittaLevel = this.m_GameSocket.m_MagicMessage.magicInfo.m_nCittaLevel;
		if (nCittaLevel % 8 == 0)
		{
			return this.m_nMagicCurrentCitta + 1 == nCittaLevel / 8;
		}
		return this.m_nMagicCurrentCitta == nCittaLevel / 8;
	}
	/// <summary>
	/// Loads the window prefab only the first time; later calls reuse it but look up all child
	/// transforms again. The open request is sent before the lookups finish, and its reply reaches
	/// updateMagic through ReceiveData. The ring index is reset to 0 so that it matches a freshly
	/// loaded ring.
	/// </summary>
	public void Main_Open()
	{
		if (null == this.m_MagicWindow)
		{
			this.m_MagicWindow = LoadResources.GetResourceObject("Windows/MagicPanel", MainScript.GetAnchor.transform);
			MainScript.SetCurOpenUI(this.m_MagicWindow);
		}
		this.MagicMove = this.m_MagicWindow.transform.Find("MagicPanel_MagicMove");
		this.XinFaPanel = this.m_MagicWindow.transform.Find("MagicPanel_XinFaPanel");
		this.HuiGenPanel = this.m_MagicWindow.transform.Find("MagicPanel_HuiGenPanel");
		this.TrainingPanel = this.m_MagicWindow.transform.Find("MagicPanel_TrainingPanel");
		this.TrainingPanelEffect = this.TrainingPanel.FindChild("TrainingPanelEffect");
		this.XinFaEffect = this.m_MagicWindow.transform.FindChild("XinFaEffect");
		MainScript.GetAnchor.GetComponent<MagicHandle>().SendOpenMagic();
		this.m_MagicWindow.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.m_CittaEffect = this.XinFaPanel.transform.Find("XinFaPanelBg/XinfaPanelRoundEffect").gameObject;
		this.HuiGenEffect = this.m_MagicWindow.transform.FindChild("HuiGenEffect");
		this.SuccesEffect = this.m_MagicWindow.transform.FindChild("SuccesEffect");
		this.ConsumeTime = this.XinFaPanel.Find("Variable/ConsumeTime").GetComponent<UILabel>();
		this.BarLength = this.XinFaPanel.Find("Variable/BarLength").GetComponent<UIFilledSprite>();
		this.HuiGenPanel_Button = this.HuiGenPanel.FindChild("HuiGenPanel_Button");
		this.UpGradeButton = this.HuiGenPanel_Button.FindChild("UpGradeButton");
		this.UseCheckmark = this.HuiGenPanel_Button.FindChild("UseAmuletButton/UseCheckmark").GetComponent<UISprite>();
		this.BuyCheckmark = this.HuiGenPanel_Button.FindChild("BuyAmuletButton/BuyCheckmark").GetComponent<UISprite>();
		this.m_nMagicCurrentPhysique = 0;
	}
	public void updateMagic()
	{
		// Does nothing while the window is closed, so a late server reply after closing is
		// ignored.
		if (null != this.m_MagicWindow)
		{
			this.InitializeMagicDate();
			this.ShowMagicPanelData();
		}
	}
	/// <summary>
	/// Plays the effect chosen by the server flag, adopts the server's remaining time and then
	/// redraws both tabs.
	/// </summary>
	public void xinfaMagicHandle(int XINFAHANDLE_flag, int XINFAHANDLE_xinFaTime)
	{
		this.PlayXinFaEffect(XINFAHANDLE_flag);
		this.xinFaTime = XINFAHANDLE_xinFaTime;
		this.ShowMagicPanelData();
	}
	/// <summary>
	/// Works out the current page from the server's citta level and lays out the three reusable
	/// carousel frames around it.
	/// </summary>
	public void InitializeMagicDate()
	{
		MagicType magicInfo = this.m_GameSocket.m_MagicMessage.magicInfo;
		// A negative server time is treated as no running stage.
		if (magicInfo.m_nCittaTime >= 0)
		{
			this.xinFaTime = magicInfo.m_nCittaTime;
		}
		else
		{
			this.xinFaTime = 0;
		}
		if (null == this.m_MagicUIMove)
		{
			this.m_MagicUIMove = this.MagicMove.GetComponent<UIMove>();
		}
		this.m_MagicUIMove.m_nPageCount = 12;
		int cittaLevel = magicInfo.m_nCittaLevel;
		// Drops the running stage so that the page reflects completed levels only.
		if (this.xinFaTime > 0 && magicInfo.m_nCittaLevel > 0)
		{
			cittaLevel--;
		}
		// There are 12 pages of 8 levels, so levels 96 and above would reach page 12. Subtracting
		// one keeps the index at 11 or below; for example, level 100 gives 12 - 1 = 11, and level
		// 20 gives page 2.
		if (cittaLevel >= 96)
		{
			this.m_nMagicCurrentCitta = cittaLevel / 8 - 1;
		}
		else
		{
			this.m_nMagicCurrentCitta = cittaLevel / 8;
		}
		UnityEngine.Debug.Log("m_nMagicCurrentCitta:" + this.m_nMagicCurrentCitta);
		// On the first page the carousel keeps the layout UIMove already has, and no frame
		// placement below runs.
		if (this.m_nMagicCurrentCitta == 0)
		{
			return;
		}
		// UIMove counts panels from one, while the page index counts from zero.
		this.m_MagicUIMove.m_nCurrentPanel = this.m_nMagicCurrentCitta + 1;
		string moveIndex;
		// GetMovePos returns a string of three digits, which the loop below parses into frame
		// indices. On the last page the previous page's layout is used, so no frame is needed past
		// the end.
		if (this.m_nMagicCurrentCitta + 1 == this.m_MagicUIMove.m_nPageCount && this.m_nMagicCurrentCitta > 1 && this.m_nMagicCurrentCitta != 12)
		{
			moveIndex = this.m_MagicUIMove.GetMovePos(this.m_nMagicCurrentCitta - 1);
		}
		else
		{
			moveIndex = this.m_MagicUIMove.GetMovePos(this.m_nMagicCurrentCitta);
		}
		// Each page is 270 units wide. The container moves left by page × 270, and the clip window
		// is centred at page × 270 + 140; for page 3 these are x = -810 and centre 950.
		this.m_MagicUIMove.m_GameObj.transform.localPosition = new Vector3((float)(-(float)this.m_nMagicCurrentCitta * 270f), 0f, 0f);
		this.m_MagicUIMove.m_Panel.clipRange = new Vector4((float)((float)this.m_nMagicCurrentCitta * 270f + 140f), -25f, 270f, 550f);
		// Places the three frames one page apart: at page-1, page and page+1, or at page-2, page-1
		// and page on the last page. On page 3 they sit at 540, 810 and 1080.
		for (int i = 0; i < 3; i++)
		{
			this.m_MagicUIMove.m_nMoveIndex[i] = int.Parse(moveIndex.Substring(i, 1));
			if (this.m_nMagicCurrentCitta > 0 && this.m_nMagicCurrentCitta != this.m_MagicUIMove.m_nPageCount - 1)
			{
				this.MagicMove.Find("MagicPanel_AllFrame/MagicPanel_Frame" + this.m_MagicUIMove.m_nMoveIndex[i]).transform.localPosition = new Vector3((float)((this.m_nMagicCurrentCitta - 1 + i) * 270), 0f, 0f);
			}
			else
			{
				this.MagicMove.Find("MagicPanel_AllFrame/MagicPanel_Frame" + this.m_MagicUIMove.m_nMoveIndex[i]).transform.localPosition = new Vector3((float)((this.m_nMagicCurrentCitta - 2 + i) * 270), 0f, 0f);
			}
		}
		// Chooses the frame that holds the current page: the middle one normally, or the third one
		// on the last page.
		if (this.m_nMagicCurrentCitta == 0)
		{
			this.m_MagicUIMove.m_nCurrentGameObject = this.m_MagicUIMove.m_nMoveIndex[0];
		}
		else if (this.m_nMagicCurrentCitta + 1 == this.m_MagicUIMove.m_nPageCount)
		{
			this.m_MagicUIMove.m_nCurrentGameObject = this.m_MagicUIMove.m_nMoveIndex[2];
		}
		else
		{
			this.m_MagicUIMove.m_nCurrentGameObject = this.m_MagicUIMove.m_nMoveIndex[1];
		}
		this.m_MagicUIMove.ConcelBoxCollider(this.m_MagicUIMove.m_nCurrentGameObject);
	}
	/// <summary>
	/// Resets the carousel and page, then destroys the window. Nulling the field turns updateMagic,
	/// ShowMagicPanelData and the Update countdown into no-ops until Main_Open reloads the window.
	/// </summary>
	public void Magic_CloseBt_Event(int index)
	{
		if (this.m_MagicUIMove != null)
		{
			this.m_MagicUIMove.Initialize();
		}
		this.m_nMagicCurrentCitta = 0;
		if (this.m_MagicWindow != null)
		{
			UnityEngine.Object.Destroy(this.m_MagicWindow);
			this.m_MagicWindow = null;
		}
		Resources.UnloadUnusedAssets();
		GC.Collect();
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002", false, 1f);
	}
	private void Magic_XinFaBt_Event(int index)
	{
		// Moving the training panel to y = 2000 hides it, which also stops Update from handling
		// ring releases.
		this.TrainingPanel.localPosition = new Vector3(0f, 2000f, 0f);
		this.MagicMove.transform.localPosition = new Vector3(129f, -44f, 0f);
		this.HuiGenPanel.localPosition = new Vector3(0f, 2000f, 0f);
		this.XinFaPanel.transform.localPosition = Vector3.zero;
		// Flag 1 fills the frames with XinFa values; flag 0 fills them with HuiGen values.
		this.ShowMagicPublicData(1);
	}
	private void Magic_HuiGenBt_Event(int index)
	{
		this.TrainingPanel.localPosition = new Vector3(0f, 2000f, 0f);
		this.MagicMove.transform.localPosition = new Vector3(129f, -44f, 0f);
		this.HuiGenPanel.localPosition = new Vector3(90f, 0f, 0f);
		this.XinFaPanel.localPosition = new Vector3(0f, 2000f, 0f);
		this.ShowMagicPublicData(0);
		// Destroying the running-stage effect makes Unity's null check succeed, so PlayXinFaEffect
		// loads a new copy the next time it is needed.
		if (this.m_CittaingEffect != null)
		{
			UnityEngine.Object.Destroy(this.m_CittaingEffect);
		}
	}
	/// <summary>
	/// Redraws the tab panel, then fills the three frames around the current page. The
	/// frame-to-page mapping must match InitializeMagicDate's placement: on the first page frames
	/// 0, 1 and 2 get pages 0, 1 and 2; on the last page frames 2, 1 and 0 get page, page-1 and
	/// page-2; otherwise frames 1, 0 and 2 get page, page-1 and page+1.
	/// </summary>
	private void ShowMagicPublicData(int flag)
	{
		UnityEngine.Debug.Log("m_nMagicCurrentCitta " + this.m_nMagicCurrentCitta);
		if (this.m_nMagicCurrentCitta == 0)
		{
			if (flag == 1)
			{
				this.ShowXinFaPanelData();
			}
			else
			{
				this.ShowHuiGenPanelData();
			}
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[0], this.m_nMagicCurrentCitta);
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[1], this.m_nMagicCurrentCitta + 1);
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[2], this.m_nMagicCurrentCitta + 2);
		}
		else if (this.m_MagicUIMove.m_nPageCount == this.m_nMagicCurrentCitta + 1)
		{
			if (flag == 1)
			{
				this.ShowXinFaPanelData();
			}
			else
			{
				this.ShowHuiGenPanelData();
			}
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[2], this.m_nMagicCurrentCitta);
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[1], this.m_nMagicCurrentCitta - 1);
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[0], this.m_nMagicCurrentCitta - 2);
		}
		else
		{
			if (flag == 1)
			{
				this.ShowXinFaPanelData();
			}
			else
			{
				this.ShowHuiGenPanelData();
			}
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[1], this.m_nMagicCurrentCitta);
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[0], this.m_nMagicCurrentCitta - 1);
			this.ShowMagicPublic(flag, this.m_MagicUIMove.m_nMoveIndex[2], this.m_nMagicCurrentCitta + 1);
		}
	}
	/// <summary>
	/// Draws one book's eight nodes in one frame. Node i of book b is level b × 8 + i, which is
	/// compared with the completed level. Equal means current (blue line), lower means done
	/// (yellow), and higher means not reached (gray). For example, with level 19 and no running
	/// stage, book 2 shows nodes 16 to 18 as done, 19 as current and the rest as gray.
	/// </summary>
	private void ShowMagicPublic(int flag, int index, int book)
	{
		MagicType magicInfo = this.m_GameSocket.m_MagicMessage.magicInfo;
		Transform tran = this.MagicMove.Find("MagicPanel_AllFrame/MagicPanel_Frame" + index + "/MagicPanel_UISprite");
		int cittaLevel = magicInfo.m_nCittaLevel;
		// Subtracts the running stage, as the other views do, so the running stage is drawn as the
		// current node rather than as done.
		if (this.xinFaTime > 0)
		{
			cittaLevel--;
		}
		for (int i = 0; i < 8; i++)
		{
			if (book * 8 + i == cittaLevel)
			{
				// Node 0 has no connecting line before it, so only later nodes get a line sprite.
				if (i > 0)
				{
					tran.Find(string.Concat(new object[]
					{
						"Magic",
						index,
						"Item",
						i + 1,
						"/line"
					})).GetComponent<UISprite>().spriteName = "line_blue";
				}
				tran.Find(string.Concat(new object[]
				{
					"Magic",
					index,
					"Item",
					i + 1,
					"/Magic",
					index,
					"ItemDot",
					i + 1
				})).GetComponent<UISprite>().spriteName = "cir_01";
				this.ShowXinFaAttribute(flag, index, i, book, tran);
			}
			else if (book * 8 + i < cittaLevel)
			{
				this.ShowXinFaAttribute(flag, index, i, book, tran);
				tran.Find(string.Concat(new object[]
				{
					"Magic",
					index,
					"Item",
					i + 1,
					"/Magic",
					index,
					"ItemDot",
					i + 1
				})).GetComponent<UISprite>().spriteName = "cir_03";
				if (i > 0)
				{
					tran.Find(string.Concat(new object[]
					{
						"Magic",
						index,
						"Item",
						i + 1,
						"/line"
					})).GetComponent<UISprite>().spriteName = "line_yellow";
				}
			}
			else
			{
				this.ShowXinFaAttribute(flag, index, i, book, tran);
				tran.Find(string.Concat(new object[]
				{
					"Magic",
					index,
					"Item",
					i + 1,
					"/Magic",
					index,
					"ItemDot",
					i + 1
				})).GetComponent<UISprite>().spriteName = "cir_02";
				if (i > 0)
				{
					tran.Find(string.Concat(new object[]
					{
						"Magic",
						index,
						"Item",
						i + 1,
						"/line"
					})).GetComponent<UISprite>().spriteName = "line_gray";
				}
			}
		}
		// Meridian keys start at one, so book × 8 + 1 is the book's first stage; that stage's name
		// and the icon found by type title the frame.
		BaseMeridianTemplate baseMeridianTemplate = MainScript.GetDataBase.meridian[book * 8 + 1];
		tran.Find("CurrentXinFaIcon").GetComponent<UISprite>().spriteName = this.GetXinFaBook(book);
		string bookName = string.Empty;
		// Puts each character of the name on its own line to make a vertical title.
		for (int j = 0; j < baseMeridianTemplate.m_nName.Length; j++)
		{
			if (j == 0)
			{
				bookName = baseMeridianTemplate.m_nName[j].ToString();
			}
			else
			{
				bookName = bookName + "\n" + baseMeridianTemplate.m_nName[j];
			}
		}
		tran.Find("CurrentXinFaName").GetComponent<UILabel>().text = bookName;
	}
	/// <summary>
	/// Writes one node's label. The bonus is the stage number times the multiplier for the book's
	/// spirit level. For example, a number of 40 at spirit level 3 gives 40 × 0.47 = 18.8, rounded
	/// to 19. The XinFa tab shows the sum (+59), while the HuiGen tab shows +40 followed by a
	/// separate green +19.
	/// </summary>
	private void ShowXinFaAttribute(int flag, int index, int i, int book, Transform tran)
	{
		int spiritLevel = (int)this.m_GameSocket.m_MagicMessage.magicInfo.m_nSpiritLevel[book];
		BaseMeridianTemplate baseMeridianTemplate = MainScript.GetDataBase.meridian[book * 8 + i + 1];
		// A missing template is logged and the node's label keeps its old text.
		if (baseMeridianTemplate == null)
		{
			UnityEngine.Debug.LogError("心法错误: " + (book * 8 + i + 1));
			return;
		}
		UnityEngine.Debug.LogWarning("huiGenGrade" + spiritLevel);
		// Mathf.Round sends an exact .5 to the even neighbour, so a bonus of 2.5 shows as 2.
		float bonus = (float)baseMeridianTemplate.m_nNumber * UIMagic.HUIGENSHUXING[spiritLevel];
		if (flag == 1)
		{
			tran.Find(string.Concat(new object[]
			{
				"Magic",
				index,
				"Item",
				i + 1
			})).GetComponentInChildren<UILabel>().text = "[eff600] " + UIMagic.BATTLE_PROPERTY[baseMeridianTemplate.m_nAttribute].Substring(0, 2) + "+" + ((float)baseMeridianTemplate.m_nNumber + Mathf.Round(bonus));
		}
		else
		{
			tran.Find(string.Concat(new object[]
			{
				"Magic",
				index,
				"Item",
				i + 1
			})).GetComponentInChildren<UILabel>().text = string.Concat(new object[]
			{
				"[eff600] ",
				UIMagic.BATTLE_PROPERTY[baseMeridianTemplate.m_nAttribute].Substring(0, 2),
				"+",
				baseMeridianTemplate.m_nNumber,
				"[-][32b432]+",
				Mathf.Round(bonus)
			});
		}
	}
	/// <summary>
	/// Scans the meridian table for the first template whose type equals the book index plus one
	/// and returns its icon name. If no template matches, it returns an empty string.
	/// </summary>
	private string GetXinFaBook(int index)
	{
		string icon = string.Empty;
		foreach (KeyValuePair<int, BaseMeridianTemplate> entry in MainScript.GetDataBase.meridian)
		{
			if (entry.Value.m_nType == index + 1)
			{
				icon = entry.Value.m_nIcon;
				break;
			}
		}
		return icon;
	}
	private void Magic_TrainingBt_Event(int index)
	{
		// Hides the carousel and both book tabs. The ring is then turned to the first book not yet
		// maxed, starting from wherever it stands.
		this.MagicMove.localPosition = new Vector3(0f, 2000f, 0f);
		this.TrainingPanel.localPosition = Vector3.zero;
		this.XinFaPanel.localPosition = new Vector3(0f, 2000f, 0f);
		this.HuiGenPanel.localPosition = new Vector3(0f, 2000f, 0f);
		if (this.m_CittaingEffect != null)
		{
			UnityEngine.Object.Destroy(this.m_CittaingEffect);
		}
		this.sortFirstBook();
		this.ShowPhysiquePanel();
	}
	/// <summary>
	/// Flag 0 is used only while the HuiGen tab is at y = 0; the XinFa and Training tabs both get
	/// flag 1. The ring and the currency counters are always refreshed as well.
	/// </summary>
	public void ShowMagicPanelData()
	{
		if (null == this.m_MagicWindow)
		{
			return;
		}
		if (this.HuiGenPanel.localPosition.y == 0f)
		{
			this.ShowMagicPublicData(0);
		}
		else
		{
			this.ShowMagicPublicData(1);
		}
		this.ShowPhysiquePanel();
		this.ShowMagicSilverAndCulure();
		this.ShowMagicAllPage();
	}
	/// <summary>
	/// Fills the XinFa panel by comparing the shown page with the book of the completed level. The
	/// same book shows the next stage's cost, time and action button; an earlier book shows the
	/// completed state; a later book shows the locked first stage.
	/// </summary>
	private void ShowXinFaPanelData()
	{
		MagicType magicInfo = this.m_GameSocket.m_MagicMessage.magicInfo;
		UnityEngine.Debug.Log(" xinFa " + this.xinFaTime);
		// Defaults to the shown book's first stage; this value is kept only in the locked-book
		// branch.
		BaseMeridianTemplate stage = MainScript.GetDataBase.meridian[this.m_nMagicCurrentCitta * 8 + 1];
		int cittaLevel = magicInfo.m_nCittaLevel;
		if (this.xinFaTime > 0)
		{
			cittaLevel--;
		}
		if (this.m_nMagicCurrentCitta == cittaLevel / 8)
		{
			this.XinFaPanel.localPosition = Vector3.zero;
			this.XinFaPanel.Find("XinFaPanelLabel/icon_clture").gameObject.SetActive(true);
			// Keys start at one, so completed level + 1 is the next stage; for example, 19
			// completed gives key 20.
			stage = MainScript.GetDataBase.meridian[cittaLevel + 1];
			// The cost is coloured yellow when the culture balance covers it and red otherwise.
			if (this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_CULTURE] >= stage.m_nCost)
			{
				this.XinFaPanel.Find("XinFaPanelLabel/ConsumeCount").GetComponent<UILabel>().text = "消耗魔素:        [ffe600]" + stage.m_nCost;
			}
			else
			{
				this.XinFaPanel.Find("XinFaPanelLabel/ConsumeCount").GetComponent<UILabel>().text = "消耗魔素:        [ff3232]" + stage.m_nCost;
			}
			// Converts seconds to HH:MM:SS; for example, 3725 seconds becomes 01:02:05.
			string stageTime = string.Format("{0:00}:{1:00}:{2:00}", stage.m_nTime / 3600, stage.m_nTime % 3600 / 60, stage.m_nTime % 3600 % 60);
			this.XinFaPanel.Find("XinFaPanel_TrainingButton").transform.localPosition = new Vector3(-157f, -194f, 0f);
			this.XinFaPanel.Find("vipLabel").localPosition = new Vector3(-153f, -244f, 0f);
			if (this.xinFaTime == 0)
			{
				this.XinFaPanel.Find("XinFaPanel_TrainingButton").GetComponentInChildren<UILabel>().text = "开始占星";
				this.ConsumeTime.text = "占星时间: " + stageTime;
				this.BarLength.fillAmount = 1f;
			}
			else
			{
				this.XinFaPanel.Find("XinFaPanel_TrainingButton").GetComponentInChildren<UILabel>().text = "马上完成";
				// Refreshing the time here shows the remaining time without changing the local
				// countdown.
				this.ConsumeTime.text = "占星时间: " + string.Format("{0:00}:{1:00}:{2:00}", this.xinFaTime / 3600, this.xinFaTime % 3600 / 60, this.xinFaTime % 3600 % 60);
				// The fill is the remaining time over the duration of the book's first stage; for
				// example, 1800 of 3600 gives 0.5.
				this.BarLength.fillAmount = (float)this.xinFaTime / (float)MainScript.GetDataBase.meridian[this.m_nMagicCurrentCitta * 8 + 1].m_nTime;
				this.PlayXinFaEffect(2);
			}
			// Reads the same key as the stage above, and only this read is null-checked before the
			// next stage's attribute label is written.
			BaseMeridianTemplate nextStage = MainScript.GetDataBase.meridian[cittaLevel + 1];
			if (nextStage != null)
			{
				this.XinFaPanel.Find("XinFaPanelLabel/XinAttribute").GetComponent<UILabel>().text = UIMagic.BATTLE_PROPERTY[nextStage.m_nAttribute].Substring(0, 2) + "+" + nextStage.m_nNumber;
			}
			this.XinFaPanel.Find("Variable/XinFaPrompt").GetComponent<UILabel>().text = string.Empty;
		}
		else if (this.m_nMagicCurrentCitta < cittaLevel / 8)
		{
			this.XinFaPanel.Find("XinFaPanelLabel/icon_clture").gameObject.SetActive(false);
			this.XinFaPanel.Find("XinFaPanelLabel/ConsumeCount").GetComponent<UILabel>().text = "[-]占星完成";
			this.ConsumeTime.text = " ";
			this.XinFaPanel.Find("XinFaPanel_TrainingButton").transform.localPosition = new Vector3(0f, 2000f, 0f);
			this.XinFaPanel.Find("vipLabel").localPosition = new Vector3(0f, 2000f, 0f);
			this.XinFaPanel.Find("Variable/XinFaPrompt").GetComponent<UILabel>().text = "占星完成";
			if (this.m_CittaingEffect != null && this.m_CittaingEffect.activeSelf)
			{
				this.m_CittaingEffect.SetActive(false);
			}
			this.BarLength.fillAmount = 1f;
		}
		else
		{
			if (this.m_CittaingEffect != null && this.m_CittaingEffect.activeSelf)
			{
				this.m_CittaingEffect.SetActive(false);
			}
			this.XinFaPanel.Find("XinFaPanelLabel/ConsumeCount").GetComponent<UILabel>().text = "消耗魔素:        [ffe600]" + stage.m_nCost;
			this.XinFaPanel.Find("XinFaPanelLabel/XinAttribute").GetComponent<UILabel>().text = UIMagic.BATTLE_PROPERTY[stage.m_nAttribute].Substring(0, 2) + "+" + stage.m_nNumber;
			this.XinFaPanel.localPosition = Vector3.zero;
			this.ConsumeTime.text = string.Empty;
			this.XinFaPanel.Find("XinFaPanel_TrainingButton").localPosition = new Vector3(0f, 2000f, 0f);
			this.XinFaPanel.Find("vipLabel").localPosition = new Vector3(0f, 2000f, 0f);
			this.XinFaPanel.Find("Variable/XinFaPrompt").GetComponent<UILabel>().text = "开始占星";
			this.BarLength.fillAmount = 1f;
		}
	}
	/// <summary>
	/// Runs about once per second from Update and removes one second from the local countdown.
	/// </summary>
	private void UpdateMagicTime()
	{
		this.xinFaTime--;
		// At zero, the time is clamped to 0 and the XinFa tab, if visible, is redrawn in its idle
		// state. The spin is reset either way.
		if (0 >= this.xinFaTime)
		{
			UnityEngine.Debug.Log("心法修练结束 -------------");
			this.xinFaTime = 0;
			if (this.XinFaPanel.localPosition.y == 0f)
			{
				this.ShowMagicPanelData();
				this.m_CittaingEffect.SetActive(false);
			}
			this.m_CittaEffect.transform.localEulerAngles = Vector3.zero;
			return;
		}
		string timeText = "占星时间: " + string.Format("{0:00}:{1:00}:{2:00}", this.xinFaTime / 3600, this.xinFaTime % 3600 / 60, this.xinFaTime % 3600 % 60);
		// The label changes only while the running stage's page, (level-1)/8, is shown; for
		// example, level 17 updates page 2. The bar is updated on every tick.
		if (this.m_nMagicCurrentCitta == (this.m_GameSocket.m_MagicMessage.magicInfo.m_nCittaLevel - 1) / 8)
		{
			this.ConsumeTime.text = timeText;
		}
		this.BarLength.fillAmount = (float)this.xinFaTime / (float)MainScript.GetDataBase.meridian[this.m_nMagicCurrentCitta * 8 + 1].m_nTime;
	}
	/// <summary>
	/// Flag 1 plays a one-second spin. Flag 2 loads the running-stage effect on first use and
	/// replays it. Any other flag hides that effect and resets the ring rotation.
	/// </summary>
	public void PlayXinFaEffect(int flag)
	{
		UnityEngine.Debug.Log("XinFaEffectflag" + flag);
		if (flag == 1)
		{
			this.MagicGameObjeRoto();
		}
		else if (flag == 2)
		{
			if (null == this.m_CittaingEffect)
			{
				this.m_CittaingEffect = this.LoadEffect("XingPanXiuLian", this.XinFaEffect);
			}
			this.PlayEffect(this.m_CittaingEffect, false);
		}
		else
		{
			this.m_CittaingEffect.SetActive(false);
			this.m_CittaEffect.transform.localEulerAngles = Vector3.zero;
		}
	}
	private void MagicGameObjeRoto()
	{
		// Adds 1800 degrees of z rotation over one second, which is five full turns.
		iTween.RotateAdd(this.m_CittaEffect, iTween.Hash(new object[]
		{
			"z",
			1800,
			"time",
			1
		}));
	}
	/// <summary>
	/// Instantiates a prefab from Resources under the given parent, 20 units in front of it on z.
	/// The UI layer is set on the root and its direct children only. The method returns null when
	/// the prefab or the parent is missing, so callers keep null and try loading again on the next
	/// call.
	/// </summary>
	private GameObject LoadEffect(string effectName, Transform fatherTran)
	{
		GameObject prefab = Resources.Load("Effects/suyg/" + effectName) as GameObject;
		if (null == prefab)
		{
			UnityEngine.Debug.LogError("特效加载失败: " + effectName);
			return null;
		}
		if (fatherTran == null)
		{
			return null;
		}
		GameObject effect = UnityEngine.Object.Instantiate(prefab) as GameObject;
		effect.transform.parent = fatherTran;
		effect.transform.localPosition = new Vector3(0f, 0f, -20f);
		effect.transform.localScale = new Vector3(1f, 1f, 1f);
		effect.layer = LayerMask.NameToLayer("UI");
		for (int i = 0; i < effect.transform.childCount; i++)
		{
			effect.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("UI");
		}
		return effect;
	}
	/// <summary>
	/// Deactivating and then reactivating the object lets components that start on enable run
	/// again, which restarts an effect that is already showing.
	/// </summary>
	private void PlayEffect(GameObject effectObj, bool resetFlag = false)
	{
		if (effectObj != null)
		{
			effectObj.SetActive(false);
			effectObj.SetActive(true);
		}
	}
	/// <summary>
	/// Fills the HuiGen panel for the shown book's spirit level. Each refresh resets the chosen
	/// scroll count to 0, so the probability text drops the scroll bonus.
	/// </summary>
	private void ShowHuiGenPanelData()
	{
		this.HuiGenVariabel = this.HuiGenPanel.Find("HuiGenPanel_Variabel");
		MagicType magicInfo = this.m_GameSocket.m_MagicMessage.magicInfo;
		BaseMeridianTemplate baseMeridianTemplate = MainScript.GetDataBase.meridian[this.m_nMagicCurrentCitta * 8 + 1];
		int spiritLevel = (int)magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta];
		this.HuiGenVariabel.Find("ConsumeAmulet").GetComponent<UILabel>().text = "0";
		this.HuiGenVariabel.Find("CurrentGrade").GetComponent<UILabel>().text = "(Lv" + spiritLevel + ")";
		// Pads the icon number to two digits; for example, page 0 uses icn_wdm_01 and page 9 uses
		// icn_wdm_10.
		if (this.m_nMagicCurrentCitta + 1 < 10)
		{
			this.HuiGenVariabel.Find("CurrentHuiGenIcon").GetComponent<UISprite>().spriteName = "icn_wdm_0" + (this.m_nMagicCurrentCitta + 1);
		}
		else
		{
			this.HuiGenVariabel.Find("CurrentHuiGenIcon").GetComponent<UISprite>().spriteName = "icn_wdm_" + (this.m_nMagicCurrentCitta + 1);
		}
		// The key is page × 10 + level + 1; for example, page 2 at level 3 gives key 24. When the
		// key is missing, the shown cost falls back to 0.
		int huigenKey = this.m_nMagicCurrentCitta * 10 + spiritLevel + 1;
		int costSilver = 0;
		if (MainScript.GetDataBase.huigen.ContainsKey(huigenKey))
		{
			BaseHuigenTemplate baseHuigenTemplate = MainScript.GetDataBase.huigen[huigenKey];
			costSilver = baseHuigenTemplate.m_nCostSilver;
		}
		// At level 0 the upgrade unlocks only after all eight stages of the book are done, meaning
		// the completed level is at least (page + 1) × 8. Page 1, for example, needs level 16.
		if (spiritLevel == 0)
		{
			this.HuiGenVariabel.Find("NextHuiGenAttribute").GetComponent<UILabel>().text = "下级效果  [32b432]+" + (float)UIMagic.HUIGENSHUXING[(int)(magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta] + 1)] * 100f + "%  ↑";
			this.HuiGenVariabel.Find("CurrentHuiGenAttribute").GetComponent<UILabel>().text = "未开始占星";
			int cittaLevel = magicInfo.m_nCittaLevel;
			if (this.xinFaTime > 0)
			{
				cittaLevel--;
			}
			if (cittaLevel <= (this.m_nMagicCurrentCitta + 1) * 8 - 1)
			{
				this.HuiGenVariabel.Find("SpendSivler").GetComponent<UILabel>().text = "[ff3232]请先学完" + baseMeridianTemplate.m_nName;
				this.SetMagicHuiGenBoxCollider(false);
			}
			else
			{
				UnityEngine.Debug.LogWarning("---------------------------");
				this.SetMagicHuiGenBoxCollider(true);
				if (this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN] >= costSilver)
				{
					this.HuiGenVariabel.Find("SpendSivler").GetComponent<UILabel>().text = "[32b432]花费金币: " + costSilver;
				}
				else
				{
					this.HuiGenVariabel.Find("SpendSivler").GetComponent<UILabel>().text = "[ff3232]花费金币: " + costSilver;
				}
				this.huiGenCon = costSilver;
			}
			this.ShowHuiGenUpProbability();
		}
		else if (spiritLevel == 10)
		{
			this.HuiGenVariabel.Find("NextHuiGenAttribute").GetComponent<UILabel>().text = "已满级";
			this.HuiGenVariabel.Find("CurrentHuiGenAttribute").GetComponent<UILabel>().text = baseMeridianTemplate.m_nName + "+" + (float)UIMagic.HUIGENSHUXING[(int)magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta]] * 100f + "%";
			this.HuiGenVariabel.Find("SpendSivler").GetComponent<UILabel>().text = string.Empty;
			this.HuiGenVariabel.Find("SuccessProbability1").GetComponent<UILabel>().text = string.Empty;
			this.HuiGenVariabel.Find("SuccessProbability2").GetComponent<UILabel>().text = string.Empty;
		}
		else
		{
			UnityEngine.Debug.Log("m_nMagicCurrentCitta" + this.m_nMagicCurrentCitta);
			this.HuiGenVariabel.Find("NextHuiGenAttribute").GetComponent<UILabel>().text = "下级效果  [008000]+" + (float)UIMagic.HUIGENSHUXING[(int)(magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta] + 1)] * 100f + "%  ↑";
			this.HuiGenVariabel.Find("CurrentHuiGenAttribute").GetComponent<UILabel>().text = baseMeridianTemplate.m_nName + "+" + (float)UIMagic.HUIGENSHUXING[(int)magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta]] * 100f + "%";
			if (this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN] >= costSilver)
			{
				this.HuiGenVariabel.Find("SpendSivler").GetComponent<UILabel>().text = "[008000]花费金币: " + costSilver;
			}
			else
			{
				this.HuiGenVariabel.Find("SpendSivler").GetComponent<UILabel>().text = "[ff3232]花费金币: " + costSilver;
			}
			this.huiGenCon = costSilver;
			this.SetMagicHuiGenBoxCollider(true);
			this.ShowHuiGenUpProbability();
		}
		// Counts the same bag item that the plus and minus buttons limit the scroll count by.
		this.HuiGenVariabel.Find("FragmentCount").GetComponent<UILabel>().text = this.m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50005).ToString();
	}
	private void SetMagicHuiGenBoxCollider(bool sure)
	{
		UnityEngine.Debug.LogWarning("设置按钮");
		if (sure)
		{
			this.SetButtonState(0, this.UpGradeButton);
		}
		else
		{
			this.SetButtonState(1, this.UpGradeButton);
		}
	}
	/// <summary>
	/// Type 0 enables the collider and uses the bright sprite; any other type uses the grey sprite
	/// and disables the collider, so the button stops taking clicks.
	/// </summary>
	private void SetButtonState(int type, Transform fathorTran)
	{
		if (type == 0)
		{
			UnityEngine.Debug.LogWarning("亮");
			fathorTran.GetComponent<BoxCollider>().enabled = true;
			fathorTran.GetComponentInChildren<UISlicedSprite>().spriteName = "btn_01";
		}
		else
		{
			UnityEngine.Debug.LogWarning("灰");
			fathorTran.GetComponentInChildren<UISlicedSprite>().spriteName = "btn_02";
			fathorTran.GetComponent<BoxCollider>().enabled = false;
		}
	}
	/// <summary>
	/// The base chance is 100 - 10 × spirit level, coloured red at 50% or below (levels 5 and up).
	/// Each chosen scroll adds 5%. For example, level 6 with 3 scrolls shows 40% and +15%. The
	/// count is parsed from the label text, so that text must stay an integer.
	/// </summary>
	private void ShowHuiGenUpProbability()
	{
		int scrollCount = int.Parse(this.HuiGenVariabel.Find("ConsumeAmulet").GetComponent<UILabel>().text);
		if (100 - (int)this.m_GameSocket.m_MagicMessage.magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta] * 10 <= 50)
		{
			this.HuiGenVariabel.Find("SuccessProbability1").GetComponent<UILabel>().text = "提升成功率:[ff0000]" + (100 - (int)this.m_GameSocket.m_MagicMessage.magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta] * 10) + "%";
		}
		else
		{
			this.HuiGenVariabel.Find("SuccessProbability1").GetComponent<UILabel>().text = "提升成功率:" + (100 - (int)this.m_GameSocket.m_MagicMessage.magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta] * 10) + "%";
		}
		this.HuiGenVariabel.Find("SuccessProbability2").GetComponent<UILabel>().text = "+" + scrollCount * 5 + "%(智慧秘卷)";
	}
	/// <summary>
	/// Books at indices 5 and 6 get only the prompt. For indices 0 to 4, the panel shows the next
	/// level's costs and the current level's attribute.
	/// </summary>
	public void ShowPhysiquePanel()
	{
		if (this.m_MagicWindow == null)
		{
			return;
		}
		this.ShowMagicSilverAndCulure();
		if (this.m_nMagicCurrentPhysique < 5)
		{
			Transform fullPanel = this.TrainingPanel.Find("TrainingPanel_Under/TrainingPanel_Full");
			Transform labelPanel = this.TrainingPanel.Find("TrainingPanel_Under/TrainingPanel_Label");
			int physiqueLevel = (int)this.m_GameSocket.m_MagicMessage.magicInfo.m_nPhysiqueLevel[this.m_nMagicCurrentPhysique];
			// Keys are book × 10 + level + 1, which points at the next level; for example, book 2
			// at level 4 reads key 25.
			int trainBodyKey = this.m_nMagicCurrentPhysique * 10 + physiqueLevel + 1;
			UnityEngine.Debug.Log("nPhysiqueNid:" + trainBodyKey);
			// At level 10 there is no next template, so the cost panel is hidden instead of being
			// read.
			if (physiqueLevel >= 10)
			{
				labelPanel.Find("NextTrainAttribute").GetComponent<UILabel>().text = "已满级";
				fullPanel.localPosition = new Vector3(0f, 2000f, 0f);
			}
			else
			{
				BaseTrainbodyTemplate nextTrainBody = MainScript.GetDataBase.trainBody[trainBodyKey];
				fullPanel.localPosition = new Vector3(0f, 0f, 0f);
				labelPanel.Find("NextTrainAttribute").GetComponent<UILabel>().text = "[ffffff]下层[-]  " + this.GetTrainingAttribute(nextTrainBody);
				if (this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_CULTURE] >= nextTrainBody.m_nExpand)
				{
					fullPanel.Find("ConsumeCount").GetComponent<UILabel>().text = nextTrainBody.m_nExpand.ToString();
				}
				else
				{
					fullPanel.Find("ConsumeCount").GetComponent<UILabel>().text = "[ff3232]" + nextTrainBody.m_nExpand;
				}
				if (this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN] >= nextTrainBody.m_nCost)
				{
					fullPanel.Find("ConsumeSilver").GetComponent<UILabel>().text = "[ffe600]" + nextTrainBody.m_nCost;
				}
				else
				{
					fullPanel.Find("ConsumeSilver").GetComponent<UILabel>().text = "[ff3232]" + nextTrainBody.m_nCost;
				}
			}
			// Steps back to the current level's key. Level 0 has no current level, so the first
			// level's key is reused, for example 21 for book 2.
			trainBodyKey--;
			if (physiqueLevel == 0)
			{
				trainBodyKey++;
			}
			BaseTrainbodyTemplate currentTrainBody = MainScript.GetDataBase.trainBody[trainBodyKey];
			// The unlock level is checked first, so a locked book shows its requirement even at
			// level 0.
			if (currentTrainBody.m_nOpen > this.m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel)
			{
				labelPanel.Find("CurrentTrainAttribute").GetComponent<UILabel>().text = "[ff3232]" + currentTrainBody.m_nOpen + "级可开始修炼";
			}
			else if (physiqueLevel == 0)
			{
				labelPanel.Find("CurrentTrainAttribute").GetComponent<UILabel>().text = "未没开始占星";
			}
			else
			{
				labelPanel.Find("CurrentTrainAttribute").GetComponent<UILabel>().text = this.GetTrainingAttribute(currentTrainBody);
			}
			labelPanel.Find("TrainingName").GetComponent<UILabel>().text = currentTrainBody.m_strName;
			labelPanel.Find("CurrentTrainCount").GetComponent<UILabel>().text = "(第" + physiqueLevel + "级)";
			this.TrainingPanel.Find("Prompt").localPosition = new Vector3(0f, 2000f, 0f);
			this.TrainingPanel.Find("TrainingPanel_Under").transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		else
		{
			this.TrainingPanel.Find("TrainingPanel_Under").transform.localPosition = new Vector3(0f, 2000f, 0f);
			this.TrainingPanel.Find("Prompt").localPosition = new Vector3(-245f, -257f, 0f);
		}
	}
	private void sortFirstBook()
	{
		// Turns the ring left once for each maxed book at the front, so the first book not yet at
		// level 10 comes to the front. If all are maxed, firstBook stays 0 and the ring does not move.
		int firstBook = 0;
		short[] nPhysiqueLevel = this.m_GameSocket.m_MagicMessage.magicInfo.m_nPhysiqueLevel;
		for (int i = 0; i < nPhysiqueLevel.Length; i++)
		{
			if (nPhysiqueLevel[i] < 10)
			{
				firstBook = i;
				break;
			}
		}
		for (int j = 0; j < firstBook; j++)
		{
			this.MoveBookToLeft();
		}
	}
	/// <summary>
	/// Returns the first positive stat in a fixed order (health, vitality, strong, stamina,
	/// dexterity); it returns an empty string if none is positive.
	/// </summary>
	private string GetTrainingAttribute(BaseTrainbodyTemplate physique)
	{
		if (physique.m_nHealth > 0)
		{
			return "体质 +" + physique.m_nHealth;
		}
		if (physique.m_nVitality > 0)
		{
			return "根骨 +" + physique.m_nVitality;
		}
		if (physique.m_nStrong > 0)
		{
			return "武力 +" + physique.m_nStrong;
		}
		if (physique.m_nStamina > 0)
		{
			return "耐力 +" + physique.m_nStamina;
		}
		if (physique.m_nDexterity > 0)
		{
			return "悟性 +" + physique.m_nDexterity;
		}
		return string.Empty;
	}
	/// <summary>
	/// Values above 99999 are shortened. Coin goes through RegularizationValue, while gold and
	/// culture show whole ten-thousands followed by a unit character; for example, 123456 shows as
	/// 12.
	/// </summary>
	private void ShowMagicSilverAndCulure()
	{
		Transform panelBg = this.m_MagicWindow.transform.Find("MagicPanelBg");
		int coin = (int)this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];
		if (coin > 99999)
		{
			panelBg.Find("SilerCount").GetComponent<UILabel>().text = MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().RegularizationValue(coin);
		}
		else
		{
			panelBg.Find("SilerCount").GetComponent<UILabel>().text = coin.ToString();
		}
		int gold = (int)this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD];
		if (gold > 99999)
		{
			panelBg.Find("goldCount").GetComponent<UILabel>().text = (gold / 10000).ToString() + "万";
		}
		else
		{
			panelBg.Find("goldCount").GetComponent<UILabel>().text = gold.ToString();
		}
		int culture = (int)this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_CULTURE];
		if (culture > 99999)
		{
			panelBg.Find("CultureCount").GetComponent<UILabel>().text = (culture / 10000).ToString() + "万";
		}
		else
		{
			panelBg.Find("CultureCount").GetComponent<UILabel>().text = culture.ToString();
		}
	}
	/// <summary>
	/// Marks the current page's dot and gives the other dots, up to the page count, the normal
	/// sprite.
	/// </summary>
	private void ShowMagicAllPage()
	{
		Transform pageDots = this.MagicMove.Find("PageCount");
		for (int i = 0; i < 12; i++)
		{
			Transform pageDot = pageDots.Find("MagicPanelPage" + i);
			if (this.m_nMagicCurrentCitta == i)
			{
				pageDot.GetComponent<UISprite>().spriteName = "pio_01";
			}
			else if (i < this.m_MagicUIMove.m_nPageCount)
			{
				pageDot.GetComponent<UISprite>().spriteName = "pio_02";
			}
			else
			{
				pageDot.transform.localPosition = new Vector3(0f, 2000f, 0f);
			}
		}
	}
	/// <summary>
	/// After a successful XinFa reply, the carousel turns to the next page only when no time
	/// remains, the panel is not the last one and the level is a multiple of 8. That is the case
	/// right after a book's eighth stage completes; for example, level 16 turns from panel 2.
	/// </summary>
	public void MagicSetPage()
	{
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			"xinFaTime:",
			this.xinFaTime,
			"m_MagicUIMove.m_nCurrentPanel:",
			this.m_MagicUIMove.m_nCurrentPanel,
			"m_nCittaLevel:",
			this.m_GameSocket.m_MagicMessage.magicInfo.m_nCittaLevel
		}));
		if (this.xinFaTime == 0 && this.m_MagicUIMove.m_nCurrentPanel > 0 && this.m_MagicUIMove.m_nCurrentPanel < this.m_MagicUIMove.m_nPageCount && this.m_GameSocket.m_MagicMessage.magicInfo.m_nCittaLevel % 8 == 0)
		{
			this.m_MagicUIMove.SetState(3, -20, true);
		}
		else
		{
			UnityEngine.Debug.Log("不翻页");
		}
	}
	/// <summary>
	/// Takes the carousel's one-based panel number, makes it the current page, redraws whichever
	/// tab is visible and re-centres the clip window with the same 270-unit formula.
	/// </summary>
	private void ShowMagicPage(int currentPanel)
	{
		UnityEngine.Debug.Log("currentPanel:" + currentPanel);
		this.m_nMagicCurrentCitta = currentPanel - 1;
		if (this.XinFaPanel.localPosition.y == 0f)
		{
			this.ShowXinFaPanelData();
		}
		else
		{
			this.ShowHuiGenPanelData();
		}
		this.m_MagicUIMove.m_Panel.clipRange = new Vector4((float)((float)this.m_nMagicCurrentCitta * 270f + 140f), -25f, 270f, 550f);
		UnityEngine.Debug.Log("m_nMagicCurrentCittam_nMagicCurrentCitta" + this.m_nMagicCurrentCitta);
		this.ShowMagicAllPage();
	}
	/// <summary>
	/// Re-applies the clip window for the current page without redrawing anything.
	/// </summary>
	public void MagicBugHandle()
	{
		this.m_MagicUIMove.m_Panel.clipRange = new Vector4((float)((float)this.m_nMagicCurrentCitta * 270f + 140f), -25f, 270f, 550f);
	}
	/// <summary>
	/// The argument's first character gives the direction and the rest gives a frame index. For
	/// example, "03" fills frame 3 with the next page; any other direction fills the frame with the
	/// previous page.
	/// </summary>
	private void ShowMagicPagingDate(string str)
	{
		UnityEngine.Debug.Log("str");
		int direction = int.Parse(str.Substring(0, 1));
		int bookNum = int.Parse(str.Substring(1, str.Length - 1));
		if (direction == 0)
		{
			if (this.XinFaPanel.transform.localPosition.y == 0f)
			{
				this.ShowMagicPublic(1, bookNum, this.m_nMagicCurrentCitta + 1);
			}
			else
			{
				this.ShowMagicPublic(0, bookNum, this.m_nMagicCurrentCitta + 1);
			}
		}
		else if (this.XinFaPanel.localPosition.y == 0f)
		{
			this.ShowMagicPublic(1, bookNum, this.m_nMagicCurrentCitta - 1);
		}
		else
		{
			this.ShowMagicPublic(0, bookNum, this.m_nMagicCurrentCitta - 1);
		}
	}
	/// <summary>
	/// Runs as the prompt's callback, found by method name, and is also called directly when
	/// prompts are off. A ticked checkbox clears the flag of the prompt that was shown. The gold
	/// cost is the remaining time rounded up to whole minutes: 125 seconds costs 3 and 120 seconds
	/// costs 2.
	/// </summary>
	public void DeleteCittaTime()
	{
		if (UIGamePromptHandle.m_ChooseTipWindow_checked)
		{
			if (this.currentTip == "vip")
			{
				this.showTrainningAtOnceTip_vip5 = false;
			}
			else
			{
				this.showTrainningAtOnceTip = false;
			}
		}
		// Resets the checkbox so that a later prompt does not inherit it.
		UIGamePromptHandle.m_ChooseTipWindow_checked = false;
		int goldCost = this.xinFaTime;
		if (goldCost <= 0)
		{
			return;
		}
		if (goldCost % 60 != 0)
		{
			goldCost = goldCost / 60 + 1;
		}
		else
		{
			goldCost /= 60;
		}
		// VIP level 5 or above skips the gold check and sends the finish request whatever the
		// balance.
		if (this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] >= goldCost || this.m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel >= 5)
		{
			MainScript.GetAnchor.GetComponent<MagicHandle>().SendXinfaHandle(1);
			UnityEngine.Debug.Log("马上完成");
		}
		else
		{
			MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
		}
	}
	/// <summary>
	/// With time left, the button finishes the stage now, going through a prompt or straight to
	/// DeleteCittaTime. With no time left, it starts the next stage, whose key is level + 1 and
	/// needs no adjustment because nothing is running.
	/// </summary>
	public void Magic_XinFaTrainingBt_Event(int index)
	{
		MagicType magicInfo = this.m_GameSocket.m_MagicMessage.magicInfo;
		if (this.xinFaTime > 0)
		{
			int goldCost = this.xinFaTime;
			UnityEngine.Debug.Log(goldCost);
			if (goldCost <= 0)
			{
				return;
			}
			if (goldCost % 60 != 0)
			{
				goldCost = goldCost / 60 + 1;
			}
			else
			{
				goldCost /= 60;
			}
			int vipLevel = (int)this.m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel;
			// The VIP prompt states a zero cost, matching DeleteCittaTime's skipped gold check for
			// that tier.
			if (vipLevel >= 5)
			{
				if (this.showTrainningAtOnceTip_vip5)
				{
					MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("[-]是否花费[ffe600]0钻石[-]立即完成", "DeleteCittaTime", true);
					this.currentTip = "vip";
				}
				else
				{
					this.DeleteCittaTime();
				}
			}
			else if (this.showTrainningAtOnceTip)
			{
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowChooseTipWindow("[-]是否花费[ffe600]" + goldCost + "钻石[-]立即完成", "DeleteCittaTime", true);
				this.currentTip = "normal";
			}
			else
			{
				this.DeleteCittaTime();
			}
		}
		else
		{
			BaseMeridianTemplate baseMeridianTemplate = MainScript.GetDataBase.meridian[magicInfo.m_nCittaLevel + 1];
			if (this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_CULTURE] < baseMeridianTemplate.m_nCost)
			{
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("魔素不够", null, null);
			}
			else
			{
				MainScript.GetAnchor.GetComponent<MagicHandle>().SendXinfaHandle(0);
			}
		}
	}
	/// <summary>
	/// Checks the maximum level and the coin cost shown at the last refresh. The checkbox states
	/// are turned into 0 or 1, and the request is sent with the page, scroll count and both flags
	/// narrowed to short.
	/// </summary>
	public void Magic_HuiGenTrainingBt_Event(int index)
	{
		MagicType magicInfo = this.m_GameSocket.m_MagicMessage.magicInfo;
		if ((int)magicInfo.m_nSpiritLevel[this.m_nMagicCurrentCitta] >= 10)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("已经占星到最高级，无法继续占星[-]", null, null);
			return;
		}
		int coin = (int)this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];
		if (coin < this.huiGenCon)
		{
			MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().LackTips("金币不足，提升失败", UIGameDailyHandle.LackType.SLIVER, this.m_MagicWindow.transform);
			return;
		}
		int scrollCount = int.Parse(this.HuiGenVariabel.Find("ConsumeAmulet").GetComponent<UILabel>().text);
		int whetherUseAmulet;
		// A checkmark counts as on only when its alpha equals 255, the value the toggle handlers
		// assign; any other alpha counts as off.
		if (this.UseCheckmark.color.a == 255f)
		{
			whetherUseAmulet = 1;
		}
		else
		{
			whetherUseAmulet = 0;
		}
		int whetherBuy;
		if (this.BuyCheckmark.color.a == 255f)
		{
			whetherBuy = 1;
		}
		else
		{
			whetherBuy = 0;
		}
		// Using the amulet without owning one needs at least 50 gold, otherwise the pay view opens
		// and nothing is sent.
		if (whetherUseAmulet == 1 && (int)this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] < 50 && this.m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50009) <= 0)
		{
			MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
			return;
		}
		MainScript.GetAnchor.GetComponent<MagicHandle>().SendHuigenHandle((short)this.m_nMagicCurrentCitta, (short)scrollCount, (short)whetherUseAmulet, (short)whetherBuy);
		UnityEngine.Debug.Log("whetherUseAmulet " + whetherUseAmulet + " whetherBuy " + whetherBuy);
	}
	/// <summary>
	/// Uses the same next-level key as ShowPhysiquePanel and checks the unlock level, then coin,
	/// then culture in that order. For books 5 and 6, all checks can pass and still nothing is
	/// sent.
	/// </summary>
	private void Magic_TraingingBt_Event(int index)
	{
		int coin = (int)this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_COIN];
		int culture = (int)this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_CULTURE];
		BaseTrainbodyTemplate baseTrainbodyTemplate = MainScript.GetDataBase.trainBody[this.m_nMagicCurrentPhysique * 10 + 1 + (int)this.m_GameSocket.m_MagicMessage.magicInfo.m_nPhysiqueLevel[this.m_nMagicCurrentPhysique]];
		if ((int)MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel < baseTrainbodyTemplate.m_nOpen)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("等级不够[-]", null, null);
			return;
		}
		if (coin >= baseTrainbodyTemplate.m_nCost)
		{
			if (culture >= baseTrainbodyTemplate.m_nExpand)
			{
				if (this.m_nMagicCurrentPhysique != 5 && this.m_nMagicCurrentPhysique != 6)
				{
					MainScript.GetAnchor.GetComponent<MagicHandle>().SendLiantiHandle((short)this.m_nMagicCurrentPhysique);
				}
			}
			else
			{
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("魔素不够[-]", null, null);
			}
		}
		else
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("金币不够[-]", null, null);
		}
	}
	private void Magic_Training_Event()
	{
		UnityEngine.Debug.Log("按下");
		this.m_nMagicPhysiqueMousePos = Input.mousePosition;
	}
	/// <summary>
	/// Switches the four tab buttons' colliders on or off, so tabs cannot change while the ring is
	/// moving or the HuiGen effect is playing.
	/// </summary>
	private void TrainingPanelMoveLimit(bool show)
	{
		this.m_MagicWindow.transform.Find("MagicPanel_Button/MagicPanel_HuiGentButton").GetComponent<BoxCollider>().enabled = show;
		this.m_MagicWindow.transform.Find("MagicPanel_Button/MagicPanel_XinFaButton").GetComponent<BoxCollider>().enabled = show;
		this.m_MagicWindow.transform.Find("MagicPanel_Button/MagicPanel_CloseButton").GetComponent<BoxCollider>().enabled = show;
		this.m_MagicWindow.transform.Find("MagicPanel_Button/MagicPanel_TrainingButton").GetComponent<BoxCollider>().enabled = show;
	}
	/// <summary>
	/// iTween calls this by name when the last book's move finishes.
	/// </summary>
	private void TrainingPanelMoveLimitCancel()
	{
		this.TrainingPanelMoveLimit(true);
	}
	/// <summary>
	/// A drag of more than one pixel to the right turns the ring left, and one to the left turns it
	/// right. Anything smaller only refreshes the panel. Clearing the press position stops this
	/// from running again on the next release.
	/// </summary>
	private void DisposeMagicPanelMouseUp()
	{
		UnityEngine.Debug.Log("释放");
		Vector3 mousePosition = Input.mousePosition;
		UnityEngine.Debug.Log(mousePosition);
		if (mousePosition.x - this.m_nMagicPhysiqueMousePos.x > 1f)
		{
			this.MoveBookToLeft();
		}
		else if (mousePosition.x - this.m_nMagicPhysiqueMousePos.x < -1f)
		{
			this.MoveBookToRight();
		}
		this.ShowPhysiquePanel();
		this.m_nMagicPhysiqueMousePos = Vector3.zero;
	}
	/// <summary>
	/// Moves every book one slot forward, to slot (i + 1 + front) mod 7. The book entering slot 3
	/// grows to full size and the one entering slot 4 shrinks to 0.6. For example, with front 0,
	/// book 2 goes to slot 3 and book 3 goes to slot 4.
	/// </summary>
	private void MoveBookToLeft()
	{
		Transform books = this.TrainingPanel.Find("TrainingPanel_Books");
		this.TrainingPanelMoveLimit(false);
		for (int i = 0; i < 7; i++)
		{
			GameObject book = books.Find("TrainingPanel" + i + "Item").gameObject;
			int slot = i + 1 + this.m_nMagicCurrentPhysique;
			if (slot > 6)
			{
				slot -= 7;
			}
			if (slot == 4)
			{
				iTween.ScaleTo(book, iTween.Hash(new object[]
				{
					"x",
					0.6,
					"y",
					0.6,
					"time",
					0.5f
				}));
			}
			else if (slot == 3)
			{
				iTween.ScaleTo(book, iTween.Hash(new object[]
				{
					"x",
					1,
					"y",
					1,
					"time",
					0.5f
				}));
			}
			Vector3 targetPos = base.transform.TransformPoint(UIMagic.TRAINING_POS[slot]);
			// All moves last 0.5 seconds, so only the last book's tween carries the callback that
			// re-enables the tab buttons.
			if (i == 6)
			{
				iTween.MoveTo(book, iTween.Hash(new object[]
				{
					"position",
					targetPos,
					"time",
					0.5,
					"onComplete",
					"TrainingPanelMoveLimitCancel",
					"onCompleteTarget",
					base.gameObject
				}));
			}
			else
			{
				iTween.MoveTo(book, targetPos, 0.5f);
			}
		}
		// Advances the front index to match the new slots, wrapping from 7 back to 0.
		this.m_nMagicCurrentPhysique++;
		if (this.m_nMagicCurrentPhysique == 7)
		{
			this.m_nMagicCurrentPhysique = 0;
		}
	}
	/// <summary>
	/// Mirrors MoveBookToLeft, sending each book to slot (i - 1 + front) wrapped into 0..6; for
	/// example, with front 0, book 0 goes to slot 6. The book entering slot 2 shrinks and the one
	/// entering slot 3 grows.
	/// </summary>
	private void MoveBookToRight()
	{
		Transform books = this.TrainingPanel.Find("TrainingPanel_Books");
		this.TrainingPanelMoveLimit(false);
		for (int i = 0; i < 7; i++)
		{
			GameObject book = books.Find("TrainingPanel" + i + "Item").gameObject;
			int slot = i - 1 + this.m_nMagicCurrentPhysique;
			if (slot < 0)
			{
				slot += 7;
			}
			if (slot > 6)
			{
				slot -= 7;
			}
			if (slot == 2)
			{
				iTween.ScaleTo(book, iTween.Hash(new object[]
				{
					"x",
					0.6,
					"y",
					0.6,
					"time",
					0.5f
				}));
			}
			if (slot == 3)
			{
				iTween.ScaleTo(book, iTween.Hash(new object[]
				{
					"x",
					1,
					"y",
					1,
					"time",
					0.5f
				}));
			}
			Vector3 targetPos = base.transform.TransformPoint(UIMagic.TRAINING_POS[slot]);
			if (i == 6)
			{
				iTween.MoveTo(book, iTween.Hash(new object[]
				{
					"position",
					targetPos,
					"time",
					0.5f,
					"onComplete",
					"TrainingPanelMoveLimitCancel",
					"onCompleteTarget",
					base.gameObject
				}));
			}
			else
			{
				iTween.MoveTo(book, targetPos, 0.5f);
			}
		}
		// Steps the front index back, wrapping from -1 to 6.
		this.m_nMagicCurrentPhysique--;
		if (this.m_nMagicCurrentPhysique == -1)
		{
			this.m_nMagicCurrentPhysique = 6;
		}
	}
	/// <summary>
	/// Plays the sound and then the training effect, which is loaded under the training panel the
	/// first time it is needed.
	/// </summary>
	public void PlayTrainingEffect()
	{
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50011", false, 1f);
		if (this.m_PhysiqueEffect == null)
		{
			this.m_PhysiqueEffect = this.LoadEffect("effect_40039", this.TrainingPanelEffect);
		}
		this.PlayEffect(this.m_PhysiqueEffect, true);
	}
	/// <summary>
	/// Blocks the tab buttons and plays the common effect. The coroutine then picks the result
	/// effect and unblocks the tabs about 1.6 seconds later.
	/// </summary>
	public void PlayHuiGenEffect(int flag)
	{
		this.TrainingPanelMoveLimit(false);
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_500111", false, 1f);
		if (null == this.m_SpiritPublicEffect)
		{
			this.m_SpiritPublicEffect = this.LoadEffect("effect_40010_1", this.HuiGenEffect);
		}
		this.PlayEffect(this.m_SpiritPublicEffect, false);
		base.StartCoroutine("PlayHuiGenEffectContinue");
	}
	/// <summary>
	/// Reads the static result flag after the first delay: 0 plays the success effect and any other
	/// value plays the failure effect.
	/// </summary>
	private IEnumerator PlayHuiGenEffectContinue()
	{
		yield return new WaitForSeconds(0.8f);
		if (UIMagic.HUIGENHANDLE_flag == 0)
		{
			if (null == this.m_SpiritSuccessEffect)
			{
				this.m_SpiritSuccessEffect = this.LoadEffect("effect_40011", this.SuccesEffect);
			}
			this.PlayEffect(this.m_SpiritSuccessEffect, false);
		}
		else
		{
			if (null == this.m_SpiritFaildEffect)
			{
				this.m_SpiritFaildEffect = this.LoadEffect("effect_40013", this.SuccesEffect);
			}
			this.PlayEffect(this.m_SpiritFaildEffect, false);
		}
		yield return new WaitForSeconds(0.8f);
		this.TrainingPanelMoveLimit(true);
		yield break;
	}
	/// <summary>
	/// Index 0 lowers the scroll count down to a floor of 0. Any other index raises it while the
	/// bag holds more than the current count, up to a cap of 5. At the cap with enough scrolls
	/// nothing happens; with too few scrolls a prompt appears, as when the bag holds 3 and 3 are
	/// chosen.
	/// </summary>
	public void Magic_PlusAndMinusBt_Event(int index)
	{
		int scrollsInBag = this.m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50005);
		UILabel consumeLabel = this.HuiGenVariabel.Find("ConsumeAmulet").GetComponent<UILabel>();
		int scrollCount = int.Parse(consumeLabel.text);
		if (index == 0)
		{
			if (scrollCount > 0)
			{
				scrollCount--;
				consumeLabel.text = scrollCount.ToString();
				this.ShowHuiGenUpProbability();
			}
		}
		else if (scrollsInBag > scrollCount)
		{
			if (scrollCount < 5)
			{
				scrollCount++;
				consumeLabel.text = scrollCount.ToString();
				this.ShowHuiGenUpProbability();
			}
		}
		else
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("智慧秘卷不足", null, null);
		}
	}
	/// <summary>
	/// Same increase rule as the plus branch of Magic_PlusAndMinusBt_Event: it raises the count
	/// while the bag holds more and the count is below 5.
	/// </summary>
	public void Magic_Plus(bool isPress)
	{
		int scrollsInBag = this.m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50005);
		UILabel consumeLabel = this.HuiGenVariabel.Find("ConsumeAmulet").GetComponent<UILabel>();
		int scrollCount = int.Parse(consumeLabel.text);
		if (scrollsInBag > scrollCount)
		{
			if (scrollCount < 5)
			{
				scrollCount++;
				consumeLabel.text = scrollCount.ToString();
				this.ShowHuiGenUpProbability();
			}
		}
		else
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("智慧秘卷不足", null, null);
		}
	}
	/// <summary>
	/// Lowers the chosen scroll count, stopping at 0, and refreshes the probability text.
	/// </summary>
	public void Magic_Minus(bool isPress)
	{
		UILabel consumeLabel = this.HuiGenVariabel.Find("ConsumeAmulet").GetComponent<UILabel>();
		int scrollCount = int.Parse(consumeLabel.text);
		if (scrollCount > 0)
		{
			scrollCount--;
			consumeLabel.text = scrollCount.ToString();
			this.ShowHuiGenUpProbability();
		}
	}
	/// <summary>
	/// The use checkmark can be toggled only while the buy checkmark is clear. Turning it on needs
	/// at least one of the item in the bag.
	/// </summary>
	public void Magic_UseAmulet_Event(int nidex)
	{
		if (this.BuyCheckmark.color.a == 0f)
		{
			UISprite checkmark = this.UseCheckmark;
			if (checkmark.color.a == 255f)
			{
				checkmark.color = new Color(255f, 255f, 255f, 0f);
			}
			else if (this.m_GameSocket.m_itemMessage.m_bagInfoNode.GetItemNumByTid(50009) > 0)
			{
				this.UseCheckmark.color = new Color(255f, 255f, 255f, 255f);
			}
			else
			{
				MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("慧根护符不足", null, null);
			}
		}
	}
	/// <summary>
	/// Clearing the buy checkmark clears both checkmarks. Setting it needs at least 50 gold and
	/// sets both checkmarks, so buying always implies using.
	/// </summary>
	public void Magic_BuyAmulet_Event(int nidex)
	{
		UISprite checkmark = this.BuyCheckmark;
		if (checkmark.color.a == 255f)
		{
			checkmark.color = new Color(255f, 255f, 255f, 0f);
			this.UseCheckmark.color = new Color(255f, 255f, 255f, 0f);
		}
		else if (this.m_GameSocket.m_itemMessage.m_moneyInfoNode.moneyMap[MoneyType.MT_GOLD] >= 50)
		{
			checkmark.color = new Color(255f, 255f, 255f, 255f);
			this.UseCheckmark.color = new Color(255f, 255f, 255f, 255f);
		}
		else
		{
			MainScript.GetAnchor.GetComponent<ChosePayHandle>().openPayChoseView();
		}
	}
	/// <summary>
	/// Routes each reply to the UIMagic component on the main anchor, not necessarily this
	/// instance.
	/// </summary>
	public void ReceiveData(ReceiveState state)
	{
		switch (state)
		{
		case ReceiveState.MagicInfo:
			MainScript.GetAnchor.GetComponent<UIMagic>().updateMagic();
			break;
		case ReceiveState.XinfaHandle:
			if (UIMagic.XINFAHANDLE_success)
			{
				// A flag of 0 skips the sound and effect, but a successful reply still checks
				// whether to turn the page.
				if (UIMagic.XINFAHANDLE_flag != 0)
				{
					MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50011", false, 1f);
					MainScript.GetAnchor.GetComponent<UIMagic>().xinfaMagicHandle(UIMagic.XINFAHANDLE_flag, UIMagic.XINFAHANDLE_xinFaTime);
				}
				MainScript.GetAnchor.GetComponent<UIMagic>().MagicSetPage();
			}
			break;
		case ReceiveState.HuigenHandle:
			// A flag of 1 skips both the effect and the refresh. Since the coroutine treats any
			// non-zero flag as failure, only flags other than 0 and 1 play the failure effect.
			if (UIMagic.HUIGENHANDLE_flag != 1)
			{
				MainScript.GetAnchor.GetComponent<UIMagic>().PlayHuiGenEffect(UIMagic.HUIGENHANDLE_flag);
				MainScript.GetAnchor.GetComponent<UIMagic>().ShowMagicPanelData();
			}
			break;
		case ReceiveState.LiantiHandle:
			if (UIMagic.LIANTIHANDLE_success)
			{
				MainScript.GetAnchor.GetComponent<UIMagic>().PlayTrainingEffect();
				MainScript.GetAnchor.GetComponent<UIMagic>().ShowPhysiquePanel();
			}
			break;
		}
	}
}
