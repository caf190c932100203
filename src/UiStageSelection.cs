using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage selection screen: a card (UiStageInfo) per arena of the shipped CGMatchArenaSettings, shown for a state
/// ("Career Map" shows career progress, "OneVsOne" the multiplayer fees). A click on an unlocked card hands its arena
/// to OnStageSelection, which the state in charge sets.
/// </summary>
public class UiStageSelection : GuiSingleton<UiStageSelection>
{
	public UiStageInfo _CardTemplate;
	public UIGrid _Grid;

	public static Action<CGMatchArenaSettings.CGMatchAreana> OnStageSelection;

	private readonly List<UiStageInfo> mCards = new List<UiStageInfo>();

	public string pShowingForState { get; private set; }

	public void ShowStageSelection(string inState)
	{
		pShowingForState = inState;
		Show();
		List<CGMatchArenaSettings.CGMatchAreana> arenas = CGMatchArenaSettings.Load()._Arenas;
		for (int i = 0; i < arenas.Count; i++)
		{
			if (i == mCards.Count)
			{
				UiStageInfo card = NGUITools.AddChild(_Grid.gameObject, _CardTemplate.gameObject).GetComponent<UiStageInfo>();
				UIEventListener.Get(card._Button.gameObject).onClick += go => SelectStage(card);
				mCards.Add(card);
			}
			mCards[i].SetStageInfo(arenas[i]);
		}
		_Grid.Reposition();
	}

	public static void HideStageSelection()
	{
		if (Instance != null && Instance.isShown)
		{
			Instance.Hide();
		}
	}

	private void SelectStage(UiStageInfo inCard)
	{
		if (!inCard._UnlockedStageWidget.gameObject.activeSelf && OnStageSelection != null)
		{
			OnStageSelection(inCard.pStageData);
		}
	}
}
