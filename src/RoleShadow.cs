/*
 * Keeps this shadow under the sibling Bip01 transform: each frame it copies Bip01's world X and Z
 * and uses the height given to SetHigh as its Y.
 */
using UnityEngine;

/// <summary>
/// 设置目标上的阴影
/// </summary>
public class RoleShadow : MonoBehaviour {
	Transform _myTrans;
	Transform _moveTrans;
	
	float _high;//阴影高度
	
	void Awake(){
		_myTrans = transform ;
		_moveTrans = _myTrans.parent.FindChild("Bip01");
		if(_moveTrans == null)
		{
			Debug.LogError(_myTrans.parent.gameObject.name + "'s RoleShadow can't find Player's Bip01!");
		}
	}
	
	public void SetHigh (float h) {
		_high = h;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Without Bip01, the shadow stays where it is.
		if(_moveTrans == null )
		{
			return ;
		}
		
		Vector3 _movePos = _moveTrans.position;
		_movePos.y = _high;
		_myTrans.position = _movePos;
	
	}
}
