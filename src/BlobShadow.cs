/*
 * Keeps a shadow object under a target by copying the target's X and Z every frame and using a
 * fixed height for Y. Awake caches the transform, the renderer and the starting height. Initialize
 * can later supply the target, scale and height mode. LateUpdate does nothing until initialized is
 * true, and hides the renderer while there is no target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlobShadow : MonoBehaviour {

	public Transform target;
	public float manualGroundHeight;
	
	private Transform _transform;
	private Renderer _renderer;
	private float _initialY;
	
	public bool useInitialPosition = true;
	public bool initialized = false;
	
	public bool initializeOnAwake = true;

	void Awake(){
		_transform = transform;
		_renderer = GetComponent<Renderer>();
		// The starting height is read only here, so in useInitialPosition mode the ground height
		// is wherever the object stood at Awake.
		_initialY = transform.position.y;
		
		if(initializeOnAwake){
			initialized = true;
		}
	}
	
	public void Initialize(Vector3 scale, Transform target, bool useInitialPosition, float manualGroundHeight){
		this.target = target;
		this.useInitialPosition = useInitialPosition;
		this.manualGroundHeight = manualGroundHeight;
		
		_transform.localScale = scale;
		
		initialized = true;
	}
	
	public void Deinitialize(){
		initialized = false;
	}
	
	void LateUpdate(){
		if(!initialized){
			return;
		} else {
			if(target == null){
				if(_renderer.enabled){
					_renderer.enabled = false;
				}
			} else {
				if(!_renderer.enabled){
					_renderer.enabled = true;
				}
				
				Vector3 pos = target.position;
				// For a target at (3, 5, 2) and an initial Y of 0.1, the shadow is placed at (3,
				// 0.1, 2).
				if (useInitialPosition) {
					pos.y = _initialY;
				} else {
					pos.y = manualGroundHeight;
				}
				_transform.position = pos;
			}
		}
	}
}
