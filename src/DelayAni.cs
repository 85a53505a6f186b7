/*
 * Waits a random 0.2 to 0.5 seconds after Start, then stops whatever this object's Animation is
 * playing and plays the Ani clip.
 */
using UnityEngine;
using System.Collections;

public class DelayAni : MonoBehaviour
{
	Animation _ani;
	public AnimationClip Ani;
	float time;
	
	// Use this for initialization
	void Start ()
	{
		_ani = this.gameObject.GetComponent<Animation>();
		time = Random.Range(0.2F,0.5F);
		StartCoroutine(DelayAnimation());
	}
	
	IEnumerator DelayAnimation()
	{
		yield return new WaitForSeconds(time);

        _ani.Stop();
		_ani.Play(Ani.name);		
	}
}
