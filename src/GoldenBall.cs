/*
 * Declares a score multiplier of 2 and registers the golden ball power with audio on
 * initialization.
 */
using UnityEngine;

public class GoldenBall : PowerupEffect {

    public const float SCORE_MULTIPLIER = 2;

    public override void Initialize(Transform ball, Transform foot, Vector3 goalPoint)
    {
        base.Initialize(ball, foot, goalPoint);
        if (powerupAudio != null)
        {
            powerupAudio.AddPower("Goldenball");
        }
    }
}
