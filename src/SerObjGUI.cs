/*
 * Shows the shared article catalogue's ToString text in an on-screen text area.
 */
using UnityEngine;

public class SerObjGUI : MonoBehaviour
{
	void Awake ()
	{
		
	}

	void OnGUI()
	{
		GUILayout.TextArea(LockerRoomLogic.articleCat.ToString());
	}

}
