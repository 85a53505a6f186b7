/// <summary>
/// Holds a soul upgrade reply: a result byte, new level and experience. bResult starts at 255,
/// neither 0 nor 1, until a Read replaces it.
/// </summary>
public class SoulUpgrade
{
    public byte bResult;
    public short sLevel;
    public int nExp;

    public SoulUpgrade()
    {
        bResult = 255;
        sLevel = 0;
        nExp = 0;
    }

    public void Read(Cache cache)
    {
        bResult = cache.ReadByte();
        sLevel = cache.ReadShort();
        nExp = cache.ReadInt();

        UnityEngine.Debug.Log("bResult:" + bResult + " sLevel:" + sLevel + " nExp:" + nExp);
    }
}
