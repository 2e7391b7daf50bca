/*
 * Reads map_stage_relation_setting once, in the constructor. It expands each map's inclusive
 * from–to stage range into lookups in both directions, and keeps the raw bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Model
{
	public class MapStageRelationSetting
	{
		public Dictionary<int, Dictionary<string, int>> rangeDictionary = new Dictionary<int, Dictionary<string, int>>();
		public Dictionary<int, List<int>> mapStageRelation = new Dictionary<int, List<int>>();
		public Dictionary<int, int> stageMapRelation = new Dictionary<int, int>();
		
		public MapStageRelationSetting ()
		{
			LoadMapStageRelationSetting();
		}
		
		private void LoadMapStageRelationSetting ()
		{
			TextAsset textAsset = Resources.Load ("JSONs/map_stage_relation_setting") as TextAsset;
			IDictionary root = Json.Deserialize (textAsset.text) as IDictionary;
			IList mapList = root ["map_list"] as IList;
			foreach (IDictionary mapDictionary in mapList) 
			{
				int mapNumber;
				int fromNumber;
				int toNumber;
					
				mapNumber = int.Parse (string.Format ("{0}", mapDictionary ["number"]));
				IDictionary rangeDictionary = mapDictionary["stage_number_range"] as IDictionary;
				fromNumber = int.Parse (string.Format ("{0}", rangeDictionary ["from"]));
				toNumber = int.Parse (string.Format ("{0}", rangeDictionary ["to"]));
				List<int> _stageNumberList = new List<int> ();
				// Both ends are included: a range from 11 to 20 yields ten stages. If to is less
				// than from, the map gets an empty list.
				for(int _stageNumber = fromNumber;_stageNumber <= toNumber;_stageNumber++)
				{
					_stageNumberList.Add(_stageNumber);
					// A stage number covered by two maps makes Add throw ArgumentException, so
					// ranges must not overlap.
					this.stageMapRelation.Add(_stageNumber, mapNumber);
				}
				this.mapStageRelation.Add(mapNumber, _stageNumberList);
				// The bounds are kept under the keys from and to for each map number.
				Dictionary<string, int> _rangeDictionary = new Dictionary<string, int>();
				_rangeDictionary.Add("from", fromNumber);
				_rangeDictionary.Add("to", toNumber);
				this.rangeDictionary.Add(mapNumber, _rangeDictionary);
			}
		}
	}
}
