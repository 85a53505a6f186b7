// Command and sub-command names the callers use; the numbers are those of GAMEMESSAGE (GAME_MSG.cs).

public enum MainCmdDefine // GAMEMAINCMD, as GameSocket dispatches them
{
	/// <summary>
	/// Values are not contiguous: 34 and 50 to 58 have no name here, and HUASHAN is 59.
	/// </summary>
	LOGIN = 10, PROMPT = 11, SCENE = 12, ROLE = 13, FRIEND = 14, PACKAGE = 15, STRENGTHEN = 16, SHOP = 17,
	EMAIL = 18, ANTIADDICTION = 19, BATTLE = 20, SKILL = 21, RANK = 22, BLACKANDWHITE = 23, PARTNER = 24,
	JH = 25, WORLDBOSS = 26, ACHIEVEMENT = 27, RAID = 28, RAID_SCENE = 29, TASK = 30, HUNTING = 31,
	FESTIVAL = 32, DAILYINFO = 33, SHIP = 35, HOLE = 36, LOGINREWARD = 37, KNIFE = 38, MAGIC = 39,
	BEGININFO = 40, QUESTION = 41, MAINOPERATE = 42, SECRET = 43, SCHOOL_LESSON = 44, SCHOOL = 45,
	GUILDBOSS = 46, MOUNT = 47, HEROROAD = 48, DRAW = 49, HUASHAN = 59,
}

public enum ROLE // ROLEMESSAGE
{
	/// <summary>
	/// Numbers are sparse, so a number without a name here is not handled by name.
	/// </summary>
	ROLE_INFO = 1, ROLE_UPDATE_EXP = 2, ROLE_BATTLESHOW_SET = 3, ROLE_BATTLESHOW_GET = 4, ROLE_CLOTH_GET = 6,
	ROLE_CLOTH_BUY = 7, ROLE_CLOTH_CHANGE = 8, ROLE_HOOK_INFO = 11, ROLE_HOOK_REFRESH = 12, ROLE_HOOK_REWARD = 13,
	ROLE_PAY = 21, ROLE_VIP_GET = 22, ROLE_VIP_GETSELF = 23, ROLE_GET_PLAYER = 30, ROLE_RENAME = 31,
	ROLE_SOULINFO = 35, ROLE_SOUL_UPGRADE = 36, ROLE_MONSTER_INFO = 37,
}

public enum RaidMessageSubType // RAIDMESSAGE (OnMessage), then RAIDSCENEMESSAGE (OnSceneMessage)
{
	/// <summary>
	/// The first group is RAIDMESSAGE and the second RAIDSCENEMESSAGE, so values repeat (JOINTEAM
	/// and RAIDLIST are both 3). A value means something only together with its main command, and a
	/// switch on this type cannot list both as cases.
	/// </summary>
	CREATETEAM = 0, FASTENTER = 1, INVITE = 2, JOINTEAM = 3, KICK = 4, TEAMLIST = 5, RECRUIT = 6,
	FRIENDINVITELIST = 7, LOCK = 8, UNLOCK = 9, LOCKLIST = 10, EXITTEAM = 11, DISMISSTEAM = 12, GETINVITE = 13,
	OUTTEAM = 14, RECRUITENTER = 15, PREPARE = 16,
	RAIDLIST = 3, RAIDOPEN = 4, RESURGENCE = 5, RAIDSCORE = 6, CLICKCARD = 7, PASSREWARD = 8, BOSSINFO = 9,
}

public enum WorldBossSubTitle // WORLDBOSS
{
	WorldBossInto = 1, WorldBossInfo = 2, PlayerWorldBossInfo = 3, WorldBossSettle = 4, WorldBossReady = 5,
	WorldBossBonuses = 7, ActiveBossInfo = 8, ActiveBossOver = 10, NianshouInfo = 11, NianshouAttack = 12,
	NianshouWrath = 14, NianshouGetBox = 15,
}

/// <summary>
/// These are main commands, matching MainCmdDefine: 15 is PACKAGE and 26 is WORLDBOSS.
/// </summary>
public enum MsgID { MSGID_ITEM = 15, MSG_ACTIVITY = 26 } // ITEM_MESSAGE, WORLDBOSS
/// <summary>
/// Shared names keep the numbers of WorldBossSubTitle. WorldBossBattleEnd = 6 has no name there.
/// </summary>
public enum MsgSubID { WorldBossInto = 1, WorldBossBattleEnd = 6, WorldBossBonuses = 7 } // WORLDBOSS
public enum ItemMsgSubId // ITEM_MESSAGE
{
	MSGID_GET_BAG_INFO = 0, MSGID_USE_ITEM = 1, MSGID_SELL_ITEM = 2, MSGID_SORT_ITEM = 3, MSGID_ADD_BAGSIZE = 4,
	MSGID_MAKE_ITEM = 12,
}
public enum ITEM_SUB_ID // ITEM_MESSAGE
{
	ITEM_SUB_BAG_INFO = 0, ITEM_SUB_USE = 1, ITEM_SUB_SELL = 2, ITEM_SUB_SORT = 3, ITEM_SUB_OPEN_BAG_SIZE = 4,
	ITEM_SUB_ADD_ITEM = 5, ITEM_SUB_DELETE = 6, ITEM_SUB_MONEY_INFO = 7, ITEM_SUB_MAKE = 12,
}

