/*
 * Parses the server's partner replies out of the socket's receive cache. PartnerMessage.OnMessage
 * maps sub-codes 0 to 11 to one handler each. Every handler reads m_GameSocket.m_RecvCache into
 * its own node, which is kept in a field and reused for each later reply of that kind, and then
 * calls ReceiveTest.LockMsgMethod with the matching ReceiveState. Each node's Read consumes fields
 * in a fixed order that must match the server's layout, and several nodes log what they read.
 * PartnerNode is the full per-partner record; the other nodes each hold the outcome of one partner
 * action.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartnerMessage
{
    //获取伙伴信息
    public PartnerInfoNode m_partnerInfoNode;
    //解锁伙伴
    public PartnerNode m_unlockPartnerNode;
    //邀请伙伴
    public PartnerInvitedNode m_invitedPartnerNode;
    //提升亲密度等级
    public PartnerIntimacyNode m_intimacyPartnerNode;
    //伙伴培养
    public PartnerTrainNode m_trainPartnerNode;
    //保存伙伴培养
    public PartnerSaveNode m_savePartnerNode;
    //伙伴传承
    public PartnerInheritNode m_inheritPartnerNode;
    //伙伴招式升级
    public PartnerActiveSkillNode m_activeSkillNode;
    //伙伴出战
    public PartnerBattleNode m_battlePartnerNode;
    //伙伴休息
    public PartnerRestNode m_restPartnerNode;
    //伙伴色魂合成
    public PartnerMakeDrugNode m_makeDrugNode;
    //伙伴培养材料变化
    public UpPartnerNode m_upPartnerNode;


    /// <summary>
    /// Must be set before OnMessage is called, because every handler reads its m_RecvCache.
    /// </summary>
    public GameSocket m_GameSocket;
    /// <summary>
    /// Creates every node up front so each handler can read into it directly; the socket is not set
    /// here.
    /// </summary>
    public PartnerMessage()
    {
		m_partnerInfoNode = new PartnerInfoNode();
        m_unlockPartnerNode = new PartnerNode();
        m_invitedPartnerNode = new PartnerInvitedNode();
        m_intimacyPartnerNode = new PartnerIntimacyNode();
        m_trainPartnerNode = new PartnerTrainNode();
        m_savePartnerNode = new PartnerSaveNode();
        m_inheritPartnerNode = new PartnerInheritNode();
        m_activeSkillNode = new PartnerActiveSkillNode();
        m_battlePartnerNode = new PartnerBattleNode();
        m_restPartnerNode = new PartnerRestNode();
        m_makeDrugNode = new PartnerMakeDrugNode();
        m_upPartnerNode = new UpPartnerNode();
    }
    /// <summary>
    /// Sub-codes outside 0 to 11 fall through to default and leave the cache unread.
    /// </summary>
    public void OnMessage(int nSub)
    {
        switch (nSub)
        {
            case 0:
                GetPartnerInfo_Event();
                break;
            case 1:
                UnlockPartner_Event();
                break;
            case 2:
                InvitePartner_Event();
                break;
            case 3:
                IntimacyLevelup_Event();
                break;
            case 4:
                TrainPartner_Event();
                break;
            case 5:
                SavePartner_Event();
                break;
            case 6:
                InheritPartner_Event();
                break;
            case 7:
                ActiveSkill_Event();
                break;
            case 8:
                GotoBattle_Event();
                break;
            case 9:
                HaveRest_Event();
                break;
			case 10:
				MakeDrug_Event();
				break;
            case 11:
                UpPartner_Event();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Each handler reads before it calls LockMsgMethod, so the node already holds the new reply
    /// when that call is made.
    /// </summary>
    private void GetPartnerInfo_Event()
    {
        m_partnerInfoNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.PartnerInfo);
    }
    /// <summary>
    /// An unlock reply is parsed as a full PartnerNode record and is reported as
    /// ReceiveState.NewPartner.
    /// </summary>
    private void UnlockPartner_Event()
    {
        m_unlockPartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.NewPartner);
    }
    private void InvitePartner_Event()
    {
        m_invitedPartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.InvitePartner);
    }
    private void IntimacyLevelup_Event()
    {
        m_intimacyPartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.IntimacyLevelup);
    }
    private void TrainPartner_Event()
    {
        m_trainPartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.TrainPartner);
    }
    private void SavePartner_Event()
    {
        m_savePartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.SavePartner);
    }
    private void InheritPartner_Event()
    {
        m_inheritPartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.InheritPartner);
    }
    private void ActiveSkill_Event()
    {
        m_activeSkillNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.ActiveSkill);
    }
    private void GotoBattle_Event()
    {
        m_battlePartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.GotoBattle);
    }
    private void HaveRest_Event()
    {
        m_restPartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.HaveRest);
    }
    private void MakeDrug_Event()
    {
        m_makeDrugNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.MakeDrug);
    }
    private void UpPartner_Event()
    {
        m_upPartnerNode.Read(m_GameSocket.m_RecvCache);

        ReceiveTest.LockMsgMethod(ReceiveState.UpPartner);
    }
}

/// <summary>
/// Full record for one partner instance, filled by PartnerInfoNode.Read for each listed partner and
/// by the unlock handler.
/// </summary>
public class PartnerNode
{
	public int nInstanceID;		//伙伴实例ID
    public int nTemplateID;		//伙伴模版ID
    public short sInvited;		//是否被邀请状态 0：未被邀请 1：已被邀请
    public short sIsFight;		//是否出战状态 0：休息 1：出战 
    public short sQuality;		//品质 0：普通 1：优秀 2：精良 3：史诗 4：神		

    public short sIntimacy;		//亲密度等级
    /*
	 * 第二行开始的玩家已获取的属性……
	 * 上面是已经转化到人物身上
	 */
    public short sTotalVitality;
    public short sTotalHealth;
    public short sTotalStrong;
    public short sTotalStamina;
    public short sTotalDexterity;
    public short sGotVitality;
    public short sGotHealth;
    public short sGotStrong;
    public short sGotStamina;
    public short sGotDexterity;

    public short sSkillLevel;
    public short sChivalrous;
    public short sInheritable;

    /// <summary>
    /// Neither the constructor nor Read sets this, yet CompareByID dereferences it on both non-null
    /// nodes, so it must be assigned before sorting by ID.
    /// </summary>
    public BasePartnerTemplate tpPartner = null;

    public PartnerNode()
    {
		nInstanceID = 0;										//伙伴实例ID
        nTemplateID = 0;										//伙伴模版ID
        // Starts at -1, neither of the listed states, and holds that value until Read overwrites
        // it.
        sInvited = -1;											//是否被邀请状态 0：未被邀请 1：已被邀请
        sIsFight = 0;											//是否出战状态 0：休息 1：出战 
        sQuality = 0;											//品质 0：普通 1：优秀 2：精良 3：史诗 4：神		

        sIntimacy=0;											//亲密度等级
		/*
		 * 第二行开始的玩家已获取的属性……
		 * 上面是已经转化到人物身上
		 */
        sTotalVitality=0;
        sTotalHealth=0;
        sTotalStrong=0;
        sTotalStamina=0;
        sTotalDexterity=0;
        sGotVitality=0;
        sGotHealth=0;
        sGotStrong=0;
        sGotStamina=0;
        sGotDexterity=0;

        sSkillLevel=0;
        sChivalrous=0;
        sInheritable=0;

		tpPartner = null;
    }
    /// <summary>
    /// Consumes two ints (instance and template ID) and then seventeen shorts in declaration order.
    /// Any change to the server record must be mirrored here field for field, or every later field
    /// is misread.
    /// </summary>
    public void Read(Cache cache)
    {
		nInstanceID = cache.ReadInt();						//伙伴实例ID
        nTemplateID = cache.ReadInt();						//伙伴模版ID
        sInvited = cache.ReadShort();						//是否被邀请状态 0：未被邀请 1：已被邀请
        sIsFight = cache.ReadShort();						//是否出战状态 0：休息 1：出战 
        sQuality = cache.ReadShort();						//品质 0：普通 1：优秀 2：精良 3：史诗 4：神		
		
        sIntimacy=cache.ReadShort();							//亲密度等级
		/*
		 * 第二行开始的玩家已获取的属性……
		 * 上面是已经转化到人物身上
		 */
        sTotalVitality=cache.ReadShort();
        sTotalHealth=cache.ReadShort();
        sTotalStrong=cache.ReadShort();
        sTotalStamina=cache.ReadShort();
        sTotalDexterity=cache.ReadShort();
        sGotVitality=cache.ReadShort();
        sGotHealth=cache.ReadShort();
        sGotStrong=cache.ReadShort();
        sGotStamina=cache.ReadShort();
        sGotDexterity=cache.ReadShort();

        sSkillLevel=cache.ReadShort();
        sChivalrous = cache.ReadShort();
        sInheritable=cache.ReadShort();
        
    }

	/// <summary>
	/// Matches the Comparison&lt;PartnerNode&gt; shape, so it can be passed to List.Sort; null
	/// nodes come first.
	/// </summary>
	public static int CompareByID(PartnerNode p1, PartnerNode p2)
	{
		if (p1 == null)
		{
			if (p2 == null)
			{
				// If p1 is null and p2 is null, they're equal.
				return 0;
			}
			else
				// If p1 is null and p2 is not null, x < y
				return -1;
		}
		else
		{
			// If p1 is not null...
			if (p2 == null)
				// ...and p2 is null, p1 > p2.
				return 1;
			else
			{
				// ...and p2 is not null, compare the template ids.
				int retval = p1.tpPartner.m_nId.CompareTo(p2.tpPartner.m_nId);
				return retval;
			}
		}
	}

	/// <summary>
	/// Sorts ascending by sIsFight. With the documented values, a resting partner (0) comes before
	/// a fighting one (1); ties keep no guaranteed order under List.Sort.
	/// </summary>
	public static int CompareByFight(PartnerNode p1, PartnerNode p2)
	{
		if (p1 == null)
		{
			if (p2 == null)
			{
				// If p1 is null and p2 is null, they're equal.
				return 0;
			}
			else
				// If p1 is null and p2 is not null, x < y
				return -1;
		}
		else
		{
			// If p1 is not null...
			if (p2 == null)
				// ...and p2 is null, p1 > p2.
				return 1;
			else
			{
				// compare the fight states.
				int retval = p1.sIsFight.CompareTo(p2.sIsFight);
				return retval;
			}
		}
	}
}

