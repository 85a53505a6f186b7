/*
 * Holds the full state of the player's own role and fills it from one server message. Read
 * consumes every field in a fixed order that must match the sender exactly: identity and position,
 * level and experience, combat stats, show and title ids, VIP and power, weapon and clothing, then
 * school and mount data. Adding or reordering a field shifts every later value.
 */
using UnityEngine;

public class RoleInfoNode
{
    public int nRoleID;//角色ID 
    public string sRoleName;//角色名称
    public short sProfession;//默认职业
    public int nScenceID;//所在场景ID
    public float sPosX;//位置	
    public float sPosY;//位置
    public float sPosZ;//位置
    public short sLevel;//角色等级 
    public int nExp; //角色当前等级经验
    public int nMaxExp;//当前等级最大经验
    public int nBlood; //当前生命值
    public int nMaxBlood;//最大生命值
    public int nRates; //当前速度
    public int nMaxRates;//最大速度
    public int nBone;//当前根骨
    public int nPhysique;//当前体魄
    public int nForce;//当前力量
    public int nEndurance;//当前力道
    public int nComprehension;//当前悟性
    public int nAttack; //当前攻击力
    public int nDefense; //当前防御力
    public int nScore;//当前得分
    public int nEvade; //闪避几率
    public int nCritical;//暴击几率
    public int nParry;//格挡
    public int nPierce;//穿刺
    public int nTenacity;//韧性
    public int nStartShow; //开场秀展示
    public int nWinShow; //战胜秀展示
    public int nTitleID; //称号id
    public short sPlayerIdentity;//玩家身份
    public short sVipLevel;//角色VIP等级 
    public int nFighting;//战力 
    public int nWeaponID;//角色武器
	/// <summary>
	/// Clothing id, read straight after the weapon id.
	/// </summary>
	public int nClothID;
    //门派信息
    public string schoolName;
    public short schoolLv;//门派等级
    public short schoolPosition;//门派职位
    public string positionName;//门派职位名称   
    public byte isShowSchool;//是否显示门派信息
    public int SchoolId;//门派Id,门派聊天用
    public int HorseId;//当前拥有的坐骑Id,没有坐骑为0
    public int SpeedAdd;//当前坐骑提升的速度
    public int buySpiritCount;//已经购买的体力次数;
    /// <summary>
    /// Called by RoleMessage.RoleInfo_Event, which saves nWeaponID before this read so it can
    /// detect a weapon change.
    /// </summary>
    public void Read(Cache cache)
    {
        nRoleID = cache.ReadInt();
        // The name's length is read first as a short and passed to ReadString.
        sRoleName = cache.ReadString(cache.ReadShort());
        sProfession = cache.ReadShort();
        nScenceID = cache.ReadInt();
        sPosX = cache.ReadFloatNew();
        sPosY = cache.ReadFloatNew();
        sPosZ = cache.ReadFloatNew();
        sLevel = cache.ReadShort();
        nExp = cache.ReadInt();
        nMaxExp = cache.ReadInt();
        nBlood = cache.ReadInt();
        nMaxBlood = cache.ReadInt();
        nRates = cache.ReadInt();
        nMaxRates = cache.ReadInt();
        nBone = cache.ReadInt();
        nPhysique = cache.ReadInt();
        nForce = cache.ReadInt();
        nEndurance = cache.ReadInt();
        nComprehension = cache.ReadInt();
        nAttack = cache.ReadInt();
        nDefense = cache.ReadInt();
        nScore = cache.ReadInt();
        nEvade = cache.ReadInt();
        nCritical = cache.ReadInt();
        nParry = cache.ReadInt();
        nPierce = cache.ReadInt();
        nTenacity = cache.ReadInt();
        nStartShow = cache.ReadInt();
        nWinShow = cache.ReadInt();
        nTitleID = cache.ReadInt();
        sPlayerIdentity = cache.ReadShort();
        sVipLevel = cache.ReadShort();
        nFighting = cache.ReadInt();
        nWeaponID = cache.ReadInt();
		nClothID = cache.ReadInt();

        //门派信息
        schoolName = cache.ReadString();
        schoolLv = cache.ReadShort();
        schoolPosition = cache.ReadShort();
        positionName = cache.ReadString();       
        isShowSchool = cache.ReadByte();
        SchoolId = cache.ReadInt();

        //坐骑
        HorseId = cache.ReadInt();
        SpeedAdd = cache.ReadInt();
        buySpiritCount = cache.ReadInt();
    }
}
