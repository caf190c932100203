/*
 * Confirmation popup: Open shows it and stores a VaultData entry; yes raises OnUnlock with that
 * entry and hides, no only hides.
 */
using UnityEngine;
using System;

public class UnlockPopup : MonoBehaviour {

	public UIButton yesButton;
	public UIButton noButton;

	public event Action<VaultData> OnUnlock;
	VaultData focused;

	void Awake () {
		UIEventListener.Get(yesButton.gameObject).onClick += delegate(GameObject g) {
			OnUnlock(focused);
			gameObject.SetActive(false);
		};

		UIEventListener.Get(noButton.gameObject).onClick += delegate(GameObject g) {
			gameObject.SetActive(false);
		};
	}

	public void Open (VaultData vaultData) {
		gameObject.SetActive(true);
		// The stored entry stays until the next Open.
		focused = vaultData;
	}
}
