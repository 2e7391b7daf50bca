/*
 * Holds one map's parsed configuration: its number, which Map it is, its title and king placement,
 * and its stages keyed by stage number.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Model
{
	public class MapSetting
	{
		public enum Map
		{
			/// <summary>
			/// Values start at 1. The JSON gives the name, which Enum.Parse maps to these members.
			/// </summary>
			TOWN = 1,
			PARK = 2,
			THIEVES = 3,
			STATUE = 4,
			KNIGHTS = 5,
		}
		public int number;
		public Map map;
		public MapTitleSetting mapTitleSetting;
		public MapKingSetting mapKingSetting;
		public Dictionary<int, StageSetting> stageSettingDictionary = new Dictionary<int, StageSetting>();

		public MapSetting (int number, Map map, MapTitleSetting mapTitleSetting, MapKingSetting mapKingSetting, Dictionary<int, StageSetting> stageSettingDictionary)
		{
			this.number = number;
			this.map = map;
			this.mapTitleSetting = mapTitleSetting;
			this.mapKingSetting = mapKingSetting;
			this.stageSettingDictionary = stageSettingDictionary;
		}
	}
	public class MapTitleSetting
	{
		public Vector2 position;
		
		public MapTitleSetting (Vector2 position)
		{
			this.position = position;
		}
	}
}
