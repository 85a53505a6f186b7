/*
 * Reads an announcement reply: a byte type, then a string, logging the content. Before Read the
 * fields are 0 and string.Empty.
 */
using UnityEngine;

public class UpdateAncNode
{
	public byte type; //公告類型
	public string sContent; 

	public UpdateAncNode ()
	{
		this.type = 0;
		this.sContent = string.Empty;		
	}
	
	/// <summary>
	/// 取得資料
	/// </summary>
	/// <param name="cache"></param>
	public void Read (Cache cache)
	{		
		this.type = cache.ReadByte ();				
		Debug.Log("開始讀取更新公告的內容");
		this.sContent = cache.ReadString ();		
		Debug.Log ("this.sContent  : " + this.sContent);
	}
}
