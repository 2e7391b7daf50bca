/*
 * Shows a picture image whose file name comes from its PictureSetting and plays that picture's
 * voice clips in sequence. Prepare sets the image name inside the prepare delegate, runs the base
 * preparation, then starts LoadVoice. LoadVoice sets isVoiceComplete once every clip has finished,
 * so other code can poll that flag. Remove slides the image off to the left while fading it out,
 * then destroys it.
 */
using UnityEngine;
using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using Model;

namespace Controller.Game.Picture {
	public class PictureImage : ZennoVik.Component.Texture, IBase {
		public PictureSetting pictureSetting;
		public int currentMapNumber;
		public bool isVoiceComplete;

		public override void Prepare() {
			prepareDelegate += delegate() {
				imageName = pictureSetting.CreateFileName();
				return true;
			};
			base.Prepare();

			StartCoroutine("LoadVoice");
		}

		/// <summary>
		/// Waits 1 second, then for each voice setting plays a clip built from the map and voice
		/// numbers, e.g. map 3 and index 1 give "Picture/03_01". After each clip it waits that
		/// setting's seconds, then polls each frame until no voice is playing, so clips never
		/// overlap. With an empty list the flag is set after the first second.
		/// </summary>
		public IEnumerator LoadVoice() {
			yield return new WaitForSeconds(1.0f);

			foreach(var voiceSetting in pictureSetting.voiceSettingList) {
				ZennoVik.ResourceLoader.instance.PlayVoice(string.Format("Picture/{0:D2}_{1:D2}", currentMapNumber, voiceSetting.index));
				yield return new WaitForSeconds(voiceSetting.second);
				for (;ZennoVik.ResourceLoader.instance.isPlayingVoice();) {
					yield return 0;
				}
			}

			isVoiceComplete = true;
		}

		/// <summary>
		/// Both tweens run for 0.5 seconds at the same time: a slide from x 0 to -1520 and a fade
		/// from opaque to clear.
		/// </summary>
		public void Remove() {
			var positionX = gameObject.AddComponentOnce<ZennoVik.Tween.PositionX>();
			positionX.from = 0.0f;
			positionX.to = -1520.0f;
			positionX.duration = 0.5f;
			positionX.Run();

			var alpha = gameObject.AddComponentOnce<ZennoVik.Tween.Alpha>();
			alpha.from = 1.0f;
			alpha.to = 0.0f;
			alpha.duration = 0.5f;
			// The object is destroyed 0.5 seconds after the fade ends, about one second after
			// Remove is called.
			alpha.onCompleteCallback = delegate () {
				Object.Destroy(gameObject, 0.5f);
			};
			alpha.Run();
		}
	}
}
