/*
 * Registers a console command named Tutorial whose first argument, parsed as a bool, sets the
 * global tutorials-complete flag.
 */
using UnityEngine;
using SelneRa;

public class SHTutorialWaitList: WaitList
{
}

public class TutorialConsole : MonoBehaviour, IConsole
{
	void Start()
	{
		UiConsole.Register("Tutorial", this);
	}
	
	public void OnHelp()
	{
		UiConsole.WriteLine("Tutorial is failed to update");		
	}

	public bool OnExecute(string[] args, string baseCommand)
	{
		bool isCompleted = false;

		if(args.Length > 0)
		{
			if (bool.TryParse(args[0], out isCompleted))
				UiConsole.WriteLine("tutorial compete :" + isCompleted);

			// Text that does not parse leaves isCompleted false, so the flag is still set to
			// false; with no arguments the flag is untouched and false is returned.
			TutorialManager._TutorialsComplete = isCompleted;
		}

		return isCompleted;
	}
}
