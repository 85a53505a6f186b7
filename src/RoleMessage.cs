/*
 * Dispatches role sub-messages from the game socket. OnMessage switches on the sub-id, and each
 * handler reads its payload from m_GameSocket.m_RecvCache into a held node, updates shared role
 * state where needed, and usually signals ReceiveTest.LockMsgMethod with a matching ReceiveState.
 * The constructor does not set m_GameSocket, so it must be assigned before any message arrives.
 * Several handlers write m_roleInfoNode, so experience, VIP level and show ids can change outside
 * RoleInfo_Event.
 */
using System.Collections;

public class RoleMessage
{
	/// <summary>
	/// Static, so every RoleMessage shares it; it records whether the last role info message
	/// changed the weapon id.
	/// </summary>
	public static bool s_bWeaponChange = false;
    public RoleInfoNode m_roleInfoNode;//自身角色的全部信息
    public BattleShowInfoNode m_battleShowInfoNode;//角色开场秀信息
    public SetBattleShowNode m_setBattleShowNode;//设置开场秀信息
    public UpdateExpNode m_updateExpNode;//更新经验值
    public UpdateMoneyNode m_updateMoneyNode;//更新货币
	public GameSocket m_GameSocket;//与主socket关联	
    public HookInfo	m_hookInfo;//离线挂机功能 
	public VipInfo	m_myVipInfo;//我的Vip信息
	public VipInfo	m_playerVipInfo;//玩家的Vip信息
	public OtherPlayerInfo otherPlayerInfo;
    public PayMoneyInfo payInfo;
	//----------时装商城-------------------
	public Queue ClothesQueue;
	public ClothesInfo clothesInfo;
	public BuyClothes buyClothes;
	public WearClothes wearClothes;
    public System.Collections.Generic.Queue<WearClothes> wearClothesQueue;
    //--------------------------------------
    public RoleRenameNode m_RoleRenameNode;
    public SoulInfo m_soulInfoNode;         //武魂信息
    public SoulUpgrade m_soulUpgradeNode;   //武魂升级
    public RoleMonsterInfo m_roleMonsterInfo; //怪物索引

    /// <summary>
    /// Creates the reply nodes up front so the handlers can read into them directly.
    /// </summary>
    public RoleMessage()
    {
        m_roleInfoNode = new RoleInfoNode();
        m_battleShowInfoNode = new BattleShowInfoNode();
        m_setBattleShowNode = new SetBattleShowNode();
        m_updateExpNode = new UpdateExpNode();
        m_updateMoneyNode = new UpdateMoneyNode();
		m_myVipInfo = new VipInfo();
        m_hookInfo = new HookInfo();
		m_playerVipInfo = new VipInfo();
		otherPlayerInfo = new OtherPlayerInfo();
        payInfo = new PayMoneyInfo();
		clothesInfo = new ClothesInfo();
		buyClothes = new BuyClothes();
		wearClothes = new WearClothes();
        wearClothesQueue = new System.Collections.Generic.Queue<WearClothes>();
        m_RoleRenameNode = new RoleRenameNode();
        m_soulInfoNode = new SoulInfo();
        m_soulUpgradeNode = new SoulUpgrade();
        m_roleMonsterInfo = new RoleMonsterInfo();
    }

    //响应消息
    public void OnMessage(int nSub)
    {
        switch (nSub)
        {
            //角色基本信息
            case (int)ROLE.ROLE_INFO:
                UnityEngine.Debug.Log("RoleInfo_Event");
                RoleInfo_Event();
                break;
            //从服务端获取角色开场秀状态
            case (int)ROLE.ROLE_BATTLESHOW_GET:
                UnityEngine.Debug.Log("GetShowState_Event");
                GetShowState_Event();
                break;
            //设置角色开场秀状态
            case (int)ROLE.ROLE_BATTLESHOW_SET:
                SetShowState_Event();
                break;
            //增加玩家经验值 
            case (int)ROLE.ROLE_UPDATE_EXP:
                UpdateExp_Event();
                break;
            //离线挂机信息
            case (int)ROLE.ROLE_HOOK_INFO:
                HookInfo_Event();
                break;
			//刷新倍数离线
            case (int)ROLE.ROLE_HOOK_REFRESH:
                HookRefresh_Event();
                break;
			//领取离线奖励
            case (int)ROLE.ROLE_HOOK_REWARD:
                HookRew_Event();
                break;
            case (int)ROLE.ROLE_VIP_GET:
                GetPlayerInfo_Event();
                break;
            case (int)ROLE.ROLE_VIP_GETSELF:
                GetVipInfo_Event();
                break;
            case (int)ROLE.ROLE_GET_PLAYER://获取玩家信息
                GetOtherPlayerInfo_Event();
                break;
            case (int)ROLE.ROLE_PAY:
                Pay_Menoy_Event();
            break;
			case (int)ROLE.ROLE_CLOTH_GET:
			Clothes_Open();
			break;
		    case (int)ROLE.ROLE_CLOTH_BUY:
			Clothes_Buy();
			break;
            case (int)ROLE.ROLE_CLOTH_CHANGE:
			Clothes_Wear();
			break;
            case (int)ROLE.ROLE_RENAME://玩家改名
                RoleRename_Event();
			break;
            case (int)ROLE.ROLE_SOULINFO://玩家武魂信息
                SoulInfo_Event();
            break;
            case (int)ROLE.ROLE_SOUL_UPGRADE://武魂升级
                SoulUpgrade_Event();
            break;
            case (int)ROLE.ROLE_MONSTER_INFO://怪物解锁信息
                MonsterInfo_Event();
            break;
        }
    }
	
