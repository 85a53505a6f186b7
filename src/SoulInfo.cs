/// <summary>
/// Holds the soul level and experience, read as a short then an int, and logged.
/// </summary>
public class SoulInfo
{
    public short sLevel;
    public int nExp;

    public SoulInfo()
    {
        sLevel = 0;
        nExp = 0;
    }

    public void Read(Cache cache)
    {
        sLevel = cache.ReadShort();
        nExp = cache.ReadInt();

        UnityEngine.Debug.Log("sLevel:" + sLevel + " nExp:" + nExp);
    }
}
