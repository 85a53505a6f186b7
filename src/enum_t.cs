#pragma warning disable 219,168

public enum ACTIVE_TYPE
{
    NONE = 0,
    /// <summary>
    /// Members with no value continue from the previous one: TEXT=1 through COST=4.
    /// </summary>
    TEXT,
    PIC_TEXT,
    PIC,
    COST,
}
public enum ActType
{
    None = 0,
    Player = 1,
    Ohter = 2,//2以上为npc
}
/// <summary>
/// Values are implicit, so SCHOOL_FIGHT is 12, and inserting a member shifts every later value.
/// </summary>
public enum BattleComeFormType		//战斗进行情况类型
{
    NONE = 0,
    TASK,				//任务			
	Monster,			//副本怪物
	BLACKANDWHITE, 		//黑白判官发起的战斗
	THUGGERYTASK, 		//流氓任务发起的战斗
	HUASHANLUNJIAN,	 	//乔峰逼问段誉
	JIANGHUTIAOZHAN,	//江湖挑战攻击
	GUDONGQIYU,			//古墓奇遇攻击
	WORLDBOSS,			//世界Boss
	GUILDBOSS,			//公会BOSS
	RAID,				//副本怪物
	HUNTING,			//狩猎
	SCHOOL_FIGHT,		//门派战
}
/// <summary>
/// Pos_Zero is 0 and also the default value.
/// </summary>
public enum BattleRoleCurPos
{
	/// <summary>
	/// 自己或敌方
	/// </summary>
	Pos_Zero,
	
	/// <summary>
	/// 敌方第一位置
	/// </summary>
	Pos_One,
	
	/// <summary>
	/// 敌方第二位置
	/// </summary>
	Pos_Two,
	
	/// <summary>
	/// 敌方第三位置
	/// </summary>
	Pos_Three,
}
public enum ClothShowType
{
    //全部
    All,
    //已拥有
    ISHAVE,
    //未拥有
    DONHAVE
}
/// <summary>
/// Implicit values: DODGE=2, BLOCK=3, POISON=4, REPLY=5.
/// </summary>
public enum HamageType	
{
	ORDINAY = 0,	//普通
	CRIT,			//暴击
	DODGE,
	BLOCK,
	POISON,       //中毒
	REPLY,        //反击
	
}
public enum HamgeHitType
{
    Add = 0,
    Minus = 1,
}
/// <summary>
/// There is no member for 0, so default(MoneyType) names no currency.
/// </summary>
public enum MoneyType
{
    MT_GOLD		= 1,
    MT_COIN		= 2,
    MT_CULTURE	= 3,
    MT_EXPERIENCE	= 4,
    MT_TOKEN		= 5,
    MT_PRACTICE	= 6,
    MT_BLOODSTONE = 7,
    MT_REPUTATION = 8,
    MT_EXP = 9,
    MT_BW = 10,
    MT_GUILDOFFER = 11,
    MT_SPRITE = 12,
}
public enum MotionCurveActionType
{
    /// <summary>
    /// 人物动作编辑器
    /// </summary>
    Role = 0,
    Parent,
    Monster,
}
public enum PartnerPperationType
{
    /// <summary>
    /// 继承
    /// </summary>
    PARTNER_INHERIT_REQ = 0,
    /// <summary>
    /// 培养
    /// </summary>
    PARTNER_TRAIN_REQ = 1,
    /// <summary>
    /// 上阵
    /// </summary>
    PARTNER_BATTLE_REQ = 2,
    /// <summary>
    /// 下阵
    /// </summary>
    PARTNER_REST_REQ = 3,
    /// <summary>
    /// 邀请
    /// </summary>
    PARTNER_INVITE_REQ = 4,
    PARTNER_ACTIVE_SKILL_REQ = 5,
}
public enum PlatformSdk
{
	PC = 0,
	PPSdk = 1,
}
public enum QUESTSTATUS
{
    NONE = 0,		//没有处于期间
    CAN_ACCEPT,		//可以开始
    ACCEPTED,		//接受成功，进行中
    COMPLETED,		//进度完成，未结束任务
    FAILED,			//任务失败
    FINISH,         //任务达成。
}
public enum QUESTTARGETTYPE
{
    NONE = 0,
    DIALOG = 1,
    /// <summary>
    /// These continue from DIALOG=1: KILL_MONSTER is 2, COLLECT_ITEM is 3 and MOVE is 4.
    /// </summary>
    KILL_MONSTER,
    COLLECT_ITEM,
    MOVE,
}
public enum QUESTTYPE
{
    NONE = 0,
    MAIN,
    SUB,
    WANTED,
    THUGGERY,
    CYCLE,
    YIZHANG,
    /// <summary>
    /// Set explicitly, leaving 7 to 9 unused; YIZHANG is 6.
    /// </summary>
    DAILY = 10,
}
