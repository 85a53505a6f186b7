/*
 * Defines the bodies of scene messages and how each one is read from a Cache. Every Read pulls its
 * fields in a fixed order with fixed types, so the order must match what the sender writes.
 * Reading one field too many or too few shifts every field after it. LoadSceneNode carries
 * count-prefixed arrays of players and monsters.
 */
using UnityEngine;


//角色移动
public class PlayerMoveNode 
{
    public float sPosX;	// 位置X坐标
	public float sPosY;	// 位置Y坐标
	public float sPosZ;	// 位置Z坐标
	public int nUserID;	// 用户ID

    public PlayerMoveNode()
    {
      sPosX = 0;
      sPosY = 0;
      sPosZ = 0;
      nUserID = 0;
    } 

    public void Read(Cache cache)
    {
        sPosX = cache.ReadFloatNew();
		sPosY = cache.ReadFloatNew();
		sPosZ = cache.ReadFloatNew();
		nUserID = cache.ReadInt();
    }

    override
    public string ToString()
    {
        return string.Format("PosX = {0},PosY = {1}, PosZ = {2},UserID = {3}", sPosX, sPosY, sPosZ, nUserID);
    }

};

//加载场景信息
public class LoadSceneNode 
{ 
    public short sPlayerLen;	// 用户数组中有效数据的长度
    public PlayerInfoNode[] szPlayerArr;	// 进入场景的用户数组
    public short sMonsterLen;	// 怪物数组中有效数据的长度
    public MonsterInfoNode[] szMonsterArr;	// 怪物数组

    public LoadSceneNode()
    {
       sPlayerLen = 0;
       sMonsterLen = 0;
    }

    public void Read(Cache cache)
    {
        // A short count comes before each array. A count of 0 gives an empty array, and a negative
        // count makes the array allocation throw.
        sPlayerLen = cache.ReadShort();
        szPlayerArr = new PlayerInfoNode[sPlayerLen];
        // Players are read inline rather than through PlayerInfoNode.Read, and this loop stops
        // after positionName, so nClothID, HorseId and HorseSpeed are not read here and stay 0.
        for (int i = 0; i < sPlayerLen; ++i)
        {
            szPlayerArr[i] = new PlayerInfoNode();
            szPlayerArr[i].sPosX = cache.ReadFloatNew();
            szPlayerArr[i].sPosY = cache.ReadFloatNew();
            szPlayerArr[i].sPosZ = cache.ReadFloatNew();
            szPlayerArr[i].nPlayerID = cache.ReadInt();
            szPlayerArr[i].sServerNo = cache.ReadShort();
            szPlayerArr[i].sLevel = cache.ReadShort();
            szPlayerArr[i].sJob = cache.ReadShort();
            // The name has its own short length read just before it, while schoolName and
            // positionName use the parameterless ReadString.
            short nameLen = cache.ReadShort();
            szPlayerArr[i].strName = cache.ReadString(nameLen);
            szPlayerArr[i].nWeaponID = cache.ReadInt();
            szPlayerArr[i].sState = cache.ReadShort();
            szPlayerArr[i].nTitleID = cache.ReadInt();
            szPlayerArr[i].nSceneID = cache.ReadInt();

            szPlayerArr[i].schoolName = cache.ReadString();
            szPlayerArr[i].position = cache.ReadShort();
            szPlayerArr[i].positionName = cache.ReadString();
        }

        sMonsterLen = cache.ReadShort();
        szMonsterArr = new MonsterInfoNode[sMonsterLen];
        for (int i = 0; i < sMonsterLen; i++)
        {
            szMonsterArr[i] = new MonsterInfoNode();
            // Monster positions are read as shorts here, unlike the float positions of players.
            szMonsterArr[i].sPosX = cache.ReadShort();
            szMonsterArr[i].sPosY = cache.ReadShort();
            szMonsterArr[i].nUniqueID = cache.ReadInt();
            szMonsterArr[i].nMonsterID = cache.ReadInt();
            szMonsterArr[i].nHp = cache.ReadInt();
            szMonsterArr[i].nMp = cache.ReadInt();
            szMonsterArr[i].nHpLim = cache.ReadInt();
            szMonsterArr[i].nMpLim = cache.ReadInt();
            szMonsterArr[i].sLevel = cache.ReadShort();
        }

    }
};

//怪物出生
public class MonsterInfoNode
{
    public short sPosX;	// 位置X坐标
    public short sPosY;	// 位置Y坐标
    public int nUniqueID;	// 怪物唯一编号
    public int nMonsterID;	// 怪物在DB中的ID
    public int nHp;		 // 当前血量
    public int nMp;		 // 当前魔法
    public int nHpLim;	// 最大血量
    public int nMpLim;	// 最大魔法
    public short sLevel;	// 怪物等级

