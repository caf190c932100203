/*
 * Drives a kicked ball: it holds the ball's rigidbody kinematic until the kick handler reports an
 * impact velocity, then lets physics move it while each fixed step adds a curl force from the
 * latest flick data. Init must be called to wire up the events, and Start fetches the components
 * the other methods use. Position resets are applied locally and sent to other players, where
 * SyncPosition receives them.
 */
using UnityEngine;

public class BallTracker : MonoBehaviour {

    private Rigidbody mBallRigidbody;
    private CurlData mCurlData;
    private Vector3 mKickImpulse;
    private float mKickElapsedTime;
    private KickHandler mKickHandler;
    private bool mIsKicked;

    CGPhotonView mTransformView;

    public Rigidbody pRigidBody
    {
        get { return mBallRigidbody; }
    }
    public void Init(KickHandler kickHandlerRef, FlickInterpreter flickInterpreterRef)
    {
        mKickHandler = kickHandlerRef;
        kickHandlerRef.OnKickDataReady += OnKickReady;
        kickHandlerRef.OnKickImpactApplied += OnKickImpactApplied;
        flickInterpreterRef.OnCurlDataUpdated += OnCurlDataUpdated;
    }
	
	void Start () {
        mTransformView = GetComponent<CGPhotonView>();
        mBallRigidbody = GetComponentInChildren<Rigidbody>();

        mBallRigidbody.isKinematic = true;
    }

    private void OnCurlDataUpdated(CurlData curlData)
    {
        mCurlData = curlData;
    }
    private void OnKickReady(KickData kickData)
    {
    }
    private void OnKickImpactApplied(Vector3 impactVelocity)
    {
        // Releasing the body hands motion to physics; the stored velocity later sets the curl
        // axes, and the reset timer restarts the ramp-down.
        mBallRigidbody.isKinematic = false;
        mBallRigidbody.velocity = impactVelocity;
        mKickImpulse = impactVelocity;
        mKickElapsedTime = 0;
        mIsKicked = true;
    }
    public void OnScenarioComplete()
    {
        mIsKicked = false;
        mBallRigidbody.isKinematic = true;
    }
    private void FixedUpdate()
    { 
        if (!mIsKicked)
        {
            return;
        }

        // Horizontal axis perpendicular to the kick direction; a straight-up or zero kick gives a
        // zero cross product, which normalizes to zero and leaves only the vertical curl term.
        Vector3 xAxis = Vector3.Cross(mKickImpulse, Vector3.up).normalized;
        Vector3 up = Vector3.up;

        Vector2 clampedForce;
        Vector2 signOfForce = new Vector2(Mathf.Sign(mCurlData.curlForce.x), Mathf.Sign(mCurlData.curlForce.y));
        
        // Each component keeps its sign but its size is capped, e.g. a curlForce.x of -7 with
        // curlMaxForceX 5 gives -5.
        clampedForce.x = Mathf.Min(Mathf.Abs(mCurlData.curlForce.x), mKickHandler.curlMaxForceX) * signOfForce.x;
        clampedForce.y = Mathf.Min(Mathf.Abs(mCurlData.curlForce.y), mKickHandler.curlMaxForceY) * signOfForce.y;
        
        mKickElapsedTime += Time.fixedDeltaTime;
        // Factor falls linearly from 1 at the kick to 0 at curlRampDownDuration and stays 0 after;
        // with a duration of 2, 0.5 s elapsed gives 0.75.
        float curlForceFactor = Mathf.Clamp01(Mathf.InverseLerp(mKickHandler.curlRampDownDuration, 0.0f, mKickElapsedTime));
        clampedForce = clampedForce * curlForceFactor;

        Vector3 curlImpulse = (up * clampedForce.x) + (xAxis * clampedForce.y);

        // Crossing with the velocity makes the push perpendicular to the current motion, so it
        // bends the path rather than adding speed along it.
        Vector3 appliedImpulse = Vector3.Cross(curlImpulse, mBallRigidbody.velocity);

        if (!mBallRigidbody.isKinematic)
        {
            mBallRigidbody.velocity += (appliedImpulse * Time.fixedDeltaTime);
        }

    }

    public void ResetToPosition(Vector3 position, Quaternion rotation)
    {
        transform.position = position;
        transform.rotation = rotation;

        // The RPC goes to others only, which is why the local transform is set directly first.
        mTransformView.RPC("SyncPosition", PhotonTargets.Others, position, rotation);

    }

    [PunRPC]
    public void SyncPosition(Vector3 position, Quaternion rotation)
    {
        transform.position = position;
        transform.rotation = rotation;

    }
     
}
