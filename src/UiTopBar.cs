using UnityEngine;

/// <summary>
/// The bar at the top of the menus, with the energy and settings buttons.
/// </summary>
public class UiTopBar : GuiSingleton<UiTopBar>
{
    public GameObject _EnergyBtn;
    public GameObject _Settings;
}