    void MonsterInfo_Event()
    {
        m_roleMonsterInfo.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.RoleMonsterInfo);
    }
    #region 日志
    void RoleInfo_Event()
    {
		// The old id is saved before Read overwrites it. Starting from 0, a first message carrying
		// weapon 1001 sets the flag to true, and a later message with the same 1001 sets it back
		// to false.
		int oldWeaponId = m_roleInfoNode.nWeaponID;	
        m_roleInfoNode.Read(m_GameSocket.m_RecvCache);
		if( oldWeaponId != m_roleInfoNode.nWeaponID )
			s_bWeaponChange = true;
		else
			s_bWeaponChange = false;
		
        ReceiveTest.LockMsgMethod(ReceiveState.NewRoleInfo);
    }

    void GetShowState_Event()
    {
        // Only fills m_battleShowInfoNode; no ReceiveState is signalled for this reply.
        m_battleShowInfoNode.Read(m_GameSocket.m_RecvCache);
    }

    void SetShowState_Event()
    {
        m_setBattleShowNode.Read(m_GameSocket.m_RecvCache);
        // Show ids are applied only when the reply's state is 1: ids 18 to 20 go to nStartShow,
        // ids 21 to 23 go to nWinShow, and any other id is only logged. For example, id 22 with
        // state 1 sets nWinShow to 22.
        if (m_setBattleShowNode.sState == 1)
        {
            short sShowID = m_setBattleShowNode.sShowID;
            if (sShowID >= 18 && sShowID <= 20)
            {
                m_roleInfoNode.nStartShow = m_setBattleShowNode.sShowID;
            }
            else if (sShowID >= 21 && sShowID <= 23)
            {
                m_roleInfoNode.nWinShow = m_setBattleShowNode.sShowID;
            }
        }

        UnityEngine.Debug.Log("设置开场秀id:" + m_setBattleShowNode.sShowID + (m_setBattleShowNode.sState == 1 ? " 成功" : " 失败"));
    }

    void UpdateExp_Event()
    {
        // Reads the new experience as an int straight from the cache and stores it through the
        // socket's m_roleMessage reference.
        int nExp = m_GameSocket.m_RecvCache.ReadInt();
        m_GameSocket.m_roleMessage.m_roleInfoNode.nExp = nExp;
        ReceiveTest.LockMsgMethod(ReceiveState.NewRoleInfo);
    }
  
    void HookInfo_Event()
    {
        // Experience comes before culture in the payload.
        int rewExp = m_GameSocket.m_RecvCache.ReadInt();
        int rewCultrue = m_GameSocket.m_RecvCache.ReadInt();
        UnityEngine.Debug.Log("rewExp:" + rewExp + "rewCultrue:" + rewCultrue);
        m_hookInfo.m_nExp = rewExp;
        m_hookInfo.m_nCultrue = rewCultrue;
        ReceiveTest.LockMsgMethod(ReceiveState.HookInfo);
    }

    //离线刷新倍数
    void HookRefresh_Event()
    {
        UnityEngine.Debug.Log("HookRefresh_Event  离线刷新倍数");
        if (m_GameSocket == null)
        {
            UnityEngine.Debug.LogError("m_GameSocket is null");
        }
        // The single byte becomes the offline refresh multiplier.
        byte countRead = m_GameSocket.m_RecvCache.ReadByte();
        UnityEngine.Debug.Log("countRead:" + countRead);
        m_hookInfo.m_nAddDouble = countRead;
        ReceiveTest.LockMsgMethod(ReceiveState.HookRefresh);
    }
    //领取离线奖励
    void HookRew_Event()
    {
        UnityEngine.Debug.Log("HookRew_Event  离线领取奖励");
        if (m_GameSocket == null)
        {
            UnityEngine.Debug.LogError("m_GameSocket is null");
        }
        // The result byte is only logged; HookRew is signalled whatever its value.
        byte result = m_GameSocket.m_RecvCache.ReadByte();
        UnityEngine.Debug.Log("result" + result);
        ReceiveTest.LockMsgMethod(ReceiveState.HookRew);
    }
    #endregion

    void GetVipInfo_Event()
    {
        m_myVipInfo.Read(m_GameSocket.m_RecvCache);
        // Copies the own VIP level into the role info so both stay in step.
        m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel = m_myVipInfo.sVipLevel;
        ReceiveTest.LockMsgMethod(ReceiveState.GetVipInfo);
    }

    void GetPlayerInfo_Event()
    {
        m_playerVipInfo.Read(m_GameSocket.m_RecvCache);
        int myRoleId = m_GameSocket.m_roleMessage.m_roleInfoNode.nRoleID;
        // Only a reply for the own role id updates the own VIP level, copies into m_myVipInfo and
        // signals VipInfo. For any other player, the data stays in m_playerVipInfo and nothing is
        // signalled.
        if (m_playerVipInfo.nPlayerID == myRoleId)
        {
            m_GameSocket.m_roleMessage.m_roleInfoNode.sVipLevel = m_playerVipInfo.sVipLevel;
            m_myVipInfo.Set(m_playerVipInfo);
            ReceiveTest.LockMsgMethod(ReceiveState.VipInfo);
        }
    }

    void GetOtherPlayerInfo_Event()
    {
        otherPlayerInfo.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.GetOtherPlayerInfo);
    }

    void Pay_Menoy_Event()
    {
        payInfo.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.Pay_Menoy);
    }
	
	#region 时装
	void Clothes_Open()
    {
        clothesInfo.Read(m_GameSocket.m_RecvCache);
		ReceiveTest.LockMsgMethod(ReceiveState.ClothesInfo);
    }
	
	void Clothes_Buy()
    {
		buyClothes.Read(m_GameSocket.m_RecvCache);
		UnityEngine.Debug.LogWarning("buyClothes.result" + buyClothes.result);
		// Only result 0 signals ClothesBuy; any other result is logged and nothing is signalled.
		if(buyClothes.result==0){
			ReceiveTest.LockMsgMethod(ReceiveState.ClothesBuy);
		}else{
			UnityEngine.Debug.LogError("购买失败");
		}
    }
	
	
	void Clothes_Wear()
    {
        // A fresh object per message keeps each queued entry intact, since reading into one shared
        // instance would overwrite entries still in the queue.
        wearClothes = new WearClothes();
		wearClothes.Read(m_GameSocket.m_RecvCache);
		// Only successful replies, with result 0, are queued and signalled.
		if(wearClothes.result==0){
            wearClothesQueue.Enqueue(wearClothes);
			ReceiveTest.LockMsgMethod(ReceiveState.ClothesWear);		
		}else{
			UnityEngine.Debug.LogError("穿着失败");
		}
    }
	#endregion
    void RoleRename_Event()
    {
        UnityEngine.Debug.Log("RoleRename_Event");
        m_RoleRenameNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.RoleRename);
    }

    void SoulInfo_Event()
    {
        UnityEngine.Debug.Log("武魂信息");
        m_soulInfoNode.Read(m_GameSocket.m_RecvCache);
        ReceiveTest.LockMsgMethod(ReceiveState.SoulInfo);
    }

    void SoulUpgrade_Event()
    {
        UnityEngine.Debug.Log("SoulUpgrade_Event");
        m_soulUpgradeNode.Read(m_GameSocket.m_RecvCache);
        // Level and experience are copied into the soul info only when bResult is 1; SoulUpgrade
        // is signalled either way.
        if (m_soulUpgradeNode.bResult == 1)
        {
            m_soulInfoNode.nExp = m_soulUpgradeNode.nExp;
            m_soulInfoNode.sLevel = m_soulUpgradeNode.sLevel;
        }

        ReceiveTest.LockMsgMethod(ReceiveState.SoulUpgrade);
    }
}
