/*
 * Intro shown before a map-5 stage starts: Prepare adds a background, and Perform runs a timed
 * sequence of an invisible BlackOut, the start voice and the two text sprites before destroying
 * its own object. Stage polls its ready field until it becomes null, so that destruction is what
 * lets the stage begin conveying.
 */
using UnityEngine;
using System.Collections;
using ZennoVik;

namespace Controller.Game.Stage
{
	public class Ready : ZennoVik.Component.Base, IBase
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(0, 0, -150);
				scale = Vector3.one;
                Instantiate<ReadyBackground>();
				return true;
			};
			
			base.Prepare();
		}
		
		public override System.Collections.IEnumerator Perform ()
		{
			yield return StartCoroutine(base.Perform());
			
			BlackOut blackOut = Instantiate<BlackOut>();
			blackOut.position = new Vector3(0, 0, 0);
			blackOut.alpha = 0f;
			yield return new WaitForSeconds(1.0f);
			
			// Waits frame by frame until the voice clip is loaded, so the voice and the first text
			// start together; a clip that never loads keeps the sequence here.
			while (!ResourceLoader.instance.IsReadyAudioClip(ResourceInformation.AudioClipType.Voice, "Stage/05_start"))
			{
				yield return 0;
			}
			ResourceLoader.instance.PlayVoice("Stage/05_start");
			Instantiate<ReadyText01>();
			yield return new WaitForSeconds(1.0f);
			Instantiate<ReadyText02>();
			yield return new WaitForSeconds(1.0f);
			
			// The object outlives the texts until the voice finishes, and this also holds back
			// Stage, which waits for this object to be gone.
			while (ResourceLoader.instance.isPlayingVoice())
			{
				yield return 0;
			}
			Destroy(gameObject);
			yield break;
		}
	}
}