public class PartnerInfoNode
{
	//返回信息
	public short sPartnerNum;
	public List<PartnerNode> arrPartner;

	public PartnerInfoNode()
	{
		sPartnerNum=0;
		arrPartner = new List<PartnerNode>();
	}

	/// <summary>
	/// Reads a short count and then that many PartnerNode records. For a count of zero or less it
	/// logs and returns before clearing, so arrPartner keeps the previous list while sPartnerNum no
	/// longer matches it. Example: a reply with count 3 clears the list and appends three freshly
	/// read nodes.
	/// </summary>
	public void Read(Cache cache)
	{
		sPartnerNum = cache.ReadShort();

		if (sPartnerNum <= 0)
		{
			Debug.Log("没有伙伴");
			return;
		}

		arrPartner.Clear();

		// Each pass consumes one whole PartnerNode record from the cache, so the count must equal
		// the number of records that follow.
		for (short i=0; i<sPartnerNum; ++i)
		{
			PartnerNode tp = new PartnerNode();
			tp.Read(cache);
			arrPartner.Add(tp);
		}
	}

	/// <summary>
	/// Scans the first sPartnerNum entries rather than arrPartner.Count, so after an empty reply it
	/// returns false even though old entries remain in the list.
	/// </summary>
	public bool ContainsPartner(int nTemplateID)
	{
		for (short i = 0; i < sPartnerNum; ++i)
		{
			if (nTemplateID == arrPartner[i].nTemplateID)
				return true;
		}

		return false;

	}


}

