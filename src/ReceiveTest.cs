/*
 * Relays server events to the UI on Unity's frame loop. Producers such as PromptMessage call
 * LockMsgMethod, which puts a ReceiveState on a static queue under a lock. In LateUpdate, and only
 * once the main-interface or update-anchor handle exists on the anchor object, the queue is moved
 * into a local buffer while locked. Each state is then handed to the component on
 * MainScript.GetAnchor that owns that feature, usually through its ReceiveData(state). Two states,
 * NewSkillBar and NewDaily, are delayed through newQueue and a coroutine that waits until no
 * battle is running.
 */
using UnityEngine;
using System.Collections;

public class ReceiveTest : MonoBehaviour
{


    private static readonly object syncRoot = new object();

    /// <summary>
    /// Static, so code without a reference to this component can post states. It is created in
    /// Start, so LockMsgMethod assumes this component's Start has already run.
    /// </summary>
    public static Queue m_stateQueue;   //每个状态维护一个队列

    /// <summary>
    /// Holds the states that open a panel (NewSkillBar, NewDaily) until ShowNewPanel can show them
    /// outside battle.
    /// </summary>
    public Queue newQueue;
    ReceiveState currentState;

	/// <summary>
	/// A main-thread-only buffer. States are copied here so the lock on m_stateQueue is held only
	/// while moving items, not while UI handlers run.
	/// </summary>
	Queue finalQueue;
    void Start()
    {
        Debug.Log("初始化服务器数据转发器");
        m_stateQueue = new Queue();
		
        newQueue = new Queue();
 
        currentState = ReceiveState.None;
		
		finalQueue = new Queue();
    }
    /// <summary>
    /// Runs after every Update, so states posted during this frame's Update are dispatched in the
    /// same frame.
    /// </summary>
    void LateUpdate()
    {
        // Until the anchor carries one of these two handles, nothing is dispatched. Posted states
        // are not lost; they stay in m_stateQueue for a later frame.
        if (MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>() == null
           && MainScript.GetAnchor.GetComponent<UpdateAncHandle>() == null)
        {
            return;
        }
		// Every pending state is moved at once under the same lock LockMsgMethod takes. A state
		// posted while the loop below runs stays in m_stateQueue and is handled next frame.
		lock (m_stateQueue.SyncRoot)
        {
			
            while (m_stateQueue.Count > 0)
			{
				finalQueue.Enqueue(m_stateQueue.Dequeue());
			}
        }
		
        while(finalQueue.Count>0)
        {
            // LockMsgMethod stores each ReceiveState boxed. It is unboxed as int and cast back,
            // which relies on the enum having int as its underlying type.
            currentState = (ReceiveState)(int)finalQueue.Dequeue();
            Debug.Log("服务器转发器收到状态:" + currentState);
            switch (currentState)
            {
			    // Disconnection handling depends on context: in battle, or when IsInter() is
			    // false, a prompt is shown and the game returns to the login UI. Otherwise the
			    // login handle's disconnect panel coroutine runs on this component.
			    case ReceiveState.BreakLine:
                    Debug.Log("与服务器断线！");					
					if(BattleHandle.m_bBattleState || MainScript.GetInstance.IsInter() == false)
					{
						MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptWindow("您与服务器断开连接!",null, null);
						MainScript.GetInstance.ReturnLoginUI();
					}
					else
					{	
	                    StartCoroutine(MainScript.GetAnchor.GetComponent<GameLoginHandle>().OpenLoginBreakLinePanel());
					}
                    break;
                // Login data is reset only when a LoginPanel child is present on the anchor;
                // otherwise the state has no effect.
                case ReceiveState.LoginBreakLine:
                    if (MainScript.GetAnchor.transform.FindChild("LoginPanel")!= null)
                    {
                        MainScript.GetAnchor.transform.GetComponent<GameLoginHandle>().InitDate();
                    }
                    break;
                //战斗						
                case ReceiveState.Initation:
				case ReceiveState.BattleFail:
                case ReceiveState.BattleRoundStart:
                case ReceiveState.BattleInfo:
                case ReceiveState.BattleResult:
                case ReceiveState.BattleParent:
				case ReceiveState.ImmediatelyBattleEnd:
				case ReceiveState.Battle_Buff_List:
				case ReceiveState.Battle_Partner_Auto:
				
                    MainScript.GetAnchor.GetComponent<BattleHandle>().ReceiveData(currentState);
                    break;
					//登陆相关
				case ReceiveState.Login_UserLoginVerify:
				case ReceiveState.Login_GameServers:
				case ReceiveState.Login_CreateRole:
				case ReceiveState.Login_ChooseServer:
				case ReceiveState.Login_HeartbeatPackage:
				case ReceiveState.Login_LogoffNotification:
                case ReceiveState.Login_VersionVerification:
                case ReceiveState.UpdateAnc:
                case ReceiveState.Login_GameSocketFail:
					MainScript.GetAnchor.GetComponent<GameLoginHandle>().ReceiveData(currentState);
					break;
				//人物属性相关
				case ReceiveState.NewRoleInfo:
				case ReceiveState.HookInfo:
				case ReceiveState.HookRefresh:
				case ReceiveState.HookRew:
				case ReceiveState.GetVipInfo:
				case ReceiveState.VipInfo:
				case ReceiveState.GetOtherPlayerInfo:
				case ReceiveState.Pay_Menoy:
				case ReceiveState.ClothesInfo:
				case ReceiveState.ClothesBuy:
				case ReceiveState.ClothesWear:
				case ReceiveState.RoleRename:
                case ReceiveState.SoulInfo:
                case ReceiveState.SoulUpgrade:
                case ReceiveState.RoleMonsterInfo:
					MainScript.GetAnchor.GetComponent<RolePropertyHandle>().ReceiveData(currentState);
					break;
				//新手相关
                case ReceiveState.NewBegin:
                case ReceiveState.BeginAllInfo:
			    case ReceiveState.BeginFirstCharge:
				case ReceiveState.BeginLevelup:
				case ReceiveState.BeginSkill:
				case ReceiveState.BeginTotalCharge:
				case ReceiveState.BeginTotalLogin:
				case ReceiveState.ExchangeActivationCode:
					MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().ReceiveData(currentState);
					break;
				case ReceiveState.DailyInfo:
				case ReceiveState.DailyGetRew:
				case ReceiveState.DailyUp:
				case ReceiveState.HuangjinwuData:
				case ReceiveState.HuangjinwuUse:
					MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().ReceiveData(currentState);
					break;
				//小猴子相关
				case ReceiveState.KnifeOpenWindow:
				case ReceiveState.KnifeStartGame:
				case ReceiveState.KnifeGetReward:
				case ReceiveState.KnifeAddCount:
					MainScript.GetAnchor.GetComponent<UIDailyKnifeHandle>().ReceiveData(currentState);
					break;
				//登陆送红包
				case ReceiveState.LoginRewardInit:
				case ReceiveState.LoginRewardGet:
					MainScript.GetAnchor.GetComponent<LoginRewardsHandle>().ReceiveData(currentState);
					break;
				//在线奖励
				case ReceiveState.OnlineHandle:
				case ReceiveState.OnlineRew:
					MainScript.GetAnchor.GetComponent<UIOnline>().ReceiveData(currentState);
					break;
				//护商相关
				case ReceiveState.ShipInfo:
				case ReceiveState.ShipHeShen:
				case ReceiveState.ShipRun:
				case ReceiveState.ShipFastRun:
				case ReceiveState.ShipReashTime:
				case ReceiveState.ShipFinish:
					MainScript.GetAnchor.GetComponent<UIShipGame>().ReceiveData(currentState);
					break;
				//华山论剑
				case ReceiveState.HuaSHanInfo:
				case ReceiveState.HuaSHanBattle:
				case ReceiveState.HuaShanRew:
				case ReceiveState.HuaShanAddTime:
				case ReceiveState.HuaShanAskBattle:
					MainScript.GetAnchor.GetComponent<UIHuaShan>().ReceiveData(currentState);
					break;
				//邮件相关
				case ReceiveState.EmailInit:
				case ReceiveState.EmailDel:
				case ReceiveState.EmailGet:
				case ReceiveState.EmailExtract:
				case ReceiveState.EmailRead:
				case ReceiveState.NewGetEmail:
					MainScript.GetAnchor.GetComponent<EmailHandle>().ReceiveData(currentState);
					break;
				//系统提示信息
                case ReceiveState.SystemPrompt:
                    Debug.Log("推送接收到系统提示");
                    MainScript.GetAnchor.GetComponent<UIGamePromptHandle>().ShowPromptMessage();
                    break;
                // The state is put on newQueue rather than shown at once, and a new ShowNewPanel
                // coroutine is started for it. The panel opens only when no battle is running.
                case ReceiveState.NewSkillBar:
                    newQueue.Enqueue(ReceiveState.NewSkillBar);
                    StartCoroutine(ShowNewPanel());
                    break;
                case ReceiveState.NewDaily:
                    newQueue.Enqueue(ReceiveState.NewDaily);
                    StartCoroutine(ShowNewPanel());
                    break;
				//人物技能
				case ReceiveState.MoveLearn:
				case ReceiveState.MoveUpgrade:
				case ReceiveState.MoveList:
				case ReceiveState.EquipMove:
				case ReceiveState.NewSkill:
				case ReceiveState.Discharge:
				case ReceiveState.MoveDrag:
                    {
                        MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().ReceiveData(currentState);
                    }
					break;
				//背包相关
				case ReceiveState.NewResource:
				case ReceiveState.NewItem:
				case ReceiveState.MakeItem:
				case ReceiveState.UseItem:
				case ReceiveState.SortItem:
				case ReceiveState.SellItem:
				case ReceiveState.OpenBagSize:
					MainScript.GetAnchor.GetComponent<UIGameBagHandle>().ReceiveData(currentState);
					break;
				//聊天相关
				case ReceiveState.NewChatInfo:
                    MainScript.GetAnchor.GetComponent<UIGameChatHandle>().ChatUIShow();
                    MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowChatInfo(1);
					break;
                case ReceiveState.NewSchoolInfo:
                    MainScript.GetAnchor.GetComponent<UIGameChatHandle>().ChatUIShow();
                    MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ShowChatInfo(2);
					break;
                // Team chat is shown by the raid handle, which reads PromptMessage.m_raidChatList.
                case ReceiveState.NewRiadChatInfo: 
                    MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().showRaidChat();
                    break;
				//武将相关
				case ReceiveState.NewPartner:
				case ReceiveState.PartnerInfo:
				case ReceiveState.IntimacyLevelup:
				case ReceiveState.InvitePartner:
				case ReceiveState.TrainPartner:
				case ReceiveState.SavePartner:
				case ReceiveState.InheritPartner:
				case ReceiveState.ActiveSkill:
				case ReceiveState.GotoBattle:
				case ReceiveState.HaveRest:
				case ReceiveState.MakeDrug:
				case ReceiveState.UpPartner:
                    {
                        MainScript.GetAnchor.GetComponent<UIGamePartnerHandle>().ReceiveData(currentState);
                    }
					break;
				//好友聊天
                case ReceiveState.NewFriend:
                case ReceiveState.ChatTip:
				case ReceiveState.Apply_Haoyou:
				case ReceiveState.HaoYouInit:
				case ReceiveState.Agree_refuse:
				case ReceiveState.Random_HaoYou:
                case ReceiveState.Delete_HaoYou:
                case ReceiveState.PullIn_BlackList:
				case ReceiveState.Out_BlackList:
				case ReceiveState.Refurbish_HaoYou:
				case ReceiveState.StrangerChat:
                    {
                        MainScript.GetAnchor.GetComponent<UIHaoYouHandle>().ReceiveData(currentState);
                    }
					break;
				//武学心法
				case ReceiveState.MagicInfo:
				case ReceiveState.XinfaHandle:
				case ReceiveState.HuigenHandle:
				case ReceiveState.LiantiHandle://炼体武道
                    {
                        MainScript.GetAnchor.GetComponent<UIMagic>().ReceiveData(currentState);
                    }
					break;
				//成就称号相关
				case ReceiveState.AchieveAll:
				case ReceiveState.NewAchieve:
				case ReceiveState.TitleEquip:
				case ReceiveState.TitleLevelup:
                    {
                        MainScript.GetAnchor.GetComponent<UIGameAchievementHandle>().ReceiveData(currentState);
                    }
					break;
				case ReceiveState.WORLDBOSSINFO:
				case ReceiveState.WORLDBOSSPLAYERINFO:
				case ReceiveState.WORLDBOSSSETTLE:
				case ReceiveState.WORLDBOSSREADY:
				case ReceiveState.WORLDBOSSBUFF:
                 case ReceiveState.TIPS:
                    {
					    MainScript.GetAnchor.GetComponent<UIGameWorldBossHandle>().ReceiveData(currentState);
                    }
					break;

                case ReceiveState.ACTIVE_BOSS_INFO:
                case ReceiveState.ACTIVE_BOSS_OVER:
                    MainScript.GetAnchor.GetComponent<ChristmasBossHeadHandle>().ReceiveData(currentState);
                    break;
				//过年boss相关
				case ReceiveState.NianshouAttack:
				case ReceiveState.NianshouWrath:
				case ReceiveState.NianshouGetBox:
                    {
                        MainScript.GetAnchor.GetComponent<NianShouHandle>().ReceiveData(currentState);
                    }
					break;
				//cehiqipao
				case ReceiveState.BlackAndWhiteInto:
				case ReceiveState.BlackAndWhiteState:
				case ReceiveState.BlackAndWhiteUpdateTime:
				case ReceiveState.BlackAndWhiteStart:
				case ReceiveState.BlackAndWhiteXuanZhan:
				case ReceiveState.BlackAndWhitePlayerNum:
				case ReceiveState.BlackAndWhiteJifen:
				case ReceiveState.BlackAndWhiteEnd:
                case ReceiveState.BlackAndWhiteWin:
                case ReceiveState.BlackAndWhiteLink:
                case ReceiveState.BlackAndWhiteSellet:
                case ReceiveState.DailyOn:
                    {
                        MainScript.GetAnchor.GetComponent<UIBlackAndWhite>().ReceiveData(currentState);
                    }
					break;
				//洞穴探险
				case ReceiveState.HoleInit:
				case ReceiveState.HoleThrow:
				case ReceiveState.HoleRemoveTime:
				case ReceiveState.HoleOrigin:
				case ReceiveState.HoleGetReward:
				case ReceiveState.TimeEnd:
					MainScript.GetAnchor.GetComponent<HoleAdventureHandle>().ReceiveData(currentState);
					break;
				//运营活动
				case ReceiveState.NewOperate :
                    {
                        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ReceiveData(currentState);
                    }
					break;
                case ReceiveState.ActivePush:
                    {
                        MainScript.GetAnchor.GetComponent<UIGameMainInterfaceHandle>().ReceiveData(currentState);
                    }
                    break;
                //排行相关
				case ReceiveState.GradeRank:
				case ReceiveState.SchoolRank:
                    {
                        MainScript.GetAnchor.GetComponent<PaiHangHandle>().ReceiveData(currentState);
                    }
					break;
				//场景相关
				case ReceiveState.LoadScene:
				case ReceiveState.SceneRoleMove:			
				case ReceiveState.SceneCreateRole:		
				case ReceiveState.SceneRoleLeave:		
				case ReceiveState.SwitchScene:		
				case ReceiveState.MonsterInto:		
				case ReceiveState.MonsterRemove:		
				case ReceiveState.SceneOtherPlayer:
				case ReceiveState.SceneRoleLocate:
				case ReceiveState.SceneRoleChangeCloth:
				case ReceiveState.SceneRoleChangeSchool:
                case ReceiveState.TitleChange:
                case ReceiveState.HorseChange:
					MainScript.GetAnchor.GetComponent<GameRoleInfoHandle>().ReceiveData(currentState);
					break;
				//主线任务相关
				case ReceiveState.TaskInfo:
				case ReceiveState.TaskAccep:
				case ReceiveState.TaskCompleted:
				case ReceiveState.TaskSum:
				case ReceiveState.WantedInfo:
				case ReceiveState.WantedRefresh:
				case ReceiveState.WantedFail:
				case ReceiveState.ThuggerAnswer:
				case ReceiveState.TaskDailyInfo:
				case ReceiveState.TaskDailyUpdate:
				case ReceiveState.TaskDailySubmit:
					MainScript.GetAnchor.GetComponent<TaskHandle>().ReceiveData(currentState);
					break;
				//boss组队相关
				case ReceiveState.CreateTeam:
				case ReceiveState.FastEnter:
				case ReceiveState.RaidInvite:
				case ReceiveState.GetInvite:
				case ReceiveState.JoinTeam:
				case ReceiveState.RaidKick:
				case ReceiveState.RaidTeamList:
				case ReceiveState.OutTeam:
				case ReceiveState.RaidLock:
				case ReceiveState.RaidUnlock:
				case ReceiveState.RaidLockList:
				case ReceiveState.RaidExitTeam:
				case ReceiveState.DismissTeam:
				case ReceiveState.FriendInviteList:
				case ReceiveState.RecruitEnter:
				case ReceiveState.ChangePrepare:
					MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().ReceiveData(currentState);
					break;
				//boss副本相关
				case ReceiveState.RaidOpen:
				case ReceiveState.RaidScore:
				case ReceiveState.PassReward:
				case ReceiveState.RaidClickCard:
				case ReceiveState.MonsterState:
				case ReceiveState.Resurgence:
				case ReceiveState.BossInfo:			
				case ReceiveState.OpenRiadWindow:				
					MainScript.GetAnchor.GetComponent<UIGameRaidHandle>().ReceiveSceneData(currentState);
					break;
				
				
				//狩猎相关
				case ReceiveState.HuntingReady:
				case ReceiveState.HuntingEnter:
				case ReceiveState.HuntingRefreshPeople:
				case ReceiveState.HuntingRefreshTime:
				case ReceiveState.HuntingCollect:
				case ReceiveState.HuntingRefreshReward:
				case ReceiveState.HuntingRefreshPlayer:
				case ReceiveState.HuntingEnd:
				case ReceiveState.HuntingDeadTips:
				case ReceiveState.HuntingChallenge:
				case ReceiveState.HuntingPickBox:
				case ReceiveState.HuntingAddHealth:
				case ReceiveState.HuntingAddBox:
				case ReceiveState.HuntingDeleteBox:
					MainScript.GetAnchor.GetComponent<UIHuntingHandle>().ReceiveData(currentState);
					break;
				case ReceiveState.JhResponse:
				case ReceiveState.JhOpen:
				case ReceiveState.Jhreset:
				case ReceiveState.JhAskResponse:
					MainScript.GetAnchor.GetComponent<JiangHuChallengeHandle>().ReceiveData(currentState);
					break;
				case ReceiveState.SecretOpen:
				case ReceiveState.SecretGet:
				case ReceiveState.SecretNew:
					MainScript.GetAnchor.GetComponent<Secrethandle>().ReceiveData(currentState);
					break;
				case ReceiveState.BuyShopItem:
				case ReceiveState.BuyBWShopItem:
				case ReceiveState.ShopItemInfo:
					MainScript.GetAnchor.GetComponent<UIGameShopHandle>().ReceiveData(currentState);
					break;
				//春节充值活动相关
				case ReceiveState.FestivalGetReward:
					MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().ReceiveFestivalData(currentState);
					break;
				case ReceiveState.startSmashEgg:
				case ReceiveState.smashOneEgg:
				case ReceiveState.smashEggEnd:
					MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().ReceiveFestivalData(currentState);
					break;
				case ReceiveState.TotalCostInfo:
				case ReceiveState.TotalCostReward:
				case ReceiveState.TotalCostPush:
				case ReceiveState.Is_Get_Reward:
					MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().ReceiveFestivalData(currentState);
					break;
				//公会技能相关
				case ReceiveState.GuildSkill:
				case ReceiveState.GuildSkillUp:
					MainScript.GetAnchor.GetComponent<GuildSkillHandle>().ReceiveData(currentState);
					break;
				case ReceiveState.SpringRewardPush:
				case ReceiveState.SpringGetReward:
				case ReceiveState.SpringActiveEnd:
					MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().ReceiveFestivalData(currentState);
					break;
				//公会boss
				case ReceiveState.GuildBossOpen:
				case ReceiveState.GuildBossPrepare:
				case ReceiveState.GuildBossMessage:
				case ReceiveState.GuildBossMy:
				case ReceiveState.GuildBossAccount:
                    {
                        MainScript.GetAnchor.GetComponent<GuildbossHandle>().ReceiveData(currentState);
                    }
					break;
				//门派信息相关
				case ReceiveState.ActiveAllInfo:
				case ReceiveState.ActiveGetReward:
					MainScript.GetAnchor.GetComponent<UIGameBeginHandle>().ReceiveFestivalData(currentState);
					break;
				case ReceiveState.SchoolList:
				case ReceiveState.SchoolApplyIn:
				case ReceiveState.SchoolApplyInCancel:
				case ReceiveState.CreateSchool:
				case ReceiveState.questSchoolInfo:
				case ReceiveState.questSchoolMenberList:
				case ReceiveState.SchoolApplyList:
				case ReceiveState.SchoolOkApply:
				case ReceiveState.SchoolRefuseApply:
				case ReceiveState.EixtSchool:
				case ReceiveState.KickOutSchool:
				case ReceiveState.SucceedIntoSchool:
				case ReceiveState.questSchoolPosition:
				case ReceiveState.BeKickOutSchool:
				case ReceiveState.SchoolLookPosition:
				case ReceiveState.PositionMemberList:
				case ReceiveState.SchoolSetPosition:
				case ReceiveState.ChangePositionName:
				case ReceiveState.ChangePositionNotice:
				case ReceiveState.DonateMoney:
				case ReceiveState.UpgradeSchool:
				case ReceiveState.questClearSchoolCD:
				case ReceiveState.SchoolShopBuy:
				case ReceiveState.ShowSchool:
				case ReceiveState.GuildRename:
                    {
                        MainScript.GetAnchor.GetComponent<SchoolMainPanelHandle>().ReceiveData(currentState);
                    }
					break;
				//门派讲堂相关
				case ReceiveState.SchoolLessonSurTime:
				case ReceiveState.SchoolLessonImage:
				case ReceiveState.SchoolLessonBuff:
				case ReceiveState.SchoolLessonEnd:
				case ReceiveState.SchoolLessonBox:
				case ReceiveState.SchoolLessonState:
                    {
                        MainScript.GetAnchor.GetComponent<UISchoolLesson>().ReceiveData(currentState);
                    }
					break;
				//门派战
				case ReceiveState.GuildDevelopInfo:
				case ReceiveState.GuildFightInfo:
				case ReceiveState.GuildShowMember:
				case ReceiveState.GuildSetMember:
				case ReceiveState.GuildCountDown:
				case ReceiveState.GuildEnterFlag:
				case ReceiveState.GuildLeaveFlag:
				case ReceiveState.GuildAttackFlag:
				case ReceiveState.GuildCollectWeapon:
				case ReceiveState.GuildResInfo:
				case ReceiveState.GuildPersonalInfo:
				case ReceiveState.GuildSchoolFightEnd:
				case ReceiveState.GuildFlagDown:
					MainScript.GetAnchor.GetComponent<UISchoolFightHandle>().ReceiveData(currentState);
					break;
				//礼拜相关
				case ReceiveState.WorshipOpen:
				case ReceiveState.WorshipStart:
				case ReceiveState.WorshipGet:
					MainScript.GetAnchor.GetComponent<GuildWorshipHandle>().ReceiveData(currentState);
					break;
				
				
				//装备相关
				case ReceiveState.GEM_TRANS:
				case ReceiveState.GEM_COMPOSE:
				case ReceiveState.EQUIP_DRESS:
				case ReceiveState.EQUIP_STRENGTHEN:
				case ReceiveState.EQUIP_REFINING:
				case ReceiveState.EQUIP_INIT:
				case ReceiveState.EQUIP_INLAY:
				case ReceiveState.NewEquip://功能相关
					MainScript.GetAnchor.GetComponent<UIGameStrengthenHandle>().ReceiveData(currentState);
					break;
				//坐骑相关
				case ReceiveState.GetTrain:
				case ReceiveState.GetSoma:
				case ReceiveState.GetHorse:
				case ReceiveState.UpgradeTrain:
				case ReceiveState.UpgradeSoma:
				case ReceiveState.UseHorse:
				case ReceiveState.MountGetReward:
				case ReceiveState.Expire:
					MainScript.GetAnchor.GetComponent<MountHandle>().ReceiveData(currentState);
					break;
				//英雄之路相关
				case ReceiveState.HeroRoadInfo:
				case ReceiveState.HeroRoadBuy:
				case ReceiveState.HeroRoadGetReward:
				case ReceiveState.HeroRoadPush:
					MainScript.GetAnchor.GetComponent<HeroRoadHandle>().ReceiveData(currentState);
					break;
				//抽奖相关
				case ReceiveState.DrawInfo:
				case ReceiveState.DrawItemInfo:
                    
				MainScript.GetAnchor.GetComponent<DrawUI>().ReceiveData(currentState);
					break;
                // Any state without a case is only logged and then dropped, so a new ReceiveState
                // needs a case here to reach its handler.
                default:
                    Debug.Log("error case:" + currentState);
                    break;
            }
        }
    }

