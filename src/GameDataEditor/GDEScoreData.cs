/*
 * Holds per-player counts for three gems, lives, bombs and bullets as ints mirrored into
 * GDEDataManager under the item key, an underscore and the field name. A setter calls SetInt only
 * when the new count differs from the current one. Loading reads counts from the item dictionary,
 * then from saved data with the dictionary counts as fallbacks. Reset_ methods restore one default
 * and reread it from the item dictionary, and ResetAll restores all six before one reload.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
namespace GameDataEditor
{
    public class GDEScoreData : IGDEData
    {
        /// <summary>
        /// If Gem1 is 5, assigning 5 skips SetInt. Assigning 6 writes 6 under "Score_Gem1" for key
        /// "Score".
        /// </summary>
        public int Gem1
        {
            get { return _Gem1; }
            set
            {
                if (_Gem1 != value)
                {
                    _Gem1 = value;
                    GDEDataManager.SetInt( _key + "_" + Gem1Key, _Gem1);
                }
            }
        }
 		private int _Gem1;
        public int Gem2
        {
            get { return _Gem2; }
            set
            {
                if (_Gem2 != value)
                {
                    _Gem2 = value;
                    GDEDataManager.SetInt( _key + "_" + Gem2Key, _Gem2);
                }
            }
        }
 		private int _Gem2;
        public int Gem3
        {
            get { return _Gem3; }
            set
            {
                if (_Gem3 != value)
                {
                    _Gem3 = value;
                    GDEDataManager.SetInt( _key + "_" + Gem3Key, _Gem3);
                }
            }
        }
 		private int _Gem3;
        /// <summary>
        /// Life, Bomb and Bullet follow the same change-only write.
        /// </summary>
        public int Life
        {
            get { return _Life; }
            set
            {
                if (_Life != value)
                {
                    _Life = value;
                    GDEDataManager.SetInt( _key + "_" + LifeKey, _Life);
                }
            }
        }
 		private int _Life;
        public int Bomb
        {
            get { return _Bomb; }
            set
            {
                if (_Bomb != value)
                {
                    _Bomb = value;
                    GDEDataManager.SetInt( _key + "_" + BombKey, _Bomb);
                }
            }
        }
 		private int _Bomb;
        public int Bullet
        {
            get { return _Bullet; }
            set
            {
                if (_Bullet != value)
                {
                    _Bullet = value;
                    GDEDataManager.SetInt( _key + "_" + BulletKey, _Bullet);
                }
            }
        }
 		private int _Bullet;

        /// <summary>
        /// Until a load method or the keyed constructor sets _key, the setters build their keys
        /// from an empty prefix.
        /// </summary>
        public GDEScoreData()					{ _key = string.Empty; }
        public GDEScoreData(string key)			{ _key = key; }
        
        #region Key Values
        /// <summary>
        /// Each name is used as the item-dictionary key and as the suffix of the saved-data key.
        /// </summary>
        static string Gem1Key = "Gem1";
        static string Gem2Key = "Gem2";
        static string Gem3Key = "Gem3";
        static string LifeKey = "Life";
        static string BombKey = "Bomb";
        static string BulletKey = "Bullet";
        #endregion//Key Values
        

        #region Load Methods
        /// <summary>
        /// A null dictionary skips straight to saved data. Otherwise each TryGetInt out value
        /// replaces its field directly, without going through the setters, before saved data is
        /// consulted.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)                   { LoadFromSavedData(dataKey); }
            else
            {
                dict.TryGetInt(Gem1Key, out int gem1);
                _Gem1 = gem1;
                dict.TryGetInt(Gem2Key, out int gem2);
                _Gem2 = gem2;
                dict.TryGetInt(Gem3Key, out int gem3);
                _Gem3 = gem3;
                dict.TryGetInt(LifeKey, out int life);
                _Life = life;
                dict.TryGetInt(BombKey, out int bomb);
                _Bomb = bomb;
                dict.TryGetInt(BulletKey, out int bullet);
                _Bullet = bullet;
                LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Passes each current count as the fallback, so it can follow the dictionary pass or run
        /// alone with whatever counts are already held.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // For key "Score", this reads "Score_Gem1" with _Gem1 as the fallback.
            _Gem1 = GDEDataManager.GetInt( _key + "_" + Gem1Key, _Gem1);
            _Gem2 = GDEDataManager.GetInt( _key + "_" + Gem2Key, _Gem2);
            _Gem3 = GDEDataManager.GetInt( _key + "_" + Gem3Key, _Gem3);
            _Life = GDEDataManager.GetInt( _key + "_" + LifeKey, _Life);
            _Bomb = GDEDataManager.GetInt( _key + "_" + BombKey, _Bomb);
            _Bullet = GDEDataManager.GetInt( _key + "_" + BulletKey, _Bullet);
        }
        #endregion//Load Methods
    
        #region Reset Methods
        /// <summary>
        /// Assigns _Gem1 directly so the restored default is not written back through SetInt. The
        /// other Reset_ methods repeat this for their own counts.
        /// </summary>
        public void Reset_Gem1()
        {
            GDEDataManager.ResetToDefault(_key, Gem1Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(Gem1Key, out _Gem1);
        }
        public void Reset_Gem2()
        {
            GDEDataManager.ResetToDefault(_key, Gem2Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(Gem2Key, out _Gem2);
        }
        public void Reset_Gem3()
        {
            GDEDataManager.ResetToDefault(_key, Gem3Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(Gem3Key, out _Gem3);
        }
        public void Reset_Life()
        {
            GDEDataManager.ResetToDefault(_key, LifeKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(LifeKey, out _Life);
        }
        public void Reset_Bomb()
        {
            GDEDataManager.ResetToDefault(_key, BombKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(BombKey, out _Bomb);
        }
        public void Reset_Bullet()
        {
            GDEDataManager.ResetToDefault(_key, BulletKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            data.TryGetInt(BulletKey, out _Bullet);
        }
        /// <summary>
        /// All six defaults are restored first, then LoadFromDict rereads every count from the
        /// updated item and saved data.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, Gem1Key);
            GDEDataManager.ResetToDefault(_key, Gem2Key);
            GDEDataManager.ResetToDefault(_key, Gem3Key);
            GDEDataManager.ResetToDefault(_key, LifeKey);
            GDEDataManager.ResetToDefault(_key, BombKey);
            GDEDataManager.ResetToDefault(_key, BulletKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> data);
            LoadFromDict(_key, data);
        }
        #endregion//Reset Methods
    }
}
