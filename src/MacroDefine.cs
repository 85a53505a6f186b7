/*
 * Holds action name strings grouped as attack, hit, dodge, idle, stun and death, tutorial, win and
 * ride, plus integer career IDs.
 */
using System.Runtime.InteropServices;	// Marshal



//角色动作索引
public class ActionIndex
{
    //case 1: 物理攻击,法术攻击
    public const string m_Atk1 = "ATK1";
    /// <summary>
    /// All members are const, so their values are copied into the code that uses them at compile
    /// time.
    /// </summary>
    public const string m_Atk2 = "ATK2";
    public const string m_Atk3 = "ATK3";
    public const string m_Atk4 = "ATK4";
    public const string m_Atk5 = "ATK5";//新增其他职业攻击 火药弹
    public const string m_Atk6 = "ATK6";//新增其他职业攻击 魔炮
    public const string m_Atk7 = "ATK7";//新增弩炮攻击
    public const string m_Atk8 = "ATK8";//新增蛋攻击
    public const string m_Atk9 = "ATK9";//回旋镖攻击

    //case 2: 物理受击
    public const string m_Batk = "BATK";
    /// <summary>
    /// The numbered hit variants follow the plain BATK. Entries 31 to 40 have no label.
    /// </summary>
    public const string m_Batk1 = "BATK1";//枪械师受击
    public const string m_Batk2 = "BATK2";//战士受击
    public const string m_Batk3 = "BATK3";//法师受击
    public const string m_Batk4 = "BATK4";//忍者受击
    public const string m_Batk5 = "BATK5";//犀牛受击
    /// <summary>
    /// BATK5 and BATK6 carry the same note.
    /// </summary>
    public const string m_Batk6 = "BATK6";//犀牛受击
    public const string m_Batk7 = "BATK7";//矿工受击
    public const string m_Batk8 = "BATK8";//猪猪弓受击
    public const string m_Batk9 = "BATK9";//王子受击
    public const string m_Batk10 = "BATK10";//龙受击
    public const string m_Batk11 = "BATK11";//干草乌鸦受击
    public const string m_Batk12 = "BATK12";//企鹅受击
    public const string m_Batk13 = "BATK13";//黑猪受击
    public const string m_Batk14 = "BATK14";//白猪受击
    public const string m_Batk15 = "BATK15";//大水牛受击
    public const string m_Batk16 = "BATK16";//巨蛇受击
    public const string m_Batk17 = "BATK17";//博士挂
    public const string m_Batk18 = "BATK18";//铜像
    public const string m_Batk19 = "BATK19";//骑龙受击
    public const string m_Batk20 = "BATK20";//猪猪弓受击盾
    public const string m_Batk21 = "BATK21";//野猪受击
    public const string m_Batk22 = "BATK22";//新增卡铁
    public const string m_Batk23 = "BATK23";//新增沙漠FBOSS
    public const string m_Batk24 = "BATK24";//新增冰原FBOS
    public const string m_Batk25 = "BATK25";//新增雪人
    public const string m_Batk26 = "BATK26";//竹子
    public const string m_Batk27 = "BATK27";//新增冰原小怪
    public const string m_Batk28 = "BATK28";//新增血果
    public const string m_Batk29 = "BATK29";//新增大雪人
    public const string m_Batk30 = "BATK30";//新增法老王
    public const string m_Batk31 = "BATK31";
    public const string m_Batk32 = "BATK32";
    public const string m_Batk33 = "BATK33";
    public const string m_Batk34 = "BATK34";
    public const string m_Batk35 = "BATK35";
    public const string m_Batk36 = "BATK36";
    public const string m_Batk37 = "BATK37";
    public const string m_Batk38 = "BATK38";
    public const string m_Batk39 = "BATK39";
    public const string m_Batk40 = "BATK40";

    //case 3: 闪避和招架
    public const string m_Dodge = "DODGE";

    //case 4:
    public const string m_Wait = "idle01";
    /// <summary>
    /// Unlike most entries here, the idle, attack-idle and skill values are lowercase or camel case
    /// with a 01 suffix.
    /// </summary>
    public const string m_Await = "atkIdle01";
    public const string m_Skill01 = "skill01";

    //case 5:
    public const string m_Stun = "STUN";
    public const string m_Death = "DEAD";
    public const string m_SIT = "SIT";

    /// <summary>
    /// MOVE1 does not belong to any of the labelled groups.
    /// </summary>
    public const string m_MOVE1 = "MOVE1";
    //新手教学动作
    public const string m_BSHOW1 = "BSHOW1";
    public const string m_BSHOW2 = "BSHOW2";
    public const string m_ASHOW1 = "ASHOW1";
    public const string m_ASHOW2 = "ASHOW2";
    public const string m_BEGIN1 = "BEGIN1";
    public const string m_BEGIN2 = "BEGIN2";
    public const string m_BEGIN3 = "BEGIN3";
    //胜利
    public const string m_WIN1 = "win01";
    /// <summary>
    /// The first win value is lowercase "win01", while the other two are uppercase.
    /// </summary>
    public const string m_WIN2 = "WIN2";
    public const string m_WIN3 = "WIN3";

    //骑乘，坐骑
    public const string m_RIDE1 = "RIDE1";
    public const string m_RIDE2 = "RIDE2";
}

//职业
public class CAREER
{
    /// <summary>
    /// Career IDs run from 1 to 4. There is no 0.
    /// </summary>
    public const int SWORDSMAN = 1;
    public const int BLADE = 2;
    public const int STICK = 3;
    public const int CHIVALROUS = 4;
}
