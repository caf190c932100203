/*
 * A debug row for one Renderer. The label shows the name and the number of shared materials, for
 * example "Body 3 mats". Three buttons show the active state, receiveShadows, and whether shadow
 * casting is exactly On, each in white or red. Each toggle writes the property and then recolours
 * the row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelneRa.DebugPerformance
{
	public class SceneRenderer : MonoBehaviour {
		public Text _Name;
		public Image _ReceiveShadowsBtn;
		public Image _CastShadowsBtn;
		public Image _GameObjectBtn;
		[HideInInspector]
		public Renderer _Renderer;
		public void Init(Renderer inObj)
		{
			_Renderer = inObj;
			_Name.text = _Renderer.name + " " + _Renderer.sharedMaterials.Length + " mats";

			OnPropertyUpdated();
		}
		public void OnPropertyUpdated()
		{
			if (_Renderer == null) {
				return;
			}
			_GameObjectBtn.color = _Renderer.gameObject.activeSelf ? Color.white : Color.red;
			_ReceiveShadowsBtn.color = _Renderer.receiveShadows ? Color.white : Color.red;
			_CastShadowsBtn.color = _Renderer.shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.On ? Color.white : Color.red;
		}
		public void OnChangeState()
		{
			Input.ResetInputAxes();
			_Renderer.gameObject.SetActive(!_Renderer.gameObject.activeSelf);
			OnPropertyUpdated();
		}
		public void OnChangeReceiveShadows()
		{
			_Renderer.receiveShadows = !_Renderer.receiveShadows;
			OnPropertyUpdated();
		}
		public void OnChangeCastShadows()
		{
			// Only On becomes Off. Every other mode, such as ShadowsOnly or TwoSided, becomes On,
			// so one click can change the kind of shadow casting.
			_Renderer.shadowCastingMode = _Renderer.shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.On ? UnityEngine.Rendering.ShadowCastingMode.Off : UnityEngine.Rendering.ShadowCastingMode.On;
			OnPropertyUpdated();
		}
	}
}
