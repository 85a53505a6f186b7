/*
 * Holds one VIP level's limits and display data read from a table, with each field bound by
 * ColumnMappingAttribute to its column. The row's key, m_nId, comes from the viplv column. Integer
 * fields cap counts such as field battles, teleports, challenges, refreshes, free cave production
 * and knife uses, plus a silver voucher cap and bank storage. Six picture and title string pairs
 * supply display content, and the house heat bonus is kept as a string.
 */
using UnityEngine;

public class BaseVipTemplate
{
	//编号
	[ColumnMappingAttribute("viplv")]
	public int m_nId;
	//银两券上限
	[ColumnMappingAttribute("gold")]
	public int m_nGold;
	//钱庄基础存储
	[ColumnMappingAttribute("goldhouse")]
	public int m_nGoldHouse;
	//每日野外战斗次数
	[ColumnMappingAttribute("battle")]
	public int m_nBattle;
	//瞬移游历次数
	[ColumnMappingAttribute("fly")]
	public int m_nFly;
	//英雄会挑战上限
	[ColumnMappingAttribute("challenge")]
	public int m_nChallenge;
	//英雄会手动刷新上限
	[ColumnMappingAttribute("refresh")]
	public int m_nRefresh;
	//洞府免费生产次数
	[ColumnMappingAttribute("cave")]
	public int m_nCave;
	//小飞刀次数
	[ColumnMappingAttribute("knife")]
	public int m_nKnife;
	//玩具大图1
	[ColumnMappingAttribute("picture1")]
	public string m_strPic1;
	//标题1
	[ColumnMappingAttribute("des1")]
	public string m_strDes1;
	//玩具大图2
	[ColumnMappingAttribute("picture2")]
	public string m_strPic2;
	//标题2
	[ColumnMappingAttribute("des2")]
	public string m_strDes2;
	//玩具大图3
	[ColumnMappingAttribute("picture3")]
	public string m_strPic3;
	//标题3
	[ColumnMappingAttribute("des3")]
	public string m_strDes3;
	//玩具大图4
	[ColumnMappingAttribute("picture4")]
	public string m_strPic4;
	//标题4
	[ColumnMappingAttribute("des4")]
	public string m_strDes4;
	//玩具大图5
	[ColumnMappingAttribute("picture5")]
	public string m_strPic5;
	//标题5
	[ColumnMappingAttribute("des5")]
	public string m_strDes5;
	//玩具大图6
	[ColumnMappingAttribute("picture6")]
	public string m_strPic6;
	//标题6
	[ColumnMappingAttribute("des6")]
	public string m_strDes6;
	//房屋热值加成
	[ColumnMappingAttribute("hot")]
	public string m_strHot;
	//炫技每日挑战上限
	[ColumnMappingAttribute("against")]
	public int m_nToyNum;
	//带酒离线时间
	[ColumnMappingAttribute("spirit")]
	public int m_spirit;
}
