/*
 * Holds the client's view of the black-and-white event: side, state, timer, per-side counts and
 * scores, win counts and the current list of challengeable players.
 */
using UnityEngine;
using Client;
public class BlackAndWhiteType
{
    public struct player {
        public int playerId;//玩家ID
        public string playName; //玩家名称
        public byte playCareer; //玩家职业
        public short playLevel; //玩家等级
    }
    public short ground;
    public short color;
	/// <summary>
    /// 状态  0准备  1进入战场  2开始   3结束
    /// </summary>
    public short state;
    public int surTime;
    public player[] playerWhite;
    public player[] playerBlack;
    public player[] playerEnemy;
    //白方
    public short whiteNum;
    //黑方
    public short blackNum;
    //白方
    public int whiteJifen;
    //黑方
    public int blackJifen;
    public short myWin;
    public short doubleWin;
    /// <summary>
    /// Reads a short count, then that many players, each as an int id, a string, a byte and a
    /// short. A count of 0 leaves an empty array, and a negative count makes the array allocation
    /// throw.
    /// </summary>
    public void ReadXuanZhan(Cache cache) {
        short res = cache.ReadShort();
        playerEnemy = new player[res];
        for (int i = 0; i < res; i++) {
            // player is a struct, so these writes change the array element in place.
            playerEnemy[i].playerId = cache.ReadInt();
            playerEnemy[i].playName = cache.ReadString();
            playerEnemy[i].playCareer = cache.ReadByte();
            playerEnemy[i].playLevel = cache.ReadShort();
        }
    }
    //如果取服务器数据出错，调用该接口测试
    public void ReadXuanZhanTest() {
        short res = 5;
        playerEnemy = new player[res];
        for (int i = 0; i < res; i++) {
            playerEnemy[i].playerId = 1000;
            playerEnemy[i].playName ="ssss";
            playerEnemy[i].playCareer = 1;
            playerEnemy[i].playLevel = 50;
        }
    }
}
