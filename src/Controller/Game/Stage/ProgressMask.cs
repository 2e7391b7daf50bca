/*
 * Mask sprite inside the clipped progress panel; ProgressClip keeps it visible and sizes its clip
 * region by it.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Game.Stage
{
	public class ProgressMask : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(0, 0, -20);
				atlasName = "GameStage";
				imageName = "img_progress_mask";
				return true;
			};
			
			base.Prepare();
		}
	}
}
