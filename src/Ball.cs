/*
 * Records the ball's spawn position, damps it when it hits anything tagged Net, and lets callers
 * return it there at rest.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
    public Vector3 startPos;
    void Start() {
        startPos = transform.position;
    }
    
    void OnCollisionEnter(Collision col) {
        if (col.transform.tag == "Net") {
            // Keeps 15% of speed: 10 m/s becomes 1.5.
            GetComponent<Rigidbody> ().velocity *= 0.15f;
        }
        
    }

    public void Reset() {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        transform.rotation = Quaternion.identity;
        transform.position = startPos;
    }
}
