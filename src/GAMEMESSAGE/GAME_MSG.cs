using UnityEngine;
  
namespace GAMEMESSAGE
{ 
	// GAMEMESSAGE中的主命令及其子命令  
 	public enum GAMEMAINCMD // 主消息处理回复标识.
	{
		/// <summary>
		/// These are the main command numbers. Each one selects which sub-command enum below is
		/// used to read the second code.
		/// </summary>
		LOGINMESSAGE       = 10  ,//登录
		SYSTEMPROMPT       = 11  ,//系统信息
		SCENE_MESSAGE      = 12  ,//场景信息
		ROLEMESSAGE        = 13  ,//角色
		HAOYOUMESSAGE      = 14  ,//好友
		ITEM_MESSAGE       = 15  ,//道具
		STRENGTHENMESSAGE  = 16  ,//装备
		SHOP_MESSAGE       = 17  ,//商城
		EMAILMESSAGE       = 18  ,//邮件
		ANTIADDICTION      = 19  ,//防沉迷
		BATTLE_MESSAGE     = 20  ,//战斗
		SKILLMESSAGE       = 21  ,//技能
		PAIHANGMESSAGE     = 22  ,//排行
		BLACKANDWHITE      = 23  ,//黑白擂台
		PARTNER_MSG        = 24  ,//伙伴
		JIANGHUMESSAGE     = 25  ,//江湖论剑
		WORLDBOSS          = 26  ,//世界BOSS
		ACHIEVEMENT_MSG    = 27  ,//成就系统
		RAIDMESSAGE        = 28  ,//队伍副本
		/// <summary>
		/// The numbering skips 34 and jumps from 49 to 59, so there is no main command for those
		/// missing values.
		/// </summary>
		RAIDSCENEMESSAGE   = 29,  ////副本场景消息
		TASKMESSAGE        = 30,  ////任务消息
		HUNTING_MSG        = 31,   ////仙人遗宝 
		FESTIVALMESSAGE		=32,  //节日活动系统
		DAILYMESSAGE		=33,  //每日活动
		SHIPMESSAGE			=35,  //藏宝图
		HOLE_ADVENTRUE	=36,  //奇遇系统
		LOGINREWARD	=37,  //登陆领奖
		KNIFE_MESSAGE		=38,  //刀塔活动
		MAGICMESSAGE		=39,  //奇门遁甲
		BEGIN_MSG				=40,  //新手引导
		ONLINEMESSAGE	    =41,  //在线领奖
		NEWOPERATETIP	    =42,  //限时活动
		SECRETMESSAGE		=43,  //仙境探秘
		SCHOOLLESSONS =44,    //门派课堂
		SCHOOLMESSAGE =45,    //门派
		/// <summary>
		/// GUILDBOSSMESSAGE carries the same comment as SCHOOLMESSAGE, but it is a separate
		/// command, 46.
		/// </summary>
		GUILDBOSSMESSAGE=46,    //门派
		MOUNTMESSAGE=47,    //坐骑
		HERO_ROAD_MSG=48,    //英雄之路
		DRAWMESSAGE = 49,       //运营活动消息
		HUASHANMESSAGE = 59,       //华山论剑
	}

 	public enum ROLEMESSAGE // 主消息处理回复标识.
	{
		/// <summary>
		/// Role_None takes the implicit value 0; the other members set their numbers explicitly and
		/// leave gaps, such as 5, 9 and 10.
		/// </summary>
		Role_None,
		ROLEINFO   		= 1,//角色信息
		UPDATE_EXP 		= 2, //角色n气经验更新
		SET_SHOW_STATE	= 3, //设置换装状态
		GET_SHOW_STATE	= 4, //获得换装状态
		CLOTHES			= 6,//获取衣服信息
		BUYCLOTHES		= 7,//购买衣服
		WEARCLOTHES		= 8,//更换衣服
		HOOKINFO		= 11, //挂机信息
		HOOKREFRESH		= 12, //挂机刷新
		HOOKREW			= 13, //领取挂机离线奖励
		PAY_MONEY		= 21, //充值
		VIP_PLAYER_INFO	= 22,//VIP玩家信息
		VIP_MY_INFO		= 23, //我的VIP信息
		OTHER_ROLE_INFO	= 30, //其他玩家角色信息
		ROLE_RENAME		= 31, //角色改名
		SOUL_INFO		= 35, //元气信息
		SOUL_UPGRADE	= 36, //元气进阶
		MONSTER_INFO	= 37, //怪物图鉴
	}

