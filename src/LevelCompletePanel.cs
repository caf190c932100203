/*
 * Runs a level-complete panel that starts with its widgets and text panel hidden. UpdateText shows
 * them with the given text and replays every child Anim3D's default animation. When any animation
 * finishes, the text panel is hidden again, and a "Pop" animation also hides the widgets.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCompletePanel : GuiPanel
{
	public List<CGWidget> _Widgets;

	List<Anim3D> mLabelAnims;
	public GameObject _LevelCompleteTextPanel;

	public LevelCompletePanel ()
	{
	}

	protected override void Awake ()
	{
		base.Awake ();

		if (_Widgets != null) {
			_Widgets.ForEach (delegate(CGWidget p) {
				p.gameObject.SetActive (false);
			});
		}

		// Passing true also collects Anim3D components on inactive children, such as those under
		// the widgets hidden just above.
		mLabelAnims = new List<Anim3D> (gameObject.GetComponentsInChildren<Anim3D> (true));

		if (_LevelCompleteTextPanel != null)
			_LevelCompleteTextPanel.SetActive (false);
	}
	
	protected override void OnAnimDone (Anim3D anim3D, string inName)
	{
		base.OnAnimDone (anim3D, inName);
		
		if (_Widgets != null && inName == "Pop") {
			_Widgets.ForEach (delegate(CGWidget p) {
				p.gameObject.SetActive (false);
			});
		}
				
		_LevelCompleteTextPanel.SetActive (false);
	}
	
	public void UpdateText (string inText)
	{
		// The panel itself may be inactive, so it is switched on before its children are shown.
		this.gameObject.SetActive (true);
		_LevelCompleteTextPanel.SetActive (true);
				
		if (_Widgets != null) {
			foreach (var Widget in _Widgets) {
				Widget.gameObject.SetActive (true);
				Widget.SetText (inText, true);
			}
		}
		
		if (_Widgets != null) {
			_Widgets.ForEach (delegate(CGWidget p) {
				p.gameObject.SetActive (true);
			});
		}
				
		if (mLabelAnims != null) {
			foreach (Anim3D curAnim in mLabelAnims) {
				curAnim.PlayDefaultAnim ();
			}
		}
	}
}
