/*
 * Holds one platform's update notice read from XML: version, update type, download link, and
 * per-language titles and change logs. GetChangeLog and GetTitle scan their arrays the same way,
 * returning the first entry whose language equals Localization.language, else the last ENGLISH
 * entry seen, else null.
 */
using UnityEngine;
using static SelneRa.PlatformUtilities;
using System.Xml.Serialization;

namespace SelneRa
{
    public class VersionUpdateInfo
    {
        [XmlElement("Name")]
        public Platform PlatformName;

        [XmlElement("Version")]
        public string Version;

        public UpdateType Type;

        public ChangeLog[] Changes;

        [XmlElement(ElementName = "Titles")]
        public Locale[] Titles;

        /// <summary>
        /// Excluded from XML, so it stays false after deserialization until code sets it.
        /// </summary>
        [XmlIgnore]
        public bool ForceUpdate;

        [XmlElement("AppUpdateURL")]
        public string UpdateURL;

        public string[] GetChangeLog()
        {
            string[] currentChangeLog = null;
            if(Changes != null)
            {
                for(int i = 0; i < Changes.Length; i++)
                {
                    // With entries [ENGLISH, FRENCH] and language FRENCH, ENGLISH is kept first,
                    // then FRENCH's text is returned; with language GERMAN, the ENGLISH text is
                    // returned.
                    if (Localization.language.Equals(Changes[i].Language))
                        return Changes[i].Text;
                    else if ("ENGLISH".Equals(Changes[i].Language))
                        currentChangeLog = Changes[i].Text;
                }
            }
            return currentChangeLog;
        }

        public string GetTitle()
        {
            string currentTitle = null;
            if (Titles != null)
            {
                for (int i = 0; i < Titles.Length; i++)
                {
                    if (Localization.language.Equals(Titles[i].Language))
                        return Titles[i].ID;
                    else if ("ENGLISH".Equals(Titles[i].Language))
                        currentTitle = Titles[i].ID;
                }
            }
            return currentTitle;
        }

        public enum UpdateType
        {
            None,
            Optional,
            Force
        }

        public class ChangeLog
        {
            public string Language;
            public string[] Text;
        }
    }
}
