/*
 * Keeps a level's list of GDEQueueData entries in step with GDEDataManager. Loading first reads
 * the list from the item dictionary. It then passes that list to GetCustomList as the fallback for
 * the saved list, whose key is the item key, an underscore and "QueueInfo". Changes to the list or
 * its entries are written back only when Set_QueueInfo is called. Resets restore the default,
 * reread the list and reset every entry.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDELevelData : IGDEData
    {
        public List<GDEQueueData> QueueInfo;
        public GDELevelData()					{ _key = string.Empty; }
        public GDELevelData(string key)			{ _key = key; }
        
        #region Key Values
        static string QueueInfoKey = "QueueInfo";
        #endregion//Key Values
        
        #region Setter Methods
        public void Set_QueueInfo() 			{ GDEDataManager.SetCustomList( _key + "_" + QueueInfoKey, QueueInfo); }
        #endregion//Setter Methods
        
        #region Load Methods
        /// <summary>
        /// With a null dictionary, the current QueueInfo becomes the fallback for the saved-data
        /// read.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)                   { LoadFromSavedData(dataKey); }
            else
            {
                dict.TryGetCustomList(QueueInfoKey, out QueueInfo);
                LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            QueueInfo = GDEDataManager.GetCustomList<GDEQueueData>( _key + "_" + QueueInfoKey, QueueInfo);
        }
        #endregion//Load Methods
    
        #region Reset Methods
        /// <summary>
        /// After restoring the default, this rereads the list from the item dictionary and then
        /// from saved data. It then calls ResetAll on each entry, so nested entries return to their
        /// defaults too.
        /// </summary>
        public void Reset_QueueInfo()
        {
            GDEDataManager.ResetToDefault(_key, QueueInfoKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetCustomList(QueueInfoKey, out QueueInfo);
            QueueInfo = GDEDataManager.GetCustomList<GDEQueueData>( _key + "_" + QueueInfoKey, QueueInfo);
            QueueInfo.ForEach(x => x.ResetAll());
        }
        /// <summary>
        /// Reset_QueueInfo already resets the entries. The final LoadFromDict then refreshes _key
        /// and the list from the updated item.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, QueueInfoKey);
            Reset_QueueInfo();
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            LoadFromDict(_key, data);
        }
        #endregion//Reset Methods
    }
}
