/*
 * Makes the camera follow the local player on the ground plane while keeping its own height and
 * staying inside inspector limits. While the left mouse button is held, it casts rays about every
 * 0.3 s. A hit on the UI layer cancels the rest, an NPC hit opens that NPC's task handling, and a
 * floor hit moves the player there. Start gathers components and waits until the player exists,
 * and Update does nothing before that.
 */
using UnityEngine;
using System.Collections;
using System;

public class TownCamera : MonoBehaviour
{
    Transform _player;
    Transform _myTrans;
    Camera _sceneCamera;
    Camera _UICamera;

    GameRoleInfoHandle _roleHandle;

    public float LimitXPos;
    public float LimitXNeg;
    public float LimitZPos;
    public float LimitZNeg;


    /// <summary>
    /// Needs Start to have set _roleHandle, and needs PlayerMine to be non-null.
    /// </summary>
    public void Reset()
    {
        _player = _roleHandle.PlayerMine.transform;
    }

    IEnumerator DoStart()
    {
        // Checks once per frame until the player object exists.
        while (_roleHandle.PlayerMine == null)
        {
            yield return null;
        }

        _player = _roleHandle.PlayerMine.transform;
    }

    void Start()
    {
        _myTrans = transform;
        _roleHandle = MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>();
        _sceneCamera = GetComponentInChildren<Camera>();
        _UICamera = GameObject.Find("System/UICamera").GetComponent<Camera>();

        StartCoroutine(DoStart());

    }

    void Update()
    {
        if (_player == null || _myTrans == null)
        {
            return;
        }

        Vector3 target = _player.position;
        // The camera keeps its own y and clamps x and z separately. A player at x 15 with
        // LimitXPos 10 puts the camera at x 10. Limits left at 0 pin that axis to 0.
        target.y = _myTrans.position.y;
        if (target.x < LimitXNeg)
        {
            target.x = LimitXNeg;
        }
        if (target.x > LimitXPos)
        {
            target.x = LimitXPos;
        }
        if (target.z < LimitZNeg)
        {
            target.z = LimitZNeg;
        }
        if (target.z > LimitZPos)
        {
            target.z = LimitZPos;
        }
        _myTrans.position = target;

    }

    IEnumerator DoClick()
    {
        while (true)
        {
            Click();
            // The first Click runs at once, and then one runs every 0.3 s until the coroutine is
            // stopped.
            yield return new WaitForSeconds(0.3f);
        }
    }

    #region Click

    void Click()
    {
        // A UI-layer hit within 100 units ends the click, so nothing happens in the scene behind
        // the UI.
        Ray ray = _UICamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        LayerMask mask = 1 << LayerMask.NameToLayer("UI");
        if (Physics.Raycast(ray, out hitInfo, 100, mask.value))
        {
            return;
        }

        ray = _sceneCamera.ScreenPointToRay(Input.mousePosition);
        mask = 1 << LayerMask.NameToLayer("NPC");
        if (Physics.Raycast(ray, out hitInfo, 100, mask.value))
        {
            // Uses the collider's parent. If the parent has no Role, the Role is taken from its
            // child whose name is SceneNpc's m_npcId. The Role's name is read as an int, which
            // throws if it is not numeric, and 0 falls back to the Role's id.
            GameObject npc = hitInfo.collider.transform.parent.gameObject;
            Role te=npc.GetComponent<Role>();
            if (te == null)
            {
                string tempStr=npc.GetComponent<SceneNpc>().m_npcId.ToString();
                te=npc.transform.Find(tempStr).GetComponent<Role>();
            }
            if (te != null && te.m_type == RoleType.NPC)
            {
                int npcID = Convert.ToInt32(te.name);
                if (npcID == 0)
                {
                    npcID = te.id;
                }
                Debug.LogWarning("点击了NPC npcID:" + npcID);
                MainScript.GetAnchor.GetComponent<UITask>().ClickMapNpc(npcID);
            }
        }

        // There is no return after an NPC hit, so the same scene ray is also tested against the
        // floor and can move the player too.
        mask = 1 << LayerMask.NameToLayer("Floor");
        if (Physics.Raycast(ray, out hitInfo, 100, mask.value))
        {
            _roleHandle.PlayerMove(hitInfo.point, 0);
            MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().CloseMainBtn();
            return;
        }

    }

    void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (_sceneCamera != null && _roleHandle != null)
            {
                // Starting the coroutine by name lets StopCoroutine("DoClick") stop it, because
                // stopping by string only affects coroutines started by string.
                StartCoroutine("DoClick");
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            StopCoroutine("DoClick");
        }
    }

    #endregion Click
}
