/*
 * Holds references to a partner panel's widgets as public fields, which Unity can fill from the
 * inspector. It has no methods, so other code must read and update these fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartnerUI : MonoBehaviour
{
	public UILabel m_labPartnerName;
	/// <summary>
	/// These lists start empty rather than null, so code can iterate them even when the inspector
	/// assigns no entries.
	/// </summary>
	public List<UISprite> m_listStarts02 = new List<UISprite>();
	public UITexture m_texturePartnerIcon;
	public List<UILabel> m_labZhaoHuanAtt = new List<UILabel>();
	public UILabel m_labShengXingCost;
	public UILabel m_labPartnerName02;
	public UnityEngine.GameObject m_goListStarts02;
	public UITexture m_texturePartnerIcon02;
	public UILabel m_labZhaoHuanCost;
	public UISprite m_spSkillIcon;
	public UISprite m_spNeedChip;
	public UISprite m_spPrimaryBtn;
	public UISprite m_spHighBtn;
	public UnityEngine.GameObject m_goHighBtn;
	public UnityEngine.GameObject m_goHightBtnDes;
	public UnityEngine.GameObject m_goPrimaryFosterCostItem;
	public UnityEngine.GameObject m_goPrimaryFosterCostRmb;
	public UISprite m_spPrimaryFosterItemIcon;
	public UnityEngine.GameObject m_goHighFosterCostItem;
	public UnityEngine.GameObject m_goHighFosterCostRmb;
	public UISprite m_spHighFosterItemIcon;
	public List<UISprite> m_listStarts = new List<UISprite>();
	public UnityEngine.GameObject m_goListStarts;
	public UISprite m_spNeedChip02;
}
