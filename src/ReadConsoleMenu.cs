/*
 * Rebuilds a CGUIMenu from a list of logs. It creates one ReadLogItem row per log, capped at
 * mItemsInMenu plus _BufferItemsCount rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReadConsoleMenu : CGUIMenu
{
	public void PopulateMenu (List<LogConsole.Log> logs)
	{
		ClearMenu ();

		if (logs == null)
		{
			return;
		}

		// mMaxItems records the full count, even though at most mItemsInMenu + _BufferItemsCount
		// rows are built. With a cap of 10 and 3 logs, three rows are added.
		mMaxItems = logs.Count;

		for (int i = 0; i < mItemsInMenu + _BufferItemsCount; i++) {
			if (logs.Count > i) {
				AddReadItem (i, logs [i]);
			}
		}
		if (_ScrollView != null) {
			// The scroll view is reset after a 0.2 second delay, not immediately.
			_ScrollView.Invoke("ResetPosition", 0.2f);
		}
		_Grid.DelayedReposition ();
	}
	/// <summary>
	/// Rows are named after their index, and Reset runs before Init so a reused template starts
	/// blank.
	/// </summary>
	void AddReadItem (int index, LogConsole.Log log)
	{
		GameObject newObj = AddTemplateWidget ();
		newObj.name = index.ToString ();

		ReadLogItem logController = newObj.GetComponentInChildren<ReadLogItem> (true);

		logController.Reset ();
		logController.Init (log);

		CGWidget widget = newObj.GetComponent<CGWidget> ();
		if (widget != null) {
			widget.SetIndex (index);
		}
		logController.gameObject.SetActive (true);
		newObj.SetActive (true);
	}
}