    public MonsterInfoNode()
    {
        sPosX = 0;
        sPosY = 0;
        nUniqueID = 0;
        nMonsterID = 0;
        nHp = 0;
        nMp = 0;
        nHpLim = 0;
        nMpLim = 0;
        sLevel = 0;
    }

    /// <summary>
    /// Same field order and types as the inline monster loop in LoadSceneNode.Read.
    /// </summary>
    public void Read(Cache cache)
    {
        sPosX = cache.ReadShort();
        sPosY = cache.ReadShort();
        nUniqueID = cache.ReadInt();
        nMonsterID= cache.ReadInt();
        nHp = cache.ReadInt();
        nMp = cache.ReadInt();
        nHpLim = cache.ReadInt();
        nMpLim = cache.ReadInt();
        sLevel = cache.ReadShort();
    }
}

//玩家信息
public class PlayerInfoNode
{
    public float sPosX;	// 位置X坐标
    public float sPosY;	// 位置Y坐标
    public float sPosZ;	// 位置Z坐标
    public int nPlayerID;	// 用户ID
    public short sServerNo;	// 服务器编号
    public short sLevel;	// 等级
    public short sJob;		// 职业
    public string strName;	// 名字
    public int nWeaponID;	// 武器ID
    public short sState;    // 用户状态，0：活着，1：死亡
    public int nTitleID;	//称号信息
    public int nSceneID;
    public int nClothID;
    public string schoolName;
    public short position;
    public string positionName;
    public PlayerInfoNode()
    {
        sPosX = 0;
        sPosY = 0;
        sPosZ = 0;
        nPlayerID = 0;
        sServerNo = 0;
        sLevel = 0;
        sJob = 0;
        strName = string.Empty;
        nWeaponID = 0;
        sState = 0;
        nTitleID = 0;
        nSceneID = 0;
    }

    /// <summary>
    /// Unlike the LoadSceneNode loop, this also reads the cloth ID after the scene ID and the horse
    /// ID and speed at the end. A player read here therefore consumes more fields than one read in
    /// that loop.
    /// </summary>
    public void Read(Cache cache)
    {
        sPosX = cache.ReadFloatNew();
        sPosY = cache.ReadFloatNew();
        sPosZ = cache.ReadFloatNew();
        nPlayerID = cache.ReadInt();
        sServerNo = cache.ReadShort();
        sLevel = cache.ReadShort();
        sJob = cache.ReadShort();
        short nameLen = cache.ReadShort();
        strName = cache.ReadString(nameLen);
        nWeaponID = cache.ReadInt();
        sState = cache.ReadShort();
        nTitleID = cache.ReadInt();
        nSceneID = cache.ReadInt();
        nClothID = cache.ReadInt();
        schoolName = cache.ReadString();
        position = cache.ReadShort();
        positionName = cache.ReadString();
        HorseId = cache.ReadInt();
        HorseSpeed = cache.ReadInt();
    }

    /// <summary>
    /// Declared after Read but filled by it as the last two ints; the constructor leaves them at
    /// their default of 0.
    /// </summary>
    public int HorseId;
    public int HorseSpeed;
};

//离开场景
public class PlayerLeaveNode 
{
    public int nUserID;	// 用户ID
    public int nSceneID; //场景ID

    public PlayerLeaveNode()
    {
        nUserID = 0;
        nSceneID = 0;
    }

    public void Read(Cache cache)
    {
        nUserID = cache.ReadInt();
        nSceneID = cache.ReadInt();
    }

};

//切换场景
public class SwitchSceneNode 
{
    public short sResult;	// 结果, 0成功，1，无效场景ID，2，条件没有满足
    public float sPosX;	// 角色的出生点X坐标
    public float sPosY;	// 角色的出生点Y坐标
    public float sPosZ;	// 角色的出生点Z坐标
    public int nSceneID;	// 场景ID

    public SwitchSceneNode()
    {
        sResult = 0;
        sPosX = 0;
        sPosY = 0;
        sPosZ = 0;
        nSceneID = 0;
}

/// <summary>
/// The result code comes first, then the spawn position, then the target scene ID, which
/// ReturnConversionMap copies into the role info.
/// </summary>
public void Read(Cache cache)
{
    sResult = cache.ReadShort();
    sPosX = cache.ReadFloatNew();
    sPosY = cache.ReadFloatNew();
    sPosZ = cache.ReadFloatNew();
    nSceneID = cache.ReadInt();
}

};
