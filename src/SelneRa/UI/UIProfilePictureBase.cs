using UnityEngine;

namespace SelneRa.UI
{
	/// <summary>
	/// A user's profile picture. Setting another user ID loads that user's picture.
	/// </summary>
	public abstract class UIProfilePictureBase : MonoBehaviour
	{
		private string mUserID;

		public string UserID
		{
			get
			{
				return mUserID;
			}
			set
			{
				if (mUserID != value)
				{
					mUserID = value;
					LoadPicture();
				}
			}
		}

		/// <summary>Shows the picture of UserID (nothing for an empty one).</summary>
		protected abstract void LoadPicture();
	}
}
