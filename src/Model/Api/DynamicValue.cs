/*
 * Holds one value of any type, raises ValueChangedEvent when an assignment changes it, and, if
 * given a PlayerPrefs key, keeps a base64 BinaryFormatter copy there that the constructor reads
 * and each assignment rewrites.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Assets.Project.Scripts.Model.Api
{
    [System.Serializable] // Just for the inspector.
	public sealed class DynamicValue<T>
	{
        /// <summary>
        /// The empty handler lets the event be raised with no null check.
        /// </summary>
        public event Action<T> ValueChangedEvent = (t) => { };

        [SerializeField]
        private T dynamicValue;
        private readonly string playerPrefsString;

        /// <summary>
        /// If the key has no stored entry yet, the default is written, so later launches read it
        /// back instead of using the default.
        /// </summary>
        public DynamicValue(T defaultValue, string playerPrefsString = "")
        {
            this.playerPrefsString = playerPrefsString;
            dynamicValue = defaultValue;
            if (playerPrefsString != string.Empty)
            {
                LoadFromPrefs();
            }
        }

        public T Value
        {
            get { return dynamicValue; }
            set
            {
                var oldValue = dynamicValue;
                dynamicValue = value;
                if (playerPrefsString != string.Empty)
                {
                    SaveToPrefs();
                }
                // Prefs are saved even for an equal value; the event fires only when Equals sees a
                // change, so setting 5 over 5 notifies nobody.
                if (!dynamicValue.Equals(oldValue))
                {
                    ValueChangedEvent(value);
                }
            }
        }

        private void LoadFromPrefs()
        {
            if (!PlayerPrefs.HasKey(playerPrefsString))
            {
                SaveToPrefs();
                return;
            }
            var base64 = PlayerPrefs.GetString(playerPrefsString, string.Empty);
            var bytes = Convert.FromBase64String(@base64);
            var memoryStream = new MemoryStream(bytes);
            var binaryFormatter = new BinaryFormatter();
            dynamicValue = (T)binaryFormatter.Deserialize(memoryStream);
        }

        private void SaveToPrefs()
        {
            var memoryStream = new MemoryStream();
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.Serialize(memoryStream, dynamicValue);
            var base64 = Convert.ToBase64String(memoryStream.ToArray());
            PlayerPrefs.SetString(playerPrefsString, base64);
            PlayerPrefs.Save();
        }
    }
}
