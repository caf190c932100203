using System;

/// <summary>
/// One video of the vault; unlocking it tells the slots that show it.
/// </summary>
public class VaultData
{
	public string title;
	public string description;
	public string videoPath;
	public int id;

	private bool mLocked = true;

	public event Action OnDataChanged;

	public bool locked
	{
		get { return mLocked; }
		set
		{
			mLocked = value;
			if (OnDataChanged != null)
			{
				OnDataChanged();
			}
		}
	}
}
