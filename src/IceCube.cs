/*
 * Sets a static flag, shared by every ice cube, when a ball touches one by collision or trigger;
 * the ice cube powerup makes the collider a trigger.
 */
using UnityEngine;

public class IceCube : MonoBehaviour {

	public static bool hit = false;
	private Collider mCollider;

	void Start(){
		// Static state outlives the scene, so each Start clears it.
		hit = false;
        mCollider = GetComponent<Collider>();
        PowerupManager.OnPowerupActivated += HandleOnPowerupActivated; 
	}

    private void HandleOnPowerupActivated(PowerupType powerupType)
    {
        if(powerupType == PowerupType.IceCube)
        {
            mCollider.isTrigger = true;
        }
    }

    void OnDestroy(){
        PowerupManager.OnPowerupActivated -= HandleOnPowerupActivated; 
    }
   void OnTriggerEnter(Collider other){
       if(other.tag == "Ball"){
           hit = true;
       }
   }

    void OnCollisionEnter(Collision col){
        if(col.gameObject.tag == "Ball"){
            hit = true;
        }
    }
}
