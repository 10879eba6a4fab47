using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        /// <summary>
        /// Prefix for every saved entry name. Subclasses build names as _key + "_" + field name.
        /// </summary>
        protected string _key;

        //This is the key used for saving and loading
        public string Key
        {
            get { return _key; }
            private set { _key = value; }
        }

        public abstract void LoadFromDict(string key, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string key);
    }
}
