/*
 * Holds world-boss and Nian beast data decoded from server replies. Each Read method consumes
 * values from a Cache in a fixed order, so field order and sizes must match what the server
 * writes. WordBossType keeps default boss health and id until a reply overwrites them.
 */
using UnityEngine;

//年兽
public class WordBossType
{
    public WorldBossRankNode[] nWorldBossRankNode;
    public int nBossBloodMax;
    public int nBossBlood;
    public int nRank;
    public float nDamage;
    public int nSliver;
    public int nLeftTime;
    public int buffBuy;
    /// <summary>
    /// Default boss id; ReadTest sets the same value again.
    /// </summary>
    public int BossId = 1054001;
    public struct WorldBossRankNode
    {
        public string playerName;
        public int nDamage;
    }
    public WordBossType()
    {
        nBossBloodMax = 10000000;
        nBossBlood = 0;
        nLeftTime = 0;
    }

    /// <summary>
    /// Reads a short count, then a name and a damage value for each entry, and stores them in
    /// reverse order: entries read as A, B, C end up as C, B, A. A count of 0 gives an empty array.
    /// </summary>
    public void ReadInfo(Cache cache)
    {

        short size = cache.ReadShort();
        nWorldBossRankNode = new WorldBossRankNode[size];
        Debug.Log("len" + size);
        for (int i = 0; i < nWorldBossRankNode.Length; ++i)
        {
            nWorldBossRankNode[i] = new WorldBossRankNode();
            nWorldBossRankNode[i].playerName = cache.ReadString();
            nWorldBossRankNode[i].nDamage = cache.ReadInt();
            Debug.Log("playerName" + i + nWorldBossRankNode[i].playerName + "nDamage:" + nWorldBossRankNode[i].nDamage);
        }
        WorldBossRankNode[] newNodeList= new WorldBossRankNode[size];
        for (int i = 0; i < size; i++)
        {
            newNodeList[i] = nWorldBossRankNode[size-1-i];
        }
        nWorldBossRankNode = newNodeList;
        nBossBlood = cache.ReadInt();
        int maxBlood = cache.ReadInt();
        // A max health of 0 or less keeps the previous value, which starts at 10,000,000.
        if (maxBlood > 0)
        {
            nBossBloodMax = maxBlood;
        }
        nLeftTime = cache.ReadInt();
        Debug.Log("nBossBlood:" + nBossBlood + "nBossBloodMax:" + nBossBloodMax + "nLeftTime:" + nLeftTime);

    }
    public void ReadPlayInfo(Cache cache)
    {
        // The int read here is stored in a float field.
        nDamage = cache.ReadInt();

            Debug.Log("nDamage:" + nDamage);

    }
    /// <summary>
    /// Fills fixed values without reading a cache: five zero-damage entries, rank 6, 100000 silver
    /// and 70 seconds left.
    /// </summary>
    public void ReadTest()
    {
        BossId = 1054001;
        nWorldBossRankNode = new WorldBossRankNode[5];
        for (int i = 0; i < nWorldBossRankNode.Length; i++)
        {
            nWorldBossRankNode[i] = new WorldBossRankNode();
            nWorldBossRankNode[i].nDamage = 0;
            nWorldBossRankNode[i].playerName = "测试玩家";
        }
        nBossBloodMax = 10000000;
        nBossBlood = 0;
        nRank = 6;
        nDamage = 0;
        nSliver = 100000;
        nLeftTime = 70;
    }
}

//结算
public class WorldBossSettle
{
    public short settleRank; // 当前玩家排名
    public int exp; // 当前玩家奖励的经验
    public int nSliver; // 当前玩家奖励的银币
    public int targetRew; // 当前玩家击杀目标奖励
    public int lastHitRew; // 最后一击玩家奖励
    public WorldBossSettle()
    { }
    /// <summary>
    /// Reads one short followed by four ints, in field order.
    /// </summary>
    public void Read(Cache cache )
    {
        settleRank = cache.ReadShort();
        exp = cache.ReadInt();
        nSliver = cache.ReadInt();
        targetRew = cache.ReadInt();
        lastHitRew = cache.ReadInt();

        Debug.Log("settleRank:" + settleRank + "exp:" + exp + "nSliver:" + nSliver + "targetRew:" + targetRew + "lastHitRew:" + lastHitRew);

    }

}
//boss
public class ActiveBossInfo
{
    public int bossId;
    public int curHealth;
    public int totalHealth;
    public int leftTime;
    public ActiveBossInfo()
    { }
    /// <summary>
    /// Four ints in order: id, current health, total health, time left.
    /// </summary>
    public void Read(Cache cache)
    {
        bossId = cache.ReadInt();
        curHealth = cache.ReadInt();
        totalHealth = cache.ReadInt();
        leftTime = cache.ReadInt();
        Debug.Log("BossInfo id:" + bossId + " cur:" + curHealth + " all:" + totalHealth + " leftTime:" + leftTime);

    }
}
//年兽信息
public class NianShouInfo
{
    public int nBlood;              //服务器总血量
    public int nAllBlood;           //全部血量
    public int nLeftTime;           //剩余时间
    public NianShouInfo()
    {
        nBlood = 0;
        nAllBlood = 0;
        nLeftTime = 0;
    }
    public void Read(Cache cache)
    {
        nBlood = cache.ReadInt();
        nAllBlood = cache.ReadInt();
        nLeftTime = cache.ReadInt();
        Debug.Log("血量:" + nBlood + " all blood:" + nAllBlood + " nLeftTime:" + nLeftTime);

    }
}

//攻击
public class NianShouAttack
{
    public byte bResult;            //实际扣血
    public byte bCDTime;            //CD
    public byte bType;              //自动还是手动

    public NianShouAttack()
    {
        // bResult reads 5 until the first Read.
        bResult = 5;
        bCDTime = 0;
        bType = 0;
    }
    public void Read(Cache cache)
    {
        // Each value is a single byte, so all three lie in the range 0 to 255.
        bResult = cache.ReadByte();
        bCDTime = cache.ReadByte();
        bType = cache.ReadByte();
        Debug.Log("攻击年兽：" + bResult + " cd:" + bCDTime + " byte:" + bType);
    }
}
