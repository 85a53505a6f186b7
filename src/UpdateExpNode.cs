/// <summary>
/// Holds one experience value, read from the cache as a single int.
/// </summary>
public class UpdateExpNode
{
    public int nExp;

    public UpdateExpNode()
    {
        nExp = 0;
    }

    public void Read(Cache cache)
    {
        nExp = cache.ReadInt();
    }
}
