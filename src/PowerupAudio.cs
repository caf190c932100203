using UnityEngine;

/// <summary>The sound of a power-up: AddPower plays the power's sound effect.</summary>
public class PowerupAudio : MonoBehaviour
{
    public void AddPower(string inName)
    {
        SelneRa.AudioController.PlaySFX(inName, false, "Powerup", 1f, 1f, 0f);
    }
}
