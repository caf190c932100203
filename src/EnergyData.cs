using System;

/// <summary>
/// The player's saved energy (lives): the count, when the last life was recovered and until when energy is unlimited
/// (server time, UTC).
/// </summary>
public class EnergyData
{
    public int energyCount;
    public DateTime lastRecoverTime;
    public DateTime unlimitedEndTime;
}
