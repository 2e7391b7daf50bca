/*
 * Static background sprite of the time-limit bar, drawn at the bar's origin from the GameStage
 * atlas.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Game.Stage
{
	public class ProgressBase : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(0, 0, 0);
				atlasName = "GameStage";
				imageName = "img_progress_base";
				return true;
			};
			
			base.Prepare();
		}
	}
}
