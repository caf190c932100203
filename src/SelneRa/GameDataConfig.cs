using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelneRa;

namespace SelneRa
{
    /// <summary>
    /// The XML holds ConfigVariables as "key:value" strings, which are parsed into mVars at load.
    /// </summary>
    [Serializable]
    [XmlRootAttribute(ElementName = "GameDataConfig", Namespace = "")]
    public class GameDataConfig
    {
        public static Action OnReady = null;

        public static Action OnConfigVariablesUpdated;

        private static GameDataConfig mInstance;

        public List<string> ConfigVariables = new List<string>();

        private Dictionary<string, object> mVars = new Dictionary<string, object>();

        /// <summary>
        /// Null until the first load completes; callers should check pIsReady or wait for OnReady.
        /// </summary>
        public static GameDataConfig pInstance
        {
            get
            {
                return mInstance;
            }
        }

        public static bool pIsReady
        {
            get
            {
                return mInstance != null;
            }
        }

        #region PublicMethods

        /// <summary>
        /// The update listener is added on every call, including the forced reload from
        /// OnUpdateAvailable.
        /// </summary>
        public static void Init(bool force = false)
        {
            UpdateManager.AddUpdateListener("game_data_config.xml", OnUpdateAvailable);
            if (mInstance == null || force)
            {
                ResourceManager.Load("game_data_config.xml", mXmlLoadEventHandler, ResourceManager.ResourceType.Text);
            }
        }

        static bool mConfigsUpdated = false;

        /// <summary>
        /// Called when the config file has been updated.
        /// </summary>
        /// <param name="assetName"></param>
        static void OnUpdateAvailable(string assetName)
        {
            // This flag makes the next completed load also raise OnConfigVariablesUpdated.
            mConfigsUpdated = true;
            Init(true);
        }

        /// <summary>
        /// Checks if variable is present.
        /// </summary>
        public static bool HasVariable(string key)
        {
            return mInstance != null && mInstance.mVars.ContainsKey(key);
        }

        /// <summary>
        /// Gets the int value for the specified key.
        /// </summary>
        public static int GetInt(string key, int defaultValue)
        {
            // The parse happens on every read and throws if the stored text is not a valid int.
            if (HasVariable(key))
            {
                return int.Parse(mInstance.mVars[key].ToString());
            }

            CGDebug.LogWarning("GameDataConfig : Either instance is null or the key \"" + key + "\" is not found. Returning default",
                CGDebug.Mask.None, CGDebug.Priority.Mid);

            return defaultValue;
        }

        /// <summary>
        /// Gets the float value for the specified key.
        /// </summary>
        public static float GetFloat(string key, float defaultValue)
        {
            if (HasVariable(key))
            {
                // The file's values use a dot as decimal separator, whatever the device's culture.
                return float.Parse(mInstance.mVars[key].ToString(), CultureInfo.InvariantCulture);
            }

            CGDebug.LogWarning("GameDataConfig : Either instance is null or the key \"" + key + "\" is not found. Returning default",
                CGDebug.Mask.None, CGDebug.Priority.Mid);

            return defaultValue;
        }

        /// <summary>
        /// Gets the string value for the specified key.
        /// </summary>
        public static string GetString(string key, string defaultValue)
        {
            if (HasVariable(key))
            {
                return mInstance.mVars[key].ToString();
            }

            CGDebug.LogWarning("GameDataConfig : Either instance is null or the key \"" + key + "\" is not found. Returning default",
                CGDebug.Mask.None, CGDebug.Priority.Mid);

            return defaultValue;
        }

        /// <summary>
        /// Gets the bool value for the specified key.
        /// </summary>
        public static bool GetBool(string key, bool defaultValue)
        {
            if (HasVariable(key))
            {
                return bool.Parse(mInstance.mVars[key].ToString());
            }

            CGDebug.LogWarning("GameDataConfig : Either instance is null or the key \"" + key + "\" is not found. Returning default",
                CGDebug.Mask.None, CGDebug.Priority.Mid);

            return defaultValue;
        }

