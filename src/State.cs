/// <summary>
/// Base state for an owner type, with timing fields and empty Enter, Execute and Exit hooks to
/// override.
/// </summary>
public class State<entity_type>
{
    public entity_type m_pOwner;
    //状态时长
    public int m_nTick;
    public float m_nTime;
    public float m_nTimeMax;
    public virtual void Enter() { }
    public virtual void Execute(float nTime) { }
    public virtual void Exit() { }
}
