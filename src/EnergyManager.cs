using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's energy (lives): playing spends it, and it recovers _RecoverEnergyCount every _RecoverTimeInMin minutes
/// up to MaxEnergy, by server time, so it also recovers while the game is closed. Bought energy may go past the
/// maximum; unlimited energy lasts a number of minutes. Kept in UserData.energyData and saved on each change.
/// </summary>
public class EnergyManager : MonoBehaviour
{
    /// <summary>The price of a full refill, by the energy the player has.</summary>
    [Serializable]
    public class FullRefillValue
    {
        public IntRange _EnergyRange;
        public int _Cost;
    }

    public int _MaxEnergy = 5;
    public int _RecoverEnergyCount = 1;
    public int _RecoverTimeInMin = 30;
    public int _UnlimitedEnergyDurationInMin = 120;
    public int _UnlimitedEnergyIIDurationInMin = 1440;
    public List<FullRefillValue> _FullRefillValues = new List<FullRefillValue>
    {
        new FullRefillValue { _EnergyRange = new IntRange(0, 2), _Cost = 20 },
        new FullRefillValue { _EnergyRange = new IntRange(3, 4), _Cost = 10 },
    };

    /// <summary>Seconds until the next life, or until unlimited energy ends.</summary>
    public event Action<double> EnergyRefillCountdown;
    /// <summary>The energy and its maximum, on each change.</summary>
    public event Action<int, int> OnEnergyUpdate;

    private static EnergyManager mInstance;
    private EnergyData mData;

    public static EnergyManager GetInstance()
    {
        return mInstance;
    }

    public int EnergyCount
    {
        get { return mData.energyCount; }
    }

    public int MaxEnergy
    {
        get { return _MaxEnergy; }
    }

    public bool pHasFullEnergy
    {
        get { return mData.energyCount >= _MaxEnergy; }
    }

    public bool pIsUnlimitedEnergyOn
    {
        get { return ServerTime.pCurrentTime < mData.unlimitedEndTime; }
    }

    void Awake()
    {
        mInstance = this;
        if (UserData.pInstance.energyData == null)
        {
            UserData.pInstance.energyData = new EnergyData { energyCount = _MaxEnergy, lastRecoverTime = ServerTime.pCurrentTime };
        }
        mData = UserData.pInstance.energyData;
    }

    void Update()
    {
        EnergyCountdown();
    }

    /// <summary>Recovers the lives due since the last one and reports the time to the next.</summary>
    public void EnergyCountdown()
    {
        DateTime now = ServerTime.pCurrentTime;
        if (mData.unlimitedEndTime != DateTime.MinValue)
        {
            if (now < mData.unlimitedEndTime)
            {
                EnergyRefillCountdown?.Invoke((mData.unlimitedEndTime - now).TotalSeconds);
                return;
            }
            mData.unlimitedEndTime = DateTime.MinValue;
            Changed();
        }
        if (pHasFullEnergy)
        {
            // Full energy recovers nothing: the wait for the next life starts when energy drops below the maximum.
            mData.lastRecoverTime = now;
            return;
        }
        double interval = _RecoverTimeInMin * 60d;
        int steps = (int)((now - mData.lastRecoverTime).TotalSeconds / interval);
        if (steps > 0)
        {
            mData.energyCount = Math.Min(_MaxEnergy, mData.energyCount + steps * _RecoverEnergyCount);
            mData.lastRecoverTime = mData.lastRecoverTime.AddSeconds(steps * interval);
            Changed();
        }
        EnergyRefillCountdown?.Invoke(interval - (now - mData.lastRecoverTime).TotalSeconds);
    }

    public void SetToFullEnergy()
    {
        mData.energyCount = Math.Max(mData.energyCount, _MaxEnergy);
        Changed();
    }

    /// <summary>inCapAtMax keeps the energy within MaxEnergy (a bought bulk goes past it); inSave saves at once.</summary>
    public void AddEnergy(int inAmount, bool inCapAtMax, bool inSave)
    {
        int energy = mData.energyCount + inAmount;
        mData.energyCount = inCapAtMax ? Math.Min(energy, Math.Max(_MaxEnergy, mData.energyCount)) : energy;
        Changed(inSave);
    }

    public void SetUnlimitedEnergyStatus(bool inOn, int inDurationInMin)
    {
        mData.unlimitedEndTime = inOn ? ServerTime.pCurrentTime.AddMinutes(inDurationInMin) : DateTime.MinValue;
        Changed();
    }

    private void Changed(bool inSave = true)
    {
        if (inSave)
        {
            UserData.Save();
        }
        OnEnergyUpdate?.Invoke(mData.energyCount, _MaxEnergy);
    }
}
