/*
 * Loads the game's static data tables from CSV text assets into in-memory lookups that other code
 * reads by key. Every table follows one pattern: a TextAsset field supplies the bytes,
 * CsvImporter.Parser turns them into an array of row objects, and a loop copies each row into a
 * public Dictionary keyed by an id column, logging and skipping any key already present. Awake
 * keeps the object across scene loads and fills a first group of tables at once. A second group
 * and the skill table stay empty until LoginAfterDeafAsset, its iterator twin, or SetSkillAsset is
 * called. Each of these returns early once its sentinel dictionary has entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake marks this GameObject with DontDestroyOnLoad, so the dictionaries filled here persist
/// across scene changes. Each DataBase instance builds and owns its own separate set of tables.
/// </summary>
public class DataBase : MonoBehaviour {

	/// <summary>
	/// Each TextAsset and array pair below feeds one dictionary. The TextAsset holds the CSV bytes.
	/// The array holds every parsed row in file order, including rows whose key was a duplicate and
	/// so never reached the dictionary.
	/// </summary>
	public TextAsset buffAsset;
	/// <summary>
	/// The buff dictionary filled from this array is also the load sentinel for LoginAfterDeafAsset
	/// and LoginAfterDeafAsset1: once it has any entry, both return without touching any table.
	/// </summary>
	private BaseBuffTemplate[] _buff;
	
	public TextAsset artificeAsset;
	private BaseArtificeTemplate[] _artifice;
	
	public TextAsset cueAsset;
	private BaseCueTemplate[] _cue;
	
	public TextAsset formsAsset;
	private BaseFormsTemplate[] _forms;
	
	public TextAsset gemAddAsset;
	private BaseGemAddTemplate[] _gemAdd;
	
	public TextAsset itemAsset;
	private BaseItemTemplate[] _item;
	
    public TextAsset levelupAsset;
	private BaseLevelupTemplate[] _levelup;
	
    /// <summary>
    /// scene, monster, npc, position, task, randomName, daily and refine are loaded by both
    /// LoginBeforDeafAsset and its iterator twin, so they are filled as soon as Awake has run.
    /// </summary>
    public TextAsset sceneAsset;
    private BaseSceneTemplate[] _scene;
	
    public TextAsset meridianAsset;
    private BaseMeridianTemplate[] _meridian;
	//怪物
	public TextAsset monsterAsset;
	private BaseMonsterTemplate[] _monster;
	
	public TextAsset npcAsset;
	private BaseNpcTemplate[] _npc;
	
	public TextAsset partnerAsset;
    private BasePartnerTemplate[] _partner;
	
	/// <summary>
	/// The dictionary built from this array is keyed by m_type rather than an id column, so it
	/// keeps at most one row per type value.
	/// </summary>
	public TextAsset partnerFosterAsset;
	private BasePartnerFosterTemplate[] _partnerFoster;	
	
	public TextAsset playerAsset;
	private BasePlayerTemplate[] _player;
	
	public TextAsset positionAsset;
	private BasePositionTemplate[] _position;
	
	public TextAsset skillAsset;
	private BaseSkillTemplate[] _skill;
	
	public TextAsset storyAsset;
	private BaseStoryTemplate[] _story;
	
	public TextAsset talkaboutAsset;
    private BaseTalkAboutTemplate[] _talkabout;
	
	public TextAsset suitAsset;
	private BaseSuitTemplate[] _suit;
	
	public TextAsset taskAsset;
	private BaseTaskTemplate[] _task;
	
	public TextAsset trainBodyAsset;
    private BaseTrainbodyTemplate[] _trainBody;

    public TextAsset dailyAsset;
    private BaseDailyTemplate[] _daily;

	public TextAsset refineAsset;
	private BaseRefineTemplate[] _refine;
	
    /// <summary>
    /// Public lookups filled by the loader methods. They are created empty here and nothing in this
    /// class removes entries, so once a table is loaded it stays populated for the life of the
    /// component.
    /// </summary>
    public Dictionary<int, BaseBuffTemplate> buff = new Dictionary<int, BaseBuffTemplate>();
    public Dictionary<int, BaseArtificeTemplate> artifice = new Dictionary<int, BaseArtificeTemplate>();
    public Dictionary<int, BaseCueTemplate> cue = new Dictionary<int, BaseCueTemplate>();
    public Dictionary<int, BaseFormsTemplate> forms = new Dictionary<int, BaseFormsTemplate>();
    public Dictionary<int, BaseGemAddTemplate> gemAdd = new Dictionary<int, BaseGemAddTemplate>();
    public Dictionary<int, BaseItemTemplate> item = new Dictionary<int, BaseItemTemplate>();
    public Dictionary<int, BaseLevelupTemplate> levelup = new Dictionary<int, BaseLevelupTemplate>();
    public Dictionary<int, BaseSceneTemplate> scene = new Dictionary<int, BaseSceneTemplate>();
    public Dictionary<int, BaseMeridianTemplate> meridian = new Dictionary<int, BaseMeridianTemplate>();
    public Dictionary<int, BaseMonsterTemplate> monster = new Dictionary<int, BaseMonsterTemplate>();
    public Dictionary<int, BaseNpcTemplate> npc = new Dictionary<int, BaseNpcTemplate>();
    public Dictionary<int, BasePartnerTemplate> partner = new Dictionary<int, BasePartnerTemplate>();
    public Dictionary<int, BasePartnerFosterTemplate> partnerFoster = new Dictionary<int, BasePartnerFosterTemplate>();
    public Dictionary<int, BasePlayerTemplate> player = new Dictionary<int, BasePlayerTemplate>();
    public Dictionary<int, BasePositionTemplate> position = new Dictionary<int, BasePositionTemplate>();
    public Dictionary<int, BaseSkillTemplate> skill = new Dictionary<int, BaseSkillTemplate>();
    public Dictionary<int, BaseStoryTemplate> story = new Dictionary<int, BaseStoryTemplate>();
    public Dictionary<int, BaseTalkAboutTemplate> talkabout = new Dictionary<int, BaseTalkAboutTemplate>();
    public Dictionary<int, BaseSuitTemplate> suit = new Dictionary<int, BaseSuitTemplate>();
    public Dictionary<int, BaseTaskTemplate> task = new Dictionary<int, BaseTaskTemplate>();
    public Dictionary<int, BaseTrainbodyTemplate> trainBody = new Dictionary<int, BaseTrainbodyTemplate>();
    public Dictionary<int, BaseDailyTemplate> daily = new Dictionary<int, BaseDailyTemplate>();
    public Dictionary<int, BaseRefineTemplate> refine = new Dictionary<int, BaseRefineTemplate>();

    /// <summary>
    /// The tables from here on declare their asset, raw array and dictionary side by side, but they
    /// load through the same parse-then-index loop as the ones above.
    /// </summary>
    public TextAsset skillFormsAsset;
    private BaseSkillFormsTemplate[] _skillForms;
    public Dictionary<int, BaseSkillFormsTemplate> skillForms = new Dictionary<int, BaseSkillFormsTemplate>();

    public TextAsset equipAddAsset;
    private BaseAddTemplate[] _equipAdd;
    public Dictionary<int, BaseAddTemplate> equipAdd = new Dictionary<int, BaseAddTemplate>();

    public TextAsset equipAttrAsset;
    private BaseAttTemplate[] _equipAttr;
    public Dictionary<int, BaseAttTemplate> equipAttr = new Dictionary<int, BaseAttTemplate>();

    public TextAsset equipCoeffAsset;
    private BaseCoefficientTemplate[] _equipCoeff;
    public Dictionary<int, BaseCoefficientTemplate> equipCoeff = new Dictionary<int, BaseCoefficientTemplate>();

    public TextAsset equipRecoeffAsset;
    private BaseRecoefficientTemplate[] _equipRecoeff;
    public Dictionary<int, BaseRecoefficientTemplate> equipRecoeff = new Dictionary<int, BaseRecoefficientTemplate>();

    public TextAsset caveAsset;
    private BaseCaveTemplate[] _cave;
    public Dictionary<int, BaseCaveTemplate> cave = new Dictionary<int, BaseCaveTemplate>();

    /// <summary>
    /// The dictionary for this table is keyed by m_nEverntid, not m_nId, so lookups must pass that
    /// column's value.
    /// </summary>
    public TextAsset caveRewardAsset;
    private BaseCaveRewardTemplate[] _caveReward;
    public Dictionary<int, BaseCaveRewardTemplate> caveReward = new Dictionary<int, BaseCaveRewardTemplate>();

    public TextAsset huigenAsset;
    private BaseHuigenTemplate[] _huigen;
    public Dictionary<int, BaseHuigenTemplate> huigen = new Dictionary<int, BaseHuigenTemplate>();

    public TextAsset beginAsset;
    private BaseBeginTemplate[] _begin;
    public Dictionary<int, BaseBeginTemplate> begin = new Dictionary<int, BaseBeginTemplate>();

    /// <summary>
    /// Rows of this table are keyed by m_id, the lower-case id column, rather than m_nId.
    /// </summary>
    public TextAsset RandomNameAsset;
    private BaseRandomNameTemplate[] _randomName;
    public Dictionary<int, BaseRandomNameTemplate> randomName = new Dictionary<int, BaseRandomNameTemplate>();
	//教学
    public TextAsset teachAsset;
    private BaseTeachTemplate[] _teach;
    public Dictionary<int, BaseTeachTemplate> teach = new Dictionary<int, BaseTeachTemplate>();
	//成就
    public TextAsset achieveAsset;
    private BaseAchievementTemplate[] _achieve;
    public Dictionary<int, BaseAchievementTemplate> achieve = new Dictionary<int, BaseAchievementTemplate>();
	//称号
    public TextAsset titleAsset;
    private BaseTitleTemplate[] _title;
    public Dictionary<int, BaseTitleTemplate> title = new Dictionary<int, BaseTitleTemplate>();
	
	//主界面下面的按钮
    public TextAsset mainbuttonAsset;
    private BaseMainButtonTemplate[] _mainbutton;
    public Dictionary<int, BaseMainButtonTemplate> mainbutton = new Dictionary<int, BaseMainButtonTemplate>();

	//推荐设置
    public TextAsset recommendAsset;
    private BaseRecommendTemplate[] _recommend;
    public Dictionary<int, BaseRecommendTemplate> recommend = new Dictionary<int, BaseRecommendTemplate>();
	//绑点商店的数据
	public TextAsset bwShopAsset;
	private BaseBWShopTemplate[] _bwShop;
	public Dictionary<int,BaseBWShopTemplate> bwShop = new Dictionary<int,BaseBWShopTemplate>();

	//每日必做的参考数据
	public TextAsset dailyBoxAsset;
	private BaseDailyBox[] _dailyBox;
	public Dictionary<int,BaseDailyBox> dailyBox = new Dictionary<int, BaseDailyBox>();

	//副本相关
	public TextAsset instanceAsset;
	private BaseInstanceTemplate[] _instance;
	public Dictionary<int, BaseInstanceTemplate> instance = new Dictionary<int, BaseInstanceTemplate>();
	//Boss加成
	public TextAsset bossBuffAsset;
	private BaseBossBuffTemplate[] _bossBuff;
	public Dictionary<int, BaseBossBuffTemplate> bossBuff = new Dictionary<int, BaseBossBuffTemplate>();

	//vip
	public TextAsset vipAsset;
	private BaseVipTemplate[] _vip;
	public Dictionary<int, BaseVipTemplate> vip = new Dictionary<int, BaseVipTemplate>();

	//功能开启说明
	public TextAsset functionExplainAsset;
	/// <summary>
	/// Keyed by m_ExplainId when loaded, so each value of that column maps to one row.
	/// </summary>
	private BaseFunctionExplainTemplate[] _functionExplain;
	public Dictionary<int, BaseFunctionExplainTemplate> functionExplain = new Dictionary<int, BaseFunctionExplainTemplate>();

	//传闻
	public TextAsset chuanwenAsset;
	private BaseSecretTemplate[] _secret;
	public Dictionary<int, BaseSecretTemplate> secret = new Dictionary<int, BaseSecretTemplate>();

	//圣诞节模块 
	public TextAsset christmasAsset;
	/// <summary>
	/// The dictionary filled from this array is keyed by m_functionId.
	/// </summary>
	private BaseChirstmasTemplate[] _christmas;
	public Dictionary<int,BaseChirstmasTemplate> christmas = new Dictionary<int, BaseChirstmasTemplate>();

	public TextAsset schoolBuildingAsset;
	private BaseSchoolBuildingTemplate[] _schoolBuilding;
	/// <summary>
	/// Unlike the other tables this is a List, not a Dictionary. Uniqueness is enforced on the pair
	/// of m_buildingid and m_lv rather than on one key, so readers must search it, for example with
	/// Find, instead of indexing by id.
	/// </summary>
	public List<BaseSchoolBuildingTemplate> schoolBuildingList = new List<BaseSchoolBuildingTemplate>();


	public TextAsset clothesAsset;
	private BaseClothesTemplate[] _clothes;
	public Dictionary<int,BaseClothesTemplate> clothes = new Dictionary<int, BaseClothesTemplate>();

    public TextAsset schoolSkillAsset;
    /// <summary>
    /// Only the array and asset are declared here; the schoolSkill dictionary they fill is declared
    /// further down, with the school shop and activity tables.
    /// </summary>
    private BaseGuildSkillTemplate[] _schoolSkill;
    //帮会模块
	public TextAsset schoolShopAsset;
	private BaseSchoolShopTemplate[] _schoolShop;
	public Dictionary<int,BaseSchoolShopTemplate> schoolShop = new Dictionary<int, BaseSchoolShopTemplate>();
	public TextAsset schoolActivityAsset;
	private BaseSchoolActivityTemplate[] _schoolActivity;
	public Dictionary<int,BaseSchoolActivityTemplate> schoolActivity = new Dictionary<int, BaseSchoolActivityTemplate>();
    /// <summary>
    /// Filled only by the synchronous LoginAfterDeafAsset; the iterator twin never touches it.
    /// </summary>
    public Dictionary<int, BaseGuildSkillTemplate> schoolSkill = new Dictionary<int, BaseGuildSkillTemplate>();
	
	public TextAsset mpgzAsset;
	private BaseMPGZTemplate[] _mpgz;
	public Dictionary<int,BaseMPGZTemplate> mpgz = new Dictionary<int, BaseMPGZTemplate>();

	public TextAsset prohyesyAsset;
	private BaseProhyesyTemplate[] _prohyesy;
	public Dictionary<int,BaseProhyesyTemplate> prohyesy = new Dictionary<int, BaseProhyesyTemplate>();

	public TextAsset jzsAsset;
	private BaseJzsTemplate[] _jzs;
	public Dictionary<int,BaseJzsTemplate> jzs = new Dictionary<int, BaseJzsTemplate>();

    public TextAsset yxkAsset;
    private BaseYxkTemplate[] _yxk;
    public Dictionary<int, BaseYxkTemplate> yxk = new Dictionary<int, BaseYxkTemplate>();
	//马术
	public TextAsset equitationAsset;
	/// <summary>
	/// These four raw arrays are public, unlike the rest, so other code can read every parsed row
	/// in file order, duplicates included.
	/// </summary>
	public BaseEquitationTemplate[] _equitation;
	public Dictionary<int, BaseEquitationTemplate> equitation = new Dictionary<int, BaseEquitationTemplate>();
	//坐骑
	public TextAsset horseAsset;
	public BaseHorseTemplate[] _horse;
	public Dictionary<int, BaseHorseTemplate> horse = new Dictionary<int, BaseHorseTemplate>();

    //坐骑魂魄
    public TextAsset somaAsset;
    /// <summary>
    /// The soma dictionary is keyed by m_nSomalv instead of an id column.
    /// </summary>
    public BaseSomaTemplate[] _soma;
    public Dictionary<int, BaseSomaTemplate> soma = new Dictionary<int, BaseSomaTemplate>();
	//每日任务表
	public TextAsset dayToDayAsset;
	public BaseTaskDailyTemplate[] _dayToDay;
	public Dictionary<int, BaseTaskDailyTemplate> dayToDay = new Dictionary<int, BaseTaskDailyTemplate>();

    //购买体力
    public TextAsset buySpiritAsset;
    private BaseBuySpiritTemplate[] _buySpirit;
    public Dictionary<int, BaseBuySpiritTemplate> buySpirit = new Dictionary<int, BaseBuySpiritTemplate>();
    //ui解锁列表
    public TextAsset uiUnlockAsset;
    private BaseUiUnlockTemplate[] _uiUnlock;
    public Dictionary<int, BaseUiUnlockTemplate> uiUnlock = new Dictionary<int, BaseUiUnlockTemplate>();

    
    //--------------------------------------------------------------------------
    public DataBase() {
        
    }
    
	/// <summary>
	/// Fills fifteen tables in order: scene, monster, npc, position, task, randomName, daily,
	/// refine, clothes, equitation, horse, soma, dayToDay, buySpirit and uiUnlock. There is no
	/// early return, so a second call parses every asset again; each key is then already present,
	/// every row goes through the error branch, and the dictionaries keep their first-loaded rows.
	/// If any asset field here is unassigned, its .bytes access throws and every table after it
	/// stays empty.
	/// </summary>
	public void LoginBeforDeafAsset() {
        
        // Parser receives the raw bytes of the asset, so any text decoding is up to CsvImporter.
        // The whole array is parsed before the first row is indexed.
        _scene = CsvImporter.Parser<BaseSceneTemplate>(sceneAsset.bytes);
        foreach(BaseSceneTemplate template in _scene) {
            // The ContainsKey test keeps Dictionary.Add from throwing on a repeated key. With
            // m_nId values 10, 11, 10, the dictionary ends with the first 10 and with 11, one
            // error is logged for the third row, and _scene still holds all three rows.
            if (scene.ContainsKey(template.m_nId)) {
                Debug.LogError("_scene m_nId is error:" + template.m_nId);
                continue;
            }
            scene.Add(template.m_nId, template);
        }

		// Same parse-then-index step for monsters; a duplicate m_nId here logs the id and keeps
		// the earlier monster row.
		_monster = CsvImporter.Parser<BaseMonsterTemplate>(monsterAsset.bytes);
        foreach(BaseMonsterTemplate template in _monster) {
            if (monster.ContainsKey(template.m_nId)) {
                Debug.LogError("_monster m_nId is error:" + template.m_nId);
                continue;
            }
            monster.Add(template.m_nId, template);
        }

		
		_npc = CsvImporter.Parser<BaseNpcTemplate>(npcAsset.bytes);
        foreach(BaseNpcTemplate template in _npc) {
            if (npc.ContainsKey(template.m_nId)) {
                Debug.LogError("_npc m_nId is error:" + template.m_nId);
                continue;
            }
            npc.Add(template.m_nId, template);
        }
		
        _position = CsvImporter.Parser<BasePositionTemplate>(positionAsset.bytes);
        foreach(BasePositionTemplate template in _position) {
            if (position.ContainsKey(template.m_nId)) {
                Debug.LogError("_position m_nId is error:" + template.m_nId);
                continue;
            }
            position.Add(template.m_nId, template);
        }

		
		_task = CsvImporter.Parser<BaseTaskTemplate>(taskAsset.bytes);
        foreach(BaseTaskTemplate template in _task) {
            if (task.ContainsKey(template.m_nId)) {
                Debug.LogError("_task m_nId is error:" + template.m_nId);
                continue;
            }
            task.Add(template.m_nId, template);
        }

		// Keyed by m_id, so duplicate detection compares that column; the message text does not
		// name this table.
		_randomName = CsvImporter.Parser<BaseRandomNameTemplate>(RandomNameAsset.bytes);
        foreach(BaseRandomNameTemplate template in _randomName) {
            if (randomName.ContainsKey(template.m_id)) {
                Debug.LogError("_begin m_nId is error:" + template.m_id);
                continue;
            }
            randomName.Add(template.m_id, template);
        }
		
		_daily = CsvImporter.Parser<BaseDailyTemplate>(dailyAsset.bytes);
        foreach(BaseDailyTemplate template in _daily) {
            if (daily.ContainsKey(template.m_nId)) {
                Debug.LogError("_daily m_nId is error:" + template.m_nId);
                continue;
            }
            daily.Add(template.m_nId, template);
        }

        // refine is the last table that LoginBeforDeafAsset1 also loads; the seven that follow are
        // filled only by this synchronous method.
        _refine = CsvImporter.Parser<BaseRefineTemplate>(refineAsset.bytes);
        foreach(BaseRefineTemplate template in _refine) {
            if (refine.ContainsKey(template.m_nId)) {
                Debug.LogError("_refine m_nId is error:" + template.m_nId);
                continue;
            }
            refine.Add(template.m_nId, template);
        }

        // Clothes rows are keyed by m_id.
        _clothes = CsvImporter.Parser<BaseClothesTemplate>(clothesAsset.bytes);
        foreach(BaseClothesTemplate temp in _clothes){
			if(clothes.ContainsKey(temp.m_id)){
				Debug.LogError("_christmas m_ExplainId is error:" + temp.m_id);
				continue;
			}
			clothes.Add(temp.m_id,temp);
		}

		//马术
		_equitation = CsvImporter.Parser<BaseEquitationTemplate>(equitationAsset.bytes);
		// equitation and horse both go into public raw arrays; the dictionaries use m_nId with the
		// usual first-row-wins rule.
		foreach(BaseEquitationTemplate temp in _equitation){
			if(equitation.ContainsKey(temp.m_nId)){
				Debug.LogError("_equitation m_ExplainId is error:" + temp.m_nId);
				continue;
			}
			equitation.Add(temp.m_nId,temp);
		}
		//坐骑
		_horse = CsvImporter.Parser<BaseHorseTemplate>(horseAsset.bytes);
		foreach(BaseHorseTemplate temp in _horse){
			if(horse.ContainsKey(temp.m_nId)){
				Debug.LogError("_horse m_ExplainId is error:" + temp.m_nId);
				continue;
			}
			horse.Add(temp.m_nId,temp);
		}

        _soma = CsvImporter.Parser<BaseSomaTemplate>(somaAsset.bytes);
        foreach (BaseSomaTemplate temp in _soma)
        {
            // The duplicate test is on m_nSomalv, so two rows sharing that value are treated as
            // the same entry even if other columns differ.
            if (soma.ContainsKey(temp.m_nSomalv))
            {
                Debug.LogError("_soma m_ExplainId is error:" + temp.m_nSomalv);
                continue;
            }
            soma.Add(temp.m_nSomalv, temp);
        }
		//每日任务表
		_dayToDay = CsvImporter.Parser<BaseTaskDailyTemplate>(dayToDayAsset.bytes);
		// The dayToDay dictionary is keyed by m_nId and backed by a public raw array like
		// equitation and horse.
		foreach(BaseTaskDailyTemplate temp in _dayToDay){
			if(dayToDay.ContainsKey(temp.m_nId)){
				Debug.LogError("_taskDaily m_ExplainId is error:" + temp.m_nId);
				continue;
			}
			dayToDay.Add(temp.m_nId,temp);
		}
        //购买体力

        _buySpirit = CsvImporter.Parser<BaseBuySpiritTemplate>(buySpiritAsset.bytes);
        foreach (BaseBuySpiritTemplate temp in _buySpirit)
        {
            // buySpirit and uiUnlock are both keyed by m_id.
            if (buySpirit.ContainsKey(temp.m_id))
            {
                Debug.LogError("_buySpirit id is error:" + temp.m_id);
                continue;
            }
            buySpirit.Add(temp.m_id, temp);
        }

        _uiUnlock = CsvImporter.Parser<BaseUiUnlockTemplate>(uiUnlockAsset.bytes);
        foreach (BaseUiUnlockTemplate temp in _uiUnlock)
        {
            if (uiUnlock.ContainsKey(temp.m_id))
            {
                Debug.LogError("uiUnlock id is error:" + temp.m_id);
                continue;
            }
            uiUnlock.Add(temp.m_id, temp);
        }
    }
    
    /// <summary>
    /// Loads the second and larger group of tables, buff through prohyesy, in one synchronous pass.
    /// It runs fully once, as long as the buff asset parses to at least one row. If buff parses to
    /// zero rows the guard never trips, and each later call parses everything again, logging every
    /// row of the other tables as a duplicate.
    /// </summary>
    public void LoginAfterDeafAsset() {
        // Only buff is checked. Whichever of this method and LoginAfterDeafAsset1 starts first
        // fills buff, and the other then returns at once, so only the first one's list of tables
        // gets loaded.
        if (buff.Count>0) return;
		
        // buff is loaded first, so the sentinel becomes non-empty before any other table in this
        // group is touched.
        _buff = CsvImporter.Parser<BaseBuffTemplate>(buffAsset.bytes);
        foreach(BaseBuffTemplate template in _buff) {
            if (buff.ContainsKey(template.m_nId)) {
                Debug.LogError("_buff m_nId is error:" + template.m_nId);
                continue;
            }
            buff.Add(template.m_nId, template);
        }
		
		
		_artifice = CsvImporter.Parser<BaseArtificeTemplate>(artificeAsset.bytes);
        foreach(BaseArtificeTemplate template in _artifice) {
            if (artifice.ContainsKey(template.m_nId)) {
                Debug.LogError("_artifice m_nId is error:" + template.m_nId);
                continue;
            }
            artifice.Add(template.m_nId, template);
        }

		_cue = CsvImporter.Parser<BaseCueTemplate>(cueAsset.bytes);
        foreach(BaseCueTemplate template in _cue) {
            if (cue.ContainsKey(template.m_nId)) {
                Debug.LogError("_cue m_nId is error:" + template.m_nId);
                continue;
            }
            cue.Add(template.m_nId, template);
        }
		
		_forms = CsvImporter.Parser<BaseFormsTemplate>(formsAsset.bytes);
        foreach(BaseFormsTemplate template in _forms) {
            if (forms.ContainsKey(template.m_nId)) {
                Debug.LogError("_forms m_nId is error:" + template.m_nId);
                continue;
            }
            forms.Add(template.m_nId, template);
        }
		
		_gemAdd = CsvImporter.Parser<BaseGemAddTemplate>(gemAddAsset.bytes);
        foreach(BaseGemAddTemplate template in _gemAdd) {
            if (gemAdd.ContainsKey(template.m_nId)) {
                Debug.LogError("_gemAdd m_nId is error:" + template.m_nId);
                continue;
            }
            gemAdd.Add(template.m_nId, template);
        }

		// A later lambda in this method uses a parameter also named item; inside that lambda the
		// name refers to the list entry, not to this dictionary.
		_item = CsvImporter.Parser<BaseItemTemplate>(itemAsset.bytes);
        foreach(BaseItemTemplate template in _item) {
            if (item.ContainsKey(template.m_nId)) {
                Debug.LogError("_item m_nId is error:" + template.m_nId);
                continue;
            }
            item.Add(template.m_nId, template);
        }
		

		
		_levelup = CsvImporter.Parser<BaseLevelupTemplate>(levelupAsset.bytes);
        foreach(BaseLevelupTemplate template in _levelup) {
            if (levelup.ContainsKey(template.m_nId)) {
                Debug.LogError("_levelup m_nId is error:" + template.m_nId);
                continue;
            }
            levelup.Add(template.m_nId, template);
        }
		

		
        _meridian = CsvImporter.Parser<BaseMeridianTemplate>(meridianAsset.bytes);
        foreach(BaseMeridianTemplate template in _meridian) {
            if (meridian.ContainsKey(template.m_nId)) {
                Debug.LogError("_meridian m_nId is error:" + template.m_nId);
                continue;
            }
            meridian.Add(template.m_nId, template);
        }

		
		_partner = CsvImporter.Parser<BasePartnerTemplate>(partnerAsset.bytes);
        foreach(BasePartnerTemplate template in _partner) {
            if (partner.ContainsKey(template.m_nId)) {
                Debug.LogError("_partner m_nId is error:" + template.m_nId);
                continue;
            }
            partner.Add(template.m_nId, template);
        }

		// Keyed by m_type: with rows whose types are 1, 2, 1, the third row is logged and dropped,
		// and partnerFoster holds two entries.
		_partnerFoster = CsvImporter.Parser<BasePartnerFosterTemplate> ( partnerFosterAsset.bytes );
		foreach ( BasePartnerFosterTemplate template in _partnerFoster ) {
			if ( partnerFoster.ContainsKey ( template.m_type ) ) {
				Debug.LogError ( "_partnerFoster m_type is error:" + template.m_type );
				continue;
			}
			partnerFoster.Add ( template.m_type , template );
		}		
		
		_player = CsvImporter.Parser<BasePlayerTemplate>(playerAsset.bytes);
        foreach(BasePlayerTemplate template in _player) {
            if (player.ContainsKey(template.m_nId)) {
                Debug.LogError("_player m_nId is error:" + template.m_nId);
                continue;
            }
            player.Add(template.m_nId, template);
        }

        // schoolSkill is filled only here. LoginAfterDeafAsset1 does not load it, so it stays
        // empty if that path ran first.
        _schoolSkill = CsvImporter.Parser<BaseGuildSkillTemplate>(schoolSkillAsset.bytes);
        foreach (BaseGuildSkillTemplate template in _schoolSkill)
        {
            if (schoolSkill.ContainsKey(template.m_nId))
            {
                Debug.LogError("_schoolSkill m_nId is error:" + template.m_nId);
                continue;
            }
            schoolSkill.Add(template.m_nId, template);
        }
		
		_story = CsvImporter.Parser<BaseStoryTemplate>(storyAsset.bytes);
        foreach(BaseStoryTemplate template in _story) {
            if (story.ContainsKey(template.m_nId)) {
                Debug.LogError("_story m_nId is error:" + template.m_nId);
                continue;
            }
            story.Add(template.m_nId, template);
        }
		
		_talkabout = CsvImporter.Parser<BaseTalkAboutTemplate>(talkaboutAsset.bytes);
        foreach(BaseTalkAboutTemplate template in _talkabout) {
            if (talkabout.ContainsKey(template.m_nId)) {
                Debug.LogError("_talkabout m_nId id error:" + template.m_nId);
                continue;
            }
            talkabout.Add(template.m_nId, template);
        }

		_suit = CsvImporter.Parser<BaseSuitTemplate>(suitAsset.bytes);
        foreach(BaseSuitTemplate template in _suit) {
            if (suit.ContainsKey(template.m_nId)) {
                Debug.LogError("_suit m_nId is error:" + template.m_nId);
                continue;
            }
            suit.Add(template.m_nId, template);
        }
		_trainBody = CsvImporter.Parser<BaseTrainbodyTemplate>(trainBodyAsset.bytes);
        foreach(BaseTrainbodyTemplate template in _trainBody) {
            if (trainBody.ContainsKey(template.m_nId)) {
                Debug.LogError("_trainBody m_nId is error:" + template.m_nId);
                continue;
            }
            trainBody.Add(template.m_nId, template);
        }


        _skillForms = CsvImporter.Parser<BaseSkillFormsTemplate>(skillFormsAsset.bytes);
        foreach (BaseSkillFormsTemplate template in _skillForms) {
            if (skillForms.ContainsKey(template.m_nId)) {
                Debug.LogError("_skillFroms m_nId is error:" + template.m_nId);
                continue;
            }
            skillForms.Add(template.m_nId, template);
        }

        _equipAdd = CsvImporter.Parser<BaseAddTemplate>(equipAddAsset.bytes);
        foreach (BaseAddTemplate template in _equipAdd) {
            if (equipAdd.ContainsKey(template.m_nId)) {
                Debug.LogError("_equipAdd m_nId is error:" + template.m_nId);
                continue;
            }
            equipAdd.Add(template.m_nId, template);
        }

        _equipAttr = CsvImporter.Parser<BaseAttTemplate>(equipAttrAsset.bytes);
        foreach (BaseAttTemplate template in _equipAttr) {
            if (equipAttr.ContainsKey(template.m_nId)) {
                Debug.LogError("_equipAttr m_nId is error:" + template.m_nId);
                continue;
            }
            equipAttr.Add(template.m_nId, template);
        }

        _equipCoeff = CsvImporter.Parser<BaseCoefficientTemplate>(equipCoeffAsset.bytes);
        foreach (BaseCoefficientTemplate template in _equipCoeff) {
            if (equipCoeff.ContainsKey(template.m_nId)) {
                Debug.LogError("_equipCoeff m_nId is error:" + template.m_nId);
                continue;
            }
            equipCoeff.Add(template.m_nId, template);
        }

        _equipRecoeff = CsvImporter.Parser<BaseRecoefficientTemplate>(equipRecoeffAsset.bytes);
        foreach (BaseRecoefficientTemplate template in _equipRecoeff) {
            if (equipRecoeff.ContainsKey(template.m_nId)) {
                Debug.LogError("_equipRecoeff m_nId is error:" + template.m_nId);
                continue;
            }
            equipRecoeff.Add(template.m_nId, template);
        }

        _cave = CsvImporter.Parser<BaseCaveTemplate>(caveAsset.bytes);
        foreach (BaseCaveTemplate template in _cave) {
            if (cave.ContainsKey(template.m_nId)) {
                Debug.LogError("_cave m_nId is error:" + template.m_nId);
                continue;
            }
            cave.Add(template.m_nId, template);
        }

        // Duplicates are detected and logged on m_nEverntid, although the message text says m_nId.
        _caveReward = CsvImporter.Parser<BaseCaveRewardTemplate>(caveRewardAsset.bytes);
        foreach (BaseCaveRewardTemplate template in _caveReward) {
            if (caveReward.ContainsKey(template.m_nEverntid)) {
                Debug.LogError("_caveReward m_nId is error:" + template.m_nEverntid);
                continue;
            }
            caveReward.Add(template.m_nEverntid, template);
        }

        _huigen = CsvImporter.Parser<BaseHuigenTemplate>(huigenAsset.bytes);
        foreach (BaseHuigenTemplate template in _huigen) {
            if (huigen.ContainsKey(template.m_nId)) {
                Debug.LogError("_huigen m_nId is error:" + template.m_nId);
                continue;
            }
            huigen.Add(template.m_nId, template);
        }

        _begin = CsvImporter.Parser<BaseBeginTemplate>(beginAsset.bytes);
        foreach (BaseBeginTemplate template in _begin) {
            if (begin.ContainsKey(template.m_nId)) {
                Debug.LogError("_begin m_nId is error:" + template.m_nId);
                continue;
            }
            begin.Add(template.m_nId, template);
        }
        //教学
        _teach = CsvImporter.Parser<BaseTeachTemplate>(teachAsset.bytes);
        foreach (BaseTeachTemplate template in _teach) {
            if (teach.ContainsKey(template.m_nId)) {
                Debug.LogError("_teach m_nId is error:" + template.m_nId);
                continue;
            }
            teach.Add(template.m_nId, template);
        }
        //成就
        _achieve = CsvImporter.Parser<BaseAchievementTemplate>(achieveAsset.bytes);
        foreach (BaseAchievementTemplate template in _achieve) {
            if (achieve.ContainsKey(template.m_nId)) {
                Debug.LogError("_achieve m_nId is error:" + template.m_nId);
                continue;
            }
            achieve.Add(template.m_nId, template);
        }
        //称号
        _title = CsvImporter.Parser<BaseTitleTemplate>(titleAsset.bytes);
        foreach (BaseTitleTemplate template in _title) {
            if (title.ContainsKey(template.m_nId)) {
                Debug.LogError("_title m_nId is error:" + template.m_nId);
                continue;
            }
            title.Add(template.m_nId, template);
        }
		//主界面下面的按钮
		_mainbutton = CsvImporter.Parser<BaseMainButtonTemplate>(mainbuttonAsset.bytes);
		foreach (BaseMainButtonTemplate template in _mainbutton) {
			if (mainbutton.ContainsKey(template.m_nId)) {
				Debug.LogError("_title m_nId is error:" + template.m_nId);
				continue;
			}
			mainbutton.Add(template.m_nId, template);
		}

        //推荐设置
        _recommend = CsvImporter.Parser<BaseRecommendTemplate>(recommendAsset.bytes);
        foreach (BaseRecommendTemplate template in _recommend) {
            if (recommend.ContainsKey(template.m_nId)) {
                Debug.LogError("_title m_nId is error:" + template.m_nId);
                continue;
            }
            recommend.Add(template.m_nId, template);
        }
		//绑点商店的数据
		_bwShop = CsvImporter.Parser<BaseBWShopTemplate>(bwShopAsset.bytes);
		foreach (BaseBWShopTemplate template in _bwShop) {
			if (bwShop.ContainsKey(template.m_nId)) {
				Debug.LogError("_bwShop m_nId is error:" + template.m_nId);
				continue;
			}
			bwShop.Add(template.m_nId, template);
		}

		// dailyBox rows use the BaseDailyBox type, and their dictionary is keyed by m_nId.
		_dailyBox = CsvImporter.Parser<BaseDailyBox>(dailyBoxAsset.bytes);
		foreach (BaseDailyBox template in _dailyBox) {
			if (dailyBox.ContainsKey(template.m_nId)) {
				Debug.LogError("_bwShop m_nId is error:" + template.m_nId);
				continue;
			}
			dailyBox.Add(template.m_nId, template);
		}

		//副本相关
		_instance = CsvImporter.Parser<BaseInstanceTemplate>(instanceAsset.bytes);
		foreach (BaseInstanceTemplate template in _instance) {
			if (instance.ContainsKey(template.m_nId)) {
				Debug.LogError("_instance m_nId is error:" + template.m_nId);
				continue;
			}
			instance.Add(template.m_nId, template);
		}
		//Boss buff
		_bossBuff = CsvImporter.Parser<BaseBossBuffTemplate>(bossBuffAsset.bytes);
		foreach ( BaseBossBuffTemplate template in _bossBuff ) {
			if ( bossBuff.ContainsKey ( template.m_nId ) ) {
				Debug.LogError ( "bossBuff m_nId is error:" + template.m_nId );
				continue;
			}
			bossBuff.Add ( template.m_nId , template );
		}

		//vip
		_vip = CsvImporter.Parser<BaseVipTemplate>(vipAsset.bytes);
		foreach ( BaseVipTemplate template in _vip ) {
			if ( vip.ContainsKey ( template.m_nId ) ) {
				Debug.LogError ( "_vip m_nId is error:" + template.m_nId );
				continue;
			}
			vip.Add ( template.m_nId , template );
		}

		//功能开启说明
		_functionExplain = CsvImporter.Parser<BaseFunctionExplainTemplate>(functionExplainAsset.bytes);
		// Keyed by m_ExplainId, so the duplicate test and the logged value both use that column.
		foreach ( BaseFunctionExplainTemplate template in _functionExplain ) {
			if ( functionExplain.ContainsKey ( template.m_ExplainId ) ) {
				Debug.LogError ( "_functionExplain m_ExplainId is error:" + template.m_ExplainId );
				continue;
			}
			functionExplain.Add ( template.m_ExplainId , template );
		}

		//传闻
		_secret = CsvImporter.Parser<BaseSecretTemplate>(chuanwenAsset.bytes);
		foreach ( BaseSecretTemplate template in _secret ) {
			if ( secret.ContainsKey ( template.m_nId ) ) {
				Debug.LogError ( "_secret m_nId is error:" + template.m_nId );
				continue;
			}
			secret.Add ( template.m_nId , template );
		}

		// Christmas rows are keyed by m_functionId; the remaining tables in this method load only
		// through this synchronous path.
		_christmas = CsvImporter.Parser<BaseChirstmasTemplate>(christmasAsset.bytes);
		foreach(BaseChirstmasTemplate temp in _christmas){
			if(christmas.ContainsKey(temp.m_functionId)){
				Debug.LogError("_christmas m_ExplainId is error:" + temp.m_functionId);
				continue;
			}
			christmas.Add(temp.m_functionId,temp);
		}

		//圣诞节模块 end

		//帮会模块begin
		_schoolBuilding = CsvImporter.Parser<BaseSchoolBuildingTemplate>(schoolBuildingAsset.bytes);
		
		// Receives the first list entry that already has the same m_lv and m_buildingid, or null
		// if there is none. It is reassigned on every row.
		BaseSchoolBuildingTemplate _temp = null;
		{
			// The Find lambda captures this variable. Find runs right away, before the next
			// iteration reassigns it, so each comparison uses the current row.
			BaseSchoolBuildingTemplate template = null;
			foreach (var building in _schoolBuilding) {
				template = building;
				// Find scans the whole list on every row, so loading costs time proportional to
				// rows squared. With rows (building 1, lv 1), (1, 2), (1, 1), the third matches
				// the first, is logged and left out, giving a list of two.
				_temp = schoolBuildingList.Find(item => item.m_lv == template.m_lv && item.m_buildingid == template.m_buildingid);
				
				// A new pair is appended in file order, so the list keeps CSV row order for
				// buildings that pass the test.
				if (_temp == null) {
					schoolBuildingList.Add(template);
					continue;
				} else {
					// The log prints m_number rather than the m_buildingid and m_lv pair that
					// collided.
					Debug.LogError("_schoolBuilding m_buildingid is error:" + template.m_number);
				}
			}
		}
		//帮会模块 end

		_schoolShop = CsvImporter.Parser<BaseSchoolShopTemplate>(schoolShopAsset.bytes);
		foreach(BaseSchoolShopTemplate temp in _schoolShop){
			if(schoolShop.ContainsKey(temp.m_id)){
				Debug.LogError("_schoolShop m_ExplainId is error:" + temp.m_id);
				continue;
			}
			schoolShop.Add(temp.m_id,temp);
		}

		//帮会活动
		_schoolActivity = CsvImporter.Parser<BaseSchoolActivityTemplate>(schoolActivityAsset.bytes);
		foreach(BaseSchoolActivityTemplate temp in _schoolActivity){
			if(schoolActivity.ContainsKey(temp.m_id)){
				Debug.LogError("_schoolActivity m_ExplainId is error:" + temp.m_id);
				continue;
			}
			schoolActivity.Add(temp.m_id,temp);
		}

		_mpgz = CsvImporter.Parser<BaseMPGZTemplate>(mpgzAsset.bytes);
		foreach(BaseMPGZTemplate temp in _mpgz){
			if(mpgz.ContainsKey(temp.m_nId)){
				Debug.LogError("_mpgz m_nId is error:" + temp.m_nId);
				continue;
			}
			mpgz.Add(temp.m_nId,temp);
		}
		_jzs = CsvImporter.Parser<BaseJzsTemplate>(jzsAsset.bytes);
		foreach(BaseJzsTemplate temp in _jzs){
			if(jzs.ContainsKey(temp.m_nId)){
				Debug.LogError("jzs m_nId is error:" + temp.m_nId);
				continue;
			}
			jzs.Add(temp.m_nId,temp);
		}

        // yxk rows are keyed by m_nId; a duplicate here is logged with the text used for jzs.
        _yxk = CsvImporter.Parser<BaseYxkTemplate>(yxkAsset.bytes);
        foreach (BaseYxkTemplate temp in _yxk) {
            if (yxk.ContainsKey(temp.m_nId)) {
                Debug.LogError("jzs m_nId is error:" + temp.m_nId);
                continue;
            }
            yxk.Add(temp.m_nId, temp);
        }

		// prohyesy is the last table in the synchronous group; no other method here loads it.
		_prohyesy = CsvImporter.Parser<BaseProhyesyTemplate>(prohyesyAsset.bytes);
		foreach(BaseProhyesyTemplate temp in _prohyesy){
			if(prohyesy.ContainsKey(temp.m_nId)){
				Debug.LogError("prohyesy m_nId is error:" + temp.m_nId);
				continue;
			}
			prohyesy.Add(temp.m_nId,temp);
		}
    }

    /// <summary>
    /// Iterator version of LoginAfterDeafAsset that covers buff through secret only. It leaves out
    /// partnerFoster, schoolSkill, christmas, schoolBuildingList, schoolShop, schoolActivity, mpgz,
    /// jzs, yxk and prohyesy. Its body runs only when enumerated, for example by StartCoroutine.
    /// The only yield is the final yield break, so the whole load happens in the first MoveNext
    /// step rather than being spread over frames.
    /// </summary>
    public IEnumerator LoginAfterDeafAsset1() {
        // Uses the same buff sentinel as LoginAfterDeafAsset. If this runs first, a later
        // LoginAfterDeafAsset call returns immediately, and the ten tables this version leaves out
        // stay empty.
        if (buff.Count>0) yield break;
		
        // The parsing and indexing that follow match the synchronous method table for table, with
        // the same first-row-wins rule for repeated keys.
        _buff = CsvImporter.Parser<BaseBuffTemplate>(buffAsset.bytes);
        foreach(BaseBuffTemplate template in _buff) {
            if (buff.ContainsKey(template.m_nId)) {
                Debug.LogError("_buff m_nId is error:" + template.m_nId);
                continue;
            }
            buff.Add(template.m_nId, template);
        }
		
		
		_artifice = CsvImporter.Parser<BaseArtificeTemplate>(artificeAsset.bytes);
        foreach(BaseArtificeTemplate template in _artifice) {
            if (artifice.ContainsKey(template.m_nId)) {
                Debug.LogError("_artifice m_nId is error:" + template.m_nId);
                continue;
            }
            artifice.Add(template.m_nId, template);
        }

		_cue = CsvImporter.Parser<BaseCueTemplate>(cueAsset.bytes);
        foreach(BaseCueTemplate template in _cue) {
            if (cue.ContainsKey(template.m_nId)) {
                Debug.LogError("_cue m_nId is error:" + template.m_nId);
                continue;
            }
            cue.Add(template.m_nId, template);
        }
		
		_forms = CsvImporter.Parser<BaseFormsTemplate>(formsAsset.bytes);
        foreach(BaseFormsTemplate template in _forms) {
            if (forms.ContainsKey(template.m_nId)) {
                Debug.LogError("_forms m_nId is error:" + template.m_nId);
                continue;
            }
            forms.Add(template.m_nId, template);
        }
		
		_gemAdd = CsvImporter.Parser<BaseGemAddTemplate>(gemAddAsset.bytes);
        foreach(BaseGemAddTemplate template in _gemAdd) {
            if (gemAdd.ContainsKey(template.m_nId)) {
                Debug.LogError("_gemAdd m_nId is error:" + template.m_nId);
                continue;
            }
            gemAdd.Add(template.m_nId, template);
        }

		_item = CsvImporter.Parser<BaseItemTemplate>(itemAsset.bytes);
        foreach(BaseItemTemplate template in _item) {
            if (item.ContainsKey(template.m_nId)) {
                Debug.LogError("_item m_nId is error:" + template.m_nId);
                continue;
            }
            item.Add(template.m_nId, template);
        }
		

		
		_levelup = CsvImporter.Parser<BaseLevelupTemplate>(levelupAsset.bytes);
        foreach(BaseLevelupTemplate template in _levelup) {
            if (levelup.ContainsKey(template.m_nId)) {
                Debug.LogError("_levelup m_nId is error:" + template.m_nId);
                continue;
            }
            levelup.Add(template.m_nId, template);
        }
		

		
        _meridian = CsvImporter.Parser<BaseMeridianTemplate>(meridianAsset.bytes);
        foreach(BaseMeridianTemplate template in _meridian) {
            if (meridian.ContainsKey(template.m_nId)) {
                Debug.LogError("_meridian m_nId is error:" + template.m_nId);
                continue;
            }
            meridian.Add(template.m_nId, template);
        }

		
		_partner = CsvImporter.Parser<BasePartnerTemplate>(partnerAsset.bytes);
        foreach(BasePartnerTemplate template in _partner) {
            if (partner.ContainsKey(template.m_nId)) {
                Debug.LogError("_partner m_nId is error:" + template.m_nId);
                continue;
            }
            partner.Add(template.m_nId, template);
        }

		
		_player = CsvImporter.Parser<BasePlayerTemplate>(playerAsset.bytes);
        foreach(BasePlayerTemplate template in _player) {
            if (player.ContainsKey(template.m_nId)) {
                Debug.LogError("_player m_nId is error:" + template.m_nId);
                continue;
            }
            player.Add(template.m_nId, template);
        }
		
		
		_story = CsvImporter.Parser<BaseStoryTemplate>(storyAsset.bytes);
        foreach(BaseStoryTemplate template in _story) {
            if (story.ContainsKey(template.m_nId)) {
                Debug.LogError("_story m_nId is error:" + template.m_nId);
                continue;
            }
            story.Add(template.m_nId, template);
        }
		
		_talkabout = CsvImporter.Parser<BaseTalkAboutTemplate>(talkaboutAsset.bytes);
        foreach(BaseTalkAboutTemplate template in _talkabout) {
            if (talkabout.ContainsKey(template.m_nId)) {
                Debug.LogError("_talkabout m_nId is error:" + template.m_nId);
                continue;
            }
            talkabout.Add(template.m_nId, template);
        }
		
		_suit = CsvImporter.Parser<BaseSuitTemplate>(suitAsset.bytes);
        foreach(BaseSuitTemplate template in _suit) {
            if (suit.ContainsKey(template.m_nId)) {
                Debug.LogError("_suit m_nId is error:" + template.m_nId);
                continue;
            }
            suit.Add(template.m_nId, template);
        }
		
		_trainBody = CsvImporter.Parser<BaseTrainbodyTemplate>(trainBodyAsset.bytes);
        foreach(BaseTrainbodyTemplate template in _trainBody) {
            if (trainBody.ContainsKey(template.m_nId)) {
                Debug.LogError("_trainBody m_nId is error:" + template.m_nId);
                continue;
            }
            trainBody.Add(template.m_nId, template);
        }
		

	

        _skillForms = CsvImporter.Parser<BaseSkillFormsTemplate>(skillFormsAsset.bytes);
        foreach (BaseSkillFormsTemplate template in _skillForms) {
            if (skillForms.ContainsKey(template.m_nId)) {
                Debug.LogError("_skillFroms m_nId is error:" + template.m_nId);
                continue;
            }
            skillForms.Add(template.m_nId, template);
        }

        _equipAdd = CsvImporter.Parser<BaseAddTemplate>(equipAddAsset.bytes);
        foreach (BaseAddTemplate template in _equipAdd) {
            if (equipAdd.ContainsKey(template.m_nId)) {
                Debug.LogError("_equipAdd m_nId is error:" + template.m_nId);
                continue;
            }
            equipAdd.Add(template.m_nId, template);
        }

        _equipAttr = CsvImporter.Parser<BaseAttTemplate>(equipAttrAsset.bytes);
        foreach (BaseAttTemplate template in _equipAttr) {
            if (equipAttr.ContainsKey(template.m_nId)) {
                Debug.LogError("_equipAttr m_nId is error:" + template.m_nId);
                continue;
            }
            equipAttr.Add(template.m_nId, template);
        }

        _equipCoeff = CsvImporter.Parser<BaseCoefficientTemplate>(equipCoeffAsset.bytes);
        foreach (BaseCoefficientTemplate template in _equipCoeff) {
            if (equipCoeff.ContainsKey(template.m_nId)) {
                Debug.LogError("_equipCoeff m_nId is error:" + template.m_nId);
                continue;
            }
            equipCoeff.Add(template.m_nId, template);
        }

        _equipRecoeff = CsvImporter.Parser<BaseRecoefficientTemplate>(equipRecoeffAsset.bytes);
        foreach (BaseRecoefficientTemplate template in _equipRecoeff) {
            if (equipRecoeff.ContainsKey(template.m_nId)) {
                Debug.LogError("_equipRecoeff m_nId is error:" + template.m_nId);
                continue;
            }
            equipRecoeff.Add(template.m_nId, template);
        }

        _cave = CsvImporter.Parser<BaseCaveTemplate>(caveAsset.bytes);
        foreach (BaseCaveTemplate template in _cave) {
            if (cave.ContainsKey(template.m_nId)) {
                Debug.LogError("_cave m_nId is error:" + template.m_nId);
                continue;
            }
            cave.Add(template.m_nId, template);
        }

        // As in the synchronous method, caveReward is keyed by m_nEverntid.
        _caveReward = CsvImporter.Parser<BaseCaveRewardTemplate>(caveRewardAsset.bytes);
        foreach (BaseCaveRewardTemplate template in _caveReward) {
            if (caveReward.ContainsKey(template.m_nEverntid)) {
                Debug.LogError("_caveReward m_nId is error:" + template.m_nEverntid);
                continue;
            }
            caveReward.Add(template.m_nEverntid, template);
        }

        _huigen = CsvImporter.Parser<BaseHuigenTemplate>(huigenAsset.bytes);
        foreach (BaseHuigenTemplate template in _huigen) {
            if (huigen.ContainsKey(template.m_nId)) {
                Debug.LogError("_huigen m_nId is error:" + template.m_nId);
                continue;
            }
            huigen.Add(template.m_nId, template);
        }

        _begin = CsvImporter.Parser<BaseBeginTemplate>(beginAsset.bytes);
        foreach (BaseBeginTemplate template in _begin) {
            if (begin.ContainsKey(template.m_nId)) {
                Debug.LogError("_begin m_nId is error:" + template.m_nId);
                continue;
            }
            begin.Add(template.m_nId, template);
        }
        //教学
        _teach = CsvImporter.Parser<BaseTeachTemplate>(teachAsset.bytes);
        foreach (BaseTeachTemplate template in _teach) {
            if (teach.ContainsKey(template.m_nId)) {
                Debug.LogError("_teach m_nId is error:" + template.m_nId);
                continue;
            }
            teach.Add(template.m_nId, template);
        }
        //成就
        _achieve = CsvImporter.Parser<BaseAchievementTemplate>(achieveAsset.bytes);
        foreach (BaseAchievementTemplate template in _achieve) {
            if (achieve.ContainsKey(template.m_nId)) {
                Debug.LogError("_achieve m_nId is error:" + template.m_nId);
                continue;
            }
            achieve.Add(template.m_nId, template);
        }
        //称号
        _title = CsvImporter.Parser<BaseTitleTemplate>(titleAsset.bytes);
        foreach (BaseTitleTemplate template in _title) {
            if (title.ContainsKey(template.m_nId)) {
                Debug.LogError("_title m_nId is error:" + template.m_nId);
                continue;
            }
            title.Add(template.m_nId, template);
        }
		//主界面下面的按钮
		_mainbutton = CsvImporter.Parser<BaseMainButtonTemplate>(mainbuttonAsset.bytes);
		foreach (BaseMainButtonTemplate template in _mainbutton) {
			if (mainbutton.ContainsKey(template.m_nId)) {
				Debug.LogError("_title m_nId is error:" + template.m_nId);
				continue;
			}
			mainbutton.Add(template.m_nId, template);
		}
		
        //推荐设置
        _recommend = CsvImporter.Parser<BaseRecommendTemplate>(recommendAsset.bytes);
        foreach (BaseRecommendTemplate template in _recommend) {
            if (recommend.ContainsKey(template.m_nId)) {
                Debug.LogError("_title m_nId is error:" + template.m_nId);
                continue;
            }
            recommend.Add(template.m_nId, template);
        }
		//绑点商店的数据
		_bwShop = CsvImporter.Parser<BaseBWShopTemplate>(bwShopAsset.bytes);
		foreach (BaseBWShopTemplate template in _bwShop) {
			if (bwShop.ContainsKey(template.m_nId)) {
				Debug.LogError("_bwShop m_nId is error:" + template.m_nId);
				continue;
			}
			bwShop.Add(template.m_nId, template);
		}

		_dailyBox = CsvImporter.Parser<BaseDailyBox>(dailyBoxAsset.bytes);
		foreach (BaseDailyBox template in _dailyBox) {
			if (dailyBox.ContainsKey(template.m_nId)) {
				Debug.LogError("_bwShop m_nId is error:" + template.m_nId);
				continue;
			}
			dailyBox.Add(template.m_nId, template);
		}
	
		//副本相关
		_instance = CsvImporter.Parser<BaseInstanceTemplate>(instanceAsset.bytes);
		foreach (BaseInstanceTemplate template in _instance) {
			if (instance.ContainsKey(template.m_nId)) {
				Debug.LogError("_instance m_nId is error:" + template.m_nId);
				continue;
			}
			instance.Add(template.m_nId, template);
		}

		//Boss buff
		_bossBuff = CsvImporter.Parser<BaseBossBuffTemplate>(bossBuffAsset.bytes);
		foreach ( BaseBossBuffTemplate template in _bossBuff ) {
			if ( bossBuff.ContainsKey ( template.m_nId ) ) {
				Debug.LogError ( "bossBuff m_nId is error:" + template.m_nId );
				continue;
			}
			bossBuff.Add ( template.m_nId , template );
		}

		//vip
		_vip = CsvImporter.Parser<BaseVipTemplate>(vipAsset.bytes);
		foreach ( BaseVipTemplate template in _vip ) {
			if ( vip.ContainsKey ( template.m_nId ) ) {
				Debug.LogError ( "_vip m_nId is error:" + template.m_nId );
				continue;
			}
			vip.Add ( template.m_nId , template );
		}

		//功能开启说明
		_functionExplain = CsvImporter.Parser<BaseFunctionExplainTemplate>(functionExplainAsset.bytes);
		foreach ( BaseFunctionExplainTemplate template in _functionExplain ) {
			if ( functionExplain.ContainsKey ( template.m_ExplainId ) ) {
				Debug.LogError ( "_functionExplain m_ExplainId is error:" + template.m_ExplainId );
				continue;
			}
			functionExplain.Add ( template.m_ExplainId , template );
		}

		//传闻
		_secret = CsvImporter.Parser<BaseSecretTemplate>(chuanwenAsset.bytes);
		foreach ( BaseSecretTemplate template in _secret ) {
			if ( secret.ContainsKey ( template.m_nId ) ) {
				Debug.LogError ( "_secret m_nId is error:" + template.m_nId );
				continue;
			}
			secret.Add ( template.m_nId , template );
		}

		// Reaching this ends the enumerator on its first step, so a coroutine started on it
		// finishes in the same frame, with every table above already filled.
		yield break;
    }

    /// <summary>
    /// Iterator twin of LoginBeforDeafAsset limited to its first eight tables, scene through
    /// refine. clothes, equitation, horse, soma, dayToDay, buySpirit and uiUnlock are not loaded
    /// here. It has no guard. If it runs after Awake has already called the synchronous version,
    /// every row it parses takes the duplicate branch and the existing entries stay.
    /// </summary>
    public IEnumerator LoginBeforDeafAsset1() {
        
        _scene = CsvImporter.Parser<BaseSceneTemplate>(sceneAsset.bytes);
        foreach(BaseSceneTemplate template in _scene) {
            if (scene.ContainsKey(template.m_nId)) {
                Debug.LogError("_scene m_nId is error:" + template.m_nId);
                continue;
            }
            scene.Add(template.m_nId, template);
        }
		
		_monster = CsvImporter.Parser<BaseMonsterTemplate>(monsterAsset.bytes);
        foreach(BaseMonsterTemplate template in _monster) {
            if (monster.ContainsKey(template.m_nId)) {
                Debug.LogError("_monster m_nId is error:" + template.m_nId);
                continue;
            }
            monster.Add(template.m_nId, template);
        }
		
		
		_npc = CsvImporter.Parser<BaseNpcTemplate>(npcAsset.bytes);
        foreach(BaseNpcTemplate template in _npc) {
            if (npc.ContainsKey(template.m_nId)) {
                Debug.LogError("_npc m_nId is error:" + template.m_nId);
                continue;
            }
            npc.Add(template.m_nId, template);
        }
		
        _position = CsvImporter.Parser<BasePositionTemplate>(positionAsset.bytes);
        foreach(BasePositionTemplate template in _position) {
            if (position.ContainsKey(template.m_nId)) {
                Debug.LogError("_position m_nId is error:" + template.m_nId);
                continue;
            }
            position.Add(template.m_nId, template);
        }
		
		_task = CsvImporter.Parser<BaseTaskTemplate>(taskAsset.bytes);
        foreach(BaseTaskTemplate template in _task) {
            if (task.ContainsKey(template.m_nId)) {
                Debug.LogError("_task m_nId is error:" + template.m_nId);
                continue;
            }
            task.Add(template.m_nId, template);
        }
		
		// Keyed by m_id, as in the synchronous method.
		_randomName = CsvImporter.Parser<BaseRandomNameTemplate>(RandomNameAsset.bytes);
        foreach(BaseRandomNameTemplate template in _randomName) {
            if (randomName.ContainsKey(template.m_id)) {
                Debug.LogError("_begin m_nId is error:" + template.m_id);
                continue;
            }
            randomName.Add(template.m_id, template);
        }

		
		_daily = CsvImporter.Parser<BaseDailyTemplate>(dailyAsset.bytes);
        foreach(BaseDailyTemplate template in _daily) {
            if (daily.ContainsKey(template.m_nId)) {
                Debug.LogError("_daily m_nId is error:" + template.m_nId);
                continue;
            }
            daily.Add(template.m_nId, template);
        }
		
		_refine = CsvImporter.Parser<BaseRefineTemplate>(refineAsset.bytes);
        foreach(BaseRefineTemplate template in _refine) {
            if (refine.ContainsKey(template.m_nId)) {
                Debug.LogError("_refine m_nId is error:" + template.m_nId);
                continue;
            }
            refine.Add(template.m_nId, template);
        }

        // The only yield ends the iteration, so the whole body runs in the first MoveNext call.
        yield break;
    }
	
    /// <summary>
    /// Unity calls this once when the component initializes. DontDestroyOnLoad applies to a root
    /// GameObject and keeps it when later scenes load, so the tables built next outlive the current
    /// scene.
    /// </summary>
    void Awake () {
        DontDestroyOnLoad(gameObject);

        // Only the first group loads here. The login-after tables and skill stay empty until their
        // methods are called, so code reading item or skill must run after those calls.
        LoginBeforDeafAsset();
    }

    /// <summary>
    /// Loads the skill table on demand, separately from both login groups. The early return skips
    /// repeat calls once any skill exists; if the asset yields no rows, each call parses it again.
    /// </summary>
    public void SetSkillAsset()
    {
        if (skill.Count > 0)
            return;

        _skill = CsvImporter.Parser<BaseSkillTemplate>(skillAsset.bytes);
        foreach (BaseSkillTemplate template in _skill)
        {
            // There is no ContainsKey test here, unlike the other tables. A repeated m_nId makes
            // Dictionary.Add throw ArgumentException, which ends the loop with only the earlier
            // rows stored; skill is then non-empty, so later calls return at the guard.
            skill.Add(template.m_nId, template);
        }
    }

    /// <summary>
    /// Iterator form of SetSkillAsset with the same guard and loop. Both of its yields are yield
    /// break, so it either exits at the guard or loads the whole table in its first step.
    /// </summary>
    public IEnumerator SetSkillAsset1()
    {
        if (skill.Count > 0)
            yield break;

        _skill = CsvImporter.Parser<BaseSkillTemplate>(skillAsset.bytes);
        foreach (BaseSkillTemplate template in _skill)
        {
            skill.Add(template.m_nId, template);
        }
        // Ending without any yield return means StartCoroutine completes this in the same frame it
        // is started.
        yield break;
    }
}
