/*
 * A singleton log viewer that shows one of three log lists (exceptions, warnings or general) in a
 * ReadConsoleMenu. When shown, it takes the lists from LogConsole and displays exceptions first.
 * ReadLogItem rows open the log window and hide the grid, and HandleCloseLogWindow switches them
 * back.
 */
using UnityEngine;
using SelneRa;

public class ReadConsole : GuiSingleton<ReadConsole>
{
	public ReadConsoleMenu _ReadMenu;
	public CGWidget _LogWindow;
	public UIGrid _Grid;
	public UIScrollView _ScollViewWindow;
	System.Collections.Generic.List<LogConsole.Log> mExceptions = new System.Collections.Generic.List<LogConsole.Log>();
	System.Collections.Generic.List<LogConsole.Log> mWarnings = new System.Collections.Generic.List<LogConsole.Log>();
	System.Collections.Generic.List<LogConsole.Log> mGeneral = new System.Collections.Generic.List<LogConsole.Log>();
	public void LoadExceptions()
	{
		_ReadMenu.PopulateMenu(mExceptions);
	}
	public void LoadWarnings()
	{
		_ReadMenu.PopulateMenu(mWarnings);
	}
	public void LoadGenral()
	{
		_ReadMenu.PopulateMenu(mGeneral);
	}

	public void HandleCloseLogWindow()
	{
		_LogWindow.gameObject.SetActive(false);
		_Grid.gameObject.SetActive(true);
	}
	public void CopyStack()
	{
		// A temporary TextEditor selects and copies the log window's label text to the system
		// clipboard.
		TextEditor te = new TextEditor();
		te.text = _LogWindow._Label.text;
		te.SelectAll();
		te.Copy();
	}
    protected override void OnShown()
    {
       
        base.OnShown();
        if (LogConsole.pInstance != null)
        {
            // Only the list references are assigned, so the viewer shares LogConsole's lists and
            // sees later entries whenever a Load method runs again. If LogConsole has no instance,
            // the previous lists are kept.
            mExceptions = LogConsole.pInstance._Exceptions;
            mWarnings = LogConsole.pInstance._Warnings;
            mGeneral = LogConsole.pInstance._General;
            _ReadMenu.PopulateMenu(mExceptions);
        }
    }
}
