/*
 * First ready text sprite, placed 300 units left of the Ready centre and shown as the start voice
 * begins.
 */
using UnityEngine;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
	public class ReadyText01 : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(-300f, 0, -1f);
				atlasName = "GameStage";
				imageName = "img_ready_text_01";
				return true;
			};
			
			base.Prepare();
		}
	}
}
