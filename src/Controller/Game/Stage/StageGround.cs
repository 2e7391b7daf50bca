/*
 * Ground texture placed at its parent's origin, with the base Texture defaults otherwise.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Game.Stage
{
	public class StageGround : ZennoVik.Component.Texture, IBase
	{
		public override void Prepare ()
		{
			this.prepareDelegate += () => {
				position = new Vector3(0, 0, 0);
				return true;
			};
			
			base.Prepare();
		}
	}
}
