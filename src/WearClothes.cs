/// <summary>
/// Holds a wear-outfit reply: a result byte, then the outfit id, both logged.
/// </summary>
public class WearClothes
{
	public byte result; 
	public int clothesId;   

	public WearClothes()
	{
	}
	
	public void Read(Cache cache)
	{
		result = cache.ReadByte();
		clothesId = cache.ReadInt();
		UnityEngine.Debug.LogWarning("WearClothesresult:" + result + "clothesId:" + clothesId);
	}
}
