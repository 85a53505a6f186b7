/*
 * Plays a looping test battle without server data. Start sets the shared music manager from this
 * object, runs DoTest on each assigned role, and starts DoStart. DoStart sets the shadow height on
 * every child role, then replays one fixed skill on the left mover forever, with each pass waiting
 * for the previous one to finish.
 */
using System.Collections;
using UnityEngine;

public class BattleManagerTest : MonoBehaviour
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
    public float ShadowHigh = 0f;
	IEnumerator DoStart()
	{
		BattleRole[] roles=this.GetComponentsInChildren<BattleRole>();
		foreach(BattleRole br in roles)
		{
	        br.SetShadowHigh(ShadowHigh);		
		}
		while (true)
		{
			yield return StartCoroutine(LeftPlayerMove.PlayTest("skill05_hurt", "skill05_move", 5.66f));
		}
	}
	
	void Start()
	{
		BattleManager.MusicMgr = GetComponent<MusicManager>();
		if (LeftPlayer != null)
			LeftPlayer.DoTest();
		if (RightPlayer != null)
			RightPlayer.DoTest();
		if (LeftPartner != null)
			LeftPartner.DoTest();
		if (RightPartner != null)
			RightPartner.DoTest();
		StartCoroutine(DoStart());
	}
}
