/*
 * Shows an agreement panel whose agree and cancel buttons appear only when the caller asks, with
 * an optional action to run on agreement. Start wires the two buttons and three text links to
 * their click handlers. Agreeing or cancelling hides the panel and both buttons, so a later
 * ShowEula with default arguments shows a read-only view.
 */
using System;
using UnityEngine;

public class EulaPanel : GuiPanel
{
	public GameObject agreeButton;

	public GameObject cancelButton;

	private Action _successAction;

	public UILabel tosLink;

	public UILabel competitionLink;

	public UILabel privacyLink;

	void Start()
	{
		UIEventListener.Get(agreeButton).onClick += OnAgree;
		UIEventListener.Get(cancelButton).onClick += OnCancel;
		UIEventListener.Get(tosLink.gameObject).onClick += OnTosClicked;
		UIEventListener.Get(competitionLink.gameObject).onClick += OnCompetitionTerms;
		UIEventListener.Get(privacyLink.gameObject).onClick += OnPrivacyPolicy;
	}

	public void ShowEula(bool showButtons = false,  Action successAction = null)
	{
		agreeButton.SetActive(showButtons);
		cancelButton.SetActive(showButtons);
		// Replaces any pending action, and passing null means agreeing only closes the panel.
		_successAction = successAction;
		Show(true);
	}
	
	private void OnAgree(GameObject go)
	{
		// Hides before running the callback. The callback is cleared before it runs, so a second
		// agree never repeats it, and the callback may show the dialog again with a new one.
		Hide(true);

		agreeButton.SetActive(false);
		cancelButton.SetActive(false);

		if (_successAction != null)
		{
			Action successAction = _successAction;
			_successAction = null;
			successAction();
		}
	}

	private void OnCancel(GameObject go)
	{
		// Cancel leaves _successAction stored, and the next ShowEula call overwrites it.
		Hide(true);

		agreeButton.SetActive(false);
		cancelButton.SetActive(false);
	}

	private void OnTosClicked(GameObject go)
	{
		Application.OpenURL("http://www.soccergame.example/game/terms-of-service/");
	}

	private void OnCompetitionTerms(GameObject go)
	{
		Application.OpenURL("http://www.soccergame.example/game/competition-terms/");
	}

	private void OnPrivacyPolicy(GameObject go)
	{
		Application.OpenURL("http://www.soccergame.example/game/privacy-policy/");
	}
}