 	public enum HAOYOU_MESSAGE // 好友
	{
		/// <summary>
		/// Here the None marker is 100, not 0, and the real sub-commands start at 1. Many of the
		/// enums below use the same pattern, so 100 is not a received value.
		/// </summary>
		Haoyou_None				= 100,
		HAOYOU_INIT   			= 1, //获取好友信息
		APPLY_HAOYOU   			= 2, //申请加好友
		AGREE_REFUSE  			= 3, //同意拒绝好友申请
		DELETE_HAOYOU   		= 4, //删除好友
		PULLINBLACKLIST   		= 5, //加入黑名单
		PULLOUTBLACKLIST   		= 6, //移除黑名单
		ALLPULLOUTBLACKLIST   	= 7, //全部移除
		RANDOM  				= 8, //随机加好友
		REFRESHHAOYOULIST   	= 9, //刷新好友列表
		HAOYOUCHAT   			= 10, //好友聊天
		STRANGER   				= 11, //陌生人聊天
	} 

 	public enum LOGINMESSAGE // 主消息处理回复标识.
	{
		/// <summary>
		/// Login_None through Login_ChooseServer are implicit, giving 0 to 4.
		/// Login_LogoffNotification follows the explicit 6, so it is 7.
		/// </summary>
		Login_None,
		Login_UserLoginVerify,	//用户登陆验证   
		Login_GameServers,  	//获取服务器角色列表
		Login_CreateRole,		//创建角色
		Login_ChooseServer,		//选择服务器
		Login_HeartbeatPackage = 6, 	//心跳包 
		Login_LogoffNotification,	//下线通知消息
		Login_LoginVerification = 20,	//登陆验证
		Login_VersionVerification = 21,	//版本验证
		Login_QuestServersAgain  = 22, //再次请求服务器列表
		UpdateAnc       = 30,              //公告
	}	

 	public enum ITEM_MESSAGE 
	{
		/// <summary>
		/// Item_None and GET_BAG_INFO are both 0, so the two names are the same value and ToString
		/// or a switch cannot tell them apart.
		/// </summary>
		Item_None=0,
		GET_BAG_INFO   			= 0, //获得背包信息
		USE_ITEM   				= 1, //使用物品
		SELL_ITEM   			= 2, //出售物品
		SORT_BAG				= 3, //整理背包
		ADD_BAG_SIZE			= 4, //增大背包
		GET_ITEM				= 5, //获得道具
		DELETE_ITEM				= 6, //消耗道具
		UPDATE_MONEY			= 7, //更新玩家金钱
		MAKE_ITEM				= 12, //制造道具
	}
	
 	public enum PAIHANG_MESSAGE 
	{
		/// <summary>
		/// RANK here is 1. In KNIFE_MESSAGE RANK is 6, because sub-command numbers are scoped only
		/// by their main command.
		/// </summary>
		Paihang_None	=100, //排行消息
		RANK				= 1, //排行
        SCHOOLRANK          = 2, //门派排行
	}
 	public enum SHOP_MESSAGE
	{
		Shop_None           = 100, //商城
		BUY_ITEM   				= 0, //购买物品
        BW_ITEM                  =1, //兑换商品
		ITEM_INFO				= 2, //商城商品信息
        BUY_SPIRIT               =3, //购买守灵
	}
 	public enum STRENGTHEN_MESSAGE
	{
		/// <summary>
		/// Strengthen_None is 0, so value 0 is reserved even though the real codes start at 10.
		/// </summary>
		Strengthen_None		=0,//强化镶嵌洗练
		GEM_TRANS   		= 10, //转移
		GEM_COMPOSE   		= 11, //合成

		EQUIP_INIT   		= 29, //强化前初始化表
		EQUIP_DRESS   		= 30, //穿装备
		EQUIP_STRENGTHEN   	= 31, //强化装备
		EQUIP_REFINING   	= 32, //洗练装备
		EQUIP_INLAY   		= 34, //镶嵌装备
	}
 	public enum EMAIL_MESSAGE
	{
		Email_None			= 100, //邮件
		EMAIL_INIT 			= 0, //帮我初始化一遍信息吧。
		EMAIL_DELETE 		= 1, //删除邮件
		EMAIL_GET    		= 2, //领取邮件
		EMAIL_EXTRACT 		= 3, //领取附件
		EMAIL_READ 			= 4, //阅读邮件
	}

