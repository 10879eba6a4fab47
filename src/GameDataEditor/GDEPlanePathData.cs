/*
 * Holds eleven integer lists for one data entry and moves them between a source dictionary, a
 * store reached through GDEDataManager, and these public fields. Each stored value lives under the
 * entry key, an underscore and the field name, so entry key "stage" keeps smallplane3 at
 * "stage_smallplane3". Loading reads the dictionary first and then lets saved values override it.
 * Values are written back only through the Set_ methods. The Reset methods restore defaults and
 * reread fields. _key must be set by a constructor or a load before any setter or reset, because
 * every one of them builds its key from it.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// All composite keys are built from the _key field inherited from IGDEData, which both load
    /// methods overwrite.
    /// </summary>
    public class GDEPlanePathData : IGDEData
    {
        #region Schema Variables
		/// <summary>
		/// These are public lists, so changing one in place or replacing it is not stored until the
		/// matching Set_ method runs.
		/// </summary>
		public List< int > smallplane1;
		public List< int > smallplane2;
		public List< int > smallplane3;
		public List< int > smallplane4;
		public List< int > smallplane5;
		public List< int > smallplane6;
		public List< int > smallplane7;
		public List< int > smallplane8;
		public List< int > smallplane9;
		public List< int > smallplane10;
		public List< int > smallplane11;
        #endregion
        /// <summary>
        /// Starts with an empty key, so stored names come out as "_smallplane1" and so on until a
        /// load assigns the real entry key.
        /// </summary>
        public GDEPlanePathData()
            : base()
        { _key = string.Empty; }

        public GDEPlanePathData(string key)
        { _key = key; }

        #region Keys
		/// <summary>
		/// Field names inside the source dictionary, also used as the suffix of each stored key.
		/// </summary>
		private static string smallplane1Key = "smallplane1";
		private static string smallplane2Key = "smallplane2";
		private static string smallplane3Key = "smallplane3";
		private static string smallplane4Key = "smallplane4";
		private static string smallplane5Key = "smallplane5";
		private static string smallplane6Key = "smallplane6";
		private static string smallplane7Key = "smallplane7";
		private static string smallplane8Key = "smallplane8";
		private static string smallplane9Key = "smallplane9";
		private static string smallplane10Key = "smallplane10";
		private static string smallplane11Key = "smallplane11";
        #endregion

        #region Setters

        /// <summary>
        /// Writes the current smallplane1 list to the store under its composite key; each of the
        /// other Set_ methods does the same for its own list.
        /// </summary>
        public void Set_smallplane1()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane1Key, smallplane1);
        }
        public void Set_smallplane2()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane2Key, smallplane2);
        }
        public void Set_smallplane3()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane3Key, smallplane3);
        }
        public void Set_smallplane4()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane4Key, smallplane4);
        }
        public void Set_smallplane5()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane5Key, smallplane5);
        }
        public void Set_smallplane6()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane6Key, smallplane6);
        }
        public void Set_smallplane7()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane7Key, smallplane7);
        }
        public void Set_smallplane8()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane8Key, smallplane8);
        }
        public void Set_smallplane9()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane9Key, smallplane9);
        }
        public void Set_smallplane10()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane10Key, smallplane10);
        }
        public void Set_smallplane11()
        {
            GDEDataManager.SetIntList(_key + "_" + smallplane11Key, smallplane11);
        }
        #endregion

		/// <summary>
		/// Builds the fields in two layers: values found in dict become the fallbacks, then
		/// LoadFromSavedData replaces each one wherever a saved value exists.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary only saved data is consulted, and the fields keep whatever they
            // already held, possibly null, as fallbacks.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

			// Only the short field name is used here, because dict already belongs to this entry.
			dict.TryGetIntList(smallplane1Key, out smallplane1); 
			dict.TryGetIntList(smallplane2Key, out smallplane2); 
			dict.TryGetIntList(smallplane3Key, out smallplane3); 
			dict.TryGetIntList(smallplane4Key, out smallplane4); 
			dict.TryGetIntList(smallplane5Key, out smallplane5); 
			dict.TryGetIntList(smallplane6Key, out smallplane6); 
			dict.TryGetIntList(smallplane7Key, out smallplane7); 
			dict.TryGetIntList(smallplane8Key, out smallplane8); 
			dict.TryGetIntList(smallplane9Key, out smallplane9); 
			dict.TryGetIntList(smallplane10Key, out smallplane10); 
			dict.TryGetIntList(smallplane11Key, out smallplane11); 
			
			// This must run after the dictionary reads; in the reverse order, dictionary values
			// would overwrite saved values.
			LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Each field's current value is passed as the default, so a field with nothing saved under
        /// its composite key stays as it was.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            smallplane1 = GDEDataManager.GetIntList(_key + "_" + smallplane1Key, smallplane1);
            smallplane2 = GDEDataManager.GetIntList(_key + "_" + smallplane2Key, smallplane2);
            smallplane3 = GDEDataManager.GetIntList(_key + "_" + smallplane3Key, smallplane3);
            smallplane4 = GDEDataManager.GetIntList(_key + "_" + smallplane4Key, smallplane4);
            smallplane5 = GDEDataManager.GetIntList(_key + "_" + smallplane5Key, smallplane5);
            smallplane6 = GDEDataManager.GetIntList(_key + "_" + smallplane6Key, smallplane6);
            smallplane7 = GDEDataManager.GetIntList(_key + "_" + smallplane7Key, smallplane7);
            smallplane8 = GDEDataManager.GetIntList(_key + "_" + smallplane8Key, smallplane8);
            smallplane9 = GDEDataManager.GetIntList(_key + "_" + smallplane9Key, smallplane9);
            smallplane10 = GDEDataManager.GetIntList(_key + "_" + smallplane10Key, smallplane10);
            smallplane11 = GDEDataManager.GetIntList(_key + "_" + smallplane11Key, smallplane11);
        }
        #region Reset Methods

        /// <summary>
        /// Resets one stored value, then rereads only this field from the entry's dictionary rather
        /// than from saved data, leaving the other ten lists untouched. The remaining Reset_
        /// methods follow the same three steps for their own list.
        /// </summary>
        public void Reset_smallplane1()
        {
            GDEDataManager.ResetToDefault(_key, smallplane1Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane1Key, out smallplane1); 
        }
        public void Reset_smallplane2()
        {
            GDEDataManager.ResetToDefault(_key, smallplane2Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane2Key, out smallplane2); 
        }
        public void Reset_smallplane3()
        {
            GDEDataManager.ResetToDefault(_key, smallplane3Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane3Key, out smallplane3); 
        }
        public void Reset_smallplane4()
        {
            GDEDataManager.ResetToDefault(_key, smallplane4Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane4Key, out smallplane4); 
        }
        public void Reset_smallplane5()
        {
            GDEDataManager.ResetToDefault(_key, smallplane5Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane5Key, out smallplane5); 
        }
        public void Reset_smallplane6()
        {
            GDEDataManager.ResetToDefault(_key, smallplane6Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane6Key, out smallplane6); 
        }
        public void Reset_smallplane7()
        {
            GDEDataManager.ResetToDefault(_key, smallplane7Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane7Key, out smallplane7); 
        }
        public void Reset_smallplane8()
        {
            GDEDataManager.ResetToDefault(_key, smallplane8Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane8Key, out smallplane8); 
        }
        public void Reset_smallplane9()
        {
            GDEDataManager.ResetToDefault(_key, smallplane9Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane9Key, out smallplane9); 
        }
        public void Reset_smallplane10()
        {
            GDEDataManager.ResetToDefault(_key, smallplane10Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane10Key, out smallplane10); 
        }
        public void Reset_smallplane11()
        {
            GDEDataManager.ResetToDefault(_key, smallplane11Key);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetIntList(smallplane11Key, out smallplane11); 
        }
        /// <summary>
        /// Resets all eleven stored values first, then rebuilds every field in one pass through
        /// LoadFromDict, which ends by consulting saved data again.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, smallplane1Key);
            GDEDataManager.ResetToDefault(_key, smallplane2Key);
            GDEDataManager.ResetToDefault(_key, smallplane3Key);
            GDEDataManager.ResetToDefault(_key, smallplane4Key);
            GDEDataManager.ResetToDefault(_key, smallplane5Key);
            GDEDataManager.ResetToDefault(_key, smallplane6Key);
            GDEDataManager.ResetToDefault(_key, smallplane7Key);
            GDEDataManager.ResetToDefault(_key, smallplane8Key);
            GDEDataManager.ResetToDefault(_key, smallplane9Key);
            GDEDataManager.ResetToDefault(_key, smallplane10Key);
            GDEDataManager.ResetToDefault(_key, smallplane11Key);

            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            // If Get yields no dictionary, LoadFromDict falls back to saved data alone.
            LoadFromDict(_key, dict);
        }
        #endregion
    }
}
