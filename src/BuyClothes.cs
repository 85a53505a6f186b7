/// <summary>
/// Holds a purchase reply: a result byte, then the clothing id, logged after reading.
/// </summary>
public class BuyClothes
{
	public byte result; 
	public int clothesId;   

	public BuyClothes()
	{
	}
	
	public void Read(Cache cache)
	{
		result = cache.ReadByte();
		clothesId = cache.ReadInt();
        UnityEngine.Debug.Log("BuyClothesresult:" + result + "clothesId:" + clothesId);
	}
}
