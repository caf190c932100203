using UnityEngine;

namespace SelneRa
{
	/// <summary>
	/// Base of the in-game toasts: plays the show animation, holds the toast for _HoldTime seconds once shown, then
	/// plays the hide animation and destroys it (unless _DontDestryOnAnimOut). mElpasedTime is the hold time left.
	/// </summary>
	public class NotificationsBase : MonoBehaviour
	{
		public float _HoldTime = 3f;
		public bool _DontDestryOnAnimOut;
		public Anim3D _TweenAnimator;
		public string _ShowAnimName = "Show";
		public string _HideAnimName = "Hide";

		protected Notification _Notification;
		protected float mElpasedTime;
		protected bool _IsShowing;

		protected virtual void Start()
		{
			_TweenAnimator.OnAnimDone += OnAnimDone;
			_TweenAnimator.Play(_ShowAnimName);
		}

		protected virtual void Update()
		{
			if (_IsShowing && mElpasedTime > 0f)
			{
				mElpasedTime -= Time.deltaTime;
				if (mElpasedTime <= 0f)
				{
					CloseNotification();
				}
			}
		}

		protected void CloseNotification()
		{
			_IsShowing = false;
			_TweenAnimator.Play(_HideAnimName);
		}

		private void OnAnimDone(Anim3D anim, string animName)
		{
			if (animName == _ShowAnimName)
			{
				_IsShowing = true;
				mElpasedTime = _HoldTime;
			}
			else if (animName == _HideAnimName && !_DontDestryOnAnimOut)
			{
				Destroy(gameObject);
			}
		}
	}
}