// Passed as int without a cast, so constants rather than enums.
public static class EProtocol { public const int PRO_FRIEND = 14; } // HAOYOUMESSAGE
public static class REQUEST_LIST { public const int EQUIP = 16; } // STRENGTHENMESSAGE
public static class SEND_LIST // STRENGTHEN_MESSAGE
{
	public const int gemTrans = 10, gemComp = 11, equipInit = 29, strengthen = 31, refine = 32, mosaic = 34;
}
public static class CS_PackNameId // PAIHANG_MESSAGE; ROLEMESSAGE.OTHER_ROLE_INFO
{
	/// <summary>
	/// 1 and 2 belong to PAIHANG_MESSAGE, and 30 to ROLEMESSAGE.
	/// </summary>
	public const int CS_RankLst_Read = 1, CS_SchoolRankLst_Read = 2, CS_RoleInfo_View = 30;
}
/// <summary>
/// Main commands: 13 is ROLE and 22 is RANK in MainCmdDefine.
/// </summary>
public enum RequestState { REQUEST_ROLE_INFO = 13, REQUEST_GETPAIHANG = 22 } // ROLEMESSAGE, PAIHANGMESSAGE

/// <summary>
/// Two main commands in one enum: 20 is battle and 29 is the raid scene.
/// </summary>
public enum ProtocalType { SMSG_Battle = 20, CMSG_Misc_RequestBack = 29 } // BATTLE_MESSAGE, RAIDSCENEMESSAGE
public enum BattleSMsgType // BATTLE_MESSAGE
{
	SMSG_Battle = 1, SMSG_Battle_Partner_Effect = 6, SMSG_Battle_Partner_Auto = 10, SMSG_Battle_Again = 12,
	SMSG_Battle_Again_Complete = 14,
}
public enum InstanceSMsgType { SMSG_Instance_BossBattle = 9 } // BATTLE_MESSAGE.RAIDBATTLE
public enum ESendEntry // BATTLE_MESSAGE.BATTLEEND; RAIDSCENEMESSAGE.ENTERRAID, ENTERRAID2
{
	ND_ED_DUNGEONENTERID = 1, ND_ED_WANNAGOIMMEDIATEBATTLEAEND = 7, ND_ED_ENTERRAIDANDCHECKMONSTERTHROE = 11,
}

/// <summary>
/// 32 is FESTIVAL and 40 is BEGININFO in MainCmdDefine.
/// </summary>
public enum PROTOCOL_TYPE { GS_FESTIVAL = 32, GS_BEGIN = 40 } // FESTIVALMESSAGE, BEGIN_MSG
public enum BEGIN_PROTOCOL // BEGIN_MSG
{
	CB_GET_BEGIN_INFO = 0, CB_GET_TOTAL_CHARGE_FIRST = 1, CB_GET_LEVEL_UP = 2, CB_GET_COLLECT_TILE = 3,
	CB_GET_TOTAL_CHARGE = 4, CB_GET_TOTAL_LOGIN = 5, CB_EXCHAGE_ACTIVATION_CODE = 7,
}
public enum FESTIVAL_PROTOCOL // FESTIVAL_MSG
{
	CB_GET_TOTAL_COST_INFO = 5, CB_GET_TOTAL_COST_REWARD = 6, CB_GET_ALL_ACTIVE_INFO = 15, GC_GET_ACTIVE_REWARD = 16,
}

public enum DrawSub // DRAWMESSAGE
{
	out_drawinfo = 0, out_freermbdraw = 1, out_freemoneydraw = 2, out_vipdraw = 3, out_notfreedraw = 4,
	out_getvipdrawinfo = 5,
}

public enum ClientToServerPacketID { C2S_Skill_Message = 21 } // SKILLMESSAGE
public enum ClientToServerSkillPacketID // SKILL_MESSAGE
{
	C2S_LearnSkill = 0, C2S_UpSkill = 1, C2S_GetSkillList = 2, C2S_HoldSkill = 3, C2S_UndoSkill = 6,
	C2S_MoveIconPos = 7,
}

public enum RECV_SUB // PROMPT_MESSAGE
{
	RESP_SUB_WorldChat = 1, RESP_SUB_MenpaiChat = 2, RESP_SUB_TeamChat = 3, RESP_SUB_GmCmd = 11,
	RESP_SUB_Event_Msg = 90,
}
public enum MessageIdDefine { MSG_SERVERCHAT = 11 } // SYSTEMPROMPT
public enum ChatType { ALLMAP_CHAT = 1, MENPAI_CHAT = 2, MSG_GM = 11 } // PROMPT_MESSAGE

