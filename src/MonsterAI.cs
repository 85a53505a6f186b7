/*
 * Starts a fight when the local player comes close to this monster. Awake schedules
 * UpdateMonsterState every 0.2 s after a 1 s delay. Start polls for the player object, and each
 * tick uses MonsterId to choose the guild boss check or the raid check.
 */
using UnityEngine;
using System.Collections;


public class MonsterAI : MonoBehaviour
{
	private const int PATROL = 1;
	private const int CHASE = 2;
	DataBase m_DataBase;
	public int MonsterId;
	public Vector3 m_vMove;
	public Vector3 m_vCoordinate;
	public Vector3 m_vTarget;

	public GameObject m_gPlayerMine;
	public Role player;//玩家追踪

	public int state;
	private bool isHome = false;
		
	void Awake()
	{
		InvokeRepeating("UpdateMonsterState" , 1 , 0.2f);
	}
	// Use this for initialization
	void Start()
	{
		m_DataBase	= MainScript.GetDataBase;

		StartCoroutine(setPlayer());
	}  	

	/// <summary>
	/// Retries every 0.2 s by starting a fresh coroutine until GameRoleInfoHandle has a PlayerMine.
	/// Until then both checks return early.
	/// </summary>
	IEnumerator setPlayer()
	{
		m_gPlayerMine=MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().PlayerMine;
		if(m_gPlayerMine!=null)
		{
			player=m_gPlayerMine.GetComponent<Role>();
			yield break;
		}else {
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(setPlayer());
		}

	}

	private void UpdateMonsterState()
	{
		// Only this id takes the guild boss path, which ignores the PATROL state.
		if(MonsterId==1058001)
		{
			GuildBossUpdate();
		}else{
			RaidUpdate();
		}

	}

	private void RaidUpdate()
	{
		// A monster in PATROL state never starts a raid battle.
		if(state==PATROL||m_gPlayerMine==null)
		{
			return;
		}

		// Vector2.Distance drops z from both positions. While the player is within 120 units and
		// alive and no battle is flagged, the request is sent again on each tick until
		// BattleHandle.m_bBattleState turns true.
		float  distance = Vector2.Distance(transform.localPosition,m_gPlayerMine.transform.localPosition);
		if(distance<120&&!player.isDead&&!BattleHandle.m_bBattleState)
		{
			//开始战斗
			MainScript.GetAnchor.GetComponent<BattleHandle>().SendRaidBattleRequest(MonsterId,BattleComeFormType.RAID);
		}
	}

	private void GuildBossUpdate()
	{
		if(m_gPlayerMine==null)
		{
			return;
		}
			
		float  distance = Vector2.Distance(transform.localPosition,m_gPlayerMine.transform.localPosition);
		if(distance<120&&!player.isDead&&!BattleHandle.m_bBattleState)
		{
			//开始战斗
			MainScript.GetAnchor.GetComponent<BattleHandle>().SendGuildBossBattleRequest(MonsterId,BattleComeFormType.GUILDBOSS);
		}
	}

	/// <summary>
	/// Clears monsterFindState on this object's Role, then ends 1.6 s later.
	/// </summary>
	public IEnumerator MonsterPatrol ()
	{
		gameObject.GetComponent<Role>().monsterFindState=false;
		yield return new WaitForSeconds(1.6f);
		if(state == 0)
		{
		}
		yield break;
		
	}

}
