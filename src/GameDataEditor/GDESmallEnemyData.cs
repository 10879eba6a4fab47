/*
 * Holds one small enemy's HP, SCORE, EasyHP, HardHP, SPEED and ANGLESPEED in private fields
 * mirrored to a store through GDEDataManager. Property setters write to the store at once. Loads
 * and resets fill the private fields directly, so reading data never triggers a write. Stored keys
 * join the entry key and the field name, e.g. "enemy_HP". Loading layers saved values over
 * dictionary values, and the reset methods restore defaults one field at a time or all together.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDESmallEnemyData : IGDEData
    {
        #region Schema Variables
		/// <summary>
		/// Backing fields; assigning them directly skips the store write, which the load and reset
		/// methods depend on.
		/// </summary>
		private int _HP;
		private int _SCORE;
		private int _EasyHP;
		private int _HardHP;
		private float _SPEED;
		private float _ANGLESPEED ;
        #endregion
        public GDESmallEnemyData()
            : base()
        { _key = string.Empty; }

        public GDESmallEnemyData(string key)
        { _key = key; }

        #region Keys
		private static string HPKey = "HP";
		private static string SCOREKey = "SCORE";
		private static string EasyHPKey = "EasyHP";
		private static string HardHPKey = "HardHP";
		private static string SPEEDKey = "SPEED";
		private static string ANGLESPEEDKey = "ANGLESPEED";
        #endregion


        #region Properties
		public int HP
		{
			get
			{ 
				return _HP;
			}
			set
			{ 
				// Skips the store write when the value is unchanged, so assigning the same HP
				// again costs nothing; every property here guards the same way.
				if (_HP != value)
				{
					_HP = value;
					GDEDataManager.SetInt(_key + "_" +  HPKey, _HP);	
				}
			}
		}
		public int SCORE
		{
			get
			{ 
				return _SCORE;
			}
			set
			{ 
				if (_SCORE != value)
				{
					_SCORE = value;
					GDEDataManager.SetInt(_key + "_" +  SCOREKey, _SCORE);	
				}
			}
		}
		public int EasyHP
		{
			get
			{ 
				return _EasyHP;
			}
			set
			{ 
				if (_EasyHP != value)
				{
					_EasyHP = value;
					GDEDataManager.SetInt(_key + "_" +  EasyHPKey, _EasyHP);	
				}
			}
		}
		public int HardHP
		{
			get
			{ 
				return _HardHP;
			}
			set
			{ 
				if (_HardHP != value)
				{
					_HardHP = value;
					GDEDataManager.SetInt(_key + "_" +  HardHPKey, _HardHP);	
				}
			}
		}
		public float SPEED
		{
			get
			{ 
				return _SPEED;
			}
			set
			{ 
				// Floats are compared exactly, so 2.0 against 2.0000001 counts as a change and is
				// written.
				if (_SPEED != value)
				{
					_SPEED = value;
					GDEDataManager.SetFloat(_key + "_" +  SPEEDKey, _SPEED);	
				}
			}
		}
		public float ANGLESPEED 
		{
			get
			{ 
				return _ANGLESPEED ;
			}
			set
			{ 
				if (_ANGLESPEED  != value)
				{
					_ANGLESPEED  = value;
					GDEDataManager.SetFloat(_key + "_" +  ANGLESPEEDKey, _ANGLESPEED );	
				}
			}
		}
        #endregion

		/// <summary>
		/// Dictionary values are read first and then overridden by saved values; a null dictionary
		/// skips straight to saved data.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

			dict.TryGetInt(HPKey, out _HP); 
			dict.TryGetInt(SCOREKey, out _SCORE); 
			dict.TryGetInt(EasyHPKey, out _EasyHP); 
			dict.TryGetInt(HardHPKey, out _HardHP); 
			dict.TryGetFloat(SPEEDKey, out _SPEED); 
			dict.TryGetFloat(ANGLESPEEDKey, out _ANGLESPEED); 
			
			LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Each field's current value serves as the default when nothing is saved under its
        /// composite key.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _HP = GDEDataManager.GetInt(_key + "_" + HPKey, _HP);
            _SCORE = GDEDataManager.GetInt(_key + "_" + SCOREKey, _SCORE);
            _EasyHP = GDEDataManager.GetInt(_key + "_" + EasyHPKey, _EasyHP);
            _HardHP = GDEDataManager.GetInt(_key + "_" + HardHPKey, _HardHP);
            _SPEED = GDEDataManager.GetFloat(_key + "_" + SPEEDKey, _SPEED);
            _ANGLESPEED = GDEDataManager.GetFloat(_key + "_" + ANGLESPEEDKey, _ANGLESPEED);
        }
        #region Reset Methods

        /// <summary>
        /// Resets the stored HP, then rereads _HP from the entry's dictionary, bypassing the setter
        /// so nothing is written back; the other Reset_ methods do the same for their own field.
        /// </summary>
        public void Reset_HP()
        {
            GDEDataManager.ResetToDefault(_key, HPKey);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(HPKey, out _HP); 
        }
        public void Reset_SCORE()
        {
            GDEDataManager.ResetToDefault(_key, SCOREKey);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(SCOREKey, out _SCORE); 
        }
        public void Reset_EasyHP()
        {
            GDEDataManager.ResetToDefault(_key, EasyHPKey);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(EasyHPKey, out _EasyHP); 
        }
        public void Reset_HardHP()
        {
            GDEDataManager.ResetToDefault(_key, HardHPKey);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(HardHPKey, out _HardHP); 
        }
        public void Reset_SPEED()
        {
            GDEDataManager.ResetToDefault(_key, SPEEDKey);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(SPEEDKey, out _SPEED); 
        }
        public void Reset_ANGLESPEED()
        {
            GDEDataManager.ResetToDefault(_key, ANGLESPEEDKey);
            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(ANGLESPEEDKey, out _ANGLESPEED); 
        }
        /// <summary>
        /// The six resets touch separate keys, so their order does not matter; the final
        /// LoadFromDict then rereads all fields together.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, HPKey);
            GDEDataManager.ResetToDefault(_key, SPEEDKey);
            GDEDataManager.ResetToDefault(_key, ANGLESPEEDKey);
            GDEDataManager.ResetToDefault(_key, SCOREKey);
            GDEDataManager.ResetToDefault(_key, EasyHPKey);
            GDEDataManager.ResetToDefault(_key, HardHPKey);

            Dictionary< string, object > dict ;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
        #endregion
    }
}
