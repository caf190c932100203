using System;
using UnityEngine;

/// <summary>
/// The goal: its trigger fills the mouth behind the line. A watched ball that enters it is a goal; one that goes
/// past the goal, comes back (saved), falls below the pitch or is still flying after the time limit is a miss.
/// Each shot is decided once.
/// </summary>
public class Goal : MonoBehaviour
{
    public float _ShotTimeLimit = 4f;
    public float _Depth = 1.5f;

    private Rigidbody mBall;
    private float mKickTime;

    public static event Action<Rigidbody> OnGoal;
    public static event Action OnMiss;

    public float pGoalLineZ
    {
        get { return transform.position.z; }
    }

    /// <summary>Starts deciding the shot of the given ball.</summary>
    public void Watch(Rigidbody inBall)
    {
        mBall = inBall;
        mKickTime = Time.time;
    }

    void OnTriggerEnter(Collider other)
    {
        if (mBall != null && other.attachedRigidbody == mBall)
        {
            Rigidbody ball = mBall;
            mBall = null;
            if (OnGoal != null)
            {
                OnGoal(ball);
            }
        }
    }

    void FixedUpdate()
    {
        if (mBall != null && (mBall.position.z > pGoalLineZ + _Depth || mBall.velocity.z <= 0f || mBall.position.y < 0f || Time.time - mKickTime > _ShotTimeLimit))
        {
            mBall = null;
            if (OnMiss != null)
            {
                OnMiss();
            }
        }
    }
}
