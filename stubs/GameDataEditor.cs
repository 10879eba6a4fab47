// Stand-in for the Game Data Editor runtime: GDEDataManager (loads Resources/<name>.json from beside
// the assembly into DataDictionary, and saves changed values through UnityEngine.PlayerPrefs under
// "<item>_<field>") and the Dictionary extension methods that the generated GDE*Data classes use.
// The data classes and their base IGDEData live in the game (src/GameDataEditor), which this
// library cannot reference, so an item type here is any class with a parameterless constructor,
// LoadFromDict(string, Dictionary<string, object>) and a string Key, reached through GDEItem<T>.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GameDataEditor.MiniJSON;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

        /// <summary>
        /// Item key -> field dictionary (Dictionary&lt;string, object&gt;) of the last data file
        /// that loaded. Each item also carries "_gdeSchema", its schema name.
        /// </summary>
        public static Dictionary<string, object> DataDictionary
        {
            get { return dataDictionary; }
        }

        /// <summary>
        /// Loads Resources/&lt;name&gt;.json from the directory of this assembly and replaces
        /// DataDictionary with its items. May be called again to reload. On failure (missing
        /// file, invalid JSON, top level not an object) logs an error, leaves DataDictionary as
        /// it was and returns false.
        /// </summary>
        public static bool Init(string dataFileName)
        {
            string dir = Path.GetDirectoryName(typeof(GDEDataManager).Assembly.Location);
            if (string.IsNullOrEmpty(dir))
                dir = AppContext.BaseDirectory;
            string path = Path.Combine(dir, "Resources", dataFileName + ".json");

            string text;
            try
            {
                text = File.ReadAllText(path);
            }
            catch (Exception e)
            {
                Debug.LogError("GDEDataManager: cannot read data file " + path + ": " + e.Message);
                return false;
            }

            var data = Json.Deserialize(text) as Dictionary<string, object>;
            if (data == null)
            {
                Debug.LogError("GDEDataManager: data file " + path + " is not a JSON object");
                return false;
            }

            dataDictionary = data;
            return true;
        }

        /// <summary>
        /// The field dictionary of one item; false (and null) when the key is missing.
        /// </summary>
        public static bool Get(string key, out Dictionary<string, object> data)
        {
            data = null;
            if (key == null || !dataDictionary.TryGetValue(key, out object value))
                return false;
            data = value as Dictionary<string, object>;
            return data != null;
        }

        /// <summary>
        /// Removes the saved value of one field (PlayerPrefs key itemKey + "_" + fieldKey), so the
        /// data file's default applies again.
        /// </summary>
        public static void ResetToDefault(string itemKey, string fieldKey)
        {
            PlayerPrefs.DeleteKey(itemKey + "_" + fieldKey);
        }

        #region Saved values (PlayerPrefs)
        public static int GetInt(string key, int defaultVal)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, defaultVal) : defaultVal;
        }

        public static void SetInt(string key, int val)
        {
            PlayerPrefs.SetInt(key, val);
        }

        public static float GetFloat(string key, float defaultVal)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key, defaultVal) : defaultVal;
        }

        public static void SetFloat(string key, float val)
        {
            PlayerPrefs.SetFloat(key, val);
        }

        public static string GetString(string key, string defaultVal)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, defaultVal) : defaultVal;
        }

        public static void SetString(string key, string val)
        {
            PlayerPrefs.SetString(key, val);
        }

        /// <summary>
        /// The saved list (a JSON array string in PlayerPrefs), or defaultVal when nothing is
        /// saved or the saved text cannot be read.
        /// </summary>
        public static List<int> GetIntList(string key, List<int> defaultVal)
        {
            if (!TryGetSaved(key, out object saved))
                return defaultVal;
            if (saved == null)
                return null;
            if (GDEConvert.TryToIntList(saved, out List<int> list))
                return list;
            Debug.LogWarning("GDEDataManager: saved value " + key + " is not an int list");
            return defaultVal;
        }

        public static void SetIntList(string key, List<int> val)
        {
            PlayerPrefs.SetString(key, Json.Serialize(val));
        }

        public static List<string> GetStringList(string key, List<string> defaultVal)
        {
            if (!TryGetSaved(key, out object saved))
                return defaultVal;
            if (saved == null)
                return null;
            if (GDEConvert.TryToStringList(saved, out List<string> list))
                return list;
            Debug.LogWarning("GDEDataManager: saved value " + key + " is not a string list");
            return defaultVal;
        }

        public static void SetStringList(string key, List<string> val)
        {
            PlayerPrefs.SetString(key, Json.Serialize(val));
        }

        /// <summary>
        /// A saved custom list is the JSON list of its items' keys; each item is built anew from
        /// DataDictionary (T.LoadFromDict(itemKey, thatItemsFields), which also applies that item's
        /// own saved values). defaultVal when nothing is saved.
        /// </summary>
        public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : class, new()
        {
            if (!TryGetSaved(key, out object saved))
                return defaultVal;
            if (saved == null)
                return null;
            if (GDEConvert.TryToStringList(saved, out List<string> itemKeys))
                return GDEConvert.BuildItems<T>(itemKeys);
            Debug.LogWarning("GDEDataManager: saved value " + key + " is not a list of item keys");
            return defaultVal;
        }

        /// <summary>
        /// Saves the list as the JSON list of its items' Key values (the items' own fields are
        /// saved by their own setters).
        /// </summary>
        public static void SetCustomList<T>(string key, List<T> val) where T : class
        {
            List<string> itemKeys = null;
            if (val != null)
            {
                itemKeys = new List<string>(val.Count);
                foreach (T item in val)
                    itemKeys.Add(item == null ? null : GDEItem<T>.GetKey(item));
            }
            PlayerPrefs.SetString(key, Json.Serialize(itemKeys));
        }

        static bool TryGetSaved(string key, out object saved)
        {
            saved = null;
            if (!PlayerPrefs.HasKey(key))
                return false;
            string text = PlayerPrefs.GetString(key, null);
            if (text == null)
                return false;
            saved = Json.Deserialize(text);
            // "null" is a list saved as null; anything else that fails to parse counts as unsaved.
            return saved != null || text.Trim() == "null";
        }
        #endregion
    }

    /// <summary>
    /// Reading typed values out of the field dictionaries. Every method sets its out value to the
    /// type's default (0, null) and returns false when the dictionary is null, the key is
    /// missing or the value does not convert. JSON numbers arrive as long or double, arrays as
    /// List&lt;object&gt;.
    /// </summary>
    public static class GDEExtensionMethods
    {
        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            value = 0;
            return TryGetValue(dict, key, out object raw) && GDEConvert.TryToInt(raw, out value);
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            value = 0f;
            return TryGetValue(dict, key, out object raw) && GDEConvert.TryToFloat(raw, out value);
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            value = null;
            return TryGetValue(dict, key, out object raw) && GDEConvert.TryToString(raw, out value);
        }

        public static bool TryGetIntList(this Dictionary<string, object> dict, string key, out List<int> value)
        {
            value = null;
            return TryGetValue(dict, key, out object raw) && GDEConvert.TryToIntList(raw, out value);
        }

        public static bool TryGetStringList(this Dictionary<string, object> dict, string key, out List<string> value)
        {
            value = null;
            return TryGetValue(dict, key, out object raw) && GDEConvert.TryToStringList(raw, out value);
        }

        /// <summary>
        /// The value is a list of item keys; each item is a new T loaded with
        /// LoadFromDict(itemKey, GDEDataManager.DataDictionary[itemKey]). A key with no item in
        /// DataDictionary still gives an item (loaded from saved data only) and a warning, so the
        /// list keeps its positions.
        /// </summary>
        public static bool TryGetCustomList<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out List<T> value)
            where T : class, new()
        {
            value = null;
            if (dict == null || key == null || !dict.TryGetValue(key, out TValue raw))
                return false;
            if (!GDEConvert.TryToStringList(raw, out List<string> itemKeys))
                return false;
            value = GDEConvert.BuildItems<T>(itemKeys);
            return true;
        }

        /// <summary>
        /// Builds one item: a new T loaded with LoadFromDict(key, itsFields). False (and null)
        /// when the key is not an item of the dictionary.
        /// </summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T data)
            where T : class, new()
        {
            data = null;
            if (!TryGetValue(dict, key, out object raw) || !(raw is Dictionary<string, object> fields))
                return false;
            data = new T();
            GDEItem<T>.Load(data, key, fields);
            return true;
        }

        static bool TryGetValue(Dictionary<string, object> dict, string key, out object value)
        {
            value = null;
            return dict != null && key != null && dict.TryGetValue(key, out value);
        }
    }

    /// <summary>
    /// LoadFromDict and Key of a GDE item class (an IGDEData of the game), bound once per type.
    /// </summary>
    static class GDEItem<T> where T : class
    {
        public static readonly Action<T, string, Dictionary<string, object>> Load = BindLoad();
        public static readonly Func<T, string> GetKey = BindKey();

        static Action<T, string, Dictionary<string, object>> BindLoad()
        {
            var method = typeof(T).GetMethod("LoadFromDict", new[] { typeof(string), typeof(Dictionary<string, object>) });
            if (method == null || method.IsStatic)
                return (item, key, fields) => throw new InvalidOperationException(
                    typeof(T).FullName + " has no LoadFromDict(string, Dictionary<string, object>)");
            return (Action<T, string, Dictionary<string, object>>)Delegate.CreateDelegate(
                typeof(Action<T, string, Dictionary<string, object>>), null, method);
        }

        static Func<T, string> BindKey()
        {
            var getter = typeof(T).GetProperty("Key", typeof(string))?.GetGetMethod();
            if (getter == null || getter.IsStatic)
                return item => throw new InvalidOperationException(typeof(T).FullName + " has no string Key");
            return (Func<T, string>)Delegate.CreateDelegate(typeof(Func<T, string>), null, getter);
        }
    }

    /// <summary>
    /// Conversions from the values Json.Deserialize gives (long, double, string, bool,
    /// List&lt;object&gt;) or that code put in a dictionary itself.
    /// </summary>
    static class GDEConvert
    {
        public static bool TryToInt(object raw, out int value)
        {
            value = 0;
            try
            {
                switch (raw)
                {
                    case null:
                        return false;
                    case IConvertible _:
                        value = Convert.ToInt32(raw, CultureInfo.InvariantCulture);
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception e) when (e is OverflowException || e is FormatException || e is InvalidCastException)
            {
                value = 0;
                return false;
            }
        }

        public static bool TryToFloat(object raw, out float value)
        {
            value = 0f;
            try
            {
                switch (raw)
                {
                    case null:
                        return false;
                    case IConvertible _:
                        value = Convert.ToSingle(raw, CultureInfo.InvariantCulture);
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception e) when (e is OverflowException || e is FormatException || e is InvalidCastException)
            {
                value = 0f;
                return false;
            }
        }

        public static bool TryToString(object raw, out string value)
        {
            value = null;
            if (raw == null || raw is IEnumerable && !(raw is string))
                return false;
            value = Convert.ToString(raw, CultureInfo.InvariantCulture);
            return true;
        }

        public static bool TryToIntList(object raw, out List<int> value)
        {
            value = null;
            if (!(raw is IEnumerable items) || raw is string)
                return false;
            var list = new List<int>();
            foreach (object item in items)
            {
                if (!TryToInt(item, out int n))
                    return false;
                list.Add(n);
            }
            value = list;
            return true;
        }

        public static bool TryToStringList(object raw, out List<string> value)
        {
            value = null;
            if (!(raw is IEnumerable items) || raw is string)
                return false;
            var list = new List<string>();
            foreach (object item in items)
            {
                if (item == null)
                {
                    list.Add(null);
                    continue;
                }
                if (!TryToString(item, out string s))
                    return false;
                list.Add(s);
            }
            value = list;
            return true;
        }

        public static List<T> BuildItems<T>(List<string> itemKeys) where T : class, new()
        {
            var items = new List<T>(itemKeys.Count);
            foreach (string itemKey in itemKeys)
            {
                if (!GDEDataManager.Get(itemKey, out Dictionary<string, object> fields))
                    Debug.LogWarning("GDEDataManager: no item \"" + itemKey + "\" in the data");
                var item = new T();
                GDEItem<T>.Load(item, itemKey, fields);
                items.Add(item);
            }
            return items;
        }
    }
}
