using UnityEngine;

/// <summary>
/// The score that floats up where the ball went in: the points (times the multiplier above 1) and the star of its
/// score range; it hides itself after _LifeTime seconds.
/// </summary>
public class ScoreParticles3D : MonoBehaviour
{
	public UILabel _ScoreLabel;
	public UITexture _Star;
	public float _LifeTime = 1f;

	public void SetValues(int inScore, int inMultiplier, string inStyle, Texture inStar, bool inLoop, int inScoreRange)
	{
		_ScoreLabel.text = "+" + inScore + (inMultiplier > 1 ? " x" + inMultiplier : string.Empty);
		_Star.mainTexture = inStar;
		CancelInvoke("Hide");
		Invoke("Hide", _LifeTime);
	}

	private void Hide()
	{
		gameObject.SetActive(false);
	}
}
