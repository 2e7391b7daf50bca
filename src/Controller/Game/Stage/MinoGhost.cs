/*
 * The ghost layer of a mino, rotated like the block and drawn between box and block at z -2 and
 * depth 2; CHOCOLATE with character 3 gives chocolate_ghost_03.
 */
using UnityEngine;

namespace Controller.Game.Stage
{
    public class MinoGhost : MinoAbstractSprite
    {
		public override void Prepare()
        {
			prepareDelegate += () =>
			{
				this.position  = new Vector3(0, 0, -2);
				this.rotation  = new Vector3(0, 0, (float)this.setting.orientation);
				this.atlasName = this.CreateSpriteAtlasName();
				this.imageName = this.CreateImageName();
				this.depth     = 2;

				return true;
			}
			;

			base.Prepare();
        }

		override protected string CreateImageName()
		{
			return string.Format("{0}_ghost_{1:D2}", this.CreateDesignLabel().ToLower(), (int)this.setting.character);
		}
    }//class
}//namespace
