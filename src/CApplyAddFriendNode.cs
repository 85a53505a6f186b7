/// <summary>
/// Holds one player entry decoded from a Cache. Read takes an int, a string, a short, a byte and a
/// short in that fixed order, so the field order must match the sender's.
/// </summary>
public class CApplyAddFriendNode
{
    public int m_nUserId;
    public string m_Name;
    public short m_sLevel;
    public byte m_bJob;
    public short m_sVip;

    public CApplyAddFriendNode()
    {
    }

    /// <summary>
    /// Copies each field one by one; the name string reference is shared rather than duplicated.
    /// </summary>
    public CApplyAddFriendNode(CApplyAddFriendNode node)
    {
        m_nUserId = node.m_nUserId;
        m_Name = node.m_Name;
        m_sLevel = node.m_sLevel;
        m_bJob = node.m_bJob;
        m_sVip = node.m_sVip;
    }

    public void Read(Cache cache)
    {
        m_nUserId = cache.ReadInt();
        m_Name = cache.ReadString();
        m_sLevel = cache.ReadShort();
        m_bJob = cache.ReadByte();
        m_sVip = cache.ReadShort();
    }
}
