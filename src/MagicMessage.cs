/*
 * Parses replies to the magic requests and keeps the results in magicInfo, a MagicType with 12
 * spirit and 5 physique slots. OnMessage sends sub 1 to a full Read. Subs 2, 4 and 6 go to
 * handlers that read a byte result plus shorts or an int straight from the game socket's receive
 * cache. These handlers update magicInfo and static UIMagic fields, then pass a ReceiveState tag
 * to ReceiveTest.LockMsgMethod. The constructor does not set m_GameSocket, so it must be assigned
 * before any reply arrives.
 */
using UnityEngine;

public class MagicMessage {

	public GameSocket m_GameSocket;
	public MagicType magicInfo;

	public MagicMessage(){
		magicInfo = new MagicType();
	}

	public void OnMessage( int nSub )
	{
		Debug.Log( "MagicMessage:" + nSub );
		// Other sub numbers are ignored, and their payload is left unread.
		switch( nSub )
		{
			

			case 1:
				MagicInfo_Event();
				break;
			case 2:      //心法操作  返回
				XinfaHandle_Event();
				break;
			case 4:      //慧根操作  返回
				HuigenHandle_Event();
				break;
			case 6:      //练体操作  返回
				LiantiHandle_Event();
				break;

		}
	}
	//20 28 01   獲取內功信息 
    private void MagicInfo_Event()
    {
        Debug.Log("MagicInfo_Event  获取内功信息");
        // The null check logs but does not return.
        if(m_GameSocket==null){
			Debug.LogError("m_GameSocket is null");
		}
        magicInfo.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.MagicInfo);
    }
	//12 0028 2 返回 操作结果CMDRetID
	private void XinfaHandle_Event(){
		Debug.Log("XinfaHandle_Event  心法操作信息");
        if(m_GameSocket==null){
			Debug.LogError("m_GameSocket is null");
		}
		byte result = m_GameSocket.m_RecvCache.ReadByte();          //操作結果
        short zhen_nCittaLevel = m_GameSocket.m_RecvCache.ReadShort();      //心法等級
        int zhen_nCittaTime = m_GameSocket.m_RecvCache.ReadInt();       //心法有效時間
        Debug.Log("result:" + result + "m_nCittaLevel:" + zhen_nCittaLevel + "m_nCittaTime:" + zhen_nCittaTime);
        // Only result 0 changes state: a time of 3600 sets flag 2, and a time of 0 or less sets
        // flag 3. Any other result leaves the flags and magicInfo unchanged, yet the tag is still
        // passed on.
        if (result == 0)
        {
            if (zhen_nCittaTime > 0)
            {
                UIMagic.XINFAHANDLE_flag = 2;  //激活成功并且有有效时间
            }
            else
            {
                UIMagic.XINFAHANDLE_flag = 3; //激活成功但是时间过期
            }
           
			UIMagic.XINFAHANDLE_success = true;
            UIMagic.XINFAHANDLE_xinFaTime = zhen_nCittaTime;
            magicInfo.m_nCittaLevel = zhen_nCittaLevel;
            magicInfo.m_nCittaTime = zhen_nCittaTime;
        }
		ReceiveTest.LockMsgMethod(ReceiveState.XinfaHandle);
	}
	//14 002C 4 操作结果CMDRetID；慧根索引 ；慧根等级
	private void HuigenHandle_Event(){
		Debug.Log("HuigenHandle_Event  慧根操作信息");
        if(m_GameSocket==null){
			Debug.LogError("m_GameSocket is null");
		}
		byte result = m_GameSocket.m_RecvCache.ReadByte();  //操作结果
        short zhen_nIndex = m_GameSocket.m_RecvCache.ReadShort();   //慧根索引
        short zhen_huigenLevel = m_GameSocket.m_RecvCache.ReadShort();  //慧根等级
        Debug.Log("result:" + result + "nIndex:" + zhen_nIndex + "huigenLevel:" + zhen_huigenLevel);
        // Results 0 and 2 both update; every result is signalled, as in the other handlers.
        if (result == 0 || result == 2)
        {
            // Out-of-range indices are dropped, so no write lands outside the 12 spirit slots; the
            // result is still copied to the flag.
            if (zhen_nIndex >= 0 && zhen_nIndex < magicInfo.m_nSpiritLevel.Length)
            {
                magicInfo.m_nSpiritLevel[zhen_nIndex] = zhen_huigenLevel;
            }
        }
        UIMagic.HUIGENHANDLE_flag = result;
		ReceiveTest.LockMsgMethod(ReceiveState.HuigenHandle);
	}
	//12 0030 2 操作结果CMDRetID ；练体索引
	private void LiantiHandle_Event(){
		Debug.Log("LiantiHandle_Event  练体操作信息");
        if(m_GameSocket==null){
			Debug.LogError("m_GameSocket is null");
		}
		byte result = m_GameSocket.m_RecvCache.ReadByte();   //操作结果
        short nIndex = m_GameSocket.m_RecvCache.ReadShort();  //练体索引
        short nLiantiLevel = m_GameSocket.m_RecvCache.ReadShort();  //练体等级
        Debug.Log("result:" + result + "index:" + nIndex + "liantiLevel:" + nLiantiLevel);
        // On success the flag is set even when nIndex falls outside the 5 physique slots and no
        // level is stored.
        if (result == 0)
        {
            
			UIMagic.LIANTIHANDLE_success = true;
            if (nIndex >= 0 && nIndex < magicInfo.m_nPhysiqueLevel.Length)
            {
                magicInfo.m_nPhysiqueLevel[nIndex] = nLiantiLevel;
            }
        }
		ReceiveTest.LockMsgMethod(ReceiveState.LiantiHandle);	
	}
}
