// State and kind names the callers use.

// Mail (EmailHandle); a state of 1 marks an unread mail or an unclaimed attachment.
public enum ReadState { READ = 0, UNREAD = 1 }
public enum AffixState { BLANK = 0, NOT_EXTRACTED = 1, HAVE = 2 }
public enum DeleteState { SUCESS = 1 }
public enum ExplorerState { NOT_EXIST = 0, MAIL_EXIST = 1, AFFIX_NOT_EXIST = 2, HAVE_EXTRACTED = 3, BAG_FULL = 4 }

public enum MENU_LEFT_BTN { SYSTEM = 0, CONNECT = 1, PP_CENTER = 2, UPDATE_ANC = 3 }
public enum SceneLESSONNode { SECNCELESSION = 34 } // scene id of the school lesson map (its row in scene.csv); nothing in src shows it

// Counts for GameSocket.GetByteLenght's first argument.
public static class TypeMark { public const int Short = 1; }
public static class TYPE { public const int NONE = 0, INT = 2; } // INT: the two ints of SendBattleWorldBoss

namespace Client
{
	public enum WANTEDQUESTSTATE { NONE = 0, ACCEPTED = 1, COMPLETED = 2, FINISH = 3 } // 3: given up (TaskHandle)
	public enum NoviceGuideState { Touch_Npc_1 = 0, Choose_Finish_2 = 1, Choose_Menu_1 = 2, Win_Fight_1 = 3 } // UIGameNoviceGuide.InitData keys
	public static class RewardType { public const int GE_GONG = CollectRewardHandle.DEFAULT, BI_XUE = CollectRewardHandle.NIANSHOU; }
	public enum profession { FIREARMS = 1, MAGIC = 2, SWORDSMAN = 3, NINJA = 4 } // ConversionState.GetRoleJob
	public enum enumJiangHuReset { JIANGHU_RES_NOTSTART = 0, JIANGHU_RES_SUCCESS = 1, JIANGHU_RES_NOTENOUGH = 2, JIANGHU_RES_FULL = 3, JIANGHU_RES_HALFWAY = 4 }
	public enum enumSucState { E_SUC = 1 }
}
