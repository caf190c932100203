using UnityEngine;

public class LookatBall : MonoBehaviour {

    public Transform ball;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Re-aimed every frame, so the view keeps following the moving ball.
        transform.LookAt(ball);

    }
}
