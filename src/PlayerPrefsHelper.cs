/*
 * On Awake it logs a high-priority exception saying it is meant for the IDE only.
 */
using UnityEngine;
using SelneRa;

public class PlayerPrefsHelper : MonoBehaviour
{
	public bool _DeleteAll;
	public string[] _Keys;

	void Awake()
	{
		CGDebug.LogException ("The script PlayerPrefsHelper is supposed to be used in IDE only.", CGDebug.Priority.High);
	}
}
