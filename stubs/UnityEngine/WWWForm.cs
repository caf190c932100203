// Stand-in for UnityEngine.WWWForm: form fields sent as application/x-www-form-urlencoded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            mFields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}
