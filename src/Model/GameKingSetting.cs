/*
 * Loads the king image and voice table from the game_king_setting JSON resource when
 * GameKingSetting is constructed. It builds one GameKingImageSetting per king entry, keyed by its
 * image name, each holding its GameKingVoiceSetting list in file order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Model
{
	public class GameKingImageSetting
	{
		public string image;
		public List<GameKingVoiceSetting> gameKingVoiceSettingList;
		
		public GameKingImageSetting (string image, List<GameKingVoiceSetting> gameKingVoiceSettingList)
		{
			this.image = image;
			this.gameKingVoiceSettingList = gameKingVoiceSettingList;
		}
	}

	public class GameKingSetting
	{
		public Dictionary<string, GameKingImageSetting> gameKingImageSettingDictionary = new Dictionary<string, GameKingImageSetting>();
		
		public GameKingSetting ()
		{
			TextAsset textAsset = Resources.Load("JSONs/game_king_setting") as TextAsset;
			IDictionary root = Json.Deserialize(textAsset.text) as IDictionary;
			IList kingList = root["king_list"] as IList;
			List<GameKingVoiceSetting> gameKingVoiceSettingList;
			IList voiceList;
			foreach (IDictionary kingDictionary in kingList)
			{
				voiceList = kingDictionary["voice_list"] as IList;
				gameKingVoiceSettingList = new List<GameKingVoiceSetting> ();
				foreach (IDictionary voiceDictionary in voiceList)
				{
					// Values are formatted to text first, so int.Parse and float.Parse accept
					// whatever boxed number the deserializer returns.
					gameKingVoiceSettingList.Add (new GameKingVoiceSetting (
						int.Parse(string.Format("{0}", voiceDictionary["index"])),
						float.Parse(string.Format("{0}", voiceDictionary["second"]))));
				}
				// The image name serves as both key and stored value. A repeated image name makes
				// Dictionary.Add throw ArgumentException.
				gameKingImageSettingDictionary.Add (
					(string)kingDictionary["image"],
					new GameKingImageSetting ((string)kingDictionary["image"], gameKingVoiceSettingList));
			}
		}
	}

	public class GameKingVoiceSetting
	{
		public int index;
		public float second;

		public GameKingVoiceSetting (int index, float second)
		{
			this.index = index;
			this.second = second;
		}

		public string CreateFileName ()
		{
			// Pads the index to at least two digits: 3 gives Game/King/03, while 123 gives
			// Game/King/123.
			return string.Format ("Game/King/{0:D2}", index);
		}
	}
}
