using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
public class PlayerControlScript : MonoBehaviour
{
	//Animator variables
	private Animator anim;							// Reference to the animator component
	
	// Use this for initialization
	void Start ()
	{
		//Init the references
		anim = GetComponent<Animator>();
		
		// The second layer gets full weight only when the controller has exactly two layers.
		if (anim.layerCount == 2)
		{
			anim.SetLayerWeight(1, 1);
		}
	}
	
	[System.NonSerialized]
	public float meshMoveSpeed = 4.0f;
	[System.NonSerialized]
	public float animSpeed = 1.0f;
	
	/// <summary>
	/// Moving by the animator parameters here replaces root motion, so position follows input
	/// rather than animation curves.
	/// </summary>
	void OnAnimatorMove()
	{
		if (anim)
		{
			Vector3 newPosition = transform.position;
			// Speed moves along z and Direction along x; with input 1 and speed 1, the player
			// moves 1 unit per second.
			newPosition.z += anim.GetFloat("Speed") * meshMoveSpeed * Time.deltaTime;
			newPosition.x += anim.GetFloat("Direction") * meshMoveSpeed * Time.deltaTime;
			transform.position = newPosition;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		float h = Input.GetAxis("Horizontal");			// setup h variable as our horizontal input axis
		float v = Input.GetAxis("Vertical");				// setup v variables as our vertical input axis
		// Raw axis values become the blend parameters that OnAnimatorMove reads.
		anim.SetFloat("Speed", v);							// set our animator's float parameter 'Speed' equal to the vertical input axis				
		anim.SetFloat("Direction", h); 						// set our animator's float parameter 'Direction' equal to the horizontal input axis		
		anim.speed = animSpeed;								// set the speed of our animator to the public variable 'animSpeed'
		
		
		if (v <= 0.0f)
			meshMoveSpeed = 1.0f;
		else
			meshMoveSpeed = 1.0f;
		
		if (anim.layerCount == 2)
		{
		}
	}
	
	// Button presses last one frame, so they are read here rather than in a physics step, which
	// may not run on that frame or run more than once.
	void Update ()
	{
		// The bool is cleared on every frame without a press, so it is true only on the frame the
		// press is seen.
		if (Input.GetButtonDown("Fire1"))
		{
			anim.SetBool("Kick01", true );
		}
		else
		{
			anim.SetBool("Kick01", false );
		}
		
		if (Input.GetButtonDown("Fire2"))
		{
			anim.SetBool("Header01", true );
		}
		else
		{
			anim.SetBool("Header01", false );
		}
	}
}
