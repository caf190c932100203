/*
 * Draws editor gizmos for a shot scenario: the area and goalie bounds, plus wire shapes for the
 * ball, goaltender, player and each defender, each with a blue line showing where it faces.
 * Positions in data and goalTenderPosition are offsets. They are placed in the world by adding
 * NormalizedWorld or NormalizedGoal, two points below the area centre at the back and front in z.
 */
using UnityEngine;

public class ScenarioSceneController : MonoBehaviour
{
	public Transform player;
	public Transform ball;
	public GameObject goaltenderPrefab;
	public GameObject defenderPrefab;
	
	public Bounds areaBounds;
	
	public Bounds goalieBounds;
	
	public Vector3 goalTenderPosition;
	
	public ShotScenarioData data = new ShotScenarioData();
	
	private static Vector3 CHAR_GIZMO { get { return new Vector3( 1, 0, 1 ); } }
	
	/// <summary>
	/// With center (0,0,0) and extents (10,4,20), NormalizedGoal is (0,-2,10) and NormalizedWorld
	/// is (0,-2,-10).
	/// </summary>
	public Vector3 NormalizedGoal { get { return areaBounds.center + new Vector3( 0, -areaBounds.extents.y / 2f, areaBounds.extents.z / 2f ); } }
	public Vector3 NormalizedWorld { get { return areaBounds.center + new Vector3( 0, -areaBounds.extents.y / 2f, -areaBounds.extents.z / 2f ); } }
	
	/// <summary>
	/// The goaltender faces the player, the player faces NormalizedGoal, and each defender faces
	/// the player. GetForward gives a zero vector when both points coincide.
	/// </summary>
	private Vector3 GoalTenderForward { get { return GetForward( goalTenderPosition + NormalizedGoal, data.playerPosition + NormalizedWorld ); } }
	private Vector3 PlayerForward { get { return GetForward( data.playerPosition + NormalizedWorld, NormalizedGoal ); } }
	private Vector3 GetDefenderForward( DefenderData defender ) { return GetForward( defender.position + NormalizedWorld, data.playerPosition + NormalizedWorld ); }
	/// <summary>
	/// ballDirection is a yaw in degrees about y, so 0 points along +z and 90 along +x.
	/// </summary>
	private Vector3 BallForward { get { return ( Quaternion.Euler( 0, data.ballDirection, 0 ) * Vector3.forward ).normalized; } }
	
	// Use this for initialization
	void Awake ()
	{
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		// DrawWireCube takes a size, so passing extents draws each box at half its Bounds size.
		Gizmos.DrawWireCube( areaBounds.center, areaBounds.extents );
		
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube( goalieBounds.center, goalieBounds.extents );
		
		// ball
		Gizmos.DrawWireSphere( data.ballPosition + NormalizedWorld, 0.5f );
		Gizmos.color = Color.blue;
		Gizmos.DrawLine( data.ballPosition + NormalizedWorld, data.ballPosition + NormalizedWorld + BallForward * 2f );
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube( goalTenderPosition + NormalizedGoal, CHAR_GIZMO );
		Gizmos.color = Color.blue;
		Gizmos.DrawLine( goalTenderPosition + NormalizedGoal, goalTenderPosition + NormalizedGoal + GoalTenderForward * 2f );
		
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube( data.playerPosition + NormalizedWorld, CHAR_GIZMO );
		Gizmos.color = Color.blue;
		Gizmos.DrawLine( data.playerPosition + NormalizedWorld, data.playerPosition + NormalizedWorld + PlayerForward * 2f );
		
		foreach ( DefenderData defender in data.defenders )
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube( defender.position + NormalizedWorld, CHAR_GIZMO );
			Gizmos.color = Color.blue;
			Gizmos.DrawLine( defender.position + NormalizedWorld, defender.position + NormalizedWorld + GetDefenderForward( defender ) * 2f );
		}
	}
	
	private Vector3 GetForward( Vector3 origin, Vector3 target )
	{
		return ( target - origin ).normalized;
	}
}
