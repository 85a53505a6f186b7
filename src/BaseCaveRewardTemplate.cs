using System;

/// <summary>
/// Reward text of one hole adventure event, keyed by event id.
/// </summary>
[System.Serializable]
public class BaseCaveRewardTemplate
{
    [ColumnMapping("eventid")]
    public int m_nEverntid;                  //事件id
    [ColumnMapping("reward")]
    public string m_strReward;               //奖励描述
}
