/// <summary>
/// Holds one player's VIP record, read as id, level and total gold. Set copies all three fields, so
/// RoleMessage can mirror another record into its own.
/// </summary>
public class VipInfo
{
    public int nPlayerID; 
    public short sVipLevel;  
    public int nTotalGold; 

	public VipInfo()
    {
        nPlayerID = 0;
        sVipLevel = 0;
        nTotalGold = 0;
    }

    public void Set(VipInfo info)
    {
        nPlayerID  = info.nPlayerID;
        sVipLevel  = info.sVipLevel;
        nTotalGold = info.nTotalGold;
    }

	public void Read(Cache cache)
    {
		nPlayerID = cache.ReadInt();
		sVipLevel = cache.ReadShort();
		nTotalGold = cache.ReadInt();
		UnityEngine.Debug.Log("nPlayerID:" + nPlayerID + " vipLevel:" + sVipLevel + " totalGold:" + nTotalGold);
	}	
}
