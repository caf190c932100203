using UnityEngine;

/// <summary>
/// The keeper: stands on the goal line's middle and, once a kick is read, dives toward where the ball is going,
/// after a reaction time and at a speed set by the scenario's difficulty (or as decided beforehand, SetSave). Its
/// animator gets the dive (DiveLeft, DiveRight, or ReactToBall with BallPosX/BallPosY for a shot at it).
/// </summary>
public class GoalieController : MonoBehaviour
{
    public GoalieBody goalieBody;
    public Animator animator;
    public KickHandler _KickHandler;
    public float _ReactionTime = 0.2f;
    public float _SpeedPerDifficulty = 0.75f;
    public float _Reach = 3.2f;

    private float mDiveSpeed;
    private float mDiveTime = -1f;
    private float mTargetX;
    private bool? mSaves;

    void Awake()
    {
        _KickHandler.OnKickDataReady += HandleKick;
        SetGoalieDifficulty(1);
    }

    void OnDestroy()
    {
        _KickHandler.OnKickDataReady -= HandleKick;
    }

    public void SetGoalieDifficulty(int inDifficulty)
    {
        mDiveSpeed = inDifficulty * _SpeedPerDifficulty;
    }

    /// <summary>
    /// Decides the next kicks beforehand (a free kick's chances): true, the keeper goes straight to the ball; false,
    /// he goes the wrong way; null (as at first), toward the ball at his difficulty's speed.
    /// </summary>
    public void SetSave(bool? inSaves)
    {
        mSaves = inSaves;
    }

    /// <summary>Back to the middle of the line, still.</summary>
    public void ResetGoalie()
    {
        mDiveTime = -1f;
        goalieBody.transform.localPosition = new Vector3(0f, goalieBody.transform.localPosition.y, goalieBody.transform.localPosition.z);
    }

    /// <summary>Another body (the networked keeper) keeps goal in place of this one.</summary>
    public void ReplaceGoalie(GameObject inGoalie)
    {
        inGoalie.transform.SetParent(transform, false);
        inGoalie.transform.localPosition = goalieBody.transform.localPosition;
        GoalieBody body = inGoalie.GetComponent<GoalieBody>();
        if (body == null)
        {
            body = inGoalie.AddComponent<GoalieBody>();
            body.cam = goalieBody.cam;
        }
        goalieBody.gameObject.SetActive(false);
        goalieBody = body;
    }

    private void HandleKick(KickData inKick)
    {
        Vector3 target = transform.InverseTransformPoint(inKick.worldTarget);
        mTargetX = mSaves == false ? (target.x < 0f ? _Reach : -_Reach) : Mathf.Clamp(target.x, -_Reach, _Reach);
        mDiveTime = Time.time + _ReactionTime;
        float side = mTargetX - goalieBody.transform.localPosition.x;
        if (Mathf.Abs(side) < 0.5f)
        {
            animator.SetFloat("BallPosX", 0f);
            animator.SetFloat("BallPosY", target.y > 1.5f ? 1f : 0f);
            animator.SetTrigger("ReactToBall");
        }
        else
        {
            animator.SetTrigger(side < 0f ? "DiveLeft" : "DiveRight");
        }
    }

    void FixedUpdate()
    {
        if (mDiveTime >= 0f && Time.time >= mDiveTime)
        {
            Vector3 p = goalieBody.transform.localPosition;
            float step = mSaves.HasValue ? float.PositiveInfinity : mDiveSpeed * Time.fixedDeltaTime;
            p.x += Mathf.Clamp(mTargetX - p.x, -step, step);
            goalieBody.transform.localPosition = p;
        }
    }
}
