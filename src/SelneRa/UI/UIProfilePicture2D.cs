using System;
using UnityEngine;

namespace SelneRa.UI
{
	/// <summary>
	/// Shows a user's (or a picture address's) picture on the UITexture of its object. No picture is
	/// downloaded here: the picture is a blank texture.
	/// </summary>
	public class UIProfilePicture2D : UIProfilePictureBase
	{
		private string mPictureURL;

		public event Action OnPicLoaded;

		public string PictureURL
		{
			set
			{
				mPictureURL = value;
				LoadPicture();
			}
		}

		protected override void LoadPicture()
		{
			UITexture texture = GetComponent<UITexture>();
			if (texture != null)
			{
				texture.mainTexture = string.IsNullOrEmpty(UserID) && string.IsNullOrEmpty(mPictureURL) ? null : new Texture2D(64, 64);
			}
			if (OnPicLoaded != null)
			{
				OnPicLoaded();
			}
		}
	}
}