        /// <summary>
        /// Gets the bool values for the specified key.
        /// </summary>
        public static bool[] GetBoolArray(string key, bool[] defaultValue)
        {
            // An empty string value yields one element, "", and the bool, int and float parses
            // then throw.
            string[] vals = GetStringArray(key, null);

            if (vals != null)
            {
                return vals.Select(r => bool.Parse(r)).ToArray();
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the int values for the specified key.
        /// </summary>
        public static int[] GetIntArray(string key, int[] defaultValue)
        {
            string[] vals = GetStringArray(key, null);

            if (vals != null)
            {
                return vals.Select(r => int.Parse(r)).ToArray();
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the float values for the specified key.
        /// </summary>
        public static float[] GetFloatArray(string key, float[] defaultValue)
        {
            string[] vals = GetStringArray(key, null);

            if (vals != null)
            {
                return vals.Select(r => float.Parse(r, CultureInfo.InvariantCulture)).ToArray();
            }

            return defaultValue;
        }

        public static string[] GetStringArray(string key, string[] defaultValue)
        {
            string vals = GetString(key, null);

            if (vals != null)
            {
                // Splits on commas with no trimming, so "1, 2" yields " 2" for the second element.
                return vals.Split(',');
            }

            return defaultValue;
        }

        /// <summary>
        /// Sets the int value for the specified key on mInstance
        /// <para>The value is only updated on mInstance, no changes are made to the file</para>
        /// </summary>
        /// <param name="saveImmediately">Set to true to immediately save to file</param>
        public static void SetInt(string key, int value, bool saveImmediately = false)
        {
            // Setters only change keys that already exist; new keys cannot be added.
            if (!HasVariable(key))
            {
                CGDebug.LogWarning("GameDataConfig : Either instance is null or the key \"" + key + "\" is not found.",
                    CGDebug.Mask.None, CGDebug.Priority.Mid);
                return;
            }

            mInstance.mVars[key] = value.ToString();

            if (saveImmediately)
            {
                mSave();
            }
        }

        /// <summary>
        /// Sets the float value for the specified key on mInstance
        /// <para>The value is only updated on mInstance, no changes are made to the file</para>
        /// </summary>
        /// <param name="saveImmediately">Set to true to immediately save to file</param>
        public static void SetFloat(string key, float value, bool saveImmediately = false)
        {
            if (!HasVariable(key))
            {
                CGDebug.LogWarning("GameDataConfig : Either instance is null or the key \"" + key + "\" is not found.",
                    CGDebug.Mask.None, CGDebug.Priority.Mid);
                return;
            }

            mInstance.mVars[key] = value.ToString(CultureInfo.InvariantCulture);

            if (saveImmediately)
            {
                mSave();
            }
        }

        /// <summary>
        /// Sets the bool value for the specified key on mInstance
        /// <para>The value is only updated on mInstance, no changes are made to the file</para>
        /// </summary>
        /// <param name="saveImmediately">Set to true to immediately save to file</param>
        public static void SetBool(string key, bool value, bool saveImmediately = false)
        {
            if (!HasVariable(key))
            {
                CGDebug.LogWarning("GameDataConfig : Either instance is null or the key \"" + key + "\" is not found.",
                    CGDebug.Mask.None, CGDebug.Priority.Mid);
                return;
            }

            mInstance.mVars[key] = value.ToString();

            if (saveImmediately)
            {
                mSave();
            }
        }

        /// <summary>
        /// Sets the string value for the specified key on mInstance
        /// <para>The value is only updated on mInstance, no changes are made to the file</para>
        /// </summary>
        /// <param name="saveImmediately">Set to true to immediately save to file</param>
        public static void SetString(string key, string value, bool saveImmediately = false)
        {
            if (!HasVariable(key))
            {
                CGDebug.LogWarning("GameDataConfig : Either instance is null or the key \"" + key + "\" is not found.",
                    CGDebug.Mask.None, CGDebug.Priority.Mid);
                return;
            }

            mInstance.mVars[key] = value;

            if (saveImmediately)
                mSave();
        }

        #endregion PUBLIC_METHODS

        #region PRIVATE_METHODS

        private static void mXmlLoadEventHandler(ResourceEvent inEvent, string inURL, object inObject, object inUserData)
        {
            if (inEvent.Equals(ResourceEvent.COMPLETE))
            {
                #region

                // A failed parse leaves the previous config in place, or none on first load.
                GameDataConfig loaded = null;
                try
                {
                    loaded = Utilities.DeserializeFromXml<GameDataConfig>((string)inObject, inURL, true);
                }
                catch (Exception exc)
                {
                    CGDebug.LogError("Failed to deserialize : " + inURL + ", \n " + exc.Message, CGDebug.Mask.None, CGDebug.Priority.High);
                }
                ResourceManager.Unload(inURL);


                if (loaded == null)
                {
                    // When nothing was loaded, the previous config stays; on first load an empty
                    // config is installed and OnReady is raised.
                    if (mInstance == null)
                    {
                        mInstance = new GameDataConfig();
                        if (OnReady != null)
                        {
                            OnReady();
                        }
                    }
                }
                else
                {
                    #region Code

                    mInstance = loaded;
                    foreach (var item in mInstance.ConfigVariables)
                    {
                        List<string> keyVal = new List<string>(item.Split(':'));
                        string key = keyVal[0];
                        keyVal.RemoveAt(0);
                        string val = string.Join(":", keyVal.ToArray());

                        // A key listed twice keeps its last value.
                        mInstance.mVars[key] = val;
                    }

                    // The raw list is cleared after parsing; from here on, mVars is the only
                    // store.
                    mInstance.ConfigVariables = null;

                    if (OnReady != null)
                    {
                        OnReady();
                    }

                    if (mConfigsUpdated && OnConfigVariablesUpdated != null)
                    {
                        OnConfigVariablesUpdated();
                        mConfigsUpdated = false;
                    }


                    #endregion Code
                }

                #endregion COMPLETE
            }
            else if (inEvent.Equals(ResourceEvent.ERROR))
            {
                CGDebug.LogError("Failed to load file : " + inURL, CGDebug.Mask.None, CGDebug.Priority.High);
                // A load error keeps the previous config; on first load it installs an empty config,
                // so pIsReady becomes true, OnReady is raised and every getter returns its default.
                if (mInstance == null)
                {
                    mInstance = new GameDataConfig();
                    if (OnReady != null)
                    {
                        OnReady();
                    }
                }
            }
        }

        private static void mSave()
        {
            UnityEngine.Debug.Log(" *** Save() Need To Be Tested *****");
            GameDataConfig saveData = new GameDataConfig();
            foreach (var item in mInstance.mVars)
            {
                saveData.ConfigVariables.Add(item.Key + ":" + item.Value);
            }

            // Writes to a relative project path, so this only makes sense inside the editor.
            using (StreamWriter fStrm = new StreamWriter("Assets/Data_Android/game_data_config.xml"))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GameDataConfig));
                serializer.Serialize(fStrm, saveData);
                fStrm.Flush();
            }
        }

        #endregion
    }
}
