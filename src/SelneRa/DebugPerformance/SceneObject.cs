/*
 * A debug row for one GameObject. Its label reads, for example, "Street-Active" in white or
 * "Street-InActive" in red, and OnChangeState toggles the object and relabels the row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelneRa.DebugPerformance
{
	public class SceneObject : MonoBehaviour
	{
		public Text _Name;
		GameObject mObject;

		public void Init(GameObject inObj)
		{
			mObject = inObj;
			UpdateName();
		}

		void UpdateName()
		{
			_Name.text = mObject.name + "-" +  (mObject.activeSelf ? "Active" : "InActive");
			_Name.color = mObject.activeSelf ? Color.white : Color.red;
		}

		public void OnChangeState()
		{
			Input.ResetInputAxes();
			mObject.SetActive(!mObject.activeSelf);
			// Logs the new state together with the object's path.
			Debug.LogError("State change : " + mObject.activeSelf + " -- " + mObject.GetObjectPath());
			UpdateName();
		}
	}
}
