/// <summary>
/// Holds one building row: type number, name, building id and level, then cost, cooldown, limit,
/// required school level and per-building effect values. Every field is an int except the name and
/// m_text. The class is not marked Serializable.
/// </summary>
public class BaseSchoolBuildingTemplate
{
    [ColumnMapping("number")]
    public int m_number;                 //建筑类型
    [ColumnMapping("name")]
    public string m_name;                //建筑名称
    [ColumnMapping("buildingid")]
    public int m_buildingid;             //建筑id
    [ColumnMapping("lv")]
    public int m_lv;                     //建筑等级
    [ColumnMapping("cost")]
    public int m_cost;                   //发展营地所需的投入
    /// <summary>
    /// The key and field keep the spelling "colddown", and "maxpepole" below is spelled the same
    /// way in both places, so search with these spellings.
    /// </summary>
    [ColumnMapping("colddown")]
    public int m_colddown;               //发展操练所冷却时间
    [ColumnMapping("limit")]
    public int m_limit;                  //发展操练所银两上限
    /// <summary>
    /// This field lacks the m_ prefix that the other fields carry, so references use schoollv.
    /// </summary>
    [ColumnMapping("schoollv")]
    public int schoollv;                 //建造或升级所需的武馆等级
    [ColumnMapping("maxpepole")]
    public int m_maxpepole;              //银票客商户对应人数
    [ColumnMapping("surprise")]
    public int m_surprise;               //低概率事件的概率
    [ColumnMapping("subexp")]
    public int m_subexp;                 //武馆练习的消耗的体魄
    [ColumnMapping("subyl")]
    public int m_subyl;                  //监狱的银两消耗
    [ColumnMapping("box")]
    public int m_box;                    //战斗中体魄的回复速度
    [ColumnMapping("shoplv")]
    public int m_shoplv;                 //商店的等级
    [ColumnMapping("bosshp")]
    public int m_bosshp;                 //北风世界BOSS的血量消耗值
    [ColumnMapping("skilllv")]
    public int m_skilllv;                //武技室可以修炼的武技等级
    [ColumnMapping("text")]
    public string m_text;                //提交类型描述




}
