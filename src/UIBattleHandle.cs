/*
 * Runs a battle screen's HUD. Start looks up child transforms by fixed paths. It fills skill
 * icons, the rival head, level labels and partner slots from the shared battle request node, and
 * it builds stacked enemy HP layers. During the fight, callers pass HP/MP targets to MpHpChange,
 * which animates four bars with coroutines. While one change is running, new ones wait in a queue.
 * Each bar reports to MpHpCount when it finishes, and the fourth report releases the next queued
 * change. Skill rows rotate with tweens each round, partner slots count down cooldowns per call,
 * and combo, skill-name and skill-art overlays appear by enabling objects or moving them on and
 * off screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBattleHandle : MonoBehaviour
{
	/// <summary>
	/// Cooldown record for one partner slot, built in SetPanentTexture. roundcd is the full
	/// cooldown from the partner template. UpdateParnterCD counts curCD down and sets it back to
	/// roundcd when it reaches 0. Click_Parnter lets a slot be chosen only while curCD &gt;=
	/// roundcd.
	/// </summary>
	public class CParnterCDInfo
	{
		public int count;

		public int id;

		public int roundcd;

		public int curCD;
	}

	/// <summary>
	/// Copy of one MpHpChange call's bar targets, held while another change is animating. Its delay
	/// and bFast are not stored, so a replayed change starts with zero delay and animates normally.
	/// </summary>
	private struct HpMpChange
	{
		public float nPlayCurHpValue;

		public float nCurPlayMpValue;

		public float nCurOtherHpValue;

		public float nCurOtherMpValue;

		public int round;
	}

	public ActType actType;

	private Transform m_Transform;

	public BattleRequestNode m_BattleRequestNode;

	private Transform[] m_BattleLeftSkill;

	private Transform[] m_BattleRightSkill;

	private Transform[] m_PlayBuff;

	private Transform[] m_OtherBuff;

	private Transform[] m_BattleRound;

	private Transform[] m_BattleSkillName;

	private Transform m_BattleRecruitName;

	private Transform ComboTran;

	/// <summary>
	/// Counter for the rival's next skill in SetSkillTexture. It starts at 0, InitUIInfo resets it,
	/// and each left-side rotation adds 1.
	/// </summary>
	private int m_nBattleleftRoundCount;

	/// <summary>
	/// Same counter for the player's own move list, advanced by each right-side rotation.
	/// </summary>
	private int m_nBattlerightRoundCount;

	private Transform[] m_BattlePartnerCD;

	/// <summary>
	/// Enemy HP layers, one per tier. The last index holds the bar from the scene and lower indices
	/// hold clones made in SetBattlePanelBlood.
	/// </summary>
	private GameObject[] m_BattlePanelBlood;

	/// <summary>
	/// Per-layer target fills used while enemy HP rises. SetTextureEffect_Loop writes an entry
	/// before SetTextureEffet_Sub reads it.
	/// </summary>
	private float[] m_bloodValue;

	/// <summary>
	/// Index into m_bloodValue that SetTextureEffet_Sub reads when it starts. It is set just before
	/// each Sub coroutine is launched.
	/// </summary>
	private int m_curBloodCount;

	/// <summary>
	/// Combo counter. ComboShow stores the caller's value and ComboShowInitData adds 1 before
	/// drawing, so a value of 2 shows digit 3.
	/// </summary>
	private int count;

	/// <summary>
	/// True while an HP/MP change is animating. Calls made during that time are queued instead of
	/// run.
	/// </summary>
	public bool HpMpChangeFlag;

	/// <summary>
	/// Queue of HpMpChange values waiting for the running change to finish. It is released one
	/// entry at a time by MpHpCount.
	/// </summary>
	private Queue hpMpChangeQueue;

	/// <summary>
	/// Number of bars that have reported done for the current change. Four reports end the change.
	/// </summary>
	private int mpHpCount;

	public CParnterCDInfo[] m_CParnterCDInfo;

	/// <summary>
	/// Tween positions for the right-hand row. At rest, icon i sits at entry i+1. Each round, every
	/// icon steps one entry down and the icon leaving fades out at entry 0. Entry 5 is where that
	/// icon is parked afterwards, and the rotation reuses it as the new last icon.
	/// </summary>
	private UnityEngine.Vector3[] m_RightPos = new UnityEngine.Vector3[6]
	{
		new UnityEngine.Vector3(-512f, -55f, 1f),
		new UnityEngine.Vector3(-440f, -55f, 1f),
		new UnityEngine.Vector3(-350f, -55f, 1f),
		new UnityEngine.Vector3(-270f, -55f, 1f),
		new UnityEngine.Vector3(-180f, -55f, 1f),
		new UnityEngine.Vector3(-180f, 100f, 1f)
	};

	/// <summary>
	/// Tween positions for the left-hand row, used the same way as m_RightPos.
	/// </summary>
	private UnityEngine.Vector3[] m_LeftPos = new UnityEngine.Vector3[6]
	{
		new UnityEngine.Vector3(512f, -55f, 1f),
		new UnityEngine.Vector3(441f, -55f, 1f),
		new UnityEngine.Vector3(356f, -55f, 1f),
		new UnityEngine.Vector3(278f, -55f, 1f),
		new UnityEngine.Vector3(204f, -55f, 1f),
		new UnityEngine.Vector3(180f, 100f, 1f)
	};

	/// <summary>
	/// Start and end scale for the icon leaving the row, which grows from the first to the second
	/// as it fades. The negative x mirrors the sprite horizontally.
	/// </summary>
	private UnityEngine.Vector3[] m_Scale = new UnityEngine.Vector3[2]
	{
		new UnityEngine.Vector3(-48f, 48f, 1f),
		new UnityEngine.Vector3(-100f, 100f, 1f)
	};

	private UnityEngine.Vector3[] m_vSkillPos = new UnityEngine.Vector3[4]
	{
		new UnityEngine.Vector3(-180f, 145f, 0f),
		new UnityEngine.Vector3(-180f, 145f, 0f),
		new UnityEngine.Vector3(158f, 145f, 0f),
		new UnityEngine.Vector3(158f, 145f, 0f)
	};

	/// <summary>
	/// Skill-name label positions. SetSkillName picks one from the pair of adjacent position
	/// numbers it is given.
	/// </summary>
	private UnityEngine.Vector3[] m_vSkillPos2 = new UnityEngine.Vector3[3]
	{
		new UnityEngine.Vector3(-180f, 110f, 0f),
		new UnityEngine.Vector3(30f, 110f, 0f),
		new UnityEngine.Vector3(217f, 110f, 0f)
	};

	/// <summary>
	/// Time budget for bar animations. The enemy HP path divides it by the number of layers,
	/// although each bar animation itself steps through 20 frames.
	/// </summary>
	public float m_articleTime = 0.3f;

	private Dictionary<int, int> m_HaveParentList = new Dictionary<int, int>();

	/// <summary>
	/// Last enemy HP fraction used on the multi-layer path. It starts full at 1. Comparing a new
	/// value against it decides whether layers drain or refill, and an equal value skips the
	/// animation.
	/// </summary>
	private float m_preBlood = 1f;

	/// <summary>
	/// Slot indices of partners currently cooling down. Each slot appears at most once.
	/// </summary>
	public List<int> m_parnterCD = new List<int>();

	/// <summary>
	/// Static, so shared by every instance. It holds the last chosen partner slot and starts at -1.
	/// </summary>
	public static int m_nChooseParnterCount = -1;

	/// <summary>
	/// The arrays must be filled before InitUI and SetPanentTexture run, because both index them.
	/// Partner cooldown overlays start hidden. With no partners the auto toggle is hidden; if auto
	/// mode is already on, the partner heads are collapsed at once with no animation.
	/// </summary>
	private void Start()
	{
		m_Transform = base.transform;
		m_BattleLeftSkill = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			m_BattleLeftSkill[i] = m_Transform.FindChild("B_TopLift/BattlePanelSkill_0_" + i);
		}
		m_BattleRightSkill = new Transform[5];
		for (int j = 0; j < 5; j++)
		{
			m_BattleRightSkill[j] = m_Transform.FindChild("B_TopRight/BattlePanelSkill_1_" + j);
		}
		m_PlayBuff = new Transform[4];
		for (int k = 0; k < 4; k++)
		{
			m_PlayBuff[k] = m_Transform.FindChild("B_TopRight/playBUff" + k);
		}
		m_OtherBuff = new Transform[4];
		for (int l = 0; l < 4; l++)
		{
			m_OtherBuff[l] = m_Transform.FindChild("B_TopLift/otherBUff" + l);
		}
		m_BattleRound = new Transform[2];
		m_BattleRound[0] = m_Transform.FindChild("B_Middle/BattlePanelNoround_00");
		m_BattleRound[1] = m_Transform.FindChild("B_Middle/BattlePanelNoround_10");
		m_BattleSkillName = new Transform[2];
		m_BattleSkillName[0] = m_Transform.FindChild("Label1");
		m_BattleSkillName[1] = m_Transform.FindChild("Label2");
		m_BattlePartnerCD = new Transform[5];
		Transform partners = m_Transform.FindChild("B_MiddleRight/Parnter");
		for (int m = 0; m < 5; m++)
		{
			m_BattlePartnerCD[m] = partners.FindChild("PartnerItem" + m + "/ParnterCD" + m);
			m_BattlePartnerCD[m].GetComponent<UISprite>().enabled = false;
		}
		InitUI();
		SetPanentTexture();
		hpMpChangeQueue = new Queue();
		HpMpChangeFlag = false;
		mpHpCount = 0;
		BattleRequestNode battleRequestNode = MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode;
		if (battleRequestNode.m_nPartnerID.Length <= 0)
		{
			HidePartnerAutoLabel();
		}
		else if (MainScript.GetAnchor.GetComponent<BattleHandle>().partnerAutoFlag)
		{
			HidePartnerHead();
		}
	}

	/// <summary>
	/// Shows the rival's moves on the left row and the player's moves on the right row, five icons
	/// each. A list shorter than five wraps with modulo: with 3 moves, slots 3 and 4 show moves 0
	/// and 1. An empty list shows "icon_catt", and an id missing from the skill table leaves that
	/// icon unchanged.
	/// </summary>
	private void InitUI()
	{
		Debug.LogError("初始化战斗ui");
		BattleRequestNode battleRequestNode = MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode;
		Debug.Log(battleRequestNode.m_nRivalMoveID.Length + "node.m_nMoveID.Length");
		for (int i = 0; i < 5; i++)
		{
			if (battleRequestNode.m_nRivalMoveID.Length == 0)
			{
				m_BattleLeftSkill[i].GetComponent<UISprite>().spriteName = "icon_catt";
			}
			else if (i > battleRequestNode.m_nRivalMoveID.Length - 1)
			{
				int rivalMoveIndex = i % battleRequestNode.m_nRivalMoveID.Length;
				if (!MainScript.GetDataBase.skill.ContainsKey(battleRequestNode.m_nRivalMoveID[rivalMoveIndex]))
				{
					Debug.LogError("找不到该技能" + rivalMoveIndex);
					continue;
				}
				m_BattleLeftSkill[i].GetComponent<UISprite>().spriteName = MainScript.GetDataBase.skill[battleRequestNode.m_nRivalMoveID[rivalMoveIndex]].m_strIcon;
			}
			else
			{
				Debug.Log("node.m_nMoveID[i]:" + battleRequestNode.m_nRivalMoveID[i]);
				if (MainScript.GetDataBase.skill.ContainsKey(battleRequestNode.m_nRivalMoveID[i]))
				{
					m_BattleLeftSkill[i].GetComponent<UISprite>().spriteName = MainScript.GetDataBase.skill[battleRequestNode.m_nRivalMoveID[i]].m_strIcon;
				}
			}
		}
		// Rivals whose type is not 1 keep an empty head and a single HP tier.
		string strHead = string.Empty;
		int nHptier = 1;
		if (battleRequestNode.m_sRivalType == 1)
		{
			Debug.LogWarning("node.m_nRivalID   :   " + battleRequestNode.m_nRivalID);
			BaseMonsterTemplate baseMonsterTemplate = MainScript.GetDataBase.monster[battleRequestNode.m_nRivalID];
			strHead = baseMonsterTemplate.m_strHead;
			nHptier = baseMonsterTemplate.m_nHptier;
		}
		// Builds one enemy HP layer per tier before any HP animation uses m_BattlePanelBlood.
		SetBattlePanelBlood(nHptier);
		Debug.Log("head:" + strHead);
		m_Transform.FindChild("B_TopLift/BattlePanelHead_0").GetComponent<UISprite>().spriteName = strHead;
		// The head is resized to the atlas sprite's inner rectangle only when the sprite exists in
		// the atlas.
		if (m_Transform.FindChild("B_TopLift/BattlePanelHead_0").GetComponent<UISprite>().GetAtlasSprite() != null)
		{
			Rect inner = m_Transform.FindChild("B_TopLift/BattlePanelHead_0").GetComponent<UISprite>().GetAtlasSprite().inner;
			m_Transform.FindChild("B_TopLift/BattlePanelHead_0").localScale = new UnityEngine.Vector3(inner.width, inner.height, 1f);
		}
		m_Transform.FindChild("B_TopLift/BattlePanel_0_lv").GetComponent<UILabel>().text = "Lv." + battleRequestNode.m_sRivalLevel;
		Debug.Log(battleRequestNode.m_nMoveID.Length + "node.m_nMoveID.Length");
		for (int j = 0; j < 5; j++)
		{
			if (battleRequestNode.m_nMoveID.Length == 0)
			{
				m_BattleRightSkill[j].GetComponent<UISprite>().spriteName = "icon_catt";
			}
			else if (j > battleRequestNode.m_nMoveID.Length - 1)
			{
				int moveIndex = j % battleRequestNode.m_nMoveID.Length;
				if (!MainScript.GetDataBase.skill.ContainsKey(battleRequestNode.m_nMoveID[moveIndex]))
				{
					Debug.LogError("找不到该技能");
					continue;
				}
				m_BattleRightSkill[j].GetComponent<UISprite>().spriteName = MainScript.GetDataBase.skill[battleRequestNode.m_nMoveID[moveIndex]].m_strIcon;
			}
			else
			{
				Debug.Log("node.m_nMoveID[i]:" + battleRequestNode.m_nMoveID[j]);
				if (MainScript.GetDataBase.skill.ContainsKey(battleRequestNode.m_nMoveID[j]))
				{
					m_BattleRightSkill[j].GetComponent<UISprite>().spriteName = MainScript.GetDataBase.skill[battleRequestNode.m_nMoveID[j]].m_strIcon;
				}
			}
		}
		int sProfession = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.sProfession;
		// sProfession is 1-based, so it is shifted by one to index m_RoleInfo.
		GameRoleInfoHandle.Player player = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().m_RoleInfo[sProfession - 1];
		Debug.Log("role1.m_Icon:" + player.m_Icon);
		m_Transform.FindChild("B_TopRight/BattlePanelHead_1").GetComponent<UISprite>().spriteName = player.m_Icon;
		m_Transform.FindChild("B_TopRight/BattlePanelHead_1").GetComponent<UISprite>().MakePixelPerfect();
		m_Transform.FindChild("B_TopRight/BattlePanel_1_lv").GetComponent<UILabel>().text = "Lv." + MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
		BattleComeFormType battleComeFormType = MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType;
		Debug.LogError("battleComeFormType :" + battleComeFormType);
		// For these battle sources the whole bottom-right group, which holds EndBattle, is
		// deactivated.
		if (battleComeFormType == BattleComeFormType.WORLDBOSS || battleComeFormType == BattleComeFormType.BLACKANDWHITE || battleComeFormType == BattleComeFormType.HUNTING || battleComeFormType == BattleComeFormType.RAID || battleComeFormType == BattleComeFormType.GUILDBOSS || battleComeFormType == BattleComeFormType.SCHOOL_FIGHT)
		{
			Debug.LogError("不显示跳过按钮");
			m_Transform.FindChild("B_ButtomRight").gameObject.SetActive(false);
		}
		// The fast-battle button's collider starts disabled. EnableFastBattleBtn(true) has to be
		// called later to make it clickable.
		EnableFastBattleBtn(false);
	}

	public void EnableFastBattleBtn(bool bEnable)
	{
		// Guards against calls made before Start has set m_Transform.
		if (m_Transform != null)
		{
			m_Transform.transform.FindChild("B_ButtomRight/EndBattle").GetComponent<BoxCollider>().enabled = bEnable;
		}
	}

	/// <summary>
	/// Hides all four buff slots on both sides.
	/// </summary>
	public void CreanBuffLogo()
	{
		Transform[] playBuff = m_PlayBuff;
		foreach (Transform playBuffIcon in playBuff)
		{
			playBuffIcon.gameObject.SetActive(false);
		}
		Transform[] otherBuff = m_OtherBuff;
		foreach (Transform otherBuffIcon in otherBuff)
		{
			otherBuffIcon.gameObject.SetActive(false);
		}
	}

	public void UpdateBuffLogo(int[] playBuff, int[] otherBuff, float time = 0f)
	{
		StartCoroutine(UpdateBuffLogoCoroutine(playBuff, otherBuff, time));
	}

	/// <summary>
	/// After the delay, packs visible buff icons into the first slots on each side and hides the
	/// slots left over. Ids missing from the buff table, or whose icon is "0", take no slot.
	/// Example: ids [a with icon "0", b, c] fill slot 0 with b and slot 1 with c, and hide slots 2
	/// and 3.
	/// </summary>
	private IEnumerator UpdateBuffLogoCoroutine(int[] playBuff, int[] otherBuff, float time)
	{
		yield return new WaitForSeconds(time);
		int playBufflen = playBuff.Length;
		int count = 0;
		for (int i = 0; i < playBufflen; i++)
		{
			// Only the first four ids are examined, even if later ones have icons and some slots
			// are still free.
			if (i >= 4)
			{
				break;
			}
			int buffId = playBuff[i];
			if (!MainScript.GetDataBase.buff.ContainsKey(buffId))
			{
				Debug.LogError("找不到BUFF配置信息" + buffId);
				continue;
			}
			BaseBuffTemplate Buff = MainScript.GetDataBase.buff[buffId];
			if (!Buff.m_strIcon.Equals("0"))
			{
				m_PlayBuff[count].gameObject.SetActive(true);
				m_PlayBuff[count].GetComponent<UISprite>().spriteName = Buff.m_strIcon;
				count++;
			}
		}
		if (count < 4)
		{
			for (int j = count; j < 4; j++)
			{
				m_PlayBuff[j].gameObject.SetActive(false);
			}
		}
		int otherBufflen = otherBuff.Length;
		count = 0;
		for (int k = 0; k < otherBufflen; k++)
		{
			if (k >= 4)
			{
				break;
			}
			int buffId2 = otherBuff[k];
			if (!MainScript.GetDataBase.buff.ContainsKey(buffId2))
			{
				Debug.LogError("找不到BUFF配置信息" + buffId2);
				continue;
			}
			BaseBuffTemplate Buff2 = MainScript.GetDataBase.buff[buffId2];
			if (!Buff2.m_strIcon.Equals("0"))
			{
				m_OtherBuff[count].gameObject.SetActive(true);
				m_OtherBuff[count].GetComponent<UISprite>().spriteName = Buff2.m_strIcon;
				count++;
			}
		}
		// The hiding loop is the same as for the player side. The early exit only skips it when
		// all four slots are used.
		if (count >= 4)
		{
			yield break;
		}
		for (int l = count; l < 4; l++)
		{
			m_OtherBuff[l].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// layer is the rival's HP tier count and must be at least 1, because the scene bar is stored
	/// at index layer-1. Clones get z offset 10*(layer-i) and sprite "egy_0"+(layer-i). With layer
	/// 3, clone 0 gets +30 and egy_03, clone 1 gets +20 and egy_02, and the original at index 2
	/// keeps its own sprite.
	/// </summary>
	private void SetBattlePanelBlood(int layer)
	{
		m_bloodValue = null;
		m_bloodValue = new float[layer];
		m_BattlePanelBlood = null;
		m_BattlePanelBlood = new GameObject[layer];
		m_BattlePanelBlood[layer - 1] = m_Transform.transform.FindChild("B_TopLift/B_L_BattlePanelBlood").gameObject;
		m_BattlePanelBlood[layer - 1].name = "B_L_BattlePanelBlood" + (layer - 1);
		for (int i = 0; i < layer - 1; i++)
		{
			if (i != layer - 1)
			{
				m_BattlePanelBlood[i] = UnityEngine.Object.Instantiate(m_BattlePanelBlood[layer - 1]) as GameObject;
				m_BattlePanelBlood[i].transform.parent = m_BattlePanelBlood[layer - 1].transform.parent;
				m_BattlePanelBlood[i].transform.localScale = m_BattlePanelBlood[layer - 1].transform.localScale;
				m_BattlePanelBlood[i].transform.localPosition = m_BattlePanelBlood[layer - 1].transform.localPosition + new UnityEngine.Vector3(0f, 0f, 10 * (layer - i));
				m_BattlePanelBlood[i].GetComponent<UIFilledSprite>().spriteName = "egy_0" + (layer - i);
				m_BattlePanelBlood[i].name = "B_L_BattlePanelBlood" + i;
			}
		}
	}

	/// <summary>
	/// Each of the four bars (enemy HP, enemy MP, player HP, player MP) calls this once, whether it
	/// animated or was skipped. On the fourth call the flag clears and one queued change is
	/// replayed with zero delay. On the multi-layer HP path, SetTextureEffect_Loop reports once at
	/// its end for all layers.
	/// </summary>
	public void MpHpCount()
	{
		mpHpCount++;
		if (mpHpCount >= 4)
		{
			mpHpCount = 0;
			HpMpChangeFlag = false;
			if (hpMpChangeQueue.Count > 0)
			{
				HpMpChange hpMpChange = (HpMpChange)hpMpChangeQueue.Dequeue();
				MpHpChange(hpMpChange.nPlayCurHpValue, hpMpChange.nCurPlayMpValue, hpMpChange.nCurOtherHpValue, hpMpChange.nCurOtherMpValue, hpMpChange.round, 0f);
			}
		}
	}

	/// <summary>
	/// Values are fill fractions, and -1 means leave that bar alone; a skipped bar still counts
	/// toward the four reports. time delays the start of every bar. bFast jumps single bars
	/// straight to their value but does not apply to multi-layer enemy HP.
	/// </summary>
	public void MpHpChange(float nPlayCurHpValue, float nCurPlayMpValue, float nCurOtherHpValue, float nCurOtherMpValue, int round, float time, bool bFast = false)
	{
		Debug.LogError("nPlayCurHpValue:" + nPlayCurHpValue + " otherHP:" + nCurOtherHpValue + "nCurOtherMpValue" + nCurOtherMpValue);
		// If a change is already running, this one is stored and replayed later by MpHpCount.
		if (HpMpChangeFlag)
		{
			HpMpChange hpMpChange = default(HpMpChange);
			hpMpChange.nPlayCurHpValue = nPlayCurHpValue;
			hpMpChange.nCurPlayMpValue = nCurPlayMpValue;
			hpMpChange.nCurOtherHpValue = nCurOtherHpValue;
			hpMpChange.nCurOtherMpValue = nCurOtherMpValue;
			hpMpChange.round = round;
			HpMpChange pendingChange = hpMpChange;
			hpMpChangeQueue.Enqueue(pendingChange);
			Debug.LogError("+++++++++++++++++++++++++++++++++++++++++正在掉血");
			return;
		}
		HpMpChangeFlag = true;
		if (!nCurOtherHpValue.Equals(-1f))
		{
			int bloodLen = m_BattlePanelBlood.Length;
			Debug.LogError("bloodLen : " + bloodLen);
			if (bloodLen == 1)
			{
				StartCoroutine(SetTextureEffet_Article(m_BattlePanelBlood[0].GetComponent<UIFilledSprite>(), nCurOtherHpValue, time, bFast));
			}
			else if (bloodLen > 1)
			{
				// Example: 3 layers and HP 0.7 split into [0.033, 0.333, 0.333]. percent is 1/3,
				// and eachTime is 0.3 / 3 = 0.1.
				float[] floatPercent = GetFloatPercent(nCurOtherHpValue, bloodLen);
				float percent = 1f / (float)bloodLen;
				bool bAdd = false;
				float eachTime = m_articleTime / (float)floatPercent.Length;
				if (!m_preBlood.Equals(nCurOtherHpValue))
				{
					// bAdd is true when HP went up compared with the last value, which picks the
					// layer refill path.
					bAdd = ((!(nCurOtherHpValue > m_preBlood)) ? false : true);
					// m_preBlood is updated before the animation starts, so a repeat of this same
					// value skips straight to MpHpCount.
					m_preBlood = nCurOtherHpValue;
					StartCoroutine(SetTextureEffect_Loop(floatPercent, percent, m_BattlePanelBlood, time, eachTime, bAdd));
				}
				else
				{
					MpHpCount();
				}
			}
		}
		else
		{
			MpHpCount();
		}
		if (!nCurOtherMpValue.Equals(-1f))
		{
			StartCoroutine(SetTextureEffet_Article(m_Transform.transform.FindChild("B_TopLift/B_L_BattlePanelmagic").GetComponent<UIFilledSprite>(), nCurOtherMpValue, time, bFast));
		}
		else
		{
			MpHpCount();
		}
		if (!nPlayCurHpValue.Equals(-1f))
		{
			StartCoroutine(SetTextureEffet_Article(m_Transform.transform.FindChild("B_TopRight/B_R_BattlePanelBlood").GetComponent<UIFilledSprite>(), nPlayCurHpValue, time, bFast));
		}
		else
		{
			MpHpCount();
		}
		if (!nCurPlayMpValue.Equals(-1f))
		{
			StartCoroutine(SetTextureEffet_Article(m_Transform.transform.FindChild("B_TopRight/B_R_BattlePanelmagic").GetComponent<UIFilledSprite>(), nCurPlayMpValue, time, bFast));
		}
		else
		{
			MpHpCount();
		}
	}

	/// <summary>
	/// Sets the losing side's HP to empty at once: every enemy layer on a win, or the player bar
	/// otherwise. It does not touch the queue, the flag or the counter.
	/// </summary>
	public void ClearHpEnd(bool isWin)
	{
		Debug.LogError("确保血量扣完");
		UIFilledSprite playerHpBar = m_Transform.transform.FindChild("B_TopRight/B_R_BattlePanelBlood").GetComponent<UIFilledSprite>();
		if (isWin)
		{
			for (int i = 0; i < m_BattlePanelBlood.Length; i++)
			{
				UIFilledSprite enemyHpLayer = m_BattlePanelBlood[i].GetComponent<UIFilledSprite>();
				enemyHpLayer.fillAmount = 0f;
			}
		}
		else
		{
			playerHpBar.fillAmount = 0f;
		}
	}

	/// <summary>
	/// Time-based release: after the wait it clears the flag and replays one queued change. Unlike
	/// MpHpCount, it does not count bar reports.
	/// </summary>
	private IEnumerator waitHpMpChange(float time)
	{
		yield return new WaitForSeconds(time);
		HpMpChangeFlag = false;
		if (hpMpChangeQueue.Count > 0)
		{
			HpMpChange hpMpChange = (HpMpChange)hpMpChangeQueue.Dequeue();
			MpHpChange(hpMpChange.nPlayCurHpValue, hpMpChange.nCurPlayMpValue, hpMpChange.nCurOtherHpValue, hpMpChange.nCurOtherMpValue, hpMpChange.round, 0f);
		}
	}

	/// <summary>
	/// Splits a total fill across layerCount equal layers, lowest layer last. Example: value 0.7, layerCount 3,
	/// slice 1/3 gives [0.033, 0.333, 0.333]: only the first entry holds the partial slice. Values
	/// at or below a layer's floor give 0 for it.
	/// </summary>
	private float[] GetFloatPercent(float value, int layerCount, float all = 1f)
	{
		float[] layers = new float[layerCount];
		// Returns the empty array before slice would divide by zero.
		if (layerCount == 0)
		{
			return layers;
		}
		float slice = all / (float)layerCount;
		for (int i = 0; i < layerCount; i++)
		{
			float layerShare = value - (float)(layerCount - i - 1) * slice;
			if (layerShare <= 0f)
			{
				layers[i] = 0f;
			}
			else if (layerShare > 0f && layerShare < slice)
			{
				layers[i] = layerShare;
			}
			else if (layerShare >= slice)
			{
				layers[i] = slice;
			}
		}
		return layers;
	}

	/// <summary>
	/// Shows the round as two digit sprites. Round 17 gives tens "noround_01" and units
	/// "noround_07".
	/// </summary>
	public void SetRound(int nRound)
	{
		Debug.Log("nRound:" + nRound);
		m_BattleRound[1].GetComponent<UISprite>().spriteName = "noround_0" + nRound / 10;
		m_BattleRound[0].GetComponent<UISprite>().spriteName = "noround_0" + nRound % 10;
	}

	/// <summary>
	/// Moves the fill toward endValue in 20 equal per-frame steps; for a rise the step is negative.
	/// The last step snaps to endValue to remove float drift. Example: 0.8 to 0.5 falls 0.015 per
	/// frame. Every path calls MpHpCount once, including bFast and a gap under 0.001.
	/// </summary>
	private IEnumerator SetTextureEffet_Article(UIFilledSprite sprite, float endValue, float nTime = 0f, bool bFast = false)
	{
		if (bFast)
		{
			sprite.fillAmount = endValue;
			MpHpCount();
		}
		else
		{
			yield return new WaitForSeconds(nTime);
			float time = m_articleTime / 20f;
			float pin = sprite.fillAmount - endValue;
			if (UnityEngine.Mathf.Abs(pin) < 0.001f)
			{
				MpHpCount();
				yield break;
			}
			float amount = (sprite.fillAmount - endValue) / 20f;
			int i = 0;
			while (i < 20)
			{
				sprite.fillAmount -= amount;
				if (i == 19)
				{
					sprite.fillAmount = endValue;
				}
				yield return null;
				int next = i + 1;
				i = next;
			}
			MpHpCount();
		}
	}

	/// <summary>
	/// Same animation without calling MpHpCount. This lets SetTextureEffect_Loop wait on several
	/// layers and report only once at the end.
	/// </summary>
	private IEnumerator SetTextureEffet_Article2(UIFilledSprite sprite, float endValue, float nTime = 0f, bool bFast = false)
	{
		if (bFast)
		{
			sprite.fillAmount = endValue;
		}
		else
		{
			yield return new WaitForSeconds(nTime);
			float time = m_articleTime / 20f;
			float pin = sprite.fillAmount - endValue;
			if (!(UnityEngine.Mathf.Abs(pin) < 0.001f))
			{
				float amount = (sprite.fillAmount - endValue) / 20f;
				for (int i = 0; i < 20; i++)
				{
					sprite.fillAmount -= amount;
					if (i == 19)
					{
						sprite.fillAmount = endValue;
					}
					yield return null;
				}
			}
		}
	}

	/// <summary>
	/// Drains toward m_bloodValue[m_curBloodCount], read once at start, in 20 frames with no final
	/// snap. It is started by name so that StopCoroutine by name can stop it.
	/// </summary>
	private IEnumerator SetTextureEffet_Sub(UIFilledSprite sprite)
	{
		float endValue = m_bloodValue[m_curBloodCount];
		float amount = (sprite.fillAmount - endValue) / 20f;
		for (int i = 0; i < 20; i++)
		{
			sprite.fillAmount -= amount;
			yield return null;
		}
	}

	/// <summary>
	/// Layer share j maps to panel len-j-1, and dividing by percent turns the share into that
	/// layer's 0..1 fill. With 3 layers at 0.7, panel 2 gets 0.1 and panels 1 and 0 get 1. On a
	/// drop, layers animate one after another, skipping any already within 0.005. On a rise, panels
	/// fill from index 0 upward and stop at the first zero target.
	/// </summary>
	private IEnumerator SetTextureEffect_Loop(float[] value, float percent, GameObject[] bloodPanel, float time, float eachTime, bool bAdd)
	{
		yield return new WaitForSeconds(time);
		int len = value.Length;
		int count = 0;
		if (!bAdd)
		{
			// Stops any refill still running so it does not fight the drain.
			StopCoroutine("SetTextureEffet_Sub");
			for (int j = 0; j < len; j++)
			{
				float part = value[j] / percent;
				if (UnityEngine.Mathf.Abs(bloodPanel[len - j - 1].GetComponent<UIFilledSprite>().fillAmount - part) >= 0.005f)
				{
					count++;
					yield return StartCoroutine(SetTextureEffet_Article2(bloodPanel[len - j - 1].GetComponent<UIFilledSprite>(), part));
				}
			}
		}
		else
		{
			for (int i = 0; i < len; i++)
			{
				m_bloodValue[i] = value[len - i - 1] / percent;
				m_curBloodCount = i;
				if (m_bloodValue[i].Equals(0f))
				{
					break;
				}
				Debug.LogWarning("m_curBloodCount:" + m_curBloodCount + " m_bloodValue[i]:" + m_bloodValue[i]);
				yield return StartCoroutine("SetTextureEffet_Sub", bloodPanel[i].GetComponent<UIFilledSprite>());
			}
		}
		MpHpCount();
	}

	/// <summary>
	/// Tweens for the icon leaving the row: it moves pos[1] to pos[0] over 0.5s, fades from 1 to 0
	/// over 1s, and grows between the m_Scale values. Missing tween components are added.
	/// InitTransformAlpha later parks it at pos[5].
	/// </summary>
	private Transform Set_Skill_1_Effect(Transform t, UnityEngine.Vector3[] pos)
	{
		TweenPosition tweenPosition = t.GetComponent<TweenPosition>();
		if (tweenPosition == null)
		{
			tweenPosition = t.gameObject.AddComponent<TweenPosition>();
		}
		SetTweenPosition(true, tweenPosition, UITweener.Method.Linear, UITweener.Style.Once, 0f, 0.5f, pos[1], pos[0]);
		TweenAlpha tweenAlpha = t.GetComponent<TweenAlpha>();
		if (tweenAlpha == null)
		{
			tweenAlpha = t.gameObject.AddComponent<TweenAlpha>();
		}
		SetTweenAlpha(true, tweenAlpha, UITweener.Method.Linear, UITweener.Style.Once, 0f, 1f, 1f, 0f);
		TweenScale tweenScale = t.GetComponent<TweenScale>();
		if (tweenScale == null)
		{
			tweenScale = t.gameObject.AddComponent<TweenScale>();
		}
		SetTweenScale(true, tweenScale, UITweener.Method.Linear, UITweener.Style.Once, 0f, 0.5f, m_Scale[0], m_Scale[1]);
		StartCoroutine(InitTransformAlpha(tweenPosition, tweenAlpha, tweenScale, pos));
		return t;
	}

	/// <summary>
	/// curPos must be at least 1. The icon moves from pos[curPos] to pos[curPos-1], one slot toward
	/// the front.
	/// </summary>
	private Transform Set_Skill_2_Effect(Transform t, int curPos, UnityEngine.Vector3[] pos)
	{
		TweenPosition tweenPosition = t.GetComponent<TweenPosition>();
		if (tweenPosition == null)
		{
			tweenPosition = t.gameObject.AddComponent<TweenPosition>();
		}
		SetTweenPosition(true, tweenPosition, UITweener.Method.Linear, UITweener.Style.Once, 0f, 0.5f, pos[curPos], pos[curPos - 1]);
		return t;
	}

	/// <summary>
	/// Reset is called before the new endpoints are set.
	/// </summary>
	private void SetTweenPosition(bool enable, TweenPosition tp, UITweener.Method method, UITweener.Style style, float delay, float duration, UnityEngine.Vector3 from, UnityEngine.Vector3 to)
	{
		tp.enabled = enable;
		tp.Reset();
		tp.method = method;
		tp.style = style;
		tp.delay = delay;
		tp.duration = duration;
		tp.from = from;
		tp.to = to;
	}

	private void SetTweenAlpha(bool enable, TweenAlpha ta, UITweener.Method method, UITweener.Style style, float delay, float duration, float from, float to)
	{
		ta.enabled = true;
		ta.Reset();
		ta.method = method;
		ta.style = style;
		ta.delay = delay;
		ta.duration = duration;
		ta.from = from;
		ta.to = to;
	}

	private void SetTweenScale(bool enable, TweenScale scale, UITweener.Method method, UITweener.Style style, float delay, float duration, UnityEngine.Vector3 from, UnityEngine.Vector3 to)
	{
		scale.enabled = true;
		scale.Reset();
		scale.method = method;
		scale.style = style;
		scale.delay = delay;
		scale.duration = duration;
		scale.from = from;
		scale.to = to;
	}

	/// <summary>
	/// Rotates the array left by one: [a,b,c,d,e] becomes [b,c,d,e,a]. The array must not be empty.
	/// </summary>
	private Transform[] ConversionSequence(Transform[] nTransfrom)
	{
		Transform[] rotated = new Transform[nTransfrom.Length];
		rotated[nTransfrom.Length - 1] = nTransfrom[0];
		for (int i = 0; i < nTransfrom.Length - 1; i++)
		{
			rotated[i] = nTransfrom[i + 1];
		}
		return rotated;
	}

	/// <summary>
	/// After 1s, short tweens with equal endpoints snap the icon to pos[5], fully visible and at
	/// the small scale, ready for reuse.
	/// </summary>
	private IEnumerator InitTransformAlpha(TweenPosition tp, TweenAlpha ta, TweenScale ts, UnityEngine.Vector3[] pos)
	{
		yield return new WaitForSeconds(1f);
		SetTweenPosition(true, tp, UITweener.Method.Linear, UITweener.Style.Once, 0f, 0.1f, pos[5], pos[5]);
		SetTweenAlpha(true, ta, UITweener.Method.Linear, UITweener.Style.Once, 0f, 0.1f, 1f, 1f);
		SetTweenScale(true, ts, UITweener.Method.Linear, UITweener.Style.Once, 0f, 0.1f, m_Scale[0], m_Scale[0]);
	}

	/// <summary>
	/// Starts the five icon tweens 0.1s apart, then waits 1s. The rotation happens about 1.4s in,
	/// after InitTransformAlpha has parked the first icon. The parked icon becomes index 4 and gets
	/// the next skill's icon.
	/// </summary>
	private IEnumerator StartUIEFFECT(RightandLeft type, UnityEngine.Vector3[] pos, int nRound, int m_nUserSkill)
	{
		Transform[] skill = m_BattleLeftSkill;
		if (type == RightandLeft.right)
		{
			skill = m_BattleRightSkill;
		}
		skill[0] = Set_Skill_1_Effect(skill[0], pos);
		yield return new WaitForSeconds(0.1f);
		skill[1] = Set_Skill_2_Effect(skill[1], 2, pos);
		yield return new WaitForSeconds(0.1f);
		skill[2] = Set_Skill_2_Effect(skill[2], 3, pos);
		yield return new WaitForSeconds(0.1f);
		skill[3] = Set_Skill_2_Effect(skill[3], 4, pos);
		yield return new WaitForSeconds(0.1f);
		skill[4] = Set_Skill_2_Effect(skill[4], 5, pos);
		yield return new WaitForSeconds(1f);
		switch (type)
		{
		case RightandLeft.left:
			m_BattleLeftSkill = ConversionSequence(skill);
			SetSkillTexture(m_BattleLeftSkill, type, nRound, m_nUserSkill);
			break;
		case RightandLeft.right:
			m_BattleRightSkill = ConversionSequence(skill);
			SetSkillTexture(m_BattleRightSkill, type, nRound, m_nUserSkill);
			break;
		}
	}

	/// <summary>
	/// id is passed through, but the icon chosen comes from the per-side round counters in
	/// SetSkillTexture.
	/// </summary>
	public void RoundUIEffect(int id, RightandLeft type, int nRound)
	{
		switch (type)
		{
		case RightandLeft.left:
			StartCoroutine(StartUIEFFECT(type, m_LeftPos, nRound, id));
			break;
		case RightandLeft.right:
			StartCoroutine(StartUIEFFECT(type, m_RightPos, nRound, id));
			break;
		}
	}

	/// <summary>
	/// 0 means no partner. Otherwise the first slot whose id matches shows a full cooldown overlay
	/// and is added to the cooling list once. If no slot matches, nothing is shown, but the choose
	/// marker is still hidden.
	/// </summary>
	public void ParnterInit(int parnterID = 0)
	{
		if (parnterID == 0)
		{
			return;
		}
		int slot = 0;
		BattleRequestNode battleRequestNode = MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode;
		for (int i = 0; i < battleRequestNode.m_nPartnerID.Length; i++)
		{
			if (battleRequestNode.m_nPartnerID[i] == parnterID)
			{
				slot = i;
				UISprite cdSprite = m_BattlePartnerCD[slot].GetComponent<UISprite>();
				cdSprite.enabled = true;
				cdSprite.fillAmount = 1f;
				if (!m_parnterCD.Contains(slot))
				{
					m_parnterCD.Add(slot);
				}
				break;
			}
		}
		HideChooseParnterIcon();
	}

	public void HideChooseParnterIcon()
	{
		// The marker is moved far off screen rather than deactivated, so it can be placed again
		// later.
		if (base.transform.FindChild("B_MiddleRight/ChooseParnter") != null)
		{
			base.transform.FindChild("B_MiddleRight/ChooseParnter").localPosition = new UnityEngine.Vector3(-1000f, 0f, -200f);
		}
	}

	/// <summary>
	/// Decrements each cooling slot and sets its overlay to curCD/roundcd. Example with roundcd 3:
	/// 2 (0.67), 1 (0.33), then 0, when the overlay hides, curCD resets to 3 and the slot leaves
	/// the list. i is stepped back after a removal so the next entry is not skipped.
	/// </summary>
	public void UpdateParnterCD()
	{
		for (int i = 0; i < m_parnterCD.Count; i++)
		{
			m_CParnterCDInfo[m_parnterCD[i]].curCD--;
			UISprite cdSprite = m_BattlePartnerCD[m_parnterCD[i]].GetComponent<UISprite>();
			cdSprite.fillAmount = (float)m_CParnterCDInfo[m_parnterCD[i]].curCD / (float)m_CParnterCDInfo[m_parnterCD[i]].roundcd;
			if (m_CParnterCDInfo[m_parnterCD[i]].curCD <= 0)
			{
				cdSprite.enabled = false;
				m_CParnterCDInfo[m_parnterCD[i]].curCD = m_CParnterCDInfo[m_parnterCD[i]].roundcd;
				m_parnterCD.Remove(m_parnterCD[i]);
				i--;
			}
			else
			{
				cdSprite.enabled = true;
			}
		}
	}

	/// <summary>
	/// count must be a valid slot index. A slot can be chosen only when curCD &gt;= roundcd, that
	/// is, when it is not cooling down. The marker is placed over the slot by converting its world
	/// position into B_MiddleRight's local space, with z set to -200, and then the request is sent.
	/// </summary>
	public void Click_Parnter(int count)
	{
		Debug.LogWarning(m_nChooseParnterCount + "count:" + count);
		if (m_CParnterCDInfo == null)
		{
			Debug.LogError("m_CParnterCDInfo== null");
		}
		else if (m_CParnterCDInfo.Length <= 0)
		{
			Debug.LogError("m_CParnterCDInfo.Length <= 0");
		}
		else if (m_CParnterCDInfo[count].curCD >= m_CParnterCDInfo[count].roundcd)
		{
			m_nChooseParnterCount = count;
			base.transform.FindChild("B_MiddleRight/ChooseParnter").localPosition = base.transform.FindChild("B_MiddleRight").InverseTransformPoint(m_BattlePartnerCD[count].position) + new UnityEngine.Vector3(0f, 0f, -200f);
			Battle_Partner_Event(m_nChooseParnterCount);
		}
		else
		{
			Debug.LogWarning("=============================================CD中:" + m_CParnterCDInfo[count].curCD + "总CD：" + m_CParnterCDInfo[count].roundcd);
		}
	}

	/// <summary>
	/// Below level 37 it only shows a tip. Otherwise it flips the shared auto flag, animates the
	/// heads, and calls PartnerAuto with 0 when auto turns on and 1 when it turns off.
	/// </summary>
	public void partnerAutoContorl()
	{
		int sLevel = MainScript.m_GameSocket.m_roleMessage.m_roleInfoNode.sLevel;
		if (sLevel < 37)
		{
			MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("37级开放自动伙伴出击", new UnityEngine.Vector3(0f, 0f, -1f), Color.green);
			return;
		}
		bool autoFlag = MainScript.GetAnchor.GetComponent<BattleHandle>().partnerAutoFlag;
		autoFlag = !autoFlag;
		MainScript.GetAnchor.GetComponent<BattleHandle>().partnerAutoFlag = autoFlag;
		PartnerFlex(autoFlag);
		int autoValue = ((!autoFlag) ? 1 : 0);
		MainScript.GetAnchor.GetComponent<BattleHandle>().PartnerAuto(autoValue);
		HideChooseParnterIcon();
	}

	/// <summary>
	/// Plays the head tweens and the toggle rotation forward when hiding and backward when showing.
	/// The tip sprite switches to "txt_03" while hidden.
	/// </summary>
	public void PartnerFlex(bool ifHide)
	{
		string spriteName = ((!ifHide) ? "txt_02" : "txt_03");
		base.transform.FindChild("B_TopRight/autoTipe").GetComponent<UISprite>().spriteName = spriteName;
		TweenPosition[] headTweens = base.transform.FindChild("B_MiddleRight/Parnter").GetComponentsInChildren<TweenPosition>();
		for (int i = 0; i < headTweens.Length; i++)
		{
			headTweens[i].method = UITweener.Method.EaseIn;
			headTweens[i].duration = 0.3f;
			headTweens[i].Play(ifHide);
		}
		TweenRotation autoRotation = base.transform.FindChild("B_TopRight/partnerAuto").GetComponent<TweenRotation>();
		autoRotation.Play(ifHide);
	}

	/// <summary>
	/// Instant version of the hidden state, used at Start: heads are placed at the collapsed
	/// position, the toggle is rotated 90°, and the same PartnerAuto(0) is sent that turning auto
	/// on sends.
	/// </summary>
	public void HidePartnerHead()
	{
		Transform partners = base.transform.FindChild("B_MiddleRight/Parnter");
		for (int i = 0; i < 5; i++)
		{
			partners.FindChild("PartnerItem" + i).localPosition = new UnityEngine.Vector3(0f, 278.5f, 0f);
		}
		base.transform.FindChild("B_TopRight/partnerAuto").localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0f, 0f, 90f));
		MainScript.GetAnchor.GetComponent<BattleHandle>().PartnerAuto(0);
		base.transform.FindChild("B_TopRight/autoTipe").GetComponent<UISprite>().spriteName = "txt_03";
	}

	/// <summary>
	/// Used when the battle has no partners, so the auto toggle and its tip are removed.
	/// </summary>
	public void HidePartnerAutoLabel()
	{
		Transform topRight = base.transform.FindChild("B_TopRight");
		topRight.FindChild("autoTipe").gameObject.SetActive(false);
		topRight.FindChild("partnerAuto").gameObject.SetActive(false);
	}

	/// <summary>
	/// Writes a message carrying the partner id of the chosen slot and sends it through the shared
	/// socket's send cache.
	/// </summary>
	private void Battle_Partner_Event(int count)
	{
		BattleRequestNode battleRequestNode = MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode;
		MainScript.m_GameSocket.m_SendCache.BeginWrite(MainScript.m_GameSocket.GetByteLenght(1), 20, 6);
		MainScript.m_GameSocket.m_SendCache.WriteInt(battleRequestNode.m_nPartnerID[count]);
		MainScript.m_GameSocket.m_SendCache.EndWrite();
		MainScript.m_GameSocket.Send();
		BasePartnerTemplate basePartnerTemplate = MainScript.GetDataBase.partner[battleRequestNode.m_nPartnerID[count]];
	}

	/// <summary>
	/// Shows up to five partner slots and disables the sprite and collider of empty ones. Cooldown
	/// info is built for every partner id with curCD equal to roundcd, so every partner is
	/// available at the start of the battle.
	/// </summary>
	public void SetPanentTexture()
	{
		BattleRequestNode battleRequestNode = MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode;
		int[] nPartnerID = battleRequestNode.m_nPartnerID;
		Debug.Log(nPartnerID.Length);
		Transform partners = m_Transform.FindChild("B_MiddleRight/Parnter");
		for (int i = 0; i < 5; i++)
		{
			Transform partnerItem = partners.FindChild("PartnerItem" + i);
			if (i < nPartnerID.Length)
			{
				BasePartnerTemplate partnerData = MainScript.GetDataBase.partner[nPartnerID[i]];
				partnerItem.FindChild("PartnerPartner" + i).GetComponent<UISprite>().enabled = true;
				partnerItem.FindChild("PartnerPartner" + i).GetComponent<UISprite>().spriteName = partnerData.m_strNormalID;
				partnerItem.FindChild("PartnerPartner" + i).GetComponent<BoxCollider>().enabled = true;
				partnerItem.FindChild("BGPartnerPartner" + i).GetComponent<UISprite>().enabled = true;
				partnerItem.FindChild("PartnerPartner" + i).GetComponent<UISprite>().MakePixelPerfect();
			}
			else
			{
				partnerItem.FindChild("PartnerPartner" + i).GetComponent<UISprite>().enabled = false;
				partnerItem.FindChild("PartnerPartner" + i).GetComponent<BoxCollider>().enabled = false;
				partnerItem.FindChild("BGPartnerPartner" + i).GetComponent<UISprite>().enabled = false;
			}
		}
		m_CParnterCDInfo = new CParnterCDInfo[nPartnerID.Length];
		for (int j = 0; j < nPartnerID.Length; j++)
		{
			m_CParnterCDInfo[j] = new CParnterCDInfo();
			m_CParnterCDInfo[j].count = j;
			m_CParnterCDInfo[j].id = nPartnerID[j];
			BasePartnerTemplate partnerData = MainScript.GetDataBase.partner[nPartnerID[j]];
			m_CParnterCDInfo[j].roundcd = partnerData.m_nCD;
			m_CParnterCDInfo[j].curCD = partnerData.m_nCD;
		}
	}

	/// <summary>
	/// Picks the next skill for the icon parked at index 4. The index is (counter + 5) % list
	/// length, since five icons are already showing. With 3 moves, the first call picks move 2,
	/// which follows the 0,1,2,0,1 laid out by InitUI. An empty list leaves skillId 0, and any id
	/// not in the skill table shows "icon_catt".
	/// </summary>
	private void SetSkillTexture(Transform[] tran, RightandLeft type, int round, int m_nUserSkill)
	{
		int skillId = 0;
		BattleRequestNode battleRequestNode = MainScript.m_GameSocket.m_battleMessage.m_BattleRequestNode;
		switch (type)
		{
		case RightandLeft.left:
			if (battleRequestNode.m_nRivalMoveID.Length > 0)
			{
				skillId = battleRequestNode.m_nRivalMoveID[(m_nBattleleftRoundCount + 5) % battleRequestNode.m_nRivalMoveID.Length];
				m_nBattleleftRoundCount++;
			}
			break;
		case RightandLeft.right:
			if (battleRequestNode.m_nMoveID.Length > 0)
			{
				skillId = battleRequestNode.m_nMoveID[(m_nBattlerightRoundCount + 5) % battleRequestNode.m_nMoveID.Length];
				m_nBattlerightRoundCount++;
			}
			break;
		}
		if (MainScript.GetDataBase.skill.ContainsKey(skillId))
		{
			BaseSkillTemplate baseSkillTemplate = MainScript.GetDataBase.skill[skillId];
			tran[4].GetComponent<UISprite>().spriteName = baseSkillTemplate.m_strIcon;
		}
		else
		{
			tran[4].GetComponent<UISprite>().spriteName = "icon_catt";
		}
	}

	/// <summary>
	/// Partner skills center the label. Other skills pick a position from the adjacent pair (0,1),
	/// (1,2) or (2,3) in either order; any other pair falls back to the first position. Unknown
	/// skill ids log and return without showing anything.
	/// </summary>
	public void SetSkillName(RightandLeft type, int skillid, int NumPos1, int NumPos2 = 0, bool isParnter = false)
	{
		if (!MainScript.GetDataBase.skill.ContainsKey(skillid))
		{
			Debug.LogError("技能id:" + skillid);
			return;
		}
		Transform nameTran = m_BattleSkillName[0];
		UnityEngine.Vector3 vector = UnityEngine.Vector3.zero;
		switch (type)
		{
		case RightandLeft.left:
			nameTran = m_BattleSkillName[0];
			break;
		case RightandLeft.right:
			nameTran = m_BattleSkillName[1];
			break;
		}
		if (nameTran == null)
		{
			Debug.LogError("tf is null");
			return;
		}
		if (isParnter)
		{
			nameTran.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
		}
		else
		{
			int posIndex = 0;
			if ((NumPos1 == 0 && NumPos2 == 1) || (NumPos1 == 1 && NumPos2 == 0))
			{
				posIndex = 0;
			}
			else if ((NumPos1 == 1 && NumPos2 == 2) || (NumPos1 == 2 && NumPos2 == 1))
			{
				posIndex = 1;
			}
			else if ((NumPos1 == 2 && NumPos2 == 3) || (NumPos1 == 3 && NumPos2 == 2))
			{
				posIndex = 2;
			}
			nameTran.localPosition = m_vSkillPos2[posIndex];
		}
		UILabel label = nameTran.GetComponent<UILabel>();
		label.enabled = true;
		label.text = MainScript.GetDataBase.skill[skillid].m_strName;
		// The label scales in over 0.2s and is hidden 0.7s after the call.
		StartCoroutine(SetSkillNameEffect_Scale(nameTran.GetComponent<TweenScale>(), 0.2f, 0.5f));
	}

	/// <summary>
	/// Hides both skill-name labels, whichever side called.
	/// </summary>
	private void ComSkillName()
	{
		m_BattleSkillName[0].GetComponent<UILabel>().enabled = false;
		m_BattleSkillName[1].GetComponent<UILabel>().enabled = false;
	}

	private IEnumerator SetSkillNameEffect_Scale(TweenScale tw, float nTime, float nCuTime)
	{
		tw.enabled = true;
		tw.Reset();
		tw.duration = nTime;
		yield return new WaitForSeconds(nTime + nCuTime);
		ComSkillName();
	}

	/// <summary>
	/// Hides the combo by moving it off screen; the object stays loaded for reuse.
	/// </summary>
	public void HideCombo()
	{
		if (ComboTran != null)
		{
			ComboTran.localPosition = new UnityEngine.Vector3(-3000f, 0f, 0f);
		}
	}

	/// <summary>
	/// The combo prefab is loaded once, parented here, and reused on later calls.
	/// </summary>
	public void ComboShow(int nowCount)
	{
		count = nowCount;
		if (ComboTran == null)
		{
			ComboTran = LoadResources.GetResourceObject("Battle/Combo", base.transform).transform;
			StartCoroutine(ComboShowInitData());
		}
		else
		{
			StartCoroutine(ComboShowInitData());
		}
	}

	/// <summary>
	/// Shows the digit sprite "noy_0" plus the incremented count and runs the effect for 1.2s.
	/// Example: nowCount 2 shows "noy_03".
	/// </summary>
	private IEnumerator ComboShowInitData()
	{
		count++;
		ComboTran.FindChild("ComboLabel/num").GetComponent<UISprite>().spriteName = "noy_0" + count;
		ComboTran.localPosition = UnityEngine.Vector3.zero;
		ComboTran.FindChild("effect_15001").GetComponent<EffectHandler>().enabled = true;
		yield return new WaitForSeconds(1.2f);
		ComboTran.FindChild("effect_15001").GetComponent<EffectHandler>().enabled = false;
	}

	/// <summary>
	/// Public iterator, so callers must run it with StartCoroutine. The overlay is loaded on first
	/// use, shows the texture for this skill id, starts its clip sweep after 0.5s, and turns the
	/// effect off about 1.3s in.
	/// </summary>
	public IEnumerator SetSkillShow1(RightandLeft type, int skillid, int NumPos)
	{
		Debug.Log("SkillTexture/" + skillid);
		if (m_BattleRecruitName == null)
		{
			m_BattleRecruitName = LoadResources.GetResourceObject("SkillTexture/SkillTexture", m_Transform).transform;
		}
		m_BattleRecruitName.FindChild("Panel/SkillTexture").GetComponent<UITexture>().mainTexture = LoadResources.GetResourceTexture2D("SkillTexture/" + skillid);
		m_BattleRecruitName.localPosition = UnityEngine.Vector3.zero;
		m_BattleRecruitName.FindChild("Effect_15001").GetComponent<EffectHandler>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(SetCenter(m_BattleRecruitName.FindChild("Panel").GetComponent<UIPanel>(), UnityEngine.Vector2.zero));
		yield return new WaitForSeconds(0.8f);
		m_BattleRecruitName.FindChild("Effect_15001").GetComponent<EffectHandler>().enabled = false;
	}

	/// <summary>
	/// Each step moves the clip center 20 right and starts a new coroutine 0.02s later. From zero
	/// the center reaches 200 on the tenth step; then the overlay is moved off screen and the
	/// center is reset.
	/// </summary>
	private IEnumerator SetCenter(UIPanel up, UnityEngine.Vector2 center)
	{
		center.x += 20f;
		up.SetPanelClipingCenter(center);
		yield return new WaitForSeconds(0.02f);
		if (center.x >= 200f)
		{
			m_BattleRecruitName.localPosition = new UnityEngine.Vector3(-1000f, 0f, 0f);
			up.SetPanelClipingCenter(UnityEngine.Vector2.zero);
		}
		else
		{
			StartCoroutine(SetCenter(up, center));
		}
	}

	/// <summary>
	/// Resets both skill counters, so the next SetSkillTexture call again starts after the fifth
	/// move.
	/// </summary>
	public void InitUIInfo()
	{
		m_nBattleleftRoundCount = 0;
		m_nBattlerightRoundCount = 0;
	}

	public void ClearUIInfo()
	{
	}
}
