/*
 * A Unity behaviour base for entities whose Name and UserID are read and written through a
 * key-based property store. Here that store does nothing: GetProperty returns the supplied default
 * and SetProperty discards values, so subclasses override them to hold real data. The FCALL
 * methods pass incoming property dictionaries to protected hooks, which are empty here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SelneRa
{
    public class EntityBase : BaseBehaviour
    {

        #region Properties
        public const string NameKey = "Name";
        public const string UserIdKey = "ID";

        public EntityBase() // public constructor is needed.
        {
        }

        public virtual int ID
        {
            get;
            // Only this class or a subclass can assign ID.
            protected set;
        }

        public virtual string Name
        {
            get
            {
                // With the base store this yields null, since default(string) is passed through as
                // the fallback.
                return GetProperty<string>(NameKey);
            }
            set
            {
                SetProperty(EntityBase.NameKey, value);
            }
        }

        public string UserID
        {
            get
            {
                return GetProperty<string>(UserIdKey);
            }
            set
            {
                SetProperty(UserIdKey, value);
            }
        }

        public T GetProperty<T>(string key)
        {
            // The fallback is default(T), for example 0 for int and null for string.
            return GetProperty<T>(key, default(T));
        }


        public virtual T GetProperty<T>(string key, T defaultValue)
        {
            return defaultValue;
        }

        public virtual void SetProperty(string key, object value)
        {
        }

        public virtual void SetProperty(Dictionary<string, object> properties)
        {
        }

        protected virtual void OnPropertiesUpdated(Dictionary<string, object> properties)
        {
        }

        protected virtual void OnRoomPropertiesUpdated(Dictionary<string, object> properties)
        {
        }

        public virtual void Init()
        {
        }

        public virtual void Reset()
        {

        }

        public virtual void StartPlaying()
        {

        }
        #endregion

        #region Unity
        protected virtual void Update()
        {
        }
        #endregion


        public void FCALLPropertyUpdated(Dictionary<string, object> updatedproperties)
        {
            // Entity-level changes reach subclasses only through this overridable hook.
            OnPropertiesUpdated(updatedproperties);
        }

        public void FCALLRoomPropertyUpdated(Dictionary<string, object> updatedproperties)
        {
            // Room-level changes go to a separate hook, so subclasses can treat the two sources
            // differently.
            OnRoomPropertiesUpdated(updatedproperties);
        }
    }
}
