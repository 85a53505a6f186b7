using UnityEngine; 
using GAMEMESSAGE;

/// <summary>
/// ReceiveState has no explicit values, so each member's number is its position; inserting or
/// reordering members shifts every later value, so any code that stores or compares these as
/// integers must change with it.
/// </summary>
public enum ReceiveState 
{ 
	/// <summary>
	/// None is 0, the default of an unassigned ReceiveState field, so it also means no event has
	/// been set.
	/// </summary>
	None, /* 没有Type类型*/
	BreakLine, /* 服务器连接中断 */
	LoginBreakLine, /* 客户端与游戏服务器成功建立连接后突然断开链接*/
	Initation,   /*战斗开始*/
	BattleFail, /*战斗失败返回*/
	BattleRoundStart, /*战斗回合*/
	BattleInfo,   /*战斗信息*/
	BattleResult,  /*战斗结果*/
	BattleParent,   /*父节点*/
	ImmediatelyBattleEnd, /*立即结束*/
	Battle_Buff_List, /*技能BUFF*/
	Battle_Partner_Auto, /*伙伴出手*/
	NewRoleInfo,   /*新建角色返回*/
	HookInfo, /*挂机信息*/	
	HookRefresh, /*挂机刷新*/
	HookRew, /*挂机奖励信息*/
	GetVipInfo, /*请求VIP信息*/	
	VipInfo, /*VIP信息*/	
	GetOtherPlayerInfo, /*获取其他玩家信息*/
	/// <summary>
	/// The Pay_Menoy spelling is part of the identifier, so renaming it means updating every
	/// reference.
	/// </summary>
	Pay_Menoy,
	ClothesInfo, /*衣服信息*/
	ClothesBuy, /*衣服成功*/
	ClothesWear, /*衣服更换*/
	RoleRename, /*角色改名*/
	SoulInfo, /*元气信息*/
	/// <summary>
	/// This event is separate from SoulInfo, which has its own member just above it.
	/// </summary>
	SoulUpgrade, /*元气升级	SoulInfo*/
	RoleMonsterInfo, /*图鉴信息返回*/
	/// <summary>
	/// The Login_ members reuse names from LOGINMESSAGE but not its numbers: here
	/// Login_UserLoginVerify follows 26 earlier members, while in LOGINMESSAGE it is 1, so the two
	/// enums cannot be cast into each other.
	/// </summary>
	Login_UserLoginVerify, /*用户登录返回*/
	Login_GameServers,  /*获取服务器角色列表*/
	Login_CreateRole,  /*创建角色返回*/
	Login_ChooseServer,  /*选择服务器返回*/
	Login_HeartbeatPackage,  /*心跳包*/
	Login_LogoffNotification,  /*下线通知消息*/
	Login_VersionVerification,  /*版本验证*/
	UpdateAnc, /*更新公告*/
	Login_GameSocketFail,  /*和游戏服务器建立连接失败*/
	NewBegin,  /*新手礼包*/
	BeginAllInfo,  /*新手礼包成功*/
	BeginFirstCharge, /*首充礼包*/
	BeginLevelup, /*升级开找*/
	BeginSkill,  /*得到技能*/
	BeginTotalCharge, /*累计充值*/
	BeginTotalLogin, /*累计登录*/
	ExchangeActivationCode,	/*激活码*/
	NewDaily,	/*每日活动列表*/
	DailyInfo,	/*每日活动信息*/
	DailyGetRew,	/*每日活动领取奖励*/
	DailyUp,	/*每日活动开启活动通知*/	
    HuangjinwuData,	/*黄金屋数据*/
    HuangjinwuUse, /*黄金屋领取奖品*/
    KnifeOpenWindow, /*刀塔传奇打开界面*/
	KnifeStartGame, /*刀塔传奇开始游戏*/
    KnifeGetReward, /*刀塔传奇获得奖励*/
	KnifeAddCount, /*刀塔传奇购买次数*/
	LoginRewardInit, /*登录领奖信息*/
	LoginRewardGet, /*登录领奖信息*/
	OnlineHandle, /*在线领取信息*/
	OnlineRew, /*在线领取奖励*/
	ShipInfo, /*藏宝图信息*/
	ShipHeShen, /*合成藏宝图*/
	ShipRun, /*藏宝图开始*/
	ShipFastRun, /*藏宝图加速奖励*/
	ShipReashTime, /*藏宝图加速花钱*/
	ShipFinish, /*藏宝图结束*/
	NewResource, /*新手资源*/
	NewItem,  /*新增物品*/
	MakeItem, /*制造物品返回*/
	UseItem,  /*使用物品*/
	SortItem, /*整理背包*/
	SellItem, /*快速出售*/
	OpenBagSize, /*开启背包*/
	SystemPrompt, /*系统消息*/
	NewFb, /*更新副本信息*/
	/// <summary>
	/// The WORLDBOSS names mirror WORLDBOSS sub-command names, but their values come from position
	/// here and do not match that enum's explicit numbers.
	/// </summary>
	WORLDBOSSINFO, /*世界BOSS信息*/
	WORLDBOSSPLAYERINFO, /*世界BOSS具体玩家伤害信息*/
	WORLDBOSSSETTLE, /*世界BOSS 伤害排行榜以及奖励信息*/
	WORLDBOSSREADY, /*世界BOSS 战斗准备*/
	WORLDBOSSBUFF, /*世界BOSS buff信息*/
	ACTIVE_BOSS_INFO, /*活动BOSS信息*/
	ACTIVE_BOSS_OVER, /*活动BOSS活动结束*/
	TIPS, /*系统弹出提示*/
	NianshouAttack, /*年兽 攻击*/
	NianshouWrath, /*年兽 愤怒*/
	NianshouGetBox, /*年兽 上线后领取红包信息*/
	EmailInit, /*邮件信息*/
	EmailDel, /*删除邮件*/
	EmailGet, /*领取邮件*/
	EmailExtract, /*提取附件邮件*/
	EmailRead, /*阅读邮件*/
	MagicInfo, /*奇门遁甲信息*/
	XinfaHandle, /*学习心法*/
	HuigenHandle, /*洗根骨*/
	LiantiHandle, /*炼体*/
	NewFriend, /*强行添加好友队列*/
	ChatTip, /*聊天*/
	Apply_Haoyou, /*好友申请返回*/
	HaoYouInit, /*好友信息*/
	Agree_refuse, /*被申请同意拒绝返回*/
	Random_HaoYou, /*随机添加好友*/
	Delete_HaoYou, /*删除好友*/
	PullIn_BlackList, /*拉进黑名单*/
	Out_BlackList, /*解除黑名单*/
	Refurbish_HaoYou, /*刷新好友*/
	StrangerChat, /*陌生人聊天*/
	HuaSHanInfo, /*华山论剑信息*/
	HuaSHanBattle, /*华山论剑battle消息*/
	HuaShanRew, /*华山论剑奖励*/
	HuaShanAddTime, /*	华山论剑加时间*/
	HuaShanAskBattle, /*挑战玩家的battle*/
	GradeRank, /*冲级排队*/
	SchoolRank, /*门派排行*/
	MoveLearn, /*技能学习*/
	MoveUpgrade, /*技能升级*/
	MoveList,  /*技能列表*/
	EquipMove,  /*装备技能*/
	NewSkill, /*新技能*/
	NewSkillBar, /*新技能栏*/
	Discharge, /*技能手动装备或卸下*/
	MoveDrag, /*技能拖动*/
	NewEmail,  /*新邮件提示*/
	NewGetEmail,	 /*自动获得邮件*/
	NewChatInfo, /*新增聊天信息*/
	NewSchoolInfo, /*新增学校聊天信息*/
	NewRiadChatInfo, /*新增队伍聊天信息*/
	AchieveAll,	/*成就列表*/
	NewAchieve,	/*新成就列表*/
	TitleEquip,/* 装备称号*/
	TitleLevelup,/* 称号升级*/
	/// <summary>
	/// BlackAndWhiteInto and several School members carry no comment, so their meaning rests only
	/// on their names.
	/// </summary>
	BlackAndWhiteInto,
	BlackAndWhiteState, /*黑白擂台状态*/
	BlackAndWhiteUpdateTime, /*黑白擂台更新时间*/
	BlackAndWhiteStart, /*黑白擂台开始游戏*/
	BlackAndWhiteXuanZhan, /*玩家发起挑战*/
	BlackAndWhitePlayerNum, /*战斗人数信息*/
	BlackAndWhiteJifen, /*黑白擂台积分*/
    BlackAndWhiteEnd, /*黑白擂台战斗结束*/
	BlackAndWhiteWin, /*黑白擂台连胜信息*/
	/// <summary>
	/// BlackAndWhiteLink and BlackAndWhiteSellet carry the same comment, but they are two distinct
	/// values.
	/// </summary>
	BlackAndWhiteLink, /*黑白兑换商店*/
	BlackAndWhiteSellet, /*黑白兑换商店*/
	DailyOn, /*今日活动列表*/
	HoleInit, /*奇遇信息*/
	HoleThrow, /*增加结识好友*/
	HoleRemoveTime, /*更新奇遇时间cd*/
	HoleOrigin, /*原地踏步*/
	HoleGetReward, /*获取奇遇奖励*/
	TimeEnd, /*限时活动结束时间*/
	NewOperate, /*限时活动信息*/
	ActivePush,	/*活动推送信息*/
	LoadScene,	/*切换场景信息*/
	SceneRoleMove, /*玩家移动信息*/
	SceneCreateRole, /*玩家上线*/
	SceneRoleLeave, /*玩家下线*/
	SwitchScene, /*切换场景*/
	MonsterInto, /*怪物出现*/
	MonsterRemove,/*怪物消失*/
	SceneOtherPlayer, /*场景其他玩家信息*/
	SceneRoleLocate, /*玩家位置信息*/
	SceneRoleChangeCloth, /*玩家是否穿衣服信息*/
	SceneRoleChangeSchool, /*玩家是否要切换门派学校*/
	TitleChange, /*切换称号*/
	HorseChange, /*切换坐骑*/
	TaskInfo, /*任务信息*/
	TaskAccep, /*接受任务返回*/
	TaskCompleted, /*完成任务返回*/	
	TaskSum, /*任务刷新数量*/
	WantedInfo, /*悬赏任务信息*/
	WantedRefresh, /*悬赏任务刷新*/
	WantedFail, /*放弃悬赏任务*/
	ThuggerAnswer, /*退避悬赏任务*/
	TaskDailyInfo, /*今日任务信息*/
	TaskDailyUpdate, /*今日任务刷新*/
	TaskDailySubmit, /*今日任务提交*/
	CreateTeam, /*创建队伍*/
	FastEnter, /*快速开始队伍*/
	RaidInvite, /*邀请队友返回*/
	GetInvite, /*邀请好友返回*/
	JoinTeam, /*加入队伍返回*/
	RaidKick, /*踢出队伍返回*/
	RaidTeamList, /*全部队伍列表*/
	OutTeam, /*退出队伍*/
	RaidLock, /*队伍锁定*/
	RaidUnlock, /*队伍解锁*/
	RaidLockList, /*队伍锁定列表*/
	RaidExitTeam, /*队伍解散*/
	DismissTeam, /*队长解散队伍*/
	FriendInviteList, /*好友邀请入队列表*/
	RecruitEnter, /*好友邀请进入队伍*/
	ChangePrepare, /*改变状态*/
	RaidOpen, /*副本开启*/	
	RaidScore, /*副本获得额外奖励*/
	PassReward, /*	副本奖励*/
	RaidClickCard, /*点击副本翻牌*/
	MonsterState, /*怪物状态*/
	Resurgence, /*	副本复活*/
	BossInfo, /*BOOS信息*/
	OpenRiadWindow, /*点击任务寻径打开副本窗口*/
	HuntingReady, /*仙人遗宝战斗准备*/
	HuntingEnter, /*进入仙人遗宝*/
	HuntingRefreshPeople, /*刷新人物信息*/
	HuntingRefreshTime, /*刷新时间*/
	HuntingCollect, /*收集仙魄*/
	HuntingRefreshReward, /*献出宝物*/
	HuntingRefreshPlayer, /*同步玩家信息*/
	HuntingEnd, /*仙人遗宝结束*/
	HuntingDeadTips, /*仙人遗宝死亡提示*/
	HuntingChallenge, /*挑战驯龙玩家返回信息*/
	HuntingPickBox, /*仙人遗宝获得宝箱*/
	HuntingAddHealth, /*仙人遗宝增加血瓶*/
	HuntingAddBox, /*仙人遗宝掉落宝箱*/
	HuntingDeleteBox, /*仙人遗宝宝箱消失*/
	JhResponse, /*论剑信息*/
	JhOpen, /*打开论剑*/
	Jhreset, /*重置cd*/
	JhAskResponse, /*挑战排名靠前玩家*/
	SecretOpen, /*仙境探秘序号*/
	SecretGet, /*获取仙境探秘奖励*/
	SecretNew, /*新的仙境探秘信息*/
	FestivalGetReward,/*领取节日福袋的奖励*/
	startSmashEgg,/*开始砸蛋*/
	smashOneEgg,/*砸一个蛋*/
	smashEggEnd,/*结束砸蛋*/
	TotalCostInfo, /*累计消费信息*/
	TotalCostReward, /*领取累计消费奖励*/
	TotalCostPush, /*累计消费自动领取提示*/
	Is_Get_Reward, /*领取限时活动奖励*/
	SpringRewardPush, /*春节我要领取奖励*/
	SpringGetReward, /*春节领取奖励*/
	SpringActiveEnd, /*春节活动结束*/
	ActiveAllInfo, /*获取活动信息*/
	ActiveGetReward, /*领取活动奖励*/
	GuildSkill, /*帮派技能列表*/
	GuildSkillUp, /*帮派技能升级*/
	GuildBossOpen, /*打开帮派页面*/
	GuildBossPrepare, /*进入等待准备阶段*/
	GuildBossMessage, /*boss血量*/
	GuildBossMy, /*结算总伤害*/
	GuildBossAccount, /*自己玩家结算*/
	GuildDevelopInfo, /*建设点对战信息*/
	GuildFightInfo, /*机关战对战信息*/
	GuildShowMember, /*机关战正在对战信息*/
	GuildSetMember, /*选择对战成员信息*/
	GuildCountDown, /*机关战倒计时*/
	GuildEnterScene, /*进入机关战场景*/
	GuildEnterFlag, /*进入帮派flag*/
	GuildLeaveFlag, /*离开帮派flag*/
	GuildAttackFlag, /*攻打帮派*/
	GuildCollectWeapon, /*采集兵器*/
	GuildResInfo, /*资源信息*/
	GuildPersonalInfo, /*玩家状态信息*/
	GuildFightPlayer, /*选择帮派对战信息*/
	GuildSchoolFightEnd, /*一个帮派机关战结束*/
	GuildFlagDown, /*帮派旗子倒下*/
	SchoolList, /*派派提取 */
	SchoolApplyIn,
	SchoolApplyInCancel,
	CreateSchool,
	questSchoolInfo,
	questSchoolMenberList,
	SchoolApplyList,
	SchoolOkApply,
	SchoolRefuseApply,
	EixtSchool,
	KickOutSchool,
	SucceedIntoSchool,
	questSchoolPosition,
	BeKickOutSchool,
	SchoolLookPosition,
	PositionMemberList,
	SchoolSetPosition,
	ChangePositionName,
	ChangePositionNotice,
	DonateMoney,
	UpgradeSchool,
	questClearSchoolCD,
	SchoolShopBuy,
	ShowSchool,
	GuildRename, /*修改帮派名*/
	SchoolLessonSurTime, /*剩余时间*/
	SchoolLessonImage,
	SchoolLessonBuff,
	SchoolLessonEnd,
	SchoolLessonBox,
	SchoolLessonState, /*状态*/
	WorshipOpen,  /*打开祭拜页面*/
	WorshipStart,  /*开始祭拜*/
	WorshipGet,  /*获得奖励*/
	GEM_TRANS, /*转化宝石*/
	GEM_COMPOSE, /*合成宝石*/
	EQUIP_DRESS, /*更换*/
	EQUIP_STRENGTHEN, /*强化返回*/
	EQUIP_REFINING, /*洗练*/
	EQUIP_INIT,	/*强化或者洗练前请求*/
	EQUIP_INLAY,	/*镶嵌*/
	NewEquip,	/*装备信息更新*/
	NewPartner,	/*获得新伙伴*/
	PartnerInfo,	/*伙伴信息*/
	IntimacyLevelup,	/*亲密度升级*/	
	InvitePartner,	/*伙伴邀请*/
	TrainPartner,	/*伙伴培养*/
	SavePartner,	/*伙伴解雇*/
	InheritPartner,	/* 伙伴传功  */
	ActiveSkill,	/*伙伴技能激活*/
	GotoBattle,	/*伙伴上阵*/
	HaveRest,	/*伙伴休息*/
	MakeDrug,	/*伙伴炼药*/
	UpPartner,	/*伙伴升级信息*/
	GetTrain,	/*购买驯龙期*/
	GetSoma,	/*  购买功法   */
	GetHorse,	/*购买伯乐符*/
	UpgradeTrain,	/*  升级训练     */
	UpgradeSoma,	/*	升级功法 */
	UseHorse,	/*骑乘*/
	MountGetReward,	/*获得奖励*/
	Expire,	/*小龙人过期*/
	HeroRoadInfo,	/*英雄之路信息*/
	HeroRoadBuy,	/*购买英雄之路*/
	HeroRoadGetReward,	/*获得奖励*/
	HeroRoadPush,	/*充值英雄之路*/
	/// <summary>
	/// The trailing members are still implicitly numbered, so new members appended at the end leave
	/// all earlier values unchanged.
	/// </summary>
	BuyShopItem,//购买商城商品
    BuyBWShopItem,//兑换
	ShopItemInfo,//商城商品信息
    BuySpirit, //购买守灵
    DrawInfo, //我的抽奖信息
    DrawItemInfo,  //抽奖物品记录
}


/// <summary>
/// With no explicit values, SCENCE is 0 and BATTLE is 1, so a default RoleState is SCENCE.
/// </summary>
public enum RoleState
{
	SCENCE,
	BATTLE
}
/// <summary>
/// m_Dodge is fixed at 0, and the next two follow as 1 and 2.
/// </summary>
public enum TargetAction //技能效果类型
{
    m_Dodge = 0,  //闪避
    m_Stun,    //眩晕(无法行动)
    m_Batk,    //普攻
}
/// <summary>
/// There is no member with value 0, so a default RightandLeft holds a value that is neither right
/// nor left.
/// </summary>
public enum RightandLeft   //头顶信息显示左边还是右边
{
    right =1,
    left = 2,
}
/// <summary>
/// NONE is 0, so a RoleType that was never set reads as NONE rather than as any real role.
/// </summary>
public enum RoleType //角色类型
{
    NONE = 0,
    PLAY = 1,   //玩家自己
    OTHERPLAY = 2,  //其他玩家
    NPC = 3,         //NPC
    MONSTER = 4,        //怪物
}
