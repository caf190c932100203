using UnityEngine;

/// <summary>
/// The bar at the top of the menus, with the energy button, the lives left and the settings button.
/// </summary>
public class UiTopBar : GuiSingleton<UiTopBar>
{
    public GameObject _EnergyBtn;
    public GameObject _Settings;
    public UILabel _Lives;

    void Start()
    {
        EnergyManager energy = EnergyManager.GetInstance();
        energy.OnEnergyUpdate += (inLives, inMax) => _Lives.text = inLives.ToString();
        _Lives.text = energy.EnergyCount.ToString();
    }
}
