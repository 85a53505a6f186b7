using UnityEngine;

public class Tips 
{
	/// <summary>
	/// Enum values start at 0: FloatTip is 0 and GoldLack is 1.
	/// </summary>
	public enum TipsType{
		/// <summary>
        /// 打开界面请求
        /// </summary>
		FloatTip,
		/// <summary>
        /// 钻石不足
        /// </summary>
		GoldLack
	}
	/// <summary>
    /// 提示类型
    /// 1.请求打开界面的tip
    /// 2.钻石不足界面tip
    /// </summary>
	public TipsType tipsType;
	/// <summary>
    /// 回传提示string字符串
    /// </summary>
	public string tipsStr;
}
