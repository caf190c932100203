/*
 * Holds the game's persistent save state as a singleton. It loads the state from StateStorage
 * under the GameData key when first enabled, or again through Init, and exposes it through the
 * static Persistent property. Save writes it back under the same key. Clear replaces the state
 * with a fresh object, wipes the stored copy, then saves the fresh one.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Data : Singleton<Data>
{
    private bool isInitialized = false;
    private PersistentData _persistent;


    public Data()
    {
    }

    public static PersistentData Persistent
    {
        get
        {
            return Instance._persistent;
        }
    }

    public void Save()
    {
        // Skips the write while no state object is held, for example before OnEnable or Init has
        // loaded one.
        if (_persistent != null)
        {
            StateStorage.SaveData<PersistentData>(DefaultData.PERSISTENT_DATA_PLAYERPREFS_KEY, Persistent, true);
        }
    }

    public void Clear()
    {
        Instance._persistent = new PersistentData();
        StateStorage.ClearData(DefaultData.PERSISTENT_DATA_PLAYERPREFS_KEY);
        Save();
    }

    public static string GetPersistantData()
    {
        return StateStorage.GetData(DefaultData.PERSISTENT_DATA_PLAYERPREFS_KEY);
    }

    public static bool LowEndDevice
    {
        get
        {
            return false;
        }
    }

    void OnEnable()
    {
        // OnEnable can run again after a disable, and without this flag each run would reload the
        // state over any changes not yet saved.
        if (isInitialized)
        {
            return;
        }

        isInitialized = true;
        RegisterSingleton(this);
        _persistent = StateStorage.LoadData<PersistentData>(DefaultData.PERSISTENT_DATA_PLAYERPREFS_KEY);
    }

    internal void Init()
    {
        _persistent = StateStorage.LoadData<PersistentData>(DefaultData.PERSISTENT_DATA_PLAYERPREFS_KEY);
    }
}
