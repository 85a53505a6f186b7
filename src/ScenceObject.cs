/*
 * Holds the display and state data of one role in a scene, plus its battle numbers inside an
 * instance through PlayerBattleInfo. The constructor resets only the animation, names, type,
 * level, paths and position; the other fields keep their initializers or defaults.
 */
using UnityEngine;

public class ScenceObject : MonoBehaviour
{
    public Animation m_Animation;
    public string m_sName;
    public string m_schoolName;
    public RoleType m_type;
    public int m_nJob;
    public RoleState m_state;
    public int m_level;
    public string m_ModePath;
    public string m_TexturePath;
    public Vector3 m_Pos;
    public int m_nScal;
    public int m_nID;
    public int m_nscencID;
    public int m_nSpeed = 300;//移动速度 （MainPlaace使用） 
    public string m_sCurState = "idle01";//记录当前状态：为了播放和移动攻击时候播放动作时记录方便  主要是移动和战斗类
    /// <summary>
    /// Created together with each object, so every role has its own battle info.
    /// </summary>
    public PlayerBattleInfo m_PlayerBattleInfo=new PlayerBattleInfo();

    public ScenceObject()
    {
        m_Animation = null;
        m_sName = (string.Empty);
        m_schoolName = (string.Empty);
        m_type = RoleType.NONE;
        m_level = 0;
        m_ModePath = (string.Empty);
        m_TexturePath = (string.Empty);
        m_Pos = Vector3.zero;
    }
}

//副本角色的战斗信息
public class PlayerBattleInfo
{
    /// <summary>
    /// The properties pass values straight through with no checks, so nothing keeps current HP or
    /// MP between 0 and the maximum.
    /// </summary>
    private int m_nLayer; // 当前层数
    private int m_nPosNum; // 站位
    private int m_nMaxHp; // 最大血量
    private int m_nCurHp; // 当前血量
    private int m_nMaxMp; //最大魔法
    private int m_nCurMp; // 当前魔法

    public int m_CurMp
    {
        get { return m_nCurMp; }
        set { m_nCurMp = value; }
    }
    public int m_MaxMp
    {
        get { return m_nMaxMp; }
        set { m_nMaxMp = value; }
    }
    public int m_MaxHp
    {
        get { return m_nMaxHp; }
        set { m_nMaxHp = value; }
    }
    public int m_CurHp
    {
        get { return m_nCurHp; }
        set { m_nCurHp = value; }
    }
    public int m_Layer
    {
        get { return m_nLayer; }
        set { m_nLayer = value; }
    }
    public int m_PosNum
    {
        get { return m_nPosNum; }
        set { m_nPosNum = value; }
    }
}