    //消息锁
    public static void LockMsgMethod(ReceiveState state)
    {
		lock(m_stateQueue.SyncRoot)
        m_stateQueue.Enqueue(state);
    }

    /// <summary>
    /// Waits one second, then asks the task handle to handle task submission.
    /// </summary>
    IEnumerator taskSum()
    {
        yield return new WaitForSeconds(1);
        MainScript.GetAnchor.GetComponent<TaskHandle>().TaskSumbitHandle();
    }

    /// <summary>
    /// Waits four seconds, then asks the task handle to handle task completion, logging at error
    /// level first.
    /// </summary>
    IEnumerator taskCom()
    {
        yield return new WaitForSeconds(4);
        Debug.LogError("处理任务完成");
        MainScript.GetAnchor.GetComponent<TaskHandle>().TaskCompleteHandle();
    }
    /// <summary>
    /// Outside battle, dequeues pending panel states and opens the matching window, pausing two
    /// seconds after each one. During battle, it waits 0.2 s and restarts itself, checking again
    /// until the battle state clears.
    /// </summary>
    public IEnumerator ShowNewPanel()
    {
        if (BattleHandle.m_bBattleState == false)
        {
            for (int i = 0; i < newQueue.Count; i++)
            {
                ReceiveState state = (ReceiveState)(int)newQueue.Dequeue();
                switch (state)
                {
                    case ReceiveState.NewSkillBar:
                        // The skill bar handler is itself a coroutine, so it is started on this
                        // component rather than called directly.
                        StartCoroutine(MainScript.GetAnchor.GetComponent<UIGameMoveHandle>().New_Skill_Bar_Event());
                        break;
                    case ReceiveState.NewDaily:
                        MainScript.GetAnchor.GetComponent<UIGameDailyHandle>().OpenDayActionWindow();
                        break;
                }
                // The two-second pause spaces consecutive panels, so a skill-bar notice and a
                // daily window do not open in the same frame.
                yield return new WaitForSeconds(2);
            }
        }
        else
        {
            // The retry is a new coroutine, and this one ends. Several NewSkillBar or NewDaily
            // states during one battle each keep their own retry loop going.
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(ShowNewPanel());
        }
    }
}
