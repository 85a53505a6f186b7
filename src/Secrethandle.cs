/*
 * Runs the secret-task panel. OpenSecretEvent opens the panel and sends request 43/0, and the
 * reply arrives through ReceiveData at OpenSecret_Response, which builds one row for each entry of
 * the socket's SecretNode. Clicking a row highlights it and, when the cached state is 1, sends
 * claim request 43/1. GetSecret_Response updates that row and copies the reply status into the
 * cached node. Rows are found by name, which is the entry id as text.
 */
using UnityEngine;
using System.Collections;

public class Secrethandle : MonoBehaviour {

	private GameObject m_SecretWindow = null;     
	private GameSocket m_GameSocket;
	private DataBase m_DataBase;

	/// <summary>
	/// Row prefab, loaded once in Start and cloned for each list entry.
	/// </summary>
	private GameObject m_secretPrefab;

	void Start () {
		 m_GameSocket = MainScript.m_GameSocket;
		m_DataBase = MainScript.GetDataBase;

		m_secretPrefab = Resources.Load("Windows/Secret/SecretTakPrefab") as GameObject;
	}

	public void CloseSecretWindow()
	{
		
		// Does nothing when the panel is already closed.
		if(m_SecretWindow!=null){
			Destroy(m_SecretWindow);
			m_SecretWindow= null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}



	public void OpenSecretEvent()
	{
		Debug.Log("请求打开江湖密令！");
		if(m_SecretWindow == null)
		{
			m_SecretWindow = LoadResources.GetResourceObject("Windows/Secret/SecretPanel", MainScript.GetAnchor.transform);
			m_SecretWindow.transform.localPosition = new Vector3( 0, 0, -10);
			MainScript.SetCurOpenUI(m_SecretWindow);
		}

		// The request is sent even when the panel already exists.
		OpenSecret_Request();
	}

	public void OpenSecret_Request()
	{
		
		m_GameSocket.m_SendCache.BeginWrite( m_GameSocket.GetByteLenght() , 43, 0);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		Debug.Log("数据发送成功"); 
	}


	public void OpenSecret_Response()
	{
        Debug.Log("请求打开江湖密令返回");
		
		SecretNode node = m_GameSocket.m_secretMessage.m_SecretNode;
		
		int length = node.bLen;
        Debug.Log("江湖秘闻的长度为  ： " + length);

		GameObject content = m_SecretWindow.transform.FindChild("SecretTaskPanel").gameObject;

		for(int i = 0; i < length; i ++)
		{
			GameObject newSecret = Instantiate(m_secretPrefab) as GameObject;
			newSecret.transform.parent = content.transform;
			// Rows are stacked 100 units apart from y 100 downward: entry 0 at 100, entry 1 at 0,
			// entry 2 at -100.
			newSecret.transform.localPosition = new Vector3(0, 100 - i * 100, -10);
			newSecret.transform.localScale = new Vector3(1, 1, 1);
			int id = node.m_SecretList[i].bId;

			// The row is created and placed before this lookup, so an id missing from the secret
			// table leaves a row with the prefab's content and name.
			if(!m_DataBase.secret.ContainsKey(id))
				continue;

			int count = node.m_SecretList[i].bCount;
			int status = node.m_SecretList[i].bState;

            Debug.Log("id : " + id + "  count : " + count + " status : " + status);

			newSecret.name = id.ToString();

			newSecret.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = m_DataBase.secret[id].m_nIcon;
			newSecret.transform.FindChild("Des").GetComponent<UILabel>().text = m_DataBase.secret[id].m_nDes;
			newSecret.transform.FindChild("planDes").GetComponent<UILabel>().text = count + "/" + m_DataBase.secret[id].m_nTimes;
			// The reward shown is the first non-zero value of silver, bw token, practice, culture
			// and exp; only when all are zero is m_nAward parsed for an item.
			if(m_DataBase.secret[id].m_nSilver != 0)
			{
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().spriteName = "icn_silver";
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().MakePixelPerfect();
				newSecret.transform.FindChild("rewardNum").GetComponent<UILabel>().text = m_DataBase.secret[id].m_nSilver.ToString();
			}
			else if(m_DataBase.secret[id].m_nBw_token != 0)
			{
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().spriteName = "icn_bw";
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().MakePixelPerfect();
				newSecret.transform.FindChild("rewardNum").GetComponent<UILabel>().text = m_DataBase.secret[id].m_nBw_token.ToString();
			}
			else if(m_DataBase.secret[id].m_nPractice != 0)
			{
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().spriteName = "icn_yueli";
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().MakePixelPerfect();
				newSecret.transform.FindChild("rewardNum").GetComponent<UILabel>().text = m_DataBase.secret[id].m_nPractice.ToString();
			}
			else if(m_DataBase.secret[id].m_nCulture != 0)
			{
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().spriteName = "icn_cul";
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().MakePixelPerfect();
				newSecret.transform.FindChild("rewardNum").GetComponent<UILabel>().text = m_DataBase.secret[id].m_nCulture.ToString();
			}
			else if(m_DataBase.secret[id].m_exp != 0)
			{
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().spriteName = "icn_exp";
				newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().MakePixelPerfect();
				newSecret.transform.FindChild("rewardNum").GetComponent<UILabel>().text = m_DataBase.secret[id].m_exp.ToString();
			}
			else
			{
				string tmp = m_DataBase.secret[id].m_nAward;
				tmp = tmp.Replace("[", string.Empty);
				tmp = tmp.Replace("]", string.Empty);
				tmp = tmp.Replace("{", string.Empty);
				tmp = tmp.Replace("}", string.Empty);
				// Brackets and braces are stripped and the rest split on the full-width comma,
				// e.g. "[{101，5}]" gives item id 101 and count "5".
				string[] data = tmp.Split('，');
				int itemId = int.Parse(data[0]);
				if (!m_DataBase.item.ContainsKey(itemId))
				{
					Debug.LogWarning("item 表中找不到id ： " + itemId);
				}
				else
				{
	                string icon = m_DataBase.item[int.Parse(data[0])].m_strIcon;
					newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().spriteName = icon;
					newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().MakePixelPerfect();
					newSecret.transform.FindChild("rewardNum").GetComponent<UILabel>().text = data[1];
					newSecret.transform.FindChild("rewardIcon").GetComponent<UISprite>().transform.localScale = new Vector3(21,27,0);
				}
			}

			//0 未完成  1 达成状态 2 完成领取了   
			if(status == 0)
			{
				newSecret.transform.FindChild("complete").gameObject.SetActive(false);
				newSecret.transform.FindChild("get").gameObject.SetActive(false);
			}
			else if(status == 1)
			{
				newSecret.transform.FindChild("complete").gameObject.SetActive(false);
				newSecret.transform.FindChild("get").gameObject.SetActive(true);
			}
			else if(status == 2)
			{
				newSecret.transform.FindChild("complete").gameObject.SetActive(true);
				newSecret.transform.FindChild("get").gameObject.SetActive(false);
			}
				// The row's button carries the entry id.
				newSecret.GetComponent<UIGameButtonMessage>().index = id;
		}
	}


	public void SecretClick_Event( int id)   
	{
        Debug.Log("点击的id为  ： " + id);
		SecretNode node = m_GameSocket.m_secretMessage.m_SecretNode;
		GameObject content = m_SecretWindow.transform.FindChild("SecretTaskPanel").gameObject;
		// Only the row whose name equals the id keeps its select marker on.
		for(int i = 0; i < content.transform.childCount; i ++)
		{
			GameObject son = content.transform.GetChild( i).gameObject;
			if( son.name == id.ToString()) 
			{
				son.transform.FindChild("select").gameObject.SetActive( true);
			}
			else {
				son.transform.FindChild("select").gameObject.SetActive( false);
			}
		}

		for(int i = 0; i < node.bLen; i ++)    //遍历列表，看该任务是可领取状态，可领取的话，就自动领取
		{
			// A claim is sent only for entries the cached list holds in state 1; a click on any
			// other row only selects it.
			if(node.m_SecretList[i].bId == id && node.m_SecretList[i].bState == 1){

                GetSecret_Request(id);

			}
		}
	}

	public void GetSecret_Request(int id)  //领取
	{
		
		m_GameSocket.m_SendCache.BeginWrite( m_GameSocket.GetByteLenght( TypeMark.Short, 0) /*bytes lenght*/, 43, 1 );
		// The payload is the entry id as a short.
		m_GameSocket.m_SendCache.WriteShort( (short)id );                    //发送点击的条目的id	
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
		Debug.Log("数据发送成功"); 
	}

	public void GetSecret_Response()
	{
        Debug.Log("请求领取奖励返回");
		
		SecretGetNode node = m_GameSocket.m_secretMessage.m_SecretGetNode;
		
		int status = node.state;
		int id = node.id;
        Debug.Log("请求领取奖励返回状态  ： " + status + "  id为  ： " + id);

		//状态 0成功 1失败
		if(status == 0)
		{
			GameObject content = m_SecretWindow.transform.FindChild("SecretTaskPanel").gameObject;
			content.transform.FindChild(id.ToString()+"/complete").gameObject.SetActive(true);
			content.transform.FindChild(id.ToString()+"/get").gameObject.SetActive(false);
		}

		SecretNode container = m_GameSocket.m_secretMessage.m_SecretNode;
		for(int i = 0; i < container.bLen ; i ++)
		{
			if(id == container.m_SecretList[i].bId)
			{
				// The reply status is written into bState whatever it is, so after status 0 a
				// later click sends nothing, and after status 1 a click sends the claim again.
				container.m_SecretList[i].bState = (byte)status;
			}
		}
		
	}

	public IEnumerator NewSecret()
	{
		// Polls every 0.2 seconds by starting a new copy of itself until the main interface window
		// exists.
		if(MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().m_MainWindow == null)
		{
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(NewSecret());
			yield break;
		}
	}
	
	public void ReceiveData( ReceiveState state)
	{
		// States other than the three secret states are ignored.
		switch( state)
		{
			case ReceiveState.SecretOpen:
				OpenSecret_Response();
				break;

			case ReceiveState.SecretGet:
				GetSecret_Response();
				break;

			case ReceiveState.SecretNew:
				StartCoroutine(NewSecret());
				break;
		}
	}
}
