/// <summary>
/// Holds a payment reply. Read and Set touch only the order number and server id, so price,
/// goodName and roleId keep their values.
/// </summary>
public class PayMoneyInfo
{
    public int payNOId;
    public int serverId;

    public double price;
    public string goodName;
    public string roleId;

    public PayMoneyInfo()
    {
        payNOId = 0;
        serverId = 0;
    }

    public void Set(PayMoneyInfo info)
    {
        payNOId  = info.payNOId;
        serverId = info.serverId;
    }

    public void Read(Cache cache)
    {
        payNOId   = cache.ReadInt();
        serverId  = cache.ReadInt();
    }
}
