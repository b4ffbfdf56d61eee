/// <summary>
/// A state of a StateController: initialized on entry, updated each frame, deinitialized on exit.
/// </summary>
public class BaseState
{
    public virtual void InitState()
    {
    }

    public virtual void UpdateState()
    {
    }

    public virtual void DeinitState()
    {
    }
}
