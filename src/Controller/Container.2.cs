/*
 * Builds the map screen. Prepare loads the root's data, lists the numbered map texture and
 * atlases, logs the view, and registers Escape to return to the main menu, but only while the
 * curtain is open. Perform then spawns the background, the advert banner and the map, hands the
 * map the root's settings, and finally marks the container as performed.
 */
using System.Collections;
using System.Collections.Generic;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Component.Anchor;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class Container : ZennoVik.Component.Container, IBase
			{
				/// <summary>
				/// Kept so that AdvertiseButtonClose can reach the banner through Container().
				/// </summary>
				public AdBanner advertiseBanner;
				public Map map;

				public enum State
				{
					/// <summary>
					/// Numbering starts at 1, so a default value of 0 matches none of the states.
					/// </summary>
					Normal = 1,
					Effecting
				}

				public Container.State state;
				public bool isStageSelected;

				public Container () {}

				public override void Prepare()
				{
					prepareDelegate +=
						() =>
					{
						this.Root().LoadData();

						List<string> _ = new List<string> ();

						// For example, map number 3 gives the texture "Map/img_03" and the atlas
						// "Map03".
						_.Add(string.Format("Map/img_{0:D2}", this.Root().mapSetting.number));

						prepareTextureList = _;

						ResourceLoader.instance.PrepareAtlas("MapCommon");
						ResourceLoader.instance.PrepareAtlas(string.Format("Map{0:D2}", this.Root().mapSetting.number));

						FlurryManager.logEvent(StringExtension.Sprintf("View:Map:{0:D2}", new object[] { this.Root().mapSetting.number }));

						this.Root().keyEventManager.RegisterKeyUpEvent(this, UnityEngine.KeyCode.Escape, 
						                                          ()=>
						{
							// While the curtain is closed, Escape is still consumed by returning
							// true, but nothing happens.
							if(false == this.Root().containerGameCurtain.isOpend)
							{
								return true;
							}
							
							this.Root().ShowWaitTexture();
							this.Root().HideCurtain();
							this.Root().ToggleContainer<Controller.Menu.Main.Container, Container>(true, false);

							return true;
						});

						return true;
					};
	
					base.Prepare();
				}

				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());

					Instantiate<Background>();

					advertiseBanner = Instantiate<AdBanner>();

					map = Instantiate<Map>();
					map.name = "map";

					map.setting = this.Root().mapSetting;
					// isFirst is true while the prologue has not been seen.
					map.isFirst = !this.Root().alreadySeenPrologue;

					map.markSettingDictionary = this.Root().markSettingDictionary;
					map.monumentSettingDictionary = this.Root().monumentSettingDictionary;

					// Set only after every child has been created.
					performed = true;
				}
			}
		}
	}
}
