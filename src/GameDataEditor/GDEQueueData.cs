/*
 * Holds one spawn-queue entry with six ints, two floats and two strings, each mirrored into
 * GDEDataManager under the item key, an underscore and the field name. Setters compare with the
 * backing field and call SetInt, SetFloat or SetString only when the value changes. Loading reads
 * all ten fields from the item dictionary, then reads saved data with those values as fallbacks.
 * Reset_ methods restore one field's default and reread it into the backing field. ResetAll
 * restores all ten and reloads. Lists of these entries are reset entry by entry through ResetAll.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDEQueueData : IGDEData
    {
        /// <summary>
        /// If QueueID is 3, assigning 3 again skips SetInt. Assigning 4 writes 4 under
        /// "Wave1_QueueID" for key "Wave1".
        /// </summary>
        public int QueueID
        {
            get { return _QueueID; }
            set
            {
                if (_QueueID != value)
                {
                    _QueueID = value;
                    GDEDataManager.SetInt( _key + "_" + QueueIDKey, _QueueID);
                }
            }
        }
 		private int _QueueID;
        public int Count
        {
            get { return _Count; }
            set
            {
                if (_Count != value)
                {
                    _Count = value;
                    GDEDataManager.SetInt( _key + "_" + CountKey, _Count);
                }
            }
        }
 		private int _Count;
        public int YPOSITION
        {
            get { return _YPOSITION; }
            set
            {
                if (_YPOSITION != value)
                {
                    _YPOSITION = value;
                    GDEDataManager.SetInt( _key + "_" + YPOSITIONKey, _YPOSITION);
                }
            }
        }
 		private int _YPOSITION;
        public int Path
        {
            get { return _Path; }
            set
            {
                if (_Path != value)
                {
                    _Path = value;
                    GDEDataManager.SetInt( _key + "_" + PathKey, _Path);
                }
            }
        }
 		private int _Path;
        public int CompletePercentage
        {
            get { return _CompletePercentage; }
            set
            {
                if (_CompletePercentage != value)
                {
                    _CompletePercentage = value;
                    GDEDataManager.SetInt( _key + "_" + CompletePercentageKey, _CompletePercentage);
                }
            }
        }
 		private int _CompletePercentage;
        public int Supply
        {
            get { return _Supply; }
            set
            {
                if (_Supply != value)
                {
                    _Supply = value;
                    GDEDataManager.SetInt( _key + "_" + SupplyKey, _Supply);
                }
            }
        }
 		private int _Supply;
        /// <summary>
        /// Float fields use the same check and write through SetFloat.
        /// </summary>
        public float TotalTime
        {
            get { return _TotalTime; }
            set
            {
                if (_TotalTime != value)
                {
                    _TotalTime = value;
                    GDEDataManager.SetFloat( _key + "_" + TotalTimeKey, _TotalTime);
                }
            }
        }
 		private float _TotalTime;
        public float DelayTime
        {
            get { return _DelayTime; }
            set
            {
                if (_DelayTime != value)
                {
                    _DelayTime = value;
                    GDEDataManager.SetFloat( _key + "_" + DelayTimeKey, _DelayTime);
                }
            }
        }
 		private float _DelayTime;
        /// <summary>
        /// String != compares contents, so assigning an equal string, or null when the field is
        /// already null, writes nothing.
        /// </summary>
        public string PlaneTag
        {
            get { return _PlaneTag; }
            set
            {
                if (_PlaneTag != value)
                {
                    _PlaneTag = value;
                    GDEDataManager.SetString( _key + "_" + PlaneTagKey, _PlaneTag);
                }
            }
        }
 		private string _PlaneTag;
        public string QueueType
        {
            get { return _QueueType; }
            set
            {
                if (_QueueType != value)
                {
                    _QueueType = value;
                    GDEDataManager.SetString( _key + "_" + QueueTypeKey, _QueueType);
                }
            }
        }
 		private string _QueueType;

        /// <summary>
        /// The parameterless constructor suits list deserialization, where a load method later
        /// supplies the key.
        /// </summary>
        public GDEQueueData()					{ _key = string.Empty; }
        public GDEQueueData(string key)			{ _key = key; }
        
        #region Key Values
        /// <summary>
        /// These names serve as keys in the item dictionary and as suffixes of saved-data keys, so
        /// renaming one would stop both lookups from matching existing data.
        /// </summary>
        static string QueueIDKey = "QueueID";
        static string CountKey = "Count";
        static string YPOSITIONKey = "YPOSITION";
        static string PathKey = "Path";
        static string CompletePercentageKey = "CompletePercentage";
        static string SupplyKey = "Supply";
        static string TotalTimeKey = "TotalTime";
        static string DelayTimeKey = "DelayTime";
        static string PlaneTagKey = "PlaneTag";
        static string QueueTypeKey = "QueueType";
        #endregion//Key Values
        

        #region Load Methods
        /// <summary>
        /// Backing fields are set directly, so loading causes no SetInt, SetFloat or SetString
        /// writes.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)                   { LoadFromSavedData(dataKey); }
            else
            {
                // Each out value replaces the field whether or not the key was present, and the
                // values then act as fallbacks for LoadFromSavedData.
                dict.TryGetInt(QueueIDKey, out int queueID);
                _QueueID = queueID;
                dict.TryGetInt(CountKey, out int count);
                _Count = count;
                dict.TryGetInt(YPOSITIONKey, out int yPOSITION);
                _YPOSITION = yPOSITION;
                dict.TryGetInt(PathKey, out int path);
                _Path = path;
                dict.TryGetInt(CompletePercentageKey, out int completePercentage);
                _CompletePercentage = completePercentage;
                dict.TryGetInt(SupplyKey, out int supply);
                _Supply = supply;
                dict.TryGetFloat(TotalTimeKey, out float totalTime);
                _TotalTime = totalTime;
                dict.TryGetFloat(DelayTimeKey, out float delayTime);
                _DelayTime = delayTime;
                // The string fields take whatever TryGetString leaves in its out parameter.
                dict.TryGetString(PlaneTagKey, out string planeTag);
                _PlaneTag = planeTag;
                dict.TryGetString(QueueTypeKey, out string queueType);
                _QueueType = queueType;
                LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Each getter receives the saved-data key and the current backing value. Running this
        /// after the dictionary pass means the dictionary values are the fallbacks.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // For key "Wave1", this reads "Wave1_QueueID" with the current _QueueID as fallback.
            _QueueID = GDEDataManager.GetInt( _key + "_" + QueueIDKey, _QueueID);
            _Count = GDEDataManager.GetInt( _key + "_" + CountKey, _Count);
            _YPOSITION = GDEDataManager.GetInt( _key + "_" + YPOSITIONKey, _YPOSITION);
            _Path = GDEDataManager.GetInt( _key + "_" + PathKey, _Path);
            _CompletePercentage = GDEDataManager.GetInt( _key + "_" + CompletePercentageKey, _CompletePercentage);
            _Supply = GDEDataManager.GetInt( _key + "_" + SupplyKey, _Supply);
            _TotalTime = GDEDataManager.GetFloat( _key + "_" + TotalTimeKey, _TotalTime);
            _DelayTime = GDEDataManager.GetFloat( _key + "_" + DelayTimeKey, _DelayTime);
            _PlaneTag = GDEDataManager.GetString( _key + "_" + PlaneTagKey, _PlaneTag);
            _QueueType = GDEDataManager.GetString( _key + "_" + QueueTypeKey, _QueueType);
        }
        #endregion//Load Methods
    
        #region Reset Methods
        /// <summary>
        /// Bypasses the QueueID setter so restoring the default does not write a saved value. The
        /// other Reset_ methods work the same way for their own fields.
        /// </summary>
        public void Reset_QueueID()
        {
            GDEDataManager.ResetToDefault(_key, QueueIDKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            // Reads from the item dictionary only, not from saved data.
            data.TryGetInt(QueueIDKey, out _QueueID);
        }
        public void Reset_Count()
        {
            GDEDataManager.ResetToDefault(_key, CountKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(CountKey, out _Count);
        }
        public void Reset_YPOSITION()
        {
            GDEDataManager.ResetToDefault(_key, YPOSITIONKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(YPOSITIONKey, out _YPOSITION);
        }
        public void Reset_Path()
        {
            GDEDataManager.ResetToDefault(_key, PathKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(PathKey, out _Path);
        }
        public void Reset_CompletePercentage()
        {
            GDEDataManager.ResetToDefault(_key, CompletePercentageKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(CompletePercentageKey, out _CompletePercentage);
        }
        public void Reset_Supply()
        {
            GDEDataManager.ResetToDefault(_key, SupplyKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(SupplyKey, out _Supply);
        }
        public void Reset_TotalTime()
        {
            GDEDataManager.ResetToDefault(_key, TotalTimeKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetFloat(TotalTimeKey, out _TotalTime);
        }
        public void Reset_DelayTime()
        {
            GDEDataManager.ResetToDefault(_key, DelayTimeKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetFloat(DelayTimeKey, out _DelayTime);
        }
        /// <summary>
        /// The restored string comes from the item dictionary through TryGetString.
        /// </summary>
        public void Reset_PlaneTag()
        {
            GDEDataManager.ResetToDefault(_key, PlaneTagKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetString(PlaneTagKey, out _PlaneTag);
        }
        public void Reset_QueueType()
        {
            GDEDataManager.ResetToDefault(_key, QueueTypeKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetString(QueueTypeKey, out _QueueType);
        }
        /// <summary>
        /// The defaults are restored in a different order from the field declarations, but each of
        /// the ten keys is reset once before the single reload.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, QueueIDKey);
            GDEDataManager.ResetToDefault(_key, PlaneTagKey);
            GDEDataManager.ResetToDefault(_key, QueueTypeKey);
            GDEDataManager.ResetToDefault(_key, CountKey);
            GDEDataManager.ResetToDefault(_key, TotalTimeKey);
            GDEDataManager.ResetToDefault(_key, YPOSITIONKey);
            GDEDataManager.ResetToDefault(_key, DelayTimeKey);
            GDEDataManager.ResetToDefault(_key, PathKey);
            GDEDataManager.ResetToDefault(_key, CompletePercentageKey);
            GDEDataManager.ResetToDefault(_key, SupplyKey);
            // LoadFromDict then resets _key and rereads all ten fields from this dictionary and
            // saved data.
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            LoadFromDict(_key, data);
        }
        #endregion//Reset Methods
    }
}