/// <summary>
/// Reply to an invite: a short result, then the partner's instance ID.
/// </summary>
public class PartnerInvitedNode
{
	public short sResult;
	public int nInstanceID;

	public PartnerInvitedNode()
	{
		sResult=0;
		nInstanceID=0;
	}
	public void Read(Cache cache)
	{
		sResult=cache.ReadShort();
		nInstanceID=cache.ReadInt();
        Debug.Log("邀请伙伴id:" + nInstanceID + " 状态:" + sResult);
	}

}

/// <summary>
/// Reply to an intimacy level-up: result, instance ID, the five total attributes, then the new
/// intimacy level and sChivalrous. All are read whatever the result.
/// </summary>
public class PartnerIntimacyNode
{
	public short sResult;		// 0 - failed, 1 - OK, 2 little more
	public int nInstanceID;
	public short sTotalVitality;
	public short sTotalHealth;
	public short sTotalStrong;
	public short sTotalStamina;
	public short sTotalDexterity;
	public short sIntimacy;
	public short sChivalrous;
    public PartnerIntimacyNode()
	{
        sResult = 0;
		nInstanceID = 0;
		sTotalVitality = 0;
		sTotalHealth = 0;
		sTotalStrong = 0;
		sTotalStamina = 0;
		sTotalDexterity = 0;
		sIntimacy = 0;
        sChivalrous = 0;
	}

