/*
 * Builds the map screen while it is prepared: background picture, title, an optional king, and one
 * Mark per mark setting, each flagged cleared or current from the root's cleared stage number.
 * Monuments are made for setting 0 and for each cleared mark that has a monument setting. The map
 * number then picks extra content: attractions that mirror the monuments, a chandelier with jails,
 * or hidden monuments. All of this is queued on prepareDelegate before base.Prepare() is called.
 * Perform waits for the base Perform and then hides the wait texture.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Utility.Sequence;
using ZennoVik.Tween;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Model;
using Controller.Main;

namespace Controller.Game.Map
{
	public class Map : MapAbstractPanel
	{
		public Dictionary<int, Mark> markList = new Dictionary<int, Mark>();
		public MapPicture mapPicture;
		public MapTitle mapTitle;
		public MapKing mapKing;
		public Chandelier chandelier;
		public Dictionary<int, Monument> monumentList = new Dictionary<int, Monument>();
		public Dictionary<int, Jail> jailList = new Dictionary<int, Jail>();
        public Dictionary<int, Attraction> attractionList = new Dictionary<int, Attraction>();
        public Dictionary<int, MarkSetting> markSettingDictionary = new Dictionary<int, MarkSetting>();
		public Dictionary<int, MonumentSetting> monumentSettingDictionary = new Dictionary<int, MonumentSetting>();
		public ButtonBack buttonBack;
		public ButtonNext buttonNext;
		/// <summary>
		/// When true, a MapKing is created and marks get neither the cleared nor the current flag,
		/// so all of them draw as locked.
		/// </summary>
		public bool isFirst;
		
		#region Perform
		
		public override void Prepare()
		{
			prepareDelegate += 	() =>
			{
				mapPicture = this.Instantiate<MapPicture>();
				mapPicture.setting = setting;

				mapTitle = this.Instantiate<MapTitle>();
				mapTitle.setting = setting;
				
				if(isFirst)
				{
					mapKing = this.Instantiate<MapKing>();
					mapKing.setting = setting;
				}
				
				// Key 0 must exist in monumentSettingDictionary, or the indexer throws
				// KeyNotFoundException; this monument is created whatever the player's progress.
				MonumentSetting monumentSettingForFirstFlag = this.monumentSettingDictionary[0];
				Monument monumentForFirstFlag = this.Instantiate<Monument>();
				monumentForFirstFlag.name = "monument_" + monumentSettingForFirstFlag.image;
                monumentForFirstFlag.setting = monumentSettingForFirstFlag;
                monumentForFirstFlag.mapSetting = this.setting;
				// Dictionary.Add throws on a duplicate key, so no later monument setting may reuse
				// number 0.
				monumentList.Add(monumentSettingForFirstFlag.number, monumentForFirstFlag);
				
				foreach (KeyValuePair<int, MarkSetting> pair in this.markSettingDictionary)
				{
					MarkSetting markSetting = pair.Value;
					
					Mark mark = this.Instantiate<Mark>();
					mark.setting = markSetting;
					mark.mapSetting = this.setting;

					// Example: with clearedStageNumber 3, marks 1 to 3 are cleared, mark 4 is
					// current and the rest stay locked.
					if(!isFirst)
					{
						if(markSetting.number <= this.Root().clearedStageNumber)
						{
							mark.isCleared = true;
						}
						if(markSetting.number == this.Root().clearedStageNumber + 1)
						{
							mark.isCurrent = true;
						}
					}
					
					markList.Add(markSetting.number, mark);
					
					// バッジ描画
					if(markSetting.number <= this.Root().clearedStageNumber)
					{
                        if (this.monumentSettingDictionary.ContainsKey(markSetting.number))
						{
							MonumentSetting monumentSetting = this.monumentSettingDictionary[markSetting.number];
							
							Monument monument = this.Instantiate<Monument>();
							monument.setting = monumentSetting;
                            monument.mapSetting = this.setting;
							monumentList.Add(monumentSetting.number, monument);
						
						}
					}
				}

                switch (setting.number)
                {
                    // Map 2: one Attraction per created monument except key 0, copying the
                    // monument's number and image, so attractions follow cleared stages.
                    case 2:
			            foreach (KeyValuePair<int, Monument> pair in this.monumentList) {
                            if (pair.Key == 0) {
                                continue;
                            }
                            Attraction attraction = this.Instantiate<Attraction>();
                            attraction.setting = setting;
                            attraction.number = pair.Value.setting.number;
                            attraction.image = pair.Value.setting.image;
                            attractionList.Add(pair.Key, attraction);
                        }
                        break;
                    case 3:
                        this.chandelier = this.Instantiate<Chandelier>();
                        this.chandelier.setting = setting;

			            // Map 3: one Jail per monument setting except key 0, and a jail counts as
			            // cleared only if its monument was created above.
			            foreach (KeyValuePair<int, MonumentSetting> pair in this.monumentSettingDictionary) {
                            if (pair.Key == 0) {
                                continue;
                            }
                            Jail jail = this.Instantiate<Jail>();
                            jail.setting = setting;
                            jail.number = pair.Key;
                            if (this.monumentList.ContainsKey(pair.Key)) {
                                jail.isCleared = true;
                            }
                            jailList.Add(pair.Key, jail);
                        }
                        break;
                    case 4:
                        int count = 0;
                        // Map 4: hides every monument but the last one in enumeration order.
                        // Example with 3 monuments in Normal state: counts 1 and 2 are hidden,
                        // count 3 is skipped and stays visible; in Effecting state all three are
                        // hidden.
                        foreach (KeyValuePair<int, Monument> pair in monumentList) {
                            ++count;
                            if (count >= monumentList.Count && this.Container().state != Container.State.Effecting) continue;
                            pair.Value.gameObject.SetActive(false);
                        }
                        break;

                }
				
				// The back button and the opening sound and voice appear only in the Normal state.
				if (this.Container().state == Container.State.Normal)
				{
					buttonBack = this.Container().Instantiate<ButtonBack>(Anchor.Side.TopLeft);
					ResourceLoader.instance.PlaySE("map_open");
					ResourceLoader.instance.PlayVoice("Map/choice");
				}
				
				return true;
			};
			
			base.Prepare();
		}
		
		public override IEnumerator Perform()
		{
            yield return StartCoroutine(base.Perform());
            
            this.Root().HideWaitTexture();
		}
			
        /// <summary>
        /// Anchors a ButtonNext at the container's bottom right and keeps it in buttonNext.
        /// </summary>
        public void LoadButtonNext()
		{
			this.buttonNext = this.Container().Instantiate<ButtonNext>(Anchor.Side.BottomRight);
		}
		#endregion
	}
}
