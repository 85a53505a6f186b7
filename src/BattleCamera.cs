/*
 * Drives a camera that can sit under a parent and grandparent transform, with three modes checked
 * each frame. While its Animation plays or while frozen, it does nothing. With a move transform
 * and target, it copies that transform's pose and looks at the target. With two players, it glides
 * the grandparent toward their midpoint and moves the parent's local z to a distance that grows as
 * the players move apart.
 */
using UnityEngine;

public class BattleCamera : MonoBehaviour
{
    public float LimitZMax = 15.0f;
    public float LimitZMin = 12.0f;
    public float LimitZBase = 6.0f;
    public float ZVelocity = 20.0f;
    public float Velocity = 20.0f;

    Transform _myTrans;
    Transform _moveTrans;
    Transform _moveTarget;
    Animation _anim;

    Transform _parentTrans;
    Transform _grandParentTrans;

    Transform _player1;
    Transform _player2;

    bool _freeze;

    /// <summary>
    /// Setting a follow pair clears the two-player mode, so only one mode is active at a time.
    /// </summary>
    public void SetMoveTran(Transform trans, Transform target)
    {
        _moveTrans = trans;
        _moveTarget = target;
        _player1 = null;
        _player2 = null;
    }

    public void SetFreeze(bool f)
    {
        _freeze = f;
    }

    /// <summary>
    /// Clears the follow pair and resets this camera's local pose, leaving the two-player motion to
    /// the parent and grandparent.
    /// </summary>
    public void SetTwoPlayer(Transform t, Transform t1)
    {
        _player1 = t;
        _player2 = t1;

        _moveTrans = null;
        _moveTarget = null;

        _myTrans.localPosition = Vector3.zero;
        _myTrans.localRotation = Quaternion.identity;
    }

    void Awake()
    {
        _myTrans = transform;
        _anim = GetComponent<Animation>();
        if (_anim == null)
        {
            Debug.LogError("BattleCamera can't find Animation Component!");
            return;
        }

        _freeze = false;

        _parentTrans = _myTrans.parent;
        // Assumes the camera has a parent and a grandparent; the two-player mode moves both.
        _grandParentTrans = _parentTrans.parent;
    }

    public void Play(string name)
    {
        if (_anim == null)
        {
            return;
        }

        _anim.Play(name);
    }

    void Update()
    {
        // A playing camera animation takes priority over both follow modes.
        if (_anim.isPlaying)
        {
            return;
        }

        if (_freeze)
        {
            return;
        }

        if (_moveTrans != null && _moveTarget != null)
        {
            _myTrans.position = _moveTrans.position;
            _myTrans.rotation = _moveTrans.rotation;

            _myTrans.LookAt(_moveTarget.position);

        }
        else if (_player1 != null && _player2 != null)
        {
            Vector3 player1Pos = _player1.position;
            Vector3 player2Pos = _player2.position;

            float dist = (player1Pos - player2Pos).magnitude;
            Vector3 middlePos = (player1Pos + player2Pos) * 0.5f;

            Vector3 pos = _grandParentTrans.position;
            Vector3 dir = middlePos - pos;
            float distToMiddle = dir.magnitude;

            float delta = Velocity * Time.deltaTime;

            // It snaps to the midpoint once that is within one frame's step, so it does not
            // overshoot.
            if (distToMiddle <= delta)
            {
                _grandParentTrans.position = middlePos;
            }
            else
            {
                _grandParentTrans.position = _grandParentTrans.position + delta * dir.normalized;
            }

            Vector3 localPos = _parentTrans.localPosition;

            // Players 3 apart give 3+6=9, which is clamped up to 12, so the target local z is -12.
            dist += LimitZBase;
            dist = Mathf.Clamp(dist, LimitZMin, LimitZMax);

            // dZ is turned into a magnitude and a sign, so the step of ZVelocity times deltaTime
            // goes toward the target.
            float dZ = -dist - localPos.z;

            float delta2 = ZVelocity * Time.deltaTime;

            float sign = 1.0f;

            if (dZ < 0)
            {
                sign = -1.0f;
                dZ = dZ * sign;
            }

            // From z=-10 toward -12, with a step of 0.32, z becomes -10.32; it snaps to the target
            // once within one step.
            if (dZ <= delta2)
            {
                localPos.z = -dist;
            }
            else
            {
                localPos.z = localPos.z + delta2 * sign;
            }

            _parentTrans.localPosition = localPos;
        }
    }
}