	public void Read(Cache cache)
	{
		sResult = cache.ReadShort();
		nInstanceID = cache.ReadInt();
		sTotalVitality = cache.ReadShort();
		sTotalHealth = cache.ReadShort();
		sTotalStrong = cache.ReadShort();
		sTotalStamina = cache.ReadShort();
		sTotalDexterity = cache.ReadShort();
        sIntimacy = cache.ReadShort();
        sChivalrous = cache.ReadShort();

        Debug.Log("提升伙伴亲密度等级: result:" + sResult + " instid:" + nInstanceID + " sIntimacy:" + sIntimacy + " sChivalrous:" + sChivalrous);
	}
}

/// <summary>
/// Reply to a training attempt: result, instance ID and the five sGot values only; totals are not
/// part of this reply.
/// </summary>
public class PartnerTrainNode
{
	public short	sResult;		// 0 - failed, 1 - OK, 2 little more
	public int 	nInstanceID;
	public short sGotVitality;
	public short sGotHealth;
	public short sGotStrong;
	public short sGotStamina;
	public short sGotDexterity;

    public PartnerTrainNode()
	{
		sResult = 0;		// 0 - failed, 1 - OK, 2 little more
		nInstanceID = 0;
		sGotVitality = 0;
		sGotHealth = 0;
		sGotStrong = 0;
		sGotStamina = 0;
		sGotDexterity=0;
	}

	public void Read(Cache cache)
	{
		sResult = cache.ReadShort();
		nInstanceID = cache.ReadInt();
		sGotVitality = cache.ReadShort();
		sGotHealth = cache.ReadShort();
		sGotStrong = cache.ReadShort();
		sGotStamina = cache.ReadShort();
        sGotDexterity = cache.ReadShort();

        Debug.Log("培养加成结果:" + sResult + " nInstanceID:" + nInstanceID);
        Debug.Log("sGotVitality:" + sGotVitality + " sGotHealth:" + sGotHealth + " sGotStrong:" + sGotStrong);
        Debug.Log("sGotStamina:" + sGotStamina + " sGotDexterity:" + sGotDexterity);
	}

}

/// <summary>
/// Reply to saving a training result. Unlike most nodes it has no result field and starts straight
/// with the instance ID.
/// </summary>
public class PartnerSaveNode
{
	public int nInstanceID;
	public short sTotalVitality;
	public short sTotalHealth;
	public short sTotalStrong;
	public short sTotalStamina;
	public short sTotalDexterity;
	public short sGotVitality;
	public short sGotHealth;
	public short sGotStrong;
	public short sGotStamina;
	public short sGotDexterity;

