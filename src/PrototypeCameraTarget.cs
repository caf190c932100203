/*
 * Each late frame aims this object at lookAtTarget and moves it to the bias-weighted point between
 * targetA and targetB, unless DebugFrozen is set.
 */
using UnityEngine;

public class PrototypeCameraTarget : MonoBehaviour {
    public Transform targetA;
    public Transform targetB;
    public Transform lookAtTarget;

    [Range(0f, 1f)]
    public float bias = 0.5f;

    public float maxDistanceFromTargetA = 10f;

    private Transform _transform;
    private bool _debugFrozen;

    public bool DebugFrozen {
        set {
            _debugFrozen = value;
        }
    }

    private void Awake() {
        _transform = transform;
    }

    private void LateUpdate() {
        if(!_debugFrozen) {
            _transform.LookAt(lookAtTarget);

            // Skips the move when that point is farther than maxDistanceFromTargetA from targetA:
            // targets 30 apart at bias 0.5 give 15, above 10.
            if(Vector3.Distance(targetA.position, Vector3.Lerp(targetA.position, targetB.position, bias)) <= maxDistanceFromTargetA) {
                _transform.position = Vector3.Lerp(targetA.position, targetB.position, bias);
            }
        }
    }
}
