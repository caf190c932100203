/*
 * Base debug panel listing chosen scene objects. Show loads a panel prefab picked by a one-letter
 * tag. OnClickRefresh gathers four objects looked up by path, plus every Camera that is not
 * filtered out, and builds a SceneObject row per object from the hidden template. Hide destroys
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace SelneRa.DebugPerformance
{
	public class SceneObjects : BaseBehaviour {
		public GameObject _Template;
		public LayoutGroup _Grid;
		public GameObject _ScrollGroup;
		public Image _VisibilityBtn;

		void Start()
		{
			// The template stays inactive and only serves as the source for clones, which are
			// activated one by one.
			_Template.SetActive(false);
		}

		static int SortByName(GameObject go1, GameObject go2)
		{
			return go1.name.CompareTo(go2.name);
		}

		public virtual void OnClickRefresh()
		{
			List<GameObject> myObjects = new List<GameObject>();
			myObjects.Add(GetGameObject("[CONTENT]/Dynamic"));
			myObjects.Add(GetGameObject("[CONTENT]/PlayerWorld"));
			myObjects.Add(GetGameObject("Street"));
			myObjects.Add(GetGameObject("[CONTENT]/Goalie"));

			// FindObjectsOfTypeAll also returns inactive cameras and cameras that are not in a
			// scene. Names containing "Art_" or "UIAtlasAdditive", and cameras with a GuiPanel,
			// are then skipped.
			Camera[] cams = Resources.FindObjectsOfTypeAll(typeof(Camera)) as Camera[];
			foreach (Camera c in cams) {
				if (c.name.Contains("Art_") || c.name.Contains("UIAtlasAdditive")) {
					continue;
				}
				if (c.GetComponent<GuiPanel>() != null) {
					continue;
				}
				myObjects.Add(c.gameObject);
			}

			NGUITools.DestroyChildren(_Grid.transform);

			for (int i = 0; i < myObjects.Count; i++) 
			{
				// Paths that GameObject.Find could not resolve come back null and get no row.
				if (myObjects[i] == null) {
					continue;
				}
				SceneObject sceneObj = Utilities.Instantiate<SceneObject>(_Template, myObjects[i].name, null);
				sceneObj.gameObject.SetActive(true);
				sceneObj.transform.SetParent(_Grid.transform, false);
				sceneObj.Init(myObjects[i]);
			}
			Input.ResetInputAxes();
		}

		public void OnClickVisibility()
		{
			_ScrollGroup.SetActive(!_ScrollGroup.activeSelf);
			_VisibilityBtn.color = _ScrollGroup.activeSelf ? Color.white : Color.red;
			Input.ResetInputAxes();
		}

		protected GameObject GetGameObject(string goName)
		{
			// GameObject.Find only returns active objects, so an inactive target is reported as
			// not found and left out of the list.
			GameObject go = GameObject.Find(goName);
			if (go == null)
				Debug.LogError ("Could not find : " + goName);
			return go;
		}
		public static void Show(string tag)
		{
			// The tag is lower-cased first. "R" loads "PfUiSceneObjects-Renderers", "c" loads
			// "-Cameras", "s" loads "-Scripts", and any other tag loads plain "PfUiSceneObjects".
			tag = tag.ToLower ();
			string prefabStr = "PfUiSceneObjects";
			if (tag == "r") {
				prefabStr += "-Renderers";
			} else if (tag == "c") {
				prefabStr += "-Cameras";
			}else if (tag == "s") {
				prefabStr += "-Scripts";
			}

			Debug.Log ("Showing SceneObjects : " + prefabStr);
			Utilities.Instantiate<SceneObjects> (ResourceManager.LoadFromResources<GameObject> (prefabStr), prefabStr, null);
		}
		public void Hide()
		{
			Debug.Log ("Hiding : " + name);
			Object.Destroy(this.gameObject);
			Input.ResetInputAxes();
		}
	}
}
