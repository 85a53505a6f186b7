/*
 * Runs the recharge panel: it opens the panel, turns a fixed tier or a typed amount into purchase
 * details on the socket's role message, and sends a one-int pay request. Both choseMoneyHandle and
 * Choose_pay_Yes_Event fill payInfo when it exists and then call payMoneyQuest. Start copies
 * m_GameSocket from MainScript, so it must run before any pay method.
 */
using UnityEngine;

public class ChosePayHandle : MonoBehaviour {

	/// <summary>
	/// Set only when openPayChoseView creates the panel; closePayView destroys it and resets it to
	/// null.
	/// </summary>
	private GameObject m_ChosePayWindow = null;
	public GameSocket m_GameSocket;

    private string oldStr = "300";
	// Use this for initialization
	void Start () {
		
		m_GameSocket = MainScript.m_GameSocket;
	}

    public void openPayChoseView()
    {
        // Looking up the instantiated name stops a second panel from being created while one
        // exists; in that case m_ChosePayWindow keeps its previous value.
        GameObject tepObj = GameObject.Find("ChosePayPanel(Clone)");
        if (tepObj == null)
        {
            m_ChosePayWindow = LoadResources.GetResourceObject("Windows/PayPanel/ChosePayPanel", MainScript.GetAnchor.transform);
            m_ChosePayWindow.transform.localPosition = new Vector3(0, 0, -300);
            MainScript.OpenSecondOpenUIView(m_ChosePayWindow);
        }
    }

	/// <summary>
	/// index is the diamond count. For 300, goodName becomes "300钻石", price is 300/10 = 30, and 300
	/// is sent. Integer division drops remainders, so 5 gives price 0. The request is sent even
	/// when payInfo is null.
	/// </summary>
	public void choseMoneyHandle(int index)
	{
		if(m_GameSocket.m_roleMessage!=null&&m_GameSocket.m_roleMessage.payInfo!=null)
		{
			m_GameSocket.m_roleMessage.payInfo.goodName = index+"钻石";
			m_GameSocket.m_roleMessage.payInfo.price = index/10;
			m_GameSocket.m_roleMessage.payInfo.roleId = m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID+"";
		}
		payMoneyQuest(index);
	}
	//充值
	public void Choose_pay_Yes_Event(int index)
	{
		GameObject money=GameObject.Find("ChosePayInputLabel");
		if(money!=null)
		{
			UILabel search=money.GetComponent<UILabel>();
			if(search!=null)
			{
				string input=search.text;
				// Accepts digits with an optional dot and fraction, such as "25", "2.5" or "25.".
				// The next check rejects any dot, any value that doesn't fit an int, and any
				// amount outside 1..999999.
				System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex("^\\d+(\\.)?\\d*$");
				if(rex.IsMatch(input))
				{
					int parsed;
					if(input.Contains(".")||!int.TryParse(input,out parsed)||parsed<1||parsed>999999)
					{

						search.text=string.Empty;
						MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("输入1~999999的金额！" , new Vector3(0,0,-1f));
					}else{
						// Here price is money and diamonds are ten times it: input "25" gives
						// price 25 and goodName "250钻石", and 250 is sent.
						int  price = int.Parse(input);
						if(m_GameSocket.m_roleMessage!=null&&m_GameSocket.m_roleMessage.payInfo!=null)
						{
							m_GameSocket.m_roleMessage.payInfo.goodName = price*10+"钻石";
							m_GameSocket.m_roleMessage.payInfo.price = price;
							m_GameSocket.m_roleMessage.payInfo.roleId = m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID+"";
						}
						payMoneyQuest(price*10);
					}

				}else{	
					search.text=string.Empty;
					MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowFloatingTipWindow("输入1~999999的金额！" , new Vector3(0,0,-1f));

				}

			}

		}
	}


    /// <summary>
    /// 发送充值请求
    /// </summary>
    /// <param name="price"></param>
	private void payMoneyQuest(int price)
	{
		// The packet carries the diamond count rather than the money price. The header, the int
		// and EndWrite go into m_SendCache before Send.
		m_GameSocket.m_SendCache.BeginWrite(m_GameSocket.GetByteLenght(1) , 13 , 21);
		m_GameSocket.m_SendCache.WriteInt(price);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();
	}
	/// <summary>
	/// index is ignored; the close button only triggers closePayView.
	/// </summary>
	public void ChoosePay_Close_Event(int index)
	{
		closePayView();
	}
	
	private void closePayView()
	{
		LoadResources.DestoryObject(m_ChosePayWindow);
		m_ChosePayWindow=null;
		//调用Resource类的系统卸载方法  
		Resources.UnloadUnusedAssets();  
		//调用System中的垃圾回收方式  
		System.GC.Collect();
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002",false,1);
	}

    /// <summary>
    /// 返回充值结果
    /// </summary>
	public void returnPayResult()
	{
		if(MainScript.GetAnchor!=null)
		{
			UIGamePromptHandle searchTip=MainScript.GetAnchor.GetComponent<UIGamePromptHandle>();
			if(searchTip!=null &&m_GameSocket.m_roleMessage!=null&&m_GameSocket.m_roleMessage.payInfo!=null)
			{

                int payid = m_GameSocket.m_roleMessage.payInfo.payNOId;
                int serverId = m_GameSocket.m_roleMessage.payInfo.serverId;
			}
		}
	}
}
