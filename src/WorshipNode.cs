/// <summary>
/// Three small decoders each read fixed shorts from a Cache. This one reads a count and a limit;
/// the two classes below each read a single id or a single result.
/// </summary>
public class WorshipOpenNode
{
    public short count;
    public short limitCount;

    public WorshipOpenNode()
    {
    }

    public void Read(Cache cache)
    {
        count = cache.ReadShort();
        limitCount = cache.ReadShort();
    }
}

public class WorshipStartNode
{
    public short id;

    public WorshipStartNode()
    {
    }

    public void Read(Cache cache)
    {
        id = cache.ReadShort();
    }
}

public class WorshipGetNode
{
    public short result;

    public WorshipGetNode()
    {
    }

    public void Read(Cache cache)
    {
        result = cache.ReadShort();
    }
}
