using UnityEngine;

public class Net : MonoBehaviour {
    public float multiplier;
    void OnCollisionEnter(Collision collision)
    {
        // Multiplier below 1 damps the ball that hits the net, e.g. 0.5 halves its speed.
        collision.collider.attachedRigidbody.velocity *= multiplier;
    }

}
