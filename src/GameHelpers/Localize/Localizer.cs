/*
 * Loads key/value string tables from XML text assets in Resources and looks up display strings by
 * key. One table comes from the asset named after the device's system language, and a second from
 * the asset named "English". A lazily created singleton builds both dictionaries once, on first
 * access to Instance. Entries come from the key and value attributes of every "item" element
 * anywhere in the XML. GetString tries the system-language table, then the English table, then
 * returns the key itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;
using System.Linq;

namespace GameHelpers.Localize
{
    public sealed class Localizer
    {
        private static Localizer instance = null;
        private Localizer()
        {
            // The resource name is the SystemLanguage enum name, e.g. "French". If no asset has
            // that name, the English asset also serves as the current-language table.
            TextAsset txtAsset = (TextAsset)Resources.Load(Application.systemLanguage.ToString(), typeof(TextAsset));
            TextAsset txtDefaultLangAsset = (TextAsset)Resources.Load("English", typeof(TextAsset));
            if (txtAsset == null)
				txtAsset = (TextAsset)Resources.Load("English", typeof(TextAsset));
            if (txtDefaultLangAsset != null)
            {
                XElement xmlDoc = XElement.Parse(txtDefaultLangAsset.text);
                // ToDictionary throws on a repeated key or a missing key attribute (which gives a
                // null key), so every item needs a unique key.
                defaultDict = (from x in xmlDoc.Descendants("item")
                        select new
                        {
                            key = (string)x.Attribute("key"),
                            value = (string)x.Attribute("value")
                        }).ToDictionary(k => k.key, v => v.value);
            }

            if (txtAsset != null)
            {
                XElement xmlDoc = XElement.Parse(txtAsset.text);
                dict = (from x in xmlDoc.Descendants("item")
                          select new
                          {
                              key = (string)x.Attribute("key"),
                              value = (string)x.Attribute("value")
                          }).ToDictionary(k => k.key, v => v.value);
            }
            else
                Debug.Log("Default Language xml cannot be loaded");
        }

        public static Localizer Instance
        {
            get
            {
                // Not synchronized; the first caller triggers all asset loading and XML parsing.
                if (instance == null)
                {
                    instance = new Localizer();
                }
                return instance;
            }
        }

        public string GetString(string key)
        {
            string result;
            // A null or empty value counts as untranslated, so the lookup falls through to the
            // English table.
            if (dict.TryGetValue(key, out result))
            {
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
            if (defaultDict.TryGetValue(key, out result))
            {
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }
            // An untranslated key is shown as-is; for TextLocalize this leaves the label's
            // original text unchanged.
            return key;
        }

        private Dictionary<string, string> dict = new Dictionary<string, string>();
        private Dictionary<string, string> defaultDict = new Dictionary<string, string>();

        public class item
        {
            [System.Xml.Serialization.XmlAttribute]
            public string key;
            [System.Xml.Serialization.XmlAttribute]
            public string value;
        }
    }
}
