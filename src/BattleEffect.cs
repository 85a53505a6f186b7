/*
 * Each frame pins this object's world Y to the Y of the transform given to SetCenter, leaving X
 * and Z free; SetCenter must run before the first Update.
 */
using UnityEngine;

public class BattleEffect : MonoBehaviour {
	Transform _myTrans;
	Transform _center;
	
	public void SetCenter(Transform tran){
		_center = tran ;
	}
	
	void Start () {
		_myTrans = transform ;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = _myTrans.position;
		pos.y = _center.position.y;
		_myTrans.position = pos;
	}
}