	public PartnerSaveNode()
	{
		nInstanceID = 0;
		sTotalVitality = 0;
		sTotalHealth = 0;
		sTotalStrong = 0;
		sTotalStamina = 0;
		sTotalDexterity = 0;
		sGotVitality = 0;
		sGotHealth = 0;
		sGotStrong = 0;
		sGotStamina = 0;
		sGotDexterity = 0;
	}
	/// <summary>
	/// Reads an int and then ten shorts, five totals followed by five sGot values, the same order
	/// these fields take inside a PartnerNode record.
	/// </summary>
	public void Read(Cache cache)
	{
        nInstanceID = cache.ReadInt();
		sTotalVitality = cache.ReadShort();
		sTotalHealth = cache.ReadShort();
		sTotalStrong = cache.ReadShort();
		sTotalStamina = cache.ReadShort();
		sTotalDexterity = cache.ReadShort();
		sGotVitality = cache.ReadShort();
		sGotHealth = cache.ReadShort();
		sGotStrong = cache.ReadShort();
		sGotStamina = cache.ReadShort();
		sGotDexterity = cache.ReadShort();

        Debug.Log("保存伙伴:" + nInstanceID);
        Debug.Log("total 1:" + sTotalVitality + " 2:" + sTotalHealth + " 3:" + sTotalStrong + " 4:" + sTotalStamina + " 5:" + sTotalDexterity);
        Debug.Log("get 1:" + sGotVitality + " 2:" + sGotHealth + " 3:" + sGotStrong + " 4:" + sGotStamina + " 5:" + sGotDexterity);
	}
}

public class PartnerInheritNode
{
    /// <summary>
    /// Values count up from 0, so INHERIT_OK is 1, the value Read checks for.
    /// </summary>
    public enum INHERIT_RESULT
    {
        DATA_ERROR = 0,             //数据错误
        INHERIT_OK,                   //传承成功
        CANNOT_INHERIT,             //该伙伴没有被传承资格
        NOT_ENOUGHT_SILVER,         //铜钱不足
        ATTR_FULL,                  //数值已满
    }

	public short	sResult;
	public int 	nInheritedPID;

	public short	sFromTotalVitality;
	public short	sFromTotalHealth;
	public short	sFromTotalStrong;
	public short	sFromTotalStamina;
	public short	sFromTotalDexterity;
	public short	sFromGotVitality;
	public short	sFromGotHealth;
	public short	sFromGotStrong;
	public short	sFromGotStamina;
	public short	sFromGotDexterity;

    /// <summary>
    /// Second partner ID; the sTo fields after it belong to this partner, as the sFrom fields
    /// belong to nInheritedPID.
    /// </summary>
    public int 	nGetInheritedPID;

	public short	sToTotalVitality;
	public short	sToTotalHealth;
	public short	sToTotalStrong;
	public short	sToTotalStamina;
	public short	sToTotalDexterity;
	public short	sToGotVitality;
	public short	sToGotHealth;
	public short	sToGotStrong;
	public short	sToGotStamina;
	public short	sToGotDexterity;

