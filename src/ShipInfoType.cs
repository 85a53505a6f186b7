/*
 * Holds the client-side state of the ship task in public fields. Read(Cache) fills these fields
 * from a received message in a fixed order, ending with a counted list of TingZhang entries. The
 * parameterless Read fills the same fields with fixed sample values and uses no cache.
 */
using UnityEngine;

public class ShipInfoType {

    //当前任务执行第count次  第一次0启示
    public short count;
    //0未开始1正在进行2可领取
    public short ifRun;
    //是否可以祭拜
    public byte ifBaiJi;
    //倍数
    public short rewMultiple;
    //剩余时间
    public int surTime;
    //银两
    public int rewSilver;
    //阅历
    public int rewExp;
    //额外银两
    public int addSilver;
    //额外阅历
    public int addExp;
    //祭拜次数
    public short nJiBaiCount;
    //听掌个数
    public short tingzhangNum;

    public TingZhang[] tingzhang;

    public ShipInfoType() { }

    public void Read(Cache cache)
    {
        // The reads must keep this exact order and width to match the message: short, short, byte,
        // short, five ints, then two shorts. Any change shifts every field after it.
        count = cache.ReadShort();
        ifRun = cache.ReadShort();
        ifBaiJi = cache.ReadByte();
        rewMultiple = cache.ReadShort();
        surTime = cache.ReadInt();
        rewSilver = cache.ReadInt();
        rewExp = cache.ReadInt();
        addSilver = cache.ReadInt();
        addExp = cache.ReadInt();
        nJiBaiCount = cache.ReadShort();
        tingzhangNum = cache.ReadShort();
        Debug.Log("count:"+ count + "ifRun:"+ifRun + "ifBaiJi:"+ ifBaiJi + "rewMultiple:"+ rewMultiple + "surTime:"+ surTime + "rewSilver:"+ rewSilver + "rewExp:"+ rewExp + "addSilver:"+ addExp +"nSacrificeCount" +nJiBaiCount+"tingzhangNum"+tingzhangNum);
        // The array is rebuilt on every call. A count of 0 gives an empty array, and a negative
        // count makes the allocation throw.
        tingzhang = new TingZhang[tingzhangNum];
        for ( int i = 0 ; i < tingzhangNum ; i++ ) {
            Debug.Log("=============="+ i + 1);
            tingzhang[i] = new TingZhang();
            short len = cache.ReadShort();
            Debug.Log("len" + len);
            // TingZhang is a struct, so these assignments change the array element in place.
            // Copying the element into a local variable first would leave the array unchanged.
            tingzhang[i].name = cache.ReadString(len);
            tingzhang[i].career = cache.ReadShort();
            Debug.Log("name:" + tingzhang[i].name+"career:"+ tingzhang[i].career);
        }
    }
    public void Read()
    {
        count = 4;
        ifRun = 0;
        ifBaiJi = 1;
        rewMultiple = 4;
        surTime = 600;
        rewSilver = 123;
        rewExp = 333;
        addSilver = 222;
        addExp = 341;
        nJiBaiCount = 10;
        tingzhangNum = 6;
        tingzhang = new TingZhang[tingzhangNum];
        for ( int i = 0 ; i < tingzhangNum ; i++ ) {
            tingzhang[i] = new TingZhang();
            tingzhang[i].name = "aaa";
            tingzhang[i].career = 3;
        }
    }

    public struct TingZhang {
        // 名字
        public string name;
        // 职业
        public short career;
    }
}
