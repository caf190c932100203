/*
 * Adds a "Qlt" console command. "get" prints the name of the current quality level. "set" takes a
 * level index or name, plus an optional flag for applying expensive changes. Any other input does
 * nothing, and the method still returns true.
 */
using System;
using UnityEngine;

public class QualityConsole : BaseBehaviour, SelneRa.IConsole
{
	private void Start ()
	{
		SelneRa.UiConsole.Register ("Qlt", this);
	}

	public void OnHelp ()
	{
		SelneRa.UiConsole.WriteLine ("Help from QualityConsole");
    }

    public bool OnExecute(string[] inArgs, string baseCommand)
    {
        if (inArgs[0] == "get")
        {
			string msg = QualitySettings.names [QualitySettings.GetQualityLevel ()];
			SelneRa.UiConsole.WriteLine ("Current Quality : " + msg);
			Debug.LogError ("Current Quality : " + msg);
		} 
		else if (inArgs[0] == "set" && (inArgs.Length >= 2)) 
		{
			int index = 0;
			bool applyExpensiveChanges = false;
			if (inArgs.Length >= 3)
			{
				// The third argument, "1" or "on", becomes the expensive-changes flag passed to
				// SetQualityLevel.
				applyExpensiveChanges = inArgs[2] == "1" || inArgs[2] == "on";
			}
			// A numeric argument is used directly. Otherwise the argument is matched exactly
			// against the level names, and FindIndex returns -1 when no name matches.
			if (!Int32.TryParse(inArgs[1], out index)) {
				index = Array.FindIndex (QualitySettings.names, (e) => e.Equals (inArgs[1]));
			}

			// Both out-of-range numbers and unknown names land in the else branch. An unknown name
			// prints "Invalid index : -1".
			if (index >= 0 && index < QualitySettings.names.Length) {
				QualitySettings.SetQualityLevel (index, applyExpensiveChanges);
				// The level name is read back from GetQualityLevel after setting, so the message
				// shows the level actually applied.
				string msg = QualitySettings.names [QualitySettings.GetQualityLevel ()];
				SelneRa.UiConsole.WriteLine ("Current Quality : " + msg);
				Debug.LogError ("Current Quality : " + msg);
			} else {
				string msg = "Invalid index : " + index;
				SelneRa.UiConsole.WriteLine (msg);
				Debug.LogError(msg);
			}
		} 

		return true;
    }
}
