/*
 * Stages a turn-based battle scene from server data. Awake registers this component with the
 * battle handler and sends the request that matches how the battle was entered. LoadAllPlayer
 * builds both fighters and their partners from the data tables and preloads every skill's
 * animations and events. BattleRound then plays one server round, attack by attack. For each
 * attack, GetMoveInfo picks the target's reaction, the damage is split into per-hit amounts in
 * _hurtQueue, and the code yields to the attacking side's mover coroutine. The ids, HP and MP
 * maxima set by LoadAllPlayer must be in place before BattleRound runs, because they decide which
 * side attacks and whether the target dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleManager : MonoBehaviour
{
	public BattlePlayerMove LeftPlayerMove;
	public BattlePlayerMove RightPlayerMove;
	public BattlePartnerMove LeftPartnerMove;
	public BattlePartnerMove RightPartnerMove;
	public BattlePartnerLowMove LeftPartnerLowMove;
	public BattlePartnerLowMove RightPartnerLowMove;
	public BattleRole LeftPlayer;
	public BattleRole RightPlayer;
	public BattleRole LeftPartner;
	public BattleRole RightPartner;
	/// <summary>
	/// Set in LoadAllPlayer and compared with each round's m_nBattleID to decide whether the left
	/// or right side is attacking.
	/// </summary>
	private int _leftId = 0;
	private int _rightId = 0;
	
	/// <summary>
	/// Overwritten by every attack in BattleRound through GetMoveInfo, so it holds the last
	/// attack's damage type.
	/// </summary>
	public HeadHurtNum.DamageType _damageType;

	/// <summary>
	/// Keyed by partner template id, with one instance per id even when both sides field the same
	/// partner.
	/// </summary>
	private Dictionary<int, BattlePlayer> _partners = new Dictionary<int, BattlePlayer>();
	/// <summary>
	/// Per-hit damage amounts for the current attack only, because BattleRound clears the queue
	/// before each attack.
	/// </summary>
	public Queue<int> _hurtQueue = new Queue<int>();

	public float ShadowHigh = 0f;
	
	public int _leftHp;
	public int _leftHpMax;
	public int _rightHp;
	public int _rightHpMax;
	
	/// <summary>
	/// False when the left side attacks and true when the right side attacks, so it is true while
	/// the left side is the target.
	/// </summary>
	public bool _leftHurt = false;
	
	/// <summary>
	/// Taken from the current MP in the request node, not from a separate maximum.
	/// </summary>
	public int _leftMpMax;
	public int _rightMpMax;
	/// <summary>
	/// Registers with the battle handler first, then sends the one request matching the entry type.
	/// An entry type not in the switch sends nothing. Every request targets
	/// BattleHandle.m_targetId, which is cast to short for the HuaShan request.
	/// </summary>
	void Awake ()
	{
		MainScript.GetAnchor.GetComponent<BattleHandle>().SetBattleManager(this);
		
		BattleComeFormType type = MainScript.GetAnchor.GetComponent<BattleHandle>().m_BattleComeFormType;

		switch(type)
		{
			case BattleComeFormType.Monster:
			MainScript.GetAnchor.GetComponent<BattleHandle>().SendRaidBattleRequest(BattleHandle.m_targetId, BattleComeFormType.RAID);
			break;
			case BattleComeFormType.HUASHANLUNJIAN:
			MainScript.GetAnchor.GetComponent<HuaShanHandle>().SendHuaShanBattle((short)BattleHandle.m_targetId);
			break;
			case BattleComeFormType.JIANGHUTIAOZHAN:
			MainScript.GetAnchor.GetComponent<JiangHuChallengeHandle>().JiangHuChallengeRequest(BattleHandle.m_targetId);
			break;
			case BattleComeFormType.WORLDBOSS:
			MainScript.GetAnchor.GetComponent<UIGameWorldBossHandle>().SendBattleWorldBoss(BattleHandle.m_targetId);
			break;
		}
	
		MusicMgr = MainScript.GetAnchor.GetComponent<MusicManager>();
	}
	
	/// <summary>
	/// Picks the target's reaction for one attack. Block beats dodge and dodge beats crit, so a
	/// blocked crit shows as BLOCK. A dodge zeroes the hit count, so no damage numbers are queued.
	/// Death then replaces only the move path and event, so a killing crit keeps CRIT and its hit
	/// split but plays the death path.
	/// </summary>
	private void GetMoveInfo(BaseSkillTemplate bs, BattleInfoNode.BattleInfo bi, bool dead,out HeadHurtNum.DamageType damageType ,out string anim, out string move, out string eve, out int time, out string ratio, out int rationum)
	{
		anim = bs.m_strUsemo;
		move = bs.m_strHurtPath;
		eve = bs.m_strHurtEvent;
		time = GetMoveTime(bs, bi, dead);
		rationum = bs.m_nHits;
		ratio = bs.m_strHitDamage;
		damageType = HeadHurtNum.DamageType.ORDINAY;
		if (bi.m_sBlock == 1)
		{
			move = bs.m_strParryPath;
			eve = bs.m_strParryEvent;
			rationum = bs.m_nParryHits;
			ratio = bs.m_strParryHitDamage;
			damageType = HeadHurtNum.DamageType.BLOCK;
		}
		else if (bi.m_sHit == 0)
		{
			move = bs.m_strDodgePath;
			eve = bs.m_strDodgeEvent;
			rationum = 0;
			ratio = string.Empty;
            damageType = HeadHurtNum.DamageType.DODGE;
		}
		else if(bi.m_sCrit==1)
		{
			damageType = HeadHurtNum.DamageType.CRIT;
		}
		if (dead)
		{
			move = bs.m_strDeadPath;
			eve = bs.m_strDeadEvent;
		}
	}

	/// <summary>
	/// Uses the same priority as GetMoveInfo, so the duration matches the chosen path: parry before
	/// dodge, and death overriding both. Crits use the normal hurt time. Values are milliseconds.
	/// </summary>
	private int GetMoveTime(BaseSkillTemplate bs, BattleInfoNode.BattleInfo bi, bool dead)
	{
		int time = bs.m_nHurtAnimTime;
		if (bi.m_sBlock == 1)
		{
			time = bs.m_nParryAnimTime;
		}
		else if (bi.m_sHit == 0)
		{
			time = bs.m_nDodgeAnimTime;
		}
		if (dead)
		{
			time = bs.m_nDeadAnimTime;
		}
		return time;
	}
	
	/// <summary>
	/// BattleReady, BattleIdle and BattleTimeOut each play one pose on both fighters and hold it
	/// for the given seconds. Each ends at once if either role is unassigned.
	/// </summary>
	public IEnumerator BattleReady(float time = 1f)
	{
		if (LeftPlayer == null || RightPlayer == null)yield break;
		LeftPlayer.PlayAnim("ready01");
		RightPlayer.PlayAnim("ready01");
		yield return new WaitForSeconds(time);
	}
	
	public IEnumerator BattleIdle(float time)
	{
		if (LeftPlayer == null || RightPlayer == null)yield break;
		LeftPlayer.PlayAnim("atkIdle01");
		RightPlayer.PlayAnim("atkIdle01");
		yield return new WaitForSeconds(time);
	}
	
	/// <summary>
	/// On timeout the left side always plays the losing pose and the right side the winning one.
	/// </summary>
	public IEnumerator BattleTimeOut(float time)
	{
		if (LeftPlayer == null || RightPlayer == null)yield break;
		LeftPlayer.PlayAnim("fail01");
		RightPlayer.PlayAnim("win01");
		yield return new WaitForSeconds(time);
	}
	
	/// <summary>
	/// Plays one server round. Each entry is one attack by node.m_nBattleID, and attacks play in
	/// order. Each yield waits for that attack's animation coroutine, so attacks never overlap. The
	/// handler's m_isPlay stays true for the whole round.
	/// </summary>
	public IEnumerator BattleRound(BattleInfoNode node)
	{
		if(node.m_BattleInfo.Length<=0)
		{
			Debug.LogWarning(node.m_nBattleID.ToString()+" : 的攻击为空？？？");
		}
		MainScript.GetAnchor.GetComponent<BattleHandle>().m_isPlay = true;
		
		// Starts true, so a round with no playable attacks counts as ending in a kill. Otherwise
		// it holds the result of the last attack processed, which the last-round check below
		// reads.
		bool dead = true;
		
		foreach (BattleInfoNode.BattleInfo bi in node.m_BattleInfo)
		{
			if (!MainScript.GetDataBase.skill.ContainsKey(bi.m_nUserSkill))
			{
				Debug.LogWarning("没有找到技能 :" + bi.m_nUserSkill);
				continue;
			}
			BaseSkillTemplate bs = MainScript.GetDataBase.skill[bi.m_nUserSkill];
			
			Debug.LogWarning("使用技能 :"+bi.m_nUserSkill);
			
			_hurtQueue.Clear();
			
			int hp = 0;
			// If the attacker id matches neither side, hp stays 0 and the attack is treated as
			// lethal.
			if(_leftId == node.m_nBattleID)
			{
				_leftHp = bi.m_nAtkHp;
				// The attacker's own HP comes from the server each attack, while the target's HP is
				// only predicted here; the hit's damage numbers lower it through SetHpSprite, so the
				// next hit is measured from the reduced value.
				hp = _rightHp - bi.m_nHamage;
			}
			else if(_rightId == node.m_nBattleID)
			{
				_rightHp = bi.m_nAtkHp;
				hp = _leftHp - bi.m_nHamage;
			}
			else
			{
				Debug.LogWarning("错误的攻击者："+node.m_nBattleID);
			}
			// Zero or below counts as a kill; for example, a target at 80 HP taking 80 damage
			// gives hp 0 and dead.
			if(hp>0)
				dead = false;
			else
				dead = true;
			

			string skillanim;
			string skillmove;
			string skillevent;
			int skilltime;
			string skillratio;
			int skillrationum;
			GetMoveInfo(bs, bi, dead,out _damageType, out skillanim, out skillmove, out skillevent, out skilltime, out skillratio, out skillrationum);
			// Each ratio entry is a percentage of the attack's total damage, truncated by integer
			// division. Ratios 30 and 70 on 250 damage queue 75 and 175, and 33 percent of 10
			// gives 3.
			if (skillrationum > 0)
			{
				int[] ratio = ConversionState.StringToConIntGround(skillratio);
				foreach (int s in ratio)
				{
					int num = (int)(s * bi.m_nHamage / 100);
					_hurtQueue.Enqueue(num);
				}
			}
			// Template times are in milliseconds, so 1500 becomes 1.5 seconds.
			float time = skilltime / 1000.0f;
			// A non-zero parent id means a partner performs this attack instead of the fighter.
			// Attacks whose partner was never loaded or has no template are skipped with no
			// animation.
			if (bi.m_nParentID != 0)
			{
				//伙伴动作
				if (!_partners.ContainsKey(bi.m_nParentID))
					continue;
				
				BattlePlayer partner = _partners[bi.m_nParentID];
				if (!MainScript.GetDataBase.partner.ContainsKey(bi.m_nParentID))
					continue;
				BasePartnerTemplate ps = MainScript.GetDataBase.partner[bi.m_nParentID];
				
				// Ultra type 1 partners use the BattlePartnerMove movers and the rest use the low
				// movers, which also receive the death flag. This matches how LoadAllPlayer
				// preloaded their animations.
				if(ps.m_nUltraType == 1)
				{//高级助战动画
					
					// The partner is pointed at both fighters before playing. Only the left side
					// triggers DoPartnerSkill on the handler, in both partner branches.
					if(_leftId == node.m_nBattleID)
					{
						_leftHurt = false;
						MainScript.GetAnchor.GetComponent<BattleHandle>().SetMpSprite(true,bi.m_nAtkMp,_leftMpMax);
						partner.Main = LeftPlayer.GetPlayer();
						partner.Other = RightPlayer.GetPlayer();
						
						LeftPartner.SetPlayer(partner);
						MainScript.GetAnchor.GetComponent<BattleHandle>().DoPartnerSkill(bi.m_nParentID);
						
						Debug.LogWarning("右边   当前hp is "+hp+" 伤害 is "+bi.m_nHamage);
						yield return StartCoroutine(LeftPartnerMove.PlaySkill(bi.m_nParentID, skillanim, skillmove, skillevent, time));
					}
					else if(_rightId == node.m_nBattleID)
					{
						_leftHurt = true;
						MainScript.GetAnchor.GetComponent<BattleHandle>().SetMpSprite(false,bi.m_nAtkMp,_rightMpMax);
						partner.Main = RightPlayer.GetPlayer();
						partner.Other = LeftPlayer.GetPlayer();
						
						RightPartner.SetPlayer(partner);
						
						Debug.LogWarning("左边   当前hp is "+hp+" 伤害 is "+bi.m_nHamage);
						yield return StartCoroutine(RightPartnerMove.PlaySkill(bi.m_nParentID, skillanim, skillmove, skillevent, time));
					}
				}
				else
				{
					if(_leftId == node.m_nBattleID)
					{
						_leftHurt = false;
						MainScript.GetAnchor.GetComponent<BattleHandle>().SetMpSprite(true,bi.m_nAtkMp,_leftMpMax);
						partner.Main = LeftPlayer.GetPlayer();
						partner.Other = RightPlayer.GetPlayer();
						
						LeftPartner.SetPlayer(partner);
						MainScript.GetAnchor.GetComponent<BattleHandle>().DoPartnerSkill(bi.m_nParentID);
						
						Debug.LogWarning("右边   当前hp is "+hp+" 伤害 is "+bi.m_nHamage);
						yield return StartCoroutine(LeftPartnerLowMove.PlaySkill(bi.m_nParentID, skillanim, skillmove, skillevent, time, dead));

					}
					else if(_rightId == node.m_nBattleID)
					{
						_leftHurt = true;
						MainScript.GetAnchor.GetComponent<BattleHandle>().SetMpSprite(false,bi.m_nAtkMp,_rightMpMax);
						partner.Main = RightPlayer.GetPlayer();
						partner.Other = LeftPlayer.GetPlayer();
						
						RightPartner.SetPlayer(partner);
						
						Debug.LogWarning("左边   当前hp is "+hp+" 伤害 is "+bi.m_nHamage);
						
						yield return StartCoroutine(RightPartnerLowMove.PlaySkill(bi.m_nParentID, skillanim, skillmove, skillevent, time, dead));
					}
				}
			}
			else
			{
				// The next round is requested in parallel and not awaited, so the request goes out
				// while this attack is still animating. The last round requests nothing.
				if(node.m_isLastRound==0)
				{
					StartCoroutine(AskNextBattle(time));
				}
				if(_leftId == node.m_nBattleID)
				{
					_leftHurt = false;
					MainScript.GetAnchor.GetComponent<BattleHandle>().SetMpSprite(true,bi.m_nAtkMp,_leftMpMax);
					Debug.LogWarning("右边   当前hp is "+hp+" 伤害 is "+bi.m_nHamage);
					yield return StartCoroutine(LeftPlayerMove.PlaySkill(skillanim, skillmove, skillevent, time));
				}
				else if(_rightId == node.m_nBattleID)
				{
					_leftHurt = true;
					MainScript.GetAnchor.GetComponent<BattleHandle>().SetMpSprite(false,bi.m_nAtkMp,_rightMpMax);
					Debug.LogWarning("左边   当前hp is "+hp+" 伤害 is "+bi.m_nHamage);
					yield return StartCoroutine(RightPlayerMove.PlaySkill(skillanim, skillmove, skillevent, time));
				}
			}
		}
		// On the last round, a surviving target triggers a fixed fell/win pose pair for two
		// seconds before the end sequence starts. A lethal final hit goes straight to the end
		// sequence, since the death path already played.
		if (node.m_isLastRound == 1)
		{
			if (!dead)
			{
				LeftPlayer.PlayAnim("fell01");
				RightPlayer.PlayAnim("win01");
				yield return new WaitForSeconds(2.0f);
			}
			StartCoroutine(MainScript.GetAnchor.GetComponent<BattleHandle>().PlayBattleEnd(false));
		}
		// Cleared as soon as PlayBattleEnd is started, not after it finishes.
		MainScript.GetAnchor.GetComponent<BattleHandle>().m_isPlay = false;
	}
	
	
	/// <summary>
	/// Left is always the local role from node1 and right is the rival. Fighters are loaded before
	/// partners and then linked to each other through Other, which partners later copy as Main and
	/// Other in BattleRound.
	/// </summary>
	public void LoadAllPlayer(BattleRequestNode node,RoleInfoNode node1)
	{
		_leftId = node1.nRoleID;
		_rightId = node.m_nRivalID;
		
		BattlePlayer player1 = null;
		Debug.Log("Left : "+_leftId+"  Right : "+_rightId+ " Left HPMAX :"+node.m_nMaxHp + " Right HPMAX :" + node.m_nRivalMaxHp);
		_leftHp = node.m_nHp;
		_leftHpMax = node.m_nMaxHp;
		
		_rightHp = node.m_nRivalHp;
		_rightHpMax = node.m_nRivalMaxHp;
		
		_leftMpMax = node.m_nMp;
		_rightMpMax = node.m_nRivalMp;
		
		if (MainScript.GetDataBase.clothes.ContainsKey(node1.nClothID))
		{
			BaseClothesTemplate m1 = MainScript.GetDataBase.clothes[node1.nClothID];
			player1 = LoadPlayer(m1.m_model, m1.m_bip, node.m_nMoveID, LeftPlayer, LeftPlayerMove);
			LeftPlayer.SetPlayer(player1);
			if (player1 != null)
			{
				LoadWeapon(node1.nWeaponID, player1.transform);
				player1.SetWeaponRender();
			}
		}
		BattlePlayer player2 = null;
		// Rival type 1 is a monster looked up by the rival id, and type 2 is a dressed character
		// with a weapon. Any other type leaves the right role with no player.
		if (node.m_sRivalType == 1)
		{
			if (MainScript.GetDataBase.monster.ContainsKey(node.m_nRivalID))
			{
				BaseMonsterTemplate m2 = MainScript.GetDataBase.monster[node.m_nRivalID];
				player2 = LoadPlayer(m2.m_strModel, m2.m_strBip, node.m_nRivalMoveID, RightPlayer, RightPlayerMove);
			}
		}
		else if (node.m_sRivalType == 2)
		{
			if (MainScript.GetDataBase.clothes.ContainsKey(node.m_nRivalClothId))
			{
				BaseClothesTemplate m2 = MainScript.GetDataBase.clothes[node.m_nRivalClothId];
				player2 = LoadPlayer(m2.m_model, m2.m_bip, node.m_nRivalMoveID, RightPlayer, RightPlayerMove);
				LoadWeapon(node.m_nRivalWeapon, player2.transform);
			}
		}
		if (player2 != null)
			player2.SetWeaponRender();
		// Called even when player2 is null, so a failed load leaves the right role empty.
		RightPlayer.SetPlayer(player2);
		if (player1 != null)
			player1.Other = player2;
		if (player2 != null)
			player2.Other = player1;
		// Only the first skill in each partner's group is used. Animations are loaded onto the
		// side's mover before the duplicate check, so a partner on both sides gets its reactions
		// on both movers but shares one instance in _partners.
		foreach (int p in node.m_nPartnerID)
		{
			if (!MainScript.GetDataBase.partner.ContainsKey(p))
				continue;
			BasePartnerTemplate ps = MainScript.GetDataBase.partner[p];
			int[] skillids = ConversionState.StringToConIntGround(ps.m_strSkillGroup);
			if (skillids == null)
				continue;
				
			if(ps.m_nUltraType == 1)
			{
				SetPartnerMove(p, ps.m_strBip, skillids[0], LeftPartnerMove);
			}
			else
			{
				SetPartnerLowMove(p, ps.m_strBip, skillids[0], LeftPartnerLowMove);
			}
			
			if (_partners.ContainsKey(p))
				continue;
			BattlePlayer seckill = LoadPartner(p, ps.m_strModel, ps.m_strBip, skillids[0]);
			if (seckill == null)
				continue;
			_partners.Add(p, seckill);
			seckill.SetWeaponRender();
		}
		
		// Same steps as the left loop, using the right-side movers.
		foreach (int p in node.m_nRivalPartnerID)
		{
			if (!MainScript.GetDataBase.partner.ContainsKey(p))
				continue;
			BasePartnerTemplate ps = MainScript.GetDataBase.partner[p];
			int[] skillids = ConversionState.StringToConIntGround(ps.m_strSkillGroup);
			if (skillids == null)
				continue;
				
			if(ps.m_nUltraType == 1)
			{
				SetPartnerMove(p, ps.m_strBip, skillids[0], RightPartnerMove);
			}
			else
			{
				SetPartnerLowMove(p, ps.m_strBip, skillids[0], RightPartnerLowMove);
			}
			
			if (_partners.ContainsKey(p))
				continue;
			BattlePlayer seckill = LoadPartner(p, ps.m_strModel, ps.m_strBip, skillids[0]);
			if (seckill == null)
				continue;
			_partners.Add(p, seckill);
			seckill.SetWeaponRender();
		}
		LeftPlayerMove.Idle();
	}

	/// <summary>
	/// Weapon id 0 means no weapon. The refine template's first model is attached under hand socket
	/// 1, and an optional second model under hand socket 2.
	/// </summary>
	private void LoadWeapon(int weaponID, Transform parent)
	{
		if (weaponID == 0)
		{
			Debug.LogWarning("没有武器");
			return;
		}
		if (!MainScript.GetDataBase.refine.ContainsKey(weaponID))
		{
			Debug.LogError("配置表错误，武器id:" + weaponID);
			return;
		}
		Debug.Log("载入武器： " + weaponID);
		BaseRefineTemplate br = MainScript.GetDataBase.refine[weaponID];
		string path = "Weapon/" + br.m_strModel;
		LoadResources.GetResourceObject(path, parent.transform.FindChild(GameRoleInfoHandle.m_weaponHandSocket1));
		if (!string.IsNullOrEmpty(br.m_strModel2))
		{
			LoadResources.GetResourceObject("Weapon/" + br.m_strModel2, parent.transform.FindChild(GameRoleInfoHandle.m_weaponHandSocket2));
		}
	}
	
	/// <summary>
	/// Preloads, keyed by partner id, the four reaction paths that GetMoveInfo can choose as the
	/// move for this skill. SetPartnerLowMove does the same for low movers.
	/// </summary>
	private void SetPartnerMove(int p, string skeleton, int skillid, BattlePartnerMove pmove)
	{
		if (pmove == null || !MainScript.GetDataBase.skill.ContainsKey(skillid))
			return;
			
		BaseSkillTemplate bs = MainScript.GetDataBase.skill[skillid];
		
		pmove.LoadAnim(p, skeleton, bs.m_strHurtPath);
		pmove.LoadAnim(p, skeleton, bs.m_strParryPath);
		pmove.LoadAnim(p, skeleton, bs.m_strDodgePath);
		pmove.LoadAnim(p, skeleton, bs.m_strDeadPath);
	}
	
	private void SetPartnerLowMove(int p, string skeleton, int skillid, BattlePartnerLowMove pmove)
	{
		if (pmove == null || !MainScript.GetDataBase.skill.ContainsKey(skillid))
			return;
			
		BaseSkillTemplate bs = MainScript.GetDataBase.skill[skillid];
		
		pmove.LoadAnim(p, skeleton, bs.m_strHurtPath);
		pmove.LoadAnim(p, skeleton, bs.m_strParryPath);
		pmove.LoadAnim(p, skeleton, bs.m_strDodgePath);
		pmove.LoadAnim(p, skeleton, bs.m_strDeadPath);
	}
	
	/// <summary>
	/// Instantiates the partner model and deactivates it until BattleRound hands it to a partner
	/// role. If the skill is missing, the instance is destroyed and null is returned, so
	/// LoadAllPlayer never stores it.
	/// </summary>
	private BattlePlayer LoadPartner(int p, string name, string skeleton, int skillid)
	{
		GameObject obj = Resources.Load("Character/" + name) as GameObject;
		if (obj == null)
			return null;
			
		GameObject newobj = Instantiate(obj) as GameObject;
		BattlePlayer bplayer = null;
		try
		{
			bplayer = newobj.AddComponent<BattlePlayer>();
		}
		catch (UnityException e)
		{
			Debug.LogException(e);
		}
		bplayer.SetSkeleton(skeleton);
		bplayer.gameObject.SetActive(false);

		if (!MainScript.GetDataBase.skill.ContainsKey(skillid))
		{
			Destroy(newobj);
			return null;
		}
            
        bplayer.SetShadowHigh(ShadowHigh);

		BaseSkillTemplate bs = MainScript.GetDataBase.skill[skillid];

		bplayer.LoadSkillAnim(bs.m_strUsemo);
		bplayer.LoadSkillEvent(bs.m_strHurtEvent);
		bplayer.LoadSkillEvent(bs.m_strParryEvent);
		bplayer.LoadSkillEvent(bs.m_strDodgeEvent);
		bplayer.LoadSkillEvent(bs.m_strDeadEvent);

		return bplayer;
	}
	
	/// <summary>
	/// Unlike LoadPartner, this keeps the instance active and loads every listed skill. The use
	/// animation and events go on the player, and the reaction paths go on the side's mover, keyed
	/// by skeleton. Missing skills are skipped, so the player may end up with none.
	/// </summary>
	private BattlePlayer LoadPlayer(string name, string skeleton, int[] skillids, BattleRole role, BattlePlayerMove pmove)
	{
		GameObject obj = Resources.Load("Character/" + name) as GameObject;
		if (obj == null)
			return null;
			
		GameObject newobj = Instantiate(obj) as GameObject;
		BattlePlayer bplayer = newobj.AddComponent<BattlePlayer>();
		bplayer.SetSkeleton(skeleton);
        bplayer.SetShadowHigh(ShadowHigh);

		foreach (int s in skillids)
		{
			if (!MainScript.GetDataBase.skill.ContainsKey(s))
				continue;
				
			BaseSkillTemplate bs = MainScript.GetDataBase.skill[s];
			
			bplayer.LoadSkillAnim(bs.m_strUsemo);
			bplayer.LoadSkillEvent(bs.m_strHurtEvent);
			bplayer.LoadSkillEvent(bs.m_strParryEvent);
			bplayer.LoadSkillEvent(bs.m_strDodgeEvent);
			bplayer.LoadSkillEvent(bs.m_strDeadEvent);
			
			pmove.LoadAnim(skeleton, bs.m_strHurtPath);
			pmove.LoadAnim(skeleton, bs.m_strParryPath);
			pmove.LoadAnim(skeleton, bs.m_strDodgePath);
			pmove.LoadAnim(skeleton, bs.m_strDeadPath);
		}
        
		return bplayer;
	}
	
	/// <summary>
	/// Sends the next-round request one second before the attack's animation ends; for example, a
	/// 2.5-second attack waits 1.5 seconds. Attacks of one second or less send it at once.
	/// </summary>
	private IEnumerator AskNextBattle(float time)
	{
		if (time > 1)
		{
			yield return new WaitForSeconds(time-1);
		}
		MainScript.GetAnchor.GetComponent<BattleHandle>().SendNextBattle();
	}
    
    /// <summary>
    /// Static, set from the anchor in Awake and from BattleManagerTest.Start, so it holds whichever
    /// of the two ran last.
    /// </summary>
    public static MusicManager MusicMgr;
}
