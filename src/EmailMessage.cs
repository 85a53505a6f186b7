/*
 * Decodes the mail messages of the game protocol. OnMessage picks a handler by sub id; each
 * handler reads its node from m_GameSocket.m_RecvCache and then calls ReceiveTest.LockMsgMethod
 * with the matching ReceiveState. The node classes read their fields in wire order, so each Read
 * must consume exactly the bytes the server writes, or every later field is misaligned. A mail
 * list is a short count followed by MailMessageNode records, and each record ends with a money
 * list and an item list in the same count-then-entries form.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EmailMessage {
	
	//---------------------邮件------------------
	public MailMessageNode m_mailMessage;
	public AccessoryNode m_accessory;
	public MoneyNode	 m_money;
	public MailNode      m_mail;
	public DeleteNode 	m_delete;
	public MailNewPrompt	 m_mailNew;//有新邮件来提示
	public MailExtractNode m_mailExtract;
	public MailReadNode 	m_mailRead;
	public GameSocket m_GameSocket;
	//------------------------------------------
	#region 新增的邮件

	public EmailMessage(){
		m_mailMessage 		= new MailMessageNode();
		m_accessory   		= new AccessoryNode();
		m_money               = new MoneyNode();
		
		m_delete              = new DeleteNode();
		m_mailNew             = new MailNewPrompt();
		m_mail                = new MailNode();
		m_mailRead			  = new MailReadNode();
		m_mailExtract	 	  = new MailExtractNode();
	}
		
	/// <summary>
	/// Sub ids outside 0 to 4 are ignored. The constructor leaves m_GameSocket null, so it must be
	/// assigned before any message is handled.
	/// </summary>
	public void OnMessage(int nSub){
		Debug.Log("EmailMessage:"+nSub);
		switch (nSub) {
		case 0: EmailInit_Event();	//收到邮件
			break;
		case 1: EmailDel_Event();		//删除邮件
			break;
		case 2: EmailGet_Event();		//来了新邮件，提醒你检查邮箱界面
			break;
		case 3:EmailExtract_Event();		//附件提取
			break;
		case 4:EmailRead_Event();		//阅读邮件
			break;
		}
	}
	
	//收到邮件
	public void EmailInit_Event(){		
		Debug.Log("EmailInit_Event");
		// The list is cleared first so it holds only the mails of this message rather than adding
		// to the previous ones.
		m_mail.Clear();
		m_mail.Read(m_GameSocket.m_RecvCache);
		

		ReceiveTest.LockMsgMethod(ReceiveState.EmailInit);
		
	}
	
	//删除邮件
	public void EmailDel_Event(){
		Debug.Log("EmailDel_Event");
		m_delete.Read(m_GameSocket.m_RecvCache);		
		ReceiveTest.LockMsgMethod(ReceiveState.EmailDel);
	}
	
	//来了新邮件，提醒你检查邮箱界面
	public  void EmailGet_Event(){
		
		Debug.Log("EmailGet_Event");
		m_mailNew.Read(m_GameSocket.m_RecvCache);
		
		Debug.Log("来了新邮件，开始处理！");
		ReceiveTest.LockMsgMethod(ReceiveState.NewGetEmail);
		
	}
	
	//附件提取
	public void EmailExtract_Event(){
		Debug.Log("EmailExtract_Event");
		m_mailExtract.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.EmailExtract);
		
	}
	
	
	//阅读邮件
	public void EmailRead_Event(){
		Debug.Log("EmailRead_Event");
		m_mailRead.Read(m_GameSocket.m_RecvCache);	
		ReceiveTest.LockMsgMethod(ReceiveState.EmailRead);
		
	}
	
	#endregion 
}
#region  新增的邮件
public class MailMessageNode : IComparer<MailMessageNode>{
	public int         nId;
	public short 		sRstate;
	public short         sAstate;
	public short     nTime;
	public string       mName;
	public string       mTitle;
	public string       mContent;
	public short         sResLen;
	public short         sItemLen;
	public List<MoneyNode>  moneyList;
	public List<AccessoryNode> itemList;
	
	public MailMessageNode(){
		moneyList                       = new List<MoneyNode>();
		itemList 						= new List<AccessoryNode>();
	}
	
	/// <summary>
	/// Layout: an int id, two shorts, a short time, then the name, title and content strings, then
	/// the money list and the item list.
	/// </summary>
	public void Read(Cache cache){
		nId                    	= cache.ReadInt();
		sRstate        			= cache.ReadShort();
		sAstate					= cache.ReadShort();
		nTime          			= cache.ReadShort();
		mName 					= cache.ReadString();
		mTitle 					= cache.ReadString();
		mContent              	= cache.ReadString();
		ReadResList(cache);
		ReadItemList(cache);
	}
	
	public void ReadResList(Cache cache){		
		sResLen = cache.ReadShort();
		// A zero or negative count reads no entries and leaves the list as it was.
		if(sResLen<=0){
			return;
		}
		for(int i=0;i<sResLen;i++){
			MoneyNode node = new MoneyNode();
			node.Read(cache);			
				moneyList.Add(node);
		}
	}
	
	public void ReadItemList(Cache cache){
		sItemLen = cache.ReadShort();
		Debug.Log("道具列表长度为： "+sItemLen);
		if(sItemLen<=0){
			Debug.Log("没有道具附件");
			return;
		}
		for(int i=0;i<sItemLen;i++){
			AccessoryNode node = new AccessoryNode();
			node.Read(cache);			
				itemList.Add(node);	
			
			Debug.Log("道具id:"+itemList[i].nId +" 道具数量:"+itemList[i].sNum);
		}
	}

	
	/// <summary>
	/// Orders by nId descending: for x.nId 3 and y.nId 7 it returns 7.CompareTo(3) = 1, so x sorts
	/// after y and higher ids come first.
	/// </summary>
	public int Compare (MailMessageNode x,MailMessageNode y){		
		return y.nId.CompareTo(x.nId);
	}
	
}

public class MoneyNode{
	public short sId;//货币类型
	public int nNum; //数量
	
	public MoneyNode(){
	}
	
	/// <summary>
	/// Each money entry is a short type followed by an int amount.
	/// </summary>
	public void Read(Cache cache){
		sId                  = cache.ReadShort();
		nNum                 =   cache.ReadInt();
		
	}
}

public class AccessoryNode{
	public int nId;
	public short sNum;
	
	public AccessoryNode(){
	}
	
	/// <summary>
	/// An item entry is an int id followed by a short count, the reverse widths of MoneyNode, so
	/// the two readers cannot be swapped.
	/// </summary>
	public void Read(Cache cache){
		nId                  = cache.ReadInt();
		sNum                 = cache.ReadShort();
	}
}




public class MailNode{
	public short sMailNum; //邮件的数量
	public List<MailMessageNode>	mailList;//邮件列表
	
	public MailNode(){
		mailList = new List<MailMessageNode>() ;
		
	}
	
	public void Read(Cache cache){
		ReadMailList(cache);	
	}
	
	public void ReadMailList(Cache cache){
		// The count is read before any record. Each record is then read in full by
		// MailMessageNode.Read, so a short count of 2 consumes two complete mails with their
		// lists.
		sMailNum = cache.ReadShort();
		Debug.Log("邮件个数   sMailNum  ： "+sMailNum);
		if(sMailNum<=0){
			Debug.Log("没有邮件");
			return;
		}
		
		for(int i=0;i<sMailNum;i++){
			MailMessageNode node = new MailMessageNode();
			node.Read(cache);			
				mailList.Add(node);			
		}
	}
	
	public void Clear(){
		mailList.Clear();
	}
	
}

public class DeleteNode{
	public int nId;
	public short	sState;
	
	public DeleteNode(){

	}
	
	/// <summary>
	/// Writes only the id for a delete request, while Read takes only the short state of the reply.
	/// </summary>
	public void Write(Cache cache){
		cache.WriteInt(nId);
		Debug.Log("删除邮件的id  ：  "+nId);
	}
	
	public void Read(Cache cache){
		sState    = cache.ReadShort();
	}
}

public class MailNewPrompt{
	public short sState;
	//0关闭  	1：打开
	
	public MailNewPrompt(){
	}
	
	public void Read(Cache cache){
		sState   = cache.ReadShort();
		
	}
}

//附件提取
public class MailExtractNode{
	public short   sState;
	public int 	nId;
	
	public MailExtractNode(){
	}
	
	/// <summary>
	/// Reads a short state then an int mail id; MailReadNode uses the same layout.
	/// </summary>
	public void Read(Cache cache){
		sState     = cache.ReadShort();
		nId        = cache.ReadInt();
		
	}
}

//阅读邮件
public class MailReadNode{
	public short   sState;
	public int      nId;
	
	public MailReadNode(){	
	}
	
	public void Read(Cache cache){
		sState     = cache.ReadShort();
		nId        = cache.ReadInt();
		
	}
}

#endregion
