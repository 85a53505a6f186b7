using UnityEngine;

/// <summary>
/// A role model shown on the create-role screen: keeps its shadow under the body at a fixed
/// height, plays a show pose when chosen and stands idle otherwise.
/// </summary>
public class ShowCharacter : MonoBehaviour
{
	private Animation _anim;
	private Transform _center;
	private Transform _shadow;
	private float _highShadow;

	void Awake()
	{
		_anim = GetComponent<Animation>();
		_center = transform.FindChild("Bip01");
		_shadow = transform.FindChild("Shadow");
	}

	public void SetShadowHigh(float high)
	{
		_highShadow = high;
	}

	public void StartPlayAnimation()
	{
		if (_anim == null)
		{
			return;
		}
		_anim.Stop();
		_anim.Play("win01");
	}

	void Update()
	{
		if (_shadow != null && _center != null)
		{
			Vector3 pos = _center.position;
			pos.y = _highShadow;
			_shadow.position = pos;
		}
		// Back to the idle loop once the show pose has ended.
		if (_anim != null && !_anim.isPlaying)
		{
			_anim.CrossFade("idle01");
		}
	}
}
