/*
 * Shows the update announcement held in the login message. When its type is 1, the panel is loaded
 * once, placed at z -200, and its content label is filled with the text after GetTextWithNewLine;
 * other types do nothing. Closing destroys the panel, clears the field and frees unused assets.
 * The socket references come from MainScript in Start, so the panel opens only after Start has
 * run.
 */
using UnityEngine;

public class UpdateAncHandle : MonoBehaviour {

	public GameObject m_UpdateAncWindow;

	private GameSocket m_GameSocket;
	
	private DataBase m_DataBase;

	private LoginSocket m_loginsocket;

	void Start () {

		m_GameSocket = MainScript.m_GameSocket;
		
		m_DataBase = MainScript.GetDataBase;

		m_loginsocket =  MainScript.m_LoginSocket;
	}

	public void OpenUpdateAncWindow()
	{
		Debug.Log("更新公告");

		UpdateAncNode t_UpdateAncNode = m_loginsocket.m_LoginMessage.m_UpdateAncNode;

		int t_updateanctype = t_UpdateAncNode.type;

		if(t_updateanctype == 1)
		{

			Debug.Log("打开更新公告");

			if(m_UpdateAncWindow == null)
			{
				m_UpdateAncWindow = LoadResources.GetResourceObject("Windows/UpdateAnc/UpdateAncPanel" , MainScript.GetAnchor.transform);
			}


			m_UpdateAncWindow.transform.localPosition = new Vector3(0 , 0 , -200);
			
			showUpdateAnc();

		}
		else
		{

		}
	}


	void showUpdateAnc()
	{
		if(m_UpdateAncWindow != null)
		{
			UpdateAncNode t_UpdateAncNode = m_loginsocket.m_LoginMessage.m_UpdateAncNode;

			string t_content = t_UpdateAncNode.sContent;

			Debug.Log("content  : "+t_content);

			m_UpdateAncWindow.transform.FindChild("ContentPanel").GetComponentInChildren<UILabel>().text = ConversionState.GetTextWithNewLine(t_content);
		}
	}


	//关闭Panel
	void CloseUpdateAncWindow()
	{
		// A second close finds the field null and only frees assets again.
		if(m_UpdateAncWindow!=null)
		{
			Destroy(m_UpdateAncWindow);
			m_UpdateAncWindow = null;
		}
		Resources.UnloadUnusedAssets();
		System.GC.Collect();  
	}


	//点击确定
	void UpdateAncOk()
	{
		Debug.Log("更新公告点击确定");
		CloseUpdateAncWindow();
	}

}
