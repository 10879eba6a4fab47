/*
 * Holds a list of twoer enemy records for one entry. The list is loaded from a dictionary with
 * saved data taking precedence, and it is persisted only when Set_TwoerEnemyData is called.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDETwoerListData : IGDEData
    {
	#region Schema Variables 
        /// <summary>
        /// The whole list is stored at once; element property setters write under each element's
        /// own key instead.
        /// </summary>
        public List< GDETwoerEnemyData > TwoerEnemyData;
	#endregion
	
	#region Constructors
        public GDETwoerListData()
            : base()
        { _key = string.Empty; }

        public GDETwoerListData(string key)
        { _key = key; }
	#endregion
	
	#region Keys
	private static string TwoerEnemyDataKey = "TwoerEnemyData";

	#endregion
	
	#region Setters
        public void Set_TwoerEnemyData()
        {
            GDEDataManager.SetCustomList< GDETwoerEnemyData >(_key + "_" + TwoerEnemyDataKey, TwoerEnemyData);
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

			dict.TryGetCustomList< string, object, GDETwoerEnemyData >(TwoerEnemyDataKey, out TwoerEnemyData); 
			
			LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            TwoerEnemyData = GDEDataManager.GetCustomList< GDETwoerEnemyData >(_key + "_" + TwoerEnemyDataKey, TwoerEnemyData);
        }
    #region Reset Methods

        /// <summary>
        /// Rebuilds the list from the dictionary, lets saved data override it, then calls ResetAll
        /// on every element so each enemy's own fields return to their defaults too.
        /// </summary>
        public void Reset_TwoerEnemyData()
        {
            GDEDataManager.ResetToDefault(_key, TwoerEnemyDataKey);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetCustomList< string, object, GDETwoerEnemyData >(TwoerEnemyDataKey, out TwoerEnemyData);
            TwoerEnemyData = GDEDataManager.GetCustomList< GDETwoerEnemyData >(_key + "_" + TwoerEnemyDataKey, TwoerEnemyData);
            TwoerEnemyData.ForEach(x => x.ResetAll());        }

        /// <summary>
        /// ResetToDefault is applied here and again inside Reset_TwoerEnemyData; LoadFromDict then
        /// reloads the list once the elements are reset.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, TwoerEnemyDataKey);
            Reset_TwoerEnemyData();
            
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    #endregion
    }
}
