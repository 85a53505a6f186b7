/// <summary>
/// Reads a single int friend id from a Cache; the id is 0 until Read runs.
/// </summary>
public class FriendDeleteNode
{
    public int m_nFriendId;

    public FriendDeleteNode()
    {
        m_nFriendId = 0;
    }

    public void Read(Cache cache)
    {
        m_nFriendId = cache.ReadInt();
    }
}