 	public enum ANTIADDICTION_MESSAGE 
	{
		Antiaddiction_None = 100, //防沉迷
		ANTIADDICTION_IsWrite 		=0, //是否填写信息
		ANTIADDICTION_ForcedOffline =1, //强制下线
		ANTIADDICTION_Write 		=2, //填写信息
		ANTIADDICTION_Notification  =3, //系统强制弹出形象
		ANTIADDICTION_AutoMath      =4, //自动答题
	}

 	public enum BATTLE_MESSAGE
	{
		/// <summary>
		/// Battle_None is 0, so the battle sub-commands begin at 1.
		/// </summary>
		Battle_None=  0,//战斗
		INITATION        	= 1,  ///< 战斗初始化信息
		BATTLEFAIL       	= 2, ///< 战斗失败，离开战斗战场
		ROUNDSTART        	= 3, ///< 回合开始
		BATTLEINFO       	= 4,
		BATTLERESULT     	= 5,
		BATTLEPARENT     	= 6, ///< 获取战斗信息
		BATTLEEND		    = 7, ///< 立即战斗结束
		BATTLE_BUFF_LIST	= 8,//技能BUFF
		RAIDBATTLE          =9, //副本战斗请求响应
		ATOUPARTNER			= 10,//伙伴自动出手
        GUILDBOSSBATTLE     = 11, //帮派BOSS战斗请求响应
        INITATIONAGAIN      =  12, ///<再点回合开始


        /// <summary>
        /// Value 13 has no member, so NEXTBATTLE follows 12 with a gap.
        /// </summary>
        NEXTBATTLE = 14,   //下一场
	}

 	public enum BEGIN_MSG // 新手引导
	{
		Begin_None			= 100, //新手引导
		BEGIN_ALL_INFO		= 0, //新手礼包信息
		BEGIN_FIRST_CHARGE	= 1, //首充礼包
		BEGIN_LEVELUP		= 2, //升级礼包
		BEGIN_SKILL			= 3, //得到技能
		BEGIN_TOTAL_CHARGE	= 4, //累计充值
		BEGIN_TOTAL_LOGIN	= 5, //累计登录
		BEGIN_SHOW_EFFECT	= 6, //显示特效
		EXCHANGE_ACTIVATION	= 7, //激活码兑换
	}

 	public enum DAILYMESSAGE
	{
		Daily_None  = 100,			//每日活动
		DAILYINFO   	= 1,	//信息
		DAILYGETREW   	= 2,	//领取奖励
		DAILYUP   		= 3,	//活动更新通知
		DAILYOPEN       = 4,	//某个活动开启通知
		/// <summary>
		/// SHIPMESSAGE 31 is a daily sub-command, not the main command SHIPMESSAGE 35, and it sits
		/// out of order before the values 20 and 21.
		/// </summary>
		SHIPMESSAGE   	= 31,	//藏宝图
		HUANGJINWU_DATA = 20, //黄金屋数据
		HUANGJINWU_USE  = 21, //黄金屋领取奖励
	}

 	public enum JH_MESSAGE //
	{
		JiangHu_None		=100,	//江湖论剑
		JH_INIT		    	= 1,	//初始化
		JH_RESET		   	= 2,	//重置cd时间
		JH_CHALLENGE	   	= 3,	//挑战
		JH_FB				= 4,	//战斗胜负
		JH_ASKCHALLENGE    = 5,	//挑战排名靠前玩家
	}

 	public enum KNIFE_MESSAGE //
	{
		Knife_None		=100,	//刀塔活动
		OPEN_REQ		    	= 1,	//打开界面
		START_GAME		   	= 2,	//开始游戏
		GET_REWARD		   	= 3,	//抽取
		ADD_COUNT				= 4,	//增加次数
		SAVE_DATA				= 5,	//保存数据
		RANK				= 6,	//排行
	}

 	public enum LOGINREWARD_MESSAGE //
	{
		/// <summary>
		/// Login_None here is 100, while LOGINMESSAGE.Login_None is 0; the same name has different
		/// values in the two enums.
		/// </summary>
		Login_None=100,//登录领奖
		LOGIN_INIT		   	= 1,	//信息
		LOGIN_GET		   	= 2,	//领取奖励
	}

