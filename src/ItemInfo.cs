/*
 * Fills the name, count and icon widgets from the item table for an id; an unknown id only logs a
 * warning and leaves them unchanged.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {

	public UILabel	m_itemName;
	public UILabel	m_itemCount;
	public UISprite	m_icon;
	
	public void SetData(int id, int count)
	{
		if(MainScript.GetDataBase.item.ContainsKey(id))
		{
			BaseItemTemplate bit = MainScript.GetDataBase.item[id];
			
			m_itemName.text = bit.m_strName;
			m_itemCount.text = count.ToString();
			m_icon.spriteName = bit.m_strIcon;
		}else{
			Debug.LogWarning (string.Format( "没有{0}道具",id));
		}
	}
}
