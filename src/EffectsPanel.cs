/*
 * Shows one of two effect objects at a time: each show method turns its own object on and the
 * other off, and hiding the panel turns both off. Unassigned objects are skipped.
 */
using UnityEngine;

public class EffectsPanel : GuiPanel
{
	public GameObject _LevelWon;

	public GameObject _UnlockGate;
	
	protected override void OnHidden()
	{
		base.OnHidden();

		if (_LevelWon != null)
		{
			_LevelWon.SetActive(false);
		}

		if (_UnlockGate != null)
		{
			_UnlockGate.SetActive(false);
		}
	}
	
	public void ShowLevelWonEffects()
	{
		if (_LevelWon != null)
		{
			_LevelWon.SetActive(true);
		}

		if (_UnlockGate != null)
		{
			_UnlockGate.SetActive(false);
		}
	}

	public void ShowUnlockGateEffects()
	{
		if (_LevelWon != null)
		{
			_LevelWon.SetActive(false);
		}

		if (_UnlockGate != null)
		{
			_UnlockGate.SetActive(true);
		}
	}
}
