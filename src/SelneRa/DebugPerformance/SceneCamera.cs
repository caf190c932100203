/*
 * A debug row for a single camera. Init stores the camera, shows its name and colours the object
 * button white when the camera's GameObject is active and red when it is not. OnChangeState
 * toggles that GameObject, and the two shadow handlers only refresh the colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelneRa.DebugPerformance
{
	public class SceneCamera : MonoBehaviour {
		public Text _Name;
		public Image _ReceiveShadowsBtn;
		public Image _CastShadowsBtn;
		public Image _GameObjectBtn;
		[HideInInspector]
		public Camera _Camera;
		public void Init(Camera inObj)
		{
			_Camera = inObj;
			_Name.text = _Camera.name;

			OnPropertyUpdated();
		}
		public void OnPropertyUpdated()
		{
			if (_Camera == null) {
				return;
			}
			Debug.Log (this.GetObjectPath ());
			_GameObjectBtn.color = _Camera.gameObject.activeSelf ? Color.white : Color.red;
		}
		public void OnChangeState()
		{
			// Clears current input before toggling.
			Input.ResetInputAxes();
			_Camera.gameObject.SetActive(!_Camera.gameObject.activeSelf);
			OnPropertyUpdated();
		}
		public void OnChangeReceiveShadows()
		{
			OnPropertyUpdated();
		}
		public void OnChangeCastShadows()
		{
			OnPropertyUpdated();
		}
	}
}
