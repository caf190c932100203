using UnityEngine;
using SelneRa.UI;

namespace SelneRa.SoccerHeroes.UI
{
	/// <summary>
	/// UI map avatar.
	/// </summary>
	public class UIMapAvatar : MonoBehaviour 
    {
		/// <summary>
		/// The m slot.
		/// </summary>
		MapSlot mSlot;
		public MapSlot pSlot
		{
			get
			{
				return mSlot;
			}
			private set
			{
				mSlot = value;
				// Reparents the avatar under the slot and zeroes its local position so it sits on
				// the slot's origin; a null slot throws here.
				gameObject.transform.parent = mSlot.transform;
				gameObject.transform.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// The m profile picture.
		/// </summary>
		[SerializeField]UIProfilePictureBase mProfilePicture;
		public string pUserID
		{
			get
			{
				return mProfilePicture.UserID;
			}
			protected set
			{
				mProfilePicture.UserID = value;
			}
		}

		/// <summary>
		/// Set the specified slot.
		/// </summary>
		/// <param name="slot">Slot.</param>
		public void Set(MapSlot slot, string userID, bool show = true)
		{
			// The user ID is set before the slot and Show, so an avatar becomes visible already
			// carrying its new picture.
			pUserID = userID;
			SetSlot(slot, show);
		}

		/// <summary>
		/// Show the specified show.
		/// </summary>
		/// <param name="show">If set to <c>true</c> show.</param>
		public virtual void Show(bool show)
		{
			// Base avatars simply appear or vanish; subclasses may override this to animate
			// instead.
			gameObject.SetActive(show);
		}

		void SetSlot(MapSlot slot, bool show = true)
		{
			// Reparenting is skipped when the slot is unchanged, but Show still runs every time.
			if(pSlot != slot)
			{
				pSlot = slot;
			}
			Show(show);
		}
	}
}
