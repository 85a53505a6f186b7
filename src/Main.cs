/*
 * Handles login-related callbacks and keeps the user name and token in static fields, passing them
 * to GameLoginHandle.SdkLogin once both are present. Start runs InitDate, which finds or loads the
 * System object and sets up its login handler. The login callback stores the token and starts
 * StartCallBack, which polls until the user name has also arrived. On log-off the name is cleared
 * and the login UI is shown once, until the next login resets the flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

#pragma warning disable 219,168

public class Main : MonoBehaviour {

	public static string m_currentUserName = string.Empty;
	public static string	m_paramNoti	= string.Empty;
	public static int m_currentUserId = 0;
	public static int m_isOldVersion = 0;
	public static string newVersionURL = string.Empty;
	public static bool m_LogOut = false;

	void Start () {
		StartCoroutine(InitDate());
	}

	void U3D_payResultCallBack(string paramNoti){

		if(int.Parse(paramNoti) == 0){
		}
		Console.WriteLine("U3D_payResultCallBack-" + paramNoti);
		text ="U3D_payResultCallBack"+paramNoti;
	}
	
	void U3D_closePageViewCallBack(string paramNoti){
		Console.WriteLine("U3D_closePageViewCallBack-" + paramNoti);
		text ="U3D_closePageViewCallBack"+paramNoti;

		// Login is not reopened while a SettingPanel clone exists under the anchor, or when
		// paramNoti is "3" or "5".
		if(MainScript.GetAnchor.transform.FindChild("SettingPanel(Clone)") != null) {
			return;
		}

		if(paramNoti == "3") {
			return;
		}
		
		if(paramNoti == "5") {
			return;
		}
		
		StartCoroutine(OpenLoginView());
		
	}
	
	IEnumerator OpenLoginView(){
		
		yield return new WaitForSeconds(1);
	}
	
	void U3D_closeWebViewCallBack(string paramNoti){
		Console.WriteLine("U3D_closeWebViewCallBack-" + paramNoti);
		text ="U3D_closeWebViewCallBack"+paramNoti;
	}
	
	void U3D_loginCallBack(string paramNoti){
		Console.WriteLine("U3D_loginCallBack------token"+paramNoti + "-userid:");
		text ="U3D_loginCallBack------token"+paramNoti + ";userid:";
		m_paramNoti = paramNoti;
		StartCoroutine(StartCallBack());
		// Clearing the flag lets the next log-off callback return to the login UI again.
		m_LogOut = false;
	}

	void U3D_logOffCallBack(){
		Console.WriteLine("U3D_logOffCallBack-");
		text ="U3D_logOffCallBack";
		m_currentUserName = string.Empty;

		// The flag keeps repeated log-off callbacks from calling ReturnLoginUI more than once.
		if(!m_LogOut) {
			m_LogOut = true;
			MainScript.GetInstance.ReturnLoginUI();
		}
	}
	void U3D_currentUserName(string paramCurrentUserName){
		Console.WriteLine("paramCurrentUserName-" + paramCurrentUserName);
		text ="paramCurrentUserName-"+paramCurrentUserName;
		// The name is stored lowercased, and this is the form later passed to SdkLogin.
		m_currentUserName = paramCurrentUserName.ToLower();
	}
	
	void U3D_ppVerifyingUpdatePassCallBack(){
		text ="showLoginView-";
	}
	
	/// <summary>
	/// Restarts itself every 0.1 s until both the name and the token are non-empty, then logs in
	/// once; with no name arriving, it keeps polling.
	/// </summary>
	IEnumerator StartCallBack(){
		if(m_currentUserName != string.Empty && m_paramNoti != string.Empty) {
			Debug.Log("m_currentUserName:" + m_currentUserName + "m_paramNoti:" + m_paramNoti);
			MainScript.GetAnchor.GetComponent<GameLoginHandle>().SdkLogin(m_currentUserName,m_paramNoti,m_currentUserId);
			yield break;
		}
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(StartCallBack());
	}


	
	IEnumerator InitDate(){
		GameObject system = GameObject.Find("System");
		// Reuses an existing object named System or loads Windows/System; renaming it lets later
		// GameObject.Find("System") calls match it.
		if( system == null )
			system = LoadResources.GetResourceObject("Windows/System", null);
		system.name = "System";
		system.transform.FindChild("UICamera/Anchor").GetComponent<GameLoginHandle>().SetGameLoginHandle();
		yield break;
	}
	
	private float localEulerAngles;

	/// <summary>
	/// Overwritten by each callback with its label and parameter.
	/// </summary>
	private string text = "111111";
}
