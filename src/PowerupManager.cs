using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the boosters (power-ups): their prices and uses (BoosterPricingData.xml), which are active, and the
/// effects they put on the kicked ball. An active booster lasts one shot; a passive one the whole match.
/// </summary>
public class PowerupManager : Singleton<PowerupManager>
{
    public List<PowerUpUnLockData> _PowerUpUnLockData = new List<PowerUpUnLockData>();
    public List<PowerupEffect> _Effects = new List<PowerupEffect>();

    public Dictionary<PowerupType, int> powerupPrice = new Dictionary<PowerupType, int>();
    public Dictionary<PowerupType, int> freePowerUps = new Dictionary<PowerupType, int>();

    private readonly HashSet<PowerupType> mActive = new HashSet<PowerupType>();
    private readonly HashSet<PowerupType> mPassive = new HashSet<PowerupType>();

    public static event Action<PowerupType> OnPowerupActivated;

    public List<PowerUpUsageDetail> pPowerUpUsageDetails { get; private set; }

    void Awake()
    {
        RegisterSingleton(this);
        pPowerUpUsageDetails = Utilities.DeserializeFromXml<BoosterPricingData>(Resources.Load<TextAsset>("BoosterPricingData").text, "BoosterPricingData.xml", true)._BoosterData;
        pPowerUpUsageDetails.ForEach(d => powerupPrice[d._Type] = d._CostDetail[0]._Cost);
        ScenarioLogic.OnGoal += HandleShotOver;
        ScenarioLogic.OnMiss += HandleShotOver;
        MatchLogic.OnDeinit += HandleMatchOver;
    }

    void OnDestroy()
    {
        ScenarioLogic.OnGoal -= HandleShotOver;
        ScenarioLogic.OnMiss -= HandleShotOver;
        MatchLogic.OnDeinit -= HandleMatchOver;
    }

    public static bool PowerupIsActive(PowerupType inType)
    {
        return Instance != null && Instance.mActive.Contains(inType);
    }

    /// <summary>Fires a booster for the next shot; its use is counted.</summary>
    public void ActivatePowerup(PowerupType inType)
    {
        mActive.Add(inType);
        PowerUpUsageDetail usage = pPowerUpUsageDetails.Find(d => d._Type == inType);
        if (usage != null)
        {
            usage.PowerUpUsed();
        }
        if (OnPowerupActivated != null)
        {
            OnPowerupActivated(inType);
        }
    }

    /// <summary>Switches on a passive booster for the rest of the match.</summary>
    public static void ActivatePassiveBooster(PowerupType inType)
    {
        Instance.mPassive.Add(inType);
        Instance.ActivatePowerup(inType);
    }

    /// <summary>At the kick, the effect of each active booster goes with the ball.</summary>
    public void ApplyEffects(Transform inBall, Transform inFoot, Vector3 inGoalPoint)
    {
        foreach (PowerupEffect effect in _Effects.FindAll(e => mActive.Contains(e._Type)))
        {
            effect.Initialize(inBall, inFoot, inGoalPoint);
        }
    }

    private void HandleShotOver(ScenarioLogic inScenario, float inMultiplier, Vector2 inPosition, int inRange)
    {
        HandleShotOver(inScenario);
    }

    private void HandleShotOver(ScenarioLogic inScenario)
    {
        mActive.IntersectWith(mPassive);
    }

    private void HandleMatchOver()
    {
        mPassive.Clear();
        mActive.Clear();
        pPowerUpUsageDetails.ForEach(d => d.ResetUses());
    }
}
