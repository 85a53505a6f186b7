/// <summary>
/// Decodes a short count followed by that many candidate player records from a Cache into an array.
/// Each read replaces any earlier array.
/// </summary>
public class FriendRandomContainer
{
    public short m_sLen;

    public RandomFriend[] m_RandomFriendList;

    public FriendRandomContainer()
    {
        m_sLen = 0;
        m_RandomFriendList = new RandomFriend[0];
    }

    public void Read(Cache cache)
    {
        // A count of 0 gives an empty list. Each entry reads an int id, a string name, a short
        // level, a byte job and a short VIP level.
        m_sLen = cache.ReadShort();
        m_RandomFriendList = new RandomFriend[m_sLen];

        for (int i = 0; i < m_sLen; i++)
        {
            m_RandomFriendList[i] = new RandomFriend();
            m_RandomFriendList[i].m_nPlayID = cache.ReadInt();
            m_RandomFriendList[i].m_PlayName = cache.ReadString();
            m_RandomFriendList[i].m_sPlayLevel = cache.ReadShort();
            m_RandomFriendList[i].m_bPlayJob = cache.ReadByte();
            m_RandomFriendList[i].m_sVipLevel = cache.ReadShort();
        }
    }
    
    public class RandomFriend
    {
        public int m_nPlayID;
        public string m_PlayName;
        public short m_sPlayLevel;
        public byte m_bPlayJob;
        public short m_sVipLevel;
    }
}
