// Stand-in for NGUI's EventDelegate: a callback kept in a list and run by the list's owner (tweens' onFinished).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }

    /// <summary>Runs every delegate of the list, dropping the one-shot ones.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            if (del.oneShot)
            {
                list.Remove(del);
            }
            del.mCallback();
        }
    }
}
