/*
 * Drives one battle character's Animation component. It loads skill clips and binary event lists
 * per skeleton and plays them. It places effects, floating tips and a ground shadow at bone
 * sockets found in Awake. SetSkeleton must come before LoadSkillAnim and LoadSkillEvent, which
 * cache their results by name for PlaySkill to combine. The events name methods on this object and
 * Unity invokes them by name, so private effect, sound, tip and speed helpers can run from clip
 * timelines. Methods with Other or Main in their name forward the same call to the linked player
 * and do nothing when that link is null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Client;

public class BattlePlayer : MonoBehaviour 
{
	public Transform Center;
	/// <summary>
	/// Linked opponent; every Other-named method forwards to it and returns quietly when it is
	/// null.
	/// </summary>
	public BattlePlayer Other;
	/// <summary>
	/// Linked player used only by PlayMainAnim.
	/// </summary>
	public BattlePlayer Main;

	private Transform _trans;
	private Transform _leftHandSocket;
	private Transform _rightHandSocket;
	private Transform _center;
	private Transform _middle;
	private Transform _leftEyeSocket;
	private Transform _rightEyeSocket;
	private Transform _mouthSocket;
	private Animation _anim;
	private Animation _cameraAnim;
	private Transform _shadow;
	private SkinnedMeshRenderer _render;
	private MeshRenderer _weaponRenderLeft;
	private MeshRenderer _weaponRenderRight;
	private MeshRenderer _shadowRender;
	/// <summary>
	/// World height that the shadow and grounded effects are pinned to; it stays 0 until
	/// SetShadowHigh stores a value.
	/// </summary>
	private float _highShadow;
	private string _skeletonName;
	/// <summary>
	/// Source clips keyed by skill animation name; these assets are not modified, because PlaySkill
	/// plays copies of them.
	/// </summary>
	private Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
	/// <summary>
	/// Event lists keyed by event file name, filled once per name by LoadSkillEvent.
	/// </summary>
	private Dictionary<string, List<AnimationEvent>> _events = new Dictionary<string, List<AnimationEvent>>();

	public void SetShadowHigh(float high)
	{
		// Without a shadow the height is not stored, so ground effects on such a character keep
		// using 0.
		if (_shadow == null)
		{
			return;
		}
		_highShadow = high;
	}
	public void CutOut()
	{
		// The BattleRole is looked up on the parent object, not on this one.
		BattleRole role = transform.parent.GetComponent<BattleRole>();
		if (role == null)
		{
			return;
		}
		role.Cutout();
	}
	private void CutOtherOut()
	{
		if (Other == null)
		{
			return;
		}
		Other.CutOut();
	}
	private void PlaySoundEffect(string name)
	{
		if (BattleManager.MusicMgr == null)
		{
			return;
		}
		BattleManager.MusicMgr.PlayEffect(name, false, 1.0f);
	}
	public void SetSkeleton(string name)
	{
		_skeletonName = name;
	}
	public void LoadSkillAnim(string skillAnim)
	{
		// Loads from Anim/<skeleton>/<skillAnim>, so skeleton "hero" and "atk01" give
		// "Anim/hero/atk01". A cached name or a missing asset is skipped without a log, and
		// PlaySkill reports it later.
		if (_clips.ContainsKey(skillAnim))
		{
			return;
		}
		AnimationClip clip = Resources.Load("Anim/" + _skeletonName + "/" + skillAnim) as AnimationClip;
		if (clip == null)
		{
			return;
		}
		_clips.Add(skillAnim, clip);
	}
	public void LoadSkillEvent(string skillEvent)
	{
		// A file already parsed is not read again; a missing asset leaves no entry, and PlaySkill
		// then does nothing for that event name.
		if (_events.ContainsKey(skillEvent))
		{
			return;
		}
		BinaryAsset file = Resources.Load("Anim/" + _skeletonName + "/Events/" + skillEvent) as BinaryAsset;
		if (file == null)
		{
			return;
		}
		using (BinaryReader binary = new BinaryReader(new MemoryStream(file.Content)))
		{
			List<AnimationEvent> events = new List<AnimationEvent>();
			// Layout is an Int32 count, then for each event a float parameter, function name, int
			// parameter, string parameter and time. Strings use BinaryReader's length-prefixed
			// form, and the read order here must match the file.
			int count = binary.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				AnimationEvent evt = new AnimationEvent();
				evt.floatParameter = binary.ReadSingle();
				evt.functionName = binary.ReadString();
				evt.intParameter = binary.ReadInt32();
				evt.stringParameter = binary.ReadString();
				evt.time = binary.ReadSingle();
				events.Add(evt);
				// Effect events carry the effect name in their string parameter, so each is
				// requested from LoadResources now under the Effects/suyg/ path that LoadEffect
				// uses. PlaySoundEffect also contains "Effect" but names a sound, hence the
				// exclusion.
				if (evt.functionName.Contains("Effect") && string.Compare(evt.functionName, "PlaySoundEffect") != 0)
				{
					LoadResources.GetResource("Effects/suyg/" + evt.stringParameter);
				}
			}
			// The list is stored only after every event was read, so a truncated file throws
			// before any entry is added.
			_events.Add(skillEvent, events);
		}
	}
	/// <summary>
	/// Missing parts are logged but not fatal; later users of a socket check it for null, while
	/// Update needs _center and _anim whenever the shadow exists.
	/// </summary>
	void Awake()
	{
		_trans = transform;
		_anim = GetComponent<Animation>();
		if (_anim == null)
		{
			Debug.LogError("BattlePlayer can't find Animation Component!");
		}
		if (Camera.main != null)
		{
			_cameraAnim = Camera.main.animation;
		}
		if (_cameraAnim == null)
		{
			Debug.LogError("BattlePlayer can't find Camera Animation Component!");
		}
		// Bone and socket paths assume the Bip01 hierarchy; the hands and Effect_Mid only warn
		// when absent, the rest log errors.
		_center = _trans.FindChild("Bip01");
		if (_center == null)
		{
			Debug.LogError("BattlePlayer can't find Bip01!");
		}
		_leftHandSocket = _trans.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/SK_LHand");
		if (_leftHandSocket == null)
		{
			Debug.LogWarning("BattlePlayer can't find SK_LHand!");
		}
		_rightHandSocket = _trans.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/SK_RHand");
		if (_rightHandSocket == null)
		{
			Debug.LogWarning("BattlePlayer can't find SK_RHand!");
		}
		_leftEyeSocket = _trans.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/SK_Leye");
		if (_leftEyeSocket == null)
		{
			Debug.LogError("BattlePlayer can't find SK_Leye!");
		}
		_rightEyeSocket = _trans.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/SK_Reye");
		if (_rightEyeSocket == null)
		{
			Debug.LogError("BattlePlayer can't find SK_Reye!");
		}
		_mouthSocket = _trans.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/SK_Mouth");
		if (_mouthSocket == null)
		{
			Debug.LogError("BattlePlayer can't find SK_Mouth!");
		}
		_middle = _trans.FindChild("Effect_Mid");
		if (_middle == null)
		{
			Debug.LogWarning("BattlePlayer can't find Effect_Mid!");
		}
		_shadow = _trans.FindChild("Shadow");
		if (_shadow == null)
		{
			Debug.LogError("BattlePlayer can't find shadow!");
		}
		_render = GetComponentInChildren<SkinnedMeshRenderer>();
		if (_render == null)
		{
			Debug.LogError("BattlePlayer can't find SkinnedMeshRenderer!");
		}
		// Center exposes the Bip01 root to other scripts.
		Center = _center;
		if (_shadow != null)
		{
			_shadowRender = _shadow.GetComponent<MeshRenderer>();
		}
	}
	/// <summary>
	/// Call after weapon meshes are attached under the hand sockets; until then Hide and Show leave
	/// weapons untouched.
	/// </summary>
	public void SetWeaponRender()
	{
		if (_leftHandSocket != null)
		{
			_weaponRenderLeft = _leftHandSocket.GetComponentInChildren<MeshRenderer>();
		}
		if (_rightHandSocket != null)
		{
			_weaponRenderRight = _rightHandSocket.GetComponentInChildren<MeshRenderer>();
		}
	}
	void Update()
	{
		if (_shadow == null)
		{
			return;
		}
		// The shadow follows the Bip01 root horizontally but stays at _highShadow: center (2, 1.3,
		// 5) with height 0 puts it at (2, 0, 5).
		Vector3 pos = _center.position;
		pos.y = _highShadow;
		_shadow.position = pos;
		// Once no clip is playing, the character falls back to atkIdle01.
		if (!_anim.isPlaying)
		{
			_anim.CrossFade("atkIdle01");
		}
	}
	public void PlayAnim(string name)
	{
		// Stopping a clip that is already playing makes CrossFade start it from the beginning
		// instead of continuing the running state.
		if (_anim.IsPlaying(name))
		{
			_anim.Stop();
		}
		_anim.CrossFade(name);
	}
	public void PlayStopAnim(string name)
	{
		// Stops every state, so the clip starts at once with no blending.
		_anim.Stop();
		_anim.Play(name);
	}
	public void PlayOtherStopAnim(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlayStopAnim(name);
	}
	public void PlaySkill(string name, string eventName)
	{
		// A missing clip is logged, while a missing event list returns silently; both must have
		// been loaded under these names first.
		AnimationClip oriClip = null;
		if (!_clips.TryGetValue(name, out oriClip))
		{
			Debug.LogError("can't find animation " + name);
			return;
		}
		List<AnimationEvent> events = null;
		if (!_events.TryGetValue(eventName, out events))
		{
			return;
		}
		if (_anim.IsPlaying(name))
		{
			_anim.Stop();
		}
		// The old copy is removed so that AddClip below replaces it rather than keeping an earlier
		// instance with its events.
		if (_anim.GetClip(name) != null)
		{
			_anim.RemoveClip(name);
		}
		// Events go onto a copy, so the cached source clip never collects events and repeated
		// calls don't stack duplicates.
		AnimationClip clip = Instantiate(oriClip) as AnimationClip;
		foreach (AnimationEvent evt in events)
		{
			clip.AddEvent(evt);
		}
		_anim.AddClip(clip, name);
		_anim.Play(name);
	}
	private void SetShow(bool show)
	{
		if (_render == null)
		{
			return;
		}
		if (_weaponRenderLeft != null)
		{
			_weaponRenderLeft.enabled = show;
		}
		if (_weaponRenderRight != null)
		{
			_weaponRenderRight.enabled = show;
		}
		if (_shadowRender != null)
		{
			_shadowRender.enabled = show;
		}
		_render.enabled = show;
	}
	public void Hide()
	{
		SetShow(false);
	}
	public void Show()
	{
		SetShow(true);
	}
	private void PlayBattleTips(string name, Transform socket)
	{
		// Nothing is shown when the socket or the current UI camera is missing.
		if (socket == null || UICamera.currentCamera == null)
		{
			return;
		}
		GameObject tip = LoadBattleNum(name);
		if (tip == null)
		{
			return;
		}
		tip.name = "sam";
		// The main camera projects the socket to screen space and the depth is zeroed. The UI
		// camera then maps that point into its own world, so screen (400, 300, 12) becomes (400,
		// 300, 0) before ScreenToWorldPoint.
		Vector3 screenPos = Camera.main.WorldToScreenPoint(socket.position);
		screenPos.z = 0;
		Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
		IBattleTip script = tip.GetComponent<IBattleTip>();
		script.SetPosition(worldPos);
		script.DoStart();
	}
	private GameObject LoadBattleNum(string name)
	{
		// Prefab comes from Prefab/; PlayBattleTips requires the instance to carry an IBattleTip
		// component.
		GameObject resource = Resources.Load("Prefab/" + name) as GameObject;
		if (resource == null)
		{
			Debug.LogError("can't find battleNum " + name);
			return null;
		}
		GameObject view = Instantiate(resource) as GameObject;
		return view;
	}
	private void PlayBattleTips_Center(string name)
	{
		PlayBattleTips(name, _center);
	}
	private void PlayOtherBattleTips_Center(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlayBattleTips_Center(name);
	}
	private GameObject LoadEffect(string name)
	{
		GameObject resource = LoadResources.GetResource("Effects/suyg/" + name);
		if (resource == null)
		{
			return null;
		}
		GameObject effect = Instantiate(resource) as GameObject;
		return effect;
	}
	private void PlaySocketEffect(string name, Transform socket)
	{
		if (socket == null)
		{
			return;
		}
		GameObject effect = LoadEffect(name);
		if (effect == null)
		{
			return;
		}
		// The effect is parented to the socket with an identity local transform, so it follows
		// that bone as it moves.
		effect.transform.parent = socket;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localRotation = Quaternion.identity;
		effect.transform.localScale = Vector3.one;
	}
	private void PlaySocketEffect(string name, Transform socket, Transform center)
	{
		if (socket == null)
		{
			return;
		}
		GameObject effect = LoadEffect(name);
		if (effect == null)
		{
			return;
		}
		effect.transform.parent = socket;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localRotation = Quaternion.identity;
		effect.transform.localScale = Vector3.one;
		// Unlike the two-argument overload, this effect also gets a BattleEffect given the passed
		// center.
		BattleEffect battle = effect.AddComponent<BattleEffect>();
		battle.SetCenter(center);
	}
	private void PlayGroundEffect(string name, Transform socket, bool ground)
	{
		if (socket == null)
		{
			return;
		}
		GameObject effect = LoadEffect(name);
		if (effect == null)
		{
			return;
		}
		// Ground effects are not parented: they take the socket's world position and angles once
		// and stay there. With ground set, y is snapped to the shadow height.
		Vector3 pos = socket.position;
		if (ground)
		{
			pos.y = _highShadow;
		}
		effect.transform.position = pos;
		effect.transform.eulerAngles = socket.eulerAngles;
	}
	public void PlaySocketEffect_LeftEye(string name)
	{
		PlaySocketEffect(name, _leftEyeSocket);
	}
	public void PlaySocketEffect_RightEye(string name)
	{
		PlaySocketEffect(name, _rightEyeSocket);
	}
	public void PlaySocketEffect_Mouth(string name)
	{
		PlaySocketEffect(name, _mouthSocket);
	}
	public void PlaySocketEffect_LeftHand(string name)
	{
		PlaySocketEffect(name, _leftHandSocket);
	}
	public void PlaySocketEffect_RightHand(string name)
	{
		PlaySocketEffect(name, _rightHandSocket);
	}
	public void PlaySocketEffect_Middle(string name)
	{
		PlaySocketEffect(name, _middle, _center);
	}
	private void PlayOtherSocketEffect_LeftEye(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlaySocketEffect_LeftEye(name);
	}
	private void PlayOtherSocketEffect_RightEye(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlaySocketEffect_RightEye(name);
	}
	private void PlayOtherSocketEffect_Mouth(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlaySocketEffect_Mouth(name);
	}
	private void PlayOtherSocketEffect_LeftHand(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlaySocketEffect_LeftHand(name);
	}
	private void PlayOtherSocketEffect_RightHand(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlaySocketEffect_RightHand(name);
	}
	private void PlayOtherSocketEffect_Middle(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlaySocketEffect_Middle(name);
	}
	public void PlayGroundEffect_LeftHand(string name)
	{
		PlayGroundEffect(name, _leftHandSocket, false);
	}
	public void PlayGroundEffect_RightHand(string name)
	{
		PlayGroundEffect(name, _rightHandSocket, false);
	}
	public void PlayGroundEffect_Middle(string name)
	{
		PlayGroundEffect(name, _middle, false);
	}
	/// <summary>
	/// Same as Middle but at shadow height: a mid point at y 1.1 with _highShadow 0 spawns the
	/// effect at y 0.
	/// </summary>
	public void PlayGroundEffect_Low(string name)
	{
		PlayGroundEffect(name, _middle, true);
	}
	private void PlayOtherGroundEffect_LeftHand(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlayGroundEffect_LeftHand(name);
	}
	private void PlayOtherGroundEffect_RightHand(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlayGroundEffect_RightHand(name);
	}
	private void PlayOtherGroundEffect_Middle(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlayGroundEffect_Middle(name);
	}
	private void PlayOtherGroundEffect_Low(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlayGroundEffect_Low(name);
	}
	private void PlayCameraAnim(string name)
	{
		// Plays on the main camera's Animation found in Awake, if there was one.
		if (_cameraAnim == null)
		{
			return;
		}
		_cameraAnim.Play(name);
	}
	private void ChangeGameSpeed(float speed)
	{
		// Time.timeScale is global, so this changes the speed of the whole game, not only this
		// character.
		Time.timeScale = speed;
	}
	public void ChangeRunSpeed(float speed)
	{
		if (_anim == null)
		{
			return;
		}
		// Only the weaponRun state is affected; if that clip was never added, the call does
		// nothing.
		AnimationState run = _anim["weaponRun"];
		if (run == null)
		{
			return;
		}
		run.speed = speed;
	}
	public void ChangeAnimSpeed(string param)
	{
		if (_anim == null)
		{
			return;
		}
		// Expects "clip,speed": "atk01,0.5" splits into atk01 and 0.5 and sets that state's speed
		// to 0.5. Any other comma count, an unknown clip or an unparsable number is logged and
		// ignored.
		string[] param_split = param.Split(',');
		if (param_split.Length != 2)
		{
			Debug.LogError("错误的参数：ChangeAnimSpeed：" + param);
			return;
		}
		AnimationState anim = _anim[param_split[0]];
		if (anim == null)
		{
			Debug.LogError("没找到动画：ChangeAnimSpeed：" + param_split[0]);
			return;
		}
		float speed = 0.0f;
		if (!float.TryParse(param_split[1], out speed))
		{
			Debug.LogError("错误的参数：ChangeAnimSpeed：" + param_split[1]);
			return;
		}
		anim.speed = speed;
	}
	public void ChangeOtherRunSpeed(float speed)
	{
		if (Other == null)
		{
			return;
		}
		Other.ChangeRunSpeed(speed);
	}
	public void ChangeOtherAnimSpeed(string param)
	{
		if (Other == null)
		{
			return;
		}
		Other.ChangeAnimSpeed(param);
	}
	private void PlayOtherAnim(string name)
	{
		if (Other == null)
		{
			return;
		}
		Other.PlayAnim(name);
	}
	private void PlayMainAnim(string name)
	{
		if (Main == null)
		{
			return;
		}
		Main.PlayAnim(name);
	}
}
