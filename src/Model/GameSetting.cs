/*
 * Builds the game configuration from three JSON resources, which the constructor loads in order.
 * game_setting gives maps with their stages and minos, mark_setting gives the marks per map, and
 * monument_setting gives the monuments per map. Every outer dictionary is keyed by the map's
 * number field and every inner one by the entry's number. While reading stages, it also collects
 * each distinct mino design into designList in first-seen order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Model
{
	public class GameSetting
	{
		public Dictionary<int, MapSetting> mapSettingDictionary = new Dictionary<int, MapSetting>();
		public Dictionary<int, Dictionary<int, MarkSetting>> markSettingDictionaryDictionary = new Dictionary<int, Dictionary<int, MarkSetting>>();
		public Dictionary<int, Dictionary<int, MonumentSetting>> monumentSettingDictionaryDictionary = new Dictionary<int, Dictionary<int, MonumentSetting>>();
		public List<MinoSetting.Design> designList = new List<MinoSetting.Design>();

		public GameSetting ()
		{
			LoadGameSetting();
			// The three loaders are independent: each reads its own file and fills its own
			// dictionaries.
			LoadMarkSetting();
			LoadMonumentSetting();
		}

		private void LoadGameSetting ()
		{
			// Resources.Load takes a path relative to a Resources folder, without extension. A
			// missing asset gives null, and the read of text then throws.
			TextAsset textAsset = Resources.Load ("JSONs/game_setting") as TextAsset;
			IDictionary root = Json.Deserialize (textAsset.text) as IDictionary;
			IList mapList = root ["map_list"] as IList;
			foreach (IDictionary mapDictionary in mapList) 
			{
				IList stageList = mapDictionary ["stage_list"] as IList;
				Dictionary<int, StageSetting> _stageSettingDictionary = new Dictionary<int, StageSetting> ();
				foreach (IDictionary stageDictionary in stageList) 
				{
					// Contains compares enum values, so the list holds each design once.
					// Enum.Parse is case-sensitive here and throws ArgumentException for a name
					// that is not in MinoSetting.Design.
					if (!designList.Contains((MinoSetting.Design)System.Enum.Parse(typeof(MinoSetting.Design), (string)stageDictionary["design"])))
					{
						designList.Add((MinoSetting.Design)System.Enum.Parse(typeof(MinoSetting.Design), (string)stageDictionary["design"]));
					}
					IList minoList = stageDictionary ["mino_list"] as IList;
					List<MinoSetting> _minoSettingDictionary = new List<MinoSetting> ();
					// Orientation numbers are prefixed with DEG before parsing, so an orientation
					// of 90 must match a DEG90 member.
					foreach (IDictionary minoDictionary in minoList) 
					{
						// Every mino in a stage takes the stage's design rather than one of its
						// own.
						_minoSettingDictionary.Add (new MinoSetting (
							(MinoSetting.Design)System.Enum.Parse (typeof(MinoSetting.Design), (string)stageDictionary ["design"]), 
							(MinoSetting.Character)System.Enum.Parse (typeof(MinoSetting.Character), (string)minoDictionary ["character"]), 
							(MinoSetting.Orientation)System.Enum.Parse (typeof(MinoSetting.Orientation), string.Format ("DEG{0}", minoDictionary ["orientation"]))));
					}
					// The stage number is parsed twice, once as the key and once for the
					// StageSetting. Duplicate numbers within a map make Add throw.
					_stageSettingDictionary.Add (int.Parse (string.Format ("{0}", stageDictionary ["number"])), new StageSetting (
						int.Parse (string.Format ("{0}", stageDictionary ["number"])),
						(MinoSetting.Design)System.Enum.Parse (typeof(MinoSetting.Design), (string)stageDictionary ["design"]),
						int.Parse (string.Format ("{0}", stageDictionary ["line_count"])),
						(StageSetting.DummyRatio)System.Enum.Parse (typeof(StageSetting.DummyRatio), (string)stageDictionary ["dummy_ratio"]),
						(StageSetting.TimeLimit)System.Enum.Parse (typeof(StageSetting.TimeLimit), (string)stageDictionary ["time_limit"]),
						_minoSettingDictionary));
				}
				IDictionary _mapTitle = mapDictionary["title"] as IDictionary;
				IDictionary _mapTitle_position = _mapTitle["position"] as IDictionary;
				IDictionary _mapKing = mapDictionary["king"] as IDictionary;
				IDictionary _mapKing_position = _mapKing["position"] as IDictionary;
				// Title and king positions are built as Vector3 and cast to Vector2, which keeps x
				// and y. The map enum comes from the map name string.
				mapSettingDictionary.Add (int.Parse (string.Format ("{0}", mapDictionary ["number"])), new MapSetting (
					int.Parse (string.Format ("{0}", mapDictionary ["number"])),
					(MapSetting.Map)System.Enum.Parse (typeof(MapSetting.Map), (string)mapDictionary ["map"]),
					new MapTitleSetting ((Vector2)new Vector3(float.Parse(string.Format("{0}", _mapTitle_position["x"])), float.Parse(string.Format("{0}", _mapTitle_position["y"])))),
					new MapKingSetting ((Vector2)new Vector3(float.Parse(string.Format("{0}", _mapKing_position["x"])), float.Parse(string.Format("{0}", _mapKing_position["y"])))),
					_stageSettingDictionary));
			}
		}

		/// <summary>
		/// Marks are keyed by their number within each map. The map number here comes from
		/// mark_setting, and nothing checks that it matches a map in game_setting.
		/// </summary>
		private void LoadMarkSetting ()
		{
			TextAsset textAsset = Resources.Load ("JSONs/mark_setting") as TextAsset;
			IDictionary root = Json.Deserialize (textAsset.text) as IDictionary;
			IList mapList = root ["map_list"] as IList;
			foreach (IDictionary mapDictionary in mapList) 
			{
				IList markList = mapDictionary ["mark_list"] as IList;
				Dictionary<int, MarkSetting> _markSettingDictionary = new Dictionary<int, MarkSetting> ();
				foreach (IDictionary markDictionary in markList) 
				{
					IDictionary _mark_position = markDictionary["position"] as IDictionary;
					_markSettingDictionary.Add (int.Parse (string.Format ("{0}", markDictionary ["number"])), new MarkSetting (
						int.Parse (string.Format ("{0}", markDictionary ["number"])),
						(MarkSetting.Mark)System.Enum.Parse (typeof(MarkSetting.Mark), (string)markDictionary ["mark"]),
						new Vector2(float.Parse(string.Format("{0}", _mark_position["x"])), float.Parse(string.Format("{0}", _mark_position["y"])))));
				}
				markSettingDictionaryDictionary.Add (
					int.Parse (string.Format ("{0}", mapDictionary ["number"])),
					_markSettingDictionary);
			}
		}

		/// <summary>
		/// Monuments have the same shape as marks, with an image name in place of a mark enum.
		/// </summary>
		private void LoadMonumentSetting ()
		{
			TextAsset textAsset = Resources.Load ("JSONs/monument_setting") as TextAsset;
			IDictionary root = Json.Deserialize (textAsset.text) as IDictionary;
			IList mapList = root ["map_list"] as IList;
			foreach (IDictionary mapDictionary in mapList) 
			{
				IList monumentList = mapDictionary ["monument_list"] as IList;
				Dictionary<int, MonumentSetting> _monumentSettingDictionary = new Dictionary<int, MonumentSetting> ();
				foreach (IDictionary monumentDictionary in monumentList) 
				{
					IDictionary _monument_position = monumentDictionary["position"] as IDictionary;
					_monumentSettingDictionary.Add (int.Parse (string.Format ("{0}", monumentDictionary ["number"])), new MonumentSetting (
						int.Parse (string.Format ("{0}", monumentDictionary ["number"])),
						(string)monumentDictionary ["image"],
						new Vector2(float.Parse(string.Format("{0}", _monument_position["x"])), float.Parse(string.Format("{0}", _monument_position["y"])))));
				}
				monumentSettingDictionaryDictionary.Add (
					int.Parse (string.Format ("{0}", mapDictionary ["number"])),
					_monumentSettingDictionary);
			}
		}
	}
	/// <summary>
	/// Holds only the king's position for a map, as read in LoadGameSetting.
	/// </summary>
	public class MapKingSetting
	{
		public Vector2 position;

		public MapKingSetting (Vector2 position)
		{
			this.position = position;
		}
	}
}
