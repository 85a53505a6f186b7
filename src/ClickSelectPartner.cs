/*
 * Drives one partner button in battle, with a turn-based cooldown. SetPartner must run first,
 * because it caches the sprite and button that every other method uses, and it leaves the button
 * disabled. A click sends the partner request and leaves the button disabled. ReleaseSkill starts
 * a countdown from the template's CD, and GoCD steps it down until DoStart re-enables the button.
 * SetEnable and SetDisable only take effect while no countdown is running.
 */
using UnityEngine;

public class ClickSelectPartner : MonoBehaviour 
{
	public GameObject 	CDSprite;
	public int			_pid;
	UIButton _button;
	UISprite _sprite;
	public UILabel		CDLabel;
	int					_cdMax;
	int					_cd;
	bool				_needCD;
	
	public void DoStart()
	{
		CDSprite.SetActive(false);
		CDLabel.gameObject.SetActive(false);
		_button.isEnabled = true;
		_needCD = false;
	}
	
	public void ReleaseSkill()
	{
		_cd = _cdMax;
		CDSprite.SetActive(false);
		_button.isEnabled = false;
		_needCD = true;
		CDLabel.gameObject.SetActive(true);
		CDLabel.text = _cd.ToString();
	}

	/// <summary>
	/// Each call removes one step. For example, with _cdMax 3 the label shows 3 after ReleaseSkill,
	/// then 2 and 1, and the third call reaches 0 and resets through DoStart.
	/// </summary>
	public void GoCD()
	{
		if(!_needCD)
			return;
		
		if(_cd > 0)
		{
			_cd --;
		}
		
		if(_cd == 0)
		{
			DoStart();
		}
		else
		{
			CDLabel.gameObject.SetActive(true);
			CDLabel.text = _cd.ToString();
		}
	}
	
	public void SetPartner(int p)
	{
		_sprite = gameObject.GetComponent<UISprite>();
		_button = gameObject.GetComponent<UIButton>();
		
		_pid = p;
		
		BasePartnerTemplate bpt = MainScript.GetDataBase.partner[p];
		_sprite.spriteName = bpt.m_strNormalID;
		
		_cd = 0;
		_cdMax = bpt.m_nCD;
		
		CDSprite.SetActive(false);
		_button.isEnabled = false;
		CDLabel.gameObject.SetActive(false);
		
		_needCD = false;
	}
	
	void OnClick()
	{
		// A zero partner id is ignored, as is a click during a countdown.
		if(_pid == 0)
			return;
		
		if(_cd != 0)
			return;
		
		CDSprite.SetActive(true);
		_button.isEnabled = false;
		// Clearing _needCD lets SetEnable and SetDisable change the button again until
		// ReleaseSkill starts a countdown.
		_needCD = false;
		
		MainScript.GetAnchor.GetComponent<BattleHandle>().SendPartnerReq(_pid);
	}
	
	public void SetDisable()
	{
		if(!_needCD)
			_button.isEnabled = false;
	}
	
	public void SetEnable()
	{
		if(!_needCD)
			_button.isEnabled = true;
	}
}
