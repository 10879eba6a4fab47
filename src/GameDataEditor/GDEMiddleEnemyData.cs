/*
 * Holds one enemy's stats: HP, score, easy and hard HP, speed and angle speed. Each stat sits in a
 * backing field and is mirrored into GDEDataManager under a key made of the item key, an
 * underscore and the field name. A property setter writes to the manager only when the value
 * actually changes. Loading takes values from the item dictionary first, then passes each one to
 * the matching saved-data getter as its fallback. Reset methods restore a field's default and read
 * it back into the backing field without going through the setter.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDEMiddleEnemyData : IGDEData
    {
        /// <summary>
        /// If HP is already 10, assigning 10 skips SetInt. Assigning 12 stores 12 and, for key
        /// "Boss", writes it under "Boss_HP".
        /// </summary>
        public int HP
        {
            get { return _HP; }
            set
            {
                if (_HP != value)
                {
                    _HP = value;
                    GDEDataManager.SetInt( _key + "_" + HPKey, _HP);
                }
            }
        }
 		private int _HP;
        public int SCORE
        {
            get { return _SCORE; }
            set
            {
                if (_SCORE != value)
                {
                    _SCORE = value;
                    GDEDataManager.SetInt( _key + "_" + SCOREKey, _SCORE);
                }
            }
        }
 		private int _SCORE;
        public int EasyHP
        {
            get { return _EasyHP; }
            set
            {
                if (_EasyHP != value)
                {
                    _EasyHP = value;
                    GDEDataManager.SetInt( _key + "_" + EasyHPKey, _EasyHP);
                }
            }
        }
 		private int _EasyHP;
        public int HardHP
        {
            get { return _HardHP; }
            set
            {
                if (_HardHP != value)
                {
                    _HardHP = value;
                    GDEDataManager.SetInt( _key + "_" + HardHPKey, _HardHP);
                }
            }
        }
 		private int _HardHP;
        /// <summary>
        /// Float stats use the same change check, comparing with != before SetFloat.
        /// </summary>
        public float SPEED
        {
            get { return _SPEED; }
            set
            {
                if (_SPEED != value)
                {
                    _SPEED = value;
                    GDEDataManager.SetFloat( _key + "_" + SPEEDKey, _SPEED);
                }
            }
        }
 		private float _SPEED;
        public float ANGLESPEED
        {
            get { return _ANGLESPEED; }
            set
            {
                if (_ANGLESPEED != value)
                {
                    _ANGLESPEED = value;
                    GDEDataManager.SetFloat( _key + "_" + ANGLESPEEDKey, _ANGLESPEED);
                }
            }
        }
 		private float _ANGLESPEED;

        /// <summary>
        /// The parameterless constructor leaves _key empty until a load method assigns it, so
        /// setters called before loading use a key with no item prefix.
        /// </summary>
        public GDEMiddleEnemyData()					{ _key = string.Empty; }
        public GDEMiddleEnemyData(string key)			{ _key = key; }
        
        #region Key Values
        /// <summary>
        /// Each name serves both as the key in the item dictionary and as the suffix of the
        /// saved-data key.
        /// </summary>
        static string HPKey = "HP";
        static string SCOREKey = "SCORE";
        static string EasyHPKey = "EasyHP";
        static string HardHPKey = "HardHP";
        static string SPEEDKey = "SPEED";
        static string ANGLESPEEDKey = "ANGLESPEED";
        #endregion//Key Values
        

        #region Load Methods
        /// <summary>
        /// Each TryGet call's out value replaces its backing field whether or not the key was
        /// found. LoadFromSavedData then uses those values as fallbacks.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)                   { LoadFromSavedData(dataKey); }
            else
            {
                // Fields are assigned directly rather than through the properties, so loading
                // itself triggers no SetInt or SetFloat writes.
                dict.TryGetInt(HPKey, out int hp);
                _HP = hp;
                dict.TryGetInt(SCOREKey, out int score);
                _SCORE = score;
                dict.TryGetInt(EasyHPKey, out int easyHP);
                _EasyHP = easyHP;
                dict.TryGetInt(HardHPKey, out int hardHP);
                _HardHP = hardHP;
                dict.TryGetFloat(SPEEDKey, out float speed);
                _SPEED = speed;
                dict.TryGetFloat(ANGLESPEEDKey, out float angleSpeed);
                _ANGLESPEED = angleSpeed;
                LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Reads every field from saved data under its composite key, passing the current backing
        /// value as the fallback. This lets it run alone or after the dictionary pass.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _HP = GDEDataManager.GetInt( _key + "_" + HPKey, _HP);
            _SCORE = GDEDataManager.GetInt( _key + "_" + SCOREKey, _SCORE);
            _EasyHP = GDEDataManager.GetInt( _key + "_" + EasyHPKey, _EasyHP);
            _HardHP = GDEDataManager.GetInt( _key + "_" + HardHPKey, _HardHP);
            _SPEED = GDEDataManager.GetFloat( _key + "_" + SPEEDKey, _SPEED);
            _ANGLESPEED = GDEDataManager.GetFloat( _key + "_" + ANGLESPEEDKey, _ANGLESPEED);
        }
        #endregion//Load Methods
    
        #region Reset Methods
        /// <summary>
        /// Writes straight to _HP instead of through HP, so restoring the default does not also
        /// write a saved value. The other Reset_ methods follow the same pattern.
        /// </summary>
        public void Reset_HP()
        {
            GDEDataManager.ResetToDefault(_key, HPKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(HPKey, out _HP);
        }
        public void Reset_SCORE()
        {
            GDEDataManager.ResetToDefault(_key, SCOREKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(SCOREKey, out _SCORE);
        }
        public void Reset_EasyHP()
        {
            GDEDataManager.ResetToDefault(_key, EasyHPKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(EasyHPKey, out _EasyHP);
        }
        public void Reset_HardHP()
        {
            GDEDataManager.ResetToDefault(_key, HardHPKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(HardHPKey, out _HardHP);
        }
        public void Reset_SPEED()
        {
            GDEDataManager.ResetToDefault(_key, SPEEDKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetFloat(SPEEDKey, out _SPEED);
        }
        public void Reset_ANGLESPEED()
        {
            GDEDataManager.ResetToDefault(_key, ANGLESPEEDKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetFloat(ANGLESPEEDKey, out _ANGLESPEED);
        }
        /// <summary>
        /// Restores all six defaults, then reloads every field from the item dictionary and saved
        /// data through LoadFromDict.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, HPKey);
            GDEDataManager.ResetToDefault(_key, SPEEDKey);
            GDEDataManager.ResetToDefault(_key, ANGLESPEEDKey);
            GDEDataManager.ResetToDefault(_key, SCOREKey);
            GDEDataManager.ResetToDefault(_key, EasyHPKey);
            GDEDataManager.ResetToDefault(_key, HardHPKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            LoadFromDict(_key, data);
        }
        #endregion//Reset Methods
    }
}
