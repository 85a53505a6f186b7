/*
 * Plays a partner's skill with the camera driven by animation. The main camera is moved onto the
 * animated Camera01 and Camera01.Target children, and the three roles are attached to their own
 * animated children. The field of view narrows to 32 for the skill and returns to 45 once the
 * skill time has passed. LoadAnim caches move clips by id and name, and PlaySkill depends on them.
 * Only the last added clip is kept on the Animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattlePartnerMove : MonoBehaviour
{
	private BattleCamera _camera;
	private Animation _anim;
	public BattleRole _player;
	private Transform _attackerParent;
	private Transform _defenderParent;
	private Transform _playerParent;
	private Transform _trans;
	/// <summary>
	/// Animated camera position and look target, passed to BattleCamera.SetMoveTran.
	/// </summary>
	private Transform _cameraParent;
	private Transform _cameraTarget;
	public BattleRole _attacker;
	public BattleRole _defender;
	private string _lastClipName;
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
		_cameraParent = _trans.FindChild("Camera01");
		if(_cameraParent == null)
		{
			Debug.LogError("BattlePlayerMove can't find Camera01!");
			return;
		}
		_cameraTarget = _trans.FindChild("Camera01.Target");
		if(_cameraTarget == null)
		{
			Debug.LogError("BattlePartnerMove can't find Camera01.Target!");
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
	/// A failed load is not cached, and a repeated name returns without reloading.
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
	/// Runs for exactly time seconds after setup, then restores the field of view and calls Stop.
	/// </summary>
	public IEnumerator PlaySkill(int id, string name, string movename, string eventname, float time)
	{
		if(_anim == null || _attacker == null || _defender == null || _camera == null || _player == null)
		{
			yield break;
		}
		_attacker.GetPlayer().gameObject.SetActive(true);
		// This is set before the clip checks, so the early exits below leave the field of view at
		// 32.
		_camera.camera.fieldOfView = 32;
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
		// Remembered so the next call removes this clip before adding another.
		_lastClipName = movename;
		_anim.AddClip(clip[movename], movename);
		_anim.Play(movename);
		// The camera follows the animated children while the clip plays.
		_camera.SetMoveTran(_cameraParent, _cameraTarget);
		_attacker.SetMoveTrans(_attackerParent);	
		_defender.SetMoveTrans(_defenderParent);
		_player.SetMoveTrans(_playerParent);
		_attacker.PlaySkill(name, eventname);
		yield return new WaitForSeconds(time);
		// Returns to 45 after the skill wait.
		_camera.camera.fieldOfView = 45;
		Stop();
	}
	
	/// <summary>
	/// Plays movename without adding it, so that clip must already be on _anim. The field of view
	/// is not restored here.
	/// </summary>
	public IEnumerator PlayTest(string name, string movename, float time)
	{
		if(_anim == null || _attacker == null || _defender == null || _camera == null || _player == null)
		{
			yield break;
		}
		_attacker.GetPlayer().gameObject.SetActive(true);
		_camera.camera.fieldOfView = 32;
		_camera.SetMoveTran(_cameraParent, _cameraTarget);
		_anim.Play(movename);
		_attacker.SetMoveTrans(_attackerParent);	
		_defender.SetMoveTrans(_defenderParent);
		_player.SetMoveTrans(_playerParent);
		_attacker.PlayAnim(name);
		yield return new WaitForSeconds(time);
		Stop();
	}
	
	/// <summary>
	/// Stops all clips on _anim and hides the partner's player object.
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
