using SelneRa;

/// <summary>
/// Something the game waits for before going on; a plain one is ready at once.
/// </summary>
public class WaitList : IWaitList
{
    public virtual bool IsReady()
    {
        return true;
    }
}
