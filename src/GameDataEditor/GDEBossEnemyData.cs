using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace GameDataEditor
{
	public class GDEBossEnemyData : IGDEData
	 {
		public GDEBossEnemyData( )
		{
			_key = string.Empty;
		}
		
		public GDEBossEnemyData( string key )
		{
			_key = key;
		}
		
		private int _SCORE;
		private int _BOSSSUPPLYBULLET;
		private int _BOSSSUPPLYGEM;
		private float _SPEED;
		private float _ANGLESPEED;
		public List<int> HP;
		public List<int> EasyHP;
		public List<int> HardHP;
		private static string SCOREKey = "SCORE";
		private static string BOSSSUPPLYBULLETKey = "BOSSSUPPLYBULLET";
		private static string BOSSSUPPLYGEMKey = "BOSSSUPPLYGEM";
		private static string SPEEDKey = "SPEED";
		private static string ANGLESPEEDKey = "ANGLESPEED";
		private static string HPKey = "HP";
		private static string EasyHPKey = "EasyHP";
		private static string HardHPKey = "HardHP";
		public int SCORE
			{
				get
				{
				return _SCORE;
				}
				set
				{
					if ( _SCORE != value )
						{
							_SCORE = value;
							GDEDataManager.SetInt(_key+"_"+SCOREKey, _SCORE);
						}		
				}
		}
		
		public int BOSSSUPPLYBULLET
			{
				get
				{
				return _BOSSSUPPLYBULLET;
				}
				set
				{
					if ( _BOSSSUPPLYBULLET != value )
						{
							_BOSSSUPPLYBULLET = value;
							GDEDataManager.SetInt(_key+"_"+BOSSSUPPLYBULLETKey, _BOSSSUPPLYBULLET);
						}		
				}
		}
		
		public int BOSSSUPPLYGEM
			{
				get
				{
				return _BOSSSUPPLYGEM;
				}
				set
				{
					if ( _BOSSSUPPLYGEM != value )
						{
							_BOSSSUPPLYGEM = value;
							GDEDataManager.SetInt(_key+"_"+BOSSSUPPLYGEMKey, _BOSSSUPPLYGEM);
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
					if ( _SPEED != value )
						{
							_SPEED = value;
							GDEDataManager.SetFloat(_key+"_"+SPEEDKey, _SPEED);
						}		
				}
		}
		
		public float ANGLESPEED
			{
				get
				{
				return _ANGLESPEED;
				}
				set
				{
					if ( _ANGLESPEED != value )
						{
							_ANGLESPEED = value;
							GDEDataManager.SetFloat(_key+"_"+ANGLESPEEDKey, _ANGLESPEED);
						}		
				}
		}
		
		
		
		
		
		public void Set_HP()
			{
				GDEDataManager.SetIntList(_key+"_"+HPKey, HP);
			}
		
		public void Set_EasyHP()
			{
				GDEDataManager.SetIntList(_key+"_"+EasyHPKey, EasyHP);
			}
		
		public void Set_HardHP()
			{
				GDEDataManager.SetIntList(_key+"_"+HardHPKey, HardHP);
			}
		
		
		
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			if ( dict == null )
			{
				LoadFromSavedData( dataKey );
			}
			else
			{
				dict.TryGetInt(SCOREKey, out _SCORE);
				dict.TryGetInt(BOSSSUPPLYBULLETKey, out _BOSSSUPPLYBULLET);
				dict.TryGetInt(BOSSSUPPLYGEMKey, out _BOSSSUPPLYGEM);
				dict.TryGetFloat(SPEEDKey, out _SPEED);
				dict.TryGetFloat(ANGLESPEEDKey, out _ANGLESPEED);
				dict.TryGetIntList(HPKey, out HP);
				dict.TryGetIntList(EasyHPKey, out EasyHP);
				dict.TryGetIntList(HardHPKey, out HardHP);
				LoadFromSavedData( dataKey );
			}
		}
		
		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			_SCORE = GDEDataManager.GetInt( _key+"_"+SCOREKey, _SCORE);
			_BOSSSUPPLYBULLET = GDEDataManager.GetInt( _key+"_"+BOSSSUPPLYBULLETKey, _BOSSSUPPLYBULLET);
			_BOSSSUPPLYGEM = GDEDataManager.GetInt( _key+"_"+BOSSSUPPLYGEMKey, _BOSSSUPPLYGEM);
			_SPEED = GDEDataManager.GetFloat( _key+"_"+SPEEDKey, _SPEED);
			_ANGLESPEED = GDEDataManager.GetFloat( _key+"_"+ANGLESPEEDKey, _ANGLESPEED);
			HP = GDEDataManager.GetIntList( _key+"_"+HPKey, HP);
			EasyHP = GDEDataManager.GetIntList( _key+"_"+EasyHPKey, EasyHP);
			HardHP = GDEDataManager.GetIntList( _key+"_"+HardHPKey, HardHP);
		}
		
		
		public void Reset_SCORE()
			{
				GDEDataManager.ResetToDefault( _key,SCOREKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict); 
				dict.TryGetInt(SCOREKey, out _SCORE);
			}
		public void Reset_BOSSSUPPLYBULLET()
			{
				GDEDataManager.ResetToDefault( _key,BOSSSUPPLYBULLETKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict); 
				dict.TryGetInt(BOSSSUPPLYBULLETKey, out _BOSSSUPPLYBULLET);
			}
		public void Reset_BOSSSUPPLYGEM()
			{
				GDEDataManager.ResetToDefault( _key,BOSSSUPPLYGEMKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict); 
				dict.TryGetInt(BOSSSUPPLYGEMKey, out _BOSSSUPPLYGEM);
			}
		public void Reset_SPEED()
			{
				GDEDataManager.ResetToDefault( _key,SPEEDKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict); 
				dict.TryGetFloat(SPEEDKey, out _SPEED);
			}
		public void Reset_ANGLESPEED()
			{
				GDEDataManager.ResetToDefault( _key,ANGLESPEEDKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict); 
				dict.TryGetFloat(ANGLESPEEDKey, out _ANGLESPEED);
			}
		
		public void Reset_HP()
			{
				GDEDataManager.ResetToDefault( _key,HPKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict);
				dict.TryGetIntList(HPKey, out HP);
			}
		public void Reset_EasyHP()
			{
				GDEDataManager.ResetToDefault( _key,EasyHPKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict);
				dict.TryGetIntList(EasyHPKey, out EasyHP);
			}
		public void Reset_HardHP()
			{
				GDEDataManager.ResetToDefault( _key,HardHPKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict);
				dict.TryGetIntList(HardHPKey, out HardHP);
			}
		
		
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key,HPKey);
			GDEDataManager.ResetToDefault( _key,SPEEDKey);
			GDEDataManager.ResetToDefault( _key,ANGLESPEEDKey);
			GDEDataManager.ResetToDefault( _key,SCOREKey);
			GDEDataManager.ResetToDefault( _key,BOSSSUPPLYBULLETKey);
			GDEDataManager.ResetToDefault( _key,BOSSSUPPLYGEMKey);
			GDEDataManager.ResetToDefault( _key,EasyHPKey);
			GDEDataManager.ResetToDefault( _key,HardHPKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict); 
			LoadFromDict(_key, dict);
		}
		
		
		
	}
}
