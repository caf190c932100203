/*
 * Keeps a persistent tally of the items a player has received, grouped by type ID and keyed by
 * item ID, and stores it as one JSON string in PlayerPrefs. The scene component registers itself
 * as the static instance in Awake and loads the saved history, and every static method then works
 * on that one instance. AddItem merges quantities into an existing entry with the same item ID,
 * and it and the removal methods save the whole list after each change. The count and lookup
 * methods read the in-memory list and return zero or an empty list when there is no instance or
 * the ID is empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SelneRa.SoccerHeroes.ItemsHistory
{
    /// <summary>
    /// Serializable container written to and read from PlayerPrefs as JSON; each ItemHistoryInfo
    /// holds one item's type, ID and running quantity.
    /// </summary>
    [System.Serializable]
    public class ItemHistory
    {
        [System.Serializable]
        public class ItemHistoryInfo
        {
            public string _TypeId;
            public string _Id;
            public int _Quantity;

            public ItemHistoryInfo()
            {
                // for de-serializer
            }
            public ItemHistoryInfo(string inTypeId, string inItemId, int inQuantity)
            {
                _TypeId = inTypeId;
                _Id = inItemId;
                _Quantity = inQuantity;
            }
        }

        public List<ItemHistoryInfo> _History = new List<ItemHistoryInfo>();
    }

    public class CGItemsHistoryManager : MonoBehaviour
    {
        #region Const Declaration

        // For whole item history
        public const string _ItemsHistoryKey = "IHK";

        // for each itemtype history
        public const string _BallsID = "IH_Balls";
        public const string _AvatarItemsID = "IH_AvatarItems";
        public const string _BoostersID = "IH_Boosters";

        // Currency
        public const string _GoldID = "IH_Gold";
        public const string _CashID = "IH_Cash";
        public const string _EnergyID = "IH_Energy";

        #endregion

        #region Private Fields

        /// <summary>
        /// Set in Awake; Init, Save and AddItem use it without a null check, so they need a
        /// component to have woken first.
        /// </summary>
        private static CGItemsHistoryManager mInstance = null;

        #endregion Private Fields

        [HideInInspector]
        public ItemHistory _ItemsHistory = new ItemHistory();

        #region SERIALIZE_DESERIALIZE
        
        /// <summary>
        /// A component that wakes later replaces the stored instance and reloads the history from
        /// PlayerPrefs into itself.
        /// </summary>
        void Awake()
        {
            mInstance = this;
            Init();
        }

        /// <summary>
        /// Load PlayerPrefs string to ItemHistory.
        /// </summary>
        public static void Init()
        {
            // If the key is missing or its value is empty, the history stays as it is; a parse
            // failure is logged and the current list is kept, because the assignment only happens
            // after a successful parse.
            try
            {
                if (PlayerPrefs.HasKey(_ItemsHistoryKey))
                {
                    string json = PlayerPrefs.GetString(_ItemsHistoryKey);
                    if (string.IsNullOrEmpty(json) == false)
                    {
                        mInstance._ItemsHistory = JSONDeserializer.Get<ItemHistory>(json);
                    }
                }
            }
            catch (System.Exception excp)
            {
                CGDebug.LogError("Failed to deserialize items history with exception :" + excp,
                    CGDebug.Mask.None, CGDebug.Priority.High);
            }
        }

        /// <summary>
        /// Save the ItemHistory in PlayerPrefs as json.
        /// </summary>
        public static void Save()
        {
            try
            {
                // Writes the entire list each time, so after a successful save the stored string
                // matches memory; failures are logged rather than thrown.
                string itemHistory = JSONDeserializer.Set<ItemHistory>(mInstance._ItemsHistory);
                PlayerPrefs.SetString(_ItemsHistoryKey, itemHistory);
                PlayerPrefs.Save();
            }
            catch (System.Exception excp)
            {
                CGDebug.LogError("Failed to serialize items history with exception :" + excp,
                    CGDebug.Mask.None, CGDebug.Priority.High);
            }
        }

        #endregion SERIALIZE_DESERIALIZE

        #region PUBLIC_METHODS

        public static void AddItem(string inTypeID, string inItemId, int inQuantity)
        {
            if (string.IsNullOrEmpty(inTypeID))
            {
                CGDebug.LogError("Can't add item to history of type id which is null/empty string!",
                    CGDebug.Mask.None, CGDebug.Priority.High);
                return;
            }
            if (string.IsNullOrEmpty(inItemId))
            {
                CGDebug.LogError("Can't add item to history of item id which is null/empty string!",
                    CGDebug.Mask.None, CGDebug.Priority.High);
                return;
            }

            // Lookup is by item ID only, so the same ID added under a different type adds to the
            // existing entry and keeps its first type; for example adding 'ball_1' with 3 and then
            // with 2 leaves one entry with quantity 5.
            ItemHistory.ItemHistoryInfo historyItem = mInstance._ItemsHistory._History.Find(item => item._Id == inItemId);
            if (historyItem == null)
            {
                mInstance._ItemsHistory._History.Add(new ItemHistory.ItemHistoryInfo(inTypeID, inItemId, inQuantity));
            }
            else
            {
                historyItem._Quantity += inQuantity;
            }

            Save();
        }

        /// <summary>
        /// Returns the quantity of the first entry with this ID, or 0 when there is none, the ID is
        /// empty or there is no instance.
        /// </summary>
        public static int GetCountForItem(string inItemId)
        {
            int itemCount = 0;

            if (!string.IsNullOrEmpty(inItemId) && mInstance != null)
            {
                ItemHistory.ItemHistoryInfo historyItem =
                    mInstance._ItemsHistory._History.Find(item => item._Id == inItemId);
                if (historyItem != null)
                {
                    itemCount = historyItem._Quantity;
                }
            }

            return itemCount;
        }

        /// <summary>
        /// Sums quantities across all entries of the type; for example entries of 3 and 4 give 7,
        /// and no matches give 0.
        /// </summary>
        public static int GetCountForType(string inTypeId)
        {
            int count = 0;

            if (!string.IsNullOrEmpty(inTypeId) && mInstance != null)
            {
                List<ItemHistory.ItemHistoryInfo> itemTypeHistoryList = mInstance._ItemsHistory._History.FindAll(
                    item => item._TypeId == inTypeId);

                if (itemTypeHistoryList != null)
                {
                    itemTypeHistoryList.ForEach(item => { count += item._Quantity; });
                }
            }

            return count;
        }

        /// <summary>
        /// FindAll returns a new list, so callers can change the list without touching the history,
        /// though the entries in it are the same objects.
        /// </summary>
        public static List<ItemHistory.ItemHistoryInfo> GetAllItemsForType(string inTypeId)
        {
            List<ItemHistory.ItemHistoryInfo> listOfType = new List<ItemHistory.ItemHistoryInfo>();
            if (!string.IsNullOrEmpty(inTypeId) && mInstance != null && mInstance._ItemsHistory != null)
            {
                listOfType = mInstance._ItemsHistory._History.FindAll(p => p._TypeId == inTypeId);
            }

            return listOfType;
        }

        /// <summary>
        /// Removes the whole entry whatever its quantity and saves; an unknown ID is logged as an
        /// error and nothing is saved.
        /// </summary>
        public static void RemoveItem(string inItemId)
        {
            if (!string.IsNullOrEmpty(inItemId) && mInstance != null)
            {
                ItemHistory.ItemHistoryInfo historyItem =
                    mInstance._ItemsHistory._History.Find(item => item._Id == inItemId);
                if (historyItem != null)
                {
                    mInstance._ItemsHistory._History.Remove(historyItem);
                    Save();
                }
                else
                {
                    CGDebug.LogError("Can't remove item which isn't added to history " + inItemId,
                        CGDebug.Mask.None, CGDebug.Priority.High);
                }
            }
        }

        /// <summary>
        /// Removes every entry of the type and saves, even when none matched; no match is not
        /// treated as an error.
        /// </summary>
        public static void RemoveAllForType(string inTypeId)
        {
            if (!string.IsNullOrEmpty(inTypeId) && mInstance != null)
            {
                try
                {
                    mInstance._ItemsHistory._History.RemoveAll(item => item._TypeId == inTypeId);

                    Save();
                }
                catch (System.Exception excp)
                {
                    CGDebug.LogError("Can't remove item of type " + inTypeId + ", the item type isn't present in history! " + excp,
                        CGDebug.Mask.None, CGDebug.Priority.High);
                }
            }
        }

        #endregion PUBLIC_METHODS
    }
}
