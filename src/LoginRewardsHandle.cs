/*
 * Drives the login-reward panel. OpenLoginWindowQuest loads the panel and sends request 37/1. The
 * reply reaches OpenLoginWindowRes through ReceiveData, which fills the three per-box countdowns
 * in m_tSaveReceiveTime and starts a coroutine that ticks once per second. A box click calls
 * LoginAwardGetAwardReq, which sends request 37/2 only once that box's countdown is zero. The
 * claim reply goes through LoginAwardRes to getSucess_Event, which restarts that box's countdown,
 * and clearing m_bCountdownTime stops the ticking.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LoginRewardsHandle : MonoBehaviour {

	public GameObject m_gLoginRewardWindow = null;

	private GameSocket m_GameSocket;

    public bool m_bCountdownTime = false;

	public bool m_isOpen = false;


	/// <summary>
	/// Remaining wait for each reward box, indexed 0 to 2 like the BoxList and Reward children; a
	/// zero span means the box can be claimed.
	/// </summary>
	private TimeSpan[] m_tSaveReceiveTime = new TimeSpan[3];

	// Use this for initialization
	void Start ()
	{
		m_GameSocket = MainScript.m_GameSocket;

		// SetStringPlayingPre writes only a key that is still empty, so these per-role timestamps
		// (now, now plus three days, now plus seven days) are set on a role's first run and kept
		// on later runs.
		SetStringPlayingPre( m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID.ToString() + "LoginRewards_0", DateTime.Now.ToString());
		SetStringPlayingPre( m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID.ToString() + "LoginRewards_1", DateTime.Now.AddDays(3).ToString());
		SetStringPlayingPre( m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID.ToString() + "LoginRewards_2", DateTime.Now.AddDays(7).ToString());

	}	


	void Update ()
	{
		if(m_gLoginRewardWindow == null)
		{
			m_isOpen = false;
		}
	}


	void CloseLoginRewardWindow() {
        // Clearing the flag ends the countdown chain at its next tick, because the coroutine
        // checks the flag first and then exits without rescheduling itself.
        m_bCountdownTime = false;
		Destroy(m_gLoginRewardWindow);
		m_gLoginRewardWindow = null;
		Resources.UnloadUnusedAssets();
		GC.Collect();
		MainScript.GetAnchor.GetComponent<MusicManager>().PlayEffect("sound_50002");
    }


    public void OpenLoginWindowQuest() {
        if (m_gLoginRewardWindow == null) {
			m_gLoginRewardWindow = LoadResources.GetResourceObject("Windows/LoginRewardsPanel", MainScript.GetAnchor.transform);
            MainScript.SetCurOpenUI(m_gLoginRewardWindow);
        }
        Debug.Log("打开登陆奖励界面请求");
		m_GameSocket.m_SendCache.BeginWrite( m_GameSocket.GetByteLenght() , 37, 1);
		m_GameSocket.m_SendCache.EndWrite();
        m_GameSocket.Send();
        Debug.Log("数据发送成功");
    }

	public void LoginAwardGetAwardReq(GameObject o)
	{
		int index = 0;

		try
		{
			// The clicked box's object name is its index; if it is not a number the error is
			// logged and index stays 0, so box 0 is shown and checked.
			index = Convert.ToInt32(o.name);
		}
		catch
		{
			Debug.LogError("error:" + o.name);
		}


		ShowItemByIndex( index);

		// The reward preview is shown even when the box cannot be claimed yet; only the claim
		// request waits until CanGetReward reports a zero countdown.
		if( !CanGetReward( index))
			return;

		Debug.Log("点击领取奖励请求");
		m_GameSocket.m_SendCache.BeginWrite( m_GameSocket.GetByteLenght( TypeMark.Short, 0) , 37, 2);
		m_GameSocket.m_SendCache.WriteShort( (short)index);
		Debug.Log("发送的index为   ： " + (short)index);
		m_GameSocket.m_SendCache.EndWrite();
		m_GameSocket.Send();

	}


    public void OpenLoginWindowRes() {
        m_isOpen = true;
        m_bCountdownTime = true;
		m_gLoginRewardWindow.transform.localPosition = Vector3.zero;
		m_gLoginRewardWindow.SetActive( true);

		LoginRewardsNode node = m_GameSocket.m_loginRewardsMessage.m_loginRewardsNode;

		UILabel[] str = new UILabel[ 3];
		str[ 0] = m_gLoginRewardWindow.transform.FindChild("BoxList/0/str").GetComponent<UILabel>();
		str[ 1] = m_gLoginRewardWindow.transform.FindChild("BoxList/1/str").GetComponent<UILabel>();
		str[ 2] = m_gLoginRewardWindow.transform.FindChild("BoxList/2/str").GetComponent<UILabel>();

		DateTime now = DateTime.Now;


		for( int i = 0; i < node.sAwardLen; i ++)
		{
			Debug.Log( node.list[ i].nGetAward + "   <- - ->   " + node.list[ i].nDayTime);
            
			if( node.list[ i].nGetAward == 0)
			{
				str[ i].text = "点击领取";

				// nDayTime is a count of seconds, e.g. 90061 gives 1 day, 1 hour, 1 minute and 1
				// second; both branches store it, and only an unclaimed entry (nGetAward 0) also
				// gets the claim text.
				m_tSaveReceiveTime[ i] = new TimeSpan(0, 0, node.list[ i].nDayTime);

				Debug.Log("可以领取的时候   天数为   ：  " + m_tSaveReceiveTime[ i].Days);

			}
			else
			{
				m_tSaveReceiveTime[ i] = new TimeSpan(0, 0, node.list[ i].nDayTime);

				Debug.Log("不可以领取的时候   天数为   ：  " + m_tSaveReceiveTime[ i].Days);

			}
		}


		// Each call replaces any running countdown with a new self-restarting coroutine, so the
		// timers tick once per second.
		StopAllCoroutines();
		StartCoroutine( CountdownTime_Event( str));

		ShowItemByIndex( 0);
    }


	public void HideAward()
	{
		m_gLoginRewardWindow.transform.FindChild("Fixed/get").gameObject.SetActive( false);
		Transform t = m_gLoginRewardWindow.transform.FindChild("Reward");
		for( int i = 0; i < t.childCount; i ++)
		{
			t.GetChild( i).gameObject.SetActive( false);
		}
	}


	/// <summary>
	/// 登陆奖励的领取奖励的请求返回
	/// </summary>
	public void LoginAwardRes()
	{
		LoginAwardGetAwardNode node = m_GameSocket.m_loginRewardsMessage.m_loginAwardGetAwardNode;

		int status = node.eType;

			Debug.Log("领取状态    nType : " + status);
		// Status 1 is treated as success; 0 and any other value are only logged.
		switch( status)
		{
		case 0:
                Debug.Log("领取失败");
			break;

		case 1:
                Debug.Log("领取成功");
			getSucess_Event( node);
			break;
		}
	}


	/// <summary>
	/// Gets the sucess_ event.
	/// </summary>
	public void getSucess_Event( LoginAwardGetAwardNode node)
	{
		int index = node.sId;

		Debug.Log("箱子的id为   ：  " + index);

		Transform reward = m_gLoginRewardWindow.transform.FindChild("Reward");

		switch( index)
		{

		case 0:
			// DateTime.Now is read twice, left argument first, so the new wait is at most one day
			// for box 0, three days for box 1 or seven days for box 2; any other sId leaves the
			// timers unchanged.
			m_tSaveReceiveTime[ 0] = DateDiff( DateTime.Now.AddDays(1), DateTime.Now);

			break;

		case 1:
			m_tSaveReceiveTime[ 1] = DateDiff(DateTime.Now.AddDays(3), DateTime.Now);

			break;

		case 2:
			m_tSaveReceiveTime[ 2] = DateDiff(DateTime.Now.AddDays(7), DateTime.Now);


			break;

		}


	}


	private void ShowItemByIndex( int index)
	{
		if( index < 0 || index > 2)
			return ;

		HideAward();

		m_gLoginRewardWindow.transform.FindChild("Fixed/get").gameObject.SetActive( true);

		Transform reward = m_gLoginRewardWindow.transform.FindChild("Reward");

		if( reward == null)
			return;

		switch( index)
		{

		case 0:
			
			reward.FindChild("0").gameObject.SetActive( true);

			break;

		case 1:
			
			reward.FindChild("1").gameObject.SetActive( true);

			break;

		case 2:
			
			reward.FindChild("2").gameObject.SetActive( true);

			break;

		}
	}


	private void SetStringPlayingPre( string sName, string vale) {
		if(PlayerPrefs.GetString(sName) != string.Empty) {
			return;
		}
		PlayerPrefs.SetString(sName, vale);
	}

	private string GetLongPlayingPre( string sName) {
		string temp = PlayerPrefs.GetString(sName);

		// An unset key reads as an empty string and is reported as "0".
		if( temp == string.Empty) {

			return "0";
		}

		return temp;

	}


	/// <summary>
	/// 计算两个时间的 差
	/// </summary>
	/// <returns>The diff.</returns>
	/// <param name="DateTime1">Date time1.</param>
	/// <param name="DateTime2">Date time2.</param>
	private TimeSpan DateDiff( DateTime DateTime1, DateTime DateTime2){
		TimeSpan ts1 = new TimeSpan( DateTime1.Ticks);
		TimeSpan ts2 = new TimeSpan( DateTime2.Ticks);

		TimeSpan ts = ts1.Subtract( ts2).Duration();

		return ts;
	}


	private bool CanGetReward( int index) {

		if( index < 0 || index > 2)
			return false;

		// For a non-negative span this holds only when days, hours, minutes and seconds are all
		// zero; milliseconds are not checked, so 0.4 seconds left already counts as ready.
		if ( m_tSaveReceiveTime[ index].Days <= 0
			&& m_tSaveReceiveTime[ index].Hours <= 0
			&& m_tSaveReceiveTime[ index].Minutes <= 0
			&& m_tSaveReceiveTime[ index].Seconds <= 0
		   )
		{
			return true;
		}
		else {
			return false;
		}

	}


	IEnumerator CountdownTime_Event( UILabel[] u) {
        if(!m_bCountdownTime) {
            yield break;
        }
		for( int i = 0; i < u.Length; i ++) {
			if( m_tSaveReceiveTime[ i].Days == 0
				&& m_tSaveReceiveTime[ i].Hours == 0
				&& m_tSaveReceiveTime[ i].Minutes == 0
				&& m_tSaveReceiveTime[ i].Seconds == 0) {
                    
				Debug.LogWarning("时间到");

				u[ i].text = "点击领取";
			}
			else {

				string s = string.Empty;



				// From one day up the label shows days and hours with coloured numbers; below a
				// day it shows zero-padded HH:MM:SS, e.g. 3 h 7 min 9 s becomes 03:07:09.
				if( m_tSaveReceiveTime[ i].Days >= 1) {
				
					s = "距离下次: [ffe600]" + m_tSaveReceiveTime[ i].Days.ToString()+ "[-]天[ffe600]" + m_tSaveReceiveTime[ i].Hours.ToString() + "[-]小时";
					
				}
				else {

					string hour = m_tSaveReceiveTime[ i].Hours.ToString();
					string minute = m_tSaveReceiveTime[ i].Minutes.ToString();
					string second = m_tSaveReceiveTime[ i].Seconds.ToString();

					if( hour.Length == 1) {
						hour = "0" + hour;
					}

					if( minute.Length == 1) {
						minute = "0" + minute;
					}

					if( second.Length == 1) {
						second = "0" + second;
					}
					s =  "距离下次: " + hour + ":" + minute + ":" + second ;

				}

				u[ i].text = s;

				// Counts down one second, and Duration keeps the span non-negative: 0.4 seconds
				// left becomes 0.6, whose Seconds part is 0, so the zero check above treats it as
				// finished on the next tick.
				m_tSaveReceiveTime[ i] = m_tSaveReceiveTime[ i].Subtract(new TimeSpan( 0, 0, 0, 1)).Duration();
			}

		}

		yield return new WaitForSeconds(1f);
		// Each run starts the next one a second later, which makes the once-per-second tick.
		StartCoroutine( CountdownTime_Event( u));

	}


	private string ToConvert(int count) {
		// Counts of 10000 or more are shown in units of ten thousand with a W suffix, e.g. 25000
		// gives 2.5W.
		if(count < 10000) {
			return count.ToString();
		}
		else {
			return (count * 1.0f / 10000).ToString() + "W";
		}
	}

	/// <summary>
	/// Restyles a label object: wraps its text in a yellow colour tag, adds an outline and a
	/// bottom-right pivot, and sets a fixed offset and scale.
	/// </summary>
	private void SetObjectInfo(GameObject oo) {

		UILabel name = oo.GetComponent<UILabel>();
		name.effectStyle = UILabel.Effect.Outline;
		name.pivot = UIWidget.Pivot.BottomRight;
		name.text = "[ffe600]" + name.text + "[-]";
		oo.transform.localPosition = new Vector3(36f, -35f, -10f);
		oo.transform.localScale = new Vector3(20f, 20f, 1f);
	}

	public void ReceiveData( ReceiveState state)
	{
		// Both cases call the LoginRewardsHandle found on MainScript.GetAnchor, which is not
		// necessarily this instance.
		switch( state)
		{
		case ReceiveState.LoginRewardInit:
			MainScript.GetAnchor.GetComponent<LoginRewardsHandle>().OpenLoginWindowRes();
			break;

		case ReceiveState.LoginRewardGet:
			MainScript.GetAnchor.GetComponent<LoginRewardsHandle>().LoginAwardRes();
			break;
		}
	}
}
