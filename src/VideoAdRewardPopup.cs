/// <summary>
/// The popup that offers a reward for watching a video ad.
/// </summary>
public class VideoAdRewardPopup : GuiPanel
{
}