 	public enum MAGICMESSAGE // 奇门遁甲
	{
		Magic_None		= 100,	//奇门遁甲
		MAGICINFO		= 1,	//奇门遁甲信息
		XINFAHANDLE		= 2,	//学习心法
		HUIGENHANDLE	= 4,	//洗根骨
		LIANTIHANDLE	= 6,	//炼体
	}

 	public enum ONLINEMESSAGE //
	{
		Online_None		=100,	//在线领奖
		/// <summary>
		/// ONLINEHANDLE is 0, so a default ONLINEMESSAGE reads as this request and not as
		/// Online_None.
		/// </summary>
		ONLINEHANDLE		    	= 0,	//信息
		ONLINEREW		   	= 1,	//领取奖励
	}

 	public enum MOUNTMESSAGE //
	{
		/// <summary>
		/// MOUNTMESSAGE has no None member and no 0 value, so a default instance matches no named
		/// sub-command.
		/// </summary>
		GET_TRAIN		=1,	//购买驯龙期
		GET_SOMA		   	= 2,	//购买功法
		GET_HORSE			= 3,	//购买伯乐符
		UPGRADE_TRAIN		   	= 4,	//升级训练
		UPGRADE_SOMA			= 5,	//升级功法
		USE_HORSE		= 6,	//骑乘
		GET_REWARD		   	= 7,	//获得奖励	
		RIDE			= 8,	//骑乘
		UNDIDE			= 9,	//下坐骑
      EXPIRE      =10,
	}
 	public enum WORLDBOSS // 世界BOSS
	{
		WorldBoss_None		=100,				//世界BOSS
		WORLDBOSSINTO		    	= 1,	//初始化信息 
		WORLDBOSSINFO		   	= 2,	//世界boss信息
		WORLDBOSSPLAYERINFO			= 3,	//具体的玩家伤害信息
		WORLDBOSSSETTLE			= 4,	//伤害排行榜以及奖励信息
		WORLDBOSSREADTIME			= 5,	//战斗开始前的准备时间
		WORLDBOSSBATTLEEND					= 6,    // 本场活动结束
		WORLD_BOSS_ALL_BONUSES		= 7,		// 世界boss中玩家属性加成信息 
		ACTIVE_BOSS_INFO			= 8,		// 活动boss
		ACTIVE_BOSS_REWARD			= 9,		// 请求奖励物品
		ACTIVE_BOSS_OVER			= 10,		// 活动结束

