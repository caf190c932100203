/*
 * Shows a cost confirmation dialog whose okay, cancel and Escape inputs run caller-supplied
 * callbacks before hiding it, shifting it vertically by a per-call offset.
 */
using UnityEngine;
using System;

public class PurchaseConfirmationPanel : GuiPanel {
	public GameObject btnOkay;
	public GameObject btnCancel;
	public UILabel lblOkayText;
	public UILabel lblItemName;

	private Action _okCallback;
	private Action _cancelCallback;
	/// <summary>
	/// Amount currently added to the panel's local y, kept so the next ShowPanel can subtract it.
	/// </summary>
	private int _yOffset;

	private void Start() {
		UIEventListener.Get(btnOkay).onClick += this.HandleBtnOkayOnClicked;
		UIEventListener.Get(btnCancel).onClick += this.HandleBtnCancelOnClicked;
	}

	public override void Update() {
		base.Update();
		if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<TutorialManager>.Instance.IsTutorialActive) {
			this.HandleBtnCancelOnClicked(null);
		}
	}

	public void ShowPanel(string itemName, int cost, Action okCallback, Action cancelCallback, int yOffset = 0) {
		// Undo the previous call's shift first so offsets don't accumulate; e.g. y 100 shown with
		// 20 becomes 120, then showing with 5 returns to 100 and ends at 105.
		this.ApplyYOffset(false);
		this._yOffset = 0;

		this.Show(true);

		this._okCallback = okCallback;
		this._cancelCallback = cancelCallback;

		this.lblItemName.text = itemName;
		this.lblOkayText.text = cost.ToString();

		this._yOffset = yOffset;
		this.ApplyYOffset(true);
	}

	private void HandleBtnOkayOnClicked(GameObject obj) {
		if (this._okCallback != null) {
			this._okCallback();
		}

		// The isShown check skips Hide when the okay callback has already hidden the panel.
		if (isShown) {
			Hide(true);
		}
	}

	private void HandleBtnCancelOnClicked(GameObject obj) {
		Cancel();
	}

	public void Cancel() {
		if (this._cancelCallback != null) {
			this._cancelCallback();
		}

		Hide(true);
	}

	private void ApplyYOffset(bool apply) {
		var pos = this.gameObject.transform.localPosition;

		if (apply) {
			pos.y += this._yOffset;
		} else {
			pos.y -= this._yOffset;
		}

		this.gameObject.transform.localPosition = pos;
	}
}
