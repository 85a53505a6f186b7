using System;

/// <summary>
/// Black-and-white shop row: the item and the levels to see and to buy it.
/// </summary>
[System.Serializable]
public class BaseBWShopTemplate
{
    [ColumnMapping("id")]
    public int m_nId;                        //编号
    [ColumnMapping("itemid")]
    public int m_nItemId;                    //道具id
    [ColumnMapping("previewlv")]
    public int m_nPreviewLv;                 //预览等级
    [ColumnMapping("buylv")]
    public int m_nBuyLv;                     //购买等级
}
