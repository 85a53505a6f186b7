/*
 * On start, sets the anima clip's playback speed on this object's Animation and plays the clip.
 */
using UnityEngine;

public class animationSpeed : MonoBehaviour {
	
	Animation _ani;

	public float speed;
	public AnimationClip anima;
	// Use this for initialization
	void Start () {
		_ani = this.gameObject.GetComponent<Animation>();
		_ani[anima.name].speed = speed;
		_ani.Play(anima.name);
	}
}
