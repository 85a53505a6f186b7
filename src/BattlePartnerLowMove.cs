/*
 * Plays a partner's attack as a scripted sequence in which the partner, the hurt target and the
 * player follow child transforms animated by this object's Animation component. LoadAnim caches
 * move clips by id and name, and PlaySkill must come after it for the same id and move name or it
 * ends early. PlaySkill attaches the three roles, plays the clip and switches the camera between
 * pairs of characters on fixed delays. The public roles must be assigned before either coroutine
 * starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattlePartnerLowMove : MonoBehaviour
{
	private BattleCamera _camera;
	private Animation _anim;
	public BattleRole _player;
	private Transform _attackerParent;
	private Transform _defenderParent;
	private Transform _playerParent;
	private Transform _trans;
	public BattleRole _attacker;
	public BattleRole _defender;
	/// <summary>
	/// Name of the clip currently added to _anim, or empty when none is. PlaySkill removes it
	/// before adding the next one, so only one move clip stays attached.
	/// </summary>
	private string _lastClipName;
	/// <summary>
	/// Outer key is the id passed to LoadAnim and PlaySkill; inner key is the move clip name.
	/// </summary>
	private Dictionary<int, Dictionary<string, AnimationClip>> _clips = new Dictionary<int, Dictionary<string, AnimationClip>>();
	
	/// <summary>
	/// _camera is looked up last, so any earlier failure leaves it null, and both coroutines then
	/// end at once.
	/// </summary>
	private void Awake () 
	{
		_anim = GetComponent<Animation>();
		if(_anim == null)
		{
			Debug.LogError("BattlePartnerMove can't find Animation Component!");
			return;
		}
		_trans = transform;
		_attackerParent = _trans.FindChild("SK_Partner");
		if(_attackerParent == null)
		{
			Debug.LogError("BattlePartnerMove can't find SK_Partner!");
			return;
		}
		_defenderParent = _trans.FindChild("SK_PlayerHurt");
		if(_defenderParent == null)
		{
			Debug.LogError("BattlePartnerMove can't find SK_PlayerHurt!");
			return;
		}
		_playerParent = _trans.FindChild("SK_Player");
		if(_playerParent == null)
		{
			Debug.LogError("BattlePartnerMove can't find SK_Player!");
			return;
		}
		_camera = Camera.main.GetComponent<BattleCamera>();
		if(_camera == null)
		{
			Debug.LogError("BattlePartnerMove can't find BattleCamera!");
			return;
		}
		_lastClipName = string.Empty;
	}
	
	/// <summary>
	/// Builds the path from its parts, so skeleton "A" and anim "Run" load "Anim/A/Move/Run". The
	/// inner dictionary is created even if the load fails. A clip that fails to load is not cached,
	/// so a later call tries again.
	/// </summary>
	public void LoadAnim(int id, string skeleton, string anim)
	{
		Dictionary<string, AnimationClip> clips = null;
		if(_clips.ContainsKey(id))
		{
			clips = _clips[id];
		}
		else
		{
			clips = new Dictionary<string, AnimationClip>();
			_clips.Add(id, clips);
		}	
		if(clips.ContainsKey(anim))
		{
			return;
		}
		AnimationClip clip = Resources.Load("Anim/" + skeleton + "/Move/" + anim) as AnimationClip;
		if(clip == null)
		{
			return;
		}
		clips.Add(anim, clip);
	}
	
	/// <summary>
	/// With time = 1.0 and dead false, the whole sequence lasts 0.333 + 0.333 + 1.0 + 0.333 + 0.333
	/// + 0.5 = 2.83 s. When dead is true it ends after the skill wait without calling Stop.
	/// </summary>
	public IEnumerator PlaySkill(int id, string name, string movename, string eventname, float time, bool dead)
	{
		if(_anim == null || _attacker == null || _defender == null || _camera == null || _player == null)
		{
			yield break;
		}
		// Stop hides this object again at the end.
		_attacker.GetPlayer().gameObject.SetActive(true);
		if(_lastClipName != string.Empty)
		{
			_anim.RemoveClip(_lastClipName);
		}
		if(!_clips.ContainsKey(id))
		{
			yield break;
		}
		Dictionary<string, AnimationClip> clip = _clips[id];
		if(!clip.ContainsKey(movename))
		{
			yield break;
		}		
		// Recorded before the clip is added so the next call can remove it.
		_lastClipName = movename;
		_anim.AddClip(clip[movename], movename);
		_anim.Play(movename);
		// Parenting to the animated children makes each role follow the move clip.
		_attacker.SetMoveTrans(_attackerParent);	
		_defender.SetMoveTrans(_defenderParent);
		_player.SetMoveTrans(_playerParent);
		_attacker.PlayAnim("weaponRun");
		_player.PlayAnim("back");	
		// The camera frames the player first, then the partner 0.333 s later.
		_camera.SetTwoPlayer(_player.Center, _defender.Center);
		yield return new WaitForSeconds(0.333f);
		_camera.SetTwoPlayer(_attacker.Center, _defender.Center);
		yield return new WaitForSeconds(0.333f);
		_attacker.PlaySkill(name, eventname);
		yield return new WaitForSeconds(time);
		if(!dead)
		{
			_player.PlayAnim("weaponRun");
			_attacker.PlayAnim("back");	
			yield return new WaitForSeconds(0.333f);
			_camera.SetTwoPlayer(_player.Center, _defender.Center);
			yield return new WaitForSeconds(0.333f);				
			_player.PlayAnim("atkIdle01");
			yield return new WaitForSeconds(0.5f);
			Stop();
		}
	}
	
	/// <summary>
	/// Nothing here adds a clip, so movename must already be on _anim. It uses PlayAnim instead of
	/// PlaySkill, so no skill event fires, and it always ends with Stop.
	/// </summary>
	public IEnumerator PlayTest(string name, string movename, float time)
	{
		if(_anim == null || _attacker == null || _defender == null || _camera == null || _player == null)
		{
			yield break;
		}
		_attacker.GetPlayer().gameObject.SetActive(true);
		_anim.Play(movename);
		_attacker.SetMoveTrans(_attackerParent);	
		_defender.SetMoveTrans(_defenderParent);
		_player.SetMoveTrans(_playerParent);
		_attacker.PlayAnim("weaponRun");
		_player.PlayAnim("back");	
		_camera.SetTwoPlayer(_player.Center, _defender.Center);
		yield return new WaitForSeconds(0.333f);
		_camera.SetTwoPlayer(_attacker.Center, _defender.Center);
		yield return new WaitForSeconds(0.333f);
		_attacker.PlayAnim(name);
		yield return new WaitForSeconds(time);
		_player.PlayAnim("weaponRun");
		_attacker.PlayAnim("back");	
		yield return new WaitForSeconds(0.333f);
		_camera.SetTwoPlayer(_player.Center, _defender.Center);
		yield return new WaitForSeconds(0.333f);				
		_player.PlayAnim("atkIdle01");
		yield return new WaitForSeconds(0.5f);
		Stop();
	}
	
	/// <summary>
	/// Stops every clip on _anim and hides the partner's player object.
	/// </summary>
	private void Stop()
	{
		if(_anim == null)
		{
			return;
		}
		_anim.Stop();
		_attacker.GetPlayer().gameObject.SetActive(false);
	}
}
