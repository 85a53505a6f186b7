/// <summary>
/// Holds one shop entry: an id, the goods id (stored in m_goodId under the key "goodsid"), a price,
/// a contribution gain, a buy value and a daily cap, all ints.
/// </summary>
public class BaseSchoolShopTemplate
{
    [ColumnMapping("id")]
    public int m_id;                     //id
    [ColumnMapping("goodsid")]
    public int m_goodId;                 //物品id
    [ColumnMapping("cost")] 
    public int m_cost;                   //出售价
    [ColumnMapping("pvlv")]
    public int m_pvlv;                   //增加贡献度
    [ColumnMapping("buylv")]
    public int m_buylv;                  //购买
    [ColumnMapping("buylimite")]
    public int m_buylimite;              //每日购买上限





}
