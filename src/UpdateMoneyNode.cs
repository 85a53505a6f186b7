/*
 * Reads a batch of currency changes: a count, then for each change a type, a change value and a
 * resulting count.
 */
using System.Collections.Generic;

public class UpdateMoneyNode
{
    public class MoneyChange
    {
        public short sType;
        public short sChange;
        public int nCount;
    }

    public short sLen;
    public List<MoneyChange> listMoneyChange;

    public UpdateMoneyNode()
    {
        sLen = 0;
        listMoneyChange = new List<MoneyChange>();
    }

    public void Read(Cache cache)
    {
        sLen = cache.ReadShort();
        // Clearing first means the list reflects only the latest message rather than piling up.
        listMoneyChange.Clear();

        for (short i = 0; i < sLen; ++i)
        {
            MoneyChange oChange = new MoneyChange();
            oChange.sType = cache.ReadShort();
            oChange.sChange = cache.ReadShort();
            oChange.nCount = cache.ReadInt();

            listMoneyChange.Add(oChange);
        }
    }
}
