/// <summary>
/// Widget exposing the sprite and the amount label for one reward item.
/// </summary>
public class UiRewardInfo : CGWidget
{
	public UISprite _ItemSprite;
	public UILabel _ItemAmount;
}
