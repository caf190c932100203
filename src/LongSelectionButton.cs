/*
 * Splits the newline-separated options once at Start, opens the selection panel with them on
 * click, and writes the string the panel reports back into selection and the label.
 */
using UnityEngine;

public class LongSelectionButton : MonoBehaviour 
{
	public string options;

	public UILabel label;

	public LongSelectionPanel longSelectionPanel;

	private string[] _stringArray;

	public string selection;

	void Start()
	{
		_stringArray = options.Split('\n');

		UIEventListener.Get(this.gameObject).onClick += HandleOnClick;
		selection = label.text;
	}

	void HandleOnClick (GameObject go)
	{
		longSelectionPanel.OpenPanel(_stringArray, HandleOnSelected);
	}

	void HandleOnSelected (string selectedString)
	{
		selection = selectedString;

		label.text = selection;

		
	} 


}
