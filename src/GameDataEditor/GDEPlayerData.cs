/*
 * Holds the player's three damage values as floats mirrored into GDEDataManager under the item
 * key, an underscore and the field name. Setters write to the manager only when the new value
 * differs from the stored one. Loading reads the item dictionary first and then overlays saved
 * data, using the dictionary values as fallbacks. The Reset_ methods restore one default each, and
 * ResetAll restores all three and reloads.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDEPlayerData : IGDEData
    {
        /// <summary>
        /// If NormalDamage is 1.5, assigning 1.5 skips SetFloat. Assigning 2.0 writes it under
        /// "Player_NormalDamage" for key "Player".
        /// </summary>
        public float NormalDamage
        {
            get { return _NormalDamage; }
            set
            {
                if (_NormalDamage != value)
                {
                    _NormalDamage = value;
                    GDEDataManager.SetFloat( _key + "_" + NormalDamageKey, _NormalDamage);
                }
            }
        }
 		private float _NormalDamage;
        public float SuperDamage
        {
            get { return _SuperDamage; }
            set
            {
                if (_SuperDamage != value)
                {
                    _SuperDamage = value;
                    GDEDataManager.SetFloat( _key + "_" + SuperDamageKey, _SuperDamage);
                }
            }
        }
 		private float _SuperDamage;
        public float SecondaryWeaponDamage
        {
            get { return _SecondaryWeaponDamage; }
            set
            {
                if (_SecondaryWeaponDamage != value)
                {
                    _SecondaryWeaponDamage = value;
                    GDEDataManager.SetFloat( _key + "_" + SecondaryWeaponDamageKey, _SecondaryWeaponDamage);
                }
            }
        }
 		private float _SecondaryWeaponDamage;

        /// <summary>
        /// A keyed constructor fixes the prefix used by the setters. The load methods overwrite
        /// _key with the key they are given.
        /// </summary>
        public GDEPlayerData()					{ _key = string.Empty; }
        public GDEPlayerData(string key)			{ _key = key; }
        
        #region Key Values
        /// <summary>
        /// Each name is both the item-dictionary key and the suffix of the saved-data key.
        /// </summary>
        static string NormalDamageKey = "NormalDamage";
        static string SuperDamageKey = "SuperDamage";
        static string SecondaryWeaponDamageKey = "SecondaryWeaponDamage";
        #endregion//Key Values
        

        #region Load Methods
        /// <summary>
        /// A null dictionary goes straight to saved data with the current fields as fallbacks.
        /// Otherwise each TryGetFloat out value replaces its field before saved data is consulted.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)                   { LoadFromSavedData(dataKey); }
            else
            {
                dict.TryGetFloat(NormalDamageKey, out float normalDamage);
                _NormalDamage = normalDamage;
                dict.TryGetFloat(SuperDamageKey, out float superDamage);
                _SuperDamage = superDamage;
                dict.TryGetFloat(SecondaryWeaponDamageKey, out float secondaryWeaponDamage);
                _SecondaryWeaponDamage = secondaryWeaponDamage;
                LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Passes each current field as the fallback, so any value from the dictionary pass is what
        /// the getter receives.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _NormalDamage = GDEDataManager.GetFloat( _key + "_" + NormalDamageKey, _NormalDamage);
            _SuperDamage = GDEDataManager.GetFloat( _key + "_" + SuperDamageKey, _SuperDamage);
            _SecondaryWeaponDamage = GDEDataManager.GetFloat( _key + "_" + SecondaryWeaponDamageKey, _SecondaryWeaponDamage);
        }
        #endregion//Load Methods
    
        #region Reset Methods
        /// <summary>
        /// Assigns the backing field directly so the reset does not also call SetFloat.
        /// </summary>
        public void Reset_NormalDamage()
        {
            GDEDataManager.ResetToDefault(_key, NormalDamageKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetFloat(NormalDamageKey, out _NormalDamage);
        }
        public void Reset_SuperDamage()
        {
            GDEDataManager.ResetToDefault(_key, SuperDamageKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetFloat(SuperDamageKey, out _SuperDamage);
        }
        public void Reset_SecondaryWeaponDamage()
        {
            GDEDataManager.ResetToDefault(_key, SecondaryWeaponDamageKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetFloat(SecondaryWeaponDamageKey, out _SecondaryWeaponDamage);
        }
        /// <summary>
        /// All three defaults are restored before the single reload, so LoadFromDict reads a
        /// dictionary that already holds the defaults.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, NormalDamageKey);
            GDEDataManager.ResetToDefault(_key, SuperDamageKey);
            GDEDataManager.ResetToDefault(_key, SecondaryWeaponDamageKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            LoadFromDict(_key, data);
        }
        #endregion//Reset Methods
    }
}