		NIANSHOU_INFO				= 11,		// 年兽信息 
		NIANSHOU_ATTACK				= 12,		// 年兽 攻击
		NIANSHOU_BIG_BOX            = 13,       // 年兽大红包 
		NIANSHOU_WRATH              = 14,       // 年兽愤怒
		NIANSHOU_GET_BOX            = 15,       // 年兽 上线后领取红包信息
	}
 	public enum GUILDBOSSMESSAGE // 帮派BOSS
	{
	/// <summary>
	/// OPEN is 0, and values 6 to 9 are unused before DEVELOP_INFO.
	/// </summary>
	OPEN		    	= 0,	//打开帮派boss 
    PREPARE             =1,	//进入boss等待状态
	BOSSMESSAGE       =2, 	//boss血量
	MY				    = 3,	//每个人总伤害
	ACCOUNT				= 4,	//玩家个人结算信息
	BATTLEEND				= 5,	//帮派boss结算
    DEVELOP_INFO        =10, //建设点对战信息
    FIGHT_INFO          = 11, //机关战对战信息
    SHOW_MEMBER         = 12, //机关战正在对战信息
    SET_MEMBER          = 13, //选择对战成员信息
    COUNT_DOWN          = 14, //机关战倒计时
    ENTER_SCENE         =15,  //进入机关战场景
    ENTER_FLAG          = 16, //进入帮派flag
    LEAVE_FLAG          = 17, //离开帮派flag
    ATTACK_FLAG         = 18, //攻打帮派
    COLLECT_WEAPON      = 19, //采集兵器
    RES_INFO            = 20, //资源信息
    PERSONAL_INFO       = 21,  //玩家状态信息
    FIGHT_END           = 22, //战斗结束
    SCHOOL_FIGHT_END    = 23, //一个帮派机关战结束
    FIGHT               = 24, //派别对战
    EXIT_SCENE          = 25, //离开场景
    FLAG_DOWN           = 26, //帮派旗子倒下
    CANCEL_COLLECT      = 27, //取消采集
	}
 	public enum ACHIEVEMENT_MSG // 成就系统
	{
		Achieve_None		=100,		//成就系统
		ACHIEVE_GET_ALL			= 1,	//获取成就信息
		ACHIEVE_NEW_INFO				= 2,	//新成就信息
		ACHIEVE_GET_REWARD				= 3,	//领取成就奖励
		ACHIEVE_EQUIP			= 4,	//佩戴称号
		ACHIEVE_LEVELUP		= 5,	//称号升级
	}
    public enum RAIDMESSAGE // 副本
    {
        Raid_None =100,         //副本
        /// <summary>
        /// The values here are out of order: GETINVITE is 13 and OUTTEAM is 14, listed among lower
        /// numbers, so the declaration order does not show the numeric order.
        /// </summary>
        CREATETEAM	= 0,         //创建队伍
        FASTENTER=1,    //快速开始队伍
        INVITE=2,      //邀请队友
        GETINVITE=13,    //邀请好友
        JOINTEAM=3,     //加入队伍
        KICK = 4,   //踢人
        OUTTEAM=14,   //离开队伍
        TEAMLIST=5,  //副本队伍列表
        RECRUIT=6,      //招募队员
        FRIENDINVITELIST=7,  //好友列表
        LOCK=8,           //队伍上锁
        UNLOCK=9,       //队伍解锁
        LOCKLIST=10,    //上锁队伍列表
        EXITTEAM=11,    //队员退出队伍
        DISMISSTEAM=12,    //解散
        RECRUITENTER=15,//营地招募队员进入
        PREPARE=16,
        CHANGEPREPARESTATE=17,//营地改变状态
    }
     
 	public enum RAIDSCENEMESSAGE // 主消息处理回复标识.
	{
			RaidScen_None=100,	////副本场景消息
			ENTERRAID   			= 1, //进入副本返回
			LEAVERAID   			= 2, //离开副本返回
			RAIDLIST   				= 3, //副本地图列表
			RAIDOPEN				= 4, //副本开启
			RESURGENCE				= 5, //副本复活
			RAIDSCORE				= 6, //额外奖励
			CLICKCARD				= 7, //点击翻牌
			PASSREWARD				= 8, //副本奖励
			BOSSINFO				= 9, //boss动态信息更新
			GETBOX				    = 10, //获得宝物盒子
			ENTERRAID2				= 11, //直接进入副本
      
	} 	

 	public enum HUNTING_MSG // 仙人遗宝
	{
		Hunting_None=100,			//仙人遗宝
		READY           = 1,          //仙人遗宝战斗准备
		ENTER           = 2,          //进入仙人遗宝
		START          = 3,          //通知开始战斗
		CHALLENGE       = 4,          //挑战驯龙玩家返回信息
		PICK_BOX        = 5,          //仙人遗宝获得宝箱
		ADD_HEALTH      = 6,          //仙人遗宝增加血瓶
		EXIT            = 7,          //仙人遗宝退出消失
		REFRESH_PEOPLE  = 8,          //刷新人物信息
		REFRESH_TIME    = 9,          //刷新时间
		COLLECT         = 10,         //收集仙魄
		BATTLE_END      = 11,         //仙人遗宝战斗结束
		REBORN          = 12,         //仙人遗宝原地拔起
		REFRESH_REWARD  = 13,         //献出宝物
		REFRESH_PLAYER  = 14,         //同步玩家信息
		END             = 15,         //仙人遗宝结束
		DEAD_TIP        = 16,         //仙人遗宝死亡提示
	}
	public enum FESTIVAL_MSG // 节日福袋消息处理回复标识.
	{
		Festival_None =100,			//节日活动
			REWARD_STATE   			= 0,	//领取礼物
			GET_NPC_REWARD	       = 1,     //砸蛋谢礼
			BEGIN_SMASH_EGG		= 2,//开始砸蛋
			SMASH_ONE_EGG			= 3,	//砸一个蛋
			SMASH_EGG_END                = 4,	//砸蛋结束
			Christmas_COST_INFO			=5, //累计消费活动基本信息
			Christmas_COST_REWARD		=6, //领取累计消费奖励
			Christmas_COST_PUSH		=7, //累计消费自动领取奖励提示
			Is_Get_Reward				=8, //限时活动领取奖励
			SPRING_REWARD_PUSH		=9,	//新春我要领取活动推送
			SPRING_GET_REWARD		=10,	//新春我要领取领取奖励
			SPRING_ACTIVE_END		=11,	//新春我要领取时间到
			ACTIVE_INFO		=15,	//活动信息
			ACTIVE_REWARD		=16,	//领取活动奖励
	}	

