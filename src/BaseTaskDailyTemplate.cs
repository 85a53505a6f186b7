/// <summary>
/// Holds one daily task: type, required count, currency and practice rewards, a reward string, a
/// description and an item string, in a class not marked Serializable.
/// </summary>
public class BaseTaskDailyTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                          //编号
    [ColumnMapping("type")]
    public int m_nType;                        //类型
    [ColumnMapping("times")]
    public int m_nTimes;                        //需求数量
    [ColumnMapping("silver")]
    public int m_nSilver;                       //金条
    /// <summary>
    /// The key "bw_token" is stored in m_nBW and "award" below in m_strReward; BaseSecretTemplate
    /// uses the same keys with other field names.
    /// </summary>
    [ColumnMapping("bw_token")]
    public int m_nBW;                           //元宝
    [ColumnMapping("practice")]
    public int m_nPractice;                     //历练
    [ColumnMapping("culture")]
    public int m_nCulture;                      //人望
    [ColumnMapping("award")]
    public string m_strReward; //奖励
    [ColumnMapping("des")]
    public string m_strDesc;                    //描述
    [ColumnMapping("item")]
    public string m_strItem;                    //道具奖励




}
