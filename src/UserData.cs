using System;
using System.Collections.Generic;
using SelneRa;

/// <summary>
/// The player's own data: currencies, owned items, blocked players and loose key/values, kept as one object
/// saved through PlayerPrefs (StateStorage) and loaded on first use.
/// </summary>
public class UserData
{
    private const string mStorageKey = "UserData";

    private static UserData mInstance;

    public int SoftCurrency;
    public int HardCurrency;
    public Dictionary<string, string> PlayerOwnedItems = new Dictionary<string, string>();
    public List<string> BlockedUsers = new List<string>();
    public Dictionary<string, object> Values = new Dictionary<string, object>();
    public float DollarsSpent;
    public bool FBConnectRewarded;
    public CGPurchaseHistory PurchaseHistroy = new CGPurchaseHistory();
    public EnergyData energyData;

    public static UserData pInstance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = StateStorage.LoadData<UserData>(mStorageKey);
            }
            return mInstance;
        }
    }

    public static void Save()
    {
        StateStorage.SaveData(mStorageKey, pInstance, true);
    }

    /// <summary>
    /// A negative amount takes currency away. Only soft and hard currency are kept here.
    /// </summary>
    public static void AddCurrency(CurrencyType inType, int inAmount)
    {
        if (inType == CurrencyType.SoftCurrency)
        {
            pInstance.SoftCurrency += inAmount;
        }
        else if (inType == CurrencyType.HardCurrency)
        {
            pInstance.HardCurrency += inAmount;
        }
        else
        {
            CGDebug.LogWarning("UserData : no balance is kept for " + inType);
            return;
        }
        Save();
    }

    public static int pHardCurrency
    {
        get { return pInstance.HardCurrency; }
    }

    public static void SubtractCurrency(CurrencyType inType, int inAmount)
    {
        AddCurrency(inType, -inAmount);
    }

    /// <summary>inSave writes the data at once; otherwise the next Save does.</summary>
    public static void AddHardCurrency(int inAmount, bool inSave)
    {
        pInstance.HardCurrency += inAmount;
        if (inSave)
        {
            Save();
        }
    }

    public static void AddSoftCurrency(int inAmount, bool inSave)
    {
        pInstance.SoftCurrency += inAmount;
        if (inSave)
        {
            Save();
        }
    }

    public static float TotalDollarsSpent()
    {
        return pInstance.DollarsSpent;
    }

    public bool IsItemOwned(string inItemId)
    {
        return PlayerOwnedItems.ContainsKey(inItemId);
    }

    public static bool IsBlocked(string inUUID)
    {
        return inUUID != null && pInstance.BlockedUsers.Contains(inUUID);
    }

    public static void AddData(string inKey, object inValue)
    {
        pInstance.Values[inKey] = inValue;
    }

    public static bool HasKey(string inKey)
    {
        return pInstance.Values.ContainsKey(inKey);
    }

    public static void RemoveKey(string inKey)
    {
        pInstance.Values.Remove(inKey);
    }

    public static int GetInt(string inKey, int inDefault)
    {
        object value;
        return pInstance.Values.TryGetValue(inKey, out value) ? Convert.ToInt32(value) : inDefault;
    }

    public static string GetString(string inKey, string inDefault)
    {
        object value;
        return pInstance.Values.TryGetValue(inKey, out value) ? Convert.ToString(value) : inDefault;
    }

    /// <summary>The league (zone) the player plays in; none yet for a new player.</summary>
    public string Zone = string.Empty;

    /// <summary>The code other players add this player by; the network layer connects under it.</summary>
    public string BuddyCode;

    /// <summary>Career matches started, every attempt counted.</summary>
    public int TotalCareerAttempts;

    /// <summary>When the next free kick of the mini-game is free (server time).</summary>
    public DateTime FreeKickReadyTime;

    /// <summary>Blocks (or, with inBlock false, unblocks) a player; saved with the next Save.</summary>
    public static void UpdateBlockedList(string inUUID, bool inBlock = true)
    {
        pInstance.BlockedUsers.Remove(inUUID);
        if (inBlock)
        {
            pInstance.BlockedUsers.Add(inUUID);
        }
    }

    /// <summary>The flag of a country (its art: a blank texture of that name).</summary>
    public static UnityEngine.Texture GetCountryFlag(string inCountry)
    {
        return UnityEngine.Resources.Load<UnityEngine.Texture>("Flags/" + inCountry);
    }

    public static bool HasObjectExist(string inKey)
    {
        return HasKey(inKey);
    }

    /// <summary>Keeps the value under the key and saves at once.</summary>
    public static void SaveObject(string inKey, object inValue)
    {
        AddData(inKey, inValue);
        Save();
    }

    /// <summary>Takes the amount and saves when the balance holds it; otherwise false, and nothing changes.</summary>
    public static bool SubtractSoftCurrency(int inAmount)
    {
        if (pInstance.SoftCurrency < inAmount)
        {
            return false;
        }
        AddSoftCurrency(-inAmount, true);
        return true;
    }

    /// <summary>The code other players add this player by; made once from this device's id when there is none yet.</summary>
    public static string pBudyCode
    {
        get
        {
            if (string.IsNullOrEmpty(pInstance.BuddyCode))
            {
                pInstance.BuddyCode = Utilities.GetUniqueID().Substring(0, 8).ToUpperInvariant();
                Save();
            }
            return pInstance.BuddyCode;
        }
    }

    /// <summary>The player's country code (upper case), as leaderboards show it.</summary>
    public string Country = "NoCountry";

    /// <summary>Starts the player's data afresh and saves it.</summary>
    public static void ResetPlayerData()
    {
        mInstance = new UserData();
        Save();
    }

    /// <summary>The player's records of the special event's matches, in map order.</summary>
    public List<MatchInfo> pEventProgress { get; set; } = new List<MatchInfo>();

    public static void ResetEventProgress()
    {
        pInstance.pEventProgress.Clear();
    }
}
