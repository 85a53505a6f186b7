/*
 * Component holding renderer and transform references hidden from the Inspector.
 */
using UnityEngine;

#pragma warning disable 219,168

public class T4MBillBObjSC : MonoBehaviour {
	
	[HideInInspector]
	public Renderer Render;
	[HideInInspector]
	public Transform Transf;
}
