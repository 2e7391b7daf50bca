/*
 * Second ready text sprite, placed 300 units right of centre and shown one second after the first.
 */
using UnityEngine;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
	public class ReadyText02 : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(300f, 0, -1f);
				atlasName = "GameStage";
				imageName = "img_ready_text_02";
				return true;
			};
			
			base.Prepare();
		}
	}
}
