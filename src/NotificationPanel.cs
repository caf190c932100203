/*
 * Shows one text notice and hides it after a hold time: ShowUI sets the label, zeroes the timer
 * and shows the panel, and Update hides it once the configured time (default 2 s) has passed.
 */
using UnityEngine;

public class NotificationPanel : GuiPanel 
{
	public UILabel _TextLabel;

	private static NotificationPanel mInstance = null;
	private float mElapsedTime;
	private bool mHiding;
	private float mTime = 2f;

	protected override void Awake() 
	{
		base.Awake();

		mInstance = this;

		mTime = SelneRa.GameDataConfig.GetFloat( "NotificationHoldTime", 2f );
	}

	public static NotificationPanel pInstance
	{
		get
		{
			if ( mInstance == null)
			{
				// Falls back to the first loaded NotificationPanel, inactive ones included, when
				// Awake has not yet set the instance.
				mInstance = Resources.FindObjectsOfTypeAll<NotificationPanel>()[0];
			}

			return mInstance;
		}
	}

	public override void Update()
	{
		base.Update();

		mElapsedTime += Time.deltaTime;

		if ( !mHiding && mElapsedTime >= mTime )
		{
			HideUI();
		}
	}

	public static void ShowUI( string text )
	{
		pInstance.mHiding = false;
		pInstance.mElapsedTime = 0;
		
		pInstance._TextLabel.text = text;

		pInstance.Show(true);
	}

	public static void HideUI()
	{
		pInstance.mHiding = true;
		pInstance.Hide(true);
	}		
}
