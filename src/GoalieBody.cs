using UnityEngine;

/// <summary>The keeper's body: the collider that stops the ball, and the keeper's own camera (the view of a player who keeps goal).</summary>
public class GoalieBody : MonoBehaviour
{
    public Camera cam;
    public float _Rebound = 0.3f;

    /// <summary>A ball that hits the keeper bounces back off it.</summary>
    void OnCollisionEnter(Collision col)
    {
        Rigidbody ball = col.gameObject.GetComponent<Rigidbody>();
        if (ball != null && col.gameObject.CompareTag("Ball"))
        {
            ball.velocity = new Vector3(ball.velocity.x, ball.velocity.y, -Mathf.Abs(ball.velocity.z)) * _Rebound;
        }
    }
}
