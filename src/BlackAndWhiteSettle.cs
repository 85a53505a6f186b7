/*
 * Holds the end-of-event reward result; Read fills it from a cache in order: one byte for the win
 * flag, then three ints.
 */
using UnityEngine;
using Client;
public class BlackAndWhiteSettle {
    public  byte win;  //胜利
    public int yueli;//阅历值
    public int yinliang;//银两数量
    public int heibai;//黑白决积分
    public void Read(Cache cache) {
        win = cache.ReadByte();
        yueli = cache.ReadInt();
        yinliang = cache.ReadInt();
        heibai = cache.ReadInt();
    }
}
