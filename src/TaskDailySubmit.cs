/// <summary>
/// Reads a result byte, then an int id, from a Cache and logs both; the constructor calls Clear,
/// which resets them to 0xff and zero.
/// </summary>
public class TaskDailySubmit
{
    public byte bResult;
    public int nId;

    public TaskDailySubmit() { Clear(); }

    public void Read(Cache cache)
    {
        bResult = cache.ReadByte();
        nId = cache.ReadInt();
        UnityEngine.Debug.Log("daily submit:" + bResult + " id:" + nId);
    }

    public void Clear() { bResult = 0xff; nId = 0; }
}
