using UnityEngine;
using System;

public class VaultSlot : MonoBehaviour {

	public UILabel title;			// title of the video
	public UILabel description;		// small description of the video

	public UISprite videoFrame;		// thumbnail of the video
	public UISprite playVideoIcon;	// the play icon shown when the video is unlocked

	public UISprite videoLockedIcon;	// the lock icon shown when the video is locked

	public event Action<VaultData> OnPress;

	public int id;			// id of the video assigned to this slot, used to pick its thumbnail
	private VaultData _vaultData;

	private bool _locked;
	public string videoPath = string.Empty;

	public bool locked {

		get {
			return _locked;
		}

		private set {
			ToggleLock(value);
		}

	}


	public void SetData(VaultData data) {
		// The slot listens to the entry it shows only.
		if (_vaultData != null) {
			_vaultData.OnDataChanged -= UpdateUI;
		}
		_vaultData = data;
		_vaultData.OnDataChanged += UpdateUI;
		UpdateUI();
	}

	private void UpdateUI() {
		title.text = _vaultData.title;
		description.text = _vaultData.description;
		videoPath = _vaultData.videoPath;
		id = _vaultData.id;
		locked = _vaultData.locked;
		// Thumbnails are one-based and two digits: id 0 gives "Vault_Thumb_01", id 9 gives
		// "Vault_Thumb_10".
		videoFrame.spriteName = "Vault_Thumb_" + (id + 1).ToString("00");
	}

	void Awake () {
        UIEventListener.Get(gameObject).onClick += delegate(GameObject obj) {
            OnPress(_vaultData);
        };
	}

	/// <summary>
	/// Thumbnail greys out and icons swap together, so only one of play or lock ever shows.
	/// </summary>
	public void ToggleLock (bool lockValue) {
		_locked = lockValue;
		videoFrame.color = (!_locked ? Color.white : Color.gray);
		playVideoIcon.gameObject.SetActive(!_locked);
		videoLockedIcon.gameObject.SetActive(_locked);
	}

}
