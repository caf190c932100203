/*
 * One row in the log viewer. It shows the log's condition text, and ShowStack puts condition plus
 * stack into ReadConsole's shared log window while hiding the grid.
 */
using UnityEngine;

public class ReadLogItem : CGWidget {
	LogConsole.Log mLog;
	ReadConsole mReadCon;

	public void Init (LogConsole.Log log)
	{
		mLog = log;
		mReadCon = GuiSingleton<ReadConsole>.Instance;

		_Label.text = log.condition;

		gameObject.SetActive (true);
	}
	public void Reset ()
	{
		mLog = null;
		_Label.text = string.Empty;
		gameObject.SetActive (false);
	}
	/// <summary>
	/// Relies on Init having run, since mLog and mReadCon are only set there. After Reset, mLog is
	/// null again.
	/// </summary>
	public void ShowStack ()
	{
		if (mReadCon._LogWindow != null) {
			mReadCon._LogWindow._Label.text = mLog.condition + "\n" +  mLog.stack;
			mReadCon._LogWindow.gameObject.SetActive (true);
			mReadCon._Grid.gameObject.SetActive (false);

			mReadCon._ScollViewWindow.ResetPosition ();
		}
	}
}
