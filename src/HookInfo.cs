/*
 * Plain holder for offline reward experience, culture and the refresh multiplier.
 */
using UnityEngine;

public class HookInfo
{
	public int m_nExp;
	public int m_nCultrue;
    public int m_nAddDouble; //玩家离线刷新倍数
	public HookInfo()
	{

	}

}
