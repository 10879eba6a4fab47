/*
 * Holds a list of small enemy records for one entry. The list is read from a dictionary, then
 * overridden by saved data, and written back only through Set_SmallEnemyData.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDESmallListData : IGDEData
    {
	#region Schema Variables 
        /// <summary>
        /// Stored as a whole list; setting an element's properties writes under that element's own
        /// key, not under this list's key.
        /// </summary>
        public List< GDESmallEnemyData > SmallEnemyData;
	#endregion
	
	#region Constructors
        public GDESmallListData()
            : base()
        { _key = string.Empty; }

        public GDESmallListData(string key)
        { _key = key; }
	#endregion
	
	#region Keys
	private static string SmallEnemyDataKey = "SmallEnemyData";

	#endregion
	
	#region Setters
        public void Set_SmallEnemyData()
        {
            GDEDataManager.SetCustomList< GDESmallEnemyData >(_key + "_" + SmallEnemyDataKey, SmallEnemyData);
        }

	#endregion
	
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

			dict.TryGetCustomList< string, object, GDESmallEnemyData >(SmallEnemyDataKey, out SmallEnemyData); 
			
			LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            SmallEnemyData = GDEDataManager.GetCustomList< GDESmallEnemyData >(_key + "_" + SmallEnemyDataKey, SmallEnemyData);
        }
    #region Reset Methods

        /// <summary>
        /// Restores the list from the dictionary and lets saved data override it. It then calls
        /// ResetAll on every element so each enemy also returns to its own defaults.
        /// </summary>
        public void Reset_SmallEnemyData()
        {
            GDEDataManager.ResetToDefault(_key, SmallEnemyDataKey);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetCustomList< string, object, GDESmallEnemyData >(SmallEnemyDataKey, out SmallEnemyData);
            SmallEnemyData = GDEDataManager.GetCustomList< GDESmallEnemyData >(_key + "_" + SmallEnemyDataKey, SmallEnemyData);
            SmallEnemyData.ForEach(x => x.ResetAll());        }

        /// <summary>
        /// ResetToDefault runs here and again inside Reset_SmallEnemyData; the closing LoadFromDict
        /// reloads the list after every element has been reset.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, SmallEnemyDataKey);
            Reset_SmallEnemyData();
            
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    #endregion
    }
}
