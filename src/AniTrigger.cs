/*
 * When a collider enters, plays TriggerAni on that collider's Animation, then after the clip's
 * length cross-fades back to the clip that Animation had as its default.
 */
using UnityEngine;
using System.Collections;

public class AniTrigger : MonoBehaviour 
{
	Animation _ani;
	public AnimationClip TriggerAni;
	private float len;
	private string DefaultAni;
	void OnTriggerEnter (Collider cl)  
	{    
		len = TriggerAni.length;
		_ani = cl.GetComponent<Animation>();
		DefaultAni = _ani.clip.name;
		_ani.Stop();
		_ani.Play(TriggerAni.name);
		StartCoroutine(ContinueAni());
    }
	
	private IEnumerator ContinueAni()
	{
		yield return new WaitForSeconds(len);
		_ani.CrossFade(DefaultAni);
	}
}