/// <summary>
/// 44 is SCHOOL_LESSON in MainCmdDefine.
/// </summary>
public enum OpCode { SchoolLessonMessage = 44 } // SCHOOLLESSONS
public enum ActionId { ACTION_GETVIPINFO = 13 } // ROLEMESSAGE
public enum SubCmdActionId { enSubCmd_VIPInfo = 23 } // ROLEMESSAGE.VIP_MY_INFO
public enum AtcType { ACT_MAIL = 18 } // EMAILMESSAGE
public enum MailVoidType { EGET = 0, EDEL = 1, EGETITEM = 3, EREAD = 4 } // EMAIL_MESSAGE

namespace ProtoDll
{
	/// <summary>
	/// 12 is SCENE in MainCmdDefine.
	/// </summary>
	public enum MAIN_CMD { GAME = 12 } // SCENE_MESSAGE
	public enum GAME_SCENE_SERVICE // SCENE_MESSAGE
	{
		PLAYERMOVE = 1, LOADSCENE = 2, PLAYERENTER = 3, PLAYERLEAVE = 4, SWITCHSCENE = 5, OTHERPLAYERLOCATE = 6,
		MONSTERINFO = 7, MONSTERREMOVE = 8, CHANGECLOSE = 9, PLAYERCHANGECLOTH = 10, LOADINGOTHERPLAY = 11,
		HUNTINGADDBOX = 12, HUNTINGDELETEBOX = 13, SCHOOLCHANGE = 14, SCENEPLAYERTITLECHANGE = 15, HORSECHANGE = 16,
	}
}

namespace SocketCommon
{
	public enum AchieveSubMsg // ACHIEVEMENT_MSG
	{
		ACHIEVE_MSG_SUB_GETINFO = 1, ACHIEVE_MSG_SUB_NEW = 2, ACHIEVE_MSG_SUB_EQUIP = 4, ACHIEVE_MSG_SUB_LEVELUP = 5,
	}
}

namespace Client
{
	/// <summary>
	/// 23 and 33 match BLACKANDWHITE and DAILYINFO in MainCmdDefine.
	/// </summary>
	public enum Code { BlackAndWhite = 23, Daily = 33 } // BLACKANDWHITE, DAILYMESSAGE
	public enum BlackAndWhiteMessageCode // BLACKANDWHITE
	{
		BlackAndWhiteReadyTime = 0, BlackAndWhiteInto = 1, BlackAndWhiteStart = 2, BlackAndWhiteState = 3,
		/// <summary>
		/// BlackAndWhiteState and BlackAndWhiteChange are both 3. Enum.ToString on 3 may give
		/// either name, and a switch can hold only one of them.
		/// </summary>
		BlackAndWhiteChange = 3, BlackAndWhiteXuanZhan = 4, BlackAndWhiteExit = 6, PlayerNum = 7, Jifen = 8,
		BlackAndWhiteEnd = 9, Win = 10, BlackAndWhiteLink = 11, BlackAndWhiteBattleEnd = 12, End = 13, DailyOn = 20,
	}
	public enum DailyMessageCode // DAILYMESSAGE
	{
		DailyInfo = 1, DailyGetRew = 2, DailyUp = 3, DailyOpen = 4, HuangjinwuData = 20, HuangjinwuUse = 21,
	}
	public static class PacketDefine
	{
		/// <summary>
		/// 38 matches KNIFE in MainCmdDefine.
		/// </summary>
		public enum CS_PACKET_DEFINE { CS_PACKET_MAN_KNIVES = 38 } // KNIFE_MESSAGE
		public enum C_MSG // KNIFE_MESSAGE
		{
			C_MSG_KNIFE_MANOPEN = 1, C_MSG_KNIFE_MANSTART = 2, C_MSG_KNIFE_MANSTOREREWARD = 3,
			C_MSG_KNIFE_MANADDCOUNT = 4, C_MSG_KNIFE_MANSAVEDATA = 5,
		}
		public enum EM_KNIFE_TYPE { KNIFE_GOLD = 1 } // rank list kind: silver first
	}
	/// <summary>
	/// 25 matches JH in MainCmdDefine.
	/// </summary>
	public enum GameWorldProtocol { JIANGHU_CHALLENGE = 25 } // JIANGHUMESSAGE
	public enum EnumJianghu { E_GET_ALL = 1, E_RESET = 2, E_CHALLENGE = 3, E_ASKJIANGHU = 5 } // JH_MESSAGE
}

// Namespaces that using lines name and that hold nothing of their own.
namespace Common { }
namespace SocketHandle { }
namespace HeroClient { }
namespace E7 { }
namespace GameCmd { }
namespace Phantom { }
