using UnityEngine;

/// <summary>
/// What a power-up does to the kicked ball: PowerupManager initializes the effect of each active power-up at the
/// kick, with the ball, the kicking foot and the goal's point; the effect then rides with the ball.
/// </summary>
public class PowerupEffect : MonoBehaviour
{
    public PowerupType _Type = PowerupType.Undefined;
    public PowerupAudio powerupAudio;

    public virtual void Initialize(Transform ball, Transform foot, Vector3 goalPoint)
    {
        transform.SetParent(ball, false);
        gameObject.SetActive(true);
    }
}
