/// <summary>
/// Reads a single int role id from a Cache.
/// </summary>
public class RemoveBlackNode
{
    public int m_nRoleId;

    public RemoveBlackNode()
    {
    }

    public void Read(Cache cache)
    {
        m_nRoleId = cache.ReadInt();
    }
}
