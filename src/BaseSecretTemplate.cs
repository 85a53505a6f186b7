/// <summary>
/// Holds one row with a requirement type and count, several currency rewards, an item reward
/// string, a contribution value, icon and description strings, and m_taskType.
/// </summary>
public class BaseSecretTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                            //编号
    /// <summary>
    /// Its keys type, times, silver, bw_token, practice, culture, award and des are the same as
    /// BaseTaskDailyTemplate's, though the field names differ, for example m_nAward against
    /// m_strReward.
    /// </summary>
    [ColumnMapping("type")]
    public int m_nType;                          //需求类型
    [ColumnMapping("times")]
    public int m_nTimes;                          //需求数量
    [ColumnMapping("silver")]
    public int m_nSilver;                          //金条
    [ColumnMapping("bw_token")]
    public int m_nBw_token;                          //银两
    [ColumnMapping("practice")]
    public int m_nPractice;                          //历练
    [ColumnMapping("culture")]
    public int m_nCulture;                          //人望
    [ColumnMapping("award")]
    public string m_nAward;                          //道具奖励
    [ColumnMapping("exp")]
    public int m_exp;                          //门派贡献
    [ColumnMapping("icon")]
    public string m_nIcon;                          //图标
    [ColumnMapping("des")]
    public string m_nDes;                          //描述
    [ColumnMapping("tasktype")]
    public int m_taskType;                         //签筒专用字段





}
