/*
 * Exercises the cameras, effects and small behaviours one at a time. Each test resets the player,
 * builds the objects a behaviour needs by hand, advances whole frames through Frames and then
 * checks positions, visibility or destruction. Times in the checks follow from the frame length,
 * so 50 frames make one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The cameras, effects and small behaviours of src/ run on the stand-in's frame loop (0.02 s a frame).
[Collection("engine")]
public class EngineScriptsTests
{
	static void Frames(int n) { for (int i = 0; i < n; i++) UnityEngine.Player.Frame(); }
	static Transform Child(string name, Transform parent) { Transform t = new GameObject(name).transform; t.parent = parent; return t; }

	[Fact]
	public void TownCameraWaitsForThePlayerThenFollowsItOnXZWithinItsLimits()
	{
		UnityEngine.Player.Reset();
		Child("UICamera", new GameObject("System").transform).gameObject.AddComponent<Camera>();
		MainScript.GetAnchor = new GameObject("Anchor");
		GameRoleInfoHandle roles = MainScript.GetAnchor.AddComponent<GameRoleInfoHandle>();
		GameObject rig = new GameObject("CameraObject");
		rig.transform.position = new Vector3(0, 10, 0);
		Child("Camera", rig.transform).gameObject.AddComponent<Camera>();
		TownCamera cam = rig.AddComponent<TownCamera>();
		cam.LimitXNeg = -5; cam.LimitXPos = 5; cam.LimitZNeg = -3; cam.LimitZPos = 3;
		Frames(3);
		Assert.Equal(new Vector3(0, 10, 0), rig.transform.position);

		roles.PlayerMine = new GameObject("Me");
		roles.PlayerMine.transform.position = new Vector3(2, 0, -1);
		Frames(2);
		Assert.Equal(new Vector3(2, 10, -1), rig.transform.position);
		roles.PlayerMine.transform.position = new Vector3(40, 0, -40);
		Frames(1);
		Assert.Equal(new Vector3(5, 10, -3), rig.transform.position);
	}

	[Fact]
	public void BattleCameraWaitsForItsClipThenEasesToTheFightersMidpointAndZoomsWithinLimits()
	{
		UnityEngine.Player.Reset();
		Transform follow = new GameObject("Follow").transform, zoom = Child("Zoom", follow);
		GameObject cam = Child("Main Camera", zoom).gameObject;
		cam.AddComponent<Animation>().AddClip(new AnimationClip { length = 0.2f }, "intro");
		BattleCamera bc = cam.AddComponent<BattleCamera>();
		Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
		b.position = new Vector3(4, 0, 0);
		bc.SetTwoPlayer(a, b);
		bc.Play("intro");
		Frames(8);
		Assert.Equal(Vector3.zero, follow.position);
		Frames(60);
		Assert.Equal(new Vector3(2, 0, 0), follow.position);
		Assert.Equal(-12f, zoom.localPosition.z, 3);	// 4 apart + 6, raised to the minimum 12

		b.position = new Vector3(20, 0, 0);
		Frames(1);
		// One frame of 0.02 s moves the follow point 0.4 toward the new midpoint of 10, from 2 to
		// 2.4, and the zoom eases to -12.4.
		Assert.Equal(new Vector3(2.4f, 0, 0), follow.position);	// 20 a second
		Assert.Equal(-12.4f, zoom.localPosition.z, 3);
		Frames(60);
		Assert.Equal(new Vector3(10, 0, 0), follow.position);
		Assert.Equal(-15f, zoom.localPosition.z, 3);	// 26 cut to the maximum 15
	}

	[Fact]
	public void FlyCamPassesEachWaypointInTurn()
	{
		UnityEngine.Player.Reset();
		Transform path = new GameObject("Waypoints").transform, far = Child("1", path);
		far.position = new Vector3(60, 0, 20);
		path.gameObject.AddComponent<WaypointCam>();
		FlyCam fly = new GameObject("Fly").AddComponent<FlyCam>();
		fly.transform.position = new Vector3(0, 0, -20);
		float nearest = float.MaxValue;
		for (int i = 0; i < 500; i++) { Frames(1); nearest = System.Math.Min(nearest, Vector3.Distance(fly.transform.position, far.position)); }
		Assert.True(nearest < 10f);
	}

	[Fact]
	public void CameraShakeJittersWithinItsAmplitudeThenSettlesAtRest()
	{
		UnityEngine.Player.Reset();
		Transform t = new GameObject("Cam").transform;
		Vector3 rest = new Vector3(1, 2, 3);
		t.localPosition = rest;
		t.gameObject.AddComponent<CameraShake>();
		bool moved = false;
		for (int i = 0; i < 20; i++)
		{
			Frames(1);
			float d = Vector3.Distance(t.localPosition, rest);
			Assert.True(d <= 0.3f + 1e-4f);
			moved |= d > 0;
		}
		Assert.True(moved);
		Frames(30);
		Assert.Equal(rest, t.localPosition);
	}

	[Fact]
	public void AutoDestroyRemovesItsObjectAfterItsTimeOrWhenDisabled()
	{
		UnityEngine.Player.Reset();
		GameObject tmp = new GameObject("tmp"), off = new GameObject("off");
		tmp.AddComponent<AutoDestroy>().Time = 0.3f;
		off.AddComponent<AutoDestroy>().Time = 10f;
		Frames(10);
		Assert.True(tmp != null);
		off.SetActive(false);
		Frames(10);
		Assert.True(tmp == null);
		Assert.True(off == null);
	}

	[Fact]
	public void SceneShakeHangsItsEffectUnderEffectPosAndHidesItTwoSecondsAfterShowingIt()
	{
		UnityEngine.Player.Reset();
		GameObject m = (GameObject)Object.Instantiate(Resources.Load("Scene/mushroom"));	// a blank scene object
		m.AddComponent<sceneShake>();
		Frames(1);
		GameObject fx = m.transform.Find("effectPos/mushroomEffect01(Clone)").gameObject;
		fx.SetActive(false);
		m.SendMessage("PlaySocketEffect");	// the shake clip's event
		Assert.True(fx.activeSelf);
		Frames(95);
		Assert.True(fx.activeSelf);
		Frames(10);
		Assert.False(fx.activeSelf);
	}

	[Fact]
	public void DelayShowBtnBlocksItsColliderForThreeSecondsAfterAClick()
	{
		UnityEngine.Player.Reset();
		GameObject btn = new GameObject("btn");
		BoxCollider box = btn.AddComponent<BoxCollider>();
		btn.AddComponent<DelayShowBtn>();
		btn.SendMessage("OnClick");
		Assert.False(box.enabled);
		Frames(140);
		Assert.False(box.enabled);
		Frames(20);
		Assert.True(box.enabled);
	}

	[Fact]
	public void HeadHurtNumLaysOutTypeSignAndDigitsThenRemovesItself()
	{
		UnityEngine.Player.Reset();
		GameObject glyph = new GameObject("glyph");
		glyph.AddComponent<TweenScale>();
		HeadHurtNum tip = new GameObject("sam").AddComponent<HeadHurtNum>();
		tip.m_sprite = glyph.AddComponent<UISprite>();
		tip.StartCoroutine(tip.SetData(HeadHurtNum.DamageType.CRIT, HeadHurtNum.DamgeHitType.Minus, 305, new GameObject("Anchor").transform, Vector3.zero));
		UISprite[] row = tip.GetComponentsInChildren<UISprite>();
		Assert.Equal(new[] { "nocrit", "nor_11", "nor_03", "nor_00", "nor_05" }, row.Select(s => s.spriteName));
		Assert.Equal(new[] { 0f, 1f, 4f, 5.5f, 7f }, row.Select(s => s.transform.localPosition.x));
		Frames(30);
		Assert.True(tip != null);
		Frames(10);
		Assert.True(tip == null);
	}

	[Fact]
	public void AnimPicShowsAfterItsDelayForOneRunOfTheSheet()
	{
		UnityEngine.Player.Reset();
		GameObject go = new GameObject("pic");
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material((Shader)null);
		AnimPic pic = go.AddComponent<AnimPic>();
		pic.X = 2; pic.Y = 2; pic.IntervalTime = 0.1f; pic.DelayTime = 0.2f;
		Frames(8);
		Assert.False(r.enabled);
		Frames(10);
		Assert.True(r.enabled);
		Frames(30);
		Assert.False(r.enabled);
	}

	[Fact]
	public void RoleShadowFollowsTheBodyAtItsHeight()
	{
		UnityEngine.Player.Reset();
		Transform role = new GameObject("Role").transform, bip = Child("Bip01", role);
		RoleShadow shadow = Child("Shadow", role).gameObject.AddComponent<RoleShadow>();
		shadow.SetHigh(0.1f);
		bip.position = new Vector3(3, 1.5f, -2);
		Frames(1);
		Assert.Equal(new Vector3(3, 0.1f, -2), shadow.transform.position);
	}

	[Fact]
	public void EffectHandlerReplaysItsChildrenWhenEnabledAndHidesThemWhenDisabled()
	{
		UnityEngine.Player.Reset();
		GameObject fx = new GameObject("Effect");
		GameObject part = Child("part", fx.transform).gameObject;
		EffectHandler h = fx.AddComponent<EffectHandler>();
		h.enabled = false;
		Assert.False(part.activeSelf);
		h.enabled = true;
		Assert.True(part.activeSelf);
	}

	/// <summary>
	/// Records the last speed rate passed to it, so the test can read it.
	/// </summary>
	class SpeedProbe : NcEffectBehaviour
	{
		public float rate;
		public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { rate = fSpeedRate; }
	}

	[Fact]
	public void NcDetachObjectPassesASpeedChangeToItsLinkedEffect()
	{
		UnityEngine.Player.Reset();
		GameObject fx = new GameObject("fx"), link = new GameObject("link");
		SpeedProbe probe = link.AddComponent<SpeedProbe>();
		NcDetachObject.Create(fx, link);
		NcEffectBehaviour.AdjustSpeedRuntime(fx, 2f);
		Assert.Equal(2f, probe.rate);
	}
}
