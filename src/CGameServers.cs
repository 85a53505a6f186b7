/// <summary>
/// Parses a server list reply: a short count, then thirteen fields per server, read in the same
/// order CGameServerList declares them. While reading, it tracks the entry with the largest
/// m_nUnixTime. Afterwards it moves that entry to index 0 by adjacent swaps, so the other entries
/// keep their relative order.
/// </summary>
public class CGameServers
{
	/// <summary>
	/// One server entry. Read fills these fields in exactly this declaration order, which is also
	/// the order they arrive in the reply.
	/// </summary>
	public class CGameServerList
	{
		public int m_nGameServerNumber;
		public string m_sGameServerName;
		public string m_sGameServerArea;
		public string m_sGameServerIp;
		public int m_nGameServerPort;
		public int m_nGameServerState;
        public byte m_bIsHaveRole;
        public long m_lPlatformAccountID;
        public int m_nRoleID;
        public string m_sRoleName;
        public int m_nRoleJob;
        public int m_nRoleImage;
        public int m_nUnixTime;

		public CGameServerList()
		{
		}
	}
	
	public CGameServers()
	{
		this.m_sServerLenght = 0;
        // Starts as an empty array rather than null, so callers can loop over it before any Read.
        this.m_CGameServerList = new CGameServerList[0];

	}
	
	public void Read(Cache cache )
	{
		this.m_sServerLenght = cache.ReadShort();
		// A count of zero leaves an empty list and nothing to reorder. A negative count makes this
		// allocation throw.
		this.m_CGameServerList = new CGameServerList[this.m_sServerLenght];

        // nTime starts at 0, so only a positive timestamp can select an entry; if none is
        // positive, timeIndex stays 0 and nothing moves.
        int nTime = 0;
        int timeIndex = 0;
		for( int nLoop = 0; nLoop < this.m_sServerLenght; nLoop++ )
		{
			this.m_CGameServerList[nLoop] = new CGameServerList();
			this.m_CGameServerList[nLoop].m_nGameServerNumber = cache.ReadInt();
			this.m_CGameServerList[nLoop].m_sGameServerName = cache.ReadString();
			this.m_CGameServerList[nLoop].m_sGameServerArea = cache.ReadString();
			this.m_CGameServerList[nLoop].m_sGameServerIp = cache.ReadString( );
			this.m_CGameServerList[nLoop].m_nGameServerPort = cache.ReadInt( );
			this.m_CGameServerList[nLoop].m_nGameServerState = cache.ReadInt( );
            this.m_CGameServerList[nLoop].m_bIsHaveRole = cache.ReadByte();
            this.m_CGameServerList[nLoop].m_lPlatformAccountID = cache.ReadLong();
            this.m_CGameServerList[nLoop].m_nRoleID = cache.ReadInt();
            this.m_CGameServerList[nLoop].m_sRoleName = cache.ReadString();
            this.m_CGameServerList[nLoop].m_nRoleJob = cache.ReadInt();
            this.m_CGameServerList[nLoop].m_nRoleImage = cache.ReadInt();
            this.m_CGameServerList[nLoop].m_nUnixTime = cache.ReadInt();

            // The strict comparison keeps the first entry when several share the largest
            // timestamp.
            if (this.m_CGameServerList[nLoop].m_nUnixTime > nTime)
            {
                nTime = this.m_CGameServerList[nLoop].m_nUnixTime;
                timeIndex = nLoop;
            }
		}
        //让最新的服务器排在第一个
        for (int i = timeIndex; i > 0; i--)
        {
            // Example: times [3, 4, 8] give timeIndex 2. Swapping at i=2 and then at i=1 yields
            // [8, 3, 4].
            CGameServerList nTempServer = m_CGameServerList[i];
            m_CGameServerList[i] = m_CGameServerList[i - 1];
            m_CGameServerList[i - 1] = nTempServer;
        }
	}
	
	

    public short m_sServerLenght;
    public CGameServerList[] m_CGameServerList;
}
