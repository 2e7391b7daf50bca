/*
 * Sprite for a mino's stone image, turned about z by the setting's orientation value and drawn
 * from the atlas that CreateSpriteAtlasName returns.
 */
using UnityEngine;

namespace Controller.Game.Stage
{
	public class MinoStone : MinoAbstractSprite
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(0, 0, -2);
				rotation = new Vector3(0, 0, (float)setting.orientation);
				atlasName = CreateSpriteAtlasName();
				imageName = "stone";
				depth = 4;
				return true;
			};
			
			base.Prepare();
		}
	}
}
