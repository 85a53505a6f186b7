/*
 * Reads the outfit shop list: the worn outfit id, a count, then an outfit id and a flag byte for
 * each entry. Only the ids are kept, in clothesList, which is rebuilt on every read.
 */
using System.Collections.Generic;

public class ClothesInfo
{
	public int wearId;   
	public short clothLen; 
    public List<int> clothesList;

	public ClothesInfo()
	{
	}
	
	public void Read(Cache cache)
	{
		wearId = cache.ReadInt();
		UnityEngine.Debug.LogWarning( "wearId" + wearId );
		clothLen = cache.ReadShort();
		UnityEngine.Debug.LogWarning( "clothLen" + clothLen );
        clothesList = new List<int>();
        for (int i = 0; i < clothLen; i++)
        {
            int clothesId = cache.ReadInt();
			// The byte must still be read so the cache stays lined up with the next entry's id.
			byte isCanBuy = cache.ReadByte();
			UnityEngine.Debug.LogWarning( "clothesId" + clothesId );
            clothesList.Add(clothesId);
        }
	}

    public void ReadTest()
    {
        clothLen = 4;
        UnityEngine.Debug.LogWarning("clothLen" + clothLen);
        clothesList = new List<int>();
        for (int i = 0; i < clothLen; i++)
        {
            int clothesId = 5;
            clothesList.Add(clothesId);
        }
    }
}
