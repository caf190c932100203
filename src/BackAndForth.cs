/*
 * Moves the object's Rigidbody back and forth along world x between two points distanceLeft either
 * side of its start position, spending moveTime seconds on each leg.
 */
using UnityEngine;

public class BackAndForth : MonoBehaviour
{
	public float distanceLeft;
	public float moveTime;
	
	private Vector3 initialPos;
	private Vector3 left;
	private Vector3 right;
	
	private bool goingLeft = true;
	private float timeSinceReverse;
	
	// Use this for initialization
	void Start ()
	{
		initialPos = transform.position;
		left = initialPos;
		left.x += distanceLeft;
		right = initialPos;
		right.x -= distanceLeft;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 newPos = transform.position;
		
		if (goingLeft)
			newPos = Vector3.Lerp(right, left, timeSinceReverse / moveTime);
		else
			newPos = Vector3.Lerp(left, right, timeSinceReverse / moveTime);
		
		timeSinceReverse += Time.deltaTime;
		
		// When a leg's elapsed time reaches moveTime, the direction flips and the timer resets, so
		// the next leg starts from the end just reached.
		if (timeSinceReverse >= moveTime)
		{
			goingLeft = !goingLeft;
			timeSinceReverse = 0;
		}
		
		GetComponent<Rigidbody>().MovePosition(newPos);
	}
}
