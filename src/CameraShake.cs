using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
	
	Transform _trans;
	
	/// <summary>
	/// Time between jitter steps; a value of zero or less falls back to about 30 steps per second.
	/// </summary>
	float _interval;//单位，秒
	float _amplitude;
	Vector3 _origPos;
	
	float _total;
	float _count;
	
	// Use this for initialization
	void Start () {
		
		_interval = 0.0333f;
		
		_trans = transform ;
		_origPos = _trans.localPosition;
		
		// Every instance shakes once as soon as it starts.
		Shake (0.5f,0.05f,0.3f);
	}
	
	public void Shake(float time,float interval,float amplitude){
		
		// The rest position is re-read only when no shake is running, so a call during a shake
		// keeps the earlier base.
		if(_count >= _total)
			_origPos = _trans.localPosition;
		
		_interval = interval;
		if(_interval <= 0)
			_interval = 0.0333f;
		
	
		// Number of steps, e.g. 0.5 s / 0.05 s = 10 jitters.
		_total = time/_interval;
		_amplitude = amplitude;
		_count = 0 ;
		
		// Stopping by name restarts a running shake instead of stacking two.
		StopCoroutine("Play");
		StartCoroutine("Play");
	}
	
	IEnumerator Play(){
		while(_count < _total)
		{
			_trans.localPosition = _origPos + Random.insideUnitSphere *(_amplitude);
			_count ++ ;
			yield return new WaitForSeconds(_interval);
			
		}
		
		_trans.localPosition = _origPos ;
	}
}