	public enum HOOKMESSAGE //挂机
	{
		Hook_None			= 100, //挂机
		HOOKINFO   			= 1, //挂机信息
		HOOKREFRESH   		= 2, //挂机刷新
		HOOKREW   			= 3, //挂机奖励
	}

	public enum HOLE_ADVENTRUE //奇遇
	{
		Hold_None				= 100, //奇遇协议
		HOLE_INIT				= 1, //奇遇信息
		HOLE_THROW	   			= 2, //增加结识好友
		HOLE_REMOVETIME   		= 3, //更新奇遇时间cd
		HOLE_TIMEEND   			= 4, //奇遇时间结束
		HOLE_ORIGIN   			= 5, //原地踏步
		HOLE_GETREWARD   		= 6, //奇遇奖励
		HOLE_BATTLE    		= 7, //奇遇战斗
	}

 	public enum SKILL_MESSAGE //技能
	{
		Move_None=100,			//技能
		MOVE_LEARN   				= 0, //学习技能
		MOVE_UPGRADE   				= 1, //技能升级
		MOVE_LIST					= 2, //技能列表
		MOVE_EQUIP   				= 3, //装备技能
		MOVE_NEW   					= 4, //新技能
		MOVEBAR_NEW   				= 5, //新技能快捷栏
		MOVE_DISCHARGE   			= 6, //技能卸下
		MOVE_DRAG					= 7, //技能拖动
		GUILDSKILL_LIST					= 8, //帮派技能列表
		GUILDSKILL_UP					= 9, //帮派技能升级
	}

 	public enum BLACKANDWHITE 
	{
		Balckandwhite_None=  100, //黑白擂台
		BLACKANDWHITEREADY  	    = 0,	//进入匹配等待人数
		BLACKANDWHITEINTO  	    = 1,	//进入黑白擂台
		BLACKANDWHITESTART          = 2,	//黑白擂台匹配中
		BLACKANDWHITESTATE  	    = 3,	//黑白擂台匹配状态
		BLACKANDWHITEXUANZHAN       = 4,	//玩家发起挑战
		BLACKANDWHITEBETTLE  	    = 5,	//进行战斗
		BLACKANDWHITEEXIT  	    = 6,	//退出战斗
		BLACKANDWHITEPLAYERNUM  	= 7,	//战斗人数信息
		BLACKANDWHITEJIFEN  	    = 8,	//黑白擂台积分
		BLACKANDWHITEEND  	    = 9,	//黑白擂台结束
		BLACKANDWHITEWIN  	 = 10,	//黑白擂台连胜信息
		BLACKANDWHITELINK		=11,//黑白擂台连胜信息
		BLACKANDWHITEBLEATEND =12,	//黑白对战结束
		BLACKANDWHITESELLET = 13,	//黑白擂台兑换商店 
		DAILYON = 20,	//今日活动开启通知
	}
	public enum PROMPT_MESSAGE
	{
		/// <summary>
		/// System_None is 0 and the chat codes start at 1, while PROMPT_INFO is 90, listed out of
		/// order.
		/// </summary>
		System_None=0,
		PROMPT_INFO	   			= 90, //弹出提示
        WORLD_CHAT               =1,      // 世界聊天
        MENPAI_CHAT              =2,      // 门派聊天
        RAID_CHAT                =3,      // 队伍聊天
        GM_CMD                   =11      // GM聊天
	}

