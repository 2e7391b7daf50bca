/*
 * Places the pedestal sprite from the GameStage atlas at a fixed spot behind the stage content, at
 * z 50.
 */
using UnityEngine;
using ZennoVik;

namespace Controller.Game.Stage
{
	public class Pedestal : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(765, -430, 50);
				atlasName = "GameStage";
				imageName = "pedestal";
				return true;
			};
			
			base.Prepare();
		}
	}
}
