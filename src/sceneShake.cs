/*
 * Drives scene animations and an attached effect. At start it loads mushroomEffect01 from
 * Resources under the effectPos child; a coroutine then replays sceneShake after random waits,
 * while Update plays sceneShake2 whenever nothing is playing.
 */
using UnityEngine;
using System.Collections;

public class sceneShake : MonoBehaviour {
	/// <summary>
	/// 摇动最小间隔.
	/// </summary>
	public float shakeIntervalMin;
	/// <summary>
	/// 摇动最大间隔
	/// </summary>
	public float shakeIntervalMax;
	/// <summary>
	/// 特效所在位置.
	/// </summary>
	private Transform _effectTrans;
	
	private Animation _anim;
	
	private GameObject effect;
	private AutoHide _hide;
	// Use this for initialization
	void Start () {
		
		_effectTrans = transform.FindChild("effectPos");
		if(_effectTrans==null)
		{
			Debug.LogWarning("effectPos not find");
		}
		else	
		{
			effect=LoadEffect("mushroomEffect01");
			effect.transform.parent=_effectTrans;
			effect.transform.localPosition=Vector3.zero;
			effect.transform.localRotation=Quaternion.identity;
			effect.transform.localScale=Vector3.one;
		}

		_anim=GetComponent<Animation >();
		StartCoroutine(PlayAnim());
	}
	IEnumerator PlayAnim()
	{
		while(true)
		{
			// Each loop draws a new float wait between shakeIntervalMin and shakeIntervalMax.
			float time=Random.Range(shakeIntervalMin,shakeIntervalMax);

			_anim.Play("sceneShake");
			yield return new WaitForSeconds(time);
		}
	}
	GameObject LoadEffect(string name)
	{
		GameObject obj=Resources.Load("Effects/suyg/"+name)as GameObject;
		if(obj==null)
		{
			Debug.LogError("can't load effect！");
			return null;
		}
		GameObject newObj=GameObject.Instantiate(obj)as GameObject;

		// _hide keeps the AutoHide of the most recently loaded effect for PlaySocketEffect.
		_hide=newObj.AddComponent<AutoHide>();
		return newObj;
	}
	/// <summary>
	/// Shows the effect and calls its Hide, or does nothing if no effect was loaded.
	/// </summary>
	void PlaySocketEffect()
	{
		if(effect==null)
		{
			return ;
		}
		effect.SetActive(true);
		_hide.Hide();
	}
	void Update()
	{
		if(!_anim.isPlaying)
		{
			_anim.Play("sceneShake2");
		}
	}
}
