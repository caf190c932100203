using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace SelneRa.DebugPerformance
{
	/// <summary>
	/// A camera variant of the scene-object panel. Refresh collects every Camera under the active
	/// scene's root objects, inactive ones included, sorts them by name, replaces the grid's rows
	/// and creates a SceneCamera row for each camera. The "all" actions then work through the rows
	/// built by the last refresh, so mCameraObjects stays null until OnClickRefresh has run.
	/// </summary>
	public class SceneCameras : SceneObjects {
		public bool _Active;
		public bool _ReceiveSahdows;
		List<SceneCamera> mCameraObjects;
		List<Camera> mAllCameras = new List<Camera>();

		void Awake()
		{
		}
		void OnValueChange(bool value)
		{
			Input.ResetInputAxes();
		}

		public override void OnClickRefresh()
		{
			mAllCameras.Clear();
			GameObject[] rootGameObjects = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
			for (int i = 0; i < rootGameObjects.Length; i++) 
			{
				mAllCameras.AddRange(rootGameObjects[i].GetComponentsInChildren<Camera>(true));
			}
			// Sorting by name gives the rows a stable alphabetical order between refreshes.
			mAllCameras.Sort((Camera r1, Camera r2) => r1.name.CompareTo(r2.name));

			// Old rows are destroyed before the new list is built, so a refresh never duplicates
			// entries.
			NGUITools.DestroyChildren(_Grid.transform);
			mCameraObjects = new List<SceneCamera>();
			for (int i = 0; i < mAllCameras.Count; i++)
			{
				SceneCamera sceneObj = Utilities.Instantiate<SceneCamera>(_Template.gameObject, mAllCameras[i].name, null);
				mCameraObjects.Add(sceneObj);

				sceneObj.gameObject.SetActive(true);
				sceneObj.transform.SetParent(_Grid.transform, false);
				sceneObj.Init(mAllCameras[i]);
			}
			Input.ResetInputAxes();
		}

		public void OnChangeStateAll()
		{
			// The flag is flipped first and the new value is applied to every camera. Starting
			// from false, the first call activates all of them, whatever state each camera was in.
			_Active = !_Active;
			for (int i = 0; i < mCameraObjects.Count; i++)
			{
				mCameraObjects[i]._Camera.gameObject.SetActive(_Active);
				mCameraObjects[i].OnPropertyUpdated();
			}
			Input.ResetInputAxes();
		}
		public void OnChangeReceiveShadowsAll()
		{
			// Only the flag and the button colours change here. No camera property is written.
			_ReceiveSahdows = !_ReceiveSahdows;
			for (int i = 0; i < mCameraObjects.Count; i++)
			{
				mCameraObjects[i].OnPropertyUpdated();
			}
		}
		public void OnChangeCastShadowsAll()
		{
		}
	}
}
