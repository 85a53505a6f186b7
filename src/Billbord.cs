/*
 * Copies the main camera's rotation each frame, so this object faces the same way.
 */
using UnityEngine;

public class Billbord : MonoBehaviour 
{
	private Transform _trans;
	private Vector3 _pos;

	void Start()
	{
		_trans = transform;
		_pos = Vector3.zero;
		_pos.y = 270.0f;
	}
	void Update()
	{
		_trans.rotation = Camera.main.transform.rotation;
	}
}
