/*
 * Reads the game_picture_setting JSON resource once, in the constructor, into per-map lookups
 * keyed by map number. Each map gets one title picture, ordered prologue and epilogue picture
 * lists, and intermission picture lists keyed by stage number. Every picture is parsed the same
 * way: its voice_list becomes VoiceSetting objects, and their padded durations are summed into the
 * PictureSetting total. Lists keep the order they have in the file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Model
{
	public class GamePictureSetting
	{
		public Dictionary<int, PictureSetting> titlePictureSettingDictionary = new Dictionary<int, PictureSetting>();
		public Dictionary<int, List<PictureSetting>> prologuePictureSettingListDictionary = new Dictionary<int, List<PictureSetting>>();
		public Dictionary<int, List<PictureSetting>> epiloguePictureSettingListDictionary = new Dictionary<int, List<PictureSetting>>();
		/// <summary>
		/// The outer key is the map number and the inner key is the intermission's stage_number.
		/// </summary>
		public Dictionary<int, Dictionary<int, List<PictureSetting>>> intermissionPictureSettingListDictionaryDictionary = new Dictionary<int, Dictionary<int, List<PictureSetting>>>();

		public GamePictureSetting ()
		{
			LoadGamePictureSetting ();			
		}
		
		private void LoadGamePictureSetting ()
		{
			// These locals are reused across maps and sections. Each list is recreated before use,
			// so no picture shares a voice list with another.
			int mapNumber;
			int stageNumber;
			int pictureIndex;
			List<PictureSetting> _prologueList;
			List<PictureSetting> _epilogueList;
			Dictionary<int, List<PictureSetting>> _intermissionList;
			List<PictureSetting> _pictureList;
			List<VoiceSetting> _voiceList;
			int _voiceIndex;
			float _second;
			float _totalSecond;

			// Resources.Load returns null if the asset is absent, and the as cast also yields null
			// for a non-text asset, so reading text would then throw.
			TextAsset textAsset = Resources.Load ("JSONs/game_picture_setting") as TextAsset;
			IDictionary root = Json.Deserialize (textAsset.text) as IDictionary;
			IList mapList = root ["map_list"] as IList;
			foreach (IDictionary mapDictionary in mapList) 
			{
				// string.Format turns the boxed JSON value into text first. It and the Parse calls
				// both use the current culture, so decimal text round-trips.
				mapNumber = int.Parse(string.Format("{0}", mapDictionary["map_number"]));
				_prologueList = new List<PictureSetting> ();
				_epilogueList = new List<PictureSetting> ();
				_intermissionList = new Dictionary<int, List<PictureSetting>> ();
				// title
				IDictionary titleDictionary = mapDictionary["title"] as IDictionary;
				IDictionary _title_pictureDictionary = titleDictionary["picture"] as IDictionary;
				_voiceList = new List<VoiceSetting>();
				pictureIndex = int.Parse(string.Format("{0}", _title_pictureDictionary["index"]));
				_totalSecond = 0.0f;
				IList _title_voiceList = _title_pictureDictionary["voice_list"] as IList;
				foreach (IDictionary voiceDictionary in _title_voiceList)
				{
					_voiceIndex = int.Parse(string.Format("{0}", voiceDictionary["index"]));
					// Every voice gets half a second added before it is stored and summed. Voices
					// of 2.0 and 3.5 seconds become 2.5 and 4.0, giving a picture total of 6.5.
					_second = float.Parse(string.Format("{0}", voiceDictionary["second"])) + 0.5f;
					_totalSecond += _second;
					_voiceList.Add(new VoiceSetting(mapNumber, _voiceIndex, _second));
				}
				// The title is a single picture per map, so it goes straight into its own
				// dictionary rather than into a list.
				titlePictureSettingDictionary.Add(mapNumber, new PictureSetting(mapNumber, pictureIndex, _totalSecond, _voiceList));
				// prologue
				IDictionary prologueDictionary = mapDictionary["prologue"] as IDictionary;
				IList loadPrologueList = prologueDictionary["picture_list"] as IList;
				foreach (IDictionary loadPrologueDictionary in loadPrologueList)
				{
					_voiceList = new List<VoiceSetting>();
					pictureIndex = int.Parse(string.Format("{0}", loadPrologueDictionary["index"]));
					_totalSecond = 0.0f;
					IList prologve_voiceList = loadPrologueDictionary["voice_list"] as IList;
					foreach (IDictionary voiceDictionary in prologve_voiceList)
					{
						_voiceIndex = int.Parse(string.Format("{0}", voiceDictionary["index"]));
						_second = float.Parse(string.Format("{0}", voiceDictionary["second"])) + 0.5f;
						_totalSecond += _second;
						_voiceList.Add(new VoiceSetting(mapNumber, _voiceIndex, _second));
					}
					// A prologue with no pictures still adds an empty list for the map. An empty
					// voice_list gives a picture total of zero.
					_prologueList.Add(new PictureSetting(mapNumber, pictureIndex, _totalSecond, _voiceList));
				}
				prologuePictureSettingListDictionary.Add(mapNumber, _prologueList);
				// epilogue
				IDictionary epilogueDictionary = mapDictionary["epilogue"] as IDictionary;
				// Epilogue parsing repeats the prologue steps against the epilogue section.
				IList loadEpilogueList = epilogueDictionary["picture_list"] as IList;
				foreach (IDictionary loadEpilogueDictionary in loadEpilogueList)
				{
					_voiceList = new List<VoiceSetting>();
					pictureIndex = int.Parse(string.Format("{0}", loadEpilogueDictionary["index"]));
					_totalSecond = 0.0f;
					IList epilogue_voiceList = loadEpilogueDictionary["voice_list"] as IList;
					foreach (IDictionary voiceDictionary in epilogue_voiceList)
					{
						_voiceIndex = int.Parse(string.Format("{0}", voiceDictionary["index"]));
						_second = float.Parse(string.Format("{0}", voiceDictionary["second"])) + 0.5f;
						_totalSecond += _second;
						_voiceList.Add(new VoiceSetting(mapNumber, _voiceIndex, _second));
					}
					_epilogueList.Add(new PictureSetting(mapNumber, pictureIndex, _totalSecond, _voiceList));
				}
				epiloguePictureSettingListDictionary.Add(mapNumber, _epilogueList);
				// intermission
				IList intermissionList = mapDictionary["intermission_list"] as IList;
				foreach (IDictionary intermissionDictionary in intermissionList)
				{
					stageNumber = int.Parse(string.Format("{0}", intermissionDictionary["stage_number"]));
					_pictureList = new List<PictureSetting>();
					IList pictureList = intermissionDictionary["picture_list"] as IList;
					foreach (IDictionary pictureDictionary in pictureList)
					{
						_voiceList = new List<VoiceSetting>();
						pictureIndex = int.Parse(string.Format("{0}", pictureDictionary["index"]));
						_totalSecond = 0.0f;
						IList intermission_voiceList = pictureDictionary["voice_list"] as IList;
						foreach (IDictionary voiceDictionary in intermission_voiceList)
						{
							_voiceIndex = int.Parse(string.Format("{0}", voiceDictionary["index"]));
							_second = float.Parse(string.Format("{0}", voiceDictionary["second"])) + 0.5f;
							_totalSecond += _second;
							// Voices inside intermissions are still tagged with the map number,
							// not the stage number.
							_voiceList.Add(new VoiceSetting(mapNumber, _voiceIndex, _second));
						}
						_pictureList.Add(new PictureSetting(mapNumber, pictureIndex, _totalSecond, _voiceList));
					}
					// A repeated stage_number within one map throws ArgumentException here, as
					// does a repeated map_number at the outer Adds.
					_intermissionList.Add(stageNumber, _pictureList);
				}
				intermissionPictureSettingListDictionaryDictionary.Add(mapNumber, _intermissionList);
			}
		}
	}
}
