/// <summary>
/// The groups of UITweener.tweenGroup.
/// </summary>
public enum TweenGroup
{
	Default,
	BeginGame,
}
