/*
 * Holds a BattlePlayer as a child of this object and forwards animation, skill and shadow calls to
 * it, doing nothing while no player is set. Each frame it copies the position of an assigned
 * transform until Cutout is called.
 */
using UnityEngine;

public class BattleRole : MonoBehaviour
{
    private BattlePlayer _player;
    private Transform _trans;
    private Transform _moveTrans;

    private bool _cutout;

    public BattlePlayer GetPlayer()
    {
        return _player;
    }

    public void Cutout()
    {
        _cutout = true;
    }

    public void SetPlayer(BattlePlayer player)
    {
        _player = player;
        if (_player == null)
        {
            return;
        }

        // Uses the transform cached in Awake, so this must run after Awake. Zeroing local position
        // and rotation puts the player at this object's origin.
        _player.transform.parent = _trans;
        _player.transform.localPosition = Vector3.zero;
        _player.transform.localEulerAngles = Vector3.zero;
    }

    public void SetMoveTrans(Transform trans)
    {
        _moveTrans = trans;
    }

    public void PlayAnim(string name)
    {
        if (_player == null)
        {
            return;
        }

        _player.PlayAnim(name);
    }

    public void PlaySkill(string name, string eventName)
    {
        if (_player == null)
        {
            return;
        }

        _player.PlaySkill(name, eventName);
    }

    public void SetShadowHigh(float high)
    {
        if (_player == null)
        {
            return;
        }
        _player.SetShadowHigh(high);
    }

    public Transform Center { get { if (_player == null) { return null; } return _player.Center; } }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    private void Awake()
    {
        _trans = transform;
        _cutout = false;
    }

    public void DoTest()
    {
        // Takes a BattlePlayer already under this object without reparenting or resetting it as
        // SetPlayer does.
        _player = GetComponentInChildren<BattlePlayer>();
    }

    private void Update()
    {
        // Nothing clears _cutout, so once Cutout is called, following stops for good.
        if (_moveTrans == null || _cutout)
        {
            return;
        }

        _trans.position = _moveTrans.position;
    }
}