	public PartnerInheritNode()
	{
		 sResult = 0;
		 nInheritedPID = 0;

		 sFromTotalVitality = 0;
		 sFromTotalHealth = 0;
		 sFromTotalStrong = 0;
		 sFromTotalStamina = 0;
		 sFromTotalDexterity = 0;
		 sFromGotVitality = 0;
		 sFromGotHealth = 0;
		 sFromGotStrong = 0;
		 sFromGotStamina = 0;
		 sFromGotDexterity = 0;

		 nGetInheritedPID = 0;

		 sToTotalVitality = 0;
		 sToTotalHealth = 0;
		 sToTotalStrong = 0;
		 sToTotalStamina = 0;
		 sToTotalDexterity = 0;
		 sToGotVitality = 0;
		 sToGotHealth = 0;
		 sToGotStrong = 0;
		 sToGotStamina = 0;
		 sToGotDexterity = 0;
	}
	/// <summary>
	/// Only a result of 1 (INHERIT_OK) is followed by data: an int ID and ten shorts for one
	/// partner, then an int ID and ten shorts for the other. For any other result Read stops after
	/// the short. The remaining fields then keep the values from the last successful reply, or zero
	/// if none has arrived.
	/// </summary>
	public void Read(Cache cache)
	{
		sResult = cache.ReadShort();

        Debug.Log("传承结果:" + sResult);

		if (sResult != 1)
		{
            Debug.Log("传承失败");
			return;
		}
		
		nInheritedPID = cache.ReadInt();

		sFromTotalVitality = cache.ReadShort();
		sFromTotalHealth = cache.ReadShort();
		sFromTotalStrong = cache.ReadShort();
		sFromTotalStamina = cache.ReadShort();
		sFromTotalDexterity = cache.ReadShort();
		sFromGotVitality = cache.ReadShort();
		sFromGotHealth = cache.ReadShort();
		sFromGotStrong = cache.ReadShort();
		sFromGotStamina = cache.ReadShort();
        sFromGotDexterity = cache.ReadShort();

		nGetInheritedPID = cache.ReadInt();

		sToTotalVitality = cache.ReadShort();
		sToTotalHealth = cache.ReadShort();
		sToTotalStrong = cache.ReadShort();
		sToTotalStamina = cache.ReadShort();
		sToTotalDexterity = cache.ReadShort();
		sToGotVitality = cache.ReadShort();
		sToGotHealth = cache.ReadShort();
		sToGotStrong = cache.ReadShort();
		sToGotStamina = cache.ReadShort();
        sToGotDexterity = cache.ReadShort();

        Debug.Log("传承成功");
        Debug.Log("被传承的:" + nGetInheritedPID + " 传承的:" + nInheritedPID);
	}
}

/// <summary>
/// Reply to a skill upgrade: short result, instance ID, then the new skill level.
/// </summary>
public class PartnerActiveSkillNode
{
	public short sResult;
	public int nInstanceID;
    public short sSkillLevel;

	public PartnerActiveSkillNode()
	{
        // Starts at -1 rather than 0, so a node that has never read a reply differs from one that
        // read a result of 0.
        sResult = -1;
        nInstanceID = 0;
        sSkillLevel = 0;
        
	}
	public void Read(Cache cache)
	{
		sResult = cache.ReadShort();
        nInstanceID = cache.ReadInt();
        sSkillLevel = cache.ReadShort();
        Debug.Log("招式升级:" + nInstanceID + " result:" + sResult + " level:" + sSkillLevel);
	}

}

/// <summary>
/// Reply to sending a partner into battle: short result, then instance ID.
/// </summary>
public class PartnerBattleNode
{
	public short sResult;
	public int nInstanceID;

	public PartnerBattleNode()
	{
        sResult = -1;
        nInstanceID = 0;

	}
	public void Read(Cache cache)
	{
		sResult = cache.ReadShort();
        nInstanceID = cache.ReadInt();
        Debug.Log("伙伴出战结果:" + sResult);
	}
}

/// <summary>
/// Reply to resting a partner; it carries only the instance ID, with no result code.
/// </summary>
public class PartnerRestNode
{
    public int nInstanceID;

    public PartnerRestNode()
    {
        nInstanceID = 0;

    }
    public void Read(Cache cache)
    {
        nInstanceID = cache.ReadInt();
        Debug.Log("伙伴休息:" + nInstanceID);
    }
}

/// <summary>
/// Reply for sub-code 10, holding a single short result.
/// </summary>
public class PartnerMakeDrugNode
{
	public short sResult;
	public PartnerMakeDrugNode()
	{
		sResult=0;
	}
	public void Read(Cache cache)
	{
		sResult=cache.ReadShort();
        Debug.Log("侠义丹合成:" + sResult);
	}
}

/// <summary>
/// Reply for sub-code 11; its result is read with ReadInt, not ReadShort like the other result
/// fields, so the field stays an int.
/// </summary>
public class UpPartnerNode
{
    public int sResult;
    public UpPartnerNode()
    {
        sResult = 0;
    }
    public void Read(Cache cache)
    {
        sResult = cache.ReadInt();
    }
}
