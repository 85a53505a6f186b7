/*
 * Stages a two-character skill shot. This object's own Animation moves two child anchors,
 * SK_Player for the attacker and SK_PlayerHurt for the defender. Each BattleRole is attached to
 * its anchor through SetMoveTrans while the BattleCamera frames both centers. PlaySkill, PlayTest
 * and Ready are coroutines that run only when started with StartCoroutine, and the first two stop
 * the move animation after the given seconds. Awake returns at the first missing part, leaving
 * later fields null, and the staging methods then do nothing.
 */
using System.Collections;
using UnityEngine;

public class BattlePlayerMove : MonoBehaviour 
{
	private BattleCamera _camera;
	private Animation _anim;
	private Transform _attackerParent;
	private Transform _defenderParent;
	private Transform _trans;
	public BattleRole _attacker;
	public BattleRole _defender;

	void Awake()
	{
		_anim = GetComponent<Animation>();
		if (_anim == null)
		{
			Debug.LogError("BattlePlayerMove can't find Animation Component!");
			return;
		}
		_trans = transform;
		_attackerParent = _trans.FindChild("SK_Player");
		if (_attackerParent == null)
		{
			Debug.LogError("BattlePlayerMove can't find SK_Player!");
			return;
		}
		_defenderParent = _trans.FindChild("SK_PlayerHurt");
		if (_defenderParent == null)
		{
			Debug.LogError("BattlePlayerMove can't find SK_PlayerHurt!");
			return;
		}
		_camera = Camera.main.GetComponent<BattleCamera>();
		if (_camera == null)
		{
			Debug.LogError("BattlePlayerMove can't find BattleCamera!");
			return;
		}
	}
	public void LoadAnim(string skeleton, string anim)
	{
		// Clips come from Anim/<skeleton>/Move/<anim> and are added once under the anim name,
		// which the movename passed to PlaySkill must match.
		if (_anim.GetClip(anim) != null)
		{
			return;
		}
		if (string.IsNullOrEmpty(anim) || string.IsNullOrEmpty(skeleton))
		{
			return;
		}
		AnimationClip clip = Resources.Load("Anim/" + skeleton + "/Move/" + anim) as AnimationClip;
		if (clip == null)
		{
			return;
		}
		_anim.AddClip(clip, anim);
	}
	public void Idle()
	{
		if (_anim == null || _attacker == null || _defender == null || _camera == null)
		{
			return;
		}
		_camera.SetTwoPlayer(_attacker.Center, _defender.Center);
		_attacker.SetMoveTrans(_attackerParent);
		_defender.SetMoveTrans(_defenderParent);
	}
	public IEnumerator PlaySkill(string name, string movename, string eventname, float time)
	{
		if (_anim == null || _attacker == null || _defender == null || _camera == null)
		{
			yield break;
		}
		_camera.SetTwoPlayer(_attacker.Center, _defender.Center);
		_anim.Play(movename);
		_attacker.SetMoveTrans(_attackerParent);
		_defender.SetMoveTrans(_defenderParent);
		_attacker.PlaySkill(name, eventname);
		// The time should cover the skill; Stop then halts only the move animation, not the
		// attacker's skill clip.
		yield return new WaitForSeconds(time);
		Stop();
	}
	public IEnumerator PlayTest(string name, string movename, float time)
	{
		if (_anim == null || _attacker == null || _defender == null || _camera == null)
		{
			yield break;
		}
		_camera.SetTwoPlayer(_attacker.Center, _defender.Center);
		_anim.Play(movename);
		_attacker.SetMoveTrans(_attackerParent);
		_defender.SetMoveTrans(_defenderParent);
		_attacker.PlayAnim(name);
		yield return new WaitForSeconds(time);
		Stop();
	}
	public IEnumerator Ready(float time)
	{
		if (_anim == null || _attacker == null || _defender == null || _camera == null)
		{
			yield break;
		}
		_camera.SetTwoPlayer(_attacker.Center, _defender.Center);
		// Ready plays ready01 on both roles and stops nothing when the wait ends.
		_attacker.PlayAnim("ready01");
		_defender.PlayAnim("ready01");
		yield return new WaitForSeconds(time);
	}
	private void Stop()
	{
		if (_anim == null)
		{
			return;
		}
		_anim.Stop();
	}
}
