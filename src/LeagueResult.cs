using UnityEngine;

public class LeagueResult : GuiPanel
{
    public UIButton         _CollectBtn;
    public UISprite         _Bag;           //The little bag sitting next to the collect Button
    public UIButton         _Continue;
    /// <summary>
    /// Table holding the panel's buttons.
    /// </summary>
    public UITable          _TableBtn;
    public UiMyLeagueMenu   _Menu;
}
