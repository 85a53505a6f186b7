/*
 * Base tip component: SetPosition stores a protected position, and DoStart does nothing here.
 */
using UnityEngine;
public class IBattleTip : MonoBehaviour
{
	protected Vector3 _pos;

	public void SetPosition(Vector3 pos)
	{
		_pos = pos;
	}

	public virtual void DoStart()
	{

	}
}
