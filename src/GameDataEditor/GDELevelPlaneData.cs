/*
 * Keeps a level's list of strings in step with GDEDataManager. The value from the item dictionary
 * is read first and then serves as the fallback for the saved string list stored under the item
 * key plus "_LevelPlane". Set_LevelPlane is the only call that writes edits to the list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDELevelPlaneData : IGDEData
    {
        public List<string> LevelPlane;
        public GDELevelPlaneData()					{ _key = string.Empty; }
        public GDELevelPlaneData(string key)			{ _key = key; }
        
        #region Key Values
        static string LevelPlaneKey = "LevelPlane";
        #endregion//Key Values
        
        #region Setter Methods
        /// <summary>
        /// For example, with _key "Stage1" the list is saved under "Stage1_LevelPlane".
        /// </summary>
        public void Set_LevelPlane() 			{ GDEDataManager.SetStringList( _key + "_" + LevelPlaneKey, LevelPlane); }
        #endregion//Setter Methods
        
        #region Load Methods
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)                   { LoadFromSavedData(dataKey); }
            else
            {
                // TryGetStringList's out value replaces LevelPlane whether or not the key exists,
                // before the saved-data read.
                dict.TryGetStringList(LevelPlaneKey, out LevelPlane);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            LevelPlane = GDEDataManager.GetStringList( _key + "_" + LevelPlaneKey, LevelPlane);
        }
        #endregion//Load Methods
    
        #region Reset Methods
        /// <summary>
        /// Unlike LoadFromDict, this reads only the item dictionary after the reset and does not
        /// query saved data.
        /// </summary>
        public void Reset_LevelPlane()
        {
            GDEDataManager.ResetToDefault(_key, LevelPlaneKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetStringList(LevelPlaneKey, out LevelPlane);
        }
        /// <summary>
        /// Restores the default, then reloads through LoadFromDict, which also queries the saved
        /// list.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, LevelPlaneKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            LoadFromDict(_key, data);
        }
        #endregion//Reset Methods
    }
}