 	public enum PARTNER_MSG // 伙伴
	{
		Partner_None			= 100, //伙伴
		GET_PARTNER_LIST		= 0, //获取伙伴列表
		UNLOCK_PARTNER			= 1, //解锁伙伴
		INVITE_PARTNER  		= 2, //实现邀请
		INTIMACY_LEVELUP		= 3, //提高亲密度
		TRAIN_PARTNER			= 4, //培养伙伴
		SAVE_PARTNER			= 5, //解雇伙伴
		INHERIT_PARTNER			= 6, //伙伴传功
		ACTIVE_SKILL			= 7, //解锁培养技能
		GOTO_BATTLE				= 8,	//派出伙伴
		HAVE_REST				= 9, //伙伴休息
		MAKE_DRUG				= 10, //伙伴炼药
		UP_PARTNER				= 11, //伙伴升级信息
	}
	public enum SCENE_MESSAGE //场景返回
	{
		Scene_None=  0,
		PLAYER_MOVE   		    = 1, //角色移动
		LOAD_SCENE  		 	= 2, //切换下一个小场景
		PLAYER_ENTER  	 	= 3, //其他角色移入
		PLAYER_LEAVE  	 	= 4, //其他角色移出
		SWITCH_SCENE  	 	= 5, //切换场景
		PLAYER_LOCATE  	 	= 6, //玩家停止移动信息
		MONSTER_INFO  	 	= 7, //遇到怪物信息
		MONSTER_REMOVE  	 	= 8, //遇到怪物得逞移除
		/// <summary>
		/// SCENCE_OTHERUSER is 11 but comes before 9 and 10, so the declaration order does not
		/// follow the numbers.
		/// </summary>
		SCENCE_OTHERUSER	 	= 11, //场景其他玩家数据包
		MONSTER_STATE	 	= 9, //怪物状态
		PLAYER_CHANGE_CLOTH = 10, //玩家穿上衣服信息
		ADD_BOX = 12, //掉落宝箱信息
		DEL_BOX = 13, //宝箱消失信息
		PLYAER_CHAGE_SCHOOL = 14, //玩家切换门派制服
		TITLE_CHANGE = 15, //玩家切换称号
		HORSE_CHANGE = 16, //上下坐骑
	}

 	public enum NEWOPERATETIP //
	{
		Change_None		=100,	//限时活动协议返回
		CHANGE_STATE    	= 0,	//限时活动列表和状态信息
		ACTIVITY_PUSH		= 1,	//活动推送信息
	}

    public enum SECRETMESSAGE
    {
        /// <summary>
        /// SECRETMESSAGE starts at OPEN = 0 and has no None member, so a default value is OPEN.
        /// </summary>
        OPEN    	= 0,	//开启任务
        GET    	= 1,	//获取奖励
        New    	= 2,	//有新任务
    }

    public enum SHIPMESSAGE //
    {
        Ship_None		=100,	//藏宝图
        SHIPINFO		    	= 1,	//信息
        SHIPHESHEN		   	= 2,	//合成藏宝图
        SHIPRUN		   	= 3,	//藏宝图开始
        SHIPFASTRUN				= 4,	//藏宝图加速
        SHIPREASHTIME		   	= 5,	//藏宝图加速花钱
        SHIPFINISH			= 6,	//藏宝图结束
    }

