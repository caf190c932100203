using UnityEngine;

public class TrackingShadow : MonoBehaviour {
    public Rigidbody trackingTarget;
    public float height = 5.0f;
    Transform m_transform;
	// Use this for initialization
	void Awake () {
        m_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // A sleeping body does not move, so the shadow keeps its last position, height units above
        // it.
        if (!trackingTarget.IsSleeping()) {
            m_transform.position = new Vector3(trackingTarget.position.x, trackingTarget.position.y + height, trackingTarget.position.z);
        }
	}
}
