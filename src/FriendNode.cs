/*
 * Decodes a friend list or a blacklist from a Cache into dictionaries keyed by id. Read takes a
 * list-type byte and clears the matching dictionary. It then reads a short count and that many
 * friend records, adding each one by its id. Both dictionaries persist across calls, so a read of
 * type 1 or 2 replaces only that list.
 */
using System.Collections.Generic;

public class FriendNode
{
    public short m_sLen;

    public byte list_type;
    public CRequestFriend[] m_CRequestFriend;

    /// <summary>
    /// Kept across reads; filled only when list_type is 1.
    /// </summary>
    public Dictionary<int, CRequestFriend> m_CRequestFriend_Friend = new Dictionary<int, CRequestFriend>();
    public Dictionary<int, CRequestFriend> m_CRequestFriend_Black = new Dictionary<int, CRequestFriend>();

    public FriendNode()
    {
        m_sLen = 0;
        list_type = 0;
        m_CRequestFriend = new CRequestFriend[0];
    }

    public void Read(Cache cache)
    {
        list_type = cache.ReadByte();
        if (list_type == 1)
        {
            m_CRequestFriend_Friend.Clear();
        }
        else if (list_type == 2)
        {
            m_CRequestFriend_Black.Clear();
        }

        m_sLen = cache.ReadShort();
        m_CRequestFriend = new CRequestFriend[m_sLen];

        CRequestFriend friend = null;

        for (int i = 0; i < m_sLen; i++)
        {
            friend = new CRequestFriend();

            friend.m_nFriendID = cache.ReadInt();
            friend.m_FriendName = cache.ReadString();
            friend.m_bJob = cache.ReadByte();
            friend.m_bType = cache.ReadByte();
            friend.m_bOnLine = cache.ReadByte();
            friend.m_sFriendLevel = cache.ReadShort();
            friend.m_sFriendVipLevel = cache.ReadShort();
            friend.m_nFactionId = cache.ReadInt();
            friend.m_Faction = cache.ReadString();

            // Every type other than 1 goes to the blacklist dictionary, including types that
            // cleared nothing. For example, type 3 appends to the blacklist without clearing it
            // first.
            if (list_type == 1)
            {
                // Dictionary.Add throws if the same id appears twice within one read.
                m_CRequestFriend_Friend.Add(friend.m_nFriendID, friend);
            }
            else
            {
                m_CRequestFriend_Black.Add(friend.m_nFriendID, friend);
            }
        }
    }
    
    public class CRequestFriend
    {
        public int m_nFriendID;
        public string m_FriendName;
        public byte m_bJob;
        public byte m_bType;
        public byte m_bOnLine;
        public short m_sFriendLevel;
        public short m_sFriendVipLevel;
        public int m_nFactionId;
        public string m_Faction;
    }
}
