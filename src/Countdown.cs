using System;
using UnityEngine;

/// <summary>The count before a match's first shot: OnCountDownDone is raised when its seconds have run.</summary>
public class Countdown : MonoBehaviour
{
    public float _Seconds = 3f;

    public event Action OnCountDownDone;

    public void StartCountDown()
    {
        CancelInvoke("Done");
        Invoke("Done", _Seconds);
    }

    private void Done()
    {
        if (OnCountDownDone != null)
        {
            OnCountDownDone();
        }
    }
}