 	public enum SCHOOLLESSONS // 门派课堂
	{
		 /// <summary>
		 /// Some members here are indented differently, but that has no effect; the values run 0 to
		 /// 7 in order.
		 /// </summary>
		 OPEN 	= 0, //打开大堂
        MOVE 	= 1, //打开大堂
    LESSONSTIME			= 2, //门派授课剩余时间
		LESSONBUFF		    	= 3, //门派授课buff信息
		LESSONBOX   		= 4, //掉落宝箱
		LESSONJINGXIANG 	   	= 5, //掉落精象石
    LESSONEND				= 6, //门派授课结束
		LESSONSTATE		    	= 7, //门派授课状态
    	} 
 	public enum SCHOOL_MSG
	{
		School_None=100,			//门派
		LOOK_SCHOOL_LIST					= 1, //查看学校列表
		APPLY_INTO_SCHOOL					= 2, //申请加入学校
		CANCEL_APPLY_SCHOOL					= 3, //取消申请
		CREATE_NEW_SCHOOL					= 4, //创建学校
		QUEST_SCHOOL_INFO					= 5, //查看学校信息
		QUEST_SCHOOL_MEMBER 				= 6, //查看学校成员
		LOOK_APPLY_LIST 					= 7, //查看申请列表
		OK_APPLY						    = 8, //通过申请
		REFUSE_APPLY						= 9, //拒绝申请
		EXIT_SCHOOL						    = 10, //玩家退出学校
		KICK_OUT						    = 11, //踢出学校
		SUCEED_INTO_SCHOOL					= 12, //我已经成功加入某个学校
		BE_KICK_OUT_SCHOOL					= 13, //我已经被踢出学校
		LOOK_POSITIONS						= 14, //查看职位列表
		POSITION_MEMBER_LIST				= 15, //查看职位成员列表
		SET_POSITION						= 16, //任命
		CHANGE_POSITION_NAME				= 17, //改头衔
		CHANGE_SCHOOL_NOTICE				= 18, //改公告
		DONATE_MOMEY						= 19, //捐赠金钱
		UPGRADE_BUILDING					= 20, //升级门派建筑
		CLEAR_BUILDING_CD					= 21, //清楚升级CD
		SCHOOL_SHOP_BUG						= 22, //兑换商店
		ACCUSE_MASTER						= 23, //批斗掌门协议
		CHANGE_SHOW_SCHOOL					= 24, //下发同门服
		GOTO_SCHOOL_SCENE					= 25, //进入门派场景
		WORSHIP_OPEN						= 26, //打开祭拜页面
		WORSHIP_START						= 27, //开始祭拜
		WORSHIP_GET							= 28, //获得祭拜奖励
		GUILD_RENAME					    = 29, //修改门派名
	}

 	public enum TASKMESSAGE // 主消息处理回复标识.
	{
		Task_None			= 100, //任务返回
		/// <summary>
		/// TASKINFO is 0, and 1, 2, 5, 10 and 11 are unassigned.
		/// </summary>
		TASKINFO   			= 0, //普通任务信息
		ACCEPTTASK   			= 3, //接取任务
		SUBMITTASK   			= 4, //交任务
		COMPLETETASKDIALOG   	= 6, //完成对话任务
		COMPLETETASKMOVE   		= 7, //完成移动任务
		COMPLETETASKGATHERITEM  = 8, //完成收集任务
		FASTSUBMITTASK  = 9, //快速提交任务
		WANTEDINFO  		= 12, //悬赏任务消息
		WANTEDREFRESH  		= 13, //悬赏任务刷新
		WANTEDFAIL  		= 14, //悬赏任务
		THUGGERANSWER  		= 15, //悬赏匪徒回答
		DAILY_INFO  		= 16, //今日任务信息
		DAILY_UPDATE  		= 17, //今日任务刷新
		DAILY_SUBMIT  		= 18, //今日任务提交
	}

   	public enum HUASHANMESSAGE // 华山论剑
	{
    /// <summary>
    /// Values 5, 6 and 8 to 12 are unused, so HUASHANASKBATTLE at 13 leaves a gap.
    /// </summary>
    HuaShan_None = 100,     
		HUASHANINFO	        	= 1, //华山论剑信息
		HUASHANBATTLE       	= 2, //华山论剑battle消息
		HUASHANREW          	= 3, //华山论剑奖励
		HUASHANHITED        		= 4, //华山论剑被hit
		HUASHANADDTIME          = 7, //华山论剑加时间
		HUASHANASKBATTLE        = 13, //排名靠前玩家挑战
	}
   
    public enum HERO_ROAD_MSG //英雄之路 
	{
		/// <summary>
		/// INFO = 0 also appears in DRAWMESSAGE. Each enum is separate, so the same name is
		/// distinguished only by its enum type.
		/// </summary>
		INFO = 0,     //英雄之路信息
		BUY=1,        //购买英雄之路
		REWARD=2,           //获得奖励
		PUSH = 3,
	} 
     
 public enum DRAWMESSAGE //运营活动消息
	{
    		INFO = 0,     //抽奖信息  
    		/// <summary>
    		/// FreeRmbDraw and FreeMoneyDraw have identical comments, but they are separate codes,
    		/// 1 and 2.
    		/// </summary>
    		FreeRmbDraw=1,   //领取银币免费祈福
    		FreeMoneyDraw=2,    //领取银币免费祈福
    		VipDraw=3,         //vip祈福
    		NotFree=4,         //非vip祈福
        GetVipDrawInfo=5,      // vip结算信息
	} 
 }
