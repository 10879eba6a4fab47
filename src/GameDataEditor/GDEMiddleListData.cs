/*
 * Keeps a list of GDEMiddleEnemyData entries in step with GDEDataManager. Loading reads the list
 * from the item dictionary, then passes it as the fallback to GetCustomList for the saved list
 * under the item key plus "_MiddleEnemyData". List edits are written back only through
 * Set_MiddleEnemyData.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDEMiddleListData : IGDEData
    {
        public List<GDEMiddleEnemyData> MiddleEnemyData;
        public GDEMiddleListData()					{ _key = string.Empty; }
        public GDEMiddleListData(string key)			{ _key = key; }
        
        #region Key Values
        static string MiddleEnemyDataKey = "MiddleEnemyData";
        #endregion//Key Values
        
        #region Setter Methods
        /// <summary>
        /// This saves the list as a whole. Stat changes on individual entries go through each
        /// entry's own setters.
        /// </summary>
        public void Set_MiddleEnemyData() 			{ GDEDataManager.SetCustomList( _key + "_" + MiddleEnemyDataKey, MiddleEnemyData); }
        #endregion//Setter Methods
        
        #region Load Methods
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)                   { LoadFromSavedData(dataKey); }
            else
            {
                dict.TryGetCustomList(MiddleEnemyDataKey, out MiddleEnemyData);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            MiddleEnemyData = GDEDataManager.GetCustomList<GDEMiddleEnemyData>( _key + "_" + MiddleEnemyDataKey, MiddleEnemyData);
        }
        #endregion//Load Methods
    
        #region Reset Methods
        /// <summary>
        /// After the default is restored and the list reread from the dictionary and saved data,
        /// ResetAll runs on each enemy entry to restore its six stats.
        /// </summary>
        public void Reset_MiddleEnemyData()
        {
            GDEDataManager.ResetToDefault(_key, MiddleEnemyDataKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetCustomList(MiddleEnemyDataKey, out MiddleEnemyData);
            MiddleEnemyData = GDEDataManager.GetCustomList<GDEMiddleEnemyData>( _key + "_" + MiddleEnemyDataKey, MiddleEnemyData);
            MiddleEnemyData.ForEach(x => x.ResetAll());
        }
        /// <summary>
        /// Reset_MiddleEnemyData already resets the entries. LoadFromDict then refreshes _key and
        /// the list from the updated item.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, MiddleEnemyDataKey);
            Reset_MiddleEnemyData();
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            LoadFromDict(_key, data);
        }
        #endregion//Reset Methods
    }
}
