/*
 * Holds another player's role, equipment and soul data, read from one server reply. Read fills
 * part of a RoleInfoNode in a fixed order, then a counted equipment list, then the soul level and
 * experience. getEquipByIdx then looks up equipment by its slot index in that list.
 */
using System.Collections.Generic;

public class OtherPlayerInfo
{
    public RoleInfoNode otherPlayer;

    public List<EquipInfoNode> equipList;

    public short sSoulLevel;
    public int nSoulExp;

    public OtherPlayerInfo()
    {
        // The soul level starts at 1 until a read supplies one.
        sSoulLevel = 1;
        nSoulExp = 0;

        otherPlayer = new RoleInfoNode();
        // 8 is only the starting capacity; the list grows if more entries arrive.
        equipList = new List<EquipInfoNode>(8);    
    }

    public void Read(Cache cache)
    {
        otherPlayer.nRoleID = cache.ReadInt();
        // A role id of 0 ends the read early. The rest of the message is not consumed, and
        // equipList and the soul values keep whatever the previous read left.
        if( otherPlayer.nRoleID == 0 )
        {
            return;
        }
        // The name's length comes first, as a short.
        otherPlayer.sRoleName = cache.ReadString(cache.ReadShort());
        otherPlayer.sProfession = cache.ReadShort();
	    otherPlayer.sLevel = cache.ReadShort();
        otherPlayer.nFighting = cache.ReadInt();
	    otherPlayer.nExp = cache.ReadInt();
	    otherPlayer.nMaxExp = cache.ReadInt();
	    otherPlayer.sVipLevel = cache.ReadShort();
	    otherPlayer.nStartShow = cache.ReadInt();
	    otherPlayer.nWinShow = cache.ReadInt();
	    otherPlayer.nBlood = cache.ReadInt();
	    otherPlayer.nRates = cache.ReadInt();
	    otherPlayer.nBone = cache.ReadInt();
	    otherPlayer.nPhysique = cache.ReadInt();
	    otherPlayer.nForce = cache.ReadInt();
	    otherPlayer.nEndurance = cache.ReadInt();
	    otherPlayer.nComprehension = cache.ReadInt();
	    otherPlayer.nAttack = cache.ReadInt();
	    otherPlayer.nDefense = cache.ReadInt();
	    otherPlayer.nScore = cache.ReadInt();
	    otherPlayer.nEvade = cache.ReadInt();
	    otherPlayer.nCritical = cache.ReadInt();
	    otherPlayer.nParry = cache.ReadInt();
	    otherPlayer.nPierce = cache.ReadInt();
	    otherPlayer.nTenacity = cache.ReadInt();
	    otherPlayer.nWeaponID = cache.ReadInt();
		otherPlayer.nClothID = cache.ReadInt();
		UnityEngine.Debug.LogWarning( "nClothID" + otherPlayer.nClothID );
		int nEquipNum = cache.ReadShort();//装备数量
	    EquipInfoNode tEquip = null;
	    // Cleared so the list holds only this message's equipment; for example, a count of 3 gives
	    // exactly three entries.
	    equipList.Clear();
	    for( int i = 0; i < nEquipNum; ++i )
	    {
            tEquip = new EquipInfoNode();
		    tEquip.sEquipId = cache.ReadInt();
            tEquip.sEquipIndex = cache.ReadShort();
            tEquip.sRank = cache.ReadShort();
            tEquip.sRelv = cache.ReadShort();
            tEquip.sGemNum = cache.ReadShort();
		    tEquip.sGemOneId = cache.ReadInt();
		    tEquip.sGemTwoId = cache.ReadInt();
		    tEquip.sGemThreeId = cache.ReadInt();
		    tEquip.sGemFourId = cache.ReadInt();
            equipList.Add(tEquip);
	    }
	    //武魂
	    sSoulLevel = cache.ReadShort();
	    nSoulExp = cache.ReadInt();
    }

    /// <summary>
    /// Returns the first entry whose sEquipIndex equals idx, or null when none matches or the list
    /// is null.
    /// </summary>
    public EquipInfoNode getEquipByIdx( short idx ) 
    {
        EquipInfoNode eqn = null;
	    
        if( equipList != null ) 
        {
            eqn = equipList.Find( 
                                item =>
                                {
                                    return  item.sEquipIndex == idx;
                                } );
	    }
	    return eqn;
    }
}
