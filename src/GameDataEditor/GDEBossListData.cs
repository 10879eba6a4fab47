using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace GameDataEditor
{
	public class GDEBossListData : IGDEData
	 {
		public GDEBossListData( )
		{
			_key = string.Empty;
		}
		
		public GDEBossListData( string key )
		{
			_key = key;
		}
		
		public List<GDEBossEnemyData> BossEnemyData;
		private static string BossEnemyDataKey = "BossEnemyData";
		
		
		
		
		
		
		public void Set_BossEnemyData()
			{
				GDEDataManager.SetCustomList<GDEBossEnemyData>(_key+"_"+BossEnemyDataKey, BossEnemyData);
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
				dict.TryGetCustomList(BossEnemyDataKey, out BossEnemyData);
				LoadFromSavedData( dataKey );
			}
		}
		
		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			BossEnemyData = GDEDataManager.GetCustomList<GDEBossEnemyData>( _key+"_"+BossEnemyDataKey, BossEnemyData);
		}
		
		
		public void Reset_BossEnemyData()
			{
				GDEDataManager.ResetToDefault( _key,BossEnemyDataKey);
				Dictionary<string, object> dict;
				GDEDataManager.Get( _key, out dict);
				dict.TryGetCustomList(BossEnemyDataKey, out BossEnemyData);
				BossEnemyData = GDEDataManager.GetCustomList<GDEBossEnemyData>( _key+"_"+BossEnemyDataKey, BossEnemyData);
				BossEnemyData.ForEach(x => x.ResetAll());
			}
		
		
		
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key,BossEnemyDataKey);
			Reset_BossEnemyData();

			Dictionary<string, object> dict;
			GDEDataManager.Get( _key, out dict); 
			LoadFromDict(_key, dict);
		}
		
		
	}
}
