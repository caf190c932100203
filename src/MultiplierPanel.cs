/*
 * Shows the score multiplier. On each goal, every Anim3D under _Multiplier plays the animation
 * named for that value, and a background splash appears from 2x up. A miss, showing the panel, or
 * Start resets it to 1x.
 */
using UnityEngine;

public class MultiplierPanel : GuiPanel
{
	public CGWidget _BkgSplash;
	public GameObject _Multiplier;

	Anim3D[] mMultiplierAnims = null;

	/// <summary>
	/// Starts true so that the first reset to 1x plays "Hide" once; later 1x resets skip Hide while
	/// it is already hidden.
	/// </summary>
	private bool mSplashVisible = true;
    // Use this for initialization
    void Start()
    {
		if(_Multiplier != null)
		{
			mMultiplierAnims = _Multiplier.GetComponentsInChildren<Anim3D>();
		}

        ScenarioLogic.OnGoal += HandleOnGoal;
        ScenarioLogic.OnMiss += HandleOnMiss;

		MultiplierAnimations(1);
    }

	protected override void OnDestroy()
	{
		base.OnDestroy();
		ScenarioLogic.OnGoal -= HandleOnGoal;
		ScenarioLogic.OnMiss -= HandleOnMiss;
	}

	protected override void OnShown ()
	{
		base.OnShown ();
		MultiplierAnimations(1);
	}

    void HandleOnGoal(ScenarioLogic sl, float multiplier, Vector2 pos, int inScoreRangeIdx)
    {
		// The cast truncates, e.g. 2.5 gives 2.
		MultiplierAnimations((int)multiplier);
    }

	void MultiplierAnimations(int inMultiplier)
	{
		if(mMultiplierAnims!= null && mMultiplierAnims.Length > 0)
		{
			for (int i = 0; i < mMultiplierAnims.Length; i++)
			{
				// Values outside 1–5 play no multiplier animation, but any value of 2 or more
				// still shows the splash.
				if(inMultiplier == 1)
				{
					mMultiplierAnims[i].Play("OriginalP");	
				}
				else if(inMultiplier == 2)
				{
					mMultiplierAnims[i].Play("2X");	
				}
				else if(inMultiplier == 3)
				{
					mMultiplierAnims[i].Play("3X");	
				}
				else if(inMultiplier == 4)
				{
					mMultiplierAnims[i].Play("4X");	
				}
				else if(inMultiplier == 5)
				{
					mMultiplierAnims[i].Play("5X");	
				}
			}
		}
		
		if(_BkgSplash != null)
		{
			if(inMultiplier >= 2)
			{
				mSplashVisible = true;
				_BkgSplash.PlayAnim("Show");
			}
			else
			{
				if(mSplashVisible)
				{
					_BkgSplash.PlayAnim("Hide");
				}
				mSplashVisible = false;
			}
		}
	}

    void HandleOnMiss(ScenarioLogic sl)
    {
        MultiplierAnimations(1);
    }
}
