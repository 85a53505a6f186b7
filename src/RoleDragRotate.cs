/*
 * Turns the first child of role about its local Y axis while the left button is held, once the UI
 * hit the RolePanel_RotateRoleButton object; releasing the button ends the drag.
 */
using UnityEngine;

public class RoleDragRotate : MonoBehaviour {

	bool dragPl;

    public Transform role;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( UICamera.lastHit.transform != null )
        if( UICamera.lastHit.transform.name == "RolePanel_RotateRoleButton" )
		{
			dragPl = true;
		}

		if( Input.GetMouseButton(0) && dragPl == true )
		{
			DargPanel();
		}

		if( Input.GetMouseButtonUp(0) )
		{
			dragPl = false;
		}
	}

    void DargPanel()
    {
        float _axiX = Input.GetAxis("Mouse X");

        //根据角色判断
        if( role.childCount > 0 )
            role.GetChild(0).Rotate(new Vector3(0, -_axiX, 0), 10f, Space.Self);
    }
}
